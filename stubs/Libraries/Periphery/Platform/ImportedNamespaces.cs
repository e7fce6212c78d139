// Stand-in for more vendor namespaces the add-in imports but takes no type from (the platform's
// graphics, maths and OpenGL layers, the SubD library's UI and editor parts, ...).
// A namespace exists only with a type in it, so each holds one internal marker class.
// If a type the add-in uses belongs in one of them, put it there and drop the marker.
namespace Platform
{
    /// <summary>
    /// The platform's constants. SolidWorksForm.xaml.cs aliases this class (using Constants = Platform.Constants) and reads none of it.
    /// </summary>
    public static class Constants
    {
    }
}

namespace PlatformGraphics
{
    /// <summary>
    /// Imported by SolidWorksForm.xaml.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace PlatformMath
{
    /// <summary>
    /// Imported by SolidWorksForm.xaml.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace OpenGLInterface
{
    /// <summary>
    /// Imported by SolidWorksForm.xaml.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace teltazo.subdivisioninterfaces.ui
{
    /// <summary>
    /// Imported by SubdCreationPMPage.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace GeometricApplications.Geometry
{
    /// <summary>
    /// Imported by SwUtilities.Display.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.IwExec
{
    /// <summary>
    /// Imported by UISurfaceConversion.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.NurbsLibrary
{
    /// <summary>
    /// Imported by UIPrimitiveCube.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Solidworks
{
    /// <summary>
    /// Imported by UISurfaceConversion.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.PlatformInterface.SW
{
    /// <summary>
    /// Imported by UIPrimitiveTorus.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.Editor
{
    /// <summary>
    /// Imported by ContextMenuForm.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.MenuE
{
    /// <summary>
    /// Imported by SwAddin.EnableAndEvents.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.UI
{
    /// <summary>
    /// Imported by UIBendGroup.cs, UIEdgeExtrudeGroup.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.UI.Common
{
    /// <summary>
    /// Imported by UIBendGroup.cs, UIEdgeExtrudeGroup.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.Resources.UserInput
{
    /// <summary>
    /// Imported by UIInsertLoops.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.Subdivision
{
    /// <summary>
    /// Imported by SketchOptions.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.SubdivisionLibrary.ExtensionMethods
{
    /// <summary>
    /// Imported by UIAdvancedGroup.cs; no type of it is used.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
