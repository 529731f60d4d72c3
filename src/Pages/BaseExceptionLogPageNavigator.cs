/*
 * Builds ExceptionLog page URLs and routes navigation through them, for viewing only. Only the
 * list page and the display page by id resolve. Insert throws, and update throws with or without
 * an id. Navigate methods pass the getter's result to the NavigationManager, so any getter that
 * throws also aborts its Navigate method. Show…Modal methods either open an auto page through the
 * AutoPageModalService or return a faulted Task.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;

using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;
public abstract class BaseExceptionLogPageNavigator : IAutoPageNavigator<ExceptionLogWebEntityConfig> {
  /// <summary>
  /// Init-only, so it cannot be reassigned after construction; the protected getter limits reads to
  /// this class and its subclasses.
  /// </summary>
  [Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; }
  [Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; }

  public virtual string GetDisplayPageUrl() {
    throw new Exception("ExceptionLog is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
  }

  public virtual string GetDisplayPageUrl(Guid id) {
    // The result is /ExceptionLog/display/ followed by the id in default Guid format.
    return $"/ExceptionLog/display/{id}";
  }

  public virtual string GetListPageUrl() {
    return "/ExceptionLog/list";
  }

  public virtual string GetInsertPageUrl() {
    // Both NavigateToInsertPage and ShowInsertPageModal end in this same refusal, so no insert
    // path is reachable here.
    throw new Exception("ExceptionLog does not allow inserting.");
  }

  public virtual string GetUpdatePageUrl() {
    throw new Exception("ExceptionLog is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
  }

  public virtual string GetUpdatePageUrl(Guid id) {
    // This throws for every id, so NavigateToUpdatePage(Guid) fails too.
    throw new Exception("ExceptionLog does not allow updating.");
  }

  public virtual void NavigateToDisplayPage() {
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(), false, false);
  }

  public virtual void NavigateToDisplayPage(Guid id) {
    _navigationManager.NavigateTo(this.GetDisplayPageUrl(id), false, false);
  }

  public virtual void NavigateToListPage() {
    _navigationManager.NavigateTo(this.GetListPageUrl(), false, false);
  }

  public virtual void NavigateToInsertPage() {
    // The getter always throws, so this line reaches NavigateTo only if a subclass overrides
    // GetInsertPageUrl.
    _navigationManager.NavigateTo(this.GetInsertPageUrl(), false, false);
  }

  public virtual void NavigateToUpdatePage() {
    _navigationManager.NavigateTo(this.GetUpdatePageUrl(), false, false);
  }

  public virtual void NavigateToUpdatePage(Guid id) {
    _navigationManager.NavigateTo(this.GetUpdatePageUrl(id), false, false);
  }


  public virtual async Task ShowDisplayPageModal() {
    throw new Exception("ExceptionLog is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
  }

  public virtual async Task ShowDisplayPageModal(Guid id) {
    await _autoPageModalService.ShowDisplayPageModal<AutoExceptionLogDisplayPage>(id);
  }

  public virtual async Task ShowListPageModal() {
    await _autoPageModalService.ShowListPageModal<AutoExceptionLogListPage>();
  }

  public virtual async Task ShowInsertPageModal() {
    // Inside an async method this exception is stored in the returned Task rather than thrown at
    // the call site.
    throw new Exception("ExceptionLog does not allow inserting.");
  }

  public virtual async Task ShowUpdatePageModal() {
    throw new Exception("ExceptionLog is not configured as a single instance. Use method ShowUpdatePageModal(Guid id).");
  }

  public virtual async Task ShowUpdatePageModal(Guid id) {
    throw new Exception("ExceptionLog does not allow updating.");
  }
}
