/*
 * Builds StandardUnit page URLs and opens StandardUnit pages by navigation or in modal dialogs.
 * The list, insert and update-by-id pages are supported, while display with or without an id and
 * id-less update throw. Every NavigateTo method passes its Get*Url result to the
 * NavigationManager, so the support of a navigation method matches that of its URL method. Modal
 * methods call the AutoPageModalService with the StandardUnit page component as a type argument.
 * Both services are assigned once at creation.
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
    public abstract class BaseStandardUnitPageNavigator : IAutoPageNavigator<StandardUnitWebEntityConfig>
    {
        /// <summary>
        /// Settable only during initialization and readable only from this class and its
        /// subclasses. It backs the list, insert and update modal methods.
        /// </summary>
        [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }

        [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

        #region Direct Navigation

        public virtual string GetDisplayPageUrl()
        {
            throw new Exception("StandardUnit is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
        }

        public virtual string GetDisplayPageUrl(Guid id)
        {
            // Both display overloads throw, so NavigateToDisplayPage(id) fails here too, before
            // any navigation.
            throw new Exception("StandardUnit does not allow displaying.");
        }

        public virtual string GetListPageUrl()
        {
            return "/StandardUnit/list";
        }

        public virtual string GetInsertPageUrl()
        {
            // Insert needs no id, so this is a fixed path that the insert navigation uses
            // directly.
            return "/StandardUnit/insert";
        }

        public virtual string GetUpdatePageUrl()
        {
            throw new Exception("StandardUnit is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
        }

        public virtual string GetUpdatePageUrl(Guid id)
        {
            // Id 0f8fad5b-d9cb-469f-a165-70867728950e becomes
            // /StandardUnit/update/0f8fad5b-d9cb-469f-a165-70867728950e through the Guid's default
            // hyphenated formatting.
            return $"/StandardUnit/update/{id}";
        }

        public virtual void NavigateToDisplayPage()
        {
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

        public virtual async Task ShowDisplayPageModal()
        {
            throw new Exception("StandardUnit is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
        }

        public virtual async Task ShowDisplayPageModal(Guid id)
        {
            // Async, so this throw is stored in the returned Task and surfaces only when the
            // caller awaits it.
            throw new Exception("StandardUnit does not allow displaying.");
        }

        public virtual async Task ShowListPageModal()
        {
            await _autoPageModalService.ShowListPageModal<AutoStandardUnitListPage>();
        }

        public virtual async Task ShowInsertPageModal()
        {
            // The insert modal takes no id; the page component type alone selects the dialog
            // content.
            await _autoPageModalService.ShowInsertPageModal<AutoStandardUnitInsertPage>();
        }

        public virtual async Task ShowUpdatePageModal()
        {
            throw new Exception("StandardUnit is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
        }

        public virtual async Task ShowUpdatePageModal(Guid id)
        {
            // The id is forwarded to the modal service so the update page opens for that record.
            await _autoPageModalService.ShowUpdatePageModal<AutoStandardUnitUpdatePage>(id);
        }

        #endregion
    }
}
