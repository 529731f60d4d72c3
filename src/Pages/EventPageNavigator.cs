/*
 * Supplies routing and modal dialogs for Event entities, where only the list view is available.
 * GetListPageUrl returns a fixed path and ShowListPageModal opens the list component; every other
 * URL getter and modal method throws. The Navigate methods still go through the URL getters, so
 * all of them except NavigateToListPage throw before NavigationManager is called. Both services
 * come from init-only injected properties, and subclasses can override individual members to
 * enable more views.
 */
using Breezer.Web.UI.AutoPages;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.DependencyInjection;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;

/// <summary>
/// Provides support for navigating pages concerning <see cref="EventWebEntityConfig"/> entities.
/// </summary>
public abstract class BaseEventPageNavigator : IAutoPageNavigator<EventWebEntityConfig>
{
    /// <summary>
    /// Injected by the Breezer attribute; in this class only ShowListPageModal reads it.
    /// </summary>
    [Breezer.DependencyInjection.Inject]
    public AutoPageModalService _autoPageModalService
    {
        protected get;
        init;
    } = default!;

    /// <summary>
    /// Injected once; only NavigateToListPage reaches it without an exception being thrown first.
    /// </summary>
    [Breezer.DependencyInjection.Inject]
    public NavigationManager _navigationManager
    {
        protected get;
        init;
    } = default!;

    /// <inheritdoc/>
    public virtual string GetDisplayPageUrl()
    {
        throw new Exception("Event is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetDisplayPageUrl(Guid id)
    {
        // Display is refused even when an id is given, which differs from the other entity
        // navigators; NavigateToDisplayPage(Guid) stays unusable unless a subclass overrides this
        // getter.
        throw new Exception("Event does not allow displaying.");
    }

    /// <inheritdoc/>
    public virtual string GetListPageUrl()
    {
        // The only URL getter here that returns a path; NavigateToListPage depends on it.
        return "/Event/list";        
    }

    /// <inheritdoc/>
    public virtual string GetInsertPageUrl()
    {
        throw new Exception("Event does not allow inserting.");
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl()
    {
        throw new Exception("Event is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl(Guid id)
    {
        throw new Exception("Event does not allow updating.");
    }

    /// <inheritdoc/>
    public virtual void NavigateToDisplayPage()
    {
        _navigationManager.NavigateTo(GetDisplayPageUrl());    
    }

    /// <inheritdoc/>
    public virtual void NavigateToDisplayPage(Guid id)
    {
        _navigationManager.NavigateTo(GetDisplayPageUrl(id));    
    }

    /// <inheritdoc/>
    public virtual void NavigateToListPage()
    {
        _navigationManager.NavigateTo(GetListPageUrl());
    }

    /// <inheritdoc/>
    public virtual void NavigateToInsertPage()
    {
        // GetInsertPageUrl throws, so in this class the call never reaches NavigateTo.
        _navigationManager.NavigateTo(GetInsertPageUrl());
    }

    /// <inheritdoc/>
    public virtual void NavigateToUpdatePage()
    {
        _navigationManager.NavigateTo(GetUpdatePageUrl());
    }

    /// <inheritdoc/>
    public virtual void NavigateToUpdatePage(Guid id)
    {
        _navigationManager.NavigateTo(GetUpdatePageUrl(id));
    }

    /// <inheritdoc/>
    public virtual async Task ShowDisplayPageModal()
    {
        throw new Exception("Event is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowDisplayPageModal(Guid id)
    {
        // The method is async with no await, so the exception is captured in the returned Task and
        // is raised when that Task is awaited.
        throw new Exception("Event does not allow displaying.");
    }

    /// <inheritdoc/>
    public virtual async Task ShowListPageModal()
    {
        // The only modal this class opens; it needs no id and uses the generated Event list
        // component.
        await _autoPageModalService.ShowListPageModal<AutoEventListPage>();
    }

    /// <inheritdoc/>
    public virtual async Task ShowInsertPageModal()
    {
        throw new Exception("Event does not allow inserting.");
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal()
    {
        throw new Exception("Event is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal(Guid id)
    {
        // Update is refused for every id, so both update modal overloads fail unless a subclass
        // overrides them.
        throw new Exception("Event does not allow updating.");
    }
}

/// <summary>
/// Provides support for navigating pages concerning <see cref="EventWebEntityConfig"/> entities.
/// </summary>
public class EventPageNavigator : BaseEventPageNavigator
{
    
}
