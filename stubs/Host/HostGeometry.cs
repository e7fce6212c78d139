// Stand-in for the CAD host's geometry kernel: bodies, faces, loops, edges, vertices, surfaces, curves,
// tessellations and the modeler, made from the data the add-in passes and kept as that data. A face's
// topology (corner vertices, boundary edges, one outer loop) and its triangles come from the control net
// of its surface; for bilinear patches that net is the surface itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.IwGeometry;

namespace Host
{
    /// <summary>Reads the int pairs packed into doubles, as the add-in packs them (two Int32 in one double's bytes).</summary>
    public static class PackedInts
    {
        public static int[] Unpack(double[] packed)
        {
            int[] ints = new int[packed.Length * 2];
            for (int i = 0; i < packed.Length; i++)
            {
                byte[] bytes = BitConverter.GetBytes(packed[i]);
                ints[2 * i] = BitConverter.ToInt32(bytes, 0);
                ints[2 * i + 1] = BitConverter.ToInt32(bytes, 4);
            }

            return ints;
        }
    }

    /// <summary>A B-spline surface as given: packed properties, knots and control points.</summary>
    public class HostSurface : Surface
    {
        public HostSurface(double[] properties, double[] uKnots, double[] vKnots, double[] controlPoints)
        {
            Properties = properties ?? new double[0];
            UKnots = uKnots ?? new double[0];
            VKnots = vKnots ?? new double[0];
            ControlPoints = controlPoints ?? new double[0];
            TrimLoops = new List<HostTrimLoop>();

            int[] slots = PackedInts.Unpack(Properties);
            Dimension = Slot(slots, SwSrfDataPt.swSrfDataPtDimensionOfPointArr, 3);
            OrderU = Slot(slots, SwSrfDataPt.swSrfDataPtP_Degree, 0);
            OrderV = Slot(slots, SwSrfDataPt.swSrfDataPtQ_Degree, 0);
            Rows = Slot(slots, SwSrfDataPt.swSrfDataPtSizeDirectionU, 0);
            Columns = Slot(slots, SwSrfDataPt.swSrfDataPtSizeDirectionV, 0);
            if (Dimension < 3 || Rows * Columns * Dimension != ControlPoints.Length)
            {
                // Not a grid this stand-in can read: keep the data, make no net.
                Rows = 0;
                Columns = 0;
            }
        }

        private static int Slot(int[] slots, SwSrfDataPt slot, int fallback)
        {
            int index = (int)slot;
            return index < slots.Length ? slots[index] : fallback;
        }

        public double[] Properties { get; private set; }
        public double[] UKnots { get; private set; }
        public double[] VKnots { get; private set; }
        public double[] ControlPoints { get; private set; }
        public int Dimension { get; private set; }
        public int OrderU { get; private set; }
        public int OrderV { get; private set; }

        /// <summary>Control net rows (the outer loop of the point array).</summary>
        public int Rows { get; private set; }

        /// <summary>Control net columns (the inner loop of the point array).</summary>
        public int Columns { get; private set; }

        /// <summary>The trim loops added with AddTrimmingLoop2.</summary>
        public List<HostTrimLoop> TrimLoops { get; private set; }

        /// <summary>Control point (row, column) in Cartesian coordinates.</summary>
        public double[] Point(int row, int column)
        {
            int at = (row * Columns + column) * Dimension;
            return new[] { ControlPoints[at], ControlPoints[at + 1], ControlPoints[at + 2] };
        }

        public bool AddTrimmingLoop2(int curveCount, int[] order, int[] dimension, int[] periodic, int[] knotCounts, int[] controlPointCounts, double[] knots, double[] controlPointCoordinates, double[] uvRange)
        {
            TrimLoops.Add(new HostTrimLoop
            {
                CurveCount = curveCount,
                Orders = order,
                Dimensions = dimension,
                Periodic = periodic,
                KnotCounts = knotCounts,
                ControlPointCounts = controlPointCounts,
                Knots = knots,
                ControlPoints = controlPointCoordinates,
                UVRange = uvRange,
            });
            return true;
        }

