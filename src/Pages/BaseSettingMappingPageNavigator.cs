/*
 * Builds SettingMapping page URLs and opens SettingMapping pages by navigation or in modal
 * dialogs. Display by id and the list page work; insert, update and id-less display throw. Each
 * NavigateTo method depends on its Get*Url counterpart, so a throwing URL method makes the
 * matching navigation throw as well. The modal methods route to the AutoPageModalService with the
 * SettingMapping page component as a type argument. The two injected services are set once at
 * creation and are read-only afterwards.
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
    public abstract class BaseSettingMappingPageNavigator : IAutoPageNavigator<SettingMappingWebEntityConfig>
    {
        /// <summary>
        /// The init accessor limits assignment to object creation. The protected getter keeps reads
        /// inside this class and its subclasses, which use it for the modal methods.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }

        /// <summary>
        /// Only reached once a URL method has returned an address. It is therefore not used when
        /// insert, update or id-less display is requested.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

        #region Direct Navigation

        public virtual string GetDisplayPageUrl()
        {
            throw new Exception("SettingMapping is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            // For id 0f8fad5b-d9cb-469f-a165-70867728950e the interpolated result is
            // /SettingMapping/display/0f8fad5b-d9cb-469f-a165-70867728950e, using the Guid's
            // default hyphenated text.
            return $"/SettingMapping/display/{id}";
        }

        public virtual string GetListPageUrl()
        {
            return "/SettingMapping/list";
        }

        public virtual string GetInsertPageUrl()
        {
            throw new Exception("SettingMapping does not allow inserting.");
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("SettingMapping is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            throw new Exception("SettingMapping does not allow updating.");
        }

        public virtual void NavigateToDisplayPage()
        {
            // Fails inside GetDisplayPageUrl() before NavigateTo is called, unless a subclass
            // overrides that method.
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
            // GetInsertPageUrl throws in this class, so the exception propagates from here and no
            // navigation happens.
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
        /// As an async method, this throw is captured in the returned Task rather than thrown at
        /// the call, so callers only see it when they await.
        /// </summary>
        public virtual async Task ShowDisplayPageModal()
        {
            throw new Exception("SettingMapping is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
        }

        public virtual async Task ShowDisplayPageModal(Guid id)
        {
            await _autoPageModalService.ShowDisplayPageModal<AutoSettingMappingDisplayPage>(id);
        }

        public virtual async Task ShowListPageModal()
        {
            // The list modal takes no id; only the page component type chooses what is shown.
            await _autoPageModalService.ShowListPageModal<AutoSettingMappingListPage>();
        }

        public virtual async Task ShowInsertPageModal()
        {
            throw new Exception("SettingMapping does not allow inserting.");
        }

        public virtual async Task ShowUpdatePageModal()
        {
            throw new Exception("SettingMapping is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
        }

        public virtual async Task ShowUpdatePageModal(Guid id)
        {
            throw new Exception("SettingMapping does not allow updating.");
        }

        #endregion
    }
}
