/*
 * Maps each ClinicalReportParameter page kind (display, list, insert, update) to either a route
 * URL or a modal dialog. Each Navigate method builds its URL through the matching Get...Url method
 * and passes it to NavigationManager, so overriding a getter also changes where the Navigate
 * method goes. Each Show...Modal method opens a generated page type through the injected modal
 * service. Display is refused in every form, and so are the parameterless update forms. Both
 * injected properties start as null! and must be set before any Navigate or Show call.
 */
using System;
using System.Threading.Tasks;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages
{
    public abstract class BaseClinicalReportParameterPageNavigator : IAutoPageNavigator<ClinicalReportParameterWebEntityConfig>
    {
        /// <summary>
        /// Set once through init by the injection attribute; the getter is protected, so only this
        /// class and subclasses can read the service.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; } = null!;
        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; } = null!;

        public virtual string GetDisplayPageUrl()
        {
            // URL getters refuse by throwing at the call, while the modal methods below refuse by
            // returning a faulted task instead.
            throw new Exception("ClinicalReportParameter is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            throw new Exception("ClinicalReportParameter does not allow displaying.");
        }

        public virtual string GetListPageUrl()
        {
            return "/ClinicalReportParameter/list";
        }

        public virtual string GetInsertPageUrl()
        {
            return "/ClinicalReportParameter/insert";
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("ClinicalReportParameter is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            // The Guid is written in its default hyphenated 36-character form, giving a path such
            // as /ClinicalReportParameter/update/{guid}.
            return $"/ClinicalReportParameter/update/{id}";
        }

        public virtual void NavigateToDisplayPage()
        {
            // GetDisplayPageUrl throws, so this method throws before NavigationManager is reached;
            // the two false arguments ask for client-side routing and a new history entry rather
            // than replacing the current one.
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
            _navigationManager.NavigateTo(GetUpdatePageUrl(id), false, false);
        }

        public virtual Task ShowDisplayPageModal()
        {
            // Nothing is thrown here; the caller sees the exception only when it awaits the
            // returned task.
            return Task.FromException(new Exception("ClinicalReportParameter is not configured as a single instance. Use method ShowDisplayPageModal(Guid id)."));
        }

        public virtual Task ShowDisplayPageModal(Guid id)
        {
            return Task.FromException(new Exception("ClinicalReportParameter does not allow displaying."));
        }

        public virtual async Task ShowListPageModal()
        {
            // Awaiting makes this task complete or fail together with the modal service's task.
            await _autoPageModalService.ShowListPageModal<AutoClinicalReportParameterListPage>();
        }

        public virtual async Task ShowInsertPageModal()
        {
            await _autoPageModalService.ShowInsertPageModal<AutoClinicalReportParameterInsertPage>();
        }

        public virtual Task ShowUpdatePageModal()
        {
            return Task.FromException(new Exception("ClinicalReportParameter is not configured as a single instance. Use method ShowInsertPageModal(Guid id)."));
        }

        public virtual async Task ShowUpdatePageModal(Guid id)
        {
            await _autoPageModalService.ShowUpdatePageModal<AutoClinicalReportParameterUpdatePage>(id);
        }
    }

    /// <summary>
    /// The base is abstract, so this empty subclass is the type that can actually be created.
    /// </summary>
    public class ClinicalReportParameterPageNavigator : BaseClinicalReportParameterPageNavigator
    {

    }

}
