/*
 * Declares one composite interface per entity by inheriting the generic per-operation services
 * with that entity's model types, so a single client class that implements the composite covers
 * every operation it lists. Select, list and list-item services appear in every composite except
 * the practice controller allocation one, which has no select service. Which of display, edit
 * retrieve, create, insert, update and delete an entity gets varies. For each entity that also has
 * a web entity configuration, these match that configuration's Allow flags. The data page, data
 * plot, data plot series and controller composites take some operations through the small named
 * interfaces at the end, which inherit the same generic services.
 */
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Services.Crud;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace SyriTec.DataViewer.Web.Shared.Services;

// One interface per entity API client, built from the framework's per-operation services so that
// dependency injection finds the client under each of them. List and ListItem also come in the
// NoFilterModel form. Delete is keyed by the entity's update model.

public interface IAlarmMappingModelCrudService :
    ISelectModelService<AlarmMappingSummaryModel>,
    IListModelService<AlarmMappingListModel, AlarmMappingFilterModel>, IListModelService<AlarmMappingListModel, NoFilterModel>,
    IListItemService<AlarmMappingListModel, AlarmMappingFilterModel>, IListItemService<AlarmMappingListModel, NoFilterModel>,
    IDisplayModelService<AlarmMappingDisplayModel>,
    IDeleteModelService<AlarmMappingUpdateModel>;

/// <summary>
/// Retrieve, create, insert and update all share ClinicalReportAlarmEditRetrieveModel, and insert,
/// update and delete all share ClinicalReportAlarmUpdateModel, so changing either model type means
/// changing every base that names it.
/// </summary>
public interface IClinicalReportAlarmModelCrudService :
    ISelectModelService<ClinicalReportAlarmSummaryModel>,
    IListModelService<ClinicalReportAlarmListModel, ClinicalReportAlarmFilterModel>, IListModelService<ClinicalReportAlarmListModel, NoFilterModel>,
    IListItemService<ClinicalReportAlarmListModel, ClinicalReportAlarmFilterModel>, IListItemService<ClinicalReportAlarmListModel, NoFilterModel>,
    IEditModelRetrieveService<ClinicalReportAlarmEditRetrieveModel>,
    IUpdateModelService<ClinicalReportAlarmUpdateModel, ClinicalReportAlarmEditRetrieveModel>,
    IInsertModelService<ClinicalReportAlarmUpdateModel, ClinicalReportAlarmEditRetrieveModel>,
    IEditModelCreateService<ClinicalReportAlarmEditRetrieveModel>,
    IDeleteModelService<ClinicalReportAlarmUpdateModel>;

/// <summary>
/// This has the same operation set and type pattern as the clinical report alarm composite, with
/// the parameter models in each slot and no display service.
/// </summary>
public interface IClinicalReportParameterModelCrudService :
    ISelectModelService<ClinicalReportParameterSummaryModel>,
    IListModelService<ClinicalReportParameterListModel, ClinicalReportParameterFilterModel>, IListModelService<ClinicalReportParameterListModel, NoFilterModel>,
    IListItemService<ClinicalReportParameterListModel, ClinicalReportParameterFilterModel>, IListItemService<ClinicalReportParameterListModel, NoFilterModel>,
    IEditModelRetrieveService<ClinicalReportParameterEditRetrieveModel>,
    IUpdateModelService<ClinicalReportParameterUpdateModel, ClinicalReportParameterEditRetrieveModel>,
    IInsertModelService<ClinicalReportParameterUpdateModel, ClinicalReportParameterEditRetrieveModel>,
    IEditModelCreateService<ClinicalReportParameterEditRetrieveModel>,
    IDeleteModelService<ClinicalReportParameterUpdateModel>;

