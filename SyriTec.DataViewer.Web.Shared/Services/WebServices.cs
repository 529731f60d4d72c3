/*
 * Declares the asynchronous contracts for the server's operations that fall outside the CRUD
 * services. These cover data queries for plots, events, date ranges and clinical reports, and
 * exports that return a DocumentDataModel. They also cover configuration writes for report plots
 * and alarm and setting mappings, controller allocation, deletion and index upkeep, uploads,
 * invitations and user profile changes. Every call returns a Task, with a result type where there
 * is one, and entities are addressed by Guid. No interface inherits another, so a consumer depends
 * only on the group of calls it uses.
 */
using Breezer.Web.Shared.Models.Documents;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Allocation;
using SyriTec.DataViewer.Web.Shared.Models.Invite;

namespace SyriTec.DataViewer.Web.Shared.Services;

// The server's service (RPC-style) operations, one interface per API client. Times are UTC.

public interface IBulkDataProvider
{
    Task<MultiBulkDataResult> GetMultiplePlotData(MultiSeriesDataFilter filter);
}

public interface IClinicalReportWebService
{
    /// <summary>
    /// GetParameters takes the controller and a start and end time directly, while GetData takes
    /// the whole request as one ClinicalReportCreateModel.
    /// </summary>
    Task<List<ClinicalReportParameterData>> GetParameters(Guid controllerId, DateTime start, DateTime end);

    Task<ClinicalReportDataResult> GetData(ClinicalReportCreateModel model);
}

public interface IClinicalReportExporter
{
    Task<DocumentDataModel> Export(ClinicalReportExportCreateModel createModel);
}

public interface IClinicalReportPlotsConfigWebService
{
    Task<ClinicalReportPlotEditRetrieveModel> GetPlotForEdit(Guid id);

    /// <summary>
    /// Insert and update take the same ClinicalReportPlotEditRetrieveModel that GetPlotForEdit
    /// returns, so one object can be loaded, edited and sent back. These are the only plot writes,
    /// since the plot CRUD composite offers only select, list and delete.
    /// </summary>
    Task InsertClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters);

    Task UpdateClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters);
}

public interface IControllerAllocationWebService
{
    Task AllocateControllerToPractice(PracticeControllerAllocationParametersModel parameters);
}

public interface IControllerAllocationConflictProvider
{
    /// <summary>
    /// Both return a ControllerAllocationConflictResultModel for a proposed new practice, and the
    /// patient variant also takes the new patient.
    /// </summary>
    Task<ControllerAllocationConflictResultModel> GetConflictForPatientAssignment(Guid controller, Guid newPractice, Guid newPatient);

    Task<ControllerAllocationConflictResultModel> GetConflictForPracticeAssignment(Guid controller, Guid newPractice);
}

public interface IControllerSoftDeleteWebService
{
    Task DeleteController(Guid controller, bool queueFunction);
}

/// <summary>Earliest and latest stored time stamps; null when there is no data.</summary>
public interface IDateRangeProvider
{
    Task<DateRangeInfo> GetEventDataRange(ControllerDataFilter filter);

    Task<DateRangeInfo> GetControllerDataRange(ControllerDataFilter filter);

    Task<DateRangeInfo> GetControllerDataRangeForReport(Guid controllerId);

    /// <summary>
    /// GetMaxSeriesDataRange takes one controller and a list of series ids, whereas
    /// GetSeriesDataRange takes a single SeriesDataFilter.
    /// </summary>
    Task<DateRangeInfo> GetMaxSeriesDataRange(Guid controllerId, List<Guid> seriesIds);

    Task<DateRangeInfo> GetSeriesDataRange(SeriesDataFilter filter);

    Task<DateRangeInfo> GetAlarmDataRange(ControllerDataFilter filter);
}

public interface IEventDataProvider
{
    Task<List<EventDataPoint>> GetEventData(ControllerDataFilter filter);
}

public interface IEventIndexWebService
{
    Task IndexAllEvents();
}

public interface IImplantDateWebService
{
    Task<ImplantDateInfoModel> GetImplantDateForController(Guid controller);

    Task<ImplantDateInfoModel> GetImplantDateForPatient(Guid patient);
}

public interface IIndexCleanupWebService
{
    Task DeleteAllIndexesForController(Guid controller);

    Task EnqueueAllTrendDataForController(Guid controller, int indexHistoryControllerDataLimit);
}

public interface IRawDataExporter
{
    Task<DocumentDataModel> Download(ControllerDataFilter dataFilter);
}

public interface IReportAlarmMappingConfigWebService
{
    Task<bool> HasIndexedEvents(Guid alarm);

    /// <summary>
    /// The alarm check is keyed by a numeric code and index pair, and the setting check by name.
    /// Both are calls separate from insert.
    /// </summary>
    Task<bool> CodeAndIndexInUse(int code, int index);

    Task UpdateAlarm(AlarmMappingUpdateParametersModel parameters);

    Task<bool> InsertAlarm(AlarmMappingInsertParametersModel parameters);

    Task<AlarmMappingEditRetrieveModel> GetAlarmMappingForEdit(Guid id);
}

public interface IReportSettingMappingConfigWebService
{
    Task<bool> HasIndexedEvents(Guid setting);

    Task<bool> SettingNameInUse(string settingName);

    Task UpdateSetting(SettingMappingUpdateParametersModel parameters);

    Task<bool> InsertSetting(SettingMappingInsertParametersModel parameters);

    Task<SettingMappingEditRetrieveModel> GetSettingMappingForEdit(Guid id);
}

public interface ISyritecUserContextProvider
{
    /// <summary>
    /// The result is nullable, so callers must handle the case where no user context comes back.
    /// </summary>
    Task<DataViewerUserContextModel?> GetAsync();
}

public interface IUploadWebService
{
    /// <summary>
    /// The returned plan is nullable and must be checked before use. The two upload calls take the
    /// same arguments, one with zippedData, and byteLen is a long so sizes above the int range fit.
    /// </summary>
    Task<UploadPlan?> VerifyUploadPlan(UploadPlan requestedPlan);

    Task UploadFileDirectZip(DocumentDataModel zippedData, string controllerNumber, string path, DateTime writetime, long byteLen);

    Task UploadFileDirect(DocumentDataModel data, string controllerNumber, string path, DateTime writetime, long byteLen);
}

public interface IUserInviteWebService
{
    /// <summary>
    /// The invite calls return the created user model, while the resend calls take only the user's
    /// Guid and return nothing.
    /// </summary>
    Task<PracticeUserModel> InvitePracticeUser(PracticeUserInviteModel parameters);

    Task<InternalStaffModel> InviteSyritecUser(UserInviteModel parameters);

    Task ResendPracticeUserInvite(Guid user);

    Task ResendSyritecUserInvite(Guid user);
}

public interface IUserProfileWebService
{
    Task UpdateMyDetails(UserProfileEditRetrieveModel updateParameters);

    /// <summary>
    /// The avatar is set from the Guid of a stored document, and the colour from a string code.
    /// </summary>
    Task UpdateAvatarImage(Guid newDocumentId);

    Task SetAvatarColour(string colourCode);

    Task RequestPasswordReset();
}

public interface IUserUpdateWebService
{
    Task UpdateUser(UserEditRetrieveModel parameters);
}
