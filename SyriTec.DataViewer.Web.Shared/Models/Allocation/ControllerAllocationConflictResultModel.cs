namespace SyriTec.DataViewer.Web.Shared.Models.Allocation;

/// <summary>Whether the controller is held by another patient or practice than the proposed one, and which.</summary>
public class ControllerAllocationConflictResultModel
{
    public bool HasConflict { get; set; }

    public PatientSummaryModel? ExistingPatient { get; set; }

    public PracticeSummaryModel? ExistingPractice { get; set; }
}
