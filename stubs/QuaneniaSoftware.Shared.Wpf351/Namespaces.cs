// Stand-in for the control suite's shared base: namespaces that the parts import with `using` but take no type from.
namespace QuaneniaSoftware.ComponentModel { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Extensions { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Controls.Primitives { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Media.Animation { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Controls.Grids { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Controls.Grids.Primitives { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Controls.TreeList { internal static class NamespaceMarker {} }
namespace QuaneniaSoftware.Windows.Controls.TreeList.Primitives { internal static class NamespaceMarker {} }
