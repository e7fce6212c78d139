// Stand-in for the vendor's B-rep (IwBrep with shells, faces, loops, edges and vertices on surfaces and curves): keeps the topology and geometry given it.
using System;
using System.Collections.Generic;

namespace TeltaZo.IwGeometry
{
    /// <summary>A B-rep vertex.</summary>
    [Serializable]
    public class IwVertex
    {
        internal IwVertex(IwVector3d point, double tolerance)
        {
            Point = point;
            Tolerance = tolerance;
        }

        public IwVector3d Point { get; internal set; }

        internal double Tolerance { get; set; }

        public double GetTolerance()
        {
            return Tolerance;
        }
    }

    /// <summary>A B-rep edge: a curve between two vertices.</summary>
    [Serializable]
    public class IwEdge
    {
        private readonly IwCurve m_curve;
        internal readonly List<IwFace> m_faces = new List<IwFace>();

        internal IwEdge(IwVertex start, IwVertex end, IwCurve curve, double tolerance)
        {
            StartVertex = start;
            EndVertex = end;
            m_curve = curve;
            Tolerance = tolerance;
        }

        public IwVertex StartVertex { get; private set; }

        public IwVertex EndVertex { get; private set; }

        internal double Tolerance { get; set; }

        public IwCurve GetCurve()
        {
            return m_curve;
        }

        public double GetTolerance()
        {
            return Tolerance;
        }

        /// <summary>The point at the fraction t of the edge's curve.</summary>
        public void EvaluatePoint(double t, out IwVector3d point)
        {
            point = m_curve.Evaluate(m_curve.NaturalInterval.Evaluate(t));
        }
    }

    /// <summary>One side's use of a loop; its orientation tells outer from inner loops.</summary>
    [Serializable]
    public class IwLoopuse
    {
        private readonly IwOrientationType m_orientation;

        internal IwLoopuse(IwOrientationType orientation)
        {
            m_orientation = orientation;
        }

        public IwOrientationType GetOrientation()
        {
            return m_orientation;
        }
    }

    /// <summary>A loop of edges bounding a face.</summary>
    [Serializable]
    public class IwLoop
    {
        internal readonly List<IwEdge> m_edges = new List<IwEdge>();
        internal readonly List<IwCurve> m_uvCurves = new List<IwCurve>();
        private readonly bool m_outer;

        internal IwLoop(bool outer)
        {
            m_outer = outer;
        }

        public bool IsOuter
        {
            get { return m_outer; }
        }

        public void GetEdges(IwTArray<IwEdge> edges)
        {
            edges.ReSet();
            foreach (IwEdge e in m_edges)
                edges.Add(e);
        }

        /// <summary>The two uses of the loop (the second is null: faces are one-sided here).</summary>
        public void GetLoopuses(out IwLoopuse first, out IwLoopuse second)
        {
            first = new IwLoopuse(m_outer ? IwOrientationType.kSameOrientation : IwOrientationType.iwOrientationTypeNegative);
            second = null;
        }
    }

    /// <summary>A face: a surface bounded by loops.</summary>
    [Serializable]
    public class IwFace
    {
        internal IwBrep m_brep;
        internal IwShell m_shell;
        internal IwSurface m_surface;
        internal readonly List<IwLoop> m_loops = new List<IwLoop>();
        internal bool m_disposed;

        internal IwFace(IwBrep brep, IwShell shell, IwSurface surface)
        {
            m_brep = brep;
            m_shell = shell;
            m_surface = surface;
        }

        public int UniqueId { get; internal set; }

        public IwSurface GetSurface()
        {
            return m_surface;
        }

        public bool IsDisposed()
        {
            return m_disposed;
        }

        public void GetLoops(IwTArray<IwLoop> loops)
        {
            loops.ReSet();
            foreach (IwLoop l in m_loops)
                loops.Add(l);
        }

        public void GetEdges(IwTArray<IwEdge> edges)
        {
            edges.ReSet();
            foreach (IwLoop l in m_loops)
                foreach (IwEdge e in l.m_edges)
                    edges.AddUnique(e);
        }

        /// <summary>
        /// The trim curves of the loops in uv space: for each loop the number of its curves, and the
        /// curves one loop after another.
        /// </summary>
        public void CreateOrientedTrimBoundary(bool unused1, bool unused2, IwTArray<int> loopCurveCounts, IwTArray<IwCurve> uvCurves)
        {
            loopCurveCounts.ReSet();
            uvCurves.ReSet();
            foreach (IwLoop l in m_loops)
            {
                loopCurveCounts.Add(l.m_uvCurves.Count);
                foreach (IwCurve c in l.m_uvCurves)
                    uvCurves.Add(c);
            }
        }

