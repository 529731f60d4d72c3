/*
 * Renders a clickable back-link element that navigates to the back-link URI registered for the
 * display model type, labelled with that model's page title. Nothing renders when no URI is
 * registered for the type. The label is rebuilt each time parameters are set, from the injected
 * title provider.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
    public class BackLink<TDisplayModel> : ComponentBase where TDisplayModel : IEntityDisplayModel
    {
        [Inject]
        private NavigationManager _nav { get; set; }
        [Inject]
        private IModelPageTitleProvider<TDisplayModel> titleProvider { get; set; }

        private string _backLinkTitle = "Back";

        /// <summary>
        /// Looked up once per instance from the model type; null means the component renders
        /// nothing.
        /// </summary>
        private string? _backLinkURI = DisplayPageBackLinks.GetBackLink(typeof(TDisplayModel));

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (_backLinkURI != null)
            {
                builder.OpenElement(0, "back-link");
                builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
                builder.AddMarkupContent(2, "<i class=\"fa-solid fa-arrow-left\"></i> ");
                builder.AddContent(3, _backLinkTitle);
                builder.CloseElement();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            // Until this await finishes the label stays "Back"; a title of "Patients" gives "Back
            // to Patients list".
            _backLinkTitle = "Back to " + await titleProvider.GetPageTitle() + " list";
        }

        private void OnClick()
        {
            _nav.NavigateTo(_backLinkURI);
        }
    }
}
