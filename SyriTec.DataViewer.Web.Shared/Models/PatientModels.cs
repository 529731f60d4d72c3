/*
 * Holds a patient's list row, display, edit form, update payload, summary and filter. Practice and
 * controller travel as PracticeSummaryModel and ControllerModel objects rather than ids. The
 * update model mirrors the edit fields without their attributes.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace SyriTec.DataViewer.Web.Shared.Models;

public class PatientListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Identifier { get; set; }

    [PracticeUserHidden]
    public PracticeSummaryModel? Practice { get; set; }

    public ControllerModel? Controller { get; set; }
}

public class PatientDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public string Identifier { get; set; }

    [Display(Name = "Practice")]
    public PracticeSummaryModel? ParentPractice { get; set; }

    public ControllerModel? Controller { get; set; }

    /// <summary>A date (midnight) in the practice's time zone.</summary>
    [Display(Name = "Implant Date")]
    public DateTime? ImplantDate { get; set; }
}

public class PatientEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100)]
    public string Identifier { get; set; }

    /// <summary>
    /// Required on a reference property fails validation when it is null, so the form needs a
    /// picked practice; the display and list models allow null.
    /// </summary>
    [Required, Display(Name = "Practice")]
    public PracticeSummaryModel ParentPractice { get; set; }

    public ControllerModel? Controller { get; set; }

    [Display(Name = "Implant Date")]
    public DateTime? ImplantDate { get; set; }
}

public class PatientUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Identifier { get; set; }

    public PracticeSummaryModel ParentPractice { get; set; }

    public ControllerModel? Controller { get; set; }

    /// <summary>
    /// Nullable, so an update may carry no implant date.
    /// </summary>
    public DateTime? ImplantDate { get; set; }
}

public class PatientSummaryModel
{
    public Guid Id { get; set; }

    public string? Identifier { get; set; }

    public ControllerModel? Controller { get; set; }

    /// <summary>
    /// Falls back to empty text, so ToString never returns null even when Identifier is null.
    /// </summary>
    public override string ToString() => Identifier ?? "";
}

public class PatientFilterModel : KeywordsFilterModel
{
}
