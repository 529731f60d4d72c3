/*
 * Concrete SettingMapping navigator with an empty body, so it uses all the virtual URL, navigation
 * and modal behaviour of BaseSettingMappingPageNavigator unless members are overridden here.
 */
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared;
using Breezer.DependencyInjection;
using Breezer.Web.Shared;
using Breezer.Web.Shared.Dtos;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.Dialog;
using Breezer.Web.UI.AutoPages.Internal;
using Breezer.Web.UI.Shared.WebEntity.Dtos;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;
using static Breezer.Web.Shared.WebEntity.Dtos.NavigationParameters;

namespace SyriTec.DataViewer.Web.UI.Pages
{
    public class SettingMappingPageNavigator : BaseSettingMappingPageNavigator
    {
    }
}
