// Stand-in for the Breezer framework (not served): the web entity description contract.
namespace Breezer.Web.Shared.Config;

/// <summary>
/// Describes one web entity: its route identifier, its model types and the operations it allows.
/// A model type that the entity does not have is null.
/// </summary>
public interface IWebEntityConfig
{
    string Identifier { get; }

    string DisplayName { get; }

    Type ListModelType { get; }

    Type FilterModelType { get; }

    Type DisplayModelType { get; }

    Type EditModelType { get; }

    Type UpdateModelType { get; }

    bool AllowDisplay { get; }

    bool AllowInsert { get; }

    bool AllowUpdate { get; }

    bool AllowDelete { get; }
}
