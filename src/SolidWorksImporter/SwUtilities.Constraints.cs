/*
 * Turns the current SolidWorks selection into geometry for subdivision constraints. Picked
 * sketches, sketch segments, sketch points and edges become IwCurve lists plus a sketch placement.
 * Picked faces and datum planes become IwSurface lists with persistent ids. Constraints already
 * stored can be rebuilt later from their saved tag strings. The picking methods hand off through
 * PartEventHandler.SelectionFilter: a call made while the filter is None sets up the property page
 * and switches the filter, so that later picks are routed back for constraint geometry. A few
 * small helpers at the end show warning boxes, locate the SolidWorks application-data folder and
 * insert a scene camera.
 */
using System;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst; 
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    public static partial class SwUtilities
    {

        #region Methods to create surfaces from SolidWorks constraints - Will also include surface searching methods

        // List of most of the methods are in order as they are called from the calling method.
        public static void GetSelectedCurvesForConstraintGeometry(out bool success,out IwTArray<IwCurve> curves,out IwAxis2Placement plane)
        {
            // The out values start empty, and the plane starts as its default, so callers get
            // defined results even when nothing usable is selected.
            curves = new IwTArray<IwCurve>();
            plane = default(IwAxis2Placement);

            success = false;
            // Resets the filter first; it is set to CurvesForConstraint again at the end, so the
            // next selection event is treated as a curve pick.
            PartEventHandler.SelectionFilter = CmdSelectionFilter.None;

            ModelDoc2 modDoc = SubdivisionEditor.Addin.ActiveModDoc as ModelDoc2;
            if (modDoc != null)
            {
                // Get the selection manager
                SelectionMgr selMgr = modDoc.SelectionManager as SelectionMgr;

                System.Int32 selCount = selMgr.GetSelectedObjectCount2(-1);
                if (selCount > 0)
                {
                    for (System.Int32 i = 0; i < selCount; i++)
                    {
                        int iIndex = i + 1; // Selection indices are one-based
                        object selectedObject = selMgr.GetSelectedObject6(iIndex, -1);
                        if (selectedObject != null)
                        {
                            // The object type decides how the item maps to a sketch. Segments and
                            // points are replaced by their owning sketch. Whole sketches are kept
                            // as they are. Edges are kept apart so they are converted one by one.
                            // Any other type leaves both locals null and is skipped.
                            swSelectType_e objectType = (swSelectType_e)selMgr.GetSelectedObjectType3(iIndex, -1);

                            object pickedObject = null;
                            Edge pickedEdge = null;

                            switch (objectType)
                            {
                                case swSelectType_e.swSelSKETCHES:
                                    pickedObject = selectedObject;
                                    break;

                                case swSelectType_e.swSelSKETCHSEGS:
                                case swSelectType_e.swSelEXTSKETCHSEGS:
                                    SketchSegment pickedSegment = selectedObject as SketchSegment;
                                    pickedObject = pickedSegment.GetSketch();
                                    break;

                                case swSelectType_e.swSelSKETCHPOINTS:
                                case swSelectType_e.swSelEXTSKETCHPOINTS:
                                  //Selected a point in the sketch
                                    SketchPoint pointInSketch = selectedObject as SketchPoint;
                                    pickedObject = pointInSketch.GetSketch();
                                    break;

                                case swSelectType_e.swSelEDGES:
                                    //Selected an Edge directly
                                    pickedEdge = selectedObject as Edge;
                                    break;
                            }
                            if (pickedObject == null && pickedEdge == null)
                            {
                                continue;
                            }

                            // This code looks for the sketch for this feature.  We will use the information from the sketch to create a plane and then reference the segment and points with the constraint.

                            Feature sketchFeature = selectedObject as Feature;
                            // A selected item that is itself a Feature is used directly. Otherwise
                            // the owning sketch object must be a Feature. If neither holds and no
                            // edge was picked, the method returns at once: later selections are
                            // not processed and the page prompt below is not shown.
                            if (sketchFeature == null && pickedEdge == null)
                            {
                                sketchFeature = pickedObject as Feature;
                                if (sketchFeature == null)
                                {
                                    return;
                                }
                            }

                            if (sketchFeature != null)
                            {
                                Sketch sketch = sketchFeature.GetSpecificFeature2();

                                // With several sketches selected, each one overwrites the
                                // placement, so the last sketch processed decides the plane.
                                // Picking only edges leaves the default placement.
                                plane = CreatePlacementFromSWSketchTransform(sketch);

                                //Grab the edges and convert them to bspline curves
                                int contourCount = sketch.GetSketchContourCount();
                                var contours = sketch.GetSketchContours();

                                object[] contourArray = (object[])contours;
                                // Every edge of every contour in the sketch is converted, so
                                // picking one segment brings in the whole sketch's geometry.
                                for (int iCt = 0; iCt < contourCount; iCt++)
                                {
                                    SketchContour contour = contourArray[iCt] as SketchContour;
                                    int edgeCount = contour.GetEdgesCount();
                                    var edges = contour.GetEdges();
                                    object[] edgeArray = (object[])edges;

                                    for (int edgeIdx = 0; edgeIdx < edgeCount; edgeIdx++)
                                    {
                                        Edge edge = edgeArray[edgeIdx] as Edge;

                                        IwCurve convertedCurve = GetIwCurveFromSwCurve(edge);
                                        curves.Add(convertedCurve);
                                    }
                                }
                            }
                            else if (pickedEdge != null)
                            {
                                IwCurve convertedCurve = GetIwCurveFromSwCurve(pickedEdge);
                                curves.Add(convertedCurve);
                            }
                            else
                            {
                                return;
                            }
                        }
                    }   //End of the loop through selected objects
                }   //End of checking that our selected object count>0
            }   //End of our model doc not being null

            // success is not set before this point, so on reaching it the prompt is shown. The
            // sketch page is created lazily if needed, and the filter changes so the next pick
            // arrives as a curve selection.
            if (!success)
            {
                if (SubdivisionEditor.Addin.sketchPage == null)
                {
                    SubdivisionEditor.Addin.sketchPage = new SubdCreationPMPage();
                }

                SubdivisionEditor.Addin.sketchPage.SubdCreationPropertyPage.SetMessage3("Please Pick a Curve/Sketch in the Feature Tree or in the Viewport.",
                                                      (int)swPropertyManagerPageMessageVisibility.swImportantMessageBox,
                                                      (int)swPropertyManagerPageMessageExpanded.swMessageBoxExpand,
                                                      "Action Required");

                PartEventHandler.SelectionFilter = CmdSelectionFilter.CurvesForConstraint;
            }

            success = true;
        }

        /// <summary>
        /// Reads the four vector outputs of the sketch's ModelToSketchTransform through GetData2,
        /// taking the first three components of each. The fourth vector becomes the placement
        /// origin, and the first two become its x and y directions.
        /// </summary>
        public static IwAxis2Placement CreatePlacementFromSWSketchTransform(Sketch sketch)
        {
            IwAxis2Placement plane;
            MathTransform mathTransform = sketch.ModelToSketchTransform;
            bool is3D = sketch.Is3D();

            object rotMatrix = null;
            object posVector = null;
            object scaleVectors = null;
            object shears = null;
            double scale = 0;

            mathTransform.GetData2(ref rotMatrix, ref posVector, ref scaleVectors, ref shears, ref scale);

            MathVector rotMatrixX = rotMatrix as MathVector;
            double[] rotX = rotMatrixX.ArrayData;

            MathVector rotMatrixY = posVector as MathVector;
            double[] rotY = rotMatrixY.ArrayData;

            MathVector rotMatrixZ = scaleVectors as MathVector;
            double[] rotZ = rotMatrixZ.ArrayData;

            MathVector rotMatrixPos = shears as MathVector;
            double[] pos = rotMatrixPos.ArrayData;

            IwVector3d xAxis = new IwVector3d(rotX[0], rotX[1], rotX[2]);
            IwVector3d yAxis = new IwVector3d(rotY[0], rotY[1], rotY[2]);
            IwVector3d zAxis = new IwVector3d(rotZ[0], rotZ[1], rotZ[2]);
            IwVector3d position = new IwVector3d(pos[0], pos[1], pos[2]);

            IwVector3d trrZAxis = new IwVector3d(rotZ[0], rotZ[1], rotZ[2]);

            plane = new IwAxis2Placement(position, xAxis, yAxis);
            return plane;
        }

        // Gets a IwCurve from a SolidWorks Curve.  Derived in part from PhotoView360 Addin
        public static IwCurve GetIwCurveFromSwCurve(IEdge edge)
        {
            // Gets the edge's underlying curve. MakeBsplineCurve2 below turns it into a spline,
            // whose control points and knots are rebuilt as an IwBSplineCurve.
            Curve swCurve = edge.GetCurve() as Curve;

            swCurve.IsCircle();
            swCurve.IsEllipse();
            swCurve.IsTrimmedCurve();
            swCurve.IsBcurve();

            Curve ipc = swCurve.MakeBsplineCurve2() as Curve;

            IwBSplineCurve convertedCurve = null;

            SplineParamData bcurveParams = null;

            bool simpleCurve = true;

            CurveParamData curveParams = edge.GetCurveParams3() as CurveParamData;

            // The spline data is taken from the B-spline form of the curve. The start and end
            // points, the sense and the parameter range come from the edge's own curve params.
            bcurveParams = ipc.GetBCurveParams5(false, true, true, simpleCurve);
            double[] edgeSPoint = curveParams.StartPoint as double[];
            double[] edgeEPoint = curveParams.EndPoint as double[];

            IwVector3d edgeStartPoint = new IwVector3d(edgeSPoint[0], edgeSPoint[1], edgeSPoint[2]);
            IwVector3d edgeEndPoint = new IwVector3d(edgeEPoint[0], edgeEPoint[1], edgeEPoint[2]);

            Vertex sVertex = edge.GetStartVertex() as Vertex;
            Vertex eVertex = edge.GetEndVertex() as Vertex;

            //determine if the makebspline just stupidly constructs a curve that spans the full length of the curve
            double[] sPoint = null;
            double[] ePoint = null;
            IwVector3d startPt = IwVector3d.Zero;
            IwVector3d endPt = IwVector3d.Zero;
            bool simpleVertices = false;

            // Trimming happens only when the edge has both a start and an end vertex. For a closed
            // edge with no vertices, this flag stays false and the curve is returned untrimmed.
            if (sVertex != null && eVertex != null)
            {
                simpleVertices = true;

                sPoint = sVertex.GetPoint() as double[];
                ePoint = eVertex.GetPoint() as double[];
                startPt.Set(sPoint[0], sPoint[1], sPoint[2]);
                endPt.Set(ePoint[0], ePoint[1], ePoint[2]);

                // When the edge runs against its curve's direction, the vertex points are swapped,
                // so startPt and endPt follow the curve's parameter direction.
                if (!curveParams.Sense)
                {
                    //swap
                    IwVector3d temp = startPt;
                    startPt = endPt;
                    endPt = temp;
                }
            }

            int iControlPoints = bcurveParams.ControlPointsCount;
            int iDimension = bcurveParams.Dimension;
            int iOrder = bcurveParams.Order;
            bool periodic = bcurveParams.Periodic;
            int iDegree = iOrder - 1;
            bool sense = curveParams.Sense;
            double swUMax = curveParams.UMaxValue;
            double swUMin = curveParams.UMinValue;

            IwTArray<double> weights = new IwTArray<double>();



            object ctrlPoints;
            bcurveParams.GetControlPoints(out ctrlPoints);

            double[] contrlPts = (double[])ctrlPoints;

            IwTArray<IwVector3d> controlPts = new IwTArray<IwVector3d>();
            // Control data is flat, with iDimension values per point. Dimension 2 gives planar
            // points with z = 0. Dimension 3 gives x, y, z. Dimension 4 adds a weight, and the
            // point is multiplied by that weight: (1, 2, 3, w 0.5) is stored as (0.5, 1, 1.5), and
            // 0.5 is appended to weights.
            for (int iCtrlPoint = 0; iCtrlPoint < iControlPoints; iCtrlPoint++)
            {
                int index = iCtrlPoint * iDimension;
                if (iDimension == 2)
                {
                    // Two values per control point: x, y
                    IwVector3d ctrlPt = new IwVector3d(contrlPts[index], contrlPts[index + 1], 0);
                    controlPts.Add(ctrlPt);
                }
                else   // Control polygon with three control points per control data structure
                {
                    IwVector3d ctrlPt = new IwVector3d(contrlPts[index], contrlPts[index + 1], contrlPts[index + 2]);

                    if (iDimension == 4)
                    {
                        double weight = contrlPts[index + 3];
                        weights.Add(weight);
                        ctrlPt *= weight;
                    }
                    controlPts.Add(ctrlPt);
                }
            }
            controlPts.SetSizeExact(iControlPoints);

            object nodes;
            bcurveParams.GetKnotPoints(out nodes);
            double[] nodePts = (double[])nodes;
            int iKnotPointsCount = bcurveParams.KnotPointsCount;
            int Multiplicity = 0;
            double prevUVal = -1.0;
            int iuKnotPointCount = 0;
            IwTArray<double> knotVec = new IwTArray<double>();
            IwTArray<int> knotVecMultiplicity = new IwTArray<int>();
            // Collapses the flat knot list into distinct values and their multiplicities. For
            // example, 0,0,0,1,2,2,2 gives knotVec 0,1,2 and multiplicities 3,1,3.
            // iuKnotPointCount ends at 2, which is one less than the number of distinct values.
            for (int iKnot = 0; iKnot < iKnotPointsCount; iKnot++)
            {
                double curUVal = nodePts[iKnot];
                // Multiplicity is zero only on the first knot, so prevUVal's starting value of -1
                // is never compared.
                if (Multiplicity == 0)
                {
                    Multiplicity++;
                    knotVec.Add(curUVal);
                    knotVecMultiplicity.Add(Multiplicity);
                }
                else if (prevUVal == curUVal)
                {
                    Multiplicity++;
                    knotVecMultiplicity[iuKnotPointCount]++;
                }
                else
                {
                    Multiplicity = 1;
                    knotVec.Add(curUVal);
                    knotVecMultiplicity.Add(Multiplicity);

                    iuKnotPointCount++;
                }
                prevUVal = curUVal;
            }

            // Sizes both arrays to the number of distinct knots, which is iuKnotPointCount + 1.
            // For the example above, that is 3.
            knotVec.SetSizeExact(iuKnotPointCount + 1);
            knotVecMultiplicity.SetSizeExact(iuKnotPointCount + 1);
            // Rational data was already split into scaled 3D points plus a weights array, so the
            // canonical curve is built as dimension 3 using those weights.
            if (iDimension == 4)
            {
                iDimension = 3;
            }
            IwBSplineCurve.CreateCanonical(iDimension, // dimension
                                      iDegree, // degree
                                      controlPts, // control points
                                      IwBSplineCurveForm.Generic,
                                      knotVecMultiplicity,
                                      knotVec,
                                      IwKnotType.NormalizedChord,
                                      weights,
                                      default(IwExtent1d),
                                      out convertedCurve);


            IwExtent1d interval = new IwExtent1d(swUMin, swUMax);
            if(simpleVertices)
            {
                // Projects the edge's vertex points onto the new spline. If both parameters
                // already lie on its natural interval's ends, the spline already spans just the
                // edge. Otherwise it is trimmed to the range between them, and because the extent
                // is grown from both values, their order does not matter.
                double sParam = convertedCurve.ClosestPoint(startPt);
                double eParam = convertedCurve.ClosestPoint(endPt);
                //Check if our trim is already good
                IwExtent1d curDomain = convertedCurve.NaturalInterval;

                if (!curDomain.IsValueOnBoundary(sParam) || !curDomain.IsValueOnBoundary(eParam))
                {
                    IwExtent1d newInterval = new IwExtent1d(sParam);
                    newInterval.AddValue(eParam);

                    convertedCurve.Trim(ref newInterval);
                }
            }

            return convertedCurve;
        }

        /// <summary>
        /// Converts each selected datum plane or face into an IwSurface and records its persistent
        /// id in matching order, so surfaces[i] pairs with persistentIds[i]. Selected items of
        /// other types add nothing.
        /// </summary>
        public static void GetConstraintSurfacesFromSelectedSWEntities(out bool success, out IwTArray<IwSurface> surfaces,out IwTArray<string> persistentIds)
        {
            surfaces = new IwTArray<IwSurface>();
            persistentIds = new IwTArray<string>();

            success = false;

            IwBrep constraintBrep = null;

            ModelDoc2 modDoc = SubdivisionEditor.Addin.SwApp.ActiveDoc as ModelDoc2;
            if (modDoc != null)
            {
                // Get the selection manager
                SelectionMgr selMgr = modDoc.SelectionManager as SelectionMgr;

                int selCount = selMgr.GetSelectedObjectCount2(-1);
                if (selCount > 0)
                {
                    // This part queries our VP object to check for any existing referenced objects. We need to know if this is a New Constraint, or if we are adding more faces to the constraint
                    if (PartEventHandler.SelectionFilter == CmdSelectionFilter.None)
                    {
                        VPGASubDObject vpSubD = Global.GetEditObject() as VPGASubDObject;
                        if (vpSubD.SubDExec.ConstraintBrep != null)
                        {
                            constraintBrep = new IwBrep(vpSubD.SubDExec.ConstraintBrep);
                        }
                    }

                    
                    for (int i = 0; i < selCount; i++)
                    {
                        int idx = i + 1; // Selection indices are one-based
                        object itm = selMgr.GetSelectedObject6(idx, -1);
                        if (itm != null)
                        {

                            swSelectType_e objectType = (swSelectType_e)selMgr.GetSelectedObjectType3(idx, -1);
                            if (objectType == swSelectType_e.swSelDATUMPLANES)
                            {
                                Feature feat = itm as Feature;
                                if (feat != null)
                                {
                                    IRefPlane plane = feat.GetSpecificFeature2();
                                    string persistentId;
                                    IwSurface iwPlaneSurface = CreateSurfaceFromSolidWorksPlane(plane, out persistentId, false);

                                    surfaces.Add(iwPlaneSurface);
                                    persistentIds.Add(persistentId);
                                }
                            }
                            else if (objectType == swSelectType_e.swSelFACES)
                            {
                                IFace2 face = itm as IFace2;

                                int faceId = face.GetFaceId();

                                SurfaceData surfaceData = GetSurfaceDataFromFace(face, faceId, false);
                                if (surfaceData == null)
                                    continue;

                                // Surface data that was already processed is reused as is. Only
                                // new data is built into a surface and trimmed to the face
                                // boundary.
                                if (!surfaceData.m_bAlreadyProcessed)
                                {
                                    surfaceData.CreateSurfaceFromData();
                                    TrimSurfaceDataUsingFace(face, surfaceData);
                                }

                                surfaces.Add(surfaceData.m_baseSurface as IwSurface);
                                persistentIds.Add(surfaceData.m_persistentReference);
                            }
                        }
                    }
                }
            }

            bool reinitializedPage = false;

            // On first entry, the current edit page is closed and replaced with a fresh one in
            // surface-constraint picking mode. AllowPageClose is set first, so the close is
            // permitted. The filter then switches to SurfaceOrPlaneForConstraint, and command
            // updates and right clicks are blocked while picking goes on.
            if (PartEventHandler.SelectionFilter == CmdSelectionFilter.None)
            {
                if (Global.OpenContext.UserPage != null)
                {
                    PartEventHandler.AllowPageClose = true;
                    reinitializedPage = true;
                    (Global.OpenContext.UserPage as EditSubdPMPage).Close();
                    Global.OpenContext.UserPage = null;

                    Global.OpenContext.UserPage = new EditSubdPMPage();                    
                    (Global.OpenContext.UserPage as EditSubdPMPage).SetSurfaceConstraintPicking();

                    // The saved brep is passed to the new page only when this call found surfaces.
                    if (surfaces.Size > 0)
                    {
                        (Global.OpenContext.UserPage as EditSubdPMPage).SetConstraintStartingBrep(constraintBrep);
                    }
                }

                PartEventHandler.SelectionFilter = CmdSelectionFilter.SurfaceOrPlaneForConstraint;
                DocViewHandler.BlockCommandUpdates = true;
                
                SubdivisionEditor.Addin.SubDEditor.BlockRightClick = true;
            }

            if (surfaces.Size >= 0)
            {
                success = true;
            }

            EditSubdPMPage editPage = Global.OpenContext.UserPage as EditSubdPMPage;
            if (editPage != null && editPage.surfaceConstraintGroup != null)
            {
                // Constraints are updated from the collected ids unless the page was just rebuilt
                // and nothing was selected. That case keeps the existing constraint instead of
                // replacing it with an empty list.
                if(!reinitializedPage || surfaces.Size>0) //Don't redo the constraint by throwing away new value if we are just re-opening it
                     editPage.surfaceConstraintGroup.UpdateConstraints(persistentIds);
            }
        }
 
        /// <summary>
        /// Rebuilds constraint surfaces from the tag strings stored on the subdivision object's
        /// brep constraints. Faces are rebuilt as trimmed surfaces, and datum planes or plane
        /// features as plane surfaces. Constraints with no tag string are skipped and add no entry.
        /// </summary>
        public static void GetUpdatedConstraintSurfacesUsingSWString(out bool success,out IwTArray<IwSurface> surfaces, out IwTArray<string> persistentIds)
        {
            VPGASubDObject vpSubD = Global.GetEditObject() as VPGASubDObject;
            ModelDoc2 modDoc = SubdivisionEditor.Addin.ActiveModDoc;

            surfaces = new IwTArray<IwSurface>();
            persistentIds = new IwTArray<string>();

            success = false;

            IwTArray<BrepConstraintAttribute> faceList = vpSubD.SubDExec.GetAllBrepConstraints();
            bool showedMessage = false;

            foreach (BrepConstraintAttribute face in faceList)
            {
                SurfaceConstraint sc = face.SurfaceConstraint;
                if (face.TagString != null && face.TagString.Length !=0)
                {
                    string stringRefId = face.TagString;
                    // The stored tag string is resolved back to a live SolidWorks object in the
                    // active document. A null result means the reference can no longer be found.
                    object refObj = GetObjectFromString(SubdivisionEditor.Addin.SwApp, modDoc, stringRefId);
                    if (refObj != null)
                    {
                        IFace2 sldFace = refObj as IFace2;
                        if (sldFace != null)
                        {
                            // The true flag here contrasts with the false passed during
                            // interactive picking. The surface is always rebuilt and trimmed here,
                            // whatever its processed state.
                            SurfaceData surfaceData = GetSurfaceDataFromFace(sldFace, sldFace.GetFaceId(),true);
                            if (surfaceData == null)
                                continue;
                            surfaceData.CreateSurfaceFromData();
                            TrimSurfaceDataUsingFace(sldFace, surfaceData);

                            success = true;
                            surfaces.Add(surfaceData.m_baseSurface as IwSurface);
                            persistentIds.Add(surfaceData.m_persistentReference);
                        }
                        else
                        {
                            //Check for IRefPlane or Feature
                            Feature feat = refObj as Feature;
                            // A resolved object that is not a face may be a Feature that wraps a
                            // reference plane, or a plane object itself. Anything else adds no
                            // entry.
                            IRefPlane refPlane=null;

                            if (feat != null)
                            {
                                refPlane = feat.GetSpecificFeature2();
                            }
                            else
                            {
                                refPlane = refObj as IRefPlane;
                            }
                            

                            if (refPlane != null)
                            {
                                success = true;
                                string persistentId;
                                IwSurface iwPlaneSurface = CreateSurfaceFromSolidWorksPlane(refPlane, out persistentId,true);

                                surfaces.Add(iwPlaneSurface);
                                persistentIds.Add(persistentId);
                            }
                        }
                        

                    }
                    else
                    {
                        // On the first reference that cannot be resolved, the user is warned. A
                        // null surface and a null id are appended as a marker, and the method
                        // returns with success false, so later constraints are not processed.
                        if (!showedMessage)
                        {
                            ShowErrorMessage("Error: Unable to update reference object.  Please Clear Constraints and Import Reference.", false);
                            showedMessage = true;
                        }

                        surfaces.Add(null);
                        persistentIds.Add(null);

                        success = false;
                        return;
                    }
                }
            }
            // Reached only when every tagged reference resolved.
            success = true;
        }


    #endregion

        /// <summary>
        /// Shows the text with a warning icon and either an OK button or Yes/No buttons. It returns
        /// the value SendMsgToUser2 gives back for the user's choice.
        /// </summary>
        public static int ShowErrorMessage(string errorMessage, bool showYesAndNo=false)
        {
            int answer = (int)swMessageBoxBtn_e.swMbOk;
            if (showYesAndNo)
            {
                answer = (int)swMessageBoxBtn_e.swMbYesNo;
            }
            int stat = SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(errorMessage, (int)swMessageBoxIcon_e.swMbWarning, answer);
            return stat;
        }

        public static string GetSWAppFolder()
        {
            // Builds the SolidWorks folder under the user's roaming application data.
            string appDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SolidWorks\\";
            string build = "";
            string branch = "";
            string dataName = "";
            SubdivisionEditor.Addin.SwApp.GetBuildNumbers2(out build, out branch, out dataName);
            // Matches year strings inside the build number reported by GetBuildNumbers2 and
            // appends the matching versioned folder name. Builds matching none of the listed years
            // return an empty string, not a path.
            if (build.Contains("2016"))
            {
                return appDataFolder + "SolidWorks 2016\\";
            }
            else if (build.Contains("2015"))
            {
                return appDataFolder + "SolidWorks 2015\\";
            }
            else if (build.Contains("2014"))
            {
                return appDataFolder + "SolidWorks 2014\\";
            }
            else if (build.Contains("2013"))
            {
                return appDataFolder + "SolidWorks 2013\\";
            }
            else if (build.Contains("2012"))
            {
                return appDataFolder + "SolidWorks 2012\\";
            }
            return "";
        }


        public static void SetSceneCamera(IwCamera sceneCamera)
        {
            // From http://blogs.solidworks.com/tech/2013/05/saving-camera-position-with-the-api.html
            IModelDoc2 swDoc = (IModelDoc2)SubdivisionEditor.Addin.ActiveModDoc;
            // Returns without changes when there is no active document or no math utility, so no
            // camera is inserted in those cases.
            if (swDoc == null)
            {
                return;
            }
            MathUtility mathUtil = SubdivisionEditor.Addin.SwApp.GetMathUtility() as MathUtility;
            if (mathUtil == null)
            {
                return;
            }

            // Create a new camera at a specified position and target
            Camera camera = (Camera)swDoc.Extension.InsertCamera();
            // The camera is placed in Cartesian coordinates at the scene camera's origin. The same
            // coordinates are also used to build the MathPoint assigned as its target.
            camera.PositionType = (int)swCameraPositionType_e.swCameraPositionType_Cartesian;
            double[] position = { sceneCamera.Origin.x, sceneCamera.Origin.y, sceneCamera.Origin.z };
            camera.SetPositionCartesian(sceneCamera.Origin.x, sceneCamera.Origin.y, sceneCamera.Origin.z);
            MathPoint pt = mathUtil.CreatePoint(position) as MathPoint;
            camera.TargetPointPosition = pt;
        }
    }
}
