// Stand-in for the vendor's base of the SubD commands whose parameters a panel edits while the tool is active.
namespace TeltaZo.SubdivisionLibrary
{
    using System;
    using TeltaZo.Platform;

    /// <summary>
    /// A command whose parameters change while its tool is active. A change is told to the panels and,
    /// once the command was sent, the command runs again (unless updates are skipped).
    /// </summary>
    [Serializable]
    public abstract class AbstractParameterCommand : AbstractCommand
    {
        private int m_skipUpdates;

        protected AbstractParameterCommand(AbstractExecutive executive, string name)
            : base(executive, name)
        {
        }

        /// <summary>
        /// Stops running the command again on each parameter change until <see cref="ResumeUpdates"/>.
        /// </summary>
        public void SkipUpdates()
        {
            m_skipUpdates++;
        }

        /// <summary>
        /// Runs the command again on parameter changes, and once now for the changes made meanwhile.
        /// </summary>
        public void ResumeUpdates()
        {
            if (m_skipUpdates > 0)
            {
                m_skipUpdates--;
            }
            if (m_skipUpdates == 0)
            {
                Update();
            }
        }

        protected void ParameterChanged(string propertyName)
        {
            if (m_skipUpdates == 0)
            {
                Update();
            }
            OnPropertyChanged(propertyName);
        }
    }
}
