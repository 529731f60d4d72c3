/*
 * Shows a read-only legend of alarm priorities by handing PlotLegend one AlarmPriorityLegendModel
 * per priority, marked selected when the priority is in VisibleAlarms. The OutOfRange entry
 * appears only after the user context has loaded and reports IsSyritecUser; the context is fetched
 * again on each parameter set. Clicking an entry turns the model back into its AlarmPriority and
 * forwards it through AlarmClicked.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models.Trend;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting.Layout;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using Blazored.Modal;
using Blazored.Modal.Services;
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Legend
{
    [Authorize]
    public class AlarmPlotLegend : ComponentBase
    {
        /// <summary>
        /// Fixed display order of the legend entries; GetPlotLegendList filters this list but never
        /// reorders it.
        /// </summary>
        private List<AlarmPriority> _priorities = new()
        {
            AlarmPriority.Critical,
            AlarmPriority.Warning,
            AlarmPriority.Caution,
            AlarmPriority.OutOfRange
        };

        private DataViewerUserContextModel? _userContextModel;
        [Inject] private UserContextModelProvider _userContextModelProvider { get; set; }

        [Parameter]
        public bool Compact { get; set; }

        [Parameter]
        public ISet<AlarmPriority> VisibleAlarms { get; set; }

        [Parameter]
        public EventCallback<AlarmPriority> AlarmClicked { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PlotLegend>(0);
            builder.AddAttribute(1, "ReadOnly", true);
            builder.AddAttribute(2, "Compact", Compact);
            builder.AddAttribute(3, "LegendModelClicked", EventCallback.Factory.Create<IPlotLegendModel>(this, OnAlarmClicked));
            builder.AddAttribute(4, "LegendModels", GetPlotLegendList());
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Blazor renders once while this await is pending, with _userContextModel still null
            // so OutOfRange is hidden, and renders again when it completes.
            _userContextModel = await _userContextModelProvider.GetAsync();
        }

        private async Task OnAlarmClicked(IPlotLegendModel legendModel)
        {
            if (AlarmClicked.HasDelegate)
            {
                // The cast holds because every model passed to PlotLegend is built in
                // GetPlotLegendList as an AlarmPriorityLegendModel.
                await AlarmClicked.InvokeAsync(((AlarmPriorityLegendModel)legendModel).Priority);
            }
        }

        private List<IPlotLegendModel> GetPlotLegendList()
        {
            List<IPlotLegendModel> plotLegendList = new();
            // VisibleAlarms must be set, since Contains is called on it. For example, with
            // VisibleAlarms = {Critical} and IsSyritecUser not true, this yields Critical
            // (selected), then Warning and Caution (not selected).
            plotLegendList.AddRange(_priorities
                .Where(o => _userContextModel?.IsSyritecUser == true || o != AlarmPriority.OutOfRange)
                .Select(priority => new AlarmPriorityLegendModel
                {
                    Priority = priority,
                    Selected = VisibleAlarms.Contains(priority)
                })
                .ToList());
            return plotLegendList;
        }
    }
}