        /// <summary>Bilinear evaluation over the net's corner points, u and v in [0, 1].</summary>
        public double[] Evaluate(double uParam, double vParam, int numberOfUDerivatives, int numberOfVDerivatives)
        {
            if (Rows == 0)
            {
                return new double[3];
            }

            double[] p00 = Point(0, 0), p01 = Point(0, Columns - 1), p10 = Point(Rows - 1, 0), p11 = Point(Rows - 1, Columns - 1);
            double[] result = new double[3];
            for (int i = 0; i < 3; i++)
            {
                result[i] = (1 - uParam) * ((1 - vParam) * p00[i] + vParam * p01[i]) + uParam * ((1 - vParam) * p10[i] + vParam * p11[i]);
            }

            return result;
        }

        public SurfaceParameterizationData Parameterization2()
        {
            return new HostSurfaceParameterization(this);
        }

        public BSurfParamData GetBSurfParams3(bool wantCubic, bool wantNonRational, object parameterization, double tolerance, out bool isRational)
        {
            // The wantCubic, wantNonRational, parameterization and tolerance arguments are
            // ignored. The data comes back exactly as it was given, and it counts as rational only
            // when points have four coordinates. SolidWorks can instead convert the surface to the
            // requested form.
            isRational = Dimension == 4;
            return new HostBSurfParamData(this);
        }

        /// <summary>
        /// Every surface reports itself as parametric and never as a plane, cylinder, cone, sphere,
        /// torus or other analytic type, whatever its control points describe, unlike SolidWorks,
        /// which reports the surface's actual type.
        /// </summary>
        public bool IsPlane() { return false; }
        public bool IsCylinder() { return false; }
        public bool IsCone() { return false; }
        public bool IsSphere() { return false; }
        public bool IsTorus() { return false; }
        public bool IsOffset() { return false; }
        public bool IsRevolved() { return false; }
        public bool IsSwept() { return false; }
        public bool IsParametric() { return true; }
        public bool IsBlending() { return false; }
        public bool IsForeign() { return false; }
    }

    /// <summary>A trim loop as given to AddTrimmingLoop2.</summary>
    public class HostTrimLoop
    {
        public int CurveCount { get; set; }
        public int[] Orders { get; set; }
        public int[] Dimensions { get; set; }
        public int[] Periodic { get; set; }
        public int[] KnotCounts { get; set; }
        public int[] ControlPointCounts { get; set; }
        public double[] Knots { get; set; }
        public double[] ControlPoints { get; set; }
        public double[] UVRange { get; set; }
    }

    /// <summary>Parameter range of a surface: its knot range.</summary>
    public class HostSurfaceParameterization : SurfaceParameterizationData
    {
        public HostSurfaceParameterization(HostSurface surface)
        {
            UMin = surface.UKnots.Length > 0 ? surface.UKnots.Min() : 0;
            UMax = surface.UKnots.Length > 0 ? surface.UKnots.Max() : 1;
            VMin = surface.VKnots.Length > 0 ? surface.VKnots.Min() : 0;
            VMax = surface.VKnots.Length > 0 ? surface.VKnots.Max() : 1;
        }

        public double UMin { get; private set; }
        public double UMax { get; private set; }
        public double VMin { get; private set; }
        public double VMax { get; private set; }
    }

    /// <summary>B-spline data of a surface, read back from what it was made with.</summary>
    public class HostBSurfParamData : BSurfParamData
    {
        private readonly HostSurface m_surface;

        public HostBSurfParamData(HostSurface surface)
        {
            m_surface = surface;
        }

        public int ControlPointColumnCount { get { return m_surface.Columns; } }
        public int ControlPointRowCount { get { return m_surface.Rows; } }
        public int UOrder { get { return m_surface.OrderU; } }
        public int VOrder { get { return m_surface.OrderV; } }
        public object UKnots { get { return m_surface.UKnots; } }
        public object VKnots { get { return m_surface.VKnots; } }

