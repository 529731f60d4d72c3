/*
 * Gives the InternalStaff entity its page routes and modal launchers for the auto-page framework,
 * as an abstract base that a concrete navigator extends. Each NavigateTo method builds its route
 * through the matching Get...Url method and passes it to the injected NavigationManager, so
 * overriding a URL method also changes where navigation goes. Each Show...Modal method asks the
 * injected AutoPageModalService to open an InternalStaff page component in a modal. Only the
 * display page by id and the list page are supported here; insert, update and the parameterless
 * single-instance forms throw instead.
 */
using System;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.Forms.FormFields;

// ReSharper disable NotResolvedInText

namespace SyriTec.DataViewer.Web.UI.Pages;

public abstract class BaseInternalStaffPageNavigator : IAutoPageNavigator<InternalStaffWebEntityConfig>
{
    /// <summary>
    /// Set by the container through the Inject attribute and readable only by subclasses; it must
    /// be set before the display or list modal methods run, because they call it directly.
    /// </summary>
    [Inject]
    public AutoPageModalService _autoPageModalService { protected get; init; }

    [Inject]
    public Microsoft.AspNetCore.Components.NavigationManager _navigationManager { protected get; init; }

    public virtual string GetDisplayPageUrl()
    {
        // InternalStaff has many records, so a display route cannot be built without an id;
        // callers must use the Guid overload.
        throw new Exception("InternalStaff is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
    }

    public virtual string GetDisplayPageUrl(Guid id)
    {
        // The Guid is interpolated in its default hyphenated form, so any id gives
        // /InternalStaff/display/ followed by its 36-character text.
        return $"/InternalStaff/display/{id}";
    }

    public virtual string GetListPageUrl()
    {
        return $"/InternalStaff/list";
    }

    public virtual string GetInsertPageUrl()
    {
        throw new Exception("InternalStaff does not allow inserting.");
    }

    public virtual string GetUpdatePageUrl()
    {
        throw new Exception("InternalStaff is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
    }

    public virtual string GetUpdatePageUrl(Guid id)
    {
        // Update is refused even when an id is given, so the id overload fails the same way as the
        // insert route.
        throw new Exception("InternalStaff does not allow updating.");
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

    /// <summary>
    /// GetInsertPageUrl throws, so the exception comes out of this call before NavigateTo is
    /// reached and no navigation takes place.
    /// </summary>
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
        throw new Exception("InternalStaff is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
    }

    public virtual async Task ShowDisplayPageModal(Guid id)
    {
        await _autoPageModalService.ShowDisplayPageModal<AutoInternalStaffDisplayPage>(id);
    }

    public virtual async Task ShowListPageModal()
    {
        await _autoPageModalService.ShowListPageModal<AutoInternalStaffListPage>();
    }

    public virtual async Task ShowInsertPageModal()
    {
        throw new Exception("InternalStaff does not allow inserting.");
    }

    public virtual async Task ShowUpdatePageModal()
    {
        throw new Exception("InternalStaff is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
    }

    public virtual async Task ShowUpdatePageModal(Guid id)
    {
        throw new Exception("InternalStaff does not allow updating.");
    }
}
