// Namespaces that src imports but takes no type from; each needs one type to exist.
namespace SyriTec.DataViewer.Common.Controllers { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.CCHPExport { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.HttpClients { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.Extensions { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.Services.Implementations { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.Services.ClinicalReport { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.Database.Enums { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.ClinicalReportResultModels { internal static class NamespaceAnchor; }
namespace SyriTec.DataViewer.Common.Models.Trend { internal static class NamespaceAnchor; }
