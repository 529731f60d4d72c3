// Stand-in for Breezer.Web.UI (not served here): fluent settings for one list page.
using Breezer.Web.UI.AutoPages.Config;

namespace Breezer.Web.UI.AutoPages.Builders;

public class ListPageConfigBuilder<TListPage>
{
    public ListPageConfigBuilder(ListPageConfig<TListPage> config) => Config = config;

    public ListPageConfig<TListPage> Config { get; }

    public ListPageConfigBuilder<TListPage> UseInfiniteScrolling()
    {
        Config.InfiniteScrolling = true;
        return this;
    }

    public ListPageConfigBuilder<TListPage> UseModalDisplay()
    {
        Config.ModalDisplay = true;
        return this;
    }
}
