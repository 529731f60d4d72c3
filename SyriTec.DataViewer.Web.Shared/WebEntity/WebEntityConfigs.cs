/*
 * Describes each web entity as an immutable configuration object. WebEntityConfigBase copies its
 * constructor arguments into get-only properties that implement IWebEntityConfig, and each derived
 * class is a parameterless type passing one fixed set of values. In every configuration shown, a
 * display model is given exactly when display is allowed, an edit model whenever insert or update
 * is allowed, and an update model whenever delete is allowed. One type may fill several slots, as
 * DataPlotModel does for both list and display.
 */
using Breezer.Web.Shared.Config;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace Breezer.Web.Shared.WebEntity.Config;

/// <summary>
/// The product's web entities: route identifier (pages at /{Identifier}/list, /display/{id},
/// /insert, /update/{id}), menu name, model types (null = none) and allowed operations. Every
/// entity has a list page.
/// </summary>
public abstract class WebEntityConfigBase(
    string identifier, string displayName,
    Type listModel, Type filterModel, Type? displayModel, Type? editModel, Type? updateModel,
    bool allowDisplay, bool allowInsert, bool allowUpdate, bool allowDelete) : IWebEntityConfig
{
    /// <summary>
    /// All the identifiers shown are distinct and contain no spaces, unlike DisplayName, which is
    /// the readable menu text.
    /// </summary>
    public string Identifier { get; } = identifier;
    public string DisplayName { get; } = displayName;
    /// <summary>
    /// ListModelType and FilterModelType are non-nullable because every entity has a list page with
    /// a filter, while the three nullable types below use null for the absence of that kind of
    /// page.
    /// </summary>
    public Type ListModelType { get; } = listModel;
    public Type FilterModelType { get; } = filterModel;
    public Type? DisplayModelType { get; } = displayModel;
    public Type? EditModelType { get; } = editModel;
    /// <summary>
    /// UpdateModelType also matters where nothing is edited: alarm mapping, setting mapping,
    /// internal staff, practice user and clinical report plot set it with a null edit model, and
    /// only delete is allowed for them.
    /// </summary>
    public Type? UpdateModelType { get; } = updateModel;
    /// <summary>
    /// The Allow flags are separate from the model types, so changing one means checking the other
    /// and the matching CRUD interface. Enabling display without a display model would break the
    /// pairing every configuration here keeps.
    /// </summary>
    public bool AllowDisplay { get; } = allowDisplay;
    public bool AllowInsert { get; } = allowInsert;
    public bool AllowUpdate { get; } = allowUpdate;
    public bool AllowDelete { get; } = allowDelete;
}

public class AlarmMappingWebEntityConfig() : WebEntityConfigBase("AlarmMapping", "Alarm Mapping",
    typeof(AlarmMappingListModel), typeof(AlarmMappingFilterModel), typeof(AlarmMappingDisplayModel), null, typeof(AlarmMappingUpdateModel),
    allowDisplay: true, allowInsert: false, allowUpdate: false, allowDelete: true);

public class ClinicalReportAlarmWebEntityConfig() : WebEntityConfigBase("ClinicalReportAlarm", "Clinical Report Alarm",
    typeof(ClinicalReportAlarmListModel), typeof(ClinicalReportAlarmFilterModel), null, typeof(ClinicalReportAlarmEditRetrieveModel), typeof(ClinicalReportAlarmUpdateModel),
    allowDisplay: false, allowInsert: true, allowUpdate: true, allowDelete: true);

public class ClinicalReportParameterWebEntityConfig() : WebEntityConfigBase("ClinicalReportParameter", "Clinical Report Parameter",
    typeof(ClinicalReportParameterListModel), typeof(ClinicalReportParameterFilterModel), null, typeof(ClinicalReportParameterEditRetrieveModel), typeof(ClinicalReportParameterUpdateModel),
    allowDisplay: false, allowInsert: true, allowUpdate: true, allowDelete: true);

/// <summary>
/// Only delete is allowed here; inserts and updates for this entity are declared on
/// IClinicalReportPlotsConfigWebService instead.
/// </summary>
public class ClinicalReportPlotWebEntityConfig() : WebEntityConfigBase("ClinicalReportPlot", "Clinical Report Plot",
    typeof(ClinicalReportPlotListModel), typeof(ClinicalReportPlotFilterModel), null, null, typeof(ClinicalReportPlotUpdateModel),
    allowDisplay: false, allowInsert: false, allowUpdate: false, allowDelete: true);

public class ClinicalReportSettingWebEntityConfig() : WebEntityConfigBase("ClinicalReportSetting", "Clinical Report Setting",
    typeof(ClinicalReportSettingListModel), typeof(ClinicalReportSettingFilterModel), null, typeof(ClinicalReportSettingEditRetrieveModel), typeof(ClinicalReportSettingUpdateModel),
    allowDisplay: false, allowInsert: true, allowUpdate: true, allowDelete: true);

