using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public partial class EditorForUserEditRetrieveModel : EditorFor<UserEditRetrieveModel>
{

}
