// Stand-in for the vendor's polygon mesh (IwPolyBrep and its shells, faces, edges and vertices): real topology, bounding box, transform, cage checks and IDs.
using System;
using System.Collections.Generic;
using TeltaZo.Power;

namespace TeltaZo.IwGeometry
{
    /// <summary>A vertex of a polygon mesh.</summary>
    [Serializable]
    public class IwPolyVertex : IIdentifiable
    {
        internal IwPolyBrep m_brep;
        internal readonly List<IwPolyEdge> m_edges = new List<IwPolyEdge>();
        internal double m_crease;

        internal IwPolyVertex(IwPolyBrep brep, IwVector3d point)
        {
            m_brep = brep;
            m_point = point;
            IsVisible = true;
        }

        private IwVector3d m_point;

        public IwVector3d Point
        {
            get { return m_point; }
            set
            {
                m_point = value;
                if (m_brep != null)
                    m_brep.m_vertexGrid = null;
            }
        }

        public int UniqueId { get; internal set; }

        public bool IsVisible { get; set; }

        /// <summary>The crease sharpness of the vertex (0 when it is smooth).</summary>
        public void IsSubDCrease(ref double sharpness)
        {
            sharpness = m_crease;
        }

        public override string ToString()
        {
            return "IwPolyVertex " + UniqueId + " " + Point;
        }
    }

    /// <summary>A number attribute (id, value) that rides on a mesh element.</summary>
    [Serializable]
    public class IwDoubleAttribute
    {
        public IwDoubleAttribute(int attributeId, double value, IwAttributeBehaviorType behavior)
        {
            AttributeId = attributeId;
            Value = value;
            Behavior = behavior;
        }

        public int AttributeId { get; private set; }

        public double Value { get; private set; }

        public IwAttributeBehaviorType Behavior { get; private set; }
    }

    /// <summary>An edge between two vertices, used by up to two faces (more makes the mesh non-manifold).</summary>
    [Serializable]
    public class IwPolyEdge : IIdentifiable
    {
        internal IwPolyBrep m_brep;
        internal readonly List<IwPolyFace> m_faces = new List<IwPolyFace>();
        internal readonly List<IwDoubleAttribute> m_attributes = new List<IwDoubleAttribute>();
        internal double m_crease;

        internal IwPolyEdge(IwPolyBrep brep, IwPolyVertex start, IwPolyVertex end)
        {
            m_brep = brep;
            StartVertex = start;
            EndVertex = end;
            IsVisible = true;
        }

        public IwPolyVertex StartVertex { get; internal set; }

        public IwPolyVertex EndVertex { get; internal set; }

        public int UniqueId { get; internal set; }

        /// <summary>False marks an edge that RemoveInvisibleEdges merges away.</summary>
        public bool IsVisible { get; set; }

        public IwVector3d GetStartPoint()
        {
            return StartVertex.Point;
        }

        public IwVector3d GetEndPoint()
        {
            return EndVertex.Point;
        }

        /// <summary>The point at parameter t (0 = start, 1 = end).</summary>
        public IwVector3d Evaluate(double t)
        {
            return StartVertex.Point + (EndVertex.Point - StartVertex.Point) * t;
        }

        public double Length()
        {
            return StartVertex.Point.DistanceBetween(EndVertex.Point);
        }

        /// <summary>The crease sharpness of the edge (0 when it is smooth).</summary>
        public void IsSubDCrease(out double sharpness)
        {
            sharpness = m_crease;
        }

        public void AddAttribute(IwDoubleAttribute attribute)
        {
            if (attribute != null)
                m_attributes.Add(attribute);
        }

        internal IwPolyVertex Other(IwPolyVertex v)
        {
            return v == StartVertex ? EndVertex : StartVertex;
        }

        internal bool Joins(IwPolyVertex a, IwPolyVertex b)
        {
            return (StartVertex == a && EndVertex == b) || (StartVertex == b && EndVertex == a);
        }

        public override string ToString()
        {
            return "IwPolyEdge " + UniqueId + " " + GetStartPoint() + " - " + GetEndPoint();
        }
    }

    /// <summary>A polygon face: an ordered loop of vertices and the edges between them.</summary>
    [Serializable]
    public class IwPolyFace : IIdentifiable
    {
        internal IwPolyBrep m_brep;
        internal IwPolyShell m_shell;
        internal readonly List<IwPolyVertex> m_vertices = new List<IwPolyVertex>();
        internal readonly List<IwPolyEdge> m_edges = new List<IwPolyEdge>();
        internal bool m_planar;

        internal IwPolyFace(IwPolyBrep brep, IwPolyShell shell)
        {
            m_brep = brep;
            m_shell = shell;
            IsVisible = true;
        }

        public int UniqueId { get; internal set; }

        public bool IsVisible { get; set; }

        /// <summary>A number the caller keeps on the face (a group or an index).</summary>
        public int UserLong1 { get; set; }

