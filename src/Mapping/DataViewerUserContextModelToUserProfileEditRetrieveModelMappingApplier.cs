/*
 * Fills a user profile edit model from the current user context. The id comes from User, and the
 * avatar is fetched asynchronously from the injected avatar cache. Email and names fall back from
 * the practice user to the Syritec user.
 */
using Breezer.Web.UI.Components.Avatars;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Mapping;


public class DataViewerUserContextModelToUserProfileEditRetrieveModelMappingApplier:
	BaseDataViewerUserContextModelToUserProfileEditRetrieveModelMappingApplier
{
	/// <summary>
	/// Set through Breezer injection, and MapAvatar depends on it being set.
	/// </summary>
	[Breezer.DependencyInjection.Inject] public UserAvatarCache _avatarCache { private get; init; } = default!;

	protected override Task MapId(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
	{
		to.Id = from.User.Id;
		return Task.CompletedTask;
	}

	protected override async Task MapAvatar(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
	{
			to.Avatar = await _avatarCache.GetUserAvatar(from.User);
	}

	protected override Task MapEmail(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
	{
		// The practice user's details take precedence, and the Syritec user's are used only when
		// the practice user or the field is null.
		to.Email = from.PracticeUser?.Email ?? from.SyritecUser?.Email ;
		return Task.CompletedTask;
	}

	protected override Task MapFirstName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
	{
		// Each field falls back on its own, so the first and last names can come from different
		// users. If both are null, the result is null.
		to.FirstName = from.PracticeUser?.FirstName ?? from.SyritecUser?.FirstName;
		return Task.CompletedTask;
	}

	protected override Task MapLastName(DataViewerUserContextModel from, UserProfileEditRetrieveModel to)
	{
		to.LastName = from.PracticeUser?.LastName ?? from.SyritecUser?.LastName;
		return Task.CompletedTask;
	}
}
