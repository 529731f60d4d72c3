// Stand-in for Breezer.Web.UI (not served here): per-entity page navigation, menu items and the service that opens auto pages in modals.
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Web.Shared.Config;
using Breezer.Web.UI.Components.Menus;
using Microsoft.AspNetCore.Components;

namespace Breezer.Web.UI.AutoPages;

/// <summary>Links and modals for one web entity's auto pages; operations the entity does not allow throw.</summary>
public interface IAutoPageNavigator
{
    string GetDisplayPageUrl();
    string GetDisplayPageUrl(Guid id);
    string GetListPageUrl();
    string GetInsertPageUrl();
    string GetUpdatePageUrl();
    string GetUpdatePageUrl(Guid id);
    void NavigateToDisplayPage();
    void NavigateToDisplayPage(Guid id);
    void NavigateToListPage();
    void NavigateToInsertPage();
    void NavigateToUpdatePage();
    void NavigateToUpdatePage(Guid id);
    Task ShowDisplayPageModal();
    Task ShowDisplayPageModal(Guid id);
    Task ShowListPageModal();
    Task ShowInsertPageModal();
    Task ShowUpdatePageModal();
    Task ShowUpdatePageModal(Guid id);
}

/// <summary>The navigator of the entity described by <typeparamref name="TWebEntityConfig"/> (resolved from DI).</summary>
public interface IAutoPageNavigator<TWebEntityConfig> : IAutoPageNavigator where TWebEntityConfig : IWebEntityConfig
{
}

/// <summary>Opens an auto page component in a modal dialog; each call completes when the dialog closes.</summary>
public class AutoPageModalService
{
    private readonly IModalService _modalService;

    public AutoPageModalService(IModalService modalService) => _modalService = modalService;

    public Task ShowDisplayPageModal<TPage>(Guid id, string title = "") where TPage : IComponent => Show<TPage>(title, id);

    public Task ShowListPageModal<TPage>(string title = "") where TPage : IComponent => Show<TPage>(title, null);

    public Task ShowInsertPageModal<TPage>(string title = "") where TPage : IComponent => Show<TPage>(title, null);

    public Task ShowUpdatePageModal<TPage>(Guid id, string title = "") where TPage : IComponent => Show<TPage>(title, id);

    private async Task Show<TPage>(string title, Guid? id) where TPage : IComponent
    {
        var parameters = new ModalParameters();
        if (id != null)
            parameters.Add("Id", id.Value);
        await _modalService.Show<TPage>(title ?? "", parameters).Result;
    }
}

/// <summary>Supplies the entries of the library's navigation menu.</summary>
public interface IAutoPageMenuItemProvider
{
    List<MenuItemModel> GetAutoPageMenuItems();
}
