/*
 * Builds AlarmMapping page URLs and opens AlarmMapping pages either through browser navigation or
 * as modal dialogs. Only display by id and the list page are supported; insert, update and id-less
 * display requests throw. Each NavigateTo method takes its address from the matching Get*Url
 * method and hands it to the NavigationManager, so overriding a URL method also changes
 * navigation. Modal methods go through the AutoPageModalService instead and name the page
 * component as a type argument. Both services must be set before any successful call.
 */
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared;
using Breezer.DependencyInjection;
using Breezer.Web.Shared;
using Breezer.Web.Shared.Dtos;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.Dialog;
using Breezer.Web.UI.AutoPages.Internal;
using Breezer.Web.UI.Shared.WebEntity.Dtos;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;
using static Breezer.Web.Shared.WebEntity.Dtos.NavigationParameters;

namespace SyriTec.DataViewer.Web.UI.Pages
{
    public abstract class BaseAlarmMappingPageNavigator : IAutoPageNavigator<AlarmMappingWebEntityConfig>
    {
        /// <summary>
        /// Init-only with a protected getter: it can be assigned only while the navigator is
        /// created, and only this class and its subclasses can read it. The modal methods call
        /// through it.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }

        /// <summary>
        /// Read by the NavigateTo methods only after their URL method returns, so a URL method that
        /// throws ends the call before this is touched.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

        #region Direct Navigation

        public virtual string GetDisplayPageUrl()
        {
            throw new Exception("AlarmMapping is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            // A Guid interpolates in its default hyphenated form, so id
            // 0f8fad5b-d9cb-469f-a165-70867728950e yields
            // /AlarmMapping/display/0f8fad5b-d9cb-469f-a165-70867728950e.
            return $"/AlarmMapping/display/{id}";
        }

        public virtual string GetListPageUrl()
        {
            return "/AlarmMapping/list";
        }

        public virtual string GetInsertPageUrl()
        {
            throw new Exception("AlarmMapping does not allow inserting.");
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("AlarmMapping is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            throw new Exception("AlarmMapping does not allow updating.");
        }

        public virtual void NavigateToDisplayPage()
        {
            // GetDisplayPageUrl() throws in this class, so the exception escapes before NavigateTo
            // runs and the current page stays in place.
            _navigationManager.NavigateTo(GetDisplayPageUrl());
        }

        public virtual void NavigateToDisplayPage(Guid id)
        {
            _navigationManager.NavigateTo(GetDisplayPageUrl(id));
        }
        public virtual void NavigateToListPage()
        {
            _navigationManager.NavigateTo(GetListPageUrl());
        }
        public virtual void NavigateToInsertPage()
        {
            _navigationManager.NavigateTo(GetInsertPageUrl());
        }

        public virtual void NavigateToUpdatePage()
        {
            _navigationManager.NavigateTo(GetUpdatePageUrl());
        }

        public virtual void NavigateToUpdatePage(Guid id)
        {
            _navigationManager.NavigateTo(GetUpdatePageUrl(id));
        }

        #endregion

        #region Modal Dialog

        /// <summary>
        /// Because the method is async, the exception is not raised at the call itself; it is
        /// stored in the returned Task and surfaces when that Task is awaited.
        /// </summary>
        public virtual async Task ShowDisplayPageModal()
        {
            throw new Exception("AlarmMapping is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
        }

        public virtual async Task ShowDisplayPageModal(Guid id)
        {
            // The id is passed through to the modal service unchanged. The page type selects which
            // component the dialog shows.
            await _autoPageModalService.ShowDisplayPageModal<AutoAlarmMappingDisplayPage>(id);
        }

        public virtual async Task ShowListPageModal()
        {
            await _autoPageModalService.ShowListPageModal<AutoAlarmMappingListPage>();
        }

        public virtual async Task ShowInsertPageModal()
        {
            throw new Exception("AlarmMapping does not allow inserting.");
        }

        public virtual async Task ShowUpdatePageModal()
        {
            throw new Exception("AlarmMapping is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
        }

        public virtual async Task ShowUpdatePageModal(Guid id)
        {
            throw new Exception("AlarmMapping does not allow updating.");
        }

        #endregion
    }
}
