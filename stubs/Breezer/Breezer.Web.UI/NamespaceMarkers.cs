// Stand-in for Breezer.Web.UI (not served here): namespaces that callers import but take no member from.
// A namespace exists for a using directive only if it holds a type; each gets one empty marker whose
// name no importing file uses.

namespace Breezer.Web.UI.AutoPages.Dialog { public static class AutoPagesDialogNamespaceMarker { } }

namespace Breezer.Web.UI.AutoPages.Internal { public static class AutoPagesInternalNamespaceMarker { } }

namespace Breezer.Web.UI.AutoPages.Forms.FormFields { public static class AutoPagesFormFieldsNamespaceMarker { } }

namespace Breezer.Web.UI.Shared.WebEntity.Dtos { public static class UISharedWebEntityDtosNamespaceMarker { } }

namespace Breezer.Web.UI.Shared.Components.Forms.EditorFor { public static class UISharedEditorForNamespaceMarker { } }

namespace Breezer.Web.UI.Pages.Auto { public static class PagesAutoNamespaceMarker { } }

namespace Breezer.Web.UI.Pages.AutoPages.Delete { public static class PagesAutoPagesDeleteNamespaceMarker { } }

namespace Breezer.Web.UI.Pages.EntityListPage { public static class PagesEntityListPageNamespaceMarker { } }

namespace Breezer.Web.UI.Services.Config { public static class ServicesConfigNamespaceMarker { } }

namespace Breezer.Web.UI.Services.Validation { public static class ServicesValidationNamespaceMarker { } }

namespace Breezer.Web.UI.Components.Forms.Inputs { public static class FormsInputsNamespaceMarker { } }

namespace Breezer.Web.UI.Components.Modals { public static class ComponentsModalsNamespaceMarker { } }