        public int GetNumberOfPolyEdges()
        {
            return m_edges.Count;
        }

        public IwTArray<IwPolyEdge> GetPolyEdges()
        {
            IwTArray<IwPolyEdge> result = new IwTArray<IwPolyEdge>();
            foreach (IwPolyEdge e in m_edges)
                result.Add(e);
            return result;
        }

        /// <summary>Fills the array given with the face's vertices, in loop order.</summary>
        public void GetPolyVertices(IwTArray<IwPolyVertex> vertices)
        {
            vertices.ReSet();
            foreach (IwPolyVertex v in m_vertices)
                vertices.Add(v);
        }

        /// <summary>The unit normal (Newell's method; follows the loop order).</summary>
        public IwVector3d GetNormal()
        {
            IwVector3d n = new IwVector3d();
            int count = m_vertices.Count;
            for (int i = 0; i < count; i++)
            {
                IwVector3d a = m_vertices[i].Point;
                IwVector3d b = m_vertices[(i + 1) % count].Point;
                n.x += (a.y - b.y) * (a.z + b.z);
                n.y += (a.z - b.z) * (a.x + b.x);
                n.z += (a.x - b.x) * (a.y + b.y);
            }
            return n.Normalized();
        }

        /// <summary>The centre (average of the corners).</summary>
        public IwVector3d GetPoint()
        {
            IwVector3d c = new IwVector3d();
            foreach (IwPolyVertex v in m_vertices)
                c = c + v.Point;
            return m_vertices.Count > 0 ? c / m_vertices.Count : c;
        }

        /// <summary>Reverses the loop order (and so the normal).</summary>
        public void ReverseOrientation()
        {
            m_vertices.Reverse();
            m_brep.RebuildFaceEdgeOrder(this);
        }

        public override string ToString()
        {
            return "IwPolyFace " + UniqueId + " (" + m_vertices.Count + " sides)";
        }
    }

    /// <summary>A shell: a set of faces of a mesh.</summary>
    [Serializable]
    public class IwPolyShell
    {
        internal IwPolyBrep m_brep;
        internal readonly List<IwPolyFace> m_faces = new List<IwPolyFace>();

        internal IwPolyShell(IwPolyBrep brep)
        {
            m_brep = brep;
        }
    }

    /// <summary>
    /// A polygon mesh (the SubD control cage and imported meshes): vertices, edges shared by the
    /// faces on either side, faces and shells.
    /// </summary>
    [Serializable]
    public partial class IwPolyBrep : IDisposable
    {
        private double m_tolerance;
        internal readonly List<IwPolyVertex> m_vertices = new List<IwPolyVertex>();
        internal readonly List<IwPolyEdge> m_edges = new List<IwPolyEdge>();
        internal readonly List<IwPolyFace> m_faces = new List<IwPolyFace>();
        internal readonly List<IwPolyShell> m_shells = new List<IwPolyShell>();
        private int m_nextId = 1;
        private bool m_logging;

        // A lookup grid of the vertices for MakeStandalonePolyVertex (cells as large as the
        // tolerance); dropped whenever a vertex moves or goes.
        [NonSerialized]
        internal Dictionary<Tuple<long, long, long>, List<IwPolyVertex>> m_vertexGrid;
        [NonSerialized]
        private double m_vertexGridCell;
        private readonly IwTArray<TeltaZo.SubdivisionLibrary.BrepConstraintAttribute> m_brepConstraints =
            new IwTArray<TeltaZo.SubdivisionLibrary.BrepConstraintAttribute>();

        public IwPolyBrep(double tolerance)
        {
            m_tolerance = tolerance;
        }

        /// <summary>A copy of the mesh given (the flags are not read).</summary>
        public IwPolyBrep(IwPolyBrep other, bool unused1, bool unused2)
            : this(other, null, unused1, unused2)
        {
        }

        /// <summary>A copy of the mesh given, or of the faces given of it.</summary>
        public IwPolyBrep(IwPolyBrep other, IwTArray<IwPolyFace> faces, bool unused1, bool unused2)
        {
            m_tolerance = other.m_tolerance;
            CopyFaces(other, faces, true, null, null);
            m_nextId = other.m_nextId;
            m_brepConstraints.Append(other.m_brepConstraints);
        }

        public double GetTolerance()
        {
            return m_tolerance;
        }

        /// <summary>Sets the tolerance; with sew true, vertices closer than it are joined.</summary>
        public void SetTolerance(double tolerance, bool sew)
        {
            m_tolerance = tolerance;
            if (sew)
            {
                int before, after;
                Sew(tolerance, true, false, false, out before, out after);
            }
        }

        internal int NextId()
        {
            return m_nextId++;
        }

        #region Queries

        public IwTArray<IwPolyFace> GetPolyFaces()
        {
            IwTArray<IwPolyFace> result = new IwTArray<IwPolyFace>();
            GetPolyFaces(result);
            return result;
        }

