/*
 * Maps ClinicalReportSetting page kinds to route URLs or modal dialogs. Its shape matches the
 * Parameter navigator: list and insert work without an id, and update works only with an id.
 * Display and the parameterless update are refused. Navigate methods send the URL from the
 * matching getter to NavigationManager, and Show methods open the generated Setting pages through
 * the modal service. The injected properties start as null! and must be set before any call.
 */
using System;
using System.Threading.Tasks;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages
{
    public abstract class BaseClinicalReportSettingPageNavigator : IAutoPageNavigator<ClinicalReportSettingWebEntityConfig>
    {
        /// <summary>
        /// Set once by injection through init; only this type and subclasses can read it.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; } = null!;
        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; } = null!;

        public virtual string GetDisplayPageUrl()
        {
            // Thrown at the call rather than through a task, so NavigateToDisplayPage fails
            // synchronously.
            throw new Exception("ClinicalReportSetting is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            throw new Exception("ClinicalReportSetting does not allow displaying.");
        }

        public virtual string GetListPageUrl()
        {
            return "/ClinicalReportSetting/list";
        }

        public virtual string GetInsertPageUrl()
        {
            return "/ClinicalReportSetting/insert";
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("ClinicalReportSetting is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            // The id is written in the Guid's default hyphenated form, as in
            // /ClinicalReportSetting/update/{guid}.
            return $"/ClinicalReportSetting/update/{id}";
        }

        public virtual void NavigateToDisplayPage()
        {
            _navigationManager.NavigateTo(GetDisplayPageUrl(), false, false);
        }

        public virtual void NavigateToDisplayPage(Guid id)
        {
            _navigationManager.NavigateTo(GetDisplayPageUrl(id), false, false);
        }

        public virtual void NavigateToListPage()
        {
            _navigationManager.NavigateTo(GetListPageUrl(), false, false);
        }

        public virtual void NavigateToInsertPage()
        {
            _navigationManager.NavigateTo(GetInsertPageUrl(), false, false);
        }

        public virtual void NavigateToUpdatePage()
        {
            _navigationManager.NavigateTo(GetUpdatePageUrl(), false, false);
        }

        public virtual void NavigateToUpdatePage(Guid id)
        {
            // Uses the id overload, the only update route that resolves; the false arguments keep
            // routing client-side and push a history entry.
            _navigationManager.NavigateTo(GetUpdatePageUrl(id), false, false);
        }

        public virtual Task ShowDisplayPageModal()
        {
            // Returns a faulted task, so the exception surfaces only when the caller awaits.
            return Task.FromException(new Exception("ClinicalReportSetting is not configured as a single instance. Use method ShowDisplayPageModal(Guid id)."));
        }

        public virtual Task ShowDisplayPageModal(Guid id)
        {
            return Task.FromException(new Exception("ClinicalReportSetting does not allow displaying."));
        }

        public virtual async Task ShowListPageModal()
        {
            await _autoPageModalService.ShowListPageModal<AutoClinicalReportSettingListPage>();
        }

        public virtual async Task ShowInsertPageModal()
        {
            await _autoPageModalService.ShowInsertPageModal<AutoClinicalReportSettingInsertPage>();
        }

        public virtual Task ShowUpdatePageModal()
        {
            return Task.FromException(new Exception("ClinicalReportSetting is not configured as a single instance. Use method ShowInsertPageModal(Guid id)."));
        }

        public virtual async Task ShowUpdatePageModal(Guid id)
        {
            // The id is passed to the modal service; awaiting ties this task's completion and
            // failure to that call.
            await _autoPageModalService.ShowUpdatePageModal<AutoClinicalReportSettingUpdatePage>(id);
        }
    }

    /// <summary>
    /// The empty concrete subclass; the abstract base cannot be created directly.
    /// </summary>
    public class ClinicalReportSettingPageNavigator : BaseClinicalReportSettingPageNavigator
    {

    }

}
