// Stand-in for Breezer.Web.UI (not served here): the generated insert and update pages (load, validated form, map, save, navigate).
using System.Linq.Expressions;
using System.Reflection;
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Mapping;
using Breezer.Utilities;
using Breezer.Web.Shared.Config;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.EditPage;

/// <summary>
/// Shared by the insert and update pages. The update model type comes from the web entity config whose Identifier
/// is <see cref="AutoPageIdentifier"/>; the edit model is mapped to it with BreezerMapper before saving.
/// </summary>
[Microsoft.AspNetCore.Authorization.Authorize]
public abstract class AutoEntityModelEditPage<TEditModel, TContext> : ComponentBase
{
    private static readonly MethodInfo SaveAsMethod = typeof(AutoEntityModelEditPage<TEditModel, TContext>).GetMethod(nameof(SaveAs), BindingFlags.NonPublic | BindingFlags.Instance)!;
    private List<UIAction<TContext>> _actions;
    private string _title;
    private string _error;
    private bool _saving;
    private object _loadedKey = new();

    [Inject] protected IServiceProvider Services { get; set; }

    [Inject] protected NavigationManager Navigation { get; set; }

    [CascadingParameter] private BlazoredModalInstance Modal { get; set; }

    protected abstract string AutoPageIdentifier { get; }

    protected TEditModel Model { get; private set; }

    protected EditContext EditContext { get; private set; }

    protected IWebEntityConfig EntityConfig => EntityNavigation.Config(AutoPageIdentifier)
        ?? throw new InvalidOperationException($"No web entity config has the identifier '{AutoPageIdentifier}'.");

    protected abstract string PageClass { get; }

    protected abstract Task<TEditModel> LoadModel();

    protected abstract Task<string> LoadTitle(TEditModel model);

    protected abstract TContext CreateContext();

    /// <summary>What identifies the loaded model; it is loaded again only when this changes.</summary>
    protected virtual object LoadKey => null;

    /// <summary>Saves the mapped update model; returns the id to show afterwards (or null for the list).</summary>
    protected abstract Task<Guid?> Save<TUpdateModel>(TUpdateModel updateModel);

    protected override async Task OnParametersSetAsync()
    {
        if (Equals(_loadedKey, LoadKey))
            return;
        _loadedKey = LoadKey;
        try
        {
            Model = await LoadModel();
            EditContext = Model == null ? null : new EditContext(Model);
            _title = await LoadTitle(Model);
            if (Model != null)
                _actions = await ActionButtons.Load(Services.GetService<ActionProvider<TContext>>(), CreateContext());
        }
        catch (Exception e)
        {
            _error = e.Message;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "breezer-page");
        builder.AddAttribute(1, "class", PageClass);
        builder.AddAttribute(2, "identifier", AutoPageIdentifier?.cssformat());
        builder.OpenElement(3, "header");
        builder.OpenElement(4, "h1");
        builder.AddContent(5, _title);
        builder.CloseElement();
        if (Model != null)
            ActionButtons.Render(builder, this, Services, "edit-actions", _actions, CreateContext);
        builder.CloseElement();
        builder.OpenElement(6, "content");
        if (_error != null)
        {
            builder.OpenElement(7, "page-error");
            builder.AddAttribute(8, "role", "alert");
            builder.AddContent(9, _error);
            builder.CloseElement();
        }
        if (Model == null || _saving)
        {
            if (_error == null || _saving)
            {
                builder.OpenComponent<LoadingSpinner>(10);
                builder.CloseComponent();
            }
        }
        else
        {
            builder.OpenComponent<EditForm>(11);
            builder.AddComponentParameter(12, "EditContext", EditContext);
            builder.AddComponentParameter(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Submit));
            builder.AddComponentParameter(14, "ChildContent", (RenderFragment<EditContext>)(_ => RenderForm));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.OpenComponent<FluentValidationValidator>(1);
        builder.CloseComponent();
        builder.OpenComponent<EditorFor<TEditModel>>(2);
        builder.AddComponentParameter(3, "Value", Model);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<TEditModel>(this, v => Model = v));
        builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<TEditModel>>)(() => Model));
        builder.CloseComponent();
        builder.OpenElement(6, "form-actions");
        builder.AddMarkupContent(7, "<button type=\"submit\" class=\"primary\">Save</button>");
        builder.OpenElement(8, "button");
        builder.AddAttribute(9, "type", "button");
        builder.AddAttribute(10, "class", "cancel");
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddContent(12, "Cancel");
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task Submit(EditContext context)
    {
        if (_saving)
            return;
        _saving = true;
        _error = null;
        try
        {
            var updateType = EntityConfig.UpdateModelType ?? typeof(TEditModel);
            var id = await (Task<Guid?>)SaveAsMethod.MakeGenericMethod(updateType).Invoke(this, null)!;
            await Done(id);
        }
        catch (Exception e)
        {
            _error = e.Message;
        }
        finally
        {
            _saving = false;
        }
    }

    private async Task<Guid?> SaveAs<TUpdateModel>()
    {
        var mapper = Services.GetRequiredService<BreezerMapper>();
        return await Save(await mapper.Map<TEditModel, TUpdateModel>(Model, ""));
    }

    private async Task Done(Guid? id)
    {
        if (Modal != null)
        {
            await Modal.CloseAsync(ModalResult.Ok(true));
            return;
        }
        var navigator = EntityNavigation.Navigator(Services, AutoPageIdentifier);
        if (navigator == null)
            Navigation.NavigateTo("/");
        else if (id is { } shown && shown != Guid.Empty && EntityConfig.AllowDisplay)
            navigator.NavigateToDisplayPage(shown);
        else
            navigator.NavigateToListPage();
    }

    private async Task Cancel()
    {
        if (Modal != null)
            await Modal.CancelAsync();
        else if (EntityNavigation.Navigator(Services, AutoPageIdentifier) is { } navigator)
            navigator.NavigateToListPage();
    }

    protected TService Service<TService>() => Services.GetService<TService>()
        ?? throw new InvalidOperationException($"No {typeof(TService).Name} is registered for {typeof(TEditModel).Name}.");
}

