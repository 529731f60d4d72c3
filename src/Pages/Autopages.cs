using System.Diagnostics.CodeAnalysis;
using Breezer.Web.Shared;
using Breezer.Web.UI.AutoPages.Config;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Breezer.Web.UI.AutoPages.EditPage;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;

#region PracticeModel pages
/// <summary>
/// Auto generated page for Update Practice implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Practice/update/{id:guid}")]
public class AutoPracticeUpdatePage : AutoEntityModelUpdatePage<Shared.Models.PracticeEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Practice";
}

/// <summary>
/// Auto generated page for Insert Practice implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Practice/insert")]
public class AutoPracticeInsertPage : AutoEntityModelInsertPage<Shared.Models.PracticeEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Practice";
}
#endregion PracticeModel pages

#region PatientModel pages
/// <summary>
/// Auto generated page for Display Patient implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Patient/display/{id:guid}")]
public class AutoPatientDisplayPage : AutoEntityModelDisplayPage<Shared.Models.PatientDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Patient";
}

/// <summary>
/// Auto generated page for Update Patient implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Patient/update/{id:guid}")]
public class AutoPatientUpdatePage : AutoEntityModelUpdatePage<Shared.Models.PatientEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Patient";
}

/// <summary>
/// Auto generated page for Insert Patient implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Patient/insert")]
public class AutoPatientInsertPage : AutoEntityModelInsertPage<Shared.Models.PatientEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Patient";
}
#endregion PatientModel pages

#region DataPlotSeriesModel pages
/// <summary>
/// Auto generated page for List DataPlotSeries implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlotSeries/list")]
public class AutoDataPlotSeriesListPage : AutoEntityModelListPage<Common.Models.DataPlotSeriesModel, Shared.Models.DataPlotSeriesFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlotSeries";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoDataPlotSeriesListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Blazor sets injected properties before this runs, and it runs before the first render, so
    /// the list page has its configuration before anything is drawn.
    /// </summary>
    protected override void OnInitialized()
    {
        // The config type is keyed by this page class, so each list page resolves its own
        // registration. When nothing comes back, a fresh default config with no page-specific
        // settings is used so the base list page never reads a null config.
        _config = AutoPageConfig ?? new ListPageConfig<AutoDataPlotSeriesListPage>();
    }
}

/// <summary>
/// Auto generated page for Display DataPlotSeries implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlotSeries/display/{id:guid}")]
public class AutoDataPlotSeriesDisplayPage : AutoEntityModelDisplayPage<Shared.Models.DataPlotSeriesDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlotSeries";
}

/// <summary>
/// Auto generated page for Update DataPlotSeries implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlotSeries/update/{id:guid}")]
public class AutoDataPlotSeriesUpdatePage : AutoEntityModelUpdatePage<Common.Models.DataPlotSeriesModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlotSeries";
}

/// <summary>
/// Auto generated page for Insert DataPlotSeries implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlotSeries/insert")]
public class AutoDataPlotSeriesInsertPage : AutoEntityModelInsertPage<Common.Models.DataPlotSeriesModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlotSeries";
}
#endregion DataPlotSeriesModel pages

#region EventModel pages
/// <summary>
/// Auto generated page for List Event implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Event/list")]
public class AutoEventListPage : AutoEntityModelListPage<Shared.Models.EventListModel, Shared.Models.EventFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Event";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoEventListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Runs once per component instance, after injection and before the first render. That makes it
    /// the point where the base list page's config field gets its value.
    /// </summary>
    protected override void OnInitialized()
    {
        // Uses the event list's own config if one is registered, or otherwise a default instance,
        // so the field is non-null from the first render on.
        _config = AutoPageConfig ?? new ListPageConfig<AutoEventListPage>();
    }
}
#endregion EventModel pages

#region DataPlotModel pages
/// <summary>
/// Auto generated page for List DataPlot implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlot/list")]
public class AutoDataPlotListPage : AutoEntityModelListPage<Common.Models.DataPlotModel, Shared.Models.DataPlotFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlot";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoDataPlotListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Same setup as the other list pages: the config must be in place before the base class
    /// renders the data plot list.
    /// </summary>
    protected override void OnInitialized()
    {
        // Keyed by AutoDataPlotListPage, so this page's config never collides with the DataPlot
        // display, update or insert pages, which take no list config.
        _config = AutoPageConfig ?? new ListPageConfig<AutoDataPlotListPage>();
    }
}

/// <summary>
/// Auto generated page for Display DataPlot implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlot/display/{id:guid}")]
public class AutoDataPlotDisplayPage : AutoEntityModelDisplayPage<Common.Models.DataPlotModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlot";
}