        public void GetPolyFaces(IwTArray<IwPolyFace> faces)
        {
            faces.ReSet();
            foreach (IwPolyFace f in m_faces)
                faces.Add(f);
        }

        public IwTArray<IwPolyVertex> GetPolyVertices()
        {
            IwTArray<IwPolyVertex> result = new IwTArray<IwPolyVertex>();
            GetPolyVertices(result);
            return result;
        }

        public void GetPolyVertices(IwTArray<IwPolyVertex> vertices)
        {
            vertices.ReSet();
            foreach (IwPolyVertex v in m_vertices)
                vertices.Add(v);
        }

        public IwTArray<IwPolyEdge> GetPolyEdges()
        {
            IwTArray<IwPolyEdge> result = new IwTArray<IwPolyEdge>();
            foreach (IwPolyEdge e in m_edges)
                result.Add(e);
            return result;
        }

        /// <summary>Fills the array given with the edges that only one face uses (the open boundary).</summary>
        public void GetLaminaPolyEdges(IwTArray<IwPolyEdge> edges)
        {
            edges.ReSet();
            foreach (IwPolyEdge e in m_edges)
                if (e.m_faces.Count == 1)
                    edges.Add(e);
        }

        /// <summary>Sets the box given to the box around all vertices (empty for an empty mesh).</summary>
        public void CalculateBoundingBox(ref IwExtent3d box)
        {
            IwExtent3d result = new IwExtent3d(true);
            foreach (IwPolyVertex v in m_vertices)
                result.AddPoint3d(v.Point);
            box = result;
        }

        #endregion

        #region Building

        /// <summary>
        /// The vertex at the point given: an existing vertex within the tolerance, or a new one.
        /// </summary>
        public void MakeStandalonePolyVertex(IwVector3d point, double tolerance, out IwPolyVertex vertex)
        {
            double tol2 = tolerance * tolerance;
            double cell = Math.Max(tolerance, 1e-12);
            if (m_vertexGrid == null || m_vertexGridCell != cell)
            {
                m_vertexGridCell = cell;
                m_vertexGrid = new Dictionary<Tuple<long, long, long>, List<IwPolyVertex>>();
                foreach (IwPolyVertex v in m_vertices)
                    AddToGrid(v);
            }
            Tuple<long, long, long> key = CellOf(point);
            for (long dx = -1; dx <= 1; dx++)
                for (long dy = -1; dy <= 1; dy++)
                    for (long dz = -1; dz <= 1; dz++)
                    {
                        List<IwPolyVertex> list;
                        if (!m_vertexGrid.TryGetValue(Tuple.Create(key.Item1 + dx, key.Item2 + dy, key.Item3 + dz), out list))
                            continue;
                        foreach (IwPolyVertex v in list)
                        {
                            if (v.Point.DistanceBetweenSquared(point) <= tol2)
                            {
                                vertex = v;
                                return;
                            }
                        }
                    }
            vertex = AddVertex(point);
        }

        private Tuple<long, long, long> CellOf(IwVector3d p)
        {
            return Tuple.Create((long)Math.Floor(p.x / m_vertexGridCell), (long)Math.Floor(p.y / m_vertexGridCell), (long)Math.Floor(p.z / m_vertexGridCell));
        }

        private void AddToGrid(IwPolyVertex v)
        {
            Tuple<long, long, long> key = CellOf(v.Point);
            List<IwPolyVertex> list;
            if (!m_vertexGrid.TryGetValue(key, out list))
            {
                list = new List<IwPolyVertex>();
                m_vertexGrid[key] = list;
            }
            list.Add(v);
        }

        internal IwPolyVertex AddVertex(IwVector3d point)
        {
            IwPolyVertex v = new IwPolyVertex(this, point);
            v.UniqueId = NextId();
            m_vertices.Add(v);
            if (m_vertexGrid != null)
                AddToGrid(v);
            return v;
        }

        private IwPolyShell DefaultShell(IwPolyShell shell)
        {
            if (shell != null && shell.m_brep == this)
                return shell;
            if (m_shells.Count == 0)
                m_shells.Add(new IwPolyShell(this));
            return m_shells[0];
        }

        internal IwPolyEdge FindOrMakeEdge(IwPolyVertex a, IwPolyVertex b)
        {
            foreach (IwPolyEdge e in a.m_edges)
                if (e.Joins(a, b))
                    return e;
            IwPolyEdge edge = new IwPolyEdge(this, a, b);
            edge.UniqueId = NextId();
            a.m_edges.Add(edge);
            b.m_edges.Add(edge);
            m_edges.Add(edge);
            return edge;
        }

        /// <summary>A face through the vertices given, in order. Fewer than three distinct vertices make no face.</summary>
        public void CreateNGonFromVertices(IwPolyShell shell, IwTArray<IwPolyVertex> vertices, out IwPolyFace face)
        {
            face = MakeFace(shell, vertices);
        }

