/*
 * Shows a DateTime summary converted to the current user's time zone and formatted with the
 * project's string format. The zone is resolved once at initialisation from the user context's
 * TimeZoneId, then StateHasChanged rerenders with it.
 */
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NodaTime;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
    public class SyritecSummaryForDateTime : SummaryFor<DateTime>
{
    /// <summary>
    /// Null until OnInitializedAsync has awaited the user context, so a render before that passes
    /// null to the conversion and formatting helpers.
    /// </summary>
    private DateTimeZone? timeZone;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "summary-for");
        builder.AddAttribute(1, "type", "date-time");
        builder.OpenElement(2, "span");
        builder.AddContent(3, Value.ToTimeZone(timeZone, null).ToSyritecStringFormat(timeZone, false, false));
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        this.timeZone = SyritecTimeZoneProvider.GetTimeZoneFor((await UserContextProvider.GetAsync()).TimeZoneId);
        StateHasChanged();
    }

    [Inject]
    private UserContextModelProvider UserContextProvider { get; set; }
}
}