/// <summary>
/// Auto generated page for Update DataPlot implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlot/update/{id:guid}")]
public class AutoDataPlotUpdatePage : AutoEntityModelUpdatePage<Shared.Models.DataPlotEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlot";
}

/// <summary>
/// Auto generated page for Insert DataPlot implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPlot/insert")]
public class AutoDataPlotInsertPage : AutoEntityModelInsertPage<Shared.Models.DataPlotEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPlot";
}
#endregion DataPlotModel pages

#region DataPageModel pages
/// <summary>
/// Auto generated page for List DataPage implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPage/list")]
public class AutoDataPageListPage : AutoEntityModelListPage<Shared.Models.DataPageListModel, Shared.Models.DataPageFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPage";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoDataPageListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Blazor runs this after the DI container has filled AutoPageConfig, so the property can be
    /// read here.
    /// </summary>
    protected override void OnInitialized()
    {
        // Sets the shared base field from this page's config. Changing the generic argument would
        // point the page at another page's registration.
        _config = AutoPageConfig ?? new ListPageConfig<AutoDataPageListPage>();
    }
}

/// <summary>
/// Auto generated page for Display DataPage implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPage/display/{id:guid}")]
public class AutoDataPageDisplayPage : AutoEntityModelDisplayPage<Shared.Models.DataPageDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPage";
}

/// <summary>
/// Auto generated page for Update DataPage implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPage/update/{id:guid}")]
public class AutoDataPageUpdatePage : AutoEntityModelUpdatePage<Shared.Models.DataPageEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPage";
}

/// <summary>
/// Auto generated page for Insert DataPage implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataPage/insert")]
public class AutoDataPageInsertPage : AutoEntityModelInsertPage<Shared.Models.DataPageEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataPage";
}
#endregion DataPageModel pages

#region PumpModel pages
/// <summary>
/// Auto generated page for List Pump implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Pump/list")]
public class AutoPumpListPage : AutoEntityModelListPage<Shared.Models.PumpListModel, Shared.Models.PumpFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Pump";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoPumpListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Puts the pump list configuration in place before the first render.
    /// </summary>
    protected override void OnInitialized()
    {
        // The default instance is the fallback, so the base page always has a config object to
        // read, even when none is set up for this page.
        _config = AutoPageConfig ?? new ListPageConfig<AutoPumpListPage>();
    }
}

/// <summary>
/// Auto generated page for Display Pump implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Pump/display/{id:guid}")]
public class AutoPumpDisplayPage : AutoEntityModelDisplayPage<Shared.Models.PumpDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Pump";
}

/// <summary>
/// Auto generated page for Update Pump implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Pump/update/{id:guid}")]
public class AutoPumpUpdatePage : AutoEntityModelUpdatePage<Shared.Models.PumpEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Pump";
}

/// <summary>
/// Auto generated page for Insert Pump implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Pump/insert")]
public class AutoPumpInsertPage : AutoEntityModelInsertPage<Shared.Models.PumpEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Pump";
}
#endregion PumpModel pages

#region ControllerModel pages
/// <summary>
/// Auto generated page for List Controller implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Controller/list")]
public class AutoControllerListPage : AutoEntityModelListPage<Shared.Models.Controllers.ControllerListModel, Shared.Models.ControllerFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Controller";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoControllerListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Runs before the controller list first renders, which lets the base class rely on its config
    /// field.
    /// </summary>
    protected override void OnInitialized()
    {
        // The config is typed to AutoControllerListPage. A registration under any other page type
        // is not picked up here.
        _config = AutoPageConfig ?? new ListPageConfig<AutoControllerListPage>();
    }
}

/// <summary>
/// Auto generated page for Update Controller implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Controller/update/{id:guid}")]
public class AutoControllerUpdatePage : AutoEntityModelUpdatePage<Shared.Models.Controllers.ControllerEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Controller";
}

/// <summary>
/// Auto generated page for Insert Controller implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/Controller/insert")]
public class AutoControllerInsertPage : AutoEntityModelInsertPage<Shared.Models.Controllers.ControllerEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "Controller";
}
#endregion ControllerModel pages

#region ExceptionLogModel pages
/// <summary>
/// Auto generated page for List ExceptionLog implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ExceptionLog/list")]
public class AutoExceptionLogListPage : AutoEntityModelListPage<Shared.Models.ExceptionLogListModel, Shared.Models.ExceptionLogFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ExceptionLog";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoExceptionLogListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Assigns the exception log list configuration once, before rendering.
    /// </summary>
    protected override void OnInitialized()
    {
        // When no config is supplied, a plain default is used, so the base page never finds its
        // config field null.
        _config = AutoPageConfig ?? new ListPageConfig<AutoExceptionLogListPage>();
    }
}

