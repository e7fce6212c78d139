// Stand-in for the vendor's SubD application ribbon commands: the selection and display commands, labelled by their command names.
namespace TeltaZo.SubdivisionLibrary
{
    using ActiproSoftware.Windows.Controls.Ribbon.Input;
    using TeltaZo.Power.Platform.Resources.Strings;

    /// <summary>
    /// The ribbon commands of the SubD application. Each one's label is the name of the command it runs.
    /// </summary>
    public static class UISubdApplicationCommands
    {
        public static readonly RibbonCommand AllSelectionRibbonCmd = new RibbonCommand(CommandLabels.SelectAny);
        public static readonly RibbonCommand FaceSelectionRibbonCmd = new RibbonCommand(CommandLabels.FaceSelection);
        public static readonly RibbonCommand EdgeSelectionRibbonCmd = new RibbonCommand(CommandLabels.EdgeSelection);
        public static readonly RibbonCommand VertexSelectionRibbonCmd = new RibbonCommand(CommandLabels.VertexSelection);
        public static readonly RibbonCommand EdgeLoopSelectionRibbonCmd = new RibbonCommand(CommandLabels.EdgeLoopSelection);
        public static readonly RibbonCommand EdgeRingSelectionRibbonCmd = new RibbonCommand(CommandLabels.EdgeRingSelection);
        public static readonly RibbonCommand FaceRingSelectionRibbonCmd = new RibbonCommand(CommandLabels.FaceRingSelection);
        public static readonly RibbonCommand FaceClusterSelectionRibbonCmd = new RibbonCommand(CommandLabels.FaceClusterSelection);
        public static readonly RibbonCommand DisplayControlRibbonCmd = new RibbonCommand(CommandLabels.DisplayControlMesh);
        public static readonly RibbonCommand DisplaySubdCageRibbonCmd = new RibbonCommand(CommandLabels.DisplaySubDCage);
        public static readonly RibbonCommand DisplaySubdRibbonCmd = new RibbonCommand(CommandLabels.DisplaySubDMesh);
    }
}
