// Stand-in for vendor namespaces the add-in imports but takes no type from.
// A namespace exists only with a type in it, so each holds one internal marker class.
// If a type the add-in uses turns up in one of them, put it there and drop the marker.
namespace comtypes
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.API
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.Composite
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.Commands.Generic
{
    /// <summary>
    /// Imported by SwAddin.ToolMenus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Power.Errors
{
    /// <summary>
    /// Imported by SwAddin.EnableAndEvents.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Power.ExtensionMethods
{
    /// <summary>
    /// Imported by UIAdvancedGroup.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