        public object GetControlPoints(int row, int column)
        {
            int at = ((row - 1) * m_surface.Columns + (column - 1)) * m_surface.Dimension;
            double[] point = new double[m_surface.Dimension];
            Array.Copy(m_surface.ControlPoints, at, point, 0, m_surface.Dimension);
            return point;
        }
    }

    /// <summary>A B-spline curve as given (trim curve or free curve).</summary>
    public class HostCurve : Curve
    {
        public HostCurve(int[] properties, double[] knots, double[] controlPoints)
        {
            Properties = properties ?? new int[0];
            Knots = knots ?? new double[0];
            ControlPoints = controlPoints ?? new double[0];
        }

        /// <summary>A straight curve between two points (an edge of a face's control net).</summary>
        public static HostCurve Line(double[] start, double[] end)
        {
            HostCurve curve = new HostCurve(new int[0], new double[] { 0, 1 }, start.Concat(end).ToArray());
            curve.Start = start;
            curve.End = end;
            return curve;
        }

        public int[] Properties { get; private set; }
        public double[] Knots { get; private set; }
        public double[] ControlPoints { get; private set; }
        public double[] Start { get; private set; }
        public double[] End { get; private set; }

        public object Evaluate2(double parameter, int numberOfDerivatives)
        {
            // Curves other than the straight lines made for edges evaluate to the origin, and
            // derivative counts are ignored. SolidWorks evaluates every curve and returns the
            // requested derivatives.
            if (Start == null)
            {
                return new double[3];
            }

            return Enumerable.Range(0, 3).Select(i => Start[i] + (End[i] - Start[i]) * parameter).ToArray();
        }

        public bool IsBcurve() { return Start == null; }
        public bool IsCircle() { return false; }
        public bool IsEllipse() { return false; }
        public bool IsTrimmedCurve() { return false; }

        public object MakeBsplineCurve2()
        {
            // Returns the same curve object rather than a new B-spline curve built from it.
            return this;
        }

        public SplineParamData GetBCurveParams5(bool wantCubic, bool wantNRational, bool forceNonPeriodic, bool isClosed)
        {
            return new HostSplineParamData(this);
        }
    }

    /// <summary>B-spline data of a curve: lines are order 2 with two control points.</summary>
    public class HostSplineParamData : SplineParamData
    {
        private readonly HostCurve m_curve;

        public HostSplineParamData(HostCurve curve)
        {
            m_curve = curve;
        }

        public int ControlPointsCount { get { return m_curve.ControlPoints.Length / Dimension; } }
        public int Dimension { get { return 3; } }
        public int Order { get { return m_curve.Knots.Length - ControlPointsCount > 0 ? m_curve.Knots.Length - ControlPointsCount : 2; } }
        public bool Periodic { get { return false; } }
        public int KnotPointsCount { get { return m_curve.Knots.Length; } }

        public void GetControlPoints(out object controlPoints)
        {
            controlPoints = (double[])m_curve.ControlPoints.Clone();
        }

        public void GetKnotPoints(out object knots)
        {
            knots = (double[])m_curve.Knots.Clone();
        }
    }

    /// <summary>A vertex: a corner point shared by edges.</summary>
    public class HostVertex : Vertex
    {
        public HostVertex(double[] point)
        {
            Point = point;
            Edges = new List<HostEdge>();
        }

        public double[] Point { get; private set; }
        public List<HostEdge> Edges { get; private set; }

        public object GetPoint()
        {
            return (double[])Point.Clone();
        }

        public object[] GetEdges()
        {
            return Edges.Cast<object>().ToArray();
        }
    }

    /// <summary>Parameters of an edge's (straight) curve.</summary>
    public class HostCurveParamData : CurveParamData
    {
        public HostCurveParamData(HostEdge edge)
        {
            // Every edge is reported as a line from its start to its end vertex over 0 to 1.
            // SolidWorks reports the edge's actual curve type and parameter range.
            CurveType = (int)swCurveTypes_e.LINE_TYPE;
            StartPoint = edge.Start.Point.Clone();
            EndPoint = edge.End.Point.Clone();
            Sense = true;
            UMinValue = 0;
            UMaxValue = 1;
        }

