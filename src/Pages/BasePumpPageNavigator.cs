/*
 * Builds Pump page URLs and routes navigation through them. Navigate methods feed the result of
 * the matching virtual URL getter to the NavigationManager. Show…Modal methods open the matching
 * auto page through the AutoPageModalService. Display, update, list and insert all work, but
 * display and update need an id; the id-less overloads throw.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;

using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;
public abstract class BasePumpPageNavigator : IAutoPageNavigator<PumpWebEntityConfig> {
  /// <summary>
  /// Assignable only during object initialization; only this class and its subclasses can read it.
  /// </summary>
  [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }
  [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

  public virtual string GetDisplayPageUrl() {
    throw new Exception("Pump is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
  }

  public virtual string GetDisplayPageUrl(Guid id) {
    // The id appears in its default Guid format, so the URL is /Pump/display/ followed by 36
    // characters.
    return $"/Pump/display/{id}";
  }

  public virtual string GetListPageUrl() {
    return "/Pump/list";
  }

  public virtual string GetInsertPageUrl() {
    return "/Pump/insert";
  }

  public virtual string GetUpdatePageUrl() {
    throw new Exception("Pump is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
  }

  public virtual string GetUpdatePageUrl(Guid id) {
    return $"/Pump/update/{id}";
  }

  public virtual void NavigateToDisplayPage() {
    // Ends in the getter's exception, so no navigation happens unless a subclass overrides
    // GetDisplayPageUrl().
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(), false, false);
  }

  public virtual void NavigateToDisplayPage(Guid id) {
    // forceLoad false keeps client-side routing; replace false keeps the previous page in browser
    // history.
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(id), false, false);
  }

  public virtual void NavigateToListPage() {
    _navigationManager.NavigateTo(this.GetListPageUrl(), false, false);
  }

  public virtual void NavigateToInsertPage() {
    _navigationManager.NavigateTo(this.GetInsertPageUrl(), false, false);
  }

  public virtual void NavigateToUpdatePage() {
    _navigationManager.NavigateTo(this.GetUpdatePageUrl(), false, false);
  }

  public virtual void NavigateToUpdatePage(Guid id) {
    _navigationManager.NavigateTo(this.GetUpdatePageUrl(id), false, false);
  }


  public virtual async Task ShowDisplayPageModal() {
    throw new Exception("Pump is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
  }

  public virtual async Task ShowDisplayPageModal(Guid id) {
    await _autoPageModalService.ShowDisplayPageModal<AutoPumpDisplayPage>(id);
  }

  public virtual async Task ShowListPageModal() {
    await _autoPageModalService.ShowListPageModal<AutoPumpListPage>();
  }

  public virtual async Task ShowInsertPageModal() {
    await _autoPageModalService.ShowInsertPageModal<AutoPumpInsertPage>();
  }

  public virtual async Task ShowUpdatePageModal() {
    // The async throw becomes a faulted Task, observed only when the caller awaits.
    throw new Exception("Pump is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
  }

  public virtual async Task ShowUpdatePageModal(Guid id) {
    await _autoPageModalService.ShowUpdatePageModal<AutoPumpUpdatePage>(id);
  }
}
