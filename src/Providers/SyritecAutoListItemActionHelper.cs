using Breezer.Web.Shared.Config;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.EntityListPage;
using Breezer.Web.UI.Services.DataSource;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Providers;

/// <summary>
/// Handles auto list item actions for auto pages so custom logic can be included.
/// </summary>
/// <typeparam name="TWebEntityConfig">The web entity config.</typeparam>
/// <typeparam name="TListModel">The list model.</typeparam>
/// <typeparam name="TUpdateModel">The update model</typeparam>
/// <typeparam name="TListPage">The list page.</typeparam>
public class SyritecAutoListItemActionHelper<TWebEntityConfig, TListModel, TUpdateModel, TListPage> : AutoListItemActionHelper<TWebEntityConfig, TListModel, TUpdateModel, TListPage>
    where TWebEntityConfig : IWebEntityConfig
    where TListModel : IEntityListModel
    where TUpdateModel : IEntityUpdateModel
{
    /// <summary>
    /// The base delete runs first so the data source is refreshed only after the item is gone;
    /// otherwise the deleted row could still be listed.
    /// </summary>
    public override async Task AutoDeleteActionHandler(ListItemModelActionContext<TListModel> context)
    {
        await base.AutoDeleteActionHandler(context);

        // A refresh is needed to properly refresh the underlying DataSource.
        await context.DataSource.Refresh();
    }
}
