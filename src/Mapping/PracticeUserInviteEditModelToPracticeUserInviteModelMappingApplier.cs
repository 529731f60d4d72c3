using Breezer.Mapping;

namespace SyriTec.DataViewer.Web.UI.Mapping;

/// <summary>
/// Contains mapping rules from <see cref="global::SyriTec.DataViewer.Web.Shared.Models.Invite.PracticeUserInviteEditModel"/> to <see cref="global::SyriTec.DataViewer.Web.Shared.Models.Invite.PracticeUserInviteModel"/>.
/// </summary>
public class PracticeUserInviteEditModelToPracticeUserInviteModelMappingApplier : BasePracticeUserInviteEditModelToPracticeUserInviteModelMappingApplier { }