/// <summary>Base of the generated update pages: route <c>/{Entity}/update/{id}</c>.</summary>
public abstract class AutoEntityModelUpdatePage<TEditModel> : AutoEntityModelEditPage<TEditModel, UpdateModelActionContext<TEditModel>>
{
    [Parameter] public Guid Id { get; set; }

    protected override string PageClass => "br-update";

    protected override object LoadKey => Id;

    protected override Task<TEditModel> LoadModel() => Service<IEditModelRetrieveService<TEditModel>>().GetEditModel(Id);

    protected override async Task<string> LoadTitle(TEditModel model)
    {
        var provider = Services.GetService<IModelPageTitleProvider<TEditModel>>() ?? new DefaultModelPageTitleProvider<TEditModel>();
        return "Update " + (model == null ? await provider.GetPageTitle() : await provider.GetPageTitle(model));
    }

    protected override UpdateModelActionContext<TEditModel> CreateContext() => new() { Id = Id, Model = Model, EditContext = EditContext };

    protected override async Task<Guid?> Save<TUpdateModel>(TUpdateModel updateModel)
    {
        await Service<IUpdateModelService<TUpdateModel, TEditModel>>().Update(Id, updateModel);
        return Id;
    }
}

/// <summary>Base of the generated insert pages: route <c>/{Entity}/insert</c>.</summary>
public abstract class AutoEntityModelInsertPage<TEditModel> : AutoEntityModelEditPage<TEditModel, InsertModelActionContext<TEditModel>>
{
    protected override string PageClass => "br-insert";

    protected override Task<TEditModel> LoadModel() => Service<IEditModelCreateService<TEditModel>>().CreateEditModel();

    protected override async Task<string> LoadTitle(TEditModel model) =>
        "New " + await (Services.GetService<IModelPageTitleProvider<TEditModel>>() ?? new DefaultModelPageTitleProvider<TEditModel>()).GetPageTitle();

    protected override InsertModelActionContext<TEditModel> CreateContext() => new() { Model = Model, EditContext = EditContext };

    protected override async Task<Guid?> Save<TUpdateModel>(TUpdateModel updateModel)
    {
        var saved = await Service<IInsertModelService<TUpdateModel, TEditModel>>().Insert(updateModel);
        return Utilities.ModelReflection.IdOf(saved);
    }
}
