/*
 * Supplies per-row actions for the event list by forwarding to an injected list-item helper.
 * Unlike the series and patient list-item helpers, this one carries no update-model type argument.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseEventListItemActionProvider
        : ActionProvider<ListItemModelActionContext<EventListModel>>
    {
        [Inject]
        public required AutoListItemActionHelper<EventWebEntityConfig, EventListModel, AutoEventListPage> AutoActionHelper { protected get; init; }
        
        /// <summary>
        /// Every row gets the helper's list, whichever event it shows, because the context is not
        /// passed to the helper.
        /// </summary>
        public override Task<List<UIAction<ListItemModelActionContext<EventListModel>>>> GetActions(
            ListItemModelActionContext<EventListModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
        public class EventListItemActionProvider : BaseEventListItemActionProvider;
}
