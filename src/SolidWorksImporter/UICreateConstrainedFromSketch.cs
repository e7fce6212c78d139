using TeltaZo.Platform;

namespace SolidWorksImporter
{
    /// <summary>
    /// Options panel of "Constrained SubD From Sketch". The SubD is built from the picked sketch
    /// exactly as by UISketchOptionsGroup (same options, same sampling); the sketch curves are
    /// then added as curve constraints from the edit page (AddCurveConstraint), so this panel
    /// adds nothing of its own to the sketch options.
    /// </summary>
    public class UICreateConstrainedFromSketch : UISketchOptionsGroup
    {
        public UICreateConstrainedFromSketch(VPGASubDObject subD)
            : base(subD)
        {
            Name = "UICreateConstrainedFromSketch";
        }
    }
}