        public int CurveType { get; private set; }
        public object StartPoint { get; private set; }
        public object EndPoint { get; private set; }
        public bool Sense { get; private set; }
        public double UMaxValue { get; private set; }
        public double UMinValue { get; private set; }
    }

    /// <summary>An edge between two vertices, on a straight curve.</summary>
    public class HostEdge : Edge
    {
        public HostEdge(HostBody body, HostVertex start, HostVertex end)
        {
            Body = body;
            Start = start;
            End = end;
            Curve = HostCurve.Line(start.Point, end.Point);
            Faces = new List<HostFace>();
            start.Edges.Add(this);
            end.Edges.Add(this);
        }

        public HostBody Body { get; private set; }
        public HostVertex Start { get; private set; }
        public HostVertex End { get; private set; }
        public HostCurve Curve { get; private set; }
        public List<HostFace> Faces { get; private set; }
        public int Id { get; private set; }

        public object GetBody() { return Body; }
        public object GetCurve() { return Curve; }
        public CurveParamData GetCurveParams3() { return new HostCurveParamData(this); }
        public object GetStartVertex() { return Start; }
        public object GetEndVertex() { return End; }
        public double[] Evaluate2(double parameter, int numberOfDerivatives) { return (double[])Curve.Evaluate2(parameter, numberOfDerivatives); }
        public void SetId(int id) { Id = id; }
        /// <summary>
        /// Always true here, whatever the face. SolidWorks returns false when the edge runs against
        /// the face's orientation.
        /// </summary>
        public bool IEdgeInFaceSense2(IFace2 faceIn) { return true; }
        public bool IsParamReversed() { return false; }
    }

    /// <summary>An edge as used by a face's loop.</summary>
    public class HostCoEdge : CoEdge
    {
        public HostCoEdge(HostEdge edge, bool sense)
        {
            Edge = edge;
            Sense = sense;
        }

        public HostEdge Edge { get; private set; }
        public bool Sense { get; private set; }
        public HostCoEdge Next { get; set; }

        public object GetEdge() { return Edge; }
        public object GetNext() { return Next; }
        public bool GetSense() { return Sense; }
    }

    /// <summary>The outer loop of a face.</summary>
    public class HostLoop : ILoop2
    {
        public HostLoop(List<HostCoEdge> coEdges)
        {
            CoEdges = coEdges;
            for (int i = 0; i < coEdges.Count; i++)
            {
                coEdges[i].Next = coEdges[(i + 1) % coEdges.Count];
            }
        }

        public List<HostCoEdge> CoEdges { get; private set; }

        /// <summary>
        /// A face has only this one outer loop, so there is never a next loop. In SolidWorks, faces
        /// with holes also have inner loops.
        /// </summary>
        public object GetNext() { return null; }
        public object GetFirstCoEdge() { return CoEdges.FirstOrDefault(); }
        public bool IsOuter() { return true; }
        public bool IsSingular() { return false; }
    }

    /// <summary>A face: a (trimmed) surface of a body.</summary>
    public class HostFace : Face2
    {
        public HostFace(HostBody body, HostSurface surface)
        {
            Body = body;
            Surface = surface;
            Edges = new List<HostEdge>();
        }

        public HostBody Body { get; private set; }
        public HostSurface Surface { get; private set; }
        public List<HostEdge> Edges { get; private set; }
        public HostLoop Loop { get; set; }
        public int FaceId { get; private set; }

