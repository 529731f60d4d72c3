/*
 * Holds the models for three lookup tables: alarm mappings, setting mappings and standard units.
 * Each has list, edit and filter forms, and the two mapping tables also have display forms. Those
 * mappings also have insert and update parameter models; the update one inherits every insert
 * field and adds only Id, while their IEntityUpdateModel types hold nothing but Id. Required and
 * StringLength sit only on the edit models, so the parameter models accept any text. Summary
 * models produce their display text through ToString.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>Maps a device alarm (Code, Index) to its names and priority.</summary>
public class AlarmMappingListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public int Code { get; set; }

    public int Index { get; set; }

    [Display(Name = "Generic Name")]
    public string GenericName { get; set; }

    [Display(Name = "Engineering Name")]
    public string? EngineeringName { get; set; }

    public AlarmPriority Priority { get; set; }

    public bool CanDelete { get; set; }
}

public class AlarmMappingDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public int Code { get; set; }

    public int Index { get; set; }

    [Display(Name = "Generic Name")]
    public string GenericName { get; set; }

    [Display(Name = "Engineering Name")]
    public string? EngineeringName { get; set; }

    public AlarmPriority Priority { get; set; }
}

/// <summary>Guid.Empty Id = new mapping (Code and Index are editable only then).</summary>
public class AlarmMappingEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Code and Index carry no validation attributes, so any int, including zero and negatives,
    /// passes model validation.
    /// </summary>
    public int Code { get; set; }

    public int Index { get; set; }

    /// <summary>
    /// Required and at most 200 characters; EngineeringName below has the same length limit but may
    /// be null or empty.
    /// </summary>
    [Required, StringLength(200), Display(Name = "Generic Name")]
    public string GenericName { get; set; }

    [StringLength(200), Display(Name = "Engineering Name")]
    public string? EngineeringName { get; set; }

    public AlarmPriority Priority { get; set; }
}

/// <summary>
/// Same five fields as the edit model, without Id or attributes.
/// </summary>
public class AlarmMappingInsertParametersModel
{
    public int Code { get; set; }

    public int Index { get; set; }

    public string GenericName { get; set; }

    public string? EngineeringName { get; set; }

    public AlarmPriority Priority { get; set; }
}

/// <summary>
/// Gains every insert field through inheritance, so a field added to the insert model also appears
/// here.
/// </summary>
public class AlarmMappingUpdateParametersModel : AlarmMappingInsertParametersModel
{
    public Guid Id { get; set; }
}

public class AlarmMappingUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }
}

public class AlarmMappingSummaryModel
{
    public Guid Id { get; set; }

    public string? EngineeringName { get; set; }

    public string GenericName { get; set; }

    /// <summary>
    /// ?? falls back only on null: a null EngineeringName gives GenericName, but an empty
    /// EngineeringName is returned as empty text.
    /// </summary>
    public override string ToString() => EngineeringName ?? GenericName;
}

public class AlarmMappingFilterModel : KeywordsFilterModel
{
}

/// <summary>Maps a device setting (SettingName in the files) to how reports show it.</summary>
public class SettingMappingListModel : IEntityListModel
{
    public Guid Id { get; set; }

    [Display(Name = "Setting Name")]
    public string SettingName { get; set; }

    [Display(Name = "Display Name")]
    public string DisplayName { get; set; }

    [Display(Name = "Group Name")]
    public string GroupName { get; set; }

    public bool CanDelete { get; set; }
}

public class SettingMappingDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    [Display(Name = "Setting Name")]
    public string SettingName { get; set; }

    [Display(Name = "Display Name")]
    public string DisplayName { get; set; }

    [Display(Name = "Group Name")]
    public string GroupName { get; set; }

    [Display(Name = "Source Series")]
    public DataSeriesSummaryModel? SourceSeries { get; set; }

    [Display(Name = "Display Units")]
    public string DisplayUnits { get; set; }

    [Display(Name = "Default Value")]
    public string DefaultValue { get; set; }
}

/// <summary>Guid.Empty Id = new mapping (SettingName is editable only then).</summary>
public class SettingMappingEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// Required with a 200-character limit; GroupName, DisplayUnits and DefaultValue below have
    /// limits but no Required, so they may be left empty.
    /// </summary>
    [Required, StringLength(200), Display(Name = "Setting Name")]
    public string SettingName { get; set; }

    [Required, StringLength(200), Display(Name = "Display Name")]
    public string DisplayName { get; set; }

    [StringLength(200), Display(Name = "Group Name")]
    public string GroupName { get; set; }

    /// <summary>
    /// Optional link to a data series, held as a summary model rather than a Guid.
    /// </summary>
    [Display(Name = "Source Series")]
    public DataSeriesSummaryModel? SourceSeries { get; set; }

    [StringLength(50), Display(Name = "Display Units")]
    public string DisplayUnits { get; set; }

    [StringLength(200), Display(Name = "Default Value")]
    public string DefaultValue { get; set; }
}

public class SettingMappingInsertParametersModel
{
    public string SettingName { get; set; }

    public string DisplayName { get; set; }

    public string GroupName { get; set; }

    public DataSeriesSummaryModel? SourceSeries { get; set; }

    public string DisplayUnits { get; set; }

    public string DefaultValue { get; set; }
}

/// <summary>
/// Inherits the six insert fields and adds Id, as the alarm update parameters do.
/// </summary>
public class SettingMappingUpdateParametersModel : SettingMappingInsertParametersModel
{
    public Guid Id { get; set; }
}

/// <summary>
/// Holds only Id, like AlarmMappingUpdateModel.
/// </summary>
public class SettingMappingUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }
}

public class SettingMappingSummaryModel
{
    public Guid Id { get; set; }

    public string DisplayName { get; set; }

    /// <summary>
    /// Shows DisplayName, which is null if it was never set.
    /// </summary>
    public override string ToString() => DisplayName;
}

public class SettingMappingFilterModel : KeywordsFilterModel
{
}

public class StandardUnitListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public bool CanDelete { get; set; }
}

/// <summary>Both the edit and the update model of a standard unit.</summary>
public class StandardUnitEditModel : IEntityEditRetrieveModel, IEntityUpdateModel
{
    public Guid Id { get; set; }

    /// <summary>
    /// One class serves both interfaces, so this Required and 50-character limit sit on the update
    /// model too.
    /// </summary>
    [Required, StringLength(50)]
    public string Name { get; set; }
}

public class StandardUnitFilterModel : KeywordsFilterModel
{
}