        /// <summary>The uv box of the trim curves (the surface's domain when there are none).</summary>
        public void CalculateUVDomainFromTrimCurves(ref IwExtent2d domain)
        {
            IwExtent2d box = new IwExtent2d();
            foreach (IwLoop l in m_loops)
                foreach (IwCurve c in l.m_uvCurves)
                    for (int i = 0; i <= 8; i++)
                    {
                        IwVector3d p = c.Evaluate(c.NaturalInterval.Evaluate(i / 8.0));
                        box.AddPoint2d(new IwVector2d(p.x, p.y));
                    }
            domain = box.IsEmpty ? m_surface.GetUVDomain().Extent : box;
        }

        public void SetUVDomain(IwExtent2d domain)
        {
            IwBSplineSurface s = m_surface as IwBSplineSurface;
            if (s != null)
                s.SetUVDomain(domain);
        }
    }

    /// <summary>A composite face: a face made of several faces.</summary>
    [Serializable]
    public class IwCFace
    {
        internal readonly List<IwFace> m_faces = new List<IwFace>();

        public void GetFaces(IwTArray<IwFace> faces)
        {
            faces.ReSet();
            foreach (IwFace f in m_faces)
                faces.AddUnique(f);
        }
    }

    /// <summary>A shell: a set of connected faces.</summary>
    [Serializable]
    public class IwShell
    {
        internal readonly List<IwFace> m_faces = new List<IwFace>();

        public void GetFaces(IwTArray<IwFace> faces)
        {
            faces.ReSet();
            foreach (IwFace f in m_faces)
                faces.Add(f);
        }
    }

    /// <summary>
    /// A boundary representation: shells of faces, each a surface bounded by loops of edges. Kept as
    /// it is built; the modelling operations of the vendor's engine are not here.
    /// </summary>
    [Serializable]
    public class IwBrep : IDisposable
    {
        internal readonly List<IwShell> m_shells = new List<IwShell>();
        internal readonly List<IwFace> m_faces = new List<IwFace>();
        internal readonly List<IwEdge> m_edges = new List<IwEdge>();
        internal readonly List<IwVertex> m_vertices = new List<IwVertex>();
        private double m_tolerance = IwMath.EffectiveZeroSquareRoot;
        private int m_nextId = 1;

        /// <summary>When true, edits of the faces are allowed (kept only).</summary>
        public bool m_bEditingEnabled;

        /// <summary>When true, trimming makes composite faces (kept only).</summary>
        public bool m_bMakeComposites;

        public IwBrep()
        {
        }

        /// <summary>A copy of the B-rep given (faces keep their surfaces' copies and IDs).</summary>
        public IwBrep(IwBrep other)
        {
            if (other == null)
                return;
            m_tolerance = other.m_tolerance;
            m_bEditingEnabled = other.m_bEditingEnabled;
            m_bMakeComposites = other.m_bMakeComposites;
            foreach (IwShell shell in other.m_shells)
            {
                IwShell ns = new IwShell();
                m_shells.Add(ns);
                foreach (IwFace f in shell.m_faces)
                {
                    IwBSplineSurface bs = f.m_surface as IwBSplineSurface;
                    IwSurface surface = bs != null ? new IwBSplineSurface(bs) : f.m_surface;
                    IwFace nf = AddFace(ns, surface);
                    nf.UniqueId = f.UniqueId;
                    foreach (IwLoop l in f.m_loops)
                    {
                        IwLoop nl = new IwLoop(l.IsOuter);
                        nl.m_edges.AddRange(l.m_edges);
                        nl.m_uvCurves.AddRange(l.m_uvCurves);
                        nf.m_loops.Add(nl);
                    }
                }
            }
            m_edges.AddRange(other.m_edges);
            m_vertices.AddRange(other.m_vertices);
            m_nextId = other.m_nextId;
        }

        public double GetTolerance()
        {
            return m_tolerance;
        }

        public void SetTolerance(double tolerance)
        {
            m_tolerance = tolerance;
        }

        /// <summary>The region outside every shell (here: the B-rep itself).</summary>
        public IwBrep GetInfiniteRegion()
        {
            return this;
        }

        public void GetShells(IwTArray<IwShell> shells)
        {
            shells.ReSet();
            foreach (IwShell s in m_shells)
                shells.Add(s);
        }

