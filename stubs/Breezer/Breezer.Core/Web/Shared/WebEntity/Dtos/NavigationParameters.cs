// Stand-in for the Breezer framework (not served): target of `using static` in the page navigators; no member is used.
namespace Breezer.Web.Shared.WebEntity.Dtos;

public static class NavigationParameters
{
}
