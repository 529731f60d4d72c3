/*
 * Caches the user context fetched from the injected provider. Later reads reuse it until Refresh
 * clears it, refetches it and notifies subscribers.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.Services;

internal class UserContextModelProvider
{
    [Inject] public ISyritecUserContextProvider _contextProvider { private get; init; }

    private DataViewerUserContextModel userContext;
    public event EventHandler<DataViewerUserContextModel> UserContextChanged;

    public async Task<DataViewerUserContextModel> GetAsync()
    {
        // Fetches only while nothing is cached, then returns the cached model.
        return userContext ?? (userContext = await _contextProvider.GetAsync());
    }

    public async Task Refresh()
    {
        // Clearing first forces GetAsync to refetch, so the event carries the fresh context.
        userContext = null;
        await GetAsync();
        UserContextChanged?.Invoke(this, userContext);
    }
}
