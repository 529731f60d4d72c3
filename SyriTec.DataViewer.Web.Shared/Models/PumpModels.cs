/*
 * Holds a pump's list row, display, edit form, update payload, summary and filter; the update
 * payload repeats the edit fields without their limits.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.Shared.Models;

public class PumpListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }
}

public class PumpDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }

    public string? Notes { get; set; }
}

public class PumpEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Name and SerialNumber are both required, at most 100 characters each; Notes below is
    /// optional, at most 2000.
    /// </summary>
    [Required, StringLength(100)]
    public string Name { get; set; }

    [Required, StringLength(100), Display(Name = "Serial Number")]
    public string SerialNumber { get; set; }

    [StringLength(2000)]
    public string? Notes { get; set; }
}

public class PumpUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// No attributes, so length limits exist only on the edit model.
    /// </summary>
    public string SerialNumber { get; set; }

    public string? Notes { get; set; }
}

public class PumpSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Shows Name only, so two pumps with one name print alike.
    /// </summary>
    public override string ToString() => Name;
}

public class PumpFilterModel : KeywordsFilterModel
{
}