public class ControllerWebEntityConfig() : WebEntityConfigBase("Controller", "Controller",
    typeof(ControllerListModel), typeof(ControllerFilterModel), typeof(ControllerModel), typeof(ControllerEditRetrieveModel), typeof(ControllerUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

public class DataPageWebEntityConfig() : WebEntityConfigBase("DataPage", "Data Page",
    typeof(DataPageListModel), typeof(DataPageFilterModel), typeof(DataPageDisplayModel), typeof(DataPageEditRetrieveModel), typeof(DataPageUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

/// <summary>
/// DataPlotModel fills both the list and display slots, matching IDataPlotModelCrudService.
/// </summary>
public class DataPlotWebEntityConfig() : WebEntityConfigBase("DataPlot", "Data Plot",
    typeof(DataPlotModel), typeof(DataPlotFilterModel), typeof(DataPlotModel), typeof(DataPlotEditRetrieveModel), typeof(DataPlotUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

/// <summary>
/// DataPlotSeriesModel fills the list and edit slots, and the display model is the separate
/// DataPlotSeriesDisplayModel.
/// </summary>
public class DataPlotSeriesWebEntityConfig() : WebEntityConfigBase("DataPlotSeries", "Data Plot Series",
    typeof(DataPlotSeriesModel), typeof(DataPlotSeriesFilterModel), typeof(DataPlotSeriesDisplayModel), typeof(DataPlotSeriesModel), typeof(DataPlotSeriesUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

/// <summary>
/// Update and delete are allowed but not insert or display, which matches
/// IDataSeriesModelCrudService having no insert, create or display service.
/// </summary>
public class DataSeriesWebEntityConfig() : WebEntityConfigBase("DataSeries", "Data Series",
    typeof(DataSeriesListModel), typeof(DataSeriesFilterModel), null, typeof(DataSeriesEditRetrieveModel), typeof(DataSeriesUpdateModel),
    allowDisplay: false, allowInsert: false, allowUpdate: true, allowDelete: true);

/// <summary>
/// Event is list-only: all model slots except list and filter are null, and every operation is
/// turned off.
/// </summary>
public class EventWebEntityConfig() : WebEntityConfigBase("Event", "Event",
    typeof(EventListModel), typeof(EventFilterModel), null, null, null,
    allowDisplay: false, allowInsert: false, allowUpdate: false, allowDelete: false);

/// <summary>
/// Exception logs can be listed and displayed but not edited or deleted, so both the edit and
/// update slots are null.
/// </summary>
public class ExceptionLogWebEntityConfig() : WebEntityConfigBase("ExceptionLog", "Exception Log",
    typeof(ExceptionLogListModel), typeof(ExceptionLogFilterModel), typeof(ExceptionLogDisplayModel), null, null,
    allowDisplay: true, allowInsert: false, allowUpdate: false, allowDelete: false);

public class InternalStaffWebEntityConfig() : WebEntityConfigBase("InternalStaff", "Internal Staff",
    typeof(InternalStaffModel), typeof(InternalStaffFilterModel), typeof(InternalStaffModel), null, typeof(InternalStaffUpdateModel),
    allowDisplay: true, allowInsert: false, allowUpdate: false, allowDelete: true);

public class PatientWebEntityConfig() : WebEntityConfigBase("Patient", "Patient",
    typeof(PatientListModel), typeof(PatientFilterModel), typeof(PatientDisplayModel), typeof(PatientEditRetrieveModel), typeof(PatientUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

public class PracticeWebEntityConfig() : WebEntityConfigBase("Practice", "Practice",
    typeof(PracticeListModel), typeof(PracticeFilterModel), typeof(PracticeDisplayModel), typeof(PracticeEditRetrieveModel), typeof(PracticeUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

public class PracticeUserWebEntityConfig() : WebEntityConfigBase("PracticeUser", "Practice User",
    typeof(PracticeUserModel), typeof(PracticeUserFilterModel), typeof(PracticeUserModel), null, typeof(PracticeUserUpdateModel),
    allowDisplay: true, allowInsert: false, allowUpdate: false, allowDelete: true);

public class PumpWebEntityConfig() : WebEntityConfigBase("Pump", "Pump",
    typeof(PumpListModel), typeof(PumpFilterModel), typeof(PumpDisplayModel), typeof(PumpEditRetrieveModel), typeof(PumpUpdateModel),
    allowDisplay: true, allowInsert: true, allowUpdate: true, allowDelete: true);

public class SettingMappingWebEntityConfig() : WebEntityConfigBase("SettingMapping", "Setting Mapping",
    typeof(SettingMappingListModel), typeof(SettingMappingFilterModel), typeof(SettingMappingDisplayModel), null, typeof(SettingMappingUpdateModel),
    allowDisplay: true, allowInsert: false, allowUpdate: false, allowDelete: true);

/// <summary>
/// StandardUnitEditModel fills both the edit and update slots, as in IStandardUnitModelCrudService,
/// where every write operation uses it.
/// </summary>
public class StandardUnitWebEntityConfig() : WebEntityConfigBase("StandardUnit", "Standard Unit",
    typeof(StandardUnitListModel), typeof(StandardUnitFilterModel), null, typeof(StandardUnitEditModel), typeof(StandardUnitEditModel),
    allowDisplay: false, allowInsert: true, allowUpdate: true, allowDelete: true);
