// Stand-in for the vendor's invalidation flags (TeltaZo.Power.ValidationTypes): which parts of an object need an update.
namespace TeltaZo.Power
{
    using System;

    /// <summary>
    /// Parts of a graphic object that an edit invalidates. Flags; Everything, Full and ALL_TYPES name every part.
    /// </summary>
    [Flags]
    public enum ValidationTypes : long
    {
        Geometry = 1L << 0,
        Topology = 1L << 1,
        Selection = 1L << 2,
        Display = 1L << 3,
        Graphics = 1L << 4,
        FinalGraphics = 1L << 5,
        Mesh = 1L << 6,
        MeshUpdate = 1L << 7,
        Shader = 1L << 8,
        Shape = 1L << 9,
        ShapeNode = 1L << 10,
        Node = 1L << 11,
        Bounding = 1L << 12,
        BoundedBox = 1L << 13,
        Brep = 1L << 14,
        BrepExtended = 1L << 15,
        Color = 1L << 16,
        HSLColor = 1L << 17,
        RgbColor = 1L << 18,
        EdgeColor = 1L << 19,
        FaceColor = 1L << 20,
        FaceHSLColor = 1L << 21,
        FaceRgbColor = 1L << 22,
        FaceShader = 1L << 23,
        Culling = 1L << 24,
        Curvature = 1L << 25,
        ControlMeshChanged = 1L << 26,
        DrawingPM = 1L << 27,
        DrawingPP = 1L << 28,
        VisibleOpList = 1L << 29,
        VERTICES = 1L << 30,
        EDGES = 1L << 31,
        FACES = 1L << 32,
        GizmoPlacement = 1L << 33,
        IncrementEditCount = 1L << 34,
        LoadActiveSelection = 1L << 35,
        LocalPartialControlPolygon = 1L << 36,
        LocalPartialLimitPoints = 1L << 37,
        Locates = 1L << 38,
        REGENERATED = 1L << 39,
        SELECTION_CHANGED = 1L << 40,
        ViewXformGraphicsDisplay = 1L << 41,
        ViewXformImage = 1L << 42,
        ViewXformModel = 1L << 43,
        XformGraphicsDisplay = 1L << 44,
        kInvalidateGraphicsAttributes = 1L << 45,
        kInvalidateSelection = 1L << 46,
        kInvalidateSubdivisionSurface = 1L << 47,

        Everything = (1L << 48) - 1,
        Full = Everything,
        ALL_TYPES = Everything
    }

    /// <summary>
    /// Something the vendor's checks can point at (a face, an edge, a vertex of a cage).
    /// </summary>
    public interface IIdentifiable
    {
    }
}
