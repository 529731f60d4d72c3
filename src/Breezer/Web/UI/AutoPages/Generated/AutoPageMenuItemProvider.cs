/*
 * Supplies the fixed side menu: a Home link followed by one list-page link for each entity type,
 * twenty entries in all. The entries are written out literally rather than discovered at run time,
 * so adding or renaming an entity's pages means editing this list by hand. Callers get the items
 * in the order shown here, and that order is the order the menu is built in.
 */
using System;
using System.Collections.Generic;
using SyriTec.DataViewer.Web.UI.Providers;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Menus;

namespace Breezer.Web.UI.AutoPages.Generated
{
    /// <summary>
    /// Implements the provider interface so the menu component can obtain its entries through that
    /// abstraction.
    /// </summary>
    public class AutoPageMenuItemProvider : IAutoPageMenuItemProvider
    {
        /// <summary>
        /// Builds a new list on every call, so a caller that adds, removes or reorders items
        /// changes only its own copy.
        /// </summary>
        public List<MenuItemModel> GetAutoPageMenuItems()
        {
            // Apart from Home, each entry follows one pattern: the name with spaces removed gives
            // the route, for example "Clinical Report Alarm" gives "/ClinicalReportAlarm/list".
            // Every such entry uses the same list icon. A new entry must follow the same pattern
            // to reach its list page.
            return new List<MenuItemModel>()
			{
				new MenuItemModel()
				{
					// Home is the only entry that points at the site root and uses its own icon
					// class. Both icon values are Font Awesome class names, so they need that
					// stylesheet to render.
					Name = "Home",
					Href = "/",
					IconClass = "fas fa-home"
				},
				new MenuItemModel()
				{
					Name = "Internal Staff",
					IconClass = "fa-solid fa-list",
					Href = "/InternalStaff/list"
				},
				new MenuItemModel()
				{
					Name = "Practice User",
					IconClass = "fa-solid fa-list",
					Href = "/PracticeUser/list"
				},
				new MenuItemModel()
				{
					Name = "Practice",
					IconClass = "fa-solid fa-list",
					Href = "/Practice/list"
				},
				new MenuItemModel()
				{
					Name = "Patient",
					IconClass = "fa-solid fa-list",
					Href = "/Patient/list"
				},
				new MenuItemModel()
				{
					Name = "Data Plot Series",
					IconClass = "fa-solid fa-list",
					Href = "/DataPlotSeries/list"
				},
				new MenuItemModel()
				{
					Name = "Event",
					IconClass = "fa-solid fa-list",
					Href = "/Event/list"
				},
				new MenuItemModel()
				{
					Name = "Data Plot",
					IconClass = "fa-solid fa-list",
					Href = "/DataPlot/list"
				},
				new MenuItemModel()
				{
					Name = "Data Page",
					IconClass = "fa-solid fa-list",
					Href = "/DataPage/list"
				},
				new MenuItemModel()
				{
					Name = "Pump",
					IconClass = "fa-solid fa-list",
					Href = "/Pump/list"
				},
				new MenuItemModel()
				{
					Name = "Controller",
					IconClass = "fa-solid fa-list",
					Href = "/Controller/list"
				},
				new MenuItemModel()
				{
					Name = "Exception Log",
					IconClass = "fa-solid fa-list",
					Href = "/ExceptionLog/list"
				},
				new MenuItemModel()
				{
					Name = "Clinical Report Alarm",
					IconClass = "fa-solid fa-list",
					Href = "/ClinicalReportAlarm/list"
				},
				new MenuItemModel()
				{
					Name = "Clinical Report Setting",
					IconClass = "fa-solid fa-list",
					Href = "/ClinicalReportSetting/list"
				},
				new MenuItemModel()
				{
					Name = "Clinical Report Plot",
					IconClass = "fa-solid fa-list",
					Href = "/ClinicalReportPlot/list"
				},
				new MenuItemModel()
				{
					Name = "Clinical Report Parameter",
					IconClass = "fa-solid fa-list",
					Href = "/ClinicalReportParameter/list"
				},
				new MenuItemModel()
				{
					Name = "Setting Mapping",
					IconClass = "fa-solid fa-list",
					Href = "/SettingMapping/list"
				},
				new MenuItemModel()
				{
					Name = "Alarm Mapping",
					IconClass = "fa-solid fa-list",
					Href = "/AlarmMapping/list"
				},
				new MenuItemModel()
				{
					Name = "Standard Unit",
					IconClass = "fa-solid fa-list",
					Href = "/StandardUnit/list"
				},
				new MenuItemModel()
				{
					Name = "Data Series",
					IconClass = "fa-solid fa-list",
					Href = "/DataSeries/list"
				}
			};
        }
    }
}
