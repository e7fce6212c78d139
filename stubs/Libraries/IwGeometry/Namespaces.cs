// Stand-in for vendor geometry namespaces the add-in imports but takes no type from (TeltaZo.Utility, TeltaZo.Validation, TeltaZo.Polynurbs).
// A namespace exists only with a type in it, so each holds one internal marker class.
// If a type the add-in uses belongs in one of them, put it there and drop the marker.
namespace TeltaZo.Utility
{
    /// <summary>
    /// Imported by UIViewingGroup.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Validation
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Polynurbs
{
    /// <summary>
    /// Imported by SwUtilities.TessellationAndSketch.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