/// <summary>
/// There are no edit, insert or update services here. Plot inserts and updates are declared on
/// IClinicalReportPlotsConfigWebService, which takes ClinicalReportPlotEditRetrieveModel.
/// </summary>
public interface IClinicalReportPlotModelCrudService :
    ISelectModelService<ClinicalReportPlotSummaryModel>,
    IListModelService<ClinicalReportPlotListModel, ClinicalReportPlotFilterModel>, IListModelService<ClinicalReportPlotListModel, NoFilterModel>,
    IListItemService<ClinicalReportPlotListModel, ClinicalReportPlotFilterModel>, IListItemService<ClinicalReportPlotListModel, NoFilterModel>,
    IDeleteModelService<ClinicalReportPlotUpdateModel>;

/// <summary>
/// This follows the clinical report alarm pattern: a full edit set keyed on the setting's
/// edit-retrieve and update models, with no display service.
/// </summary>
public interface IClinicalReportSettingModelCrudService :
    ISelectModelService<ClinicalReportSettingSummaryModel>,
    IListModelService<ClinicalReportSettingListModel, ClinicalReportSettingFilterModel>, IListModelService<ClinicalReportSettingListModel, NoFilterModel>,
    IListItemService<ClinicalReportSettingListModel, ClinicalReportSettingFilterModel>, IListItemService<ClinicalReportSettingListModel, NoFilterModel>,
    IEditModelRetrieveService<ClinicalReportSettingEditRetrieveModel>,
    IUpdateModelService<ClinicalReportSettingUpdateModel, ClinicalReportSettingEditRetrieveModel>,
    IInsertModelService<ClinicalReportSettingUpdateModel, ClinicalReportSettingEditRetrieveModel>,
    IEditModelCreateService<ClinicalReportSettingEditRetrieveModel>,
    IDeleteModelService<ClinicalReportSettingUpdateModel>;

/// <summary>
/// Display comes through IControllerDisplayModelService, a named interface over
/// IDisplayModelService&lt;ControllerModel&gt;, so ControllerModel serves as both the select model
/// and the display model.
/// </summary>
public interface IControllerModelCrudService :
    ISelectModelService<ControllerModel>,
    IListModelService<ControllerListModel, ControllerFilterModel>, IListModelService<ControllerListModel, NoFilterModel>,
    IListItemService<ControllerListModel, ControllerFilterModel>, IListItemService<ControllerListModel, NoFilterModel>,
    IControllerDisplayModelService,
    IEditModelRetrieveService<ControllerEditRetrieveModel>,
    IUpdateModelService<ControllerUpdateModel, ControllerEditRetrieveModel>,
    IInsertModelService<ControllerUpdateModel, ControllerEditRetrieveModel>,
    IEditModelCreateService<ControllerEditRetrieveModel>,
    IDeleteModelService<ControllerUpdateModel>;

/// <summary>
/// The filtered list arrives through IDataPageListModelService, which inherits
/// IListModelService&lt;DataPageListModel, DataPageFilterModel&gt;, so the composite still
/// satisfies that generic interface. Update, insert and delete likewise come through named
/// interfaces over DataPageUpdateModel. If the named interface is removed, its generic base must be
/// listed here again.
/// </summary>
public interface IDataPageModelCrudService :
    ISelectModelService<DataPageSummaryModel>,
    IDataPageListModelService, IListModelService<DataPageListModel, NoFilterModel>,
    IListItemService<DataPageListModel, DataPageFilterModel>, IListItemService<DataPageListModel, NoFilterModel>,
    IDisplayModelService<DataPageDisplayModel>,
    IEditModelRetrieveService<DataPageEditRetrieveModel>,
    IDataPageUpdateModelService,
    IDataPageInsertModelService,
    IEditModelCreateService<DataPageEditRetrieveModel>,
    IDataPageDeleteModelService;

