/*
 * Renders one alarm mapping summary as a custom summary-for element that holds a span with the
 * mapping's name, taking the engineering name first and falling back to the generic name.
 */
using Breezer.Web.Shared.Config;
using Breezer.Web.Shared.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.Inputs;
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Web.ApiClient;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Breezer.Web.UI.Components.Modals;
using Microsoft.AspNetCore.Components;
using System.Runtime.CompilerServices;
using Blazored.FluentValidation;
using Breezer.Web.Shared.Enums;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm
{
    [Authorize]
    public class SummaryForAlarmMapping: SummaryFor<AlarmMappingSummaryModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The sequence numbers 0 to 2 must stay constant and unique, because the renderer
            // matches frames by them when diffing.
            __builder.OpenElement(0, "summary-for");
            __builder.OpenElement(1, "span");
            // The ?? operator falls back only on null, so an EngineeringName of null with a
            // GenericName of "Pump A" shows "Pump A".
            __builder.AddContent(2, Value.EngineeringName ?? Value.GenericName);
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
