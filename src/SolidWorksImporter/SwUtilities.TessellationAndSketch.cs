#region --- USING Directives ----------------------------------------------------
//----- .NET Namespaces -----
using System;

//----- 3rd Party Namespaces -----
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

//----- IW Namespaces -----
using TeltaZo.IwGeometry;
using TeltaZo.Poly;
using TeltaZo.Polynurbs;
using static TeltaZo.Platform.Global;

using swconst = SolidWorks.Interop.swconst;
using swMessageBoxIcon_e = SolidWorks.Interop.swconst.swMessageBoxIcon_e;
using swMessageBoxBtn_e = SolidWorks.Interop.swconst.swMessageBoxBtn_e;
using swMessageBoxResult_e = SolidWorks.Interop.swconst.swMessageBoxResult_e;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.CSharp;
#endregion

namespace SolidWorksImporter
{
    public static partial class SwUtilities
    {
        /// <summary>
        /// Static counter held by the whole partial class rather than by any one import. Nothing
        /// here reads it, and ResetFaceID sets it back to zero.
        /// </summary>
        private static int swFaceID = 0;

        /// <summary>
        /// Builds a polygon mesh from only the facets that the tessellation assigns to one face.
        /// Each facet becomes its own n-gon with its own vertices. Unlike GetTessellationMesh, the
        /// result is not sewn afterwards, so neighbouring facets are not joined into shared edges
        /// here.
        /// </summary>
        public static IwPolyBrep GetTessellationMeshFromFace(SolidWorks.Interop.sldworks.Tessellation tess, SolidWorks.Interop.sldworks.Face2 swFace)
        {
            IwPolyBrep pBrep = new IwPolyBrep(IwMath.EffectiveZero);
            IwPolyShell pStartShell = null;
            // The face-to-facet map must be requested before Tessellate runs; otherwise
            // GetFaceFacets below has no map to answer from.
            tess.NeedFaceFacetMap = true;
            tess.MatchType = 0;
            tess.Tessellate();
            int numFacets = tess.GetFacetCount();
            int numVert = tess.GetVertexCount();

            // Facet indices of this face within the whole-body tessellation. The loop below walks
            // these, so a face with no facets yields an empty brep.
            int[] swFacets = (int[])tess.GetFaceFacets(swFace);
            int faceNumFacets = swFacets.Length;

            for (int i = 0; i < faceNumFacets; ++i)
            {
                SolidWorks.Interop.sldworks.Face2 swFaceToDraw = (SolidWorks.Interop.sldworks.Face2)tess.IGetFacetFace2(i);
                IwTArray<IwPolyVertex> pfv = new IwTArray<IwPolyVertex>();

                // A triangular facet has three fins, one per side, and each fin joins two
                // tessellation vertices.
                int[] vertFins = (int[])tess.GetFacetFins(swFacets[i]);

                double[] normal = (double[])swFaceToDraw.Normal;

                // Every side contributes both of its end points, so each corner is offered twice:
                // once as the end of one fin and once as the start of the next. AddUnique keeps
                // only the first copy of a vertex already in the list, and the list keeps fin
                // order around the facet.
                for (int jj = 0; jj < 3; ++jj)
                {
                    int[] finvertices = (int[])tess.GetFinVertices(vertFins[jj]);
                    // Element 0 and element 1 are the fin's two end points; both are read as
                    // model-space coordinates.
                    double[] vert1 = (double[])tess.GetVertexPoint(finvertices[0]);
                    double[] vert2 = (double[])tess.GetVertexPoint(finvertices[1]);

                    IwPolyVertex pVertex1 = null;
                    // The vertex is made at the exact point the tessellation reports, using the
                    // library's effective-zero tolerance.
                    pBrep.MakeStandalonePolyVertex(new IwVector3d(vert1[0], vert1[1], vert1[2]), IwMath.EffectiveZero, out pVertex1);

                    pfv.AddUnique(pVertex1);

                    IwPolyVertex pVertex2 = null;
                    pBrep.MakeStandalonePolyVertex(new IwVector3d(vert2[0], vert2[1], vert2[2]), IwMath.EffectiveZero, out pVertex2);

                    pfv.AddUnique(pVertex2);
                }

                IwPolyFace pNgonFace = null;
                // The gathered corner list, in fin order, becomes one polygon face; a null shell
                // is passed for every facet.
                pBrep.CreateNGonFromVertices(pStartShell, pfv, out pNgonFace);
            }

            // Returned without sewing, so each facet stands alone with its own vertices.
            return pBrep;
        }

