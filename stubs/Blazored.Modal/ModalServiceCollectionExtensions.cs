// Stand-in for Blazored.Modal (not served here): registers the modal service (one per circuit).
using Blazored.Modal;
using Blazored.Modal.Services;

namespace Microsoft.Extensions.DependencyInjection;

public static class ModalServiceCollectionExtensions
{
    public static IServiceCollection AddBlazoredModal(this IServiceCollection services) =>
        services.AddScoped<IModalService, ModalService>();
}
