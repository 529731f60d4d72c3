/*
 * A time-zone select editor whose bound value is a zone id string: each parameter update resolves
 * the id to a DateTimeZone for display, and a chosen zone is written back as its id.
 */
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.DependencyInjection;
using NodaTime;
using Microsoft.AspNetCore.Authorization;
using SyriTec.DataViewer.Common.Utilities;
namespace SyriTec.DataViewer.Web.UI.Components.TimeZone;

[Authorize]
[ExplicitOnly]
public partial class SelectForDateTimeZoneId : EditorFor<string>
{
    private DateTimeZone? Selected;
    
    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        Selected = SyritecTimeZoneProvider.GetTimeZoneFor(Value);
    }

    protected async Task OnSelected(DateTimeZone? selected)
    {
        Selected = selected;
        // A null selection passes a null id to the base change handler.
        await HandleValueChanged(selected?.Id);
    }
}