/// <summary>
/// Auto generated page for Display ExceptionLog implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ExceptionLog/display/{id:guid}")]
public class AutoExceptionLogDisplayPage : AutoEntityModelDisplayPage<Shared.Models.ExceptionLogDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ExceptionLog";
}
#endregion ExceptionLogModel pages

#region ClinicalReportAlarmModel pages
/// <summary>
/// Auto generated page for List ClinicalReportAlarm implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportAlarm/list")]
public class AutoClinicalReportAlarmListPage : AutoEntityModelListPage<Shared.Models.ClinicalReportAlarmListModel, Shared.Models.ClinicalReportAlarmFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportAlarm";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoClinicalReportAlarmListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Prepares the clinical report alarm list config before the base list page renders.
    /// </summary>
    protected override void OnInitialized()
    {
        // Typed to this page class so alarm list settings stay separate from other list pages.
        _config = AutoPageConfig ?? new ListPageConfig<AutoClinicalReportAlarmListPage>();
    }
}

/// <summary>
/// Auto generated page for Update ClinicalReportAlarm implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportAlarm/update/{id:guid}")]
public class AutoClinicalReportAlarmUpdatePage : AutoEntityModelUpdatePage<Shared.Models.ClinicalReportAlarmEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportAlarm";
}

/// <summary>
/// Auto generated page for Insert ClinicalReportAlarm implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportAlarm/insert")]
public class AutoClinicalReportAlarmInsertPage : AutoEntityModelInsertPage<Shared.Models.ClinicalReportAlarmEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportAlarm";
}
#endregion ClinicalReportAlarmModel pages

#region ClinicalReportSettingModel pages
/// <summary>
/// Auto generated page for List ClinicalReportSetting implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportSetting/list")]
public class AutoClinicalReportSettingListPage : AutoEntityModelListPage<Shared.Models.ClinicalReportSettingListModel, Shared.Models.ClinicalReportSettingFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportSetting";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoClinicalReportSettingListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Runs once per instance, after injection and before the first render of the clinical report
    /// setting list.
    /// </summary>
    protected override void OnInitialized()
    {
        // Injected config, or a fresh default, goes into the base field the list framework reads.
        _config = AutoPageConfig ?? new ListPageConfig<AutoClinicalReportSettingListPage>();
    }
}

/// <summary>
/// Auto generated page for Update ClinicalReportSetting implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportSetting/update/{id:guid}")]
public class AutoClinicalReportSettingUpdatePage : AutoEntityModelUpdatePage<Shared.Models.ClinicalReportSettingEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportSetting";
}

/// <summary>
/// Auto generated page for Insert ClinicalReportSetting implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportSetting/insert")]
public class AutoClinicalReportSettingInsertPage : AutoEntityModelInsertPage<Shared.Models.ClinicalReportSettingEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportSetting";
}
#endregion ClinicalReportSettingModel pages

#region ClinicalReportPlotModel pages
/// <summary>
/// Auto generated page for List ClinicalReportPlot implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportPlot/list")]
public class AutoClinicalReportPlotListPage : AutoEntityModelListPage<Shared.Models.ClinicalReportPlotListModel, Shared.Models.ClinicalReportPlotFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportPlot";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoClinicalReportPlotListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// This list page has no display, update or insert counterpart here, but it still needs its
    /// config set before rendering.
    /// </summary>
    protected override void OnInitialized()
    {
        // Falls back to a default instance, so the field is set even without a page-specific
        // registration.
        _config = AutoPageConfig ?? new ListPageConfig<AutoClinicalReportPlotListPage>();
    }
}
#endregion ClinicalReportPlotModel pages

#region ClinicalReportParameterModel pages
/// <summary>
/// Auto generated page for List ClinicalReportParameter implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportParameter/list")]
public class AutoClinicalReportParameterListPage : AutoEntityModelListPage<Shared.Models.ClinicalReportParameterListModel, Shared.Models.ClinicalReportParameterFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportParameter";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoClinicalReportParameterListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Puts the clinical report parameter list config in place before the first render.
    /// </summary>
    protected override void OnInitialized()
    {
        // The generic argument must match this class so the matching registration is resolved.
        _config = AutoPageConfig ?? new ListPageConfig<AutoClinicalReportParameterListPage>();
    }
}

/// <summary>
/// Auto generated page for Update ClinicalReportParameter implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportParameter/update/{id:guid}")]
public class AutoClinicalReportParameterUpdatePage : AutoEntityModelUpdatePage<Shared.Models.ClinicalReportParameterEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportParameter";
}

