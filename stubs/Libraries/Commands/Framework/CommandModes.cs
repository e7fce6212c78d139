// Stand-in for the vendor framework's command modes: the top-level modes that take the view's mouse and keys,
// and the sub-modes an object's command mode manager stacks while a tool is active.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.Power.WindowsInterface;

    /// <summary>
    /// A sub-mode of an object (selection, a tool's mode). Kept on the object's <see cref="CommandModeManager"/>.
    /// </summary>
    [Serializable]
    public abstract class AbstractCommandMode
    {
        private int m_commandExecuteCount;

        /// <summary>
        /// The manager the mode sits on; null while it is not pushed.
        /// </summary>
        internal CommandModeManager Manager { get; set; }

        /// <summary>
        /// The command the mode edits; null for modes without one.
        /// </summary>
        public virtual AbstractCommand Command
        {
            get { return null; }
        }

        /// <summary>
        /// How many commands the mode has sent since it began.
        /// </summary>
        public int GetCommandExecuteCount()
        {
            return m_commandExecuteCount;
        }

        /// <summary>
        /// Starts the mode (the argument is what it starts from, null for nothing).
        /// </summary>
        public virtual void BeginMode(object startFrom)
        {
            m_commandExecuteCount = 0;
        }

        /// <summary>
        /// Ends the mode.
        /// </summary>
        public virtual void EndMode()
        {
        }

        /// <summary>
        /// Moves the mode's gizmos to where their selection is.
        /// </summary>
        public virtual void SnapGizmoPlacements()
        {
        }

        /// <summary>
        /// Sends a command from the mode: it runs and is put on the command stack.
        /// </summary>
        protected internal void SendCommand(AbstractCommand command)
        {
            if (command != null)
            {
                command.Send();
                m_commandExecuteCount++;
            }
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    /// <summary>
    /// A top-level mode of the view: it gets the view's mouse and keyboard events.
    /// </summary>
    public abstract class AbstractTopLevelCommandMode : GraphicNode
    {
        public virtual void MouseDown(int x, int y, bool leftButton, bool rightButton, bool middleButton)
        {
        }

        public virtual void MouseUp(int x, int y, bool leftButton, bool rightButton, bool middleButton)
        {
        }

        public virtual void MouseMove(int x, int y)
        {
        }

        public virtual void MouseDoubleClick(int x, int y, bool leftButton, bool rightButton, bool middleButton)
        {
        }

        public virtual void KeyDown(WindowsKey key)
        {
        }

        public virtual void KeyUp(WindowsKey key)
        {
        }

        /// <summary>
        /// Leaves the mode's current sub-mode. The base mode has none.
        /// </summary>
        public virtual void ExitCurrentMode()
        {
        }
    }
}