        /// <summary>A face through the vertices given, in order; its edges are returned.</summary>
        public void CreateNGonFromVertices(IwPolyShell shell, IwTArray<IwPolyVertex> vertices, out IwTArray<IwPolyEdge> edges)
        {
            IwPolyFace face = MakeFace(shell, vertices);
            edges = face != null ? face.GetPolyEdges() : new IwTArray<IwPolyEdge>();
        }

        internal IwPolyFace MakeFace(IwPolyShell shell, IEnumerable<IwPolyVertex> vertices)
        {
            List<IwPolyVertex> loop = new List<IwPolyVertex>();
            foreach (IwPolyVertex v in vertices)
            {
                if (v == null)
                    continue;
                if (loop.Count > 0 && loop[loop.Count - 1] == v)
                    continue;
                loop.Add(v);
            }
            while (loop.Count > 1 && loop[0] == loop[loop.Count - 1])
                loop.RemoveAt(loop.Count - 1);
            if (loop.Count < 3)
                return null;

            IwPolyShell owner = DefaultShell(shell);
            IwPolyFace face = new IwPolyFace(this, owner);
            face.UniqueId = NextId();
            face.m_vertices.AddRange(loop);
            for (int i = 0; i < loop.Count; i++)
            {
                IwPolyEdge e = FindOrMakeEdge(loop[i], loop[(i + 1) % loop.Count]);
                e.m_faces.Add(face);
                face.m_edges.Add(e);
            }
            owner.m_faces.Add(face);
            m_faces.Add(face);
            return face;
        }

        internal void RebuildFaceEdgeOrder(IwPolyFace face)
        {
            List<IwPolyVertex> loop = face.m_vertices;
            List<IwPolyEdge> ordered = new List<IwPolyEdge>();
            for (int i = 0; i < loop.Count; i++)
            {
                IwPolyVertex a = loop[i], b = loop[(i + 1) % loop.Count];
                IwPolyEdge found = face.m_edges.Find(e => e.Joins(a, b) && !ordered.Contains(e));
                if (found != null)
                    ordered.Add(found);
            }
            face.m_edges.Clear();
            face.m_edges.AddRange(ordered);
        }

        /// <summary>
        /// A face closing the open boundary made by the edges given (they must form one loop). The new
        /// face runs against the faces already on those edges.
        /// </summary>
        public void MakePolyFaceFromLaminaAndWireEdges(IwPolyShell shell, IwTArray<IwPolyEdge> edges, out IwPolyFace face)
        {
            face = null;
            if (edges == null || edges.Size < 3)
                return;
            List<IwPolyEdge> remaining = new List<IwPolyEdge>(edges);
            IwPolyEdge first = remaining[0];
            remaining.RemoveAt(0);

            // Walk against the direction in which the existing face uses the first edge.
            IwPolyVertex start = first.StartVertex, next = first.EndVertex;
            if (first.m_faces.Count > 0)
            {
                List<IwPolyVertex> fl = first.m_faces[0].m_vertices;
                int i = fl.IndexOf(first.StartVertex);
                if (i >= 0 && fl[(i + 1) % fl.Count] == first.EndVertex)
                {
                    start = first.EndVertex;
                    next = first.StartVertex;
                }
            }
            List<IwPolyVertex> loop = new List<IwPolyVertex> { start, next };
            IwPolyVertex current = next;
            while (remaining.Count > 0)
            {
                IwPolyEdge step = remaining.Find(e => e.StartVertex == current || e.EndVertex == current);
                if (step == null)
                    break;
                remaining.Remove(step);
                current = step.Other(current);
                if (current == start)
                    break;
                loop.Add(current);
            }
            face = MakeFace(shell, loop);
        }

        /// <summary>Does nothing more: open boundaries already carry their edges in this mesh.</summary>
        public void CreateWireEdgesOnLaminas()
        {
        }

        /// <summary>
        /// Copies faces (all, or those given) from another mesh into this one, with new vertices and
        /// edges; copied vertices closer than the tolerance to vertices here are joined.
        /// </summary>
        public void CopyFacesFrom(IwPolyBrep source, IwTArray<IwPolyFace> faces, bool unused1 = true, bool unused2 = true,
            IwTArray<IwPolyFace> copiedFaces = null, IwTArray<IwPolyVertex> copiedVertices = null, bool unused3 = false, bool unused4 = false)
        {
            CopyFaces(source, faces, false, copiedFaces, copiedVertices);
        }

