/*
 * Adds one private property to each of nine partial panel classes, returning that panel's command
 * type through UIToolCommand.Current<T>. The lookup casts with as, so a property is null whenever
 * the distributor's current command is of another type, and any use must allow for null.
 */
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    // The command each tool panel edits, looked up on every access (like UIBridgeGroup.BridgeMode)
    // so it follows the tool that is running; null when another tool or none is running.

    public partial class UIBevelGroup
    {
        /// <summary>
        /// Same command type as UIInsetGroup.InsetMode, so while that command is current both
        /// panels see the same object.
        /// </summary>
        private FaceBevelCmd BevelMode
        {
            get { return UIToolCommand.Current<FaceBevelCmd>(); }
        }
    }

    public partial class UIEdgeExtrudeGroup
    {
        private EdgeExtrudeCmd EdgeExtrudeMode
        {
            get { return UIToolCommand.Current<EdgeExtrudeCmd>(); }
        }
    }

    public partial class UIBendGroup
    {
        private BendSelectedCmd BendMode
        {
            // UITwistGroup also reads BendSelectedCmd, so the bend and twist panels edit the same
            // command type.
            get { return UIToolCommand.Current<BendSelectedCmd>(); }
        }
    }

    public partial class UISetLengthGroup
    {
        private TopoSetLengthDistCmd SetLengthMode
        {
            get { return UIToolCommand.Current<TopoSetLengthDistCmd>(); }
        }
    }

    public partial class UIExtendGroup
    {
        private TopoExtendCmd ExtendMode
        {
            get { return UIToolCommand.Current<TopoExtendCmd>(); }
        }
    }

    public partial class UIThickenGroup
    {
        private FaceThickenCmd ThickenMode
        {
            get { return UIToolCommand.Current<FaceThickenCmd>(); }
        }
    }

    public partial class UISetAngleGroup
    {
        private TopoSetAngleAlignCmd SetAngleMode
        {
            get { return UIToolCommand.Current<TopoSetAngleAlignCmd>(); }
        }
    }

    public partial class UITangencyOverrideGroup
    {
        private OverrideTangencyCmd OverrideTangencyMode
        {
            get { return UIToolCommand.Current<OverrideTangencyCmd>(); }
        }
    }

    public partial class UIInsertLoops
    {
        /// <summary>
        /// The property name differs from the command type, but it still resolves InsertLoopsCmd.
        /// </summary>
        private InsertLoopsCmd EdgeConnect
        {
            get { return UIToolCommand.Current<InsertLoopsCmd>(); }
        }
    }
}
