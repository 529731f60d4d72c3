// Stand-in for Breezer.Web.UI (not served here): app-wide UI settings, set by the application's setup action.
namespace Breezer.Web.UI.Config;

/// <summary>Singleton.</summary>
public class UIGlobalConfig
{
    /// <summary>The default layout of the app's router.</summary>
    public Type LayoutType { get; set; }

    /// <summary>The largest file (bytes) a client-side upload stream may read.</summary>
    public long FileUploadClientMaxSize { get; set; } = 512_000;
}
