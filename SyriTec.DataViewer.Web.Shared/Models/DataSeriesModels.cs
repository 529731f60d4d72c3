using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>A data series as created by uploads. Name is the name in the files; the Display/Short names and Units are how it is shown.</summary>
public class DataSeriesListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Display Name")]
    public string DisplayName { get; set; }

    [Display(Name = "Short Name")]
    public string ShortName { get; set; }

    public string Units { get; set; }

    public int Precision { get; set; }

    [Display(Name = "Included In Reports")]
    public bool IncludedInReports { get; set; }

    /// <summary>Read by the delete action; the list row shows no column for it.</summary>
    [ScaffoldColumn(false)]
    public bool CanDelete { get; set; }
}

public class DataSeriesEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100), Display(Name = "Display Name")]
    public string DisplayName { get; set; }

    [Required, StringLength(30), Display(Name = "Short Name")]
    public string ShortName { get; set; }

    [Range(0, 10)]
    public int Precision { get; set; }

    [StringLength(50)]
    public string Units { get; set; }
}

public class DataSeriesUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string DisplayName { get; set; }

    public string ShortName { get; set; }

    public int Precision { get; set; }

    public string Units { get; set; }
}

public class DataSeriesFilterModel : KeywordsFilterModel
{
}

/// <summary>Per-use overrides of a series' display; null = take the series' own value.</summary>
public interface IDataSeriesDisplayOverridesModel
{
    string? DisplayName { get; set; }

    string? DisplayShortName { get; set; }

    string? DisplayUnits { get; set; }

    TrendDisplayType? DisplayType { get; set; }

    int? DisplayPrecision { get; set; }
}