        /// <summary>Copies faces; with keepIds the copies keep the unique IDs of the originals.</summary>
        private void CopyFaces(IwPolyBrep source, IwTArray<IwPolyFace> faces, bool keepIds,
            IwTArray<IwPolyFace> copiedFaces, IwTArray<IwPolyVertex> copiedVertices)
        {
            IEnumerable<IwPolyFace> toCopy = faces != null ? (IEnumerable<IwPolyFace>)faces : new List<IwPolyFace>(source.m_faces);
            Dictionary<IwPolyVertex, IwPolyVertex> map = new Dictionary<IwPolyVertex, IwPolyVertex>();
            Dictionary<IwPolyShell, IwPolyShell> shells = new Dictionary<IwPolyShell, IwPolyShell>();
            foreach (IwPolyFace f in toCopy)
            {
                List<IwPolyVertex> loop = new List<IwPolyVertex>();
                foreach (IwPolyVertex v in f.m_vertices)
                {
                    IwPolyVertex nv;
                    if (!map.TryGetValue(v, out nv))
                    {
                        if (keepIds)
                            nv = AddVertex(v.Point);
                        else
                            MakeStandalonePolyVertex(v.Point, m_tolerance, out nv);
                        nv.IsVisible = v.IsVisible;
                        nv.m_crease = v.m_crease;
                        if (keepIds)
                            nv.UniqueId = v.UniqueId;
                        map[v] = nv;
                        if (copiedVertices != null)
                            copiedVertices.Add(nv);
                    }
                    loop.Add(nv);
                }
                IwPolyShell shell;
                if (f.m_shell == null || !shells.TryGetValue(f.m_shell, out shell))
                {
                    shell = new IwPolyShell(this);
                    m_shells.Add(shell);
                    if (f.m_shell != null)
                        shells[f.m_shell] = shell;
                }
                IwPolyFace nf = MakeFace(shell, loop);
                if (nf == null)
                    continue;
                nf.IsVisible = f.IsVisible;
                nf.UserLong1 = f.UserLong1;
                if (keepIds)
                    nf.UniqueId = f.UniqueId;
                nf.m_planar = f.m_planar;
                for (int i = 0; i < f.m_edges.Count && i < nf.m_edges.Count; i++)
                {
                    nf.m_edges[i].m_crease = f.m_edges[i].m_crease;
                    nf.m_edges[i].IsVisible = f.m_edges[i].IsVisible;
                    nf.m_edges[i].m_attributes.AddRange(f.m_edges[i].m_attributes);
                    if (keepIds)
                        nf.m_edges[i].UniqueId = f.m_edges[i].UniqueId;
                }
                if (copiedFaces != null)
                    copiedFaces.Add(nf);
            }
            RemoveEmptyShells();
        }

        /// <summary>Moves the faces given from this mesh into the target mesh.</summary>
        public void MoveFaces(IwTArray<IwPolyFace> faces, IwPolyBrep target)
        {
            IwTArray<IwPolyFace> copy = new IwTArray<IwPolyFace>(faces);
            target.CopyFacesFrom(this, copy);
            foreach (IwPolyFace f in copy)
                RemoveFace(f);
            RemoveUnusedEdgesAndVertices();
        }

        internal void RemoveFace(IwPolyFace face)
        {
            if (!m_faces.Remove(face))
                return;
            foreach (IwPolyEdge e in face.m_edges)
                e.m_faces.Remove(face);
            if (face.m_shell != null)
                face.m_shell.m_faces.Remove(face);
        }

        internal void RemoveUnusedEdgesAndVertices()
        {
            foreach (IwPolyEdge e in m_edges.ToArray())
            {
                if (e.m_faces.Count == 0)
                {
                    m_edges.Remove(e);
                    e.StartVertex.m_edges.Remove(e);
                    e.EndVertex.m_edges.Remove(e);
                }
            }
            m_vertices.RemoveAll(v => v.m_edges.Count == 0);
            m_vertexGrid = null;
            RemoveEmptyShells();
        }

        private void RemoveEmptyShells()
        {
            m_shells.RemoveAll(s => s.m_faces.Count == 0);
        }