        /// <summary>
        /// Tessellates the whole body, turns every facet into its own n-gon, then sews the facets
        /// so that coincident edges are joined into one connected mesh. The facet-building loop
        /// matches GetTessellationMeshFromFace, except that it runs over every facet index from 0
        /// to count−1 instead of one face's list.
        /// </summary>
        public static IwPolyBrep GetTessellationMesh(SolidWorks.Interop.sldworks.Tessellation tess)
        {
            IwPolyBrep pBrep = new IwPolyBrep(IwMath.EffectiveZero);
            IwPolyShell pStartShell = null;
            // The facet map is requested before Tessellate, as in the per-face variant.
            tess.NeedFaceFacetMap = true;
            tess.MatchType = 0;
            tess.Tessellate();
            int numFacets = tess.GetFacetCount();
            int numVert = tess.GetVertexCount();

            // Every facet in the tessellation is visited, regardless of which face it belongs to.
            for (int i = 0; i < numFacets; ++i)
            {
                IwTArray<IwPolyVertex> pfv = new IwTArray<IwPolyVertex>();
                int[] vertFins = (int[])tess.GetFacetFins(i);

                // Three fins per triangle; both ends of each fin are offered, and AddUnique drops
                // a vertex that is already listed.
                for (int j = 0; j < 3; ++j)
                {
                    int[] finvertices = (int[])tess.GetFinVertices(vertFins[j]);
                    double[] vert1 = (double[])tess.GetVertexPoint(finvertices[0]);
                    double[] vert2 = (double[])tess.GetVertexPoint(finvertices[1]);

                    IwPolyVertex pVertex1 = null;
                    pBrep.MakeStandalonePolyVertex(new IwVector3d(vert1[0], vert1[1], vert1[2]), IwMath.EffectiveZero, out pVertex1);

                    pfv.AddUnique(pVertex1);

                    IwPolyVertex pVertex2 = null;
                    pBrep.MakeStandalonePolyVertex(new IwVector3d(vert2[0], vert2[1], vert2[2]), IwMath.EffectiveZero, out pVertex2);

                    pfv.AddUnique(pVertex2);
                }

                IwPolyFace pNgonFace = null;
                // Each facet is created on its own; joining neighbours is left to the sew step
                // below.
                pBrep.CreateNGonFromVertices(pStartShell, pfv, out pNgonFace);
            }

            // Heal incorrect trim loop orientations 
            int iNumFaceEdges, iNumLoopEdges;
            // The sew tolerance is read back from the brep itself, whose constructor received
            // IwMath.EffectiveZero.
            double dSewTol = pBrep.GetTolerance();
            // Sewing runs only after all facets exist, since it can only join edges of faces
            // already in the brep. The two edge counts it reports are not used further.
            pBrep.Sew(dSewTol, true, false, false, out iNumFaceEdges, out iNumLoopEdges, true, false, null, true);

            return pBrep;
        }

