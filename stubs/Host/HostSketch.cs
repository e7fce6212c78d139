// Stand-in for the CAD host's sketches: a closed profile of lines drawn on a reference plane, as a user
// draws it point by point, kept as a sketch feature with one contour whose edges lie in model space.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Host
{
    /// <summary>A sketch: the lines of one closed contour on a plane.</summary>
    public class HostSketch : Sketch
    {
        private readonly HostSketchContour m_contour;

        public HostSketch(HostRefPlane plane, List<HostEdge> lines)
        {
            Plane = plane;
            m_contour = new HostSketchContour(lines);
        }

        public HostRefPlane Plane { get; private set; }

        /// <summary>The lines, in the order drawn.</summary>
        public List<HostEdge> Lines
        {
            get { return m_contour.Edges; }
        }

        public MathTransform ModelToSketchTransform
        {
            get { return Plane.Transform.IInverse(); }
        }

        public bool Is3D() { return false; }
        public int GetArcCount() { return 0; }
        public int GetLineCount2(int filter) { return Lines.Count; }
        public int GetContourEdgeCount() { return Lines.Count; }
        public object GetContourEdges(object transform) { return Lines.Cast<object>().ToArray(); }
        public int GetSketchContourCount() { return 1; }
        public object GetSketchContours() { return new object[] { m_contour }; }

        public object GetReferenceEntity(ref int entityType)
        {
            entityType = (int)swSelectType_e.swSelDATUMPLANES;
            return Plane;
        }

        /// <summary>
        /// Draws a closed polyline on the named plane of the part (points in millimetres on the plane, the last
        /// joined to the first) and adds it as the feature "SketchN".
        /// </summary>
        public static HostFeature Draw(HostPartDocument part, string planeName, IList<double[]> points)
        {
            HostFeature planeFeature = part.Features.First(f => f.Name == planeName && f.Plane != null);
            double[] d = planeFeature.Plane.Transform.ArrayData;
            List<HostVertex> vertices = points
                .Select(p => new HostVertex(Enumerable.Range(0, 3).Select(i => d[9 + i] + (p[0] * d[i] + p[1] * d[3 + i]) / 1000.0).ToArray()))
                .ToList();
            List<HostEdge> lines = new List<HostEdge>();
            for (int i = 0; i < vertices.Count; i++)
            {
                lines.Add(new HostEdge(null, vertices[i], vertices[(i + 1) % vertices.Count]));
            }

            int count = part.Features.Count(f => f.Sketch != null) + 1;
            HostFeature feature = new HostFeature(part, "Sketch" + count, "ProfileFeature");
            feature.Sketch = new HostSketch(planeFeature.Plane, lines);
            part.Features.Add(feature);
            return feature;
        }

        /// <summary>The --sketch step's argument: "PLANE:x,y;x,y;..." (millimetres on the plane).</summary>
        public static HostFeature Draw(HostPartDocument part, string argument)
        {
            int colon = argument.LastIndexOf(':');
            List<double[]> points = argument.Substring(colon + 1)
                .Split(';')
                .Select(p => p.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                .ToList();
            return Draw(part, argument.Substring(0, colon), points);
        }
    }

    /// <summary>A closed contour of a sketch.</summary>
    public class HostSketchContour : SketchContour
    {
        public HostSketchContour(List<HostEdge> edges)
        {
            Edges = edges;
        }

        public List<HostEdge> Edges { get; private set; }

        public int GetEdgesCount() { return Edges.Count; }
        public object GetEdges() { return Edges.Cast<object>().ToArray(); }
        public bool IsClosed() { return Edges.Count > 2 && Edges.First().Start == Edges.Last().End; }
    }
}