        /// <summary>
        /// Joins vertices closer than the tolerance and then edges with the same two vertices.
        /// Returns the vertex count before and after.
        /// </summary>
        public void Sew(double tolerance, bool unused1, bool unused2, bool unused3, out int verticesBefore, out int verticesAfter,
            bool unused4 = false, bool unused5 = false, object unused6 = null, bool unused7 = false)
        {
            verticesBefore = m_vertices.Count;
            double tol2 = tolerance * tolerance;
            double cell = Math.Max(tolerance, 1e-12);
            // Vertices are looked up in a grid of cells as large as the tolerance (and their neighbours).
            Dictionary<Tuple<long, long, long>, List<IwPolyVertex>> grid = new Dictionary<Tuple<long, long, long>, List<IwPolyVertex>>();
            Dictionary<IwPolyVertex, IwPolyVertex> replace = new Dictionary<IwPolyVertex, IwPolyVertex>();
            foreach (IwPolyVertex v in m_vertices)
            {
                long cx = (long)Math.Floor(v.Point.x / cell), cy = (long)Math.Floor(v.Point.y / cell), cz = (long)Math.Floor(v.Point.z / cell);
                IwPolyVertex same = null;
                for (long dx = -1; dx <= 1 && same == null; dx++)
                    for (long dy = -1; dy <= 1 && same == null; dy++)
                        for (long dz = -1; dz <= 1 && same == null; dz++)
                        {
                            List<IwPolyVertex> list;
                            if (grid.TryGetValue(Tuple.Create(cx + dx, cy + dy, cz + dz), out list))
                                same = list.Find(k => k.Point.DistanceBetweenSquared(v.Point) <= tol2);
                        }
                if (same != null)
                {
                    replace[v] = same;
                    continue;
                }
                Tuple<long, long, long> key = Tuple.Create(cx, cy, cz);
                List<IwPolyVertex> cellList;
                if (!grid.TryGetValue(key, out cellList))
                {
                    cellList = new List<IwPolyVertex>();
                    grid[key] = cellList;
                }
                cellList.Add(v);
            }
            if (replace.Count > 0)
            {
                foreach (IwPolyFace f in m_faces)
                    for (int i = 0; i < f.m_vertices.Count; i++)
                    {
                        IwPolyVertex r;
                        if (replace.TryGetValue(f.m_vertices[i], out r))
                            f.m_vertices[i] = r;
                    }
                RebuildTopology();
            }
            verticesAfter = m_vertices.Count;
        }

        /// <summary>Rebuilds the edges and shells from the faces' vertex loops.</summary>
        internal void RebuildTopology()
        {
            List<IwPolyFace> faces = new List<IwPolyFace>(m_faces);
            Dictionary<IwPolyFace, List<IwPolyEdge>> oldEdges = new Dictionary<IwPolyFace, List<IwPolyEdge>>();
            foreach (IwPolyFace f in faces)
                oldEdges[f] = new List<IwPolyEdge>(f.m_edges);
            HashSet<IwPolyVertex> used = new HashSet<IwPolyVertex>();
            foreach (IwPolyFace f in faces)
                foreach (IwPolyVertex v in f.m_vertices)
                    used.Add(v);
            foreach (IwPolyVertex v in m_vertices)
                v.m_edges.Clear();
            List<IwPolyEdge> wires = m_edges.FindAll(e => e.m_faces.Count == 0 && used.Contains(e.StartVertex) && used.Contains(e.EndVertex));
            m_edges.Clear();
            m_vertices.RemoveAll(v => !used.Contains(v));
            m_vertexGrid = null;
            foreach (IwPolyFace f in faces)
            {
                // Drop repeated corners that joining vertices made.
                List<IwPolyVertex> loop = new List<IwPolyVertex>();
                foreach (IwPolyVertex v in f.m_vertices)
                    if (loop.Count == 0 || loop[loop.Count - 1] != v)
                        loop.Add(v);
                while (loop.Count > 1 && loop[0] == loop[loop.Count - 1])
                    loop.RemoveAt(loop.Count - 1);
                f.m_vertices.Clear();
                f.m_vertices.AddRange(loop);
                f.m_edges.Clear();
                if (loop.Count < 3)
                {
                    m_faces.Remove(f);
                    if (f.m_shell != null)
                        f.m_shell.m_faces.Remove(f);
                    continue;
                }
                for (int i = 0; i < loop.Count; i++)
                {
                    IwPolyVertex a = loop[i], b = loop[(i + 1) % loop.Count];
                    IwPolyEdge e = FindOrMakeEdge(a, b);
                    IwPolyEdge old = oldEdges[f].Find(o => o.Joins(a, b));
                    if (old != null && old != e)
                    {
                        e.m_crease = Math.Max(e.m_crease, old.m_crease);
                        e.IsVisible = e.IsVisible && old.IsVisible;
                    }
                    e.m_faces.Add(f);
                    f.m_edges.Add(e);
                }
            }
            foreach (IwPolyEdge w in wires)
            {
                w.m_faces.Clear();
                w.StartVertex.m_edges.Add(w);
                w.EndVertex.m_edges.Add(w);
                m_edges.Add(w);
            }
            RemoveEmptyShells();
        }

        #endregion

        #region Changes

        /// <summary>Scales every vertex by the factors given, then places it with the placement given.</summary>
        public void Transform(IwAxis2Placement placement, IwVector3d scale)
        {
            foreach (IwPolyVertex v in m_vertices)
            {
                IwVector3d p = v.Point;
                IwVector3d scaled = new IwVector3d(p.x * scale.x, p.y * scale.y, p.z * scale.z);
                IwVector3d placed;
                placement.TransformPoint(scaled, out placed);
                v.Point = placed;
            }
            // A mirroring scale turns the faces inside out; keep them facing out.
            if (scale.x * scale.y * scale.z < 0)
                foreach (IwPolyFace f in m_faces)
                    f.ReverseOrientation();
        }

