// Stand-in for Breezer.Web.UI (not served here): the paged list data source and the views of it the list components cascade on.
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Services.Crud;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Services.DataSource;

/// <summary>The list side of a list data source (what ListItems, ListActions and ListOrderSelect use).</summary>
public interface IListDataSource<TListModel> : IDataSource
{
    IReadOnlyList<EntityListItem<TListModel>> Items { get; }

    OrderInfoModel Order { get; set; }

    /// <summary>Reloads from the first page with the current filter and order.</summary>
    Task Search();
}

/// <summary>The filter side of a list data source (what ListFilter uses).</summary>
public interface IFilterDataSource<TFilterModel> : IDataSource
{
    TFilterModel Filter { get; set; }

    Task Search();
}

/// <summary>The paging side of a list data source (what ListPaginator and infinite scrolling use).</summary>
public interface IPageableDataSource : IDataSource
{
    int PageIndex { get; }

    int PageSize { get; }

    int TotalCount { get; }

    int PageCount { get; }

    bool InfiniteScrolling { get; }

    bool HasMore { get; }

    Task GoToPage(int pageIndex);

    Task LoadMore();
}

/// <summary>
/// One entity list, loaded a page at a time through the entity's <see cref="IListModelService{TListModel,TFilterModel}"/>
/// (<c>List(filter, orderBy, rangeStart, rangeEnd)</c>, rangeEnd exclusive). With infinite scrolling further pages
/// are appended instead of replacing the rows.
/// </summary>
public class PageableListDataSource<TListModel, TFilterModel> : DataSource,
    IListDataSource<TListModel>, IFilterDataSource<TFilterModel>, IPageableDataSource
{
    private readonly IServiceProvider _services;
    private List<EntityListItem<TListModel>> _items = new();
    private int _version;

    public PageableListDataSource(IServiceProvider services) => _services = services;

    public TFilterModel Filter { get; set; }

    public OrderInfoModel Order { get; set; }

    public int PageSize { get; set; } = 20;

    public int PageIndex { get; private set; }

    public int TotalCount { get; private set; }

    public int PageCount => PageSize <= 0 ? 1 : Math.Max(1, (TotalCount + PageSize - 1) / PageSize);

    public bool InfiniteScrolling { get; set; }

    public bool HasMore => _items.Count < TotalCount;

    public IReadOnlyList<EntityListItem<TListModel>> Items => _items;

    public Task Search() => Load(0, append: false);

    public Task GoToPage(int pageIndex) => Load(Math.Clamp(pageIndex, 0, PageCount - 1), append: false);

    public Task LoadMore() => IsLoading || !HasMore ? Task.CompletedTask : Load(PageIndex + 1, append: true);

    /// <summary>Reloads what is shown: the current page, or every loaded row under infinite scrolling.</summary>
    public override async Task Refresh()
    {
        if (InfiniteScrolling && PageIndex > 0)
        {
            var version = ++_version;
            IsLoading = true;
            try
            {
                var result = await Fetch(0, (PageIndex + 1) * PageSize);
                if (version == _version)
                    Apply(result, append: false);
            }
            catch (Exception e) { if (version == _version) LoadError = e.Message; }
            finally { EndLoad(version); }
        }
        else
        {
            await Load(PageIndex, append: false);
        }
    }

    private async Task Load(int pageIndex, bool append)
    {
        var version = ++_version;
        IsLoading = true;
        try
        {
            var result = await Fetch(pageIndex * PageSize, (pageIndex + 1) * PageSize);
            if (version != _version)
                return;
            if (!append && result.Items.Count == 0 && result.TotalCount > 0 && pageIndex > 0)
            {
                // The page emptied (e.g. its last row was deleted): show the last page that has rows.
                pageIndex = (result.TotalCount - 1) / PageSize;
                result = await Fetch(pageIndex * PageSize, (pageIndex + 1) * PageSize);
                if (version != _version)
                    return;
            }
            PageIndex = pageIndex;
            Apply(result, append);
        }
        catch (Exception e) { if (version == _version) LoadError = e.Message; }
        finally { EndLoad(version); }
    }

    private Task<ListResultModel<TListModel>> Fetch(int rangeStart, int rangeEnd)
    {
        var service = _services.GetService<IListModelService<TListModel, TFilterModel>>()
            ?? throw new InvalidOperationException($"No IListModelService<{typeof(TListModel).Name}, {typeof(TFilterModel).Name}> is registered.");
        return service.List(Filter, Order, rangeStart, rangeEnd);
    }

    private void Apply(ListResultModel<TListModel> result, bool append)
    {
        var rows = (result?.Items ?? new List<TListModel>()).Select(m => new EntityListItem<TListModel> { Model = m });
        _items = append ? _items.Concat(rows).ToList() : rows.ToList();
        LoadError = null;
        TotalCount = Math.Max(result?.TotalCount ?? 0, _items.Count);
    }

    private void EndLoad(int version)
    {
        if (version != _version)
            return;
        IsLoading = false;
        if (!Initialised)
            Initialised = true;
        NotifyChanged(nameof(Items));
    }
}

/// <summary>One entity for a display page, loaded through its <see cref="IDisplayModelService{TDisplayModel}"/>.</summary>
public class DisplayDataSource<TDisplayModel> : DataSource
{
    private readonly IServiceProvider _services;

    public DisplayDataSource(IServiceProvider services) => _services = services;

    public Guid Id { get; set; }

    /// <summary>Null until loaded.</summary>
    public TDisplayModel ModelToDisplay { get; private set; }

    public override async Task Refresh()
    {
        var service = _services.GetService<IDisplayModelService<TDisplayModel>>()
            ?? throw new InvalidOperationException($"No IDisplayModelService<{typeof(TDisplayModel).Name}> is registered.");
        IsLoading = true;
        try
        {
            ModelToDisplay = await service.Get(Id);
            LoadError = null;
        }
        catch (Exception e) { LoadError = e.Message; }
        finally
        {
            IsLoading = false;
            Initialised = true;
            NotifyChanged(nameof(ModelToDisplay));
        }
    }
}
