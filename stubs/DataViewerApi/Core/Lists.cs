// Stand-in for the DataViewer web API server (not part of this repository's product): keyword filter, ordering and range paging shared by every list.
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using SyriTec.DataViewer.Web.Shared.Models;

namespace DataViewerApi;

public static class Lists
{
    /// <summary>
    /// Keeps the rows whose text holds every keyword (case-insensitive), orders them by the named
    /// property (a dotted path; null first; the default order when none is given or the model has
    /// no such property, as when a list's order reaches its picker), then returns the
    /// items [rangeStart, rangeEnd) with the count of all matches.
    /// </summary>
    public static ListResultModel<T> Page<T>(IEnumerable<T> rows, string? keywords, OrderInfoModel? order, string defaultOrder,
        ListSortDirection defaultDirection, int? rangeStart, int? rangeEnd)
    {
        var matches = rows.Where(r => HasKeywords(r, keywords));
        bool given = !string.IsNullOrWhiteSpace(order?.PropertyName) && HasPath(typeof(T), order.PropertyName);
        var property = given ? order!.PropertyName : defaultOrder;
        var direction = given ? order!.Direction : defaultDirection;
        var list = (direction == ListSortDirection.Descending
            ? matches.OrderByDescending(r => ValueAt(r, property), ValueComparer.Instance)
            : matches.OrderBy(r => ValueAt(r, property), ValueComparer.Instance)).ToList();
        int start = Math.Clamp(rangeStart ?? 0, 0, list.Count);
        int end = Math.Clamp(rangeEnd ?? list.Count, start, list.Count);
        return new ListResultModel<T> { Items = list.GetRange(start, end - start), TotalCount = list.Count };
    }

    /// <summary>The "list" and "listitem" routes over the caller's visible rows and the entity's typed filter.</summary>
    public static void MapList<TList, TFilter>(this RouteGroupBuilder g, Func<Ctx, IEnumerable<TList>> rows,
        Func<TFilter, TList, bool>? match, string defaultOrder, ListSortDirection direction = ListSortDirection.Ascending)
        where TList : IEntityListModel where TFilter : KeywordsFilterModel
    {
        IEnumerable<TList> Filtered(Ctx c, TFilter? f) =>
            rows(c).Where(r => f is null || match is null || match(f, r)).Where(r => HasKeywords(r, f?.Keywords));
        g.Get("list", c => Page(Filtered(c, c.Q<TFilter>("filter")), null, c.Q<OrderInfoModel>("orderBy"), defaultOrder, direction,
            c.Q<int?>("rangeStart"), c.Q<int?>("rangeEnd")));
        g.Get("listitem", c =>
        {
            var id = c.Q<Guid>("id");
            return new EntityListItem<TList> { Model = Filtered(c, c.Q<TFilter>("filter")).FirstOrDefault(r => r.Id == id) };
        });
    }

    /// <summary>The "selections" route (pickers): keyword filter, order and range over the caller's visible rows.</summary>
    public static void MapSelections<T>(this RouteGroupBuilder g, Func<Ctx, IEnumerable<T>> rows, string defaultOrder = "Name") =>
        g.Get("selections", c => Page(rows(c), c.Q<KeywordsFilterModel>("filter")?.Keywords, c.Q<OrderInfoModel>("orderBy"), defaultOrder,
            ListSortDirection.Ascending, c.Q<int?>("rangeStart"), c.Q<int?>("rangeEnd")));

