// Stand-in for the vendor framework's SubD display modes: how a SubD object is drawn.
namespace TeltaZo.Platform
{
    /// <summary>
    /// How a SubD object is drawn: its cage, its subdivided surface, both, or not at all.
    /// </summary>
    public enum DisplayMode
    {
        ControlMesh,
        Control,
        Coarse,
        FineMedium,
        SubDMesh,
        ControlAndLimit,
        LimitOnly,
        DM_Poly,
        DM_Subd,
        V9SubDCage,
        V9SubD,
        Invisible
    }
}
