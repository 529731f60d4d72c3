/*
 * Defines the transfer models for configuring clinical reports. Each of alarms, parameters, plots
 * and settings has a list row, an edit/retrieve form, an update payload, a summary whose ToString
 * returns its name, and a keyword filter. Validation attributes appear only on the edit/retrieve
 * forms, so only those are checked by data annotations.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>An alarm listed in clinical reports. SyritecOnly rows are hidden from practice users.</summary>
public class ClinicalReportAlarmListModel : IEntityListModel
{
    public Guid Id { get; set; }

    [Display(Name = "Alarm")]
    public string AlarmName { get; set; }

    [Display(Name = "Syritec Only")]
    public bool SyritecOnly { get; set; }
}

/// <summary>
/// The edit form holds the whole alarm mapping, while the list row keeps only its name.
/// </summary>
public class ClinicalReportAlarmEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Required rejects a null mapping, so an alarm must be chosen before saving.
    /// </summary>
    [Required]
    public AlarmMappingSummaryModel Alarm { get; set; }

    [Display(Name = "Syritec Only")]
    public bool SyritecOnly { get; set; }
}

public class ClinicalReportAlarmUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public AlarmMappingSummaryModel Alarm { get; set; }

    public bool SyritecOnly { get; set; }
}

public class ClinicalReportAlarmSummaryModel
{
    public Guid Id { get; set; }

    public string AlarmName { get; set; }

    /// <summary>
    /// Pickers and text output show the alarm name, which is null if it was never set.
    /// </summary>
    public override string ToString() => AlarmName;
}

public class ClinicalReportAlarmFilterModel : KeywordsFilterModel
{
    /// <summary>True = only Syritec-only alarms; false = all.</summary>
    public bool SyritecOnly { get; set; }
}

/// <summary>A series shown in the report's parameter table. Each Display* value comes from the series when its *FromSeries flag is set.</summary>
public class ClinicalReportParameterListModel : IEntityListModel
{
    public Guid Id { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    public DataSeriesSummaryModel Series { get; set; }

    public string Icon { get; set; }

    public string DisplayColour { get; set; }

    public string? DisplayName { get; set; }

    public bool DisplayNameFromSeries { get; set; }

    public string DisplayShortName { get; set; }

    public bool DisplayShortNameFromSeries { get; set; }

    public string DisplayUnits { get; set; }

    public bool DisplayUnitsFromSeries { get; set; }

    /// <summary>
    /// In the list this is a plain int, while the edit form's is nullable. The list always shows a
    /// number, and DisplayPrecisionFromSeries says where it came from.
    /// </summary>
    public int DisplayPrecision { get; set; }

    public bool DisplayPrecisionFromSeries { get; set; }
}

/// <summary>
/// Sharing IDataSeriesDisplayOverridesModel with the plot-series edit model lets the same override
/// handling serve both.
/// </summary>
public class ClinicalReportParameterEditRetrieveModel : IEntityEditRetrieveModel, IDataSeriesDisplayOverridesModel
{
    public Guid Id { get; set; }

    [Required]
    public DataSeriesSummaryModel Series { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    /// <summary>Icon name, e.g. "heart".</summary>
    [Display(Name = "Icon")]
    public string DisplayClass { get; set; }

    [Display(Name = "Colour")]
    public string DisplayColour { get; set; }

    public string? DisplayName { get; set; }

    public string? DisplayShortName { get; set; }

    public string? DisplayUnits { get; set; }

    public TrendDisplayType? DisplayType { get; set; }

    /// <summary>
    /// A null precision passes validation, and any other value must be 0 to 10.
    /// </summary>
    [Range(0, 10), Display(Name = "Precision")]
    public int? DisplayPrecision { get; set; }
}

/// <summary>
/// This has the same fields as the edit form but no validation attributes.
/// </summary>
public class ClinicalReportParameterUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public DataSeriesSummaryModel Series { get; set; }

    public int DisplayOrder { get; set; }

    public string DisplayClass { get; set; }

    public string DisplayColour { get; set; }

    public string? DisplayName { get; set; }

    public string? DisplayShortName { get; set; }

    public string? DisplayUnits { get; set; }

    public TrendDisplayType? DisplayType { get; set; }

    public int? DisplayPrecision { get; set; }
}

public class ClinicalReportParameterSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

public class ClinicalReportParameterFilterModel : KeywordsFilterModel
{
    public DataSeriesSummaryModel? Series { get; set; }
}

/// <summary>A plot of the clinical report. Primary plots are always exported.</summary>
public class ClinicalReportPlotListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "Primary")]
    public bool IsPrimary { get; set; }

    [Display(Name = "Syritec Only")]
    public bool IsSyritecOnly { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    [Display(Name = "Series")]
    public int ContainedSeries { get; set; }
}

/// <summary>A report plot with its series, saved in one call.</summary>
public class ClinicalReportPlotEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Required rejects null, empty and whitespace-only names, and StringLength caps the name at
    /// 100 characters.
    /// </summary>
    [Required, StringLength(100)]
    public string Name { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    [Display(Name = "Primary")]
    public bool IsPrimary { get; set; }

    [Display(Name = "Syritec Only")]
    public bool IsSyritecOnly { get; set; }

    /// <summary>
    /// Starting as an empty list lets a new plot take series without a null check.
    /// </summary>
    public List<DataPlotSeriesEditRetrieveModel> DataPlotSeries { get; set; } = new();
}

/// <summary>
/// Only the Id is carried, with no plot fields.
/// </summary>
public class ClinicalReportPlotUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }
}

public class ClinicalReportPlotSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

/// <summary>
/// Filters by keywords only.
/// </summary>
public class ClinicalReportPlotFilterModel : KeywordsFilterModel
{
}

/// <summary>A setting listed in clinical reports, optionally with a second setting shown beside it.</summary>
public class ClinicalReportSettingListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    [Display(Name = "In Summary")]
    public bool IncludeInSummary { get; set; }

    [Display(Name = "Syritec Only")]
    public bool SyritecOnly { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }
}

public class ClinicalReportSettingEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required]
    public SettingMappingSummaryModel Setting { get; set; }

    /// <summary>
    /// This is not Required, so a setting can be saved without a second one.
    /// </summary>
    [Display(Name = "Secondary Setting")]
    public SettingMappingSummaryModel? SecondarySetting { get; set; }

    /// <summary>
    /// StringLength lets null through, so the custom name is optional and at most 200 characters.
    /// </summary>
    [StringLength(200), Display(Name = "Custom Name")]
    public string? CustomName { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    [Display(Name = "In Summary")]
    public bool IncludeInSummary { get; set; }

    [Display(Name = "Syritec Only")]
    public bool SyritecOnly { get; set; }
}

public class ClinicalReportSettingUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public SettingMappingSummaryModel Setting { get; set; }

    public SettingMappingSummaryModel? SecondarySetting { get; set; }

    public string? CustomName { get; set; }

    public int DisplayOrder { get; set; }

    public bool IncludeInSummary { get; set; }

    public bool SyritecOnly { get; set; }
}

public class ClinicalReportSettingSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

/// <summary>
/// Each flag narrows the results only when true.
/// </summary>
public class ClinicalReportSettingFilterModel : KeywordsFilterModel
{
    /// <summary>True = only settings in the summary; false = all.</summary>
    public bool InSummary { get; set; }

    /// <summary>True = only Syritec-only settings; false = all.</summary>
    public bool SyritecOnly { get; set; }
}
