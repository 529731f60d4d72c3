/*
 * Overrides summary rendering for two list properties: an event's Severity uses the event-severity
 * summary component and a controller's AssignedPatient uses the basic patient summary component.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.EventList;
using SyriTec.DataViewer.Web.UI.Components.Patient;
using Breezer.Web.UI.Components.Forms.Config;

namespace SyriTec.DataViewer.Web.UI.Config
{
    public class SyriTecComponentConfig : FormComponentConfig
    {
        public override void Initialize()
        {
            For<EventListModel>().Property(s => s.Severity)
                .UseSummaryFor<SummaryForEventSeverity>();

            For<ControllerListModel>().Property(s => s.AssignedPatient)
                .UseSummaryFor<SummaryForPatientBasic>();
        }
    }
}
