// Stand-in for the Breezer framework (not served): a probed start-up action.
namespace Breezer.Config;

/// <summary>
/// Created by <c>RunBreezerSetup</c> after the container is built: its [Inject] properties are
/// filled, then <see cref="Initialize"/> runs once, in assembly order.
/// </summary>
public interface ISetupAction
{
    void Initialize();
}
