// Stand-in for the vendor framework's command base: a command works on an executive, is sent onto the
// executive's command stack and can be undone and redone there.
namespace TeltaZo.Platform
{
    using System.ComponentModel;
    using TeltaZo.Power;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// A command of the framework. <see cref="Send"/> runs it and puts it on the executive's command stack;
    /// the stack's Undo and Redo call <see cref="Unexecute"/> and <see cref="Execute"/>.
    /// </summary>
    [System.Serializable]
    public abstract class AbstractCommand : INotifyPropertyChanged
    {
        private readonly AbstractExecutive m_executive;
        private readonly string m_name;
        private bool m_sent;

        protected AbstractCommand(AbstractExecutive executive, string name)
        {
            m_executive = executive;
            m_name = name;
        }

        /// <summary>
        /// Raised when a parameter of the command changes.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The executive the command works on.
        /// </summary>
        public AbstractExecutive Executive
        {
            get { return m_executive; }
        }

        /// <summary>
        /// How the object was displayed when the command ran; null when nobody recorded it.
        /// </summary>
        public DisplayState DisplayStateDuringCommand { get; set; }

        /// <summary>
        /// True once the command has been sent onto the command stack.
        /// </summary>
        public bool IsSent
        {
            get { return m_sent; }
        }

        /// <summary>
        /// The name shown for the command (command stack list, script).
        /// </summary>
        public virtual string GetName()
        {
            return m_name;
        }

        /// <summary>
        /// Runs the command and puts it on the executive's command stack (dropping the commands that could
        /// have been redone).
        /// </summary>
        public virtual void Send()
        {
            RecordDisplayState();
            Execute();
            m_sent = true;
            if (m_executive != null && m_executive.CommandStack != null)
            {
                m_executive.CommandStack.Push(this);
            }
        }

        /// <summary>
        /// Runs the command again with its current parameters. A command that was sent is redone in place.
        /// </summary>
        public virtual void Update()
        {
            if (m_sent)
            {
                Unexecute();
                Execute();
            }
        }

        /// <summary>
        /// Does the command's work (also its redo).
        /// </summary>
        protected internal virtual void Execute()
        {
        }

        /// <summary>
        /// Takes the command's work back (its undo).
        /// </summary>
        protected internal virtual void Unexecute()
        {
        }

        /// <summary>
        /// Keeps how the SubD is displayed when the command runs (the command stack player shows it again).
        /// </summary>
        private void RecordDisplayState()
        {
            VPGASubDObject subD = m_executive == null ? null : m_executive.Container as VPGASubDObject;
            if (subD == null)
            {
                return;
            }
            DisplayState state = new DisplayState();
            state.DisplayType = subD.DisplayMode;
            state.HideEdges = subD.HideEdges;
            state.HideFaces = subD.HideFaces;
            state.HideVertices = subD.HideVertices;
            state.SubdivisionLevel = subD.SubdivisionLevel;
            DisplayStateDuringCommand = state;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            return GetName();
        }
    }
}
