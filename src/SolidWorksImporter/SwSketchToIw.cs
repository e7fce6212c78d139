/*
 * Turns the sketch selected in the active SolidWorks part into a subdivision object.
 * CreateFromSketch resolves the last selected sketch, sketch segment or sketch point to a sketch
 * and passes it to CreateSubDFromSketch. CreateSubDFromSketch suppresses the source sketch and
 * samples the lines, arcs, circles and ellipses of its contours into start/end point pairs.
 * OrderPoints then chains those pairs into one ordered outline and reports whether it closes. Base
 * conversion builds one flat n-gon from that outline. Other conversions build a face from the
 * outline or from the sketch's bounding rectangle, extrude it, cap it and open the result in the
 * subdivision editor.
 */
using System;

using TeltaZo.IwGeometry;
using TeltaZo.Poly;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter {
  class SwSketchToIw {
    /// <summary>
    /// Returns true only when a sketch was converted or when the context is already in editing
    /// mode. Every other outcome, including any thrown exception, yields false. The blocking state
    /// is switched on before the selection is inspected.
    /// </summary>
    public static bool CreateFromSketch(SketchParameters input) {
      try {
        SolidWorks.Interop.sldworks.ModelDoc2 mydoc = SubdivisionEditor.Addin.ActiveModDoc;
        if (mydoc != null) {
          SwUtilities.SafeSetBlockingState(true);
          // Selection is examined only outside editing mode. Inside editing mode, conversion is
          // skipped and the method falls through to the final return, which then gives true.
          if (!TeltaZo.Platform.Global.OpenContext.IsEditingMode) {
            SolidWorks.Interop.sldworks.SelectionMgr nSelectionMgr =
              (SolidWorks.Interop.sldworks.SelectionMgr)mydoc.SelectionManager;
            // Mark -1 counts selected objects regardless of their selection mark.
            int selCount = nSelectionMgr.GetSelectedObjectCount2(-1);
            if (selCount > 0) {
              // Selection indices are 1-based, so passing the count fetches the most recently
              // selected object; earlier selections are ignored.
              object selectedObj = nSelectionMgr.GetSelectedObject6(selCount, -1);
              if (selectedObj != null) {
                SolidWorks.Interop.swconst.swSelectType_e selectedObjectType =
                  (SolidWorks.Interop.swconst.swSelectType_e)nSelectionMgr.GetSelectedObjectType3(selCount, -1);
                // A sketch feature goes straight through. Segments and points, including external
                // ones, are first resolved to the sketch that owns them. Any other selection type
                // is rejected.
                switch (selectedObjectType) {
                  case SolidWorks.Interop.swconst.swSelectType_e.swSelSKETCHES:
                    return CreateSubDFromSketch(selectedObj, input);
                  case SolidWorks.Interop.swconst.swSelectType_e.swSelSKETCHSEGS:
                  case SolidWorks.Interop.swconst.swSelectType_e.swSelEXTSKETCHSEGS:
                    return CreateSubDFromSketch(((SolidWorks.Interop.sldworks.SketchSegment)selectedObj).GetSketch(), input);
                  case SolidWorks.Interop.swconst.swSelectType_e.swSelSKETCHPOINTS:
                  case SolidWorks.Interop.swconst.swSelectType_e.swSelEXTSKETCHPOINTS:
                    return CreateSubDFromSketch(((SolidWorks.Interop.sldworks.SketchPoint)selectedObj).GetSketch(), input);
                  default:
                    return false;
                }
              }
            }
          }
        }
      }
      catch (Exception) {
        // Any COM or cast failure during selection handling or conversion is reported as a plain
        // false, with no message.
        return false;
      }
      // Reached when there is no active document, when nothing usable is selected, or when editing
      // mode is on; only the last case reports success.
      return TeltaZo.Platform.Global.OpenContext.IsEditingMode;
    }
    /// <summary>
    /// Writes four corners into the caller's array, which must hold at least four slots. The
    /// parameter pairs (1,1), (0,1), (0,0), (1,0), all at third parameter 1, walk around the
    /// extent's rectangle in turn. Consecutive entries therefore share a side, and the array can be
    /// used directly as an n-gon outline.
    /// </summary>
    static void ComputeFourCornersOfExtent(IwExtent3d myExt, IwVector3d[] corners, IwVector3d offsetVector) {
      IwVector3d myPt = myExt.Evaluate(1.0, 1.0, 1.0);
      corners[0] = myPt;

      myPt = myExt.Evaluate(0.0, 1.0, 1.0);
      corners[1] = myPt;

      myPt = myExt.Evaluate(0.0, 0.0, 1.0);
      corners[2] = myPt;

      myPt = myExt.Evaluate(1.0, 0.0, 1.0);
      corners[3] = myPt;
    }
    /// <summary>
    /// Chains unordered segments, given as consecutive start/end point pairs, into one path and
    /// returns its distinct vertices; it needs an even count of at least two points. Example:
    /// (A,B),(C,B),(C,A) chain to A,B,B,C,C,A, which is closed, so the result is A,B,C. (A,B),(B,C)
    /// give A,B,B,C, which is open, so the result is A,B,C with the end point kept.
    /// </summary>
    static IwTArray<IwVector3d> OrderPoints(IwTArray<IwVector3d> incomingPtList, out bool isClosedLoop) {
      IwTArray<IwVector3d> newPtList = new IwTArray<IwVector3d>();
      // Works on a copy, so matched pairs can be removed while the caller's list is left intact.
      IwTArray<IwVector3d> tmpIncomingPts = new IwTArray<IwVector3d>(incomingPtList);
      // Stays empty unless chaining succeeds, so a failed chain returns an empty list.
      IwTArray<IwVector3d> closedLoop = new IwTArray<IwVector3d>();
      // The first pair seeds the chain in its given direction.
      newPtList.Add(tmpIncomingPts.GetFirst());
      tmpIncomingPts.RemoveFirst();
      newPtList.Add(tmpIncomingPts.GetFirst());
      tmpIncomingPts.RemoveFirst();

      bool switchedFirstPair = false;
      while (tmpIncomingPts.GetSize() > 0) {
        IwVector3d mypt = newPtList.GetLast();
        bool found = false;
        // Steps by two so that i always points at a pair's start. A match on either end appends
        // the pair turned so its shared point comes first, which keeps every joint duplicated in
        // the chain.
        for (int i = 0; i < tmpIncomingPts.GetSize(); i += 2) {
          if (mypt.Equals(tmpIncomingPts[i])) {
            newPtList.Add(tmpIncomingPts[i]);
            tmpIncomingPts.RemoveAt(i);
            newPtList.Add(tmpIncomingPts[i]);
            tmpIncomingPts.RemoveAt(i);
            found = true;
            break;
          }
          if (mypt.Equals(tmpIncomingPts[i+1])) {
            newPtList.Add(tmpIncomingPts[i+1]);
            // Removing the higher index first keeps index i valid for the partner point.
            tmpIncomingPts.RemoveAt(i+1);

            newPtList.Add(tmpIncomingPts[i]);
            tmpIncomingPts.RemoveAt(i);
            found = true;
            break;
          }
        }
        // If the seed pair's end leads nowhere, the seed is flipped once so the chain can grow
        // from its other end. This is only possible while the chain still holds just the seed.
        if (!found && !switchedFirstPair && newPtList.GetSize() == 2) {
          IwVector3d tmpPt = newPtList[0];
          newPtList.RemoveAt(0);
          newPtList.Add(tmpPt);
          switchedFirstPair = true;
          found = true;
        }
        // A dead end with segments left over means the pairs do not form one connected path, for
        // example two separate contours. The caller then gets an empty list and an open flag.
        if (!found && tmpIncomingPts.GetSize() > 0) {
          isClosedLoop = false;
          return closedLoop;
        }
      }
      IwExtent3d myExt = new IwExtent3d();
      myExt.Init();
      int size = newPtList.GetSize();
      for (int i=0; i<size; i++) {
        myExt.AddPoint3d(newPtList[i]);
      }
      // The closure tolerance scales with the diagonal of the points' bounding box, so detecting
      // closure does not depend on model size.
      double myExtSize = myExt.Min.DistanceBetween(myExt.Max);
      if (newPtList[0].DistanceBetween(newPtList[newPtList.GetSize() - 1]) < IwMath.EffectiveZeroSquared * myExtSize) {
        isClosedLoop = true;
      } else {
        isClosedLoop = false;
      }
      // The chain duplicates every joint, so even indices are the segment starts. An open path
      // also needs its final end point, which is appended when the last pair is reached.
      for (int i = 0; i < newPtList.GetSize(); i += 2) {
        closedLoop.Add(newPtList[i]);
        if (!isClosedLoop && i == size-2)
          closedLoop.Add(newPtList[size - 1]);
      }
      return closedLoop;
    }
    /// <summary>
    /// Builds a poly brep from the sketch and hands it to the subdivision editor. Returns false
    /// when the object is not a feature, when no document is active, or when no usable edges are
    /// found. Exceptions propagate to the caller's catch.
    /// </summary>
    static bool CreateSubDFromSketch(object selectedObj, SketchParameters input) {
      SolidWorks.Interop.sldworks.Feature sketchFeature = selectedObj as SolidWorks.Interop.sldworks.Feature;
      if (sketchFeature == null)
        return false;

      int numSegs = input.numSegments;
      ClosedLoopSetting convType = input.conversionType;
      bool overrideSampling = input.overrideSampling;
      bool midPlane = input.midPlane;

      bool useSketchPlane = false;
      SolidWorks.Interop.sldworks.IModelDoc2 swDocument = null;
      swDocument = SubdivisionEditor.Addin.ActiveModDoc;
      if (swDocument == null) {
        return false;
      }

      // numSegs becomes the number of samples per full turn. It is 40 for non-Base conversions,
      // and 8 for Base unless sampling is overridden, in which case the input count is kept.
      if (convType != ClosedLoopSetting.Base) {
        numSegs = 40;
      } else if (convType == ClosedLoopSetting.Base && !overrideSampling) {
        numSegs = 8;
      }
      // tempSegCount keeps the per-turn value because numSegs is rewritten for each arc below.
      int tempSegCount = numSegs;

      SolidWorks.Interop.sldworks.Sketch theSketch = sketchFeature.GetSpecificFeature2();
      string errs = "";
      // Suppresses the source sketch in the active configuration only; the returned error text is
      // not checked.
      sketchFeature.ISetSuppression2((int)SolidWorks.Interop.swconst.swFeatureSuppressionAction_e.swSuppressFeature,
                                     (int)SolidWorks.Interop.swconst.swInConfigurationOpts_e.swThisConfiguration, 0, ref errs);

      // The tolerance set here is read back with GetTolerance and reused for every vertex creation
      // and sewing step.
      IwPolyBrep myPB = new IwPolyBrep(IwMath.EffectiveZeroSquareRoot);
      // Only data lines are counted. The count is compared later with the first contour's edge
      // count to detect a closed four-line profile.
      int totalSketchLines = theSketch.GetLineCount2((int)SolidWorks.Interop.swconst.swSketchLineFilter_e.swSketchLineFilterData);
      int segmentCount = theSketch.GetContourEdgeCount();
      int numArcs = theSketch.GetArcCount();
      int numContours = theSketch.GetSketchContourCount();

      // Model-to-sketch transform. Its axes and translation define the sketch coordinate system
      // used for the bounding-rectangle path and for face orientation.
      SolidWorks.Interop.sldworks.MathTransform t = theSketch.ModelToSketchTransform;

      //Get the reference entity the sketch is on
      int referenceEntity = 0;
      object referenceObj = theSketch.GetReferenceEntity(ref referenceEntity);
      SolidWorks.Interop.sldworks.RefPlane refPlane = null;
      if (referenceEntity == (int)SolidWorks.Interop.swconst.swSelectType_e.swSelDATUMPLANES) {
        refPlane = referenceObj as SolidWorks.Interop.sldworks.RefPlane;
        SolidWorks.Interop.sldworks.MathTransform tmpTransform = refPlane.Transform;

        object xa2 = null;
        object ya2 = null;
        object za2 = null;
        object rotn2 = null;
        double scale2 = 0.0;
        t.GetData2(ref xa2, ref ya2, ref za2, ref rotn2, ref scale2);
        var Xa = xa2 as SolidWorks.Interop.sldworks.MathVector;
        var Ya = ya2 as SolidWorks.Interop.sldworks.MathVector;
        var Za = za2 as SolidWorks.Interop.sldworks.MathVector;
        var Trans = rotn2 as SolidWorks.Interop.sldworks.MathVector;
        {
          double[] asArray = (Xa?.ArrayData as double[]);
        }
        {
          double[] asArray = (Ya?.ArrayData as double[]);
        }
        {
          double[] asArray = (Za?.ArrayData as double[]);
        }
        {
          double[] asArray = (Trans?.ArrayData as double[]);
        }
      }

      SolidWorks.Interop.sldworks.MathVector Xvec;
      SolidWorks.Interop.sldworks.MathVector Yvec;
      SolidWorks.Interop.sldworks.MathVector Zvec;
      SolidWorks.Interop.sldworks.MathVector Translation;

      object xa = null;
      object ya = null;
      object za = null;
      object rotn = null;
      double scale = 0.0;

      // GetData2 returns the x, y and z axis vectors, the translation (in the fourth slot, named
      // rotn here) and a scale.
      t.GetData2(ref xa, ref ya, ref za, ref rotn, ref scale);
      Xvec = xa as SolidWorks.Interop.sldworks.MathVector;
      Yvec = ya as SolidWorks.Interop.sldworks.MathVector;
      Zvec = za as SolidWorks.Interop.sldworks.MathVector;
      Translation = rotn as SolidWorks.Interop.sldworks.MathVector;

      var swXvec = Xvec?.ArrayData as double[];
      var swYvec = Yvec?.ArrayData as double[];
      var swZvec = Zvec?.ArrayData as double[];
      var swTranslation = Translation?.ArrayData as double[];

      IwVector3d myXvec = new IwVector3d(swXvec[0], swXvec[1], swXvec[2]);
      IwVector3d myYvec = new IwVector3d(swYvec[0], swYvec[1], swYvec[2]);
      IwVector3d myZvec = new IwVector3d(swZvec[0], swZvec[1], swZvec[2]);

      // The inverse transform's z axis is the direction used to shift the profile for mid-plane
      // extrusion.
      SolidWorks.Interop.sldworks.MathTransform inv = t.IInverse();
      object xai = null;
      object yai = null;
      object zai = null;
      object rotni = null;
      double scaled = 0.0;

      inv.GetData2(ref xai, ref yai, ref zai, ref rotni, ref scaled);

      SolidWorks.Interop.sldworks.MathVector XvecInv = xai as SolidWorks.Interop.sldworks.MathVector;
      SolidWorks.Interop.sldworks.MathVector YvecInv = yai as SolidWorks.Interop.sldworks.MathVector;
      SolidWorks.Interop.sldworks.MathVector ZvecInv = zai as SolidWorks.Interop.sldworks.MathVector;
      SolidWorks.Interop.sldworks.MathVector TranslationInv = rotni as SolidWorks.Interop.sldworks.MathVector;

      var swXvecInv = XvecInv.ArrayData as double[];
      var swYvecInv = YvecInv.ArrayData as double[];
      var swZvecInv = ZvecInv.ArrayData as double[];
      var swTranslationInv = TranslationInv.ArrayData as double[];

      IwVector3d myXvecInv = new IwVector3d(swXvecInv[0], swXvecInv[1], swXvecInv[2]);
      IwVector3d myYvecInv = new IwVector3d(swYvecInv[0], swYvecInv[1], swYvecInv[2]);
      IwVector3d myZvecInv = new IwVector3d(swZvecInv[0], swZvecInv[1], swZvecInv[2]);

      object mish = inv.ArrayData;
      object lines2 = theSketch.GetContourEdges(mish);
      object[] lines = (object[])lines2;
      object contours_swObj = theSketch.GetSketchContours();
      object[] contours = (object[])contours_swObj;
      IwTArray<IwVector3d> ptList = new IwTArray<IwVector3d>();
      // All contours feed one ptList, so OrderPoints can only chain them when they connect into a
      // single path.
      for (int j = 0; j < numContours; j += 1) {//For each closed loop
        {
          SolidWorks.Interop.sldworks.SketchContour myContour = contours[j] as SolidWorks.Interop.sldworks.SketchContour;
          segmentCount = myContour.GetEdgesCount();

          object myEdges_swObj = myContour.GetEdges();
          object[] myLines = (object[])myEdges_swObj;

          //If there is only one loop then a simpler and almost 100% tolerant iteration method can be used, use it.
          if (j == 0) {
            // Decided from the first contour only. It is true for exactly four data lines, one
            // closed contour, and a contour edge count equal to that line count.
            useSketchPlane = totalSketchLines == 4 && numContours == 1 && myContour.IsClosed() && totalSketchLines == segmentCount;
          }

          for (int i = 0; i < segmentCount; i += 1) {//For each segment
            SolidWorks.Interop.sldworks.Edge edge = (SolidWorks.Interop.sldworks.Edge)myLines[i];
            {
              SolidWorks.Interop.sldworks.Curve myCurve = (SolidWorks.Interop.sldworks.Curve)edge.GetCurve();
              SolidWorks.Interop.sldworks.CurveParamData curveData = edge.GetCurveParams3();
              SolidWorks.Interop.swconst.swCurveTypes_e curveType = (SolidWorks.Interop.swconst.swCurveTypes_e)curveData.CurveType;
              double MaximumParam = curveData.UMaxValue;
              double MinimumParam = curveData.UMinValue;

              // Edges without vertices keep the zero point; the circle and ellipse cases test the
              // vertex and sample the whole curve instead.
              IwVector3d StartPt = IwVector3d.Zero;
              IwVector3d EndPt = IwVector3d.Zero;

              object startVertex = edge.GetStartVertex();
              if (startVertex != null) {
                SolidWorks.Interop.sldworks.IVertex myVertex1 = startVertex as SolidWorks.Interop.sldworks.IVertex;
                {
                  // Vertex coordinates come back as a double array holding x, y, z.
                  double[] asArray = (myVertex1?.GetPoint() as double[]);

                  StartPt = new IwVector3d(asArray[0], asArray[1], asArray[2]);
                }
              }

              object endVertex = edge.GetEndVertex();
              if (endVertex != null) {
                SolidWorks.Interop.sldworks.IVertex myVertex2 = endVertex as SolidWorks.Interop.sldworks.IVertex;
                {
                  double[] asArray = (myVertex2?.GetPoint() as double[]);

                  EndPt = new IwVector3d(asArray[0], asArray[1], asArray[2]);
                }
              }

              double range = MaximumParam - MinimumParam;
              // Spline, constant-parameter and trimmed curves contribute no points. A sketch made
              // only of them leaves ptList empty, and the method returns false.
              switch (curveType) {
                case SolidWorks.Interop.swconst.swCurveTypes_e.SPCURVE_TYPE:
                  break;
                case SolidWorks.Interop.swconst.swCurveTypes_e.CONSTPARAM_TYPE:
                  break;
                case SolidWorks.Interop.swconst.swCurveTypes_e.TRIMMED_TYPE:
                  break;
                case SolidWorks.Interop.swconst.swCurveTypes_e.BCURVE_TYPE:
                case SolidWorks.Interop.swconst.swCurveTypes_e.CIRCLE_TYPE:
                  if (startVertex != null) {
                    // The parameter range is treated as an angle, so dividing by 2π gives the
                    // fraction of a full turn. A quarter arc with range π/2 at 40 samples per turn
                    // gets round(0.25*40) = 10 segments; tiny arcs are raised to 3.
                    double curveLength = range / (2.0 * Math.PI);
                    numSegs = (int)Math.Round(curveLength * tempSegCount);
                    if (numSegs < 3) {
                      numSegs = 3;
                    }
                    // Emits numSegs pairs: the start vertex, each interior sample twice, then the
                    // end vertex. For 3 segments the list gains S,P1,P1,P2,P2,E, which gives the
                    // pairs (S,P1),(P1,P2),(P2,E). Using the vertex coordinates at both ends lets
                    // the pairs meet those of neighbouring edges.
                    ptList.Add(StartPt);
                    for (int k = 1; k < numSegs; k += 1) {
                      double Param = MinimumParam + k / (double)numSegs * range;
                      object xyz = myCurve.Evaluate2(Param, 0);
                      var thePoint = xyz as double[];
                      IwVector3d thisPt = new IwVector3d(thePoint[0], thePoint[1], thePoint[2]);
                      ptList.Add(thisPt);
                      ptList.Add(thisPt);
                    }
                    ptList.Add(EndPt);
                  } else {
                    // A full circle has no vertices. It is sampled from parameter 0, points are
                    // duplicated after the first so they form pairs, and the pair is closed back
                    // to the curve's first point.
                    numSegs = tempSegCount;
                    int curveStart = ptList.GetSize();
                    // With 4 samples the list gains P0,P1,P1,P2,P2,P3,P3,P0, which is four pairs
                    // forming a closed ring.
                    for (int k = 0; k < numSegs; k += 1) {
                      double Param = k / (double)numSegs * range;
                      object xyz = myCurve.Evaluate2(Param, 0);
                      var thePoint = xyz as double[];
                      IwVector3d thisPt = new IwVector3d(thePoint[0], thePoint[1], thePoint[2]);
                      if (ptList.GetSize() > curveStart)
                        ptList.Add(thisPt);
                      ptList.Add(thisPt);
                      if (k == numSegs - 1)
                        ptList.Add(ptList[curveStart]);
                    }
                  }
                  break;
                case SolidWorks.Interop.swconst.swCurveTypes_e.ELLIPSE_TYPE:
                  // Same sampling as the circle case, applied to elliptical arcs and full
                  // ellipses.
                  if (startVertex != null) {
                    double curveLength = range / (2.0 * Math.PI);
                    numSegs = (int)Math.Round(curveLength * tempSegCount);
                    if (numSegs < 3) {
                      numSegs = 3;
                    }
                    ptList.Add(StartPt);
                    for (int k = 1; k < numSegs; k += 1) {
                      double Param = MinimumParam + k / (double)numSegs * range;
                      object xyz = myCurve.Evaluate2(Param, 0);
                      var thePoint = xyz as double[];
                      IwVector3d thisPt = new IwVector3d(thePoint[0], thePoint[1], thePoint[2]);
                      ptList.Add(thisPt);
                      ptList.Add(thisPt);
                    }
                    ptList.Add(EndPt);
                  } else {
                    numSegs = tempSegCount;
                    int curveStart = ptList.GetSize();
                    for (int k = 0; k < numSegs; k += 1) {
                      double Param = k / (double)numSegs * range;
                      object xyz = myCurve.Evaluate2(Param, 0);
                      var thePoint = xyz as double[];
                      IwVector3d thisPt = new IwVector3d(thePoint[0], thePoint[1], thePoint[2]);
                      if (ptList.GetSize() > curveStart)
                        ptList.Add(thisPt);
                      ptList.Add(thisPt);
                      if (k == numSegs - 1)
                        ptList.Add(ptList[curveStart]);
                    }
                  }
                  break;
                case SolidWorks.Interop.swconst.swCurveTypes_e.LINE_TYPE:
                  // A line is already a single pair from its start vertex to its end vertex.
                  ptList.Add(StartPt);
                  ptList.Add(EndPt);
                  break;
              }
            }
          }
        }
      }

      if (ptList.Size == 0) {
        return false;
      }

      bool isClosedLoop = true;
      double totalLength = 0.0;
      double avgLength = 0.0;
      // Chaining decides closure. An open or disconnected profile is forced onto the capped-solid
      // path, which uses the bounding rectangle, and the four-line shortcut is dropped.
      IwTArray<IwVector3d> convertedPointList = OrderPoints(ptList, out isClosedLoop);
      if (!isClosedLoop) {
        useSketchPlane = false;
        convType = ClosedLoopSetting.CappedSolid;
      }
      if (convType != ClosedLoopSetting.Base) {
        double tolerance = myPB.GetTolerance();
        IwTArray<IwPolyVertex> ordVtxs = new IwTArray<IwPolyVertex>();
        if (useSketchPlane) {
          totalLength = 0.0;
          avgLength = 0.0;
          // Reversing the points reverses the winding of the outline handed to
          // CreateNGonFromVertices.
          convertedPointList.ReverseArray();
          for (int i = 0; i < convertedPointList.GetSize(); i++) {
            IwPolyVertex vtx = null;
            if (i < convertedPointList.GetSize() - 1) {
              totalLength += convertedPointList[i].DistanceBetween(convertedPointList[i + 1]);
            } else {
              if (isClosedLoop) {
                totalLength += convertedPointList[i].DistanceBetween(convertedPointList[0]);
              }
            }
            myPB.MakeStandalonePolyVertex(convertedPointList[i], tolerance, out vtx);
            ordVtxs.Add(vtx);
          }
          // avgLength is the mean edge length of the outline: a 10 by 10 square has perimeter 40
          // over 4 points, which gives 10.
          avgLength = totalLength / convertedPointList.GetSize();
          // Mid-plane moves every vertex back by half of avgLength along the negated inverse z
          // axis, before the extrusion that is also given avgLength.
          if (midPlane) {
            for (int i = 0; i < ordVtxs.GetSize(); i++) {
              var v = ordVtxs[i];
              v.Point = v.Point + myZvecInv * avgLength * 0.5 * -1;
            }
          }
        } else {
          // Without the shortcut, the profile is replaced by its bounding rectangle in sketch
          // coordinates. The raw ptList is used here, so this path still works when OrderPoints
          // could not chain the segments.
          IwExtent3d convExt = new IwExtent3d();
          convExt.Init();
          IwVector3d myXvec3d = new IwVector3d(swXvec[0], swXvec[1], swXvec[2]);
          IwVector3d myYvec3d = new IwVector3d(swYvec[0], swYvec[1], swYvec[2]);
          IwVector3d myTranslation3d = new IwVector3d(swTranslation[0], swTranslation[1], swTranslation[2]);
          // Points are mapped into the system built from the model-to-sketch translation and axes,
          // so the extent aligns with the sketch plane rather than the model axes.
          IwAxis2Placement coordSys = new IwAxis2Placement(myTranslation3d, myXvec3d, myYvec3d);
          for (int i = 0; i < ptList.GetSize(); i++) {
            IwVector3d ptCS = ptList[i];
            coordSys.TransformPoint(ptCS, out ptCS);
            convExt.AddPoint3d(ptCS);
          }
          IwVector3d[] corners = new IwVector3d[4];
          ComputeFourCornersOfExtent(convExt, corners, myZvec);
          for (int i = 0; i < 4; i++) {
            IwPolyVertex vtx = null;
            myPB.MakeStandalonePolyVertex(corners[i], tolerance, out vtx);
            ordVtxs.Add(vtx);
          }

          // At this point the brep holds only the four corner vertices; mapping them with the
          // inverted system places the rectangle back in model space.
          IwTArray<IwPolyVertex> allVertices = new IwTArray<IwPolyVertex>();
          myPB.GetPolyVertices(allVertices);
          for (int i = 0; i < allVertices.GetSize(); i += 1) {
            IwPolyVertex vtx = allVertices[i];
            IwVector3d ptCS = new IwVector3d();
            coordSys.Invert().TransformPoint(vtx.Point, out ptCS);
            vtx.Point = ptCS;
          }
          totalLength = 0.0;
          avgLength = 0.0;
          // Perimeter over the vertex count, with the closing side included: a 10 by 6 rectangle
          // gives 32/4 = 8. Only the value after the last iteration matters.
          for (int i = 0; i < ordVtxs.GetSize(); i += 1) {
            if (i < ordVtxs.GetSize() - 1) {
              totalLength += ordVtxs[i].Point.DistanceBetween(ordVtxs[i + 1].Point);
            } else {
              totalLength += ordVtxs[i].Point.DistanceBetween(ordVtxs[0].Point);
            }
            avgLength = totalLength / ordVtxs.GetSize();
          }
          if (midPlane) {
            for (int i = 0; i < ordVtxs.GetSize(); i++) {
              var v = ordVtxs[i];
              v.Point = v.Point + myZvecInv * avgLength * 0.5 * -1;
            }
          }
        }
        int islandsCreated = 0;
        int numNGonExists = 0;
        IwPolyShell ownerShell = null;
        IwTArray<IwPolyEdge> outEdges = new IwTArray<IwPolyEdge>();
        // The ordered vertices become one n-gon face, which is then sewn at the brep tolerance.
        myPB.CreateNGonFromVertices(ownerShell, ordVtxs, out outEdges);
        myPB.Sew(tolerance, true, false, false, out islandsCreated, out numNGonExists);
        // Holds throughout this branch. The loggers created here are deleted after the operation,
        // and its output containers are disposed.
        if (convType != ClosedLoopSetting.Base) {
          myPB.CreateLoggers();
          IwTArray<IwPolyFace> tempFaces = new IwTArray<IwPolyFace>();
          myPB.GetPolyFaces(tempFaces);
          var countFaces = tempFaces.GetSize();
          IwTGroups<IwPolyFace> outFaceGroups = new IwTGroups<IwPolyFace>();
          IwTArray<IwSplitMoveBridgePMO> bevelPMO = new IwTArray<IwSplitMoveBridgePMO>();
          Double translationOut = 0.0;
          // All faces are grouped together and moved along their normal, with avgLength among the
          // arguments, which ties the result to the profile's mean edge length.
          IwPolyModelingOperation.ExecuteInsetExtrudeBevel(myPB, null, tempFaces,
                                         IwPolyFaceGroupingType.GroupFacesTogether,
                                         IwMovementType.AlongNormal,
                                         1,
                                         avgLength,
                                         0.0, 
                                         0.0, 
                                         1.0,
                                         IwNormalComputationType.NCT_None,
                                         IwMagnitudeType.MT_HermiteScale_NcomponentMove,
                                         bevelPMO,
                                         outFaceGroups,
                                         ref translationOut);
          bevelPMO.Dispose();
          outFaceGroups.Dispose();
          myPB.DeleteLoggers();
        }
        islandsCreated = 0;
        numNGonExists = 0;
        // After a second sew with the extra flags set, the edges still open (lamina) are gathered
        // and closed with a single face.
        myPB.Sew(tolerance, true, true, true, out islandsCreated, out numNGonExists);
        IwTArray<IwPolyEdge> opening = new IwTArray<IwPolyEdge>();
        myPB.GetLaminaPolyEdges(opening);
        IwPolyFace pf = null;
        myPB.MakePolyFaceFromLaminaAndWireEdges(ownerShell, opening, out pf);
      } else {
        // Base conversion produces one flat n-gon with no extrusion. Reaching here implies a
        // closed chain, because an open result switched convType away from Base.
        IwTArray<IwPolyVertex> ordVtxs = new IwTArray<IwPolyVertex>();
        double tolerance = myPB.GetTolerance();
        totalLength = 0.0;
        for (int i = 0; i < convertedPointList.GetSize(); i++) {
          IwPolyVertex vtx = null;
          if (i < convertedPointList.GetSize() - 1) {
            totalLength += convertedPointList[i].DistanceBetween(convertedPointList[i + 1]);
          } else {
            if (isClosedLoop) {
              totalLength += convertedPointList[i].DistanceBetween(convertedPointList[0]);
            }
          }
          myPB.MakeStandalonePolyVertex(convertedPointList[i], tolerance, out vtx);
          ordVtxs.Add(vtx);
        }
        avgLength = totalLength / convertedPointList.GetSize();
        int islandsCreated = 0;
        int numNGonExists = 0;
        IwPolyShell ownerShell = null;
        IwTArray<IwPolyEdge> outEdges = new IwTArray<IwPolyEdge>();
        IwPolyFace pf = null;
        // && binds tighter than ||, so the condition reads as Base, or CappedSolid with a closed
        // loop.
        if (convType == ClosedLoopSetting.Base || convType == ClosedLoopSetting.CappedSolid && isClosedLoop) {
          myPB.CreateNGonFromVertices(ownerShell, ordVtxs, out pf);
          if (pf != null) {
            var ngonNormal = pf.GetNormal();
            // The face is turned against the sketch's z axis, which is negated first when its
            // model z component dominates. Example: axis (0,0,1) becomes (0,0,-1), so a face with
            // normal (0,0,1) is kept. Axis (1,0,0) stays as it is, so a face with normal (1,0,0)
            // is reversed.
            if (Math.Abs(myZvec.z) > Math.Abs(myZvec.x) && Math.Abs(myZvec.z) > Math.Abs(myZvec.y)) {
              myZvec = -myZvec;
            }
            if (ngonNormal.Dot(myZvec) > 0.0) {
              pf.ReverseOrientation();
            }
          }
          myPB.Sew(tolerance, true, false, false, out islandsCreated, out numNGonExists);
        }
      }
      // Binds the active part context to its model document before the object is created in the
      // context's graphic container.
      SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();
      VPGASubDObject mySubD = new VPGASubDObject((TeltaZo.Power.Node)TeltaZo.Platform.Global.OpenContext.GraphicObjContainer, myPB);
      // Subdivision level 3, with vertices, edges and faces shown. Base results display as the
      // polygon mesh, and extruded results display as the subdivided surface.
      mySubD.SubdivisionLevel = 3;
      mySubD.PIDs = new IwTArray<byte[]>();
      mySubD.HideEdges = false;
      if (convType == ClosedLoopSetting.Base)
        mySubD.DisplayMode = DisplayMode.DM_Poly;
      else
        mySubD.DisplayMode = DisplayMode.DM_Subd;
      mySubD.HideVertices = false;
      mySubD.HideFaces = false;
      bool limitSurface;
      // The initial state is saved for rebuilds before the editor takes the object; the
      // limit-surface flag it reports is not used.
      mySubD.SubDExec.SaveInitialStateForRebuild(out limitSurface);
      SubdivisionEditor.Addin.SubDEditor.EditSubDObject(mySubD, true);
      return true;
    }
  }
}
