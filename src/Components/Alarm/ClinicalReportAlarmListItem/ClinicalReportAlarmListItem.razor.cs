using Breezer.Web.UI.Components.Buttons;
using Breezer.Web.UI.Components.Lists.Item;
using Breezer.Web.UI.Components.Lists.Legacy;
using Breezer.Web.UI.Components.RenderFragments;
using Breezer.Web.UI.DropdownItems;
using Breezer.Web.UI.Helpers;
using SyriTec.DataViewer.Web.Shared.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.UI.Context;
using Breezer.Web.UI.Services;
using Breezer.DependencyInjection;
using Breezer.Utilities.Env;
using SyriTec.DataViewer.Web.UI.Components.Alarm.ClinicalReportAlarmListItem;
using SyriTec.DataViewer.Web.UI.Providers;
using SyriTec.DataViewer.Web.UI.Components.Alarm.ClinicalReportAlarm.Create;
using SyriTec.DataViewer.Web.Shared.Blazored;    
using SyriTec.DataViewer.Common.Enums;
namespace SyriTec.DataViewer.Web.UI.Components.Alarm.ClinicalReportAlarmListItem
{
    /// <summary>
    /// The ClinicalReportAlarm ListItem
    /// </summary>
    public partial class ClinicalReportAlarmListItem
    {
        /// <summary>
        /// Gets or sets the user permissions.
        /// </summary>
        /// <value>The user permissions.</value>
        [Parameter]
        public UserManagementUserPermissions UserPermissions { get; set; } = EntityPermissions.Create();

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        [Parameter]
        public ClinicalReportAlarmListItemComponentModel Model { get; set; }
    }
}
