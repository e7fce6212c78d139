// Stand-in for the vendor framework's command mode controller: the stack of top-level modes of a context's view.
namespace TeltaZo.Platform
{
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the top-level modes of the view; the newest one gets the mouse and keyboard.
    /// </summary>
    public class CommandModeController
    {
        private readonly List<AbstractTopLevelCommandMode> m_modes = new List<AbstractTopLevelCommandMode>();

        /// <summary>
        /// The newest top-level mode; null when none is pushed.
        /// </summary>
        public AbstractTopLevelCommandMode CurrentCommandMode
        {
            get { return m_modes.Count == 0 ? null : m_modes[m_modes.Count - 1]; }
        }

        public void PushCommandMode(AbstractTopLevelCommandMode mode)
        {
            if (mode != null)
            {
                m_modes.Add(mode);
            }
        }

        /// <summary>
        /// Takes the newest top-level mode off.
        /// </summary>
        public void PopCommandMode()
        {
            if (m_modes.Count > 0)
            {
                m_modes.RemoveAt(m_modes.Count - 1);
            }
        }

        /// <summary>
        /// Leaves the viewing mode (view rotation, pan, zoom) if it is the current one.
        /// </summary>
        public void ToggleOutOfViewingMode()
        {
            if (CurrentCommandMode is ViewingCommandMode)
            {
                m_modes.RemoveAt(m_modes.Count - 1);
            }
        }
    }
}
