/*
 * Gives the Patient entity its page routes and modal launchers for the auto-page framework, as an
 * abstract base for a concrete navigator. Display, list, insert and update pages are all
 * reachable. The NavigateTo methods pass the string from the matching Get...Url method to the
 * injected NavigationManager. The Show...Modal methods ask the injected AutoPageModalService to
 * open the matching Patient page component in a modal. Only the parameterless display and update
 * forms throw, since a Patient record has to be picked by id.
 */
using System;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.Forms.FormFields;

// ReSharper disable NotResolvedInText

namespace SyriTec.DataViewer.Web.UI.Pages;

public abstract class BasePatientPageNavigator : IAutoPageNavigator<PatientWebEntityConfig>
{
    /// <summary>
    /// Injected by the container; every modal method that does not throw depends on it being set.
    /// </summary>
    [Inject]
    public AutoPageModalService _autoPageModalService { protected get; init; }

    [Inject]
    public Microsoft.AspNetCore.Components.NavigationManager _navigationManager { protected get; init; }

    public virtual string GetDisplayPageUrl()
    {
        throw new Exception("Patient is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
    }

    public virtual string GetDisplayPageUrl(Guid id)
    {
        return $"/Patient/display/{id}";
    }

    public virtual string GetListPageUrl()
    {
        return $"/Patient/list";
    }

    public virtual string GetInsertPageUrl()
    {
        // Insert needs no record id, so this route is a fixed string.
        return $"/Patient/insert";
    }

    public virtual string GetUpdatePageUrl()
    {
        throw new Exception("Patient is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
    }

    public virtual string GetUpdatePageUrl(Guid id)
    {
        // For an id this yields /Patient/update/ plus the id's hyphenated text;
        // NavigateToUpdatePage(id) routes through here, so an override of this method applies to
        // both.
        return $"/Patient/update/{id}";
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

    public virtual async Task ShowDisplayPageModal()
    {
        throw new Exception("Patient is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
    }

    public virtual async Task ShowDisplayPageModal(Guid id)
    {
        await _autoPageModalService.ShowDisplayPageModal<AutoPatientDisplayPage>(id);
    }

    public virtual async Task ShowListPageModal()
    {
        await _autoPageModalService.ShowListPageModal<AutoPatientListPage>();
    }

    public virtual async Task ShowInsertPageModal()
    {
        // The modal service receives only the insert page type, with no id.
        await _autoPageModalService.ShowInsertPageModal<AutoPatientInsertPage>();
    }

    public virtual async Task ShowUpdatePageModal()
    {
        throw new Exception("Patient is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
    }

    public virtual async Task ShowUpdatePageModal(Guid id)
    {
        // Unlike insert, update needs the record id, which is forwarded to the modal service along
        // with the page type.
        await _autoPageModalService.ShowUpdatePageModal<AutoPatientUpdatePage>(id);
    }
}
