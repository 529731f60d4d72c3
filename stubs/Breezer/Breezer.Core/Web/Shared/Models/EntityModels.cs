// Stand-in for the Breezer framework (not served): entity model contracts and the list row wrapper.
namespace Breezer.Web.Shared.Models;

/// <summary>A row of an entity list. Every list, display and edit model carries its entity's id.</summary>
public interface IEntityListModel
{
    Guid Id { get; }
}

public interface IEntityDisplayModel
{
    Guid Id { get; }
}

public interface IEntityEditRetrieveModel
{
    Guid Id { get; }
}

/// <summary>Marker for the model a client sends to insert or update an entity.</summary>
public interface IEntityUpdateModel
{
}

/// <summary>One list row as the server returns it for "listitem"; the model is null when the row is gone.</summary>
public class EntityListItem<T>
{
    public T Model { get; set; }
}
