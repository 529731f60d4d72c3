using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Breezer.DependencyInjection;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Patient;

[ExplicitOnly, Authorize]
public partial class SummaryForPatientBasic : SummaryFor<PatientSummaryModel>
{
}