        /// <summary>
        /// Reads the sketch behind the most recent selection in the active document and returns its
        /// contour geometry as a flat list of line segments, stored as start/end point pairs,
        /// together with the sketch's frame. Returns null when no document is open, editing mode is
        /// off, nothing usable is selected, no Feature can be found for the sketch, or no segment
        /// is produced.
        /// </summary>
        public static SketchData GetSWSketchData(SketchParameters input)
        {
            SketchData result = null;
            SolidWorks.Interop.sldworks.ModelDoc2 swMod = SubdivisionEditor.Addin.ActiveModDoc;

            // Both conditions must hold; otherwise result stays null and is returned at the end.
            if (swMod != null && OpenContext.IsEditingMode)
            {
                SolidWorks.Interop.sldworks.SelectionMgr pSwSelMgr = swMod.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;
                // A mark of −1 counts selections regardless of their mark.
                int selectedObjectCount = pSwSelMgr.GetSelectedObjectCount2(-1);

                if (selectedObjectCount > 0)
                {
                    // Selection indices start at 1, so passing the count picks the last selected
                    // object.
                    object pSelectedObject = pSwSelMgr.GetSelectedObject6(selectedObjectCount, -1);

                    if (pSelectedObject != null)
                    {
                        // The type is read with the same index, so it describes the same object
                        // fetched above.
                        swSelectType_e swType = (swSelectType_e)pSwSelMgr.GetSelectedObjectType3(selectedObjectCount, -1);
                        object swSketchObject = null;

                        // A whole sketch is used as-is, while a selected segment or point leads to
                        // its owning sketch. Any other selection type leaves swSketchObject null,
                        // and the method then returns null.
                        switch (swType)
                        {
                            case swSelectType_e.swSelSKETCHES:
                                swSketchObject = pSelectedObject;
                                break;
                            case swSelectType_e.swSelSKETCHSEGS:
                            case swSelectType_e.swSelEXTSKETCHSEGS:
                                SolidWorks.Interop.sldworks.SketchSegment pSwSketchSeg = pSelectedObject as SolidWorks.Interop.sldworks.SketchSegment;
                                swSketchObject = pSwSketchSeg.GetSketch();
                                break;
                            case swSelectType_e.swSelSKETCHPOINTS:
                            case swSelectType_e.swSelEXTSKETCHPOINTS:
                                SolidWorks.Interop.sldworks.SketchPoint pSwSketchPoint = pSelectedObject as SolidWorks.Interop.sldworks.SketchPoint;
                                swSketchObject = pSwSketchPoint.GetSketch();
                                break;
                            default:
                                break;
                        }

                        if (swSketchObject != null)
                        {
                            // The Feature is taken from the selection itself first, and only if
                            // that fails from the sketch object found above. If neither cast
                            // succeeds there is nothing to read, so null is returned early.
                            SolidWorks.Interop.sldworks.Feature pSwSketchFeat = pSelectedObject as SolidWorks.Interop.sldworks.Feature;
                            if (pSwSketchFeat == null)
                            {
                                pSwSketchFeat = swSketchObject as SolidWorks.Interop.sldworks.Feature;
                                if (pSwSketchFeat == null)
                                {
                                    return null;
                                }
                            }

                            SolidWorks.Interop.sldworks.Sketch swSketch = (SolidWorks.Interop.sldworks.Sketch)pSwSketchFeat.GetSpecificFeature2();
                            SolidWorks.Interop.sldworks.MathTransform pSwXform = swSketch.ModelToSketchTransform;
                            // sketchLines and the contour count feed only the rectangle test
                            // below; contourCurves is overwritten per contour inside the loop.
                            int sketchLines = swSketch.GetLineCount2(1);
                            int contourCurves = swSketch.GetContourEdgeCount();
                            int arcs = swSketch.GetArcCount();

                            int contourCount = swSketch.GetSketchContourCount();

                            // The rectangle flag becomes true only for a single closed contour
                            // made of exactly four edges, in a sketch with exactly four lines.
                            // main_curves records whether any circle, B-curve or ellipse edge was
                            // sampled.
                            bool swOriginal_rectangle = false;
                            bool main_curves = false;

                            // handle closed-loop sketches
                            int numSegments = input.numSegments;

                            ClosedLoopSetting conversionType = input.conversionType;
                            bool overSamp = input.overrideSampling;
                            bool midplane = input.midPlane;
                            // Segment budget for a full closed curve: any mode other than Base
                            // uses 60, and Base uses 8 unless overrideSampling is set, in which
                            // case the caller's numSegments is kept. For example, Base with
                            // override and numSegments 24 samples a full circle at 24 points.
                            if (conversionType != ClosedLoopSetting.Base)
                            {
                                numSegments = 60;
                            }
                            else if (conversionType == ClosedLoopSetting.Base && !overSamp)
                            {
                                numSegments = 8;
                            }

                            // The base count is kept apart because numSegments is reassigned for
                            // each curve below, and each curve starts again from this value.
                            int NUM_SEGMENTS = numSegments;

                            object pXRotate = null;
                            object pYRotate = null;
                            object pZRotate = null;
                            object pTrans = null;
                            double scale = 0.0;
                            // This is the model-to-sketch frame; its Z axis, X and Y arrays and
                            // origin are handed to SketchData at the end.
                            pSwXform.GetData2(ref pXRotate, ref pYRotate, ref pZRotate, ref pTrans, ref scale);

                            MathVector pXRot = pXRotate as MathVector;
                            MathVector pYRot = pYRotate as MathVector;
                            MathVector pZRot = pZRotate as MathVector;
                            MathVector pOrigin = pTrans as MathVector;

                            double[] xAxis = (double[])pXRot.ArrayData;
                            double[] yAxis = (double[])pYRot.ArrayData;
                            double[] zAxis = (double[])pZRot.ArrayData;
                            double[] org = (double[])pOrigin.ArrayData;

                            IwVector3d ivX = new IwVector3d(xAxis[0], xAxis[1], xAxis[2]);
                            IwVector3d ivY = new IwVector3d(yAxis[0], yAxis[1], yAxis[2]);
                            IwVector3d ivZ = new IwVector3d(zAxis[0], zAxis[1], zAxis[2]);
                            IwVector3d ivOrigin = new IwVector3d(org[0], org[1], org[2]);

                            // new implementation which stores the point coordinates in SketchData instead of PxS
                            SolidWorks.Interop.sldworks.MathTransform invXformInv = pSwXform.IInverse();

                            object pInvXRotate = null;
                            object pInvYRotate = null;
                            object pInvZRotate = null;
                            object pInvTrans = null;
                            double invScale = 0.0;
                            invXformInv.GetData2(ref pInvXRotate, ref pInvYRotate, ref pInvZRotate, ref pInvTrans, ref invScale);

                            MathVector pInvXRot = pInvXRotate as MathVector;
                            MathVector pInvYRot = pInvYRotate as MathVector;
                            MathVector pInvZRot = pInvZRotate as MathVector;
                            MathVector pInvOrigin = pInvTrans as MathVector;

                            double[] invXAxis = (double[])pInvXRot.ArrayData;
                            double[] invYAxis = (double[])pInvYRot.ArrayData;
                            double[] invZAxis = (double[])pInvZRot.ArrayData;
                            double[] invOrg = (double[])pInvOrigin.ArrayData;

                            IwVector3d ivInvX = new IwVector3d(invXAxis[0], invXAxis[1], invXAxis[2]);
                            IwVector3d ivInvY = new IwVector3d(invYAxis[0], invYAxis[1], invYAxis[2]);
                            IwVector3d ivInvZ = new IwVector3d(invZAxis[0], invZAxis[1], invZAxis[2]);

                            object pArray = invXformInv.ArrayData;
                            object pEdges = swSketch.GetContourEdges(pArray);
                            object[] pSwEdges = (object[])pEdges;

                            object pContours = swSketch.GetSketchContours();
                            object[] pEdgeContours = (object[])pContours;

                            // Flat list of segment end points: entries 2n and 2n+1 form one
                            // segment, for lines and sampled curves alike.
                            IwTArray<IwVector3d> pPointArray = new IwTArray<IwVector3d>();

                            // Contours are taken in the order the sketch reports them, and edges
                            // within each contour in that contour's order. Each edge appends whole
                            // segments only, so the list length stays even.
                            for (int i = 0; i < contourCount; ++i)
                            {
                                SolidWorks.Interop.sldworks.SketchContour pSketchContour = pEdgeContours[i] as SolidWorks.Interop.sldworks.SketchContour;
                                contourCurves = pSketchContour.GetEdgesCount();

                                object pLoopEdges = pSketchContour.GetEdges();
                                object[] pContourEdges = (object[])pLoopEdges;

                                // The rectangle test runs once, on the first contour only.
                                if (i == 0)
                                {
                                    swOriginal_rectangle = false;
                                    if (sketchLines == 4 && contourCount == 1)
                                    {
                                        if (pSketchContour.IsClosed() && sketchLines == contourCurves)
                                        {
                                            swOriginal_rectangle = true;
                                        }
                                    }
                                }

                                for (int j = 0; j < contourCurves; ++j)
                                {
                                    SolidWorks.Interop.sldworks.Edge pEdge = pContourEdges[j] as SolidWorks.Interop.sldworks.Edge;
                                    SolidWorks.Interop.sldworks.Curve pCurve = (SolidWorks.Interop.sldworks.Curve)pEdge.GetCurve();
                                    SolidWorks.Interop.sldworks.CurveParamData pCurveParams = (SolidWorks.Interop.sldworks.CurveParamData)pEdge.GetCurveParams3();
                                    swCurveTypes_e pCurveType = (swCurveTypes_e)pCurveParams.CurveType;

                                    double uMax = pCurveParams.UMaxValue;
                                    double uMin = pCurveParams.UMinValue;
                                    // Start and end stay at the zero vector when the edge has no
                                    // such vertex. A missing start vertex is what sends circles,
                                    // B-curves and ellipses to the closed-curve branch below.
                                    IwVector3d startVertex = IwVector3d.Zero;
                                    IwVector3d endVertex = IwVector3d.Zero;

                                    // Start vertex (model space)
                                    object pStartVertex = pEdge.GetStartVertex();
                                    if (pStartVertex != null)
                                    {
                                        SolidWorks.Interop.sldworks.IVertex pSwStartVertex = pStartVertex as SolidWorks.Interop.sldworks.IVertex;
                                        double[] startVert = (double[])pSwStartVertex.GetPoint();
                                        startVertex = new IwVector3d(startVert[0], startVert[1], startVert[2]);
                                    }

                                    // End vertex (model space)
                                    object pEndVertex = pEdge.GetEndVertex();
                                    if (pEndVertex != null)
                                    {
                                        SolidWorks.Interop.sldworks.IVertex pSwEndVertex = pEndVertex as SolidWorks.Interop.sldworks.IVertex;
                                        double[] endVert = (double[])pSwEndVertex.GetPoint();
                                        endVertex = new IwVector3d(endVert[0], endVert[1], endVert[2]);
                                    }

                                    // Parameter span of the edge, used both to place samples and,
                                    // for open curves, to scale the segment count.
                                    double range = uMax - uMin;

                                    // Spline-on-surface, constant-parameter, trimmed and any
                                    // unlisted curve types add nothing, so such edges contribute
                                    // no segments.
                                    switch (pCurveType)
                                    {
                                        case swCurveTypes_e.SPCURVE_TYPE:
                                            break;
                                        case swCurveTypes_e.CONSTPARAM_TYPE:
                                            break;
                                        case swCurveTypes_e.TRIMMED_TYPE:
                                            break;
                                        case swCurveTypes_e.CIRCLE_TYPE:
                                        case swCurveTypes_e.BCURVE_TYPE:
                                            // With no start vertex the curve is treated as a
                                            // closed loop and sampled with the full base count.
                                            if (pStartVertex == null)
                                            {
                                                numSegments = NUM_SEGMENTS;
                                                int curveStart = pPointArray.GetSize();
                                                for (int k = 0; k < numSegments; ++k)
                                                {
                                                    // Parameters run from 0 to range·(n−1)/n in even
                                                    // steps. With n = 8 that gives eight samples, and
                                                    // with the doubling and closing point below the
                                                    // curve produces 1 + 2·7 + 1 = 16 entries, that is,
                                                    // 8 segments.
                                                    double pointValue = ((double)k / (double)numSegments) * range;
                                                    object pEvalPoint = pCurve.Evaluate2(pointValue, 0);
                                                    double[] pEval = (double[])pEvalPoint;

                                                    IwVector3d p1 = new IwVector3d(pEval[0], pEval[1], pEval[2]);

                                                    // pPointArray holds segments as consecutive
                                                    // start/end pairs. Every sampled point except the
                                                    // very first of this curve is added twice, so it ends
                                                    // one segment and begins the next.
                                                    if (pPointArray.GetSize() > curveStart)
                                                        pPointArray.Add(p1);

                                                    pPointArray.Add(p1);

                                                    // After the last sample, this curve's first point is
                                                    // appended to finish the closing pair, so a full
                                                    // circle or closed spline is returned as a closed
                                                    // polyline.
                                                    if (k == numSegments - 1)
                                                        pPointArray.Add(pPointArray[curveStart]);
                                                }
                                            }
                                            else
                                            {
                                                // sample arcs in proportion to the SW segment count
                                                double arcRadius = range / (2 * System.Math.PI);
                                                // The segment count scales with the edge's share of
                                                // a full turn of parameter: range/(2π) times the
                                                // base count, rounded. For a half arc with range π
                                                // and base 60 this gives round(0.5·60) = 30. With
                                                // base 8 and range 0.5 it gives round(0.64) = 1,
                                                // which the floor below raises to 3.
                                                numSegments = (int)Math.Round(arcRadius * NUM_SEGMENTS);

                                                // At least three segments, so even a short arc is
                                                // drawn bent rather than as a single chord.
                                                if (numSegments < 3) numSegments = 3;

                                                // the start vertex should always be added
                                                pPointArray.Add(startVertex); // draw the start vertex

                                                // then sample all but the end vertex which we do as well
                                                for (int k = 1; k < numSegments; ++k)
                                                {
                                                    // Interior samples only, at uMin plus k/n of the
                                                    // range for k = 1 to n−1. The two ends come from the
                                                    // edge vertices, so the polyline meets neighbouring
                                                    // edges at their exact shared points. Each interior
                                                    // point is added twice, closing one pair and opening
                                                    // the next, which gives 1 + 2(n−1) + 1 = 2n entries
                                                    // for n segments.
                                                    double pointValue = uMin + ((double)k / (double)numSegments) * range;
                                                    object pEvalPoint = pCurve.Evaluate2(pointValue, 0);
                                                    double[] pEval = (double[])pEvalPoint;
                                                    IwVector3d p1 = new IwVector3d(pEval[0], pEval[1], pEval[2]);

                                                    pPointArray.Add(p1);
                                                    pPointArray.Add(p1);
                                                }

                                                // draw the end vertex
                                                pPointArray.Add(endVertex);
                                            }
                                            main_curves = true;
                                            break;
                                        case swCurveTypes_e.ELLIPSE_TYPE:
                                            // Ellipses follow the same closed and open sampling as
                                            // circles and B-curves, including the full-count
                                            // closed loop.
                                            if (pStartVertex == null)
                                            {
                                                numSegments = NUM_SEGMENTS;
                                                int curveStart = pPointArray.GetSize();
                                                for (int k = 0; k < numSegments; ++k)
                                                {
                                                    double pointValue = ((double)k / (double)numSegments) * range;
                                                    object pEvalPoint = pCurve.Evaluate2(pointValue, 0);
                                                    double[] pEval = (double[])pEvalPoint;

                                                    IwVector3d p1 = new IwVector3d(pEval[0], pEval[1], pEval[2]);

                                                    // Point doubling and the closing pair work as
                                                    // described for the closed circle branch above.
                                                    if (pPointArray.GetSize() > curveStart)
                                                        pPointArray.Add(p1);

                                                    pPointArray.Add(p1);

                                                    if (k == numSegments - 1)
                                                        pPointArray.Add(pPointArray[curveStart]);
                                                }
                                            }
                                            else
                                            {
                                                // sample arcs in proportion to the SW segment count
                                                double arcRadius = range / (2 * System.Math.PI);
                                                // The same share-of-2π scaling and floor of three
                                                // apply as for arcs; for example, range 2 with base
                                                // 60 gives round(19.1) = 19 segments.
                                                numSegments = (int)Math.Round(arcRadius * NUM_SEGMENTS);

                                                if (numSegments < 3) numSegments = 3;

                                                // the start vertex should always be added
                                                pPointArray.Add(startVertex); // draw the start vertex

                                                // then sample all but the end vertex which we do as well
                                                for (int k = 1; k < numSegments; ++k)
                                                {
                                                    double pointValue = uMin + ((double)k / (double)numSegments) * range;
                                                    object pEvalPoint = pCurve.Evaluate2(pointValue, 0);
                                                    double[] pEval = (double[])pEvalPoint;
                                                    IwVector3d p1 = new IwVector3d(pEval[0], pEval[1], pEval[2]);

                                                    pPointArray.Add(p1);
                                                    pPointArray.Add(p1);
                                                }

                                                // draw the end vertex
                                                pPointArray.Add(endVertex);
                                            }

                                            // Marks the sketch as containing curved geometry for
                                            // SketchData.
                                            main_curves = true;
                                            break;
                                        case swCurveTypes_e.LINE_TYPE:
                                            // A line edge is already one segment, so its two
                                            // vertices form one pair with no sampling.
                                            pPointArray.Add(startVertex);
                                            pPointArray.Add(endVertex);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }

                            // A sketch whose contours held only unsupported curve types yields no
                            // points, and null is returned rather than an empty SketchData.
                            if (pPointArray.Size == 0)
                                return null;

                            // Points are in model space, as read from edge vertices and curve
                            // evaluation. The forward frame's axes and origin and the inverse Z
                            // axis are passed along with them.
                            result = new SketchData(pPointArray, ivZ, ivInvZ, xAxis, yAxis, org, swOriginal_rectangle, main_curves);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the shared static counter back to zero; being static, the change is seen by every
        /// later use in the process.
        /// </summary>
        public static void ResetFaceID()
        {
            swFaceID = 0;
        }
    }
}
