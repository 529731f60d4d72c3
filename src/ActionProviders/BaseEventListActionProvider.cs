/*
 * Supplies the page-level actions for the event list by forwarding to an injected auto-list helper
 * typed by the event config, list model and list page. The concrete subclass adds nothing.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseEventListActionProvider
        : ActionProvider<ListActionContext<EventListModel>>
    {
        [Inject]
        public required AutoListActionHelper<EventWebEntityConfig, EventListModel, AutoEventListPage> AutoActionHelper { protected get; init; }
        
        /// <summary>
        /// The context is not passed on, and the helper's synchronous result is wrapped in a
        /// completed task.
        /// </summary>
        public override Task<List<UIAction<ListActionContext<EventListModel>>>> GetActions(
            ListActionContext<EventListModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
    public class EventListActionProvider : BaseEventListActionProvider;
}
