/*
 * Builds Controller page URLs and routes navigation through them. Navigate methods send the result
 * of the matching virtual URL getter to the NavigationManager. Show…Modal methods open the
 * matching auto page through the AutoPageModalService. Display, update, list and insert all work,
 * but display and update need an id; the id-less overloads throw.
 */
using Breezer.DependencyInjection;

using Microsoft.AspNetCore.Components;

using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages;
public abstract class BaseControllerPageNavigator : IAutoPageNavigator<ControllerWebEntityConfig> {
  /// <summary>
  /// Set through the init accessor during construction only; subclasses read it through the
  /// protected getter.
  /// </summary>
  [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }
  [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

  public virtual string GetDisplayPageUrl() {
    throw new Exception("Controller is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
  }

  public virtual string GetDisplayPageUrl(Guid id) {
    // An example id yields /Controller/display/ followed by the Guid's 36-character hyphenated
    // form.
    return $"/Controller/display/{id}";
  }

  public virtual string GetListPageUrl() {
    return "/Controller/list";
  }

  public virtual string GetInsertPageUrl() {
    return "/Controller/insert";
  }

  public virtual string GetUpdatePageUrl() {
    throw new Exception("Controller is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
  }

  public virtual string GetUpdatePageUrl(Guid id) {
    return $"/Controller/update/{id}";
  }

  public virtual void NavigateToDisplayPage() {
    // The getter throws, so this overload ends in an exception and never navigates.
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(), false, false);
  }

  public virtual void NavigateToDisplayPage(Guid id) {
    // Client-side navigation that pushes a new history entry; it is not a full reload.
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
    // The async method turns the throw into a faulted Task, so callers see the exception only when
    // they await it.
    throw new Exception("Controller is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
  }

  public virtual async Task ShowDisplayPageModal(Guid id) {
    // Display works here, unlike in the ClinicalReportAlarm navigator, which throws for the same
    // call.
    await _autoPageModalService.ShowDisplayPageModal<AutoControllerDisplayPage>(id);
  }

  public virtual async Task ShowListPageModal() {
    await _autoPageModalService.ShowListPageModal<AutoControllerListPage>();
  }

  public virtual async Task ShowInsertPageModal() {
    await _autoPageModalService.ShowInsertPageModal<AutoControllerInsertPage>();
  }

  public virtual async Task ShowUpdatePageModal() {
    throw new Exception("Controller is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
  }

  public virtual async Task ShowUpdatePageModal(Guid id) {
    await _autoPageModalService.ShowUpdatePageModal<AutoControllerUpdatePage>(id);
  }
}