        /// <summary>Normal of the first control-net triangle (zero when there is no net).</summary>
        public object Normal
        {
            get
            {
                if (Surface.Rows < 2 || Surface.Columns < 2)
                {
                    return new double[3];
                }

                double[] a = Surface.Point(0, 0), b = Surface.Point(0, 1), c = Surface.Point(1, 0);
                double[] u = { b[0] - a[0], b[1] - a[1], b[2] - a[2] };
                double[] v = { c[0] - a[0], c[1] - a[1], c[2] - a[2] };
                double[] n = { u[1] * v[2] - u[2] * v[1], u[2] * v[0] - u[0] * v[2], u[0] * v[1] - u[1] * v[0] };
                double length = Math.Sqrt(n[0] * n[0] + n[1] * n[1] + n[2] * n[2]);
                return length > 0 ? new[] { n[0] / length, n[1] / length, n[2] / length } : n;
            }
        }

        public object GetBody() { return Body; }

        public Feature GetFeature() { return Body != null ? Body.Feature : null; }

        public Surface GetSurface() { return Surface; }

        public double[] GetUVBounds()
        {
            HostSurfaceParameterization p = new HostSurfaceParameterization(Surface);
            return new[] { p.UMin, p.UMax, p.VMin, p.VMax };
        }

        public double[] GetBox()
        {
            return HostBody.Box(Enumerable.Range(0, Surface.Rows * Surface.Columns).Select(i => Surface.Point(i / Surface.Columns, i % Surface.Columns)));
        }

        /// <summary>
        /// Always true here, whereas SolidWorks returns false when the face's orientation is
        /// opposite to its surface's.
        /// </summary>
        public bool FaceInSurfaceSense() { return true; }
        public int GetFaceId() { return FaceId; }
        public void SetFaceId(int id) { FaceId = id; }
        public int GetEdgeCount() { return Edges.Count; }
        public int GetLoopCount() { return Loop != null ? 1 : 0; }
        public object GetFirstLoop() { return Loop; }
        public bool IsSame(IFace2 faceIn) { return ReferenceEquals(this, faceIn); }
    }

    /// <summary>
    /// A body: surfaces added to it become faces when trimmed; CreateBodyFromSurfaces puts it in its part
    /// with a feature.
    /// </summary>
    public class HostBody : Body2
    {
        private readonly List<HostSurface> m_surfaces = new List<HostSurface>();

        public HostBody(HostPartDocument part)
        {
            Part = part;
            Faces = new List<HostFace>();
            Edges = new List<HostEdge>();
            Vertices = new List<HostVertex>();
            Curves = new List<HostCurve>();
            BodyType = swBodyType_e.swSolidBody;
        }

        public HostPartDocument Part { get; private set; }
        public List<HostFace> Faces { get; private set; }
        public List<HostEdge> Edges { get; private set; }
        public List<HostVertex> Vertices { get; private set; }

        /// <summary>Trim curves added with AddProfileBspline.</summary>
        public List<HostCurve> Curves { get; private set; }

        public swBodyType_e BodyType { get; set; }
        public HostFeature Feature { get; set; }
        public bool Hidden { get; private set; }
        public string Name { get; set; }

        /// <summary>Min x, y, z and max x, y, z of some points (zeros when there are none).</summary>
        public static double[] Box(IEnumerable<double[]> points)
        {
            double[] box = { double.MaxValue, double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MinValue };
            bool any = false;
            foreach (double[] p in points)
            {
                any = true;
                for (int i = 0; i < 3; i++)
                {
                    box[i] = Math.Min(box[i], p[i]);
                    box[i + 3] = Math.Max(box[i + 3], p[i]);
                }
            }

            return any ? box : new double[6];
        }

        /// <summary>Adds a face on a surface, with its corner vertices, boundary edges and loop.</summary>
        public HostFace AddFace(HostSurface surface)
        {
            HostFace face = new HostFace(this, surface);
            Faces.Add(face);
            if (surface.Rows >= 2 && surface.Columns >= 2)
            {
                int r = surface.Rows - 1, c = surface.Columns - 1;
                HostVertex[] corners =
                {
                    VertexAt(surface.Point(0, 0)), VertexAt(surface.Point(0, c)),
                    VertexAt(surface.Point(r, c)), VertexAt(surface.Point(r, 0)),
                };
                List<HostCoEdge> coEdges = new List<HostCoEdge>();
                for (int i = 0; i < 4; i++)
                {
                    HostVertex a = corners[i], b = corners[(i + 1) % 4];
                    if (a == b)
                    {
                        continue;
                    }

                    bool sense;
                    HostEdge edge = EdgeBetween(a, b, out sense);
                    edge.Faces.Add(face);
                    face.Edges.Add(edge);
                    coEdges.Add(new HostCoEdge(edge, sense));
                }

                face.Loop = new HostLoop(coEdges);
            }

            return face;
        }

