// Stand-in for the vendor framework's executives: per object, the current selection, the selection sets, the
// command stack, and for SubD objects the cage, constraints and conversion settings, kept as given.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.IwGeometry;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// The executive of an editable object: its selection, selection sets, commands and constraint brep.
    /// </summary>
    [Serializable]
    public abstract class AbstractExecutive
    {
        private AbstractTopologySelection m_currentSelection;
        private IwTArray<AbstractTopologySelection> m_selectionSets = new IwTArray<AbstractTopologySelection>();
        private IwBrep m_constraintBrep;

        [NonSerialized]
        private object m_container;

        [NonSerialized]
        private CommandStack m_commandStack;

        [NonSerialized]
        private Action m_selectionChanged;

        /// <summary>
        /// Set when the host's command icons must be refreshed (a command ran, the selection changed).
        /// </summary>
        public static bool IconsNeedUpdate { get; set; }

        protected AbstractExecutive(object container)
        {
            m_container = container;
        }

        /// <summary>
        /// What holds the executive (its object). Cleared before the object is serialized.
        /// </summary>
        public object Container
        {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>
        /// The commands run on this executive, for undo and redo.
        /// </summary>
        public CommandStack CommandStack
        {
            get
            {
                if (m_commandStack == null)
                {
                    m_commandStack = new CommandStack();
                }
                return m_commandStack;
            }
        }

        /// <summary>
        /// The current selection; null when nothing was selected yet.
        /// </summary>
        public AbstractTopologySelection CurrentSelection
        {
            get { return m_currentSelection; }
            set
            {
                m_currentSelection = value;
                IconsNeedUpdate = true;
                if (m_selectionChanged != null)
                {
                    m_selectionChanged();
                }
            }
        }

        /// <summary>
        /// Raised when the current selection is replaced.
        /// </summary>
        public event Action SelectionChanged
        {
            add { m_selectionChanged += value; }
            remove { m_selectionChanged -= value; }
        }

        /// <summary>
        /// The saved selection sets.
        /// </summary>
        public IwTArray<AbstractTopologySelection> SelectionSets
        {
            get { return m_selectionSets; }
        }

        /// <summary>
        /// Empties the current selection.
        /// </summary>
        public void ClearSelection()
        {
            if (m_currentSelection != null)
            {
                m_currentSelection.Clear();
            }
            IconsNeedUpdate = true;
        }

        /// <summary>
        /// The brep the object's cage is constrained to; null when none.
        /// </summary>
        public IwBrep ConstraintBrep
        {
            get { return m_constraintBrep; }
        }

        /// <summary>
        /// Sets the brep the object's cage is constrained to.
        /// </summary>
        public void SetConstraintBrep(IwBrep brep)
        {
            m_constraintBrep = brep;
        }

        /// <summary>
        /// The constraints that tie cage elements to the constraint brep.
        /// </summary>
        public virtual IwTArray<BrepConstraintAttribute> GetAllBrepConstraints()
        {
            return new IwTArray<BrepConstraintAttribute>();
        }
    }

    /// <summary>
    /// The executive of a SubD object: the cage and everything the SubD commands and the conversion read.
    /// </summary>
    [Serializable]
    public class SubDExecutive : AbstractExecutive
    {
        private IwPolyBrep m_controlMesh;
        private IwAxis2Placement m_symmetryPlane;
        private bool m_usingSymmetry;
        private AbstractGeomObject m_referenceGeometry;
        private bool m_isConstrainedToReferenceGeometry;
        private SnappingTypes m_referenceGeometrySnapType;
        private TeltaZo.SubdivisionLibrary.IwSSExec.SubDQuality m_subDConversionQuality;
        private TeltaZo.SubdivisionLibrary.IwSSExec.SubDConversionType m_subDConversionType;
        private IwSubdivisionTweaker m_brepConstraintTweaker;
        private IwSubdivisionTweaker m_levelOfDetailTweaker;
        private IwPolyBrep m_initialState;

        public SubDExecutive(VPGASubDObject owner, IwPolyBrep controlMesh)
            : base(owner)
        {
            m_controlMesh = controlMesh;
        }

        /// <summary>
        /// The SubD cage. Commands put their result here; undo puts the old one back.
        /// </summary>
        public IwPolyBrep ControlMesh
        {
            get { return m_controlMesh; }
            set { m_controlMesh = value; }
        }

        /// <summary>
        /// The cage being edited (the control mesh).
        /// </summary>
        public IwPolyBrep ActiveControlMesh
        {
            get { return m_controlMesh; }
        }

        /// <summary>
        /// The kind of subdivision surface the cage makes.
        /// </summary>
        public IwSubdivisionSurfaceType SubdivisionSurfaceType { get; set; }

        /// <summary>
        /// The symmetry plane; null when the cage has none.
        /// </summary>
        public IwAxis2Placement SymmetryPlane
        {
            get { return m_symmetryPlane; }
            set { m_symmetryPlane = value; }
        }

        /// <summary>
        /// True when the cage is edited symmetrically.
        /// </summary>
        public bool UsingSymmetry
        {
            get { return m_usingSymmetry; }
            set { m_usingSymmetry = value; }
        }

        /// <summary>
        /// The reference mesh the cage snaps to; null when none.
        /// </summary>
        public AbstractGeomObject ReferenceGeometry
        {
            get { return m_referenceGeometry; }
            set { m_referenceGeometry = value; }
        }

        /// <summary>
        /// True when cage edits snap to the reference mesh.
        /// </summary>
        public bool IsConstrainedToReferenceGeometry
        {
            get { return m_isConstrainedToReferenceGeometry; }
            set { m_isConstrainedToReferenceGeometry = value; }
        }

        /// <summary>
        /// How cage vertices snap to the reference mesh.
        /// </summary>
        public SnappingTypes ReferenceGeometrySnapType
        {
            get { return m_referenceGeometrySnapType; }
            set { m_referenceGeometrySnapType = value; }
        }

        /// <summary>
        /// The quality of the conversion to surfaces.
        /// </summary>
        public TeltaZo.SubdivisionLibrary.IwSSExec.SubDQuality SubDConversionQuality
        {
            get { return m_subDConversionQuality; }
            set { m_subDConversionQuality = value; }
        }

        /// <summary>
        /// The kind of conversion to surfaces.
        /// </summary>
        public TeltaZo.SubdivisionLibrary.IwSSExec.SubDConversionType SubDConversionType
        {
            get { return m_subDConversionType; }
            set { m_subDConversionType = value; }
        }

        /// <summary>
        /// The tweaker that pulls the subdivided surface to the constraint brep; null when none.
        /// </summary>
        public IwSubdivisionTweaker BrepConstraintTweaker
        {
            get { return m_brepConstraintTweaker; }
            set { m_brepConstraintTweaker = value; }
        }

        /// <summary>
        /// The tweaker of the level-of-detail settings; null when none.
        /// </summary>
        public IwSubdivisionTweaker LevelOfDetailTweaker
        {
            get { return m_levelOfDetailTweaker; }
        }

        /// <summary>
        /// The constraints kept on the cage.
        /// </summary>
        public override IwTArray<BrepConstraintAttribute> GetAllBrepConstraints()
        {
            return m_controlMesh != null ? m_controlMesh.BrepConstraints : new IwTArray<BrepConstraintAttribute>();
        }

        /// <summary>
        /// The tweakers combined: the level-of-detail tweaker when there is one, else the constraint tweaker.
        /// </summary>
        public IwSubdivisionTweaker GetCombinedTweakers()
        {
            return m_levelOfDetailTweaker ?? m_brepConstraintTweaker;
        }

        /// <summary>
        /// Keeps a copy of the cage to rebuild from. limitSurface tells whether the cage is shown as its limit
        /// surface; the stand-in keeps cages only.
        /// </summary>
        public void SaveInitialStateForRebuild(out bool limitSurface)
        {
            limitSurface = false;
            m_initialState = m_controlMesh != null ? new IwPolyBrep(m_controlMesh, true, true) : null;
        }

        /// <summary>
        /// Undoes the current command of the command stack.
        /// </summary>
        public void Undo(CommandStack.StackChangeType changeType)
        {
            CommandStack.Undo();
            IconsNeedUpdate = true;
        }

        /// <summary>
        /// Redoes the next command of the command stack.
        /// </summary>
        public void Redo(CommandStack.StackChangeType changeType)
        {
            CommandStack.Redo();
            IconsNeedUpdate = true;
        }
    }

    /// <summary>
    /// The executive of a reference mesh object.
    /// </summary>
    [Serializable]
    public class MeshExecutive : AbstractExecutive
    {
        public MeshExecutive(VPGAMeshObject owner)
            : base(owner)
        {
        }
    }
}
