/*
 * Maps DataPlotSeries views to route paths and modal dialogs through NavigationManager and
 * AutoPageModalService. Navigation goes through two steps: a virtual URL getter builds the path,
 * and the Navigate method passes it to NavigationManager, so an override at the getter level
 * changes both. List and insert need no id. Display and update need one, and their parameterless
 * forms throw. The modal methods choose a generated page component per view and forward the id
 * where one is required.
 */
using Breezer.Web.UI.AutoPages;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.DependencyInjection;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;

/// <summary>
/// Provides support for navigating pages concerning <see cref="DataPlotSeriesWebEntityConfig"/> entities.
/// </summary>
public abstract class BaseDataPlotSeriesPageNavigator : IAutoPageNavigator<DataPlotSeriesWebEntityConfig>
{
    /// <summary>
    /// Injected via the Breezer attribute; the init accessor fixes the instance at construction,
    /// and only subclasses and this class can read it.
    /// </summary>
    [Breezer.DependencyInjection.Inject]
    public AutoPageModalService _autoPageModalService
    {
        protected get;
        init;
    } = default!;

    /// <summary>
    /// Set once at construction and shared by every Navigate method in this class.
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
        throw new Exception("DataPlotSeries is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetDisplayPageUrl(Guid id)
    {
        // The path is /DataPlotSeries/display/ with the Guid appended in its default hyphenated
        // form.
        return $"/DataPlotSeries/display/{id}";        
    }

    /// <inheritdoc/>
    public virtual string GetListPageUrl()
    {
        return "/DataPlotSeries/list";        
    }

    /// <inheritdoc/>
    public virtual string GetInsertPageUrl()
    {
        return "/DataPlotSeries/insert";        
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl()
    {
        // Throws instead of returning a path, so both GetUpdatePageUrl() and
        // NavigateToUpdatePage() fail for callers that omit an id.
        throw new Exception("DataPlotSeries is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
    }

    /// <inheritdoc/>
    public virtual string GetUpdatePageUrl(Guid id)
    {
        return $"/DataPlotSeries/update/{id}";        
    }

    /// <inheritdoc/>
    public virtual void NavigateToDisplayPage()
    {
        // The URL is computed before navigation, so the exception from the parameterless getter
        // stops the call before NavigationManager is used.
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
        // As an async method without await, it returns a faulted Task; the exception surfaces only
        // when that Task is awaited or inspected.
        throw new Exception("DataPlotSeries is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowDisplayPageModal(Guid id)
    {
        await _autoPageModalService.ShowDisplayPageModal<AutoDataPlotSeriesDisplayPage>(id);
    }

    /// <inheritdoc/>
    public virtual async Task ShowListPageModal()
    {
        await _autoPageModalService.ShowListPageModal<AutoDataPlotSeriesListPage>();
    }

    /// <inheritdoc/>
    public virtual async Task ShowInsertPageModal()
    {
        await _autoPageModalService.ShowInsertPageModal<AutoDataPlotSeriesInsertPage>();
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal()
    {
        throw new Exception("DataPlotSeries is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
    }

    /// <inheritdoc/>
    public virtual async Task ShowUpdatePageModal(Guid id)
    {
        // Opens the update component for the given series id; the parameterless overload above
        // throws, so this is the only working update modal.
        await _autoPageModalService.ShowUpdatePageModal<AutoDataPlotSeriesUpdatePage>(id);
    }
}

/// <summary>
/// Provides support for navigating pages concerning <see cref="DataPlotSeriesWebEntityConfig"/> entities.
/// </summary>
public class DataPlotSeriesPageNavigator : BaseDataPlotSeriesPageNavigator
{
    
}