        private HostVertex VertexAt(double[] point)
        {
            foreach (HostVertex v in Vertices)
            {
                if (Math.Abs(v.Point[0] - point[0]) < 1e-9 && Math.Abs(v.Point[1] - point[1]) < 1e-9 && Math.Abs(v.Point[2] - point[2]) < 1e-9)
                {
                    return v;
                }
            }

            HostVertex vertex = new HostVertex(point);
            Vertices.Add(vertex);
            return vertex;
        }

        private HostEdge EdgeBetween(HostVertex a, HostVertex b, out bool sense)
        {
            foreach (HostEdge e in Edges)
            {
                if (e.Start == a && e.End == b)
                {
                    sense = true;
                    return e;
                }

                if (e.Start == b && e.End == a)
                {
                    sense = false;
                    return e;
                }
            }

            HostEdge edge = new HostEdge(this, a, b);
            Edges.Add(edge);
            sense = true;
            return edge;
        }

        /// <summary>A copy of the body's faces on a new body of the same part (not in the part).</summary>
        public HostBody CopyFaces()
        {
            HostBody copy = new HostBody(Part);
            copy.BodyType = BodyType;
            foreach (HostFace face in Faces)
            {
                copy.AddFace(face.Surface);
            }

            return copy;
        }

        public new int GetType() { return (int)BodyType; }
        public object[] GetFaces() { return Faces.Cast<object>().ToArray(); }
        public object[] GetEdges() { return Edges.Cast<object>().ToArray(); }
        public object[] GetFeatures() { return Feature != null ? new object[] { Feature } : new object[0]; }
        /// <summary>
        /// The face list is ignored and every face of the body is tessellated from its control net.
        /// SolidWorks tessellates the actual face geometry.
        /// </summary>
        public Tessellation GetTessellation(object faceList) { return new HostTessellation(this); }
        public void HideBody(bool hide) { Hidden = hide; }

        /// <summary>
        /// The selection data is ignored, and selecting does nothing when the body has no part.
        /// </summary>
        public void Select2(bool append, SelectData data)
        {
            if (Part != null)
            {
                Part.Selection.Add(this, append);
            }
        }

        public object CreateBsplineSurface(double[] properties, double[] uKnots, double[] vKnots, double[] controlPointCoordinates)
        {
            HostSurface surface = new HostSurface(properties, uKnots, vKnots, controlPointCoordinates);
            m_surfaces.Add(surface);
            return surface;
        }

        public object AddProfileBspline(int[] properties, double[] knots, double[] controlPointCoordinates)
        {
            HostCurve curve = new HostCurve(properties, knots, controlPointCoordinates);
            Curves.Add(curve);
            return curve;
        }

        /// <summary>The last surface added becomes a face of the body.</summary>
        public bool CreateTrimmedSurface()
        {
            if (m_surfaces.Count == 0)
            {
                return false;
            }

            HostSurface surface = m_surfaces[m_surfaces.Count - 1];
            m_surfaces.RemoveAt(m_surfaces.Count - 1);
            AddFace(surface);
            return true;
        }

        /// <summary>Puts the body in its part, as a body feature.</summary>
        public void CreateBodyFromSurfaces()
        {
            if (Part != null)
            {
                Part.AddBodyFeature(this, "BaseBody");
            }
        }

        public object CreateTempBodyFromSurfaces()
        {
            return CopyFaces();
        }
    }