        /// <summary>Gives every vertex, edge and face a new unique ID (1, 2, 3, ... in each kind).</summary>
        public void IDMappersGenerateUniqueIDs()
        {
            int id = 1;
            foreach (IwPolyVertex v in m_vertices)
                v.UniqueId = id++;
            id = 1;
            foreach (IwPolyEdge e in m_edges)
                e.UniqueId = id++;
            id = 1;
            foreach (IwPolyFace f in m_faces)
                f.UniqueId = id++;
            m_nextId = Math.Max(m_nextId, Math.Max(m_vertices.Count, Math.Max(m_edges.Count, m_faces.Count)) + 1);
        }

        /// <summary>Merges the faces on either side of each invisible edge into one face.</summary>
        public void RemoveInvisibleEdges()
        {
            bool merged = false;
            foreach (IwPolyEdge e in m_edges.ToArray())
            {
                if (e.IsVisible || e.m_faces.Count != 2 || e.m_faces[0] == e.m_faces[1])
                    continue;
                merged |= MergeFacesAcross(e);
            }
            if (merged)
                RemoveUnusedEdgesAndVertices();
        }

        /// <summary>Replaces the two faces on the edge by one; the edge is left without faces.</summary>
        private bool MergeFacesAcross(IwPolyEdge edge)
        {
            IwPolyFace f1 = edge.m_faces[0], f2 = edge.m_faces[1];
            List<IwPolyVertex> a = f1.m_vertices, b = f2.m_vertices;
            int ia = IndexOfDirected(a, edge.StartVertex, edge.EndVertex);
            if (ia < 0)
                ia = IndexOfDirected(a, edge.EndVertex, edge.StartVertex);
            if (ia < 0)
                return false;
            IwPolyVertex u = a[ia], w = a[(ia + 1) % a.Count];
            int ib = IndexOfDirected(b, w, u);
            if (ib < 0)
                return false;
            // f1 from w round to u, then f2 from u (its next after w) round to w, without repeating u and w.
            List<IwPolyVertex> loop = new List<IwPolyVertex>();
            for (int k = 0; k < a.Count; k++)
                loop.Add(a[(ia + 1 + k) % a.Count]);
            for (int k = 2; k < b.Count; k++)
                loop.Add(b[(ib + k) % b.Count]);
            IwPolyShell shell = f1.m_shell;
            int userLong = f1.UserLong1;
            bool visible = f1.IsVisible && f2.IsVisible;
            RemoveFace(f1);
            RemoveFace(f2);
            IwPolyFace nf = MakeFace(shell != null && shell.m_brep == this ? shell : null, loop);
            if (nf != null)
            {
                nf.UserLong1 = userLong;
                nf.IsVisible = visible;
            }
            return true;
        }

        private static int IndexOfDirected(List<IwPolyVertex> loop, IwPolyVertex from, IwPolyVertex to)
        {
            for (int i = 0; i < loop.Count; i++)
                if (loop[i] == from && loop[(i + 1) % loop.Count] == to)
                    return i;
            return -1;
        }

        /// <summary>
        /// Mirrors the mesh in the XY plane of the placement given and adds the mirror image; vertices
        /// on the plane are shared by both halves.
        /// </summary>
        public void ExplodeSymmetry(IwAxis2Placement plane)
        {
            IwVector3d origin = plane.Origin;
            IwVector3d normal = plane.ZAxis;
            List<IwPolyFace> faces = new List<IwPolyFace>(m_faces);
            Dictionary<IwPolyVertex, IwPolyVertex> mirror = new Dictionary<IwPolyVertex, IwPolyVertex>();
            double tol = Math.Max(m_tolerance, IwMath.EffectiveZero);
            foreach (IwPolyVertex v in new List<IwPolyVertex>(m_vertices))
            {
                double d = (v.Point - origin).Dot(normal);
                if (Math.Abs(d) <= tol)
                    mirror[v] = v;
                else
                    mirror[v] = AddVertex(v.Point - normal * (2 * d));
            }
            foreach (IwPolyFace f in faces)
            {
                List<IwPolyVertex> loop = new List<IwPolyVertex>();
                for (int i = f.m_vertices.Count - 1; i >= 0; i--)
                    loop.Add(mirror[f.m_vertices[i]]);
                IwPolyFace nf = MakeFace(f.m_shell, loop);
                if (nf != null)
                    nf.UserLong1 = f.UserLong1;
            }
        }

        #endregion