/// <summary>
/// Select uses DataPlotSummaryModel, but DataPlotModel fills the list, list-item and display slots,
/// so one type carries both the list and display views.
/// </summary>
public interface IDataPlotModelCrudService :
    ISelectModelService<DataPlotSummaryModel>,
    IDataPlotListModelService, IListModelService<DataPlotModel, NoFilterModel>,
    IListItemService<DataPlotModel, DataPlotFilterModel>, IListItemService<DataPlotModel, NoFilterModel>,
    IDisplayModelService<DataPlotModel>,
    IEditModelRetrieveService<DataPlotEditRetrieveModel>,
    IDataPlotUpdateModelService,
    IDataPlotInsertModelService,
    IEditModelCreateService<DataPlotEditRetrieveModel>,
    IDataPlotDeleteModelService;

/// <summary>
/// DataPlotSeriesModel stands where other entities put an edit-retrieve model: it is used by
/// retrieve, create, insert and update. Delete is declared directly on the generic service rather
/// than through a named interface.
/// </summary>
public interface IDataPlotSeriesModelCrudService :
    ISelectModelService<DataPlotSeriesModel>,
    IDataPlotSeriesListModelService, IListModelService<DataPlotSeriesModel, NoFilterModel>,
    IListItemService<DataPlotSeriesModel, DataPlotSeriesFilterModel>, IListItemService<DataPlotSeriesModel, NoFilterModel>,
    IDisplayModelService<DataPlotSeriesDisplayModel>,
    IDataPlotSeriesEditModelRetrieveService,
    IDataPlotSeriesUpdateModelService,
    IDataPlotSeriesInsertModelService,
    IEditModelCreateService<DataPlotSeriesModel>,
    IDeleteModelService<DataPlotSeriesUpdateModel>;

/// <summary>
/// This composite has update and edit retrieve but no insert or create service, matching a
/// configuration that allows update and delete but not insert.
/// </summary>
public interface IDataSeriesModelCrudService :
    ISelectModelService<DataSeriesSummaryModel>,
    IListModelService<DataSeriesListModel, DataSeriesFilterModel>, IListModelService<DataSeriesListModel, NoFilterModel>,
    IListItemService<DataSeriesListModel, DataSeriesFilterModel>, IListItemService<DataSeriesListModel, NoFilterModel>,
    IEditModelRetrieveService<DataSeriesEditRetrieveModel>,
    IUpdateModelService<DataSeriesUpdateModel, DataSeriesEditRetrieveModel>,
    IDeleteModelService<DataSeriesUpdateModel>;

/// <summary>
/// This is read-only: it has select, list and list-item services, with no display, edit or delete.
/// </summary>
public interface IEventModelCrudService :
    ISelectModelService<EventSummaryModel>,
    IListModelService<EventListModel, EventFilterModel>, IListModelService<EventListModel, NoFilterModel>,
    IListItemService<EventListModel, EventFilterModel>, IListItemService<EventListModel, NoFilterModel>;

/// <summary>
/// This adds display to the read-only set. It declares no update, insert or delete, so exception
/// logs cannot be changed through it.
/// </summary>
public interface IExceptionLogModelCrudService :
    ISelectModelService<ExceptionLogSummaryModel>,
    IListModelService<ExceptionLogListModel, ExceptionLogFilterModel>, IListModelService<ExceptionLogListModel, NoFilterModel>,
    IListItemService<ExceptionLogListModel, ExceptionLogFilterModel>, IListItemService<ExceptionLogListModel, NoFilterModel>,
    IDisplayModelService<ExceptionLogDisplayModel>;

/// <summary>
/// InternalStaffModel fills the list, list-item and display slots. There is no insert, and
/// IUserInviteWebService.InviteSyritecUser returns the same InternalStaffModel type.
/// </summary>
public interface IInternalStaffModelCrudService :
    ISelectModelService<InternalStaffSummaryModel>,
    IListModelService<InternalStaffModel, InternalStaffFilterModel>, IListModelService<InternalStaffModel, NoFilterModel>,
    IListItemService<InternalStaffModel, InternalStaffFilterModel>, IListItemService<InternalStaffModel, NoFilterModel>,
    IDisplayModelService<InternalStaffModel>,
    IDeleteModelService<InternalStaffUpdateModel>;