        public void GetFaces(IwTArray<IwFace> faces)
        {
            faces.ReSet();
            foreach (IwFace f in m_faces)
                faces.Add(f);
        }

        public IwFace GetFaceFromID(int id)
        {
            return m_faces.Find(f => f.UniqueId == id);
        }

        internal IwShell AddShell()
        {
            IwShell s = new IwShell();
            m_shells.Add(s);
            return s;
        }

        internal IwFace AddFace(IwShell shell, IwSurface surface)
        {
            IwFace f = new IwFace(this, shell, surface);
            f.UniqueId = m_nextId++;
            shell.m_faces.Add(f);
            m_faces.Add(f);
            return f;
        }

        internal IwVertex FindOrAddVertex(IwVector3d point)
        {
            double tol2 = m_tolerance * m_tolerance;
            IwVertex v = m_vertices.Find(x => x.Point.DistanceBetweenSquared(point) <= tol2);
            if (v == null)
            {
                v = new IwVertex(point, m_tolerance);
                m_vertices.Add(v);
            }
            return v;
        }

        internal IwVertex AddVertex(IwVector3d point)
        {
            IwVertex v = new IwVertex(point, m_tolerance);
            m_vertices.Add(v);
            return v;
        }

        internal IwEdge AddLineEdge(IwVertex a, IwVertex b)
        {
            IwEdge e = new IwEdge(a, b, new IwLine(a.Point, b.Point), m_tolerance);
            m_edges.Add(e);
            return e;
        }

        /// <summary>
        /// Adds a face on the surface given, bounded by the rectangle of the uv domain given (four
        /// edges along the surface's iso lines).
        /// </summary>
        public void CreateFaceFromSurface(IwSurface surface, IwUVDomain domain, out IwFace face)
        {
            IwShell shell = m_shells.Count > 0 ? m_shells[0] : AddShell();
            face = AddFace(shell, surface);
            IwVector2d min = domain.Min, max = domain.Max;
            IwVector2d[] uv =
            {
                new IwVector2d(min.x, min.y), new IwVector2d(max.x, min.y), new IwVector2d(max.x, max.y), new IwVector2d(min.x, max.y)
            };
            IwLoop loop = new IwLoop(true);
            for (int i = 0; i < 4; i++)
            {
                IwVector2d a = uv[i], b = uv[(i + 1) % 4];
                IwVertex va = FindOrAddVertex(surface.Evaluate(a.x, a.y));
                IwVertex vb = FindOrAddVertex(surface.Evaluate(b.x, b.y));
                IwEdge e = m_edges.Find(x => (x.StartVertex == va && x.EndVertex == vb) || (x.StartVertex == vb && x.EndVertex == va));
                if (e == null)
                {
                    e = new IwEdge(va, vb, new IwSurfaceIsoCurve(surface, a, b), m_tolerance);
                    m_edges.Add(e);
                }
                e.m_faces.Add(face);
                loop.m_edges.Add(e);
                loop.m_uvCurves.Add(new IwLine(new IwVector3d(a.x, a.y, 0), new IwVector3d(b.x, b.y, 0)));
            }
            face.m_loops.Add(loop);
        }

        /// <summary>Removes the faces given, and the edges and vertices no other face uses.</summary>
        public void DeleteFacesAndSurroundingWireEdgesVertices(IwTArray<IwFace> faces)
        {
            foreach (IwFace f in faces)
            {
                if (!m_faces.Remove(f))
                    continue;
                f.m_disposed = true;
                if (f.m_shell != null)
                    f.m_shell.m_faces.Remove(f);
                foreach (IwLoop l in f.m_loops)
                    foreach (IwEdge e in l.m_edges)
                        e.m_faces.Remove(f);
            }
            m_edges.RemoveAll(e => e.m_faces.Count == 0);
            HashSet<IwVertex> used = new HashSet<IwVertex>();
            foreach (IwEdge e in m_edges)
            {
                used.Add(e.StartVertex);
                used.Add(e.EndVertex);
            }
            m_vertices.RemoveAll(v => !used.Contains(v));
            m_shells.RemoveAll(s => s.m_faces.Count == 0);
        }

        /// <summary>Removes edges and vertices no face uses.</summary>
        public void RemoveTopologicalEdgesAndVertices()
        {
            DeleteFacesAndSurroundingWireEdgesVertices(new IwTArray<IwFace>());
        }

        /// <summary>Fits each face's surface to the domain in use (kept as it is: the domain is already recorded).</summary>
        public void ShrinkGeometry()
        {
        }