    /// <summary>
    /// The edit routes of one entity: "edit" (id), "create" (a blank model; when <paramref name="blank"/>
    /// is given), POST "" (insert), PUT "" (update; the id from the query, else the body) and DELETE ""
    /// (id; when <paramref name="mayDelete"/> is given). <paramref name="find"/> gives a row the caller
    /// sees (or refuses); <paramref name="save"/> validates the body and writes it to the row (a new
    /// one on insert, added to the table after). <paramref name="onDelete"/> may refuse or cascade.
    /// </summary>
    public static void MapEditing<TRow, TEdit, TUpdate>(this RouteGroupBuilder g, Func<Store, Table<TRow>> table, Func<Ctx, Guid, TRow> find,
        Func<Ctx, TRow, TEdit> model, Func<Ctx, TEdit>? blank, Func<Ctx, TRow, TUpdate, TRow> save, Func<TUpdate, Guid> idOf,
        Action<Ctx> mayAdd, Action<Ctx> mayEdit, Action<Ctx>? mayDelete = null, Action<Ctx, TRow>? onDelete = null) where TRow : Row, new()
    {
        g.Get("edit", c =>
        {
            mayEdit(c);
            return model(c, find(c, c.Q<Guid>("id")));
        });
        if (blank is not null)
            g.Get("create", c =>
            {
                mayAdd(c);
                return blank(c);
            });
        g.Post("", c =>
        {
            var body = c.Body<TUpdate>();
            mayAdd(c);
            return model(c, table(c.S).Add(save(c, new TRow(), body)));
        });
        g.Put("", c =>
        {
            var body = c.Body<TUpdate>();
            mayEdit(c);
            return model(c, save(c, find(c, UpdateId(c, idOf(body))), body));
        });
        if (mayDelete is not null)
            g.Delete("", c =>
            {
                mayDelete(c);
                var row = find(c, c.Q<Guid>("id"));
                onDelete?.Invoke(c, row);
                table(c.S).Remove(row.Id);
                return null;
            });
    }

    /// <summary>A new <typeparamref name="T"/> with every property the source has under the same name and an assignable type.</summary>
    public static T Copy<T>(object source, Action<T>? more = null) where T : new()
    {
        var target = new T();
        foreach (var to in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            if (source.GetType().GetProperty(to.Name) is { CanRead: true } from && to.PropertyType.IsAssignableFrom(from.PropertyType))
                to.SetValue(target, from.GetValue(source));
        more?.Invoke(target);
        return target;
    }

    /// <summary>A check that refuses (403, <paramref name="message"/>) unless the caller has the flag.</summary>
    public static Action<Ctx> Need(Func<DataViewerUserPermissions, bool> flag, string message) => c => c.Me.Require(flag(c.Me.Can), message);

    /// <summary>The id of a PUT: the query's "id", else the body's Id.</summary>
    public static Guid UpdateId(Ctx c, Guid bodyId) => c.Q<Guid?>("id") ?? bodyId;

    /// <summary>Throws 400 with the message when the text is blank.</summary>
    public static string Required(string? text, string message) =>
        string.IsNullOrWhiteSpace(text) ? throw new ApiException(400, message) : text.Trim();

    public static bool HasKeywords(object? row, string? keywords)
    {
        if (string.IsNullOrWhiteSpace(keywords))
            return true;
        var text = RowText(row);
        return keywords.Split(' ', StringSplitOptions.RemoveEmptyEntries).All(k => text.Contains(k, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The row's shown values joined: text, numbers, dates, enums and nested models' ToString (no ids, flags or lists).</summary>
    public static string RowText(object? row) =>
        row is null ? "" : string.Join(" ", row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0)
            .Select(p => p.GetValue(row))
            .Where(v => v is not null and not Guid and not bool and not IEnumerable || v is string)
            .Select(v => v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v!.ToString()));

    private const BindingFlags Member = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

    private static bool HasPath(Type? type, string path) =>
        path.Split('.').All(name => (type = type?.GetProperty(name, Member)?.PropertyType) is not null);

    private static object? ValueAt(object? row, string path)
    {
        foreach (var name in path.Split('.'))
            row = row?.GetType().GetProperty(name, Member)?.GetValue(row);
        return row;
    }

    private sealed class ValueComparer : IComparer<object?>
    {
        public static readonly ValueComparer Instance = new();

        public int Compare(object? x, object? y)
        {
            if (x is null || y is null)
                return x is null ? (y is null ? 0 : -1) : 1;
            if (x is string || y is string || x.GetType() != y.GetType() || x is not IComparable comparable)
                return string.Compare(x.ToString(), y.ToString(), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase);
            return comparable.CompareTo(y);
        }
    }
}
