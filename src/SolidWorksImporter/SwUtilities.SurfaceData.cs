/*
 * Turns the faces selected in the active SolidWorks document into cached SurfaceData entries keyed
 * by face id, and drops cached entries whose faces are no longer selected. For a face not yet
 * cached, GetSurfaceDataFromFace first tries to match an existing brep constraint through the
 * face's persistent-reference string, and otherwise reads the face's B-spline parameters into a
 * control net and a compressed knot form. TrimSurfaceDataUsingFace then walks the face's loops and
 * coedges, fixes curve directions with CheckCurveOrientations, and trims the surface into the edit
 * object's shared constraint brep. GetStringFromID and GetObjectFromString convert persistent
 * references to and from three-digit decimal strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.Platform;

namespace SolidWorksImporter
{
    public static partial class SwUtilities
    {
        /// <summary>
        /// Syncs the caller's dictionary with the current face selection: it adds entries for newly
        /// selected faces and removes entries for faces that are no longer selected. Entries that
        /// already exist are kept as they are and are not rebuilt.
        /// </summary>
        public static void GetSWSurfaceData(ref Dictionary<int, SurfaceData> resultSurfaceData)
        {
            // A null dictionary is replaced, so the caller always gets a usable instance back
            // through the ref parameter.
            if (resultSurfaceData == null)
            {
                resultSurfaceData = new Dictionary<int, SurfaceData>();
            }

            SurfaceData data = null;
            // Collects the id of every selected face, including faces whose data could not be
            // built, so the pruning pass at the end can tell which entries to keep.
            HashSet<int> selectedFaces = new HashSet<int>();

            // Get the active model document
            SolidWorks.Interop.sldworks.ModelDoc2 doc = SubdivisionEditor.Addin.ActiveModDoc;
            if (doc != null)
            {
                // Faces selected
                SolidWorks.Interop.sldworks.SelectionMgr selMgr = (doc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr);
                // The -1 mark argument counts all selections whatever their mark. If there is no
                // document or nothing is selected, this set stays empty and the pruning pass below
                // removes every cached entry.
                int count = selMgr.GetSelectedObjectCount2(-1);
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // The selection manager indexes selections from 1, so loop index 0 maps to
                        // selection 1.
                        int selIndex = i + 1;
                        dynamic profile = selMgr.GetSelectedObject6(selIndex, -1);
                        if (profile != null)
                        {
                            SolidWorks.Interop.swconst.swSelectType_e type = (SolidWorks.Interop.swconst.swSelectType_e)selMgr.GetSelectedObjectType3(selIndex, -1);

                            if (type == SolidWorks.Interop.swconst.swSelectType_e.swSelFACES)
                            {
                                // Get face id of the face
                                SolidWorks.Interop.sldworks.Face2 face = profile as SolidWorks.Interop.sldworks.Face2;
                                int fId = face.GetFaceId();
                                // A face id of 0 means the face has no id yet. It gets the next
                                // value of the shared swFaceID counter, so later calls find the
                                // same key for that face.
                                if (fId == 0)
                                {
                                    swFaceID++;
                                    face.SetFaceId(swFaceID);
                                    fId = swFaceID;
                                }
                                selectedFaces.Add(fId);

                                // Does resultSurfaceData have face with this id?
                                if (!resultSurfaceData.ContainsKey(fId))
                                {
                                    // Building the data here is the expensive step, so it runs
                                    // only for faces without an entry.
                                    data = GetSurfaceDataFromFace(face, fId);
                                    if (data == null)
                                    {
                                        // A face whose data could not be built gets no entry, but
                                        // its id is still in selectedFaces.
                                        continue;
                                    }
                                    // Data matched to an existing constraint comes back marked as
                                    // already processed, so surface creation and trimming are
                                    // skipped for it.
                                    if (!data.m_bAlreadyProcessed)
                                    {
                                        data.CreateSurfaceFromData();
                                        TrimSurfaceDataUsingFace(face, data);
                                    }
                                    resultSurfaceData.Add(fId, data);
                                }
                            }
                        }
                    }
                }
            }

            // Ids to remove are gathered first and removed afterwards, because removing from a
            // Dictionary while enumerating it throws.
            if (resultSurfaceData.Count > 0)
            {
                //remove ids that are not selected
                IwTArray<int> idsToRemove = new IwTArray<int>();
                foreach (KeyValuePair<int, SurfaceData> sur in resultSurfaceData)
                {
                    if (!selectedFaces.Contains(sur.Key))
                    {
                        idsToRemove.Add(sur.Key);
                    }
                }

                for (int i = 0; i < idsToRemove.GetSize(); i++)
                {
                    resultSurfaceData.Remove(idsToRemove[i]);
                }
            }
        }

        /// <summary>
        /// Builds SurfaceData for one face. Unless isUpdateSurface is set, it first scans the edit
        /// object's brep constraints and returns a lightweight SurfaceData holding only the face's
        /// reference string when a constraint already belongs to this face. Otherwise it samples
        /// the face's B-spline representation, relaxing the fit tolerance until the control net is
        /// small enough. It returns null only when every B-spline request fails.
        /// </summary>
        private static SurfaceData GetSurfaceDataFromFace(SolidWorks.Interop.sldworks.IFace2 face, int faceId, bool isUpdateSurface = false)
        {
            SurfaceData data = null;
            byte[] pId = null;
            String faceString = null;

            SolidWorks.Interop.sldworks.ModelDoc2 doc = SubdivisionEditor.Addin.ActiveModDoc;

            int pRefCount = doc.Extension.GetPersistReferenceCount3(face);
            pId = (byte[])doc.Extension.GetPersistReference3(face);
            // This string is the key that brep constraints carry in TagString, and it is stored in
            // the returned data.
            faceString = GetStringFromID(SubdivisionEditor.Addin.SwApp, doc, pId);

            // An update call skips the constraint lookup so the surface geometry is always
            // rebuilt.
            if (!isUpdateSurface)
            {
                VPGASubDObject editObj = TeltaZo.Platform.Global.GetEditObject() as VPGASubDObject;
                if (editObj != null)
                {
                    IwTArray<BrepConstraintAttribute> consArr = editObj.SubDExec.GetAllBrepConstraints();
                    foreach (BrepConstraintAttribute bca in consArr)
                    {
                        // The first test is an exact string match, and the match counts only if
                        // the constraint is valid. A matching tag that is not valid still goes
                        // through the object lookup below.
                        bool attribIsValid = bca.IsValid(true);
                        if (bca.TagString != null)
                        {
                            if (bca.TagString == faceString)
                            {
                                if (attribIsValid)
                                {
                                    data = new SurfaceData(faceString);
                                    return data;
                                }
                            }
                        }

                        // The second test resolves the stored tag back to a face and compares the
                        // faces. This catches a constraint whose tag string differs from the
                        // face's current reference string.
                        if (bca.TagString != null)
                        {
                            Object obj = GetObjectFromString(SubdivisionEditor.Addin.SwApp, doc, bca.TagString);
                            if (obj != null)
                            {
                                SolidWorks.Interop.sldworks.IFace2 selectedFace = obj as SolidWorks.Interop.sldworks.IFace2;

                                if (selectedFace != null && selectedFace.IsSame(face))
                                {
                                    // The tag is rewritten to the current string, so the next
                                    // lookup succeeds on the cheaper exact match.
                                    bca.TagString = faceString;
                                    data = new SurfaceData(faceString);
                                    return data;
                                }
                            }
                        }
                    }
                }
            }

            // GetBox returns six numbers: the minimum corner followed by the maximum corner.
            dynamic boxStuff = face.GetBox();
            double[] box = (double[])boxStuff;
            IwVector3d min = new IwVector3d(box[0], box[1], box[2]);
            IwVector3d max = new IwVector3d(box[3], box[4], box[5]);
            IwExtent3d ext = new IwExtent3d(min, max);

            // The largest box dimension scales the B-spline fit tolerance. For a face 200 units
            // across, the first request uses 200 × 0.00001 = 0.002.
            double length = ext.GetSize().GetMaxDimension();

            dynamic uvBoundsStuff = face.GetUVBounds();
            bool faceInSurfaceSense = face.FaceInSurfaceSense();
            // GetUVBounds returns umin, umax, vmin, vmax in that order, unlike the box, which
            // lists full corners.
            double[] xyz = (double[])uvBoundsStuff;
            double umin = xyz[0];
            double umax = xyz[1];
            double vmin = xyz[2];
            double vmax = xyz[3];
            IwVector2d minv = new IwVector2d(umin, vmin);
            IwVector2d maxv = new IwVector2d(umax, vmax);
            IwExtent2d faceExt2d = new IwExtent2d(minv, maxv);

            SolidWorks.Interop.sldworks.Surface surfParentClass = face.GetSurface();
            SolidWorks.Interop.sldworks.SurfaceParameterizationData parameterization = null;
            SolidWorks.Interop.sldworks.BSurfParamData bSurfParamData = null;

            parameterization = surfParentClass.Parameterization2();

            bool bIsRational = false;
            bool makeUKnots2p = false;
            bool makeVKnots2p = false;

            // These large starting values force at least one pass of the loop below.
            int tempCPCnt = 10000;
            int tempUKCnt = 10000;

            bool isCone = surfParentClass.IsCone();
            bool isCylinder = surfParentClass.IsCylinder();
            bool isOffset = surfParentClass.IsOffset();
            bool isRevolved = surfParentClass.IsRevolved();
            bool isSphere = surfParentClass.IsSphere();
            bool isPlane = surfParentClass.IsPlane();
            bool isSwept = surfParentClass.IsSwept();
            bool isTorus = surfParentClass.IsTorus();
            bool isParametric = surfParentClass.IsParametric();
            bool isBlending = surfParentClass.IsBlending();
            bool isForeign = surfParentClass.IsForeign();

            int iter = 0;
            // The loop repeats while either dimension exceeds 3000 or the net has more than 30000
            // points. For example, a 200 by 200 net (40000 points) is rejected and fetched again
            // with a looser tolerance, while 100 by 250 (25000) is accepted.
            while (tempCPCnt > 3000 || tempUKCnt > 3000 || tempCPCnt * tempUKCnt > 30000)
            {
                // Each pass uses the current length, so the tolerance grows by each factor applied
                // below. At most four calls are made, because iter rises on every pass.
                bSurfParamData = surfParentClass.GetBSurfParams3(makeVKnots2p, makeUKnots2p, parameterization, length * 0.00001, out bIsRational);
                if (iter > 2)
                {
                    IwAssert.Fails("Testing: Import Surface Failure.");
                    if (bSurfParamData == null)
                    {
                        return null;
                    }
                    tempCPCnt = bSurfParamData.ControlPointColumnCount;
                    tempUKCnt = bSurfParamData.ControlPointRowCount;
                    break;
                }
                // A null result relaxes the tolerance ten times. A net that is too dense relaxes
                // it three times. The assert fires once more than three passes have been tried,
                // and the loop then stops with the data it has.
                if (bSurfParamData == null)
                {
                    iter++;
                    length *= 10.0;
                }
                else
                {
                    tempCPCnt = bSurfParamData.ControlPointColumnCount;
                    tempUKCnt = bSurfParamData.ControlPointRowCount;
                    iter++;
                    length *= 3.0;
                }
            }

            // bSurfParamData is non-null here, since the only exit that can leave it null returns
            // first.
            dynamic uKStuff = bSurfParamData.UKnots;
            double[] UKnotsStuff = (double[])uKStuff;
            IwTArray<double> UKnots = new IwTArray<double>();

            dynamic vKStuff = bSurfParamData.VKnots;
            double[] VKnotsStuff = (double[])vKStuff;
            IwTArray<double> VKnots = new IwTArray<double>();

            // surfSize is the whole surface's parameter range, while faceExt2d is only the face's
            // own UV range.
            IwVector2d visUVMin = new IwVector2d(parameterization.UMin, parameterization.VMin);
            IwVector2d visUVMax = new IwVector2d(parameterization.UMax, parameterization.VMax);
            IwExtent2d surfSize = new IwExtent2d(visUVMin, visUVMax);

            // The first index runs over control point columns and the second over rows, matching
            // the counts taken from the loop above.
            IwVector3d[,] cps = new IwVector3d[tempCPCnt, tempUKCnt];
            double[,] weights = new double[tempCPCnt, tempUKCnt];

            for (int i = 0; i < tempCPCnt; i++)
            {
                for (int j = 0; j < tempUKCnt; j++)
                {
                    // The API indexes control points from 1 and takes the row index j+1 before the
                    // column index i+1. A null point leaves its slot null and its weight 0.
                    dynamic cpStuff = (object)bSurfParamData.GetControlPoints(j+1, i+1);
                    if (cpStuff != null)
                    {
                        double[] xyzw = (double[])cpStuff;
                        int iiii = xyzw.GetUpperBound(0);
                        IwVector3d tCP = new IwVector3d(xyzw[0], xyzw[1], xyzw[2]);
                        cps[i,j] = tCP;
                        // Four values mean a rational point with a weight. A point with only three
                        // values sets weights to null, and the surface is then built without
                        // weights.
                        if (iiii == 3)
                        {
                            weights[i,j] = xyzw[3];
                        }
                        else
                        {
                            weights = null;
                        }
                    }
                }
            }

            IwTArray<int> UKnotsDegreePlus2 = new IwTArray<int>();
            IwTArray<int> VKnotsDegreePlus2 = new IwTArray<int>();

            
            // Turns the flat knot vector into distinct values plus how often each repeats,
            // comparing values exactly. For U knots 0,0,0,1,2,2,2 this gives UKnots 0,1,2 and
            // counts 3,1,3. The count == 0 branch handles the first knot, so the -1 start value of
            // same never matters.
            double same;
            int count = 0;
            int arrcount = 0;
            same = -1;
            for (int i = 0; i <= UKnotsStuff.GetUpperBound(0); i++)
            {
                double currVal = UKnotsStuff[i];
                if (count == 0)
                {
                    count++;
                    UKnots.Add(currVal);
                    UKnotsDegreePlus2.Add(count);
                }
                else if (same == currVal)
                {
                    count++;
                    UKnotsDegreePlus2[arrcount]++;
                }
                else
                {
                    count = 1;
                    UKnots.Add(currVal);
                    UKnotsDegreePlus2.Add(count);
                    arrcount++;
                }
                same = currVal;
            }

            // The same compression is applied to the V knot vector, after the counters are reset.
            count = 0;
            arrcount = 0;
            same = -1;
            for (int i = 0; i <= VKnotsStuff.GetUpperBound(0); i++)
            {
                double currVal = VKnotsStuff[i];
                if (count == 0)
                {
                    count++;
                    VKnots.Add(currVal);
                    VKnotsDegreePlus2.Add(count);
                }
                else if (same == currVal)
                {
                    count++;
                    VKnotsDegreePlus2[arrcount]++;
                }
                else
                {
                    count = 1;
                    VKnots.Add(currVal);
                    VKnotsDegreePlus2.Add(count);
                    arrcount++;
                }
                same = currVal;
            }

            // The API reports order, and degree is order minus one, so order 4 gives a cubic.
            int uDeg = bSurfParamData.UOrder-1;
            int vDeg = bSurfParamData.VOrder-1;

            data = new SurfaceData(cps, weights, UKnots, VKnots, UKnotsDegreePlus2, VKnotsDegreePlus2, surfSize, faceExt2d, faceInSurfaceSense, isCone, uDeg, vDeg, bIsRational, faceId, faceString);
            data.m_isCylinder = isCylinder;
            data.m_isForeign = isForeign;
            data.m_isOffset = isOffset;
            data.m_isRevolved = isRevolved;
            data.m_isSphere = isSphere;
            data.m_isSwept = isSwept;
            data.m_isTorus = isTorus;
            data.m_isPlane = isPlane;
            data.m_isParametric = isParametric;
            data.m_isBlending = isBlending;

            return data;
        }

        /// <summary>
        /// Trims data.m_baseSurface to the face's boundary. Each loop's 3D edge curves are
        /// collected in coedge order, their directions are made consistent, an outer loop is moved
        /// to the front, and everything is passed to the trimming tool inside the edit object's
        /// shared constraint brep. The brep's UV domains and trim curves are then rebuilt.
        /// </summary>
        public static void TrimSurfaceDataUsingFace(SolidWorks.Interop.sldworks.IFace2 face, SurfaceData data)
        {
            int loopCnt = face.GetLoopCount();
            int edgeCnt = face.GetEdgeCount();
            bool sameOrientation = data.m_sameOrientation;
            bool faceSenseOpp = data.m_faceSenseOpposite;
            bool flipNorm = data.m_flipNormals;
            bool isCon = data.m_isCone;

            bool orientationTypeTest = false;

            SolidWorks.Interop.sldworks.Face2 swFace = face as SolidWorks.Interop.sldworks.Face2;
            if (swFace == null)
            {
                IwAssert.Message("Null edge cast failure.");
            }
            bool faceBasedOnSurfaceSense = swFace.FaceInSurfaceSense();

            // The face's loops are gathered into a list first by following GetNext until it
            // returns null.
            dynamic loopStuff = face.GetFirstLoop();
            SolidWorks.Interop.sldworks.ILoop2 currLoop = loopStuff;

            IwTArray<SolidWorks.Interop.sldworks.ILoop2> loops = new IwTArray<SolidWorks.Interop.sldworks.ILoop2>();
            loops.Add(currLoop);

            dynamic nextLoopStuff = currLoop.GetNext();
            SolidWorks.Interop.sldworks.ILoop2 nextLoop = nextLoopStuff;
            while (nextLoop != null)
            {
                loops.Add(nextLoop);
                dynamic nextLoopStuff2 = nextLoop.GetNext();
                nextLoop = nextLoopStuff2;
            }

            IwTArray<int> curveLoops = new IwTArray<int>();
            IwTArray<IwCurve> curves3D = new IwTArray<IwCurve>();
            IwTArray<IwOrientationType> curveOrientations = new IwTArray<IwOrientationType>();
            IwTArray<IwVector3d> endPoints = new IwTArray<IwVector3d>();
            IwTArray<bool> loopIsOuter = new IwTArray<bool>();
            IwTArray<bool> edgeParamReversed = new IwTArray<bool>();
            IwTArray<bool> edgeSenseTest = new IwTArray<bool>();
            IwExtent3d faceBox = new IwExtent3d();
            faceBox.Init();

            foreach (SolidWorks.Interop.sldworks.ILoop2 obj in loops)
            {
                dynamic firstCoEdgeStuff = obj.GetFirstCoEdge();
                SolidWorks.Interop.sldworks.CoEdge firstCoEdge = firstCoEdgeStuff;
                SolidWorks.Interop.sldworks.CoEdge tempCoEdge = firstCoEdge;
                // This flag records whether the face has any inner loop; the reordering step below
                // uses it.
                bool isOuter = obj.IsOuter();
                bool edgeIsSingular = obj.IsSingular();
                loopIsOuter.Add(isOuter);
                if (!isOuter)
                {
                    orientationTypeTest = true;
                }

                int count = 0;
                // The walk moves to the next coedge before processing it, so it handles the second
                // coedge first and the starting coedge last. It stops when the walk reaches the
                // starting coedge object again.
                while (firstCoEdge != null && (count == 0 || firstCoEdge != tempCoEdge))
                {
                    count++;
                    dynamic nextCoEdgeStuff = firstCoEdge.GetNext();
                    firstCoEdge = nextCoEdgeStuff;

                    // The coedge sense sets each curve's starting direction;
                    // CheckCurveOrientations may later flip it.
                    bool edgeInSameOrientation = firstCoEdge.GetSense();
                    if (edgeInSameOrientation)
                    {
                        curveOrientations.Add(IwOrientationType.kSameOrientation);
                    }
                    else
                    {
                        curveOrientations.Add(IwOrientationType.kReverseOrientation);
                    }

                    dynamic currEdgeStuff = firstCoEdge.GetEdge();
                    SolidWorks.Interop.sldworks.IEdge currEdge = currEdgeStuff;
                    bool paramReversed = currEdge.IsParamReversed();
                    edgeParamReversed.Add(paramReversed);
                    bool edgeInFaceSense = currEdge.IEdgeInFaceSense2(swFace);
                    edgeSenseTest.Add(edgeInFaceSense);
                    // The curves of all loops share one flat array, and each one's box is merged
                    // into faceBox, which later sets the brep tolerance.
                    IwCurve crv3D = GetIwCurveFromSwCurve(currEdge);
                    curves3D.Add(crv3D);

                    IwExtent3d ext = new IwExtent3d();
                    crv3D.CalculateBoundingBox(ref ext);
                    faceBox.Union(ext, ref faceBox);
                }
                // curveLoops holds how many curves each loop added. The first curveLoops[0]
                // entries of curves3D and curveOrientations belong to loop 0, the next ones to
                // loop 1, and so on, and the code below relies on that grouping.
                curveLoops.Add(count);
            }
            // Directions are corrected before any reordering, while each loop's curves still sit
            // in walk order.
            CheckCurveOrientations(curveLoops, curves3D, curveOrientations);

            {
                VPGASubDObject editObj = TeltaZo.Platform.Global.GetEditObject() as VPGASubDObject;
                // The constraint brep lives on the edit object and is shared by every face trimmed
                // into it.
                IwBrep constraintBrep = editObj.SubDExec.ConstraintBrep;
                if (constraintBrep == null)
                {
                    // The brep gets its tolerance only when this call creates it, scaled from the
                    // current face. A face box diagonal of 100 gives 100 × 0.0001 = 0.01.
                    double tolerance = faceBox.GetSize().Length() * 0.0001;
                    constraintBrep = new IwBrep();
                    constraintBrep.SetTolerance(tolerance);
                    editObj.SubDExec.SetConstraintBrep(constraintBrep);
                }
                IwOrientationType curveOrientation = IwOrientationType.kSameOrientation;
                // A face that follows its surface's sense gets reversed trim orientation, and an
                // opposite-sense face keeps the same orientation.
                bool sense = face.FaceInSurfaceSense();
                if (sense)
                {
                    curveOrientation = IwOrientationType.kReverseOrientation;
                }

                constraintBrep.m_bMakeComposites = true;

                {
                    if (curveLoops.Size > 0)
                    {
                        // Reordering happens only when an inner loop is listed first, so that an
                        // outer loop leads the arrays passed to trimming.
                        if (orientationTypeTest && !loopIsOuter[0])
                        {
                            // If no loop is outer, firstOuter stays at the last index,
                            // loopIsOuter[firstOuter] is false, and the while loop below does not
                            // run.
                            int firstOuter = loopIsOuter.Size - 1;
                            for (int i = 0; i < loopIsOuter.Size; i++)
                            {
                                if (loopIsOuter[i] == true)
                                {
                                    firstOuter = i;
                                    break;
                                }
                            }

                            // Each pass rotates the per-loop arrays by one place. It rotates the
                            // curve and orientation arrays by an amount taken from the loop count
                            // now at index 0, so curves stay grouped with their loop.
                            while (!loopIsOuter[0] && loopIsOuter[firstOuter])
                            {
                                curveLoops.RotateArray(curveLoops.Size - 1);
                                curves3D.RotateArray(curves3D.Size - curveLoops[0]);
                                curveOrientations.RotateArray(curveOrientations.Size - curveLoops[0]);
                                loopIsOuter.RotateArray(loopIsOuter.Size - 1);
                                // firstOuter advances with wrap-around so it keeps pointing at the
                                // same outer loop. For loops inner, inner, outer, it goes from 2
                                // to 0 after one pass, and the loop stops.
                                firstOuter = (firstOuter + 1) % loopIsOuter.Size;
                            }
                        }
                    }

                    // endPoints is passed empty. The trim uses the base surface's full natural UV
                    // domain together with the loop and curve arrays built above.
                    IwTrimmingTools.TrimSurfaceWithModelSpaceCurvesRotateSeam(constraintBrep.GetInfiniteRegion(), 
                        constraintBrep.GetTolerance(), 
                        curveLoops,
                        curves3D,
                        curveOrientations,
                        endPoints,
                        data.m_baseSurface,
                        data.m_baseSurface.GetNaturalUVDomain(),
                        curveOrientation, 
                        true, 
                        true,
                        true,
                        false,
                        out IwSurface outSurf);

                    // The trimmed result replaces the base surface only when one comes back.
                    // Because the result is cast with as, a non-B-spline result would store null.
                    if (outSurf != null)
                    {
                        data.m_baseSurface = outSurf as IwBSplineSurface;
                    }
                    else
                    {
                        IwAssert.Fails();
                    }
                    // The cleanup below runs over every face in the shared brep, not only the face
                    // just trimmed.
                    constraintBrep.RemoveTopologicalEdgesAndVertices();
                    IwTrimmingTools.RedropUVTrimCurves(constraintBrep);
                    {
                        IwTArray<IwFace> faces = new IwTArray<IwFace>();
                        constraintBrep.GetFaces(faces);
                        foreach (IwFace f in faces)
                        {
                            IwExtent2d dom = new IwExtent2d();
                            // Each face's UV domain is reset to the extent of its trim curves
                            // before the geometry is shrunk and the UV trims are rebuilt.
                            f.CalculateUVDomainFromTrimCurves(ref dom);
                            f.SetUVDomain(dom);
                        }
                        constraintBrep.ShrinkGeometry();
                        IwTrimmingTools.ClearUVTrimCurves(constraintBrep);
                        IwTrimmingTools.CreateUVTrimCurves(constraintBrep);
                    }
                }
            }
        }
        /// <summary>
        /// Makes consecutive curves in each loop meet end to start by flipping orientation flags,
        /// taking each curve with its successor and wrapping from the last curve to the first.
        /// Loops with a single curve are skipped. A flip is seen by later pairs in the same loop,
        /// but the first curve is not checked again after the final wrap-around pair flips it.
        /// </summary>
        private static void CheckCurveOrientations(IwTArray<int> curveLoops, IwTArray<IwCurve> curves3D, IwTArray<IwOrientationType> curveOrientations)
        {
            int offset = 0;
            for (int i = 0; i < curveLoops.Size; i++)
            {
                int numInLoop = curveLoops[i];
                if (numInLoop > 1)
                {
                    for (int j = 0; j < numInLoop; j++)
                    {
                        int cur = offset + j;
                        // The last curve of the loop is paired with the loop's first curve at
                        // offset.
                        int next = 0;
                        if (j == (numInLoop - 1))
                        {
                            next = offset;
                        }
                        else
                        {
                            next = cur + 1;
                        }

                        IwCurve curCrv = curves3D[cur];
                        IwCurve nextCrv = curves3D[next];

                        IwVector3d prevStart, prevEnd;
                        // The start and end points are read in the curve's current orientation, so
                        // a reversed curve swaps them.
                        if (curveOrientations[cur] == IwOrientationType.kSameOrientation)
                        {
                            prevStart = curCrv.GetStartPoint();
                            prevEnd = curCrv.GetEndPoint();
                        }
                        else
                        {
                            prevEnd = curCrv.GetStartPoint();
                            prevStart = curCrv.GetEndPoint();
                        }

                        IwVector3d currStart, currEnd;
                        if (curveOrientations[next] == IwOrientationType.kSameOrientation)
                        {
                            currStart = nextCrv.GetStartPoint();
                            currEnd = nextCrv.GetEndPoint();
                        }
                        else
                        {
                            currEnd = nextCrv.GetStartPoint();
                            currStart = nextCrv.GetEndPoint();
                        }

                        // If the current curve's end lies nearer the next curve's end than its
                        // start, the next curve is reversed. For A→B followed by C→B', where B' is
                        // near B, the next curve becomes B'→C.
                        if (prevEnd.DistanceBetween(currStart) > prevEnd.DistanceBetween(currEnd))
                        {
                            if (curveOrientations[next] == IwOrientationType.kSameOrientation)
                            {
                                curveOrientations[next] = IwOrientationType.kReverseOrientation;
                            }
                            else
                            {
                                curveOrientations[next] = IwOrientationType.kSameOrientation;
                            }
                        }
                        else if (prevEnd.DistanceBetween(currStart) > prevStart.DistanceBetween(currStart))
                        {
                            // Otherwise, if the current curve's start lies nearer the next start
                            // than its end does, the current curve itself is reversed.
                            if (curveOrientations[cur] == IwOrientationType.kSameOrientation)
                            {
                                curveOrientations[cur] = IwOrientationType.kReverseOrientation;
                            }
                            else
                            {
                                curveOrientations[cur] = IwOrientationType.kSameOrientation;
                            }
                        }
                    }
                }
                // offset moves past this loop's curves, so the next loop's indices start right
                // after them in the flat array.
                offset += numInLoop;
            }
        }

        /// <summary>
        /// Rebuilds a persistent reference from the string written by GetStringFromID and asks the
        /// document for the matching object. For example, "012255" becomes bytes 12 and 255.
        /// </summary>
        public static Object GetObjectFromString(SolidWorks.Interop.sldworks.ISldWorks swApp, SolidWorks.Interop.sldworks.ModelDoc2 swModel, String IDstring)
        {
            Object Obj = null;
            SolidWorks.Interop.sldworks.ModelDocExtension swExt = null;
            int pid = 0;
            int i;

            String alphaNum;
            // One byte is made for every three characters. Leftover characters when the length is
            // not a multiple of three are ignored.
            byte[] persistId = new byte[IDstring.Length/3];
            Object id = null;

            swExt = swModel.Extension;


            i = 0;
            while (i <= IDstring.Length-3)
            {    
                int idx = i/3;  
                alphaNum = IDstring.Substring(i, 3);  
                // Each group is read as a decimal number. A non-digit group or a value above 255
                // makes Convert.ToByte throw.
                persistId[idx] = System.Convert.ToByte(alphaNum);  
                i = i+3;  
            }

            id = persistId;
            // The status returned through pid is not checked. The caller tests the returned object
            // for null.
            Obj = swExt.GetObjectByPersistReference3(id, out pid);

            return Obj;
        }

        /// <summary>
        /// Encodes a persistent-reference byte array as decimal text, three digits per byte, which
        /// GetObjectFromString reverses. An empty array returns null because the string starts as
        /// null.
        /// </summary>
        public static String GetStringFromID(SolidWorks.Interop.sldworks.ISldWorks swApp, SolidWorks.Interop.sldworks.ModelDoc2 swModel, byte[] vPIDarr)
        {
            String idString = null;
            foreach (int item in vPIDarr)
            {
                // The pattern ###000 pads to at least three digits, and a byte never exceeds 255,
                // so each byte gives exactly three characters: 7 becomes "007" and 200 stays
                // "200".
                idString += item.ToString("###000");
            }
            return idString;
        }

    }

}
