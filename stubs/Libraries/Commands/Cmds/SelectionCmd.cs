// Stand-in for the vendor's selection and constraint commands: they change what the executive holds and put it
// back on undo.
namespace TeltaZo.SubdivisionLibrary
{
    using System;
    using TeltaZo.IwGeometry;
    using TeltaZo.Platform;

    /// <summary>
    /// Makes the given selection the executive's current selection.
    /// </summary>
    [Serializable]
    public class SelectionCmd : AbstractCommand
    {
        private readonly AbstractTopologySelection m_selection;
        private AbstractTopologySelection m_before;

        public SelectionCmd(AbstractExecutive executive, AbstractTopologySelection selection)
            : base(executive, "SelectionCmd")
        {
            m_selection = selection;
        }

        protected internal override void Execute()
        {
            if (Executive != null)
            {
                m_before = Executive.CurrentSelection;
                Executive.CurrentSelection = m_selection;
            }
        }

        protected internal override void Unexecute()
        {
            if (Executive != null)
            {
                Executive.CurrentSelection = m_before;
            }
        }
    }

    /// <summary>
    /// Replaces the SubD's constraint brep with <see cref="NewConstraintBrep"/>.
    /// </summary>
    [Serializable]
    public class ConstraintBrepEditCmd : AbstractCommand
    {
        private IwBrep m_before;

        public ConstraintBrepEditCmd(SubDExecutive subDExec)
            : base(subDExec, "ConstraintBrepEditCmd")
        {
        }

        /// <summary>
        /// The constraint brep the command puts in.
        /// </summary>
        public IwBrep NewConstraintBrep { get; set; }

        protected internal override void Execute()
        {
            if (Executive != null)
            {
                m_before = Executive.ConstraintBrep;
                Executive.SetConstraintBrep(NewConstraintBrep);
            }
        }

        protected internal override void Unexecute()
        {
            if (Executive != null)
            {
                Executive.SetConstraintBrep(m_before);
            }
        }
    }
}
