// Stand-in for the vendor framework's sub-object selections: the ids of the selected faces, edges or vertices of
// a SubD cage or reference mesh, resolved against the executive's current cage or mesh when asked.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;
    using TeltaZo.IwGeometry;
    using TeltaZo.Power;

    /// <summary>
    /// A set of selected sub-objects, by unique id. Also used as a named selection set.
    /// </summary>
    [Serializable]
    public abstract class AbstractTopologySelection : Node
    {
        private readonly IwTArray<int> m_ids = new IwTArray<int>();
        private string m_name = "";
        private bool m_isVisible = true;

        /// <summary>
        /// The name of the selection set.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// True when the selection set is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return m_isVisible; }
            set { m_isVisible = value; }
        }

        /// <summary>
        /// Adds the sub-object with the given id (once).
        /// </summary>
        public void Add(int id)
        {
            m_ids.AddUnique(id);
        }

        /// <summary>
        /// Empties the selection.
        /// </summary>
        internal void Clear()
        {
            m_ids.Clear();
        }

        /// <summary>
        /// The number of selected sub-objects.
        /// </summary>
        public int GetSelectionCount()
        {
            return m_ids.GetSize();
        }

        /// <summary>
        /// The ids of the selected sub-objects.
        /// </summary>
        public IwTArray<int> GetSelectedIds()
        {
            return new IwTArray<int>(m_ids);
        }

        /// <summary>
        /// The selected sub-objects that still exist.
        /// </summary>
        public abstract IwTArray<object> GetSelectedObjects();

        /// <summary>
        /// A new selection of the same kind and executive with the same ids (and a new node number).
        /// </summary>
        public AbstractTopologySelection Copy()
        {
            AbstractTopologySelection copy = CreateEmpty();
            foreach (int id in m_ids)
            {
                copy.Add(id);
            }
            copy.Name = m_name;
            copy.IsVisible = m_isVisible;
            return copy;
        }

        protected abstract AbstractTopologySelection CreateEmpty();

        protected bool IsSelected(int id)
        {
            return m_ids.Contains(id);
        }

        protected IwTArray<object> AsObjects<T>(IwTArray<T> items)
        {
            IwTArray<object> objects = new IwTArray<object>();
            foreach (T item in items)
            {
                objects.Add(item);
            }
            return objects;
        }
    }

    /// <summary>
    /// A selection of elements of a SubD cage.
    /// </summary>
    [Serializable]
    public abstract class AbstractPolySelection : AbstractTopologySelection
    {
        private readonly SubDExecutive m_executive;

        protected AbstractPolySelection(SubDExecutive executive)
        {
            m_executive = executive;
        }

        /// <summary>
        /// The executive whose cage the ids refer to.
        /// </summary>
        protected SubDExecutive Executive
        {
            get { return m_executive; }
        }

        /// <summary>
        /// The cage the ids refer to; null when the executive has none.
        /// </summary>
        protected IwPolyBrep Cage
        {
            get { return m_executive != null ? m_executive.ControlMesh : null; }
        }
    }

    /// <summary>
    /// Selected faces of a SubD cage.
    /// </summary>
    [Serializable]
    public class PolyFaceSelection : AbstractPolySelection
    {
        public PolyFaceSelection(SubDExecutive executive, int initialCount)
            : base(executive)
        {
        }

        /// <summary>
        /// Adds a face.
        /// </summary>
        public void Add(IwPolyFace face)
        {
            Add(face.UniqueId);
        }

        /// <summary>
        /// The selected faces of the current cage.
        /// </summary>
        public IwTArray<IwPolyFace> GetSelectedFaces()
        {
            IwTArray<IwPolyFace> faces = new IwTArray<IwPolyFace>();
            if (Cage != null)
            {
                foreach (IwPolyFace face in Cage.GetPolyFaces())
                {
                    if (IsSelected(face.UniqueId))
                    {
                        faces.Add(face);
                    }
                }
            }
            return faces;
        }

        /// <summary>
        /// The edges around the selected faces: those used by exactly one selected face.
        /// </summary>
        public IwTArray<IwPolyEdge> GetEdgesSurroundingSelection()
        {
            Dictionary<IwPolyEdge, int> uses = new Dictionary<IwPolyEdge, int>();
            List<IwPolyEdge> order = new List<IwPolyEdge>();
            foreach (IwPolyFace face in GetSelectedFaces())
            {
                foreach (IwPolyEdge edge in face.GetPolyEdges())
                {
                    int count;
                    if (uses.TryGetValue(edge, out count))
                    {
                        uses[edge] = count + 1;
                    }
                    else
                    {
                        uses[edge] = 1;
                        order.Add(edge);
                    }
                }
            }
            IwTArray<IwPolyEdge> edges = new IwTArray<IwPolyEdge>();
            foreach (IwPolyEdge edge in order)
            {
                if (uses[edge] == 1)
                {
                    edges.Add(edge);
                }
            }
            return edges;
        }

        public override IwTArray<object> GetSelectedObjects()
        {
            return AsObjects(GetSelectedFaces());
        }

        protected override AbstractTopologySelection CreateEmpty()
        {
            return new PolyFaceSelection(Executive, 0);
        }
    }

    /// <summary>
    /// Selected edges of a SubD cage.
    /// </summary>
    [Serializable]
    public class PolyEdgeSelection : AbstractPolySelection
    {
        public PolyEdgeSelection(SubDExecutive executive, int initialCount)
            : base(executive)
        {
        }

        /// <summary>
        /// The selected edges of the current cage. The flag asks for the edges' symmetric partners too; the
        /// stand-in's cages have none.
        /// </summary>
        public IwTArray<IwPolyEdge> GetSelectedEdges(bool includeSymmetric)
        {
            IwTArray<IwPolyEdge> edges = new IwTArray<IwPolyEdge>();
            if (Cage != null)
            {
                foreach (IwPolyEdge edge in Cage.GetPolyEdges())
                {
                    if (IsSelected(edge.UniqueId))
                    {
                        edges.Add(edge);
                    }
                }
            }
            return edges;
        }

        public override IwTArray<object> GetSelectedObjects()
        {
            return AsObjects(GetSelectedEdges(false));
        }

        protected override AbstractTopologySelection CreateEmpty()
        {
            return new PolyEdgeSelection(Executive, 0);
        }
    }

    /// <summary>
    /// Selected vertices of a SubD cage.
    /// </summary>
    [Serializable]
    public class PolyVertexSelection : AbstractPolySelection
    {
        public PolyVertexSelection(SubDExecutive executive, int initialCount)
            : base(executive)
        {
        }

        /// <summary>
        /// The selected vertices of the current cage.
        /// </summary>
        public IwTArray<IwPolyVertex> GetSelectedVertices()
        {
            IwTArray<IwPolyVertex> vertices = new IwTArray<IwPolyVertex>();
            if (Cage != null)
            {
                foreach (IwPolyVertex vertex in Cage.GetPolyVertices())
                {
                    if (IsSelected(vertex.UniqueId))
                    {
                        vertices.Add(vertex);
                    }
                }
            }
            return vertices;
        }

        public override IwTArray<object> GetSelectedObjects()
        {
            return AsObjects(GetSelectedVertices());
        }

        protected override AbstractTopologySelection CreateEmpty()
        {
            return new PolyVertexSelection(Executive, 0);
        }
    }

    /// <summary>
    /// Selected faces of a reference mesh, by face index.
    /// </summary>
    [Serializable]
    public class MeshFaceSelection : AbstractTopologySelection
    {
        private readonly MeshExecutive m_executive;

        public MeshFaceSelection(MeshExecutive executive, int initialCount)
        {
            m_executive = executive;
        }

        /// <summary>
        /// The selected faces of the mesh.
        /// </summary>
        public IwTArray<IwMeshFace> GetSelectedFaces()
        {
            IwTArray<IwMeshFace> faces = new IwTArray<IwMeshFace>();
            VPGAMeshObject owner = m_executive != null ? m_executive.Container as VPGAMeshObject : null;
            if (owner != null && owner.Mesh != null)
            {
                foreach (int id in GetSelectedIds())
                {
                    if (id >= 0 && id < owner.Mesh.FaceCount)
                    {
                        faces.Add(owner.Mesh.GetFace(id));
                    }
                }
            }
            return faces;
        }

        public override IwTArray<object> GetSelectedObjects()
        {
            return AsObjects(GetSelectedFaces());
        }

        protected override AbstractTopologySelection CreateEmpty()
        {
            return new MeshFaceSelection(m_executive, 0);
        }
    }

    /// <summary>
    /// Selected vertices of a reference mesh, by vertex index.
    /// </summary>
    [Serializable]
    public class MeshVertexSelection : AbstractTopologySelection
    {
        private readonly MeshExecutive m_executive;

        public MeshVertexSelection(MeshExecutive executive, int initialCount)
        {
            m_executive = executive;
        }

        public override IwTArray<object> GetSelectedObjects()
        {
            IwTArray<object> ids = new IwTArray<object>();
            foreach (int id in GetSelectedIds())
            {
                ids.Add(id);
            }
            return ids;
        }

        protected override AbstractTopologySelection CreateEmpty()
        {
            return new MeshVertexSelection(m_executive, 0);
        }
    }
}