/// <summary>
/// Auto generated page for Insert ClinicalReportParameter implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/ClinicalReportParameter/insert")]
public class AutoClinicalReportParameterInsertPage : AutoEntityModelInsertPage<Shared.Models.ClinicalReportParameterEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "ClinicalReportParameter";
}
#endregion ClinicalReportParameterModel pages

#region SettingMappingModel pages
/// <summary>
/// Auto generated page for List SettingMapping implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/SettingMapping/list")]
public class AutoSettingMappingListPage : AutoEntityModelListPage<Shared.Models.SettingMappingListModel, Shared.Models.SettingMappingFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "SettingMapping";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoSettingMappingListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Sets the setting mapping list config once, before the page draws.
    /// </summary>
    protected override void OnInitialized()
    {
        // The default instance is the fallback, so the base page always has a config object.
        _config = AutoPageConfig ?? new ListPageConfig<AutoSettingMappingListPage>();
    }
}

/// <summary>
/// Auto generated page for Display SettingMapping implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/SettingMapping/display/{id:guid}")]
public class AutoSettingMappingDisplayPage : AutoEntityModelDisplayPage<Shared.Models.SettingMappingDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "SettingMapping";
}
#endregion SettingMappingModel pages

#region AlarmMappingModel pages
/// <summary>
/// Auto generated page for List AlarmMapping implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/AlarmMapping/list")]
public class AutoAlarmMappingListPage : AutoEntityModelListPage<Shared.Models.AlarmMappingListModel, Shared.Models.AlarmMappingFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "AlarmMapping";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoAlarmMappingListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Runs after injection, so AutoPageConfig can be read here for the alarm mapping list.
    /// </summary>
    protected override void OnInitialized()
    {
        // Per-page typed config, with a default when none is supplied, is stored in the shared
        // base field.
        _config = AutoPageConfig ?? new ListPageConfig<AutoAlarmMappingListPage>();
    }
}

/// <summary>
/// Auto generated page for Display AlarmMapping implemented with Display Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/AlarmMapping/display/{id:guid}")]
public class AutoAlarmMappingDisplayPage : AutoEntityModelDisplayPage<Shared.Models.AlarmMappingDisplayModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "AlarmMapping";
}
#endregion AlarmMappingModel pages

#region StandardUnitModel pages
/// <summary>
/// Auto generated page for List StandardUnit implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/StandardUnit/list")]
public class AutoStandardUnitListPage : AutoEntityModelListPage<Shared.Models.StandardUnitListModel, Shared.Models.StandardUnitFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "StandardUnit";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoStandardUnitListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Assigns the standard unit list configuration before the base class renders it.
    /// </summary>
    protected override void OnInitialized()
    {
        // Typed to AutoStandardUnitListPage, so the unit list keeps its own settings.
        _config = AutoPageConfig ?? new ListPageConfig<AutoStandardUnitListPage>();
    }
}

/// <summary>
/// Auto generated page for Update StandardUnit implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/StandardUnit/update/{id:guid}")]
public class AutoStandardUnitUpdatePage : AutoEntityModelUpdatePage<Shared.Models.StandardUnitEditModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "StandardUnit";
}

/// <summary>
/// Auto generated page for Insert StandardUnit implemented with Insert Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/StandardUnit/insert")]
public class AutoStandardUnitInsertPage : AutoEntityModelInsertPage<Shared.Models.StandardUnitEditModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "StandardUnit";
}
#endregion StandardUnitModel pages

#region DataSeriesModel pages
/// <summary>
/// Auto generated page for List DataSeries implemented with List Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataSeries/list")]
public class AutoDataSeriesListPage : AutoEntityModelListPage<Shared.Models.DataSeriesListModel, Shared.Models.DataSeriesFilterModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataSeries";
    /// <inheritdoc />
    [Inject] public required ListPageConfig<AutoDataSeriesListPage> AutoPageConfig { get; set; }

    /// <summary>
    /// Runs once, before the data series list first renders, so the config field is set in time.
    /// </summary>
    protected override void OnInitialized()
    {
        // Injected config or a default instance, so the base list page always reads a non-null
        // config.
        _config = AutoPageConfig ?? new ListPageConfig<AutoDataSeriesListPage>();
    }
}

/// <summary>
/// Auto generated page for Update DataSeries implemented with Update Page
/// </summary>
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Off the shelf working names")]
[Route("/DataSeries/update/{id:guid}")]
public class AutoDataSeriesUpdatePage : AutoEntityModelUpdatePage<Shared.Models.DataSeriesEditRetrieveModel>
{
    /// <inheritdoc />
    protected override string AutoPageIdentifier => "DataSeries";
}
#endregion DataSeriesModel pages
