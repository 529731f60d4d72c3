/*
 * Builds route paths and opens modal dialogs for DataPage entities, using the Blazor
 * NavigationManager and the AutoPageModalService. Each NavigateTo method asks the matching virtual
 * Get...Url method for a path and passes it to NavigationManager, so overriding a URL getter also
 * changes where navigation goes. The modal methods pass a page component type to the service, plus
 * the entity id for display and update. The display and update overloads without an id throw, so
 * those pages are reached only with an id. Both services come from init-only injected properties
 * and must be set before any navigation or modal call.
 */
using Breezer.Web.UI.AutoPages;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.DependencyInjection;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;

/// <summary>
/// Provides support for navigating pages concerning <see cref="DataPageWebEntityConfig"/> entities.
/// </summary>
public abstract class BaseDataPagePageNavigator : IAutoPageNavigator<DataPageWebEntityConfig>
{
    /// <summary>
    /// Marked for injection by the Breezer attribute; init stops reassignment after construction,
    /// and the protected getter limits reads to this class and its subclasses.
    /// </summary>
    [Breezer.DependencyInjection.Inject]
    public AutoPageModalService _autoPageModalService
    {
        protected get;
        init;
    } = default!;

    [Breezer.DependencyInjection.Inject]
    public NavigationManager _navigationManager
    {
        protected get;
        init;
    } = default!;

    /// <inheritdoc/>
    public virtual string GetDisplayPageUrl()
    {
        throw new Exception("DataPage is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetDisplayPageUrl(Guid id)
    {
        // The Guid is interpolated with its default hyphenated format, so the path is
        // /DataPage/display/ followed by the 36-character id.
        return $"/DataPage/display/{id}";        
    }

    /// <inheritdoc/>
    public virtual string GetListPageUrl()
    {
        return "/DataPage/list";        
    }

    /// <inheritdoc/>
    public virtual string GetInsertPageUrl()
    {
        return "/DataPage/insert";        
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl()
    {
        throw new Exception("DataPage is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl(Guid id)
    {
        return $"/DataPage/update/{id}";        
    }

    /// <inheritdoc/>
    public virtual void NavigateToDisplayPage()
    {
        // GetDisplayPageUrl() throws here, so this call fails before NavigateTo is reached unless
        // a subclass overrides that getter.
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
        // The method is async with no await, so the exception is stored in the returned Task and
        // is raised when the caller awaits it, not at the call itself.
        throw new Exception("DataPage is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowDisplayPageModal(Guid id)
    {
        await _autoPageModalService.ShowDisplayPageModal<AutoDataPageDisplayPage>(id);
    }

    /// <inheritdoc/>
    public virtual async Task ShowListPageModal()
    {
        await _autoPageModalService.ShowListPageModal<AutoDataPageListPage>();
    }

    /// <inheritdoc/>
    public virtual async Task ShowInsertPageModal()
    {
        await _autoPageModalService.ShowInsertPageModal<AutoDataPageInsertPage>();
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal()
    {
        throw new Exception("DataPage is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal(Guid id)
    {
        await _autoPageModalService.ShowUpdatePageModal<AutoDataPageUpdatePage>(id);
    }
}

/// <summary>
/// Provides support for navigating pages concerning <see cref="DataPageWebEntityConfig"/> entities.
/// </summary>
public class DataPagePageNavigator : BaseDataPagePageNavigator
{
    
}
