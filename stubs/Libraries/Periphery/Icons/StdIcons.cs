// Stand-in for the vendor's icon index enums (TeltaZo.Power.Platform.Utilities): names of icons, numbered from 0 in the order the add-in first names them.
namespace TeltaZo.Power.Platform.Utilities
{
    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum StdIcons16
    {
        CommandStackPlayer,
        FaceHinge,
        Thicken,
        LocalEarth,
        AlignX,
        AlignY,
        AlignZ,
        AlignLinear,
        AlignParallel,
        AlignPerpendicular,
        AlignEqualLength,
        RemoveAllTags,
        RingFee,
        LineCap,
        Tangent,
        Select,
        Properties,
        Section,
        Manage
    }

    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum StdIcons20
    {
        Assem_ProdDesign_Box,
        Assem_ProdDesign_Torus,
        Assem_ProdDesign_Cylinder,
        Assem_ProdDesign_Plane,
        Assem_ProdDesign_Cone
    }

    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum Std32Icons
    {
        SubDSelected,
        FlipNormals,
        CollapseCommandStack,
        MatchField,
        ImportMeshColors,
        ActionToComponent,
        CoordinateSystem,
        Align
    }
}
