// Stand-in for the vendor's SubD command modes: the distributor that hands the view's events to the edited
// object's modes, and the tool modes that hold the command they edit.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.Power;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// The top-level mode while an object is edited: its sub-modes are the object's command modes.
    /// </summary>
    public class VPGACommandModeDistributor : AbstractTopLevelCommandMode
    {
        private readonly AbstractGeomObject m_geomObject;

        public VPGACommandModeDistributor(AbstractGeomObject geomObject)
        {
            m_geomObject = geomObject;
        }

        /// <summary>
        /// The edited object.
        /// </summary>
        public AbstractGeomObject GeomObject
        {
            get { return m_geomObject; }
        }

        /// <summary>
        /// The edited object's command modes.
        /// </summary>
        public CommandModeManager CommandModeMgr
        {
            get { return m_geomObject == null ? null : m_geomObject.CommandModeManager; }
        }

        /// <summary>
        /// The view's buttons go to the object's current mode when it is the selection mode (the tool modes
        /// take no mouse here).
        /// </summary>
        public override void MouseDown(int x, int y, bool leftButton, bool rightButton, bool middleButton)
        {
            VPGASubObjectSelectionCmdMode mode = CommandModeMgr == null ? null : CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
            if (mode != null)
            {
                mode.MouseDown(x, y, leftButton);
            }
        }

        public override void MouseUp(int x, int y, bool leftButton, bool rightButton, bool middleButton)
        {
            VPGASubObjectSelectionCmdMode mode = CommandModeMgr == null ? null : CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
            if (mode != null)
            {
                mode.MouseUp(x, y, leftButton);
            }
        }

        /// <summary>
        /// Leaves the object's current command mode and redraws the main window.
        /// </summary>
        public override void ExitCurrentMode()
        {
            CommandModeManager manager = CommandModeMgr;
            if (manager != null)
            {
                manager.PopCommandMode();
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
    }

    /// <summary>
    /// A mode that edits one command of type <typeparamref name="T"/>: it takes the command it is begun
    /// with, or makes a new one on the edited object's executive.
    /// </summary>
    [Serializable]
    public abstract class VPGACommandEditMode<T> : AbstractCommandMode where T : AbstractCommand
    {
        private T m_command;

        public override AbstractCommand Command
        {
            get { return m_command; }
        }

        protected T EditedCommand
        {
            get { return m_command; }
        }

        public override void BeginMode(object startFrom)
        {
            base.BeginMode(startFrom);
            m_command = startFrom as T;
            if (m_command == null && Manager != null && Manager.Owner != null)
            {
                m_command = CreateCommand(Manager.Owner.AbsExecutive);
            }
        }

        /// <summary>
        /// Makes the command the mode edits.
        /// </summary>
        protected abstract T CreateCommand(AbstractExecutive executive);

        /// <summary>
        /// Sends the edited command (runs it and puts it on the command stack); a command sent already is
        /// run again with its current parameters.
        /// </summary>
        public void SendCurrentCommand()
        {
            if (m_command == null)
            {
                return;
            }
            if (m_command.IsSent)
            {
                m_command.Update();
            }
            else
            {
                SendCommand(m_command);
            }
        }
    }

    /// <summary>
    /// The mode of a tool whose panel edits its command's parameters (bevel, extrude, bend, ...).
    /// </summary>
    [Serializable]
    public class VPGAToolCmdMode : VPGACommandEditMode<AbstractParameterCommand>
    {
        protected override AbstractParameterCommand CreateCommand(AbstractExecutive executive)
        {
            return null;
        }
    }

    /// <summary>
    /// The face hinge tool.
    /// </summary>
    [Serializable]
    public class VPGAFaceHingeCmdMode : VPGACommandEditMode<FaceHingeCmd>
    {
        public FaceHingeCmd FaceHingeCommand
        {
            get { return EditedCommand; }
        }

        protected override FaceHingeCmd CreateCommand(AbstractExecutive executive)
        {
            return new FaceHingeCmd(executive);
        }
    }

    /// <summary>
    /// The tool that inserts poly edges.
    /// </summary>
    [Serializable]
    public class VPGACreatePolyEdgesCmdMode : VPGACommandEditMode<CreatePolyEdgeCmd>
    {
        public CreatePolyEdgeCmd createPolyEdgeCommand
        {
            get { return EditedCommand; }
        }

        protected override CreatePolyEdgeCmd CreateCommand(AbstractExecutive executive)
        {
            return new CreatePolyEdgeCmd(executive);
        }
    }

    /// <summary>
    /// The tool that draws poly edges on a reference.
    /// </summary>
    [Serializable]
    public class VPGADrawPolyEdgesCmdMode : VPGACommandEditMode<CreatePolyEdgeCmd>
    {
        protected override CreatePolyEdgeCmd CreateCommand(AbstractExecutive executive)
        {
            return new CreatePolyEdgeCmd(executive);
        }
    }

    /// <summary>
    /// The smoothing brush tool.
    /// </summary>
    [Serializable]
    public class VPGASubDSmoothCmdMode : VPGACommandEditMode<FaceSmoothCmd>
    {
        private readonly SmoothBrush m_brush = new SmoothBrush();

        /// <summary>
        /// The brush the tool paints with.
        /// </summary>
        public SmoothBrush brush
        {
            get { return m_brush; }
        }

        /// <summary>
        /// The smoothing command being painted.
        /// </summary>
        public FaceSmoothCmd m_SmoothCmd
        {
            get { return EditedCommand; }
        }

        /// <summary>
        /// The smoothing strength; passed on to the command.
        /// </summary>
        public double strength
        {
            get { return EditedCommand == null ? 0.0 : EditedCommand.Strength; }
            set
            {
                if (EditedCommand != null)
                {
                    EditedCommand.Strength = value;
                }
            }
        }

        protected override FaceSmoothCmd CreateCommand(AbstractExecutive executive)
        {
            return new FaceSmoothCmd(executive);
        }

        /// <summary>
        /// The brush of the smoothing tool.
        /// </summary>
        [Serializable]
        public class SmoothBrush
        {
            public double Radius { get; set; }
        }
    }

    /// <summary>
    /// The level of detail tool.
    /// </summary>
    [Serializable]
    public class VPGALevelOfDetailCmdMode : AbstractCommandMode
    {
        /// <summary>
        /// The level of detail being edited (0 when none).
        /// </summary>
        public static int EditingLevel { get; set; }

        /// <summary>
        /// Leaving the mode leaves the level.
        /// </summary>
        public override void EndMode()
        {
            EditingLevel = 0;
        }
    }

    /// <summary>
    /// The symmetry (mirror) tool.
    /// </summary>
    [Serializable]
    public class VPGASymmetryCmdMode : AbstractCommandMode
    {
        private bool m_keepLarger;
        private bool m_forceAxisAligned;

        public bool GetShouldKeepLarger()
        {
            return m_keepLarger;
        }

        public void KeepLargerSection(bool keepLarger)
        {
            m_keepLarger = keepLarger;
        }

        public bool GetForceAxisAligned()
        {
            return m_forceAxisAligned;
        }

        public void ForceAxisAlignment(bool force)
        {
            m_forceAxisAligned = force;
        }
    }
}

namespace TeltaZo.Platform.SubDCommandModes
{
    using System;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// The bridge tool.
    /// </summary>
    [Serializable]
    public class VPGABridgeCmdMode : VPGACommandEditMode<TopoBridgeCmd>
    {
        /// <summary>
        /// Whether the bridge goes round the selection's ends.
        /// </summary>
        public bool ExtendedBridgeMode { get; set; }

        /// <summary>
        /// The bridge command being edited.
        /// </summary>
        public TopoBridgeCmd WorkingCommand
        {
            get { return EditedCommand; }
        }

        protected override TopoBridgeCmd CreateCommand(AbstractExecutive executive)
        {
            return new TopoBridgeCmd(executive);
        }
    }
}
