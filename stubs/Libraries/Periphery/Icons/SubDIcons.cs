// Stand-in for the vendor's icon index enums (TeltaZo.SubdivisionLibrary.AddIn): names of icons, numbered from 0 in the order the add-in first names them.
namespace TeltaZo.SubdivisionLibrary.AddIn
{
    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum SubDIcons24
    {
        Flatten,
        FlattenXAxis,
        FlattenYAxis,
        FlattenZAxis,
        XYPlane,
        Vertex,
        Remove,
        RetainRatio,
        RetainOffset,
        UpdateData,
        Clear,
        ToggleConstraintView,
        CreateFromSketch,
        CreateFromSurface
    }
}
