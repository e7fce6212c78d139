using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the face-group-with-angle tool. The faces to group are picked in the view; Apply
    /// runs the FaceGroupWithAngle command on them through SwAddin.ExecuteCommand.
    /// </summary>
    public class UIFaceGroupWithAngle : UIAutoFillGrid
    {
        public UIFaceGroupWithAngle()
            : base(CommandLabels.FaceGroupWithAngle, "Pick the faces to group, then Apply.")
        {
        }
    }
}
