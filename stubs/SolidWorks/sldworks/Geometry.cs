// Stand-in declarations of the CAD host's geometry API (sldworks): bodies, faces, edges, loops, vertices,
// curves, surfaces, tessellations and the modeler, as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>A body: its faces, edges and features; surfaces and trim loops are added to build it.</summary>
    public interface Body2
    {
        /// <summary>The body's name.</summary>
        string Name { get; set; }

        /// <summary>The body's kind (swBodyType_e).</summary>
        int GetType();

        /// <summary>The body's faces.</summary>
        object[] GetFaces();

        /// <summary>The body's edges.</summary>
        object[] GetEdges();

        /// <summary>The features that own the body.</summary>
        object[] GetFeatures();

        /// <summary>A tessellation of the body.</summary>
        Tessellation GetTessellation(object faceList);

        /// <summary>Hides or shows the body.</summary>
        void HideBody(bool hide);

        /// <summary>Selects the body.</summary>
        void Select2(bool append, SelectData data);

        /// <summary>Adds a B-spline surface to the body from packed data.</summary>
        object CreateBsplineSurface(double[] properties, double[] uKnots, double[] vKnots, double[] controlPointCoordinates);

        /// <summary>Adds a B-spline trim curve to the body from packed data.</summary>
        object AddProfileBspline(int[] properties, double[] knots, double[] controlPointCoordinates);

        /// <summary>Trims the last surface with the loops added to it.</summary>
        bool CreateTrimmedSurface();

        /// <summary>Makes the body from its trimmed surfaces as a feature.</summary>
        void CreateBodyFromSurfaces();

        /// <summary>Makes a temporary body from the trimmed surfaces.</summary>
        object CreateTempBodyFromSurfaces();
    }

    /// <summary>A face.</summary>
    public interface IFace2
    {
        /// <summary>The face's normal (planar faces).</summary>
        object Normal { get; }

        /// <summary>The body of the face.</summary>
        object GetBody();

        /// <summary>The feature of the face.</summary>
        Feature GetFeature();

        /// <summary>The face's surface.</summary>
        Surface GetSurface();

        /// <summary>Parameter bounds: uMin, uMax, vMin, vMax.</summary>
        double[] GetUVBounds();

        /// <summary>Box of the face: min x, y, z, max x, y, z.</summary>
        double[] GetBox();

        /// <summary>Whether the face's normal follows its surface's.</summary>
        bool FaceInSurfaceSense();

        /// <summary>The id set with SetFaceId.</summary>
        int GetFaceId();

        /// <summary>Sets the face's id.</summary>
        void SetFaceId(int id);

        /// <summary>Number of edges.</summary>
        int GetEdgeCount();

        /// <summary>Number of loops.</summary>
        int GetLoopCount();

        /// <summary>The first loop.</summary>
        object GetFirstLoop();

        /// <summary>Whether the two are the same face.</summary>
        bool IsSame(IFace2 faceIn);
    }

    /// <summary>A face.</summary>
    public interface Face2 : IFace2
    {
    }

    /// <summary>A loop of a face.</summary>
    public interface ILoop2
    {
        /// <summary>The next loop of the face, or null.</summary>
        object GetNext();

        /// <summary>The first coedge of the loop.</summary>
        object GetFirstCoEdge();

        /// <summary>Whether the loop is the outer one.</summary>
        bool IsOuter();

        /// <summary>Whether the loop is a single point.</summary>
        bool IsSingular();
    }

    /// <summary>An edge as used by one loop.</summary>
    public interface CoEdge
    {
        /// <summary>The edge.</summary>
        object GetEdge();

        /// <summary>The next coedge of the loop.</summary>
        object GetNext();

        /// <summary>Whether the coedge runs the edge's way.</summary>
        bool GetSense();
    }

    /// <summary>An edge.</summary>
    public interface IEdge
    {
        /// <summary>The body of the edge.</summary>
        object GetBody();

        /// <summary>The edge's curve.</summary>
        object GetCurve();

        /// <summary>The edge's curve parameters.</summary>
        CurveParamData GetCurveParams3();

        /// <summary>The start vertex, or null for a closed edge.</summary>
        object GetStartVertex();

        /// <summary>The end vertex, or null for a closed edge.</summary>
        object GetEndVertex();

        /// <summary>Point (and derivatives) at a parameter.</summary>
        double[] Evaluate2(double parameter, int numberOfDerivatives);

        /// <summary>Sets the edge's id.</summary>
        void SetId(int id);

        /// <summary>Whether the edge runs with the face.</summary>
        bool IEdgeInFaceSense2(IFace2 faceIn);

        /// <summary>Whether the edge's parameter runs against its curve's.</summary>
        bool IsParamReversed();
    }

    /// <summary>An edge.</summary>
    public interface Edge : IEdge
    {
    }

    /// <summary>A vertex.</summary>
    public interface IVertex
    {
        /// <summary>The point: x, y, z.</summary>
        object GetPoint();

        /// <summary>The edges meeting at the vertex.</summary>
        object[] GetEdges();
    }

    /// <summary>A vertex.</summary>
    public interface Vertex : IVertex
    {
    }

    /// <summary>A curve.</summary>
    public interface Curve
    {
        /// <summary>Point (and derivatives) at a parameter.</summary>
        object Evaluate2(double parameter, int numberOfDerivatives);

        /// <summary>Whether the curve is a B-spline.</summary>
        bool IsBcurve();

        /// <summary>Whether the curve is a circle.</summary>
        bool IsCircle();

        /// <summary>Whether the curve is an ellipse.</summary>
        bool IsEllipse();

        /// <summary>Whether the curve is trimmed.</summary>
        bool IsTrimmedCurve();

        /// <summary>The curve as a B-spline curve.</summary>
        object MakeBsplineCurve2();

        /// <summary>B-spline data of the curve.</summary>
        SplineParamData GetBCurveParams5(bool wantCubic, bool wantNRational, bool forceNonPeriodic, bool isClosed);
    }

    /// <summary>Parameters of an edge's curve.</summary>
    public interface CurveParamData
    {
        /// <summary>Kind of curve (swCurveTypes_e).</summary>
        int CurveType { get; }

        /// <summary>Start point: x, y, z.</summary>
        object StartPoint { get; }

        /// <summary>End point: x, y, z.</summary>
        object EndPoint { get; }

        /// <summary>Whether the edge runs the curve's way.</summary>
        bool Sense { get; }

        /// <summary>Parameter at the end.</summary>
        double UMaxValue { get; }

        /// <summary>Parameter at the start.</summary>
        double UMinValue { get; }
    }

    /// <summary>B-spline data of a curve.</summary>
    public interface SplineParamData
    {
        /// <summary>Number of control points.</summary>
        int ControlPointsCount { get; }

        /// <summary>Coordinates per control point.</summary>
        int Dimension { get; }

        /// <summary>Order (degree + 1).</summary>
        int Order { get; }

        /// <summary>Whether the curve is periodic.</summary>
        bool Periodic { get; }

        /// <summary>Number of knots.</summary>
        int KnotPointsCount { get; }

        /// <summary>The control point coordinates.</summary>
        void GetControlPoints(out object controlPoints);

        /// <summary>The knots.</summary>
        void GetKnotPoints(out object knots);
    }

    /// <summary>A surface; trim loops are added to it to build a body.</summary>
    public interface Surface
    {
        /// <summary>Point (and derivatives) at (u, v).</summary>
        double[] Evaluate(double uParam, double vParam, int numberOfUDerivatives, int numberOfVDerivatives);

        /// <summary>Parameter range of the surface.</summary>
        SurfaceParameterizationData Parameterization2();

        /// <summary>B-spline data of the surface.</summary>
        BSurfParamData GetBSurfParams3(bool wantCubic, bool wantNonRational, object parameterization, double tolerance, out bool isRational);

        /// <summary>Adds a trim loop of B-spline curves.</summary>
        bool AddTrimmingLoop2(int curveCount, int[] order, int[] dimension, int[] periodic, int[] knotCounts, int[] controlPointCounts, double[] knots, double[] controlPointCoordinates, double[] uvRange);

        /// <summary>Whether the surface is a plane.</summary>
        bool IsPlane();

        /// <summary>Whether the surface is a cylinder.</summary>
        bool IsCylinder();

        /// <summary>Whether the surface is a cone.</summary>
        bool IsCone();

        /// <summary>Whether the surface is a sphere.</summary>
        bool IsSphere();

        /// <summary>Whether the surface is a torus.</summary>
        bool IsTorus();

        /// <summary>Whether the surface is an offset surface.</summary>
        bool IsOffset();

        /// <summary>Whether the surface is a revolved surface.</summary>
        bool IsRevolved();

        /// <summary>Whether the surface is a swept surface.</summary>
        bool IsSwept();

        /// <summary>Whether the surface is parametric (B-spline).</summary>
        bool IsParametric();

        /// <summary>Whether the surface is a blend.</summary>
        bool IsBlending();

        /// <summary>Whether the surface is foreign.</summary>
        bool IsForeign();
    }

    /// <summary>Parameter range of a surface.</summary>
    public interface SurfaceParameterizationData
    {
        /// <summary>Lowest u.</summary>
        double UMin { get; }

        /// <summary>Highest u.</summary>
        double UMax { get; }

        /// <summary>Lowest v.</summary>
        double VMin { get; }

        /// <summary>Highest v.</summary>
        double VMax { get; }
    }

    /// <summary>B-spline data of a surface.</summary>
    public interface BSurfParamData
    {
        /// <summary>Control points in one direction.</summary>
        int ControlPointColumnCount { get; }

        /// <summary>Control points in the other direction.</summary>
        int ControlPointRowCount { get; }

        /// <summary>Order in u.</summary>
        int UOrder { get; }

        /// <summary>Order in v.</summary>
        int VOrder { get; }

        /// <summary>Knots in u.</summary>
        object UKnots { get; }

        /// <summary>Knots in v.</summary>
        object VKnots { get; }

        /// <summary>A control point (1-based row and column).</summary>
        object GetControlPoints(int row, int column);
    }

    /// <summary>Triangles of a body: facets, fins and vertices.</summary>
    public interface Tessellation
    {
        /// <summary>Whether the facets keep their face.</summary>
        bool NeedFaceFacetMap { get; set; }

        /// <summary>How vertices are matched.</summary>
        int MatchType { get; set; }

        /// <summary>Makes the triangles.</summary>
        void Tessellate();

        /// <summary>Number of facets.</summary>
        int GetFacetCount();

        /// <summary>Number of vertices.</summary>
        int GetVertexCount();

        /// <summary>The facets of a face.</summary>
        object GetFaceFacets(Face2 face);

        /// <summary>The fins of a facet.</summary>
        object GetFacetFins(int facetId);

        /// <summary>The two vertices of a fin.</summary>
        object GetFinVertices(int finId);

        /// <summary>A vertex point: x, y, z.</summary>
        object GetVertexPoint(int vertexId);

        /// <summary>The face of a facet.</summary>
        object IGetFacetFace2(int facetId);
    }

    /// <summary>Makes surfaces, curves and bodies from data.</summary>
    public interface Modeler
    {
        /// <summary>A B-spline surface from packed data.</summary>
        object CreateBsplineSurface(double[] properties, double[] uKnots, double[] vKnots, double[] controlPointCoordinates);

        /// <summary>A B-spline curve from packed data.</summary>
        object CreateBsplineCurve(int[] properties, double[] knots, double[] controlPointCoordinates);

        /// <summary>A body from topology and geometry data.</summary>
        object CreateBrepBody(int type, int topologyCount, int[] topologies, double[] edgeTolerances, double[] vertexTolerances, double[] pointArray, object curveArray, object surfaceArray, int relationCount, int[] parents, int[] children, int[] senses);
    }

    /// <summary>A sketch.</summary>
    public interface Sketch
    {
        /// <summary>Transform from model to sketch space.</summary>
        MathTransform ModelToSketchTransform { get; }

        /// <summary>Whether the sketch is 3D.</summary>
        bool Is3D();

        /// <summary>Number of arcs.</summary>
        int GetArcCount();

        /// <summary>Number of lines (swSketchLineFilter_e).</summary>
        int GetLineCount2(int filter);

        /// <summary>Number of edges in the sketch's contours.</summary>
        int GetContourEdgeCount();

        /// <summary>The edges in the sketch's contours.</summary>
        object GetContourEdges(object transform);

        /// <summary>Number of contours.</summary>
        int GetSketchContourCount();

        /// <summary>The contours.</summary>
        object GetSketchContours();

        /// <summary>The entity the sketch is on, with its type (swSelectType_e).</summary>
        object GetReferenceEntity(ref int entityType);
    }

    /// <summary>A closed or open chain of sketch edges.</summary>
    public interface SketchContour
    {
        /// <summary>Number of edges.</summary>
        int GetEdgesCount();

        /// <summary>The edges.</summary>
        object GetEdges();

        /// <summary>Whether the contour is closed.</summary>
        bool IsClosed();
    }

    /// <summary>A point of a sketch.</summary>
    public interface SketchPoint
    {
        /// <summary>The sketch of the point.</summary>
        object GetSketch();
    }

    /// <summary>A segment of a sketch.</summary>
    public interface SketchSegment
    {
        /// <summary>The sketch of the segment.</summary>
        object GetSketch();
    }
}
