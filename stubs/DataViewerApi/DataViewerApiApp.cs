// Stand-in for the DataViewer web API server (not part of this repository's product): builds the server, for Program and for in-process tests.
namespace DataViewerApi;

public static class DataViewerApiApp
{
    /// <summary>
    /// The server with an empty store but for the user named in settings (<c>Seed:Email</c>,
    /// <c>Seed:FirstName</c>, <c>Seed:LastName</c>: an internal staff admin). <paramref name="configure"/>
    /// runs before the build, e.g. to call <c>builder.WebHost.UseTestServer()</c> or set settings.
    /// The <see cref="Store"/> is a singleton service: <c>app.Services.GetRequiredService&lt;Store&gt;()</c>.
    /// </summary>
    public static WebApplication Build(string[] args, Action<WebApplicationBuilder>? configure = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Services.AddSingleton<Store>();
        configure?.Invoke(builder);

        var app = builder.Build();
        var store = app.Services.GetRequiredService<Store>();
        lock (store.Gate)
        {
            store.Users.Add(new UserRow
            {
                Email = app.Configuration["Seed:Email"] ?? "admin@syritec.local",
                FirstName = app.Configuration["Seed:FirstName"] ?? "Ada",
                LastName = app.Configuration["Seed:LastName"] ?? "Admin",
                IsStaff = true,
                IsAdmin = true,
                Active = true,
            });
        }

        var api = app.MapGroup("api");
        UserEndpoints.Map(api);
        PracticeEndpoints.Map(api);
        PatientEndpoints.Map(api);
        ControllerEndpoints.Map(api);
        ConfigEndpoints.Map(api);
        ReportConfigEndpoints.Map(api);
        TrendPageEndpoints.Map(api);
        UploadEndpoints.Map(api);
        DataEndpoints.Map(api);
        ReportEndpoints.Map(api);
        return app;
    }
}
