/*
 * Builds a subdivision control mesh from the sampled segments of a sketch, and shows the build
 * options as a small panel: solid or planar mode, mid plane, and sample density. Every option
 * change updates the fields. It then either fetches the sketch samples again through
 * SwUtilities.GetSWSketchData (ResampleSketch) or only asks for a rebuild with UpdatePrimitive.
 * UpdateInternal, the rebuild override, replaces the subD's control mesh. CreateSubdFromSketchData
 * chains the sampled segment endpoints into one point loop with OrderPoints, then makes either a
 * planar n-gon face or an n-gon extruded into a capped solid. SketchData carries the samples and
 * the frame and offset vectors from the fetch to the build. A failed fetch at start disables the
 * panel until a later fetch succeeds, and a failed later fetch keeps the last data.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using static SolidWorksImporter.SubdivisionEditor;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.Platform;
using TeltaZo.IwGeometry;
using TeltaZo.Poly;

namespace SolidWorksImporter
{
    public class UISketchOptionsGroup : UIPrimitiveBase
    {
        /// <summary>
        /// Segment count passed to the sketch sampler; it starts at 4, and the slider never sets it
        /// below 3.
        /// </summary>
        private int m_numSegments;
        private bool m_overrideSampling;
        /// <summary>
        /// Conversion mode chosen in the panel; a single build may override it for open sketches
        /// without changing this field.
        /// </summary>
        private ClosedLoopSetting m_conversionType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TrackBar segmentsSlider;
        private System.Windows.Forms.RadioButton capRadio;
        private System.Windows.Forms.CheckBox overrideSamples;
        private System.Windows.Forms.CheckBox midPlaneCheck;
        private System.Windows.Forms.RadioButton baseRadio;
        /// <summary>
        /// Most recent successful sketch fetch; it is null only until the first fetch succeeds,
        /// because ResampleSketch never replaces it with null.
        /// </summary>
        private SketchData m_SketchData;
        /// <summary>
        /// The controls must exist before InitUI sets their tooltips, and InitCreation runs last
        /// because it may disable those controls and it builds the first mesh.
        /// </summary>
        public UISketchOptionsGroup(VPGASubDObject subD)
        {
            m_subD = subD;
            InitializeComponent();
            this.BackColor = Addin.backColor;
            InitUI();
            InitCreation();            
        }

        private void InitUI()
        {
            IwToolTip toolTip = new IwToolTip();
            toolTip.SetToolTip(capRadio, "Create solid subD from sketch.");
            toolTip.SetToolTip(baseRadio, "Create planar subD from sketch.");
            toolTip.SetToolTip(midPlaneCheck, "Extrude from mid plane when creating a solid from sketch.");
            toolTip.SetToolTip(overrideSamples, "Override sample density for sketch segments with curvature.");
            toolTip.SetToolTip(segmentsSlider, "Adjust the sample density.");           
            // Capped solid is the default mode and the sample-density controls are only turned on
            // in planar mode, so they start disabled.
            segmentsSlider.Enabled = false;
            overrideSamples.Enabled = false;          
        }

        /// <summary>
        /// Turns every option on or off, then applies the mode rule again: in solid mode the sample
        /// controls stay off, and in planar mode the mid-plane box stays off. With enable false,
        /// both tests fail on baseRadio.Enabled, so everything stays disabled.
        /// </summary>
        private void EnableUI(bool enable=true)
        {
            midPlaneCheck.Enabled = enable;
            capRadio.Enabled = enable;
            baseRadio.Enabled = enable;
            segmentsSlider.Enabled = enable;
            overrideSamples.Enabled = enable;

            if (baseRadio.Enabled && !baseRadio.Checked) //Only edit match these options if base radio button is enabled
            {
                segmentsSlider.Enabled = false;
                overrideSamples.Enabled = false;
            }
            else if (baseRadio.Enabled && baseRadio.Checked)
            {
                midPlaneCheck.Enabled = false;
            }
        }

        /// <summary>
        /// Resets the options to their defaults, fetches the sketch once and builds the first mesh.
        /// With no sketch available, the green check is cleared and the panel disabled, and the
        /// rebuild draws nothing because UpdateInternal skips null data.
        /// </summary>
        private void InitCreation()
        {
            m_numSegments = 4;
            m_overrideSampling = false;
            m_midPlane = false;
            m_isRotated = false;
            m_rotationAngle = 0.0;
            m_conversionType = ClosedLoopSetting.CappedSolid;

            SketchParameters sketchParameters = new SketchParameters(m_numSegments, m_overrideSampling, m_midPlane, m_conversionType);
            m_SketchData = SwUtilities.GetSWSketchData(sketchParameters);
            if (m_SketchData == null)
            {
                Addin.sketchPage.SetGreenCheck(false);
                EnableUI(false);
            }
            m_resizer = new ViewportResizer();
            UpdatePrimitive(true);
        }

        /// <summary>
        /// A null fetch is ignored, so the last mesh stays. A success after an earlier failure
        /// restores the green check and enables the panel before rebuilding.
        /// </summary>
        private void ResampleSketch()
        {
            SketchParameters sketchParameters = new SketchParameters(m_numSegments, m_overrideSampling, m_midPlane, m_conversionType);
            SketchData data = SwUtilities.GetSWSketchData(sketchParameters);
            if (data != null)
            {
                if (m_SketchData == null)
                {
                    Addin.sketchPage.SetGreenCheck(true);
                    EnableUI(true);
                }
                m_SketchData = data;              
                UpdatePrimitive(true);
            }            
        }

        private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            if (check == this.midPlaneCheck)
            {
                m_midPlane = check.Checked;
                UpdatePrimitive(true);
            }
        
        }

        private void capRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton; 
            if (radio != null && radio == this.capRadio)
            {
                // Only the button being checked acts. The uncheck event raised when the other
                // button is cleared fails this test in that button's handler, so each mode switch
                // rebuilds once.
                if (radio.Checked)
                {
                    m_conversionType = ClosedLoopSetting.CappedSolid;
                    baseRadio.Checked = false;

                    midPlaneCheck.Enabled = true;
                    overrideSamples.Enabled = false;
                    segmentsSlider.Enabled = false;  

                    // The fetch parameters include the conversion type, so a sketch with round
                    // segments is fetched again for the new mode; otherwise the current samples
                    // are rebuilt.
                    if (m_SketchData.m_hasRoundSegments)
                    {
                        ResampleSketch();
                    }
                    else
                    {
                        UpdatePrimitive(true);
                    }
                } 
            }           
            
        }

        private void baseRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;           
            if (radio != null && radio == this.baseRadio)
            {
                if (radio.Checked)
                {
                    m_conversionType = ClosedLoopSetting.Base;
                    capRadio.Checked = false;

                    midPlaneCheck.Enabled = false;                
                    // Sample-density controls are offered only for sketches with round segments.
                    if (m_SketchData.m_hasRoundSegments)
                    {
                        overrideSamples.Enabled = true;
                        segmentsSlider.Enabled = true;
                        ResampleSketch();
                    }
                    else
                    {
                        UpdatePrimitive(true);
                    }                        
                }
            }            
        }

        private void overrideSamples_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box != null)
            {
                // The slider can be used only while the override is on, and each toggle fetches
                // again with the new flag.
                segmentsSlider.Enabled = box.Checked;
                m_overrideSampling = box.Checked;
                ResampleSketch();
            }            
        }

        private void segmentsSlider_Scroll(object sender, EventArgs e)
        {
            TrackBar slider = sender as TrackBar;
            if (slider != null)
            {
                // Values below 3 are raised to 3. With the slider's 0 to 80 range, 1 becomes 3 and
                // 40 stays 40.
                m_numSegments = Math.Max(3, slider.Value);
                ResampleSketch();
            }
        }

        /// <summary>
        /// Entry point for a sketch change from outside the panel; it fetches again with the
        /// current options.
        /// </summary>
        public override void SetSketch()
        {           
            ResampleSketch();
        }

        protected override void UpdateInternal()
        {
            if (m_SketchData != null)
            {
                // The old control mesh is released and the new, still empty brep is installed with
                // unique IDs before it is filled, so CreateSubdFromSketchData builds straight into
                // the subD's mesh.
                IwPolyBrep myBrep = new IwPolyBrep(IwMath.EffectiveZeroSquareRoot);
                if (m_subD.SubDExec.ControlMesh != null)
                {
                    m_subD.SubDExec.ControlMesh.Dispose();
                    m_subD.SubDExec.ControlMesh = null;
                }
                if (m_subD.SubDExec.ControlMesh == null)
                {
                    myBrep.IDMappersGenerateUniqueIDs();
                    m_subD.SubDExec.ControlMesh = myBrep;
                }                             
                CreateSubdFromSketchData(myBrep);
                // Planar results show the control cage along with the limit surface; solids show
                // only the limit surface.
                if (m_conversionType == ClosedLoopSetting.Base)
                {
                    m_subD.DisplayMode = DisplayMode.ControlAndLimit;
                }
                else
                {
                    m_subD.DisplayMode = DisplayMode.LimitOnly;
                }
            }
        }

        /// <summary>
        /// Chains the sample points into an ordered loop, then builds either a planar n-gon or an
        /// extruded capped solid into myBrep. The extrusion thickness is the average edge length of
        /// the vertex loop.
        /// </summary>
        private void CreateSubdFromSketchData(IwPolyBrep myBrep)
        {
            bool wasItClosed = true;
            double standardDistanceBetweenPoints = 0.0;
            double thickness = 0.0;
            IwTArray<IwVector3d> points = OrderPoints(m_SketchData.m_SamplePoints, out wasItClosed);
            ClosedLoopSetting conversionType = m_conversionType;
            // OrderPoints reports false both for open chains and for segments that don't connect;
            // in the second case points is empty.
            if (!wasItClosed)
            {
                // This forces the solid path for this build only; the user's conversion choice in
                // the field is kept for later updates.
                m_SketchData.m_isSketchFourSidedBox = false; //no wraparound so can't be box.
                conversionType = ClosedLoopSetting.CappedSolid;
            }
            double tolerance = myBrep.GetTolerance();
            IwTArray<IwPolyVertex> vertexStore;
            // Solid path. Because the box flag is cleared for open sketches, any open or
            // disconnected sketch takes the extent-rectangle branch below.
            if (conversionType != ClosedLoopSetting.Base)
            {                               
                // Reversed so the n-gon is built with the opposite winding to the planar path.
                points.ReverseArray();
                vertexStore = new IwTArray<IwPolyVertex>();                             
                // A four-sided box keeps its own corner points as the base of the extrusion.
                if (m_SketchData.m_isSketchFourSidedBox)
                {
                    standardDistanceBetweenPoints = 0.0;
                    thickness = 0.0;
                    for (int i = 0; i < points.GetSize(); i++)
                    {
                        IwPolyVertex vertexMake = null;
                        if (i < points.GetSize() - 1)
                        {
                            standardDistanceBetweenPoints += points[i].DistanceBetween(points[i + 1]);
                        }
                        else if (wasItClosed)
                        {
                            standardDistanceBetweenPoints += points[i].DistanceBetween(points[0]);
                        }
                        myBrep.MakeStandalonePolyVertex(points[i], tolerance, out vertexMake);
                        vertexStore.Add(vertexMake);
                    }
                    // Average edge length becomes the extrusion distance: a 10 by 10 square
                    // sampled as 4 points has perimeter 40, giving thickness 10.
                    thickness = standardDistanceBetweenPoints / points.GetSize();
                    // With mid plane on, each base vertex is moved half the thickness against
                    // m_OffsetVectorInv before extruding.
                    if (m_midPlane)
                    {
                        for (int j = 0; j < vertexStore.GetSize(); j++)
                        {
                            IwPolyVertex tempVertex = vertexStore[j];
                            tempVertex.Point = tempVertex.Point + m_SketchData.m_OffsetVectorInv * thickness * 0.5 * -1;
                        }
                    }
                }
                else
                {
                    // Any other sketch is replaced by a rectangle. Its sample points are mapped
                    // through the placement built from m_PtTrans, m_PtX and m_PtY, and their
                    // bounding box is taken in that frame.
                    IwExtent3d myExt = new IwExtent3d();
                    myExt.Init();
                    IwVector3d dX = new IwVector3d(m_SketchData.m_PtX[0], m_SketchData.m_PtX[1], m_SketchData.m_PtX[2]);
                    IwVector3d dY = new IwVector3d(m_SketchData.m_PtY[0], m_SketchData.m_PtY[1], m_SketchData.m_PtY[2]);
                    IwAxis2Placement placement = new IwAxis2Placement(new IwVector3d(m_SketchData.m_PtTrans[0], m_SketchData.m_PtTrans[1], m_SketchData.m_PtTrans[2]), dX, dY);

                    for (int k = 0; k < m_SketchData.m_SamplePoints.GetSize(); k++)
                    {
                        IwVector3d tempPt = m_SketchData.m_SamplePoints[k];
                        placement.TransformPoint(tempPt, out tempPt);
                        myExt.AddPoint3d(tempPt);
                    }

                    // Four corners of the extent in the placed frame, visited in order around the
                    // rectangle.
                    IwVector3d[] corners = new IwVector3d[4];
                    ComputeFourCornersOfExtent(myExt, corners, m_SketchData.m_OffsetVector);
                    for (int l = 0; l < 4; l++)
                    {
                        IwPolyVertex vertexMake = null;
                        myBrep.MakeStandalonePolyVertex(corners[l], tolerance, out vertexMake);
                        vertexStore.Add(vertexMake);
                    }

                    // Every vertex of the fresh brep, here the four corners, is mapped back by the
                    // inverse placement into the frame of the sample points.
                    IwTArray<IwPolyVertex> everyVertex = new IwTArray<IwPolyVertex>();
                    myBrep.GetPolyVertices(everyVertex);
                    for (int m = 0; m < everyVertex.GetSize(); m++)
                    {
                        IwPolyVertex tempVertex = everyVertex[m];
                        IwVector3d unRotate = new IwVector3d();
                        placement.Invert().TransformPoint(tempVertex.Point, out unRotate);
                        tempVertex.Point = unRotate;
                    }

                    // Thickness is the closed perimeter divided by the vertex count; for a 20 by
                    // 10 rectangle that is 60 / 4 = 15. It is rewritten on each pass, and the last
                    // pass holds the full result.
                    standardDistanceBetweenPoints = 0.0;
                    thickness = 0.0;
                    for (int n = 0; n < vertexStore.GetSize(); n++)
                    {
                        if (n < vertexStore.GetSize() - 1)
                        {
                            standardDistanceBetweenPoints += vertexStore[n].Point.DistanceBetween(vertexStore[n + 1].Point);
                        }
                        else
                        {
                            standardDistanceBetweenPoints += vertexStore[n].Point.DistanceBetween(vertexStore[0].Point);
                        }
                        thickness = standardDistanceBetweenPoints / vertexStore.GetSize();
                    }
                    if (m_midPlane)
                    {
                        for (int o = 0; o < vertexStore.GetSize(); o++)
                        {
                            IwPolyVertex tempVertex = vertexStore[o];
                            tempVertex.Point = tempVertex.Point + m_SketchData.m_OffsetVectorInv * thickness * 0.5 * -1;
                        }
                    }

                }
               
                double zDepth = 0.0; // For freshtruded mesh
                IwPolyFace extrudeFace = null; // For Extrusion  
                int numOriginallySewn = 0;
                int numAfterSewing = 0;
                IwPolyShell nGonTarget = null;
                IwTArray<IwPolyEdge> polyEdgeStore = new IwTArray<IwPolyEdge>(); // For NGon Edge Extraction
                // The vertex loop becomes one n-gon face, which is sewn before the extrusion.
                myBrep.CreateNGonFromVertices(nGonTarget, vertexStore, out polyEdgeStore);
                myBrep.Sew(tolerance, true, false, false, out numOriginallySewn, out numAfterSewing);

                if (conversionType != ClosedLoopSetting.Base)
                {
                    myBrep.CreateLoggers(); // Freshtruded Size
                    IwTArray<IwPolyFace> tempFaceStore = new IwTArray<IwPolyFace>();
                    myBrep.GetPolyFaces(tempFaceStore);
                    int tempFaceCount = tempFaceStore.GetSize();

                    IwTGroups<IwPolyFace> whereFacesGo = new IwTGroups<IwPolyFace>();
                    IwTArray<IwSplitMoveBridgePMO> pmoStore = new IwTArray<IwSplitMoveBridgePMO>();
                    // All faces are extruded together as one group, along their normals, by
                    // thickness, in one step; the loggers exist only around this call.
                    IwPolyModelingOperation.ExecuteInsetExtrudeBevel(myBrep, null, tempFaceStore, IwPolyFaceGroupingType.Together, IwMovementType.Along, 1, thickness, 0.0, 0.0, 1.0, IwNormalComputationType.FR, IwMagnitudeType.Number, pmoStore, whereFacesGo, ref zDepth);
                    pmoStore.Dispose();
                    whereFacesGo.Dispose();
                    myBrep.DeleteLoggers();
                }
                // The extrusion messes up the sewing before, so resew.
                numOriginallySewn = 0; 
                numAfterSewing = 0;
                myBrep.Sew(tolerance, true, true, true, out numOriginallySewn, out numAfterSewing);

                // Edges left with only one face after the extrusion are gathered and closed with a
                // new face, which caps the solid.
                IwTArray<IwPolyEdge> laminaEdgeStore = new IwTArray<IwPolyEdge>(); // n-gon for lamina edging.
                myBrep.GetLaminaPolyEdges(laminaEdgeStore);
                extrudeFace = null;
                myBrep.MakePolyFaceFromLaminaAndWireEdges(nGonTarget, laminaEdgeStore, out extrudeFace);
            }
            else // For base creation
            {
                // Planar path: one vertex per ordered point, joined into a single n-gon face.
                vertexStore = new IwTArray<IwPolyVertex>();
                standardDistanceBetweenPoints = 0.0;
                for (int i = 0; i < points.GetSize(); i++)
                {
                    IwPolyVertex vertexMake = null;
                    if (i < points.GetSize() - 1)
                    {
                        standardDistanceBetweenPoints += points[i].DistanceBetween(points[i + 1]);
                    }
                    else if (wasItClosed)
                    {
                        standardDistanceBetweenPoints += points[i].DistanceBetween(points[0]);
                    }
                    myBrep.MakeStandalonePolyVertex(points[i], tolerance, out vertexMake);
                    vertexStore.Add(vertexMake);
                }
                thickness = standardDistanceBetweenPoints / points.GetSize();

                IwPolyFace baseFace = null;
                int numOriginallySewn = 0;
                int numAfterSewing = 0;
                IwPolyShell nGonTarget = null;
                IwTArray<IwPolyEdge> polyEdgeStore = new IwTArray<IwPolyEdge>(); // For NGon Edge Extraction
                if (m_conversionType == ClosedLoopSetting.Base || (m_conversionType == ClosedLoopSetting.CappedSolid && wasItClosed == true))
                {
                    myBrep.CreateNGonFromVertices(nGonTarget, vertexStore, out baseFace);

                    if (baseFace != null)
                    {
                        IwVector3d polyOrientation = baseFace.GetNormal();

                        // When the offset points mostly along z, it is flipped before the test.
                        // The flip is applied to a local copy, so the stored SketchData vector
                        // stays the same across rebuilds.
                        IwVector3d offsetVector = m_SketchData.m_OffsetVector;
                        if (Math.Abs(m_SketchData.m_OffsetVector.z) > Math.Abs(m_SketchData.m_OffsetVector.x) && Math.Abs(m_SketchData.m_OffsetVector.z) > Math.Abs(m_SketchData.m_OffsetVector.y))
                        {
                            offsetVector = -m_SketchData.m_OffsetVector;
                        }
                       
                        // The face is reversed when its normal points along the adjusted offset.
                        // Example: offset (0,0,1) is z-dominant and becomes (0,0,-1); a face
                        // normal of (0,0,-1) gives a dot of 1, so it is turned to (0,0,1). Offset
                        // (1,0,0) is kept, so a normal of (1,0,0) is turned to (-1,0,0).
                        if (polyOrientation.Dot(offsetVector) > 0)
                        {
                            baseFace.ReverseOrientation();
                        }
                    }                  

                    myBrep.Sew(tolerance, true, false, false, out numOriginallySewn, out numAfterSewing);
                }

            }
        }

        /// <summary>
        /// Fills corners with four points of the extent, all with the third parameter at 1. The
        /// first two parameters visit (1,1), (0,1), (0,0), (1,0), where each pair differs from the
        /// next in one parameter, so the corners run around the rectangle.
        /// </summary>
        private void ComputeFourCornersOfExtent(IwExtent3d myExt, IwVector3d[] corners, IwVector3d offsetVector)
        {          
            IwVector3d startPt = myExt.Evaluate(1, 1, 1);
            corners[0] = startPt;

            startPt = myExt.Evaluate(0, 1, 1);
            corners[1] = startPt;

            startPt = myExt.Evaluate(0, 0, 1);
            corners[2] = startPt;

            startPt = myExt.Evaluate(1, 0, 1);
            corners[3] = startPt;           
        }

        /// <summary>
        /// Reads incomingPtList as pairs of segment endpoints and chains them into one polyline.
        /// Starting from the first pair, each pass looks for a pair with either end at the current
        /// last point and appends it in matching orientation. If nothing joins the first pair, that
        /// pair is flipped once so the chain can grow from its other end. Expects at least two
        /// points.
        /// </summary>
        private IwTArray<IwVector3d> OrderPoints(IwTArray<IwVector3d> incomingPtList, out bool isClosedLoop)
        {
            IwTArray<IwVector3d> ordered = new IwTArray<IwVector3d>();
            IwTArray<IwVector3d> incomingCopy = new IwTArray<IwVector3d>(incomingPtList);
            IwTArray<IwVector3d> tempStore = new IwTArray<IwVector3d>();

            ordered.Add(incomingCopy.GetFirst());
            incomingCopy.RemoveFirst();
            ordered.Add(incomingCopy.GetFirst());
            incomingCopy.RemoveFirst();

            bool reversed = false;

            while (incomingCopy.GetSize() > 0)
            {
                IwVector3d lastPt = ordered.GetLast();
                bool foundItem = false;
                for (int i = 0; i < incomingCopy.GetSize(); i = i + 2)
                {                    
                    if (lastPt.DistanceBetween(incomingCopy[i]) < IwMath.EffectiveZeroSquareRoot)
                    {          
                        ordered.Add(incomingCopy[i]);
                        incomingCopy.RemoveAt(i);
                        ordered.Add(incomingCopy[i]);
                        incomingCopy.RemoveAt(i);
                        foundItem = true;
                break;
                    }
                    else if (lastPt.DistanceBetween(incomingCopy[i + 1]) < IwMath.EffectiveZeroSquareRoot)
                    {
                        ordered.Add(incomingCopy[i + 1]);
                        incomingCopy.RemoveAt(i + 1);
                        ordered.Add(incomingCopy[i]);
                        incomingCopy.RemoveAt(i);
                        foundItem = true;                        
                break;
                    }
                }
                // Example: pairs A-B and C-A give A,B first; nothing meets B, so the chain becomes
                // B,A, then takes C-A reversed, giving B,A,A,C.
                if (!foundItem && !reversed && ordered.GetSize() == 2)
                {
                    IwVector3d reversePoint = ordered[0];
                    ordered.RemoveAt(0);
                    ordered.Add(reversePoint);
                    reversed = true;
                    foundItem = true;
                }
                // A pair that joins nowhere means the segments don't form one chain, so an empty
                // list is returned and the loop is reported open.
                if (!foundItem && incomingCopy.GetSize() > 0)
                {
                    //no more connected lines we're connected points
                    isClosedLoop = false;
                    return tempStore;
                }
            }
            isClosedLoop = IsClosedLoop(ordered);

            // Consecutive segments repeat their shared point, so RemoveDuplicates keeps one point
            // per joint.
            RemoveDuplicates(ordered, tempStore, isClosedLoop);           

            return tempStore;
        }

        /// <summary>
        /// A loop is closed when its first and last points lie within EffectiveZeroSquareRoot times
        /// the bounding-box diagonal, so the tolerance grows with the sketch: a diagonal twice as
        /// long doubles it.
        /// </summary>
        public bool IsClosedLoop(IwTArray<IwVector3d> tempPoints)
        {            
            // Check for duplicate end points to determine if it is a closed loop
            IwExtent3d myExt = new IwExtent3d();
            myExt.Init();
            int num = tempPoints.GetSize();
            for (int i = 0; i < num; i++)
            {
                myExt.AddPoint3d(tempPoints[i]);
            }
            double diag = myExt.Min.DistanceBetween(myExt.Max);
            if (tempPoints[0].DistanceBetween(tempPoints[tempPoints.GetSize() - 1]) < IwMath.EffectiveZeroSquareRoot * diag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the first point of each pair, which drops the repeated joint points. For the
        /// closed loop A,B,B,C,C,A the result is A,B,C; for the open chain A,B,B,C the last pair
        /// also adds its end point, giving A,B,C.
        /// </summary>
        public void RemoveDuplicates(IwTArray<IwVector3d> duplicatePoints, IwTArray<IwVector3d> finalList, bool isClosedLoop)
        {
            //Depending on if it is an open(false) or closed(true) curve will vary on which point is removed in the edge case. 
            int originalSize = duplicatePoints.GetSize();
            for (int i = 0; i < duplicatePoints.GetSize(); i = i + 2)
            {
                finalList.Add(duplicatePoints[i]);
                if (!isClosedLoop && i == originalSize - 2)
                {
                    finalList.Add(duplicatePoints[originalSize - 1]);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five option controls. capRadio starts checked to match the default
        /// capped-solid mode, and the slider starts disabled with a 0 to 80 range.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UISketchOptionsGroup));
            this.segmentsSlider = new System.Windows.Forms.TrackBar();
            this.capRadio = new System.Windows.Forms.RadioButton();
            this.overrideSamples = new System.Windows.Forms.CheckBox();
            this.midPlaneCheck = new System.Windows.Forms.CheckBox();
            this.baseRadio = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.segmentsSlider)).BeginInit();
            this.SuspendLayout();
            // 
            // segmentsSlider
            // 
            this.segmentsSlider.AutoSize = false;
            this.segmentsSlider.Enabled = false;
            this.segmentsSlider.Location = new System.Drawing.Point(22, 93);
            this.segmentsSlider.Maximum = 80;
            this.segmentsSlider.Name = "segmentsSlider";
            this.segmentsSlider.Size = new System.Drawing.Size(116, 23);
            this.segmentsSlider.TabIndex = 12;
            this.segmentsSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.segmentsSlider.Value = 6;
            this.segmentsSlider.Scroll += new System.EventHandler(this.segmentsSlider_Scroll);
            // 
            // capRadio
            // 
            this.capRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.capRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("capRadio.BackgroundImage")));
            this.capRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.capRadio.Checked = true;
            this.capRadio.Location = new System.Drawing.Point(7, 3);
            this.capRadio.Name = "capRadio";
            this.capRadio.Size = new System.Drawing.Size(35, 35);
            this.capRadio.TabIndex = 9;
            this.capRadio.TabStop = true;
            this.capRadio.UseVisualStyleBackColor = true;
            this.capRadio.CheckedChanged += new System.EventHandler(this.capRadio_CheckedChanged);
            // 
            // overrideSamples
            // 
            this.overrideSamples.AutoSize = true;
            this.overrideSamples.Location = new System.Drawing.Point(7, 70);
            this.overrideSamples.Name = "overrideSamples";
            this.overrideSamples.Size = new System.Drawing.Size(138, 17);
            this.overrideSamples.TabIndex = 10;
            this.overrideSamples.Text = "Override sample density";
            this.overrideSamples.UseVisualStyleBackColor = true;
            this.overrideSamples.CheckedChanged += new System.EventHandler(this.overrideSamples_CheckedChanged);
            // 
            // midPlaneCheck
            // 
            this.midPlaneCheck.AutoSize = true;
            this.midPlaneCheck.Location = new System.Drawing.Point(7, 48);
            this.midPlaneCheck.Name = "midPlaneCheck";
            this.midPlaneCheck.Size = new System.Drawing.Size(133, 17);
            this.midPlaneCheck.TabIndex = 8;
            this.midPlaneCheck.Text = "Mid Plane";
            this.midPlaneCheck.UseVisualStyleBackColor = true;
            this.midPlaneCheck.CheckedChanged += new System.EventHandler(this.midPlaneCheck_CheckedChanged);
            // 
            // baseRadio
            // 
            this.baseRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.baseRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("baseRadio.BackgroundImage")));
            this.baseRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.baseRadio.Location = new System.Drawing.Point(48, 3);
            this.baseRadio.Name = "baseRadio";
            this.baseRadio.Size = new System.Drawing.Size(35, 35);
            this.baseRadio.TabIndex = 11;
            this.baseRadio.TabStop = true;
            this.baseRadio.UseVisualStyleBackColor = true;
            this.baseRadio.CheckedChanged += new System.EventHandler(this.baseRadio_CheckedChanged);
            // 
            // UISketchOptionsGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.segmentsSlider);
            this.Controls.Add(this.capRadio);
            this.Controls.Add(this.overrideSamples);
            this.Controls.Add(this.midPlaneCheck);
            this.Controls.Add(this.baseRadio);
            this.Name = "UISkectchOptionsGroup";
            this.Size = new System.Drawing.Size(200, 300);
            ((System.ComponentModel.ISupportInitialize)(this.segmentsSlider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Result of one sketch fetch, shared between the panel and the mesh build.
    /// </summary>
    public class SketchData
    {
        public IwTArray<IwVector3d> m_SamplePoints;
        /// <summary>
        /// Chooses between the sketch's own vertices and its extent rectangle in solid mode. The
        /// build clears it for open sketches, and it stays cleared until the next fetch replaces
        /// this object.
        /// </summary>
        public bool m_isSketchFourSidedBox;
        public bool m_hasRoundSegments;
        /// <summary>
        /// Used to orient the planar face.
        /// </summary>
        public IwVector3d m_OffsetVector;
        /// <summary>
        /// Mid-plane shifts move vertices against this vector.
        /// </summary>
        public IwVector3d m_OffsetVectorInv;
        /// <summary>
        /// Three-element arrays read as x, y, z: the two placement axes and the placement origin
        /// used when taking the extent.
        /// </summary>
        public double[] m_PtX;
        public double[] m_PtY;
        public double[] m_PtTrans;
        public SketchData(IwTArray<IwVector3d> inSamplePoints, IwVector3d inOffsetVector, IwVector3d inOffsetVectorInv, double[] inPtX, double[] inPtY, double[] inPtTrans, bool inIsSketchFourSidedBox, bool inHasRoundSegments)
        {
            this.m_SamplePoints = inSamplePoints;
            this.m_isSketchFourSidedBox = inIsSketchFourSidedBox;
            this.m_hasRoundSegments = inHasRoundSegments;
            this.m_OffsetVector = inOffsetVector;
            this.m_OffsetVectorInv = inOffsetVectorInv;
            this.m_PtX = inPtX;
            this.m_PtY = inPtY;
            this.m_PtTrans = inPtTrans;
        }
    }
}
