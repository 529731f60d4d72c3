// Stand-in for Breezer.Web.UI (not served here): which properties of a list model are its columns.
using System.Reflection;
using Breezer.Web.UI.Utilities;

namespace Breezer.Web.UI.AutoPages.ListPage.Services;

public interface IListItemPropertyProvider<TListModel>
{
    IEnumerable<PropertyInfo> ListItemProperties();

    int ListItemPropertyCount { get; }
}

/// <summary>The list model's visible public properties in declaration order (not its Id, nor hidden ones).</summary>
public class ListItemPropertyProvider<TListModel> : IListItemPropertyProvider<TListModel>
{
    public IEnumerable<PropertyInfo> ListItemProperties() => ModelReflection.VisibleProperties(typeof(TListModel));

    public int ListItemPropertyCount => ModelReflection.VisibleProperties(typeof(TListModel)).Length;
}
