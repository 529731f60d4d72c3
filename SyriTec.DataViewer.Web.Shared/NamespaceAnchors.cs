// Namespaces that src imports but takes no type from; each needs one type to exist.
namespace SyriTec.DataViewer.Web.Shared.Models.Patients { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.Practices { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.Users { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.User.Updates { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.Authentication { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.Accounts { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Models.BulkData { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Dtos { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Controllers { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Blazored { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Authorization.Client.Policy { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Authorization.WebEntityRelationshipHandlers { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Web.Shared.Services.API { internal static class NamespaceAnchor; }