    /// <summary>Triangles of a body, made from its faces' control nets: two per net quad.</summary>
    public class HostTessellation : Tessellation
    {
        private readonly HostBody m_body;
        private readonly List<double[]> m_vertices = new List<double[]>();
        private readonly List<int[]> m_fins = new List<int[]>();
        private readonly List<int[]> m_facets = new List<int[]>();
        private readonly List<HostFace> m_facetFaces = new List<HostFace>();

        public HostTessellation(HostBody body)
        {
            m_body = body;
        }

        public bool NeedFaceFacetMap { get; set; }
        public int MatchType { get; set; }

        public void Tessellate()
        {
            m_vertices.Clear();
            m_fins.Clear();
            m_facets.Clear();
            m_facetFaces.Clear();
            foreach (HostFace face in m_body.Faces)
            {
                HostSurface s = face.Surface;
                if (s.Rows < 2 || s.Columns < 2)
                {
                    continue;
                }

                int first = m_vertices.Count;
                for (int r = 0; r < s.Rows; r++)
                {
                    for (int c = 0; c < s.Columns; c++)
                    {
                        m_vertices.Add(s.Point(r, c));
                    }
                }

                for (int r = 0; r + 1 < s.Rows; r++)
                {
                    for (int c = 0; c + 1 < s.Columns; c++)
                    {
                        int a = first + r * s.Columns + c, b = a + 1, d = a + s.Columns, e = d + 1;
                        AddFacet(face, a, b, e);
                        AddFacet(face, a, e, d);
                    }
                }
            }
        }

        private void AddFacet(HostFace face, int a, int b, int c)
        {
            int fin = m_fins.Count;
            m_fins.Add(new[] { a, b });
            m_fins.Add(new[] { b, c });
            m_fins.Add(new[] { c, a });
            m_facets.Add(new[] { fin, fin + 1, fin + 2 });
            m_facetFaces.Add(face);
        }

        public int GetFacetCount() { return m_facets.Count; }
        public int GetVertexCount() { return m_vertices.Count; }

        public object GetFaceFacets(Face2 face)
        {
            return Enumerable.Range(0, m_facets.Count).Where(i => ReferenceEquals(m_facetFaces[i], face)).ToArray();
        }

        public object GetFacetFins(int facetId) { return (int[])m_facets[facetId].Clone(); }
        public object GetFinVertices(int finId) { return (int[])m_fins[finId].Clone(); }
        public object GetVertexPoint(int vertexId) { return (double[])m_vertices[vertexId].Clone(); }
        public object IGetFacetFace2(int facetId) { return m_facetFaces[facetId]; }
    }

    /// <summary>Makes surfaces, curves and bodies from the data given.</summary>
    public class HostModeler : Modeler
    {
        private readonly HostApplication m_app;

        public HostModeler(HostApplication app)
        {
            m_app = app;
        }

        public object CreateBsplineSurface(double[] properties, double[] uKnots, double[] vKnots, double[] controlPointCoordinates)
        {
            return new HostSurface(properties, uKnots, vKnots, controlPointCoordinates);
        }

        public object CreateBsplineCurve(int[] properties, double[] knots, double[] controlPointCoordinates)
        {
            return new HostCurve(properties, knots, controlPointCoordinates);
        }

        /// <summary>A body of the active part with a face per surface given (the topology arrays are kept only as counts).</summary>
        public object CreateBrepBody(int type, int topologyCount, int[] topologies, double[] edgeTolerances, double[] vertexTolerances, double[] pointArray, object curveArray, object surfaceArray, int relationCount, int[] parents, int[] children, int[] senses)
        {
            HostBody body = new HostBody(m_app.ActiveDoc as HostPartDocument);
            object[] surfaces = surfaceArray as object[] ?? new object[0];
            foreach (object item in surfaces)
            {
                DispatchWrapper wrapper = item as DispatchWrapper;
                HostSurface surface = (wrapper != null ? wrapper.WrappedObject : item) as HostSurface;
                if (surface != null)
                {
                    body.AddFace(surface);
                }
            }

            return body;
        }
    }
}