/// <summary>
/// This is the full set in the clinical report alarm type pattern, plus display with
/// PatientDisplayModel.
/// </summary>
public interface IPatientModelCrudService :
    ISelectModelService<PatientSummaryModel>,
    IListModelService<PatientListModel, PatientFilterModel>, IListModelService<PatientListModel, NoFilterModel>,
    IListItemService<PatientListModel, PatientFilterModel>, IListItemService<PatientListModel, NoFilterModel>,
    IDisplayModelService<PatientDisplayModel>,
    IEditModelRetrieveService<PatientEditRetrieveModel>,
    IUpdateModelService<PatientUpdateModel, PatientEditRetrieveModel>,
    IInsertModelService<PatientUpdateModel, PatientEditRetrieveModel>,
    IEditModelCreateService<PatientEditRetrieveModel>,
    IDeleteModelService<PatientUpdateModel>;

/// <summary>
/// This is the same full set as the patient composite, with the practice models in each slot.
/// </summary>
public interface IPracticeModelCrudService :
    ISelectModelService<PracticeSummaryModel>,
    IListModelService<PracticeListModel, PracticeFilterModel>, IListModelService<PracticeListModel, NoFilterModel>,
    IListItemService<PracticeListModel, PracticeFilterModel>, IListItemService<PracticeListModel, NoFilterModel>,
    IDisplayModelService<PracticeDisplayModel>,
    IEditModelRetrieveService<PracticeEditRetrieveModel>,
    IUpdateModelService<PracticeUpdateModel, PracticeEditRetrieveModel>,
    IInsertModelService<PracticeUpdateModel, PracticeEditRetrieveModel>,
    IEditModelCreateService<PracticeEditRetrieveModel>,
    IDeleteModelService<PracticeUpdateModel>;

/// <summary>
/// This is the only composite without a select service. Allocations are written through
/// IControllerAllocationWebService.AllocateControllerToPractice rather than here.
/// </summary>
public interface IPracticeControllerAllocationModelCrudService :
    IListModelService<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>, IListModelService<PracticeControllerAllocationModel, NoFilterModel>,
    IListItemService<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>, IListItemService<PracticeControllerAllocationModel, NoFilterModel>;

/// <summary>
/// There is no insert or update. IUserInviteWebService.InvitePracticeUser returns a
/// PracticeUserModel, the same type this composite lists and displays.
/// </summary>
public interface IPracticeUserModelCrudService :
    ISelectModelService<PracticeUserSummaryModel>,
    IListModelService<PracticeUserModel, PracticeUserFilterModel>, IListModelService<PracticeUserModel, NoFilterModel>,
    IListItemService<PracticeUserModel, PracticeUserFilterModel>, IListItemService<PracticeUserModel, NoFilterModel>,
    IDisplayModelService<PracticeUserModel>,
    IDeleteModelService<PracticeUserUpdateModel>;

/// <summary>
/// This is the same full set as the patient composite, with the pump models in each slot.
/// </summary>
public interface IPumpModelCrudService :
    ISelectModelService<PumpSummaryModel>,
    IListModelService<PumpListModel, PumpFilterModel>, IListModelService<PumpListModel, NoFilterModel>,
    IListItemService<PumpListModel, PumpFilterModel>, IListItemService<PumpListModel, NoFilterModel>,
    IDisplayModelService<PumpDisplayModel>,
    IEditModelRetrieveService<PumpEditRetrieveModel>,
    IUpdateModelService<PumpUpdateModel, PumpEditRetrieveModel>,
    IInsertModelService<PumpUpdateModel, PumpEditRetrieveModel>,
    IEditModelCreateService<PumpEditRetrieveModel>,
    IDeleteModelService<PumpUpdateModel>;