        /// <summary>
        /// Extrudes the faces given together by the distance given: each of their vertices moves
        /// along the average normal of its faces among them, and a quad wall joins every boundary
        /// edge of the set to its moved copy. The old boundary stays in place, open.
        /// </summary>
        internal void ExtrudeFaces(IEnumerable<IwPolyFace> faces, double distance)
        {
            HashSet<IwPolyFace> group = new HashSet<IwPolyFace>();
            foreach (IwPolyFace f in faces)
                if (f != null && f.m_brep == this && m_faces.Contains(f))
                    group.Add(f);
            if (group.Count == 0 || distance == 0.0)
                return;

            Dictionary<IwPolyVertex, IwVector3d> normals = new Dictionary<IwPolyVertex, IwVector3d>();
            foreach (IwPolyFace f in group)
            {
                IwVector3d n = f.GetNormal();
                foreach (IwPolyVertex v in f.m_vertices)
                {
                    IwVector3d sum;
                    normals.TryGetValue(v, out sum);
                    normals[v] = sum + n;
                }
            }
            Dictionary<IwPolyVertex, IwPolyVertex> moved = new Dictionary<IwPolyVertex, IwPolyVertex>();
            foreach (KeyValuePair<IwPolyVertex, IwVector3d> kv in normals)
                moved[kv.Key] = AddVertex(kv.Key.Point + kv.Value.Normalized() * distance);

            List<IwPolyVertex[]> walls = new List<IwPolyVertex[]>();
            foreach (IwPolyFace f in group)
            {
                List<IwPolyVertex> loop = f.m_vertices;
                for (int i = 0; i < loop.Count; i++)
                {
                    IwPolyVertex a = loop[i], b = loop[(i + 1) % loop.Count];
                    IwPolyEdge e = f.m_edges.Find(x => x.Joins(a, b));
                    int inGroup = 0;
                    if (e != null)
                        foreach (IwPolyFace g in e.m_faces)
                            if (group.Contains(g))
                                inGroup++;
                    if (inGroup == 1)
                        walls.Add(new[] { a, b, moved[b], moved[a] });
                }
            }
            foreach (IwPolyFace f in group)
                for (int i = 0; i < f.m_vertices.Count; i++)
                    f.m_vertices[i] = moved[f.m_vertices[i]];
            IwPolyShell shell = null;
            foreach (IwPolyFace f in group)
            {
                shell = f.m_shell;
                break;
            }
            foreach (IwPolyVertex[] w in walls)
                MakeFace(shell, w);
            RebuildTopology();
        }

        #region Checks

        /// <summary>
        /// Checks that the mesh can be a SubD cage. 0: valid; 1: an edge used by more than two faces;
        /// 2: an edge of zero length; 3: a face used twice along an edge in the same direction
        /// (inconsistent orientation).
        /// </summary>
        public int ValidateSubDCage()
        {
            foreach (IwPolyEdge e in m_edges)
                if (e.m_faces.Count > 2)
                    return 1;
            foreach (IwPolyEdge e in m_edges)
                if (e.Length() <= IwMath.EffectiveZero)
                    return 2;
            foreach (IwPolyEdge e in m_edges)
            {
                if (e.m_faces.Count != 2)
                    continue;
                bool d0 = IndexOfDirected(e.m_faces[0].m_vertices, e.StartVertex, e.EndVertex) >= 0;
                bool d1 = IndexOfDirected(e.m_faces[1].m_vertices, e.StartVertex, e.EndVertex) >= 0;
                if (d0 == d1)
                    return 3;
            }
            return 0;
        }

        #endregion

        #region Attributes

        /// <summary>The constraints of cage elements to a constraint B-rep that ride on this mesh.</summary>
        public IwTArray<TeltaZo.SubdivisionLibrary.BrepConstraintAttribute> BrepConstraints
        {
            get { return m_brepConstraints; }
        }

        public void RemoveAttribute(TeltaZo.SubdivisionLibrary.BrepConstraintAttribute attribute)
        {
            m_brepConstraints.RemoveElement(attribute);
        }

        #endregion

        #region Primitives

        /// <summary>
        /// A box of the sizes given along the placement's X, Y and Z axes, with a corner at the
        /// placement's origin: 8 vertices, 12 edges, 6 quad faces facing out.
        /// </summary>
        public static void CreateBox(double tolerance, double width, double length, double height, IwAxis2Placement placement, out IwPolyBrep box)
        {
            box = new IwPolyBrep(tolerance);
            IwPolyVertex[] v = new IwPolyVertex[8];
            for (int i = 0; i < 8; i++)
            {
                IwVector3d local = new IwVector3d((i & 1) != 0 ? width : 0, (i & 2) != 0 ? length : 0, (i & 4) != 0 ? height : 0);
                IwVector3d world;
                placement.TransformPoint(local, out world);
                v[i] = box.AddVertex(world);
            }
            int[][] faces =
            {
                new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 },
                new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 }
            };
            foreach (int[] f in faces)
                box.MakeFace(null, new[] { v[f[0]], v[f[1]], v[f[2]], v[f[3]] });
        }

        #endregion

        #region Loggers

        /// <summary>Starts recording modelling changes (the state is only kept).</summary>
        public void CreateLoggers()
        {
            m_logging = true;
        }

        public void DeleteLoggers()
        {
            m_logging = false;
        }

        #endregion

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return "IwPolyBrep (" + m_vertices.Count + " vertices, " + m_edges.Count + " edges, " + m_faces.Count + " faces)";
        }
    }
}
