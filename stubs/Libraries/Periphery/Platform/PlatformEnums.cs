// Stand-in for the vendor's small platform enums (TeltaZo.Platform): gizmo, selection, snapping, drawing and shader choices.
namespace TeltaZo.Platform
{
    using System;

    /// <summary>
    /// How the transform gizmo follows the selection. The two sets of names are the same three choices.
    /// </summary>
    public enum GizmoLockToggle
    {
        UNLOCKED,
        LOCKED,
        LOCKED_UNLOCKED,
        DynamicGizmo = UNLOCKED,
        StaticGizmo = LOCKED,
        TemporaryGizmo = LOCKED_UNLOCKED
    }

    /// <summary>
    /// The frame the transform gizmo is aligned to. The names in each row are the same choice.
    /// </summary>
    public enum GizmoOrientation
    {
        GIZMO_OBJECT,
        GIZMO_SCREEN,
        GIZMO_WORLD,
        GIZMO_GEOMETRY = GIZMO_OBJECT,
        kModeling = GIZMO_OBJECT,
        kUser = GIZMO_SCREEN,
        kWorld = GIZMO_WORLD
    }

    /// <summary>
    /// Rotation snapping of the gizmo. The add-in lists the names in a combo box, picks the name at the
    /// current value (TriadGroup.cs:47) and casts the index back. It names no value; the one value the
    /// code needs (the default, 0) has a neutral name.
    /// </summary>
    public enum AngleLock
    {
        Value0
    }

    /// <summary>
    /// The kind of sub-object a selection picks. The names in each row are the same kind.
    /// </summary>
    public enum SubObjectType
    {
        ALL,
        FACE,
        EDGE,
        VERTEX,
        kAny = ALL,
        kFace = FACE,
        kEdge = EDGE,
        kVertex = VERTEX
    }

    /// <summary>
    /// How a selection grows from the picked sub-object.
    /// </summary>
    public enum SubObjectOptions
    {
        kDefault,
        kSelectPathLoop,
        kSelectPathRing,
        FSO_ELEMENT,
        FSO_CLUSTER
    }

    /// <summary>
    /// How vertices snap to the reference geometry. NormalSnap is Normal under the other name.
    /// </summary>
    public enum SnappingTypes
    {
        Closest,
        Normal,
        VertexSnap,
        NormalSnap = Normal
    }

    /// <summary>
    /// Which edges a selection keeps.
    /// </summary>
    public enum EdgeSelectionFilter
    {
        CoplanarKeep,
        CoplanarRemove,
        KeepWeight,
        KeepWeightFullPatch,
        KeepWeightNotCompletePatch
    }

    /// <summary>
    /// The pass a node is drawn in.
    /// </summary>
    public enum DrawingMode
    {
        Render
    }

    /// <summary>
    /// The analysis shader a SubD object is drawn with. Default is the plain shading (ShaderDisplayDefault).
    /// </summary>
    public enum ShaderDisplayStyle
    {
        Default,
        Zebra,
        Curvature,
        DistanceBetweenMeshes
    }

    /// <summary>
    /// The curvature the curvature shader shows. The add-in casts a combo index to it.
    /// </summary>
    public enum CurvatureDisplayType
    {
        MinRadiusOfCurvature
    }

    /// <summary>
    /// Flags kept on the faces of a mesh. Flags: a face can have more than one.
    /// </summary>
    [Flags]
    public enum ListNodeBitFlags
    {
        eHidden = 1
    }

    /// <summary>
    /// What makes a cage unfit for conversion to surfaces.
    /// </summary>
    public enum SubDCageProblem
    {
        NotQuadPolygons,
        NonPlanarFaces,
        ConcaveFaces,
        IntersectingFaces,
        SmallOrNoEdges
    }

    /// <summary>
    /// What an enable callback of a command item returns; Disabled is 0 and Enabled 1, as the command
    /// manager reads them (compare CommandManagerItemEnableState.disable0 / enable1).
    /// </summary>
    public enum Enabled
    {
        Disabled = 0,
        Enabled = 1
    }

    /// <summary>
    /// How a SubD object is shown while a command runs: the display settings the script player puts back.
    /// </summary>
    [Serializable]
    public class DisplayState
    {
        public DisplayMode DisplayType { get; set; }

        public bool HideEdges { get; set; }

        public bool HideFaces { get; set; }

        public bool HideVertices { get; set; }

        public int SubdivisionLevel { get; set; }
    }
}