/// <summary>
/// As with alarm mapping, only display and delete are declared. Inserts and updates appear on
/// IReportSettingMappingConfigWebService instead.
/// </summary>
public interface ISettingMappingModelCrudService :
    ISelectModelService<SettingMappingSummaryModel>,
    IListModelService<SettingMappingListModel, SettingMappingFilterModel>, IListModelService<SettingMappingListModel, NoFilterModel>,
    IListItemService<SettingMappingListModel, SettingMappingFilterModel>, IListItemService<SettingMappingListModel, NoFilterModel>,
    IDisplayModelService<SettingMappingDisplayModel>,
    IDeleteModelService<SettingMappingUpdateModel>;

/// <summary>
/// StandardUnitEditModel serves edit retrieve, create, insert, update and delete, appearing as both
/// type arguments of insert and update. Select uses StandardUnitModel.
/// </summary>
public interface IStandardUnitModelCrudService :
    ISelectModelService<StandardUnitModel>,
    IListModelService<StandardUnitListModel, StandardUnitFilterModel>, IListModelService<StandardUnitListModel, NoFilterModel>,
    IListItemService<StandardUnitListModel, StandardUnitFilterModel>, IListItemService<StandardUnitListModel, NoFilterModel>,
    IEditModelRetrieveService<StandardUnitEditModel>,
    IUpdateModelService<StandardUnitEditModel, StandardUnitEditModel>,
    IInsertModelService<StandardUnitEditModel, StandardUnitEditModel>,
    IEditModelCreateService<StandardUnitEditModel>,
    IDeleteModelService<StandardUnitEditModel>;

// Per-operation services injected directly by the UI.

public interface IDataPageListModelService : IListModelService<DataPageListModel, DataPageFilterModel>;

/// <summary>
/// Insert, update and delete for data pages all use DataPageUpdateModel, paired with
/// DataPageEditRetrieveModel for insert and update.
/// </summary>
public interface IDataPageInsertModelService : IInsertModelService<DataPageUpdateModel, DataPageEditRetrieveModel>;

public interface IDataPageUpdateModelService : IUpdateModelService<DataPageUpdateModel, DataPageEditRetrieveModel>;

public interface IDataPageDeleteModelService : IDeleteModelService<DataPageUpdateModel>;

/// <summary>
/// The named list services for data plot and data plot series inherit the filtered generic list, so
/// a consumer that injects either one gets the filter form.
/// </summary>
public interface IDataPlotListModelService : IListModelService<DataPlotModel, DataPlotFilterModel>;

public interface IDataPlotInsertModelService : IInsertModelService<DataPlotUpdateModel, DataPlotEditRetrieveModel>;

public interface IDataPlotUpdateModelService : IUpdateModelService<DataPlotUpdateModel, DataPlotEditRetrieveModel>;

public interface IDataPlotDeleteModelService : IDeleteModelService<DataPlotUpdateModel>;

public interface IDataPlotSeriesListModelService : IListModelService<DataPlotSeriesModel, DataPlotSeriesFilterModel>;

/// <summary>
/// For data plot series, DataPlotSeriesModel takes the place of an edit-retrieve model in insert,
/// update and retrieve.
/// </summary>
public interface IDataPlotSeriesInsertModelService : IInsertModelService<DataPlotSeriesUpdateModel, DataPlotSeriesModel>;

public interface IDataPlotSeriesUpdateModelService : IUpdateModelService<DataPlotSeriesUpdateModel, DataPlotSeriesModel>;

public interface IDataPlotSeriesEditModelRetrieveService : IEditModelRetrieveService<DataPlotSeriesModel>;

/// <summary>
/// The controller composite inherits this in place of IDisplayModelService&lt;ControllerModel&gt;,
/// and through it still satisfies that generic interface.
/// </summary>
public interface IControllerDisplayModelService : IDisplayModelService<ControllerModel>;
