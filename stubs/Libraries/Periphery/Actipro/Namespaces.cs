// Stand-in for third-party namespaces the add-in imports but takes no type from (ActiproSoftware text, shapes, themes, utility).
// A namespace exists only with a type in it, so each holds one internal marker class.
namespace ActiproSoftware.Text
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace ActiproSoftware.Windows.Shapes
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace ActiproSoftware.Windows.Themes
{
    /// <summary>
    /// Imported by CustomProgressBar.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace ActiproSoftware.Windows.Utility
{
    /// <summary>
    /// Imported by CurvatureAnalysis.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
