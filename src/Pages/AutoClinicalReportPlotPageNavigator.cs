/*
 * Maps ClinicalReportPlot page kinds to URLs and modals, but only the list page is supported.
 * Every display, insert and update getter throws, and every matching modal method returns a
 * faulted task. Because each Navigate method first calls its Get...Url method, navigating to any
 * page except the list throws before NavigationManager is used. Only ShowListPageModal reaches the
 * modal service. The injected properties start as null! and must be set before navigating to the
 * list or opening the list modal.
 */
using System;
using System.Threading.Tasks;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages
{
    public abstract class BaseClinicalReportPlotPageNavigator : IAutoPageNavigator<ClinicalReportPlotWebEntityConfig>
    {
        /// <summary>
        /// Init-only and injected. Only ShowListPageModal reads this service, because all the other
        /// Show methods fail without using it.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; } = null!;
        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; } = null!;

        public virtual string GetDisplayPageUrl()
        {
            throw new Exception("ClinicalReportPlot is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            throw new Exception("ClinicalReportPlot does not allow displaying.");
        }

        public virtual string GetListPageUrl()
        {
            return "/ClinicalReportPlot/list";
        }

        public virtual string GetInsertPageUrl()
        {
            // Unlike the Parameter and Setting navigators, this type has no insert route, so
            // NavigateToInsertPage throws here.
            throw new Exception("ClinicalReportPlot does not allow inserting.");
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("ClinicalReportPlot is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            // Even with an id, update is refused, so both NavigateToUpdatePage overloads throw.
            throw new Exception("ClinicalReportPlot does not allow updating.");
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
            // This is the only Navigate method that can succeed; the false arguments keep routing
            // client-side and add a history entry.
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
            return Task.FromException(new Exception("ClinicalReportPlot is not configured as a single instance. Use method ShowDisplayPageModal(Guid id)."));
        }

        public virtual Task ShowDisplayPageModal(Guid id)
        {
            return Task.FromException(new Exception("ClinicalReportPlot does not allow displaying."));
        }

        public virtual async Task ShowListPageModal()
        {
            await _autoPageModalService.ShowListPageModal<AutoClinicalReportPlotListPage>();
        }

        public virtual Task ShowInsertPageModal()
        {
            // Returns a faulted task rather than throwing, so the error only appears when the task
            // is awaited.
            return Task.FromException(new Exception("ClinicalReportPlot does not allow inserting."));
        }

        public virtual Task ShowUpdatePageModal()
        {
            return Task.FromException(new Exception("ClinicalReportPlot is not configured as a single instance. Use method ShowInsertPageModal(Guid id)."));
        }

        public virtual Task ShowUpdatePageModal(Guid id)
        {
            return Task.FromException(new Exception("ClinicalReportPlot does not allow updating."));
        }
    }

    /// <summary>
    /// This empty subclass is the type that can be created; a subclass can enable a page by
    /// overriding the matching getter or Show method.
    /// </summary>
    public class ClinicalReportPlotPageNavigator : BaseClinicalReportPlotPageNavigator
    {

    }

}
