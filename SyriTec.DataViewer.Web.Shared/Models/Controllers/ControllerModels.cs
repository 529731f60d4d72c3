/*
 * Defines the shapes a controller takes: a display and selection model, a list row, an edit form,
 * an update payload, and the raw-data download form. The edit and update models carry the same Id,
 * SerialNumber and Notes. Only the edit model declares limits: 100 characters for the serial
 * number and 2000 for notes. Display attributes supply the form and column labels.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.Shared.Models.Controllers;

/// <summary>A controller as displayed and as picked (selection model).</summary>
public class ControllerModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    [Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }

    [Display(Name = "Assigned Practice")]
    public PracticeSummaryModel? AssignedPractice { get; set; }

    [Display(Name = "Assigned Patient")]
    public string? AssignedPatientIdentifier { get; set; }

    /// <summary>Whether the controller has ever been allocated to a practice.</summary>
    public bool HasAssignedPracticeHistory { get; set; }

    public string? Notes { get; set; }

    /// <summary>
    /// Returns SerialNumber as is, so an unset serial gives null; with no Equals override, two
    /// instances compare by reference.
    /// </summary>
    public override string ToString() => SerialNumber;
}

public class ControllerListModel : IEntityListModel
{
    public Guid Id { get; set; }

    [Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }

    /// <summary>
    /// A patient summary here, where ControllerModel holds only the identifier text.
    /// </summary>
    [Display(Name = "Assigned Patient")]
    public PatientSummaryModel? AssignedPatient { get; set; }
}

public class ControllerEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100), Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }

    [StringLength(2000)]
    public string? Notes { get; set; }
}

public class ControllerUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string SerialNumber { get; set; }

    public string? Notes { get; set; }
}

/// <summary>The raw-data download form: a controller and a window in the shown time zone.</summary>
public class DownloadControllerDataParametersModel
{
    public ControllerModel Controller { get; set; }

    [Display(Name = "Start Date")]
    public DateTime? StartDate { get; set; }

    [Display(Name = "End Date")]
    public DateTime? EndDate { get; set; }
}