        /// <summary>Numbers the faces that have no ID yet after the highest one in use.</summary>
        public void IDMappersGenerateUsingExistingUniqueIDs()
        {
            int max = 0;
            foreach (IwFace f in m_faces)
                max = Math.Max(max, f.UniqueId);
            foreach (IwFace f in m_faces)
                if (f.UniqueId <= 0)
                    f.UniqueId = ++max;
            m_nextId = Math.Max(m_nextId, max + 1);
        }

        public void Dispose()
        {
            foreach (IwFace f in m_faces)
                f.m_disposed = true;
        }

        public override string ToString()
        {
            return "IwBrep (" + m_shells.Count + " shells, " + m_faces.Count + " faces, " + m_edges.Count + " edges, " + m_vertices.Count + " vertices)";
        }
    }

    /// <summary>What a surface edge of a converted body was made from (for giving the host's edges stable IDs).</summary>
    [Serializable]
    public class BackwardsEdgeTagging
    {
        public BackwardsEdgeTagging()
        {
            ControlIDs = new HashSet<int>();
        }

        public IwVector3d Center { get; set; }

        public IwVector3d StartPoint { get; set; }

        public IwVector3d EndPoint { get; set; }

        public int swID { get; set; }

        /// <summary>The IDs of the cage faces the edge came from.</summary>
        public HashSet<int> ControlIDs { get; private set; }
    }

    /// <summary>What a surface face of a converted body was made from. Two tags are equal when they come from the same cage faces.</summary>
    [Serializable]
    public class BackwardsFaceTagging
    {
        public BackwardsFaceTagging()
        {
            ControlIDs = new HashSet<int>();
        }

        public IwVector3d FaceCenter { get; set; }

        public int swID { get; set; }

        /// <summary>The IDs of the cage faces the face came from.</summary>
        public HashSet<int> ControlIDs { get; private set; }

        public override bool Equals(object obj)
        {
            BackwardsFaceTagging other = obj as BackwardsFaceTagging;
            return other != null && ControlIDs.SetEquals(other.ControlIDs);
        }

        public override int GetHashCode()
        {
            int h = 0;
            foreach (int id in ControlIDs)
                h += id * 31;
            return h;
        }
    }

    /// <summary>The tags of a converted B-rep: its faces and edges with what each was made from, and the next free host IDs.</summary>
    [Serializable]
    public class IwBrepTags
    {
        public IwBrepTags()
        {
            Faces = new IwTArray<IwFace>();
            BackFaceTags = new IwTArray<BackwardsFaceTagging>();
            Edges = new IwTArray<IwEdge>();
            BackEdgeTags = new IwTArray<BackwardsEdgeTagging>();
            NextAvailableFaceID = 1;
            NextAvailableEdgeID = 1;
        }

        public IwTArray<IwFace> Faces { get; private set; }

        public IwTArray<BackwardsFaceTagging> BackFaceTags { get; private set; }

        public IwTArray<IwEdge> Edges { get; private set; }

        public IwTArray<BackwardsEdgeTagging> BackEdgeTags { get; private set; }

        public int NextAvailableFaceID { get; set; }

        public int NextAvailableEdgeID { get; set; }
    }

    /// <summary>B-rep data reading: the callback that reads attribute data stored with a B-rep.</summary>
    public static class IwBrepData
    {
        /// <summary>Reads the attribute named from its stored bytes.</summary>
        public delegate object DirectAttributeReaderCallback(string attributeName, byte[] data);

        public static DirectAttributeReaderCallback DirectAttributeReaderEvent { get; set; }
    }

    /// <summary>Trimming of surfaces by curves. The engine's trimming is not here: the surface given comes back as it is.</summary>
    public static class IwTrimmingTools
    {
        public static void TrimSurfaceWithModelSpaceCurvesRotateSeam(IwBrep region, double tolerance, IwTArray<int> loopCurveCounts,
            IwTArray<IwCurve> curves, IwTArray<IwOrientationType> orientations, IwTArray<IwVector3d> endPoints,
            IwBSplineSurface surface, IwUVDomain domain, IwOrientationType orientation,
            bool unused1, bool unused2, bool unused3, bool unused4, out IwSurface result)
        {
            result = surface;
        }

        /// <summary>Recomputes the uv trim curves (they are kept with the loops here).</summary>
        public static void RedropUVTrimCurves(IwBrep brep)
        {
        }

        public static void ClearUVTrimCurves(IwBrep brep)
        {
        }

        public static void CreateUVTrimCurves(IwBrep brep)
        {
        }
    }
}
