/*
 * A select editor bound to a DateTimeZone value: after the base editor initializes, it fills its
 * private list of choices once from the shared time-zone provider.
 */
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.DependencyInjection;
using NodaTime;
using Microsoft.AspNetCore.Authorization;
using SyriTec.DataViewer.Common.Utilities;
namespace SyriTec.DataViewer.Web.UI.Components.TimeZone;

[Authorize]
[ExplicitOnly]
public partial class SelectForDateTimeZone : EditorFor<DateTimeZone>
{
    private List<DateTimeZone> DateTimeZones;
    protected override void OnInitialized()
    {
        base.OnInitialized();

        DateTimeZones = SyritecTimeZoneProvider.GetTimeZones(true);
    }
}
