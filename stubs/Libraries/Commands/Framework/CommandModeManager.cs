// Stand-in for the vendor framework's command mode manager: the stack of sub-modes (selection, tool modes) of an object.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The sub-modes of one object, a stack: enumerated from the top (current) mode down to the base mode.
    /// </summary>
    [Serializable]
    public class CommandModeManager
    {
        private readonly AbstractGeomObject m_owner;
        private readonly Stack<AbstractCommandMode> m_modes = new Stack<AbstractCommandMode>();

        public CommandModeManager(AbstractGeomObject owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// The object whose modes these are.
        /// </summary>
        internal AbstractGeomObject Owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// The modes, the current (last pushed) first.
        /// </summary>
        public Stack<AbstractCommandMode> CommandModeStack
        {
            get { return m_modes; }
        }

        /// <summary>
        /// The top mode; null when none is pushed.
        /// </summary>
        public AbstractCommandMode CurrentCommandMode
        {
            get { return m_modes.Count == 0 ? null : m_modes.Peek(); }
        }

        /// <summary>
        /// Makes a new mode of the given type, begins it and puts it on top.
        /// </summary>
        public T PushCommandMode<T>() where T : AbstractCommandMode, new()
        {
            T mode = new T();
            Push(mode, null);
            return mode;
        }

        /// <summary>
        /// Pushes the mode that edits the given command again (after undo or redo moved to it).
        /// Returns false when no mode edits commands of that kind.
        /// </summary>
        public bool PushCommandMode(AbstractCommand command)
        {
            if (command == null)
            {
                return false;
            }
            AbstractCommandMode mode = CommandModeFor(command);
            if (mode == null)
            {
                return false;
            }
            Push(mode, command);
            return true;
        }

        /// <summary>
        /// Ends the top mode and takes it off.
        /// </summary>
        public void PopCommandMode()
        {
            if (m_modes.Count > 0)
            {
                AbstractCommandMode mode = m_modes.Pop();
                mode.EndMode();
                mode.Manager = null;
            }
        }

        private void Push(AbstractCommandMode mode, object startFrom)
        {
            mode.Manager = this;
            m_modes.Push(mode);
            mode.BeginMode(startFrom);
        }

        private static AbstractCommandMode CommandModeFor(AbstractCommand command)
        {
            if (command is TeltaZo.SubdivisionLibrary.FaceHingeCmd)
            {
                return new VPGAFaceHingeCmdMode();
            }
            if (command is TeltaZo.SubdivisionLibrary.TopoBridgeCmd)
            {
                return new TeltaZo.Platform.SubDCommandModes.VPGABridgeCmdMode();
            }
            if (command is TeltaZo.SubdivisionLibrary.FaceSmoothCmd)
            {
                return new VPGASubDSmoothCmdMode();
            }
            if (command is TeltaZo.SubdivisionLibrary.CreatePolyEdgeCmd)
            {
                return new VPGACreatePolyEdgesCmdMode();
            }
            if (command is TeltaZo.SubdivisionLibrary.AbstractParameterCommand)
            {
                return new VPGAToolCmdMode();
            }
            return null;
        }
    }
}
