// Stand-in for Breezer.Web.UI (not served here): display pages — the loaded model cascaded as a data source, its title, actions and body.
using System.ComponentModel;
using Blazored.Modal;
using Breezer.Utilities;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.DisplayPage;

/// <summary>Loads the model with id <see cref="ModelId"/> into a cascaded <see cref="DisplayDataSource{TDisplayModel}"/>; re-renders on refresh.</summary>
public class CascadingDisplayState<TDisplayModel> : ComponentBase, IDisposable
{
    private DisplayDataSource<TDisplayModel> _dataSource;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public Guid ModelId { get; set; }

    [Parameter] public RenderFragment<DisplayDataSource<TDisplayModel>> ChildContent { get; set; }

    protected override Task OnParametersSetAsync()
    {
        if (_dataSource != null && _dataSource.Id == ModelId)
            return Task.CompletedTask;
        if (_dataSource == null)
        {
            _dataSource = ActivatorUtilities.CreateInstance<DisplayDataSource<TDisplayModel>>(Services);
            _dataSource.PropertyChanged += OnChanged;
        }
        _dataSource.Id = ModelId;
        return _dataSource.Refresh();
    }

    private void OnChanged(object sender, PropertyChangedEventArgs e) => _ = InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<DisplayDataSource<TDisplayModel>>>(0);
        builder.AddComponentParameter(1, "Value", _dataSource);
        builder.AddComponentParameter(2, "ChildContent", ChildContent?.Invoke(_dataSource));
        builder.CloseComponent();
    }

    public void Dispose()
    {
        if (_dataSource != null)
            _dataSource.PropertyChanged -= OnChanged;
    }
}

/// <summary>The page heading from IModelPageTitleProvider&lt;TDisplayModel&gt; (the model's own title once loaded).</summary>
public class DisplayPageTitle<TDisplayModel> : BreezerComponentBase
{
    protected string title;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TDisplayModel Model { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        var provider = Services.GetService<IModelPageTitleProvider<TDisplayModel>>() ?? new DefaultModelPageTitleProvider<TDisplayModel>();
        title = Model == null ? await provider.GetPageTitle() : await provider.GetPageTitle(Model);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "h1");
        builder.AddContent(1, title);
        builder.CloseElement();
    }
}

/// <summary>The display page's buttons from ActionProvider&lt;DisplayModelActionContext&lt;TDisplayModel&gt;&gt;.</summary>
public class DisplayActions<TDisplayModel> : BreezerComponentBase
{
    private List<UIAction<DisplayModelActionContext<TDisplayModel>>> _actions;
    private object _actionsFor;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TDisplayModel Model { get; set; }

    [CascadingParameter] public DisplayDataSource<TDisplayModel> DataSource { get; set; }

    /// <summary>Resolved in OnInitialized (subclasses set extra state on it after calling the base).</summary>
    protected ActionProvider<DisplayModelActionContext<TDisplayModel>> ActionProvider { get; private set; }

    protected override void OnInitialized() => ActionProvider = Services.GetService<ActionProvider<DisplayModelActionContext<TDisplayModel>>>();

    protected override async Task OnParametersSetAsync()
    {
        if (ActionProvider == null || Model == null || ReferenceEquals(Model, _actionsFor))
            return;
        _actionsFor = Model;
        _actions = await ActionButtons.Load(ActionProvider, Context());
    }

    private DisplayModelActionContext<TDisplayModel> Context() => new() { Model = Model, DataSource = DataSource };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            ActionButtons.Render(builder, this, Services, "display-actions", _actions, Context);
    }
}

/// <summary>The generic display page of one model (id from the route).</summary>
public class DisplayPage<TDisplayModel> : ComponentBase
{
    [Parameter] public Guid Id { get; set; }

    [Parameter] public string Identifier { get; set; }

    [CascadingParameter] private BlazoredModalInstance Modal { get; set; }

    [Inject] private IServiceProvider Services { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => DisplayPageLayout.Render<TDisplayModel>(builder, Id, Identifier, Modal == null, Services);
}

/// <summary>Base of the generated display pages: route <c>/{Entity}/display/{id}</c>.</summary>
[Microsoft.AspNetCore.Authorization.Authorize]
public abstract class AutoEntityModelDisplayPage<TDisplayModel> : ComponentBase
{
    [Parameter] public Guid Id { get; set; }

    [CascadingParameter] private BlazoredModalInstance Modal { get; set; }

    [Inject] private IServiceProvider Services { get; set; }

    protected abstract string AutoPageIdentifier { get; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        DisplayPageLayout.Render<TDisplayModel>(builder, Id, AutoPageIdentifier, Modal == null, Services);
}

internal static class DisplayPageLayout
{
    public static void Render<TDisplayModel>(RenderTreeBuilder builder, Guid id, string identifier, bool withBackLink, IServiceProvider services)
    {
        builder.OpenComponent<CascadingDisplayState<TDisplayModel>>(0);
        builder.AddComponentParameter(1, "ModelId", id);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment<DisplayDataSource<TDisplayModel>>)(source => b =>
        {
            b.OpenElement(0, "breezer-page");
            b.AddAttribute(1, "class", "br-display");
            b.AddAttribute(2, "identifier", identifier?.cssformat());
            if (withBackLink && EntityNavigation.Navigator(services, identifier) is { } navigator)
            {
                b.OpenElement(3, "back-link");
                b.OpenElement(4, "a");
                b.AddAttribute(5, "href", navigator.GetListPageUrl());
                b.AddMarkupContent(6, "<i class=\"fa-solid fa-arrow-left\"></i> Back to list");
                b.CloseElement();
                b.CloseElement();
            }
            b.OpenElement(7, "header");
            b.OpenComponent<DisplayPageTitle<TDisplayModel>>(8);
            b.AddComponentParameter(9, "Model", source.ModelToDisplay);
            b.CloseComponent();
            if (source.ModelToDisplay != null)
            {
                b.OpenComponent<DisplayActions<TDisplayModel>>(10);
                b.AddComponentParameter(11, "Model", source.ModelToDisplay);
                b.CloseComponent();
            }
            b.CloseElement();
            b.OpenElement(12, "content");
            if (source.ModelToDisplay != null)
            {
                b.OpenComponent<DisplayFor<TDisplayModel>>(13);
                b.AddComponentParameter(14, "Value", source.ModelToDisplay);
                b.CloseComponent();
            }
            else if (source.LoadError != null)
            {
                b.OpenElement(15, "page-error");
                b.AddAttribute(16, "role", "alert");
                b.AddContent(17, source.LoadError);
                b.CloseElement();
            }
            else
            {
                b.OpenComponent<LoadingSpinner>(18);
                b.CloseComponent();
            }
            b.CloseElement();
            b.CloseElement();
        }));
        builder.CloseComponent();
    }
}
