// Stand-in for namespaces of the vendor's object framework that the add-in imports but takes no type from:
// one marker type each, so that the using directives resolve.
namespace TeltaZo.SubdivisionLibrary.Objects
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Platform.VPGAInterface
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Platform.Primitives
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.Platform.IGData.ExtendedSelection
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.VisualPga
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.VisualPGA.GeometryControls.ObjectTree
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.VPGA
{
    internal static class NamespaceDoc
    {
    }
}

namespace TeltaZo.VPGA.Graphics
{
    internal static class NamespaceDoc
    {
    }
}
