// Stand-in for the vendor's icon index enums (TeltaZo.Geometry): names of icons, numbered from 0 in the order the add-in first names them.
namespace TeltaZo.Geometry
{
    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum MeshIcons20
    {
        StepThrough,
        DeleteFaceBoundaries
    }

    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum MeshIcons25
    {
        CurveTool
    }
}
