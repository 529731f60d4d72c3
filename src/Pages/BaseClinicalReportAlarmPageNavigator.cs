/*
 * Builds ClinicalReportAlarm page URLs and routes navigation through them. Each Navigate method
 * asks the matching virtual URL getter for its target and passes it to the NavigationManager. Each
 * Show…Modal method asks the AutoPageModalService to open the matching auto page instead. The list
 * page, the insert page and the update page by id work; both display forms and the update forms
 * without an id throw. Because navigation goes through the virtual getters, a subclass that
 * overrides a getter also changes where the matching Navigate method lands.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;

using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;
public abstract class BaseClinicalReportAlarmPageNavigator : IAutoPageNavigator<ClinicalReportAlarmWebEntityConfig> {
  /// <summary>
  /// Init-only, so the service can be assigned only while the object is being created; its getter
  /// is reachable only from this class and its subclasses.
  /// </summary>
  [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }
  [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

  /// <summary>
  /// NavigateToDisplayPage() relies on this getter, so the exception stops that navigation before
  /// NavigateTo is ever called.
  /// </summary>
  public virtual string GetDisplayPageUrl() {
    throw new Exception("ClinicalReportAlarm is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
  }

  public virtual string GetDisplayPageUrl(Guid id) {
    throw new Exception("ClinicalReportAlarm does not allow displaying.");
  }

  public virtual string GetListPageUrl() {
    return "/ClinicalReportAlarm/list";
  }

  public virtual string GetInsertPageUrl() {
    return "/ClinicalReportAlarm/insert";
  }

  public virtual string GetUpdatePageUrl() {
    throw new Exception("ClinicalReportAlarm is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
  }

  public virtual string GetUpdatePageUrl(Guid id) {
    // The Guid is written in its default hyphenated form, so the URL is
    // /ClinicalReportAlarm/update/ followed by 36 characters.
    return $"/ClinicalReportAlarm/update/{id}";
  }

  public virtual void NavigateToDisplayPage() {
    // forceLoad false keeps routing client-side instead of reloading the page; replace false adds
    // a history entry rather than overwriting the current one.
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(), false, false);
  }

  public virtual void NavigateToDisplayPage(Guid id) {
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
    // Because the method is async, the throw does not escape the call itself: it faults the
    // returned Task and surfaces only when that Task is awaited.
    throw new Exception("ClinicalReportAlarm is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
  }

  public virtual async Task ShowDisplayPageModal(Guid id) {
    throw new Exception("ClinicalReportAlarm does not allow displaying.");
  }

  public virtual async Task ShowListPageModal() {
    await _autoPageModalService.ShowListPageModal<AutoClinicalReportAlarmListPage>();
  }

  public virtual async Task ShowInsertPageModal() {
    await _autoPageModalService.ShowInsertPageModal<AutoClinicalReportAlarmInsertPage>();
  }

  public virtual async Task ShowUpdatePageModal() {
    throw new Exception("ClinicalReportAlarm is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
  }

  public virtual async Task ShowUpdatePageModal(Guid id) {
    // The id is passed straight to the modal service; this method does not check that a matching
    // record exists.
    await _autoPageModalService.ShowUpdatePageModal<AutoClinicalReportAlarmUpdatePage>(id);
  }
}
