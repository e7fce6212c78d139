/*
 * Turns B-spline breps held in an IwTArray into SolidWorks bodies and ties those bodies to a
 * VPGASubDObject through persistent IDs (PIDs) and tag maps. LoadBreps is the entry point. For
 * each brep it converts every face's surface with ConvertIwSurfaceToSwSurface and trims it with
 * AddUVTrimCurves. It then either names and registers a new body through InitialConversion or
 * swaps the new geometry into the body that already exists for the subD. When several breps are
 * given, every brep before the last is handled as a child shell and the last one as the master
 * body. The OpenContext lists ExistingPIDs and HiddenBodies are shared state that the PID helpers
 * read and rebuild, and Cleanup disposes the breps and turns graphics updates back on.
 */
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using static TeltaZo.Platform.Global;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources;
using Strings = TeltaZo.SubdivisionLibrary.Resources.Strings;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SolidWorksImporter
{
    /// <summary>
    /// Converts Iw breps into SW bodies
    /// </summary>
    internal class IwToSwConverter
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="convertedBreps">the breps resulting from the sat file conversion</param>
        /// <param name="brepIDMap">maps Iw files to sldprt</param>
        public IwToSwConverter(IwTArray<IwBrep> convertedBreps, IwTArray<int> brepIDMap)
        {
            // Both arrays are read with the same index in LoadBreps: each brep's entry in the ID
            // map is passed to InitialConversion as that brep's brepID.
            m_convertedBreps   = convertedBreps;
            m_brepIDMap        = brepIDMap;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the Iw breps into SW bodies in a sldprt opened
        /// </summary>
        public bool LoadBreps(VPGASubDObject subD,
                              string displayName, 
                              bool centerAfterLoad, 
                              ProgressBar progressDisplay,
                              MacroFeatureData macroFeatData)
        {
            // Switches the progress display out of marquee mode so the per-face percentages
            // reported below are shown.
            progressDisplay.SetMarquee(false);
            // Chooses AddUVTrimCurves over Add3DTrimCurves for every face on the face-by-face
            // path.
            const bool    UseUVTrimCurves = true;

            // A null or empty brep array skips all body work, but the method still reaches Cleanup
            // and returns true.
            if (m_convertedBreps != null && m_convertedBreps.Size > 0)
            {
                int brepCount           = m_convertedBreps.Size;
                // The face total drives both the progress text and the percentage; null breps add
                // nothing to it.
                int totalFaceCount      = GetTotalFaceCount(m_convertedBreps);
                int currentFace         = 0;
                IModelDoc2 activeDoc    = SwUtilities.GetModDoc();

                // Getting the Subd
                byte[] bodyPID          = null;
                bool bodyAlreadyExists  = false;
                bool createModelingBody = false;

                if (subD != null)
                {
                    // ExistingPIDs is first rebuilt from every body in the active document, so the
                    // lookup below sees bodies that were created or deleted since the last load.
                    UpdateExistingPIDs();
                    // bodyPID receives the first stored PID that SwUtilities.HasPID reports for
                    // subD, or stays null when none matches.
                    bodyAlreadyExists = BodyAlreadyExistsInContext(subD, out bodyPID);

                    if (subD.ChildPIDs == null)
                        subD.ChildPIDs = new IwTArray<byte[]>();

                    // With N breps the subD should hold N - 1 child PIDs, one per shell. A count
                    // mismatch, or a child body that no longer resolves, forces new bodies instead
                    // of an in-place update. Example: three breps with one stored child PID gives
                    // 1 != 2, so the bodies are rebuilt. DoChildrenShellsExist also clears
                    // ChildPIDs when it finds a missing child.
                    createModelingBody = (subD.ChildPIDs != null && subD.ChildPIDs.GetSize() != m_convertedBreps.GetSize() - 1) || !DoChildrenShellsExist(subD);

                    // A rebuild must not take the existing-body branch further down, so the
                    // existence flag is dropped.
                    if (createModelingBody)
                        bodyAlreadyExists = false;
                }

                PartDoc curPartDoc      = SwUtilities.GetPartDocument(activeDoc, bodyAlreadyExists, bodyPID);

                // Looping through Iw breps to create SW bodies
                for (int brepIndex = 0; brepIndex < brepCount; ++brepIndex)
                {
                    Body2 body              = null;
                    bool isLastBrep         = brepIndex == brepCount - 1;

                    // When this flag is set, the whole brep is built in one call through
                    // CreateBodyFromIwBrep. Otherwise the body is assembled face by face from
                    // trimmed surfaces.
                    if (m_createBrepDirectly)
                    {
                        // Converting breps to solids
                        body = CreateBodyFromIwBrep(m_convertedBreps[brepIndex]);
                    }
                    else
                    {
                        // An empty body that collects one trimmed surface per face. It only
                        // becomes a real body later, through CreateBodyFromSurfaces in
                        // InitialConversion or CreateTempBodyFromSurfaces in the update branch.
                        body                    = curPartDoc.CreateNewBody() as Body2;
                        IwTArray<IwFace> faces_ = new IwTArray<IwFace>();
                        
                        // A null brep skips the rest of this iteration, so it gets no body, no
                        // InitialConversion and no progress steps.
                        if (m_convertedBreps[brepIndex] == null)
                            continue;
                        
                        m_convertedBreps[brepIndex].GetFaces(faces_);
                        int numFaces = faces_.Size;

                        // Loop Through the faces
                        for (int faceIndex = 0; faceIndex < numFaces; ++faceIndex)
                        {
                            // Give the user some indicator for progress
                            progressDisplay.UpdateProgressText(Strings.CommandStrings.SubDNurbs_Prog_TrimSurf,
                                                               currentFace + 1,
                                                               totalFaceCount);

                            IwFace curIwFace        = faces_[faceIndex];
                            // Each face is expected to carry a B-spline surface. The surface is
                            // created on the body so that the trim loops and CreateTrimmedSurface
                            // below act on it.
                            IwBSplineSurface curSrf = curIwFace.GetSurface() as IwBSplineSurface;
                            Surface trimmedSrf      = ConvertIwSurfaceToSwSurface(curSrf, body);
                            if (trimmedSrf != null)
                            {
                                // The trim loops must be attached to the surface before
                                // CreateTrimmedSurface commits it to the body.
                                if (UseUVTrimCurves)
                                    AddUVTrimCurves(curIwFace, trimmedSrf);
                                else
                                    Add3DTrimCurves(curIwFace, trimmedSrf);

                                // A failed trim raises an assertion, but the loop goes on with the
                                // next face.
                                if (!body.CreateTrimmedSurface())
                                    IwAssert.Fails("Failed to create trimmed surface");
                                // The surface COM object is released once its trimmed surface has
                                // been created, so a reference is not kept for every face until
                                // the load ends.
                                if (Marshal.IsComObject(trimmedSrf)) Marshal.FinalReleaseComObject(trimmedSrf);
                            }
                            else
                            {
                                IwAssert.Fails("Failed to create b-spline surface");
                            }
                            // The percentage uses the count before this face is counted. Example:
                            // with 40 faces, the eleventh face (currentFace 10) reports 25. The
                            // final 100 comes from Cleanup.
                            progressDisplay.worker.ReportProgress((int)(((double)currentFace / (double)totalFaceCount) * 100));
                            ++currentFace;
                        }
                    }
                    progressDisplay.UpdateProgressText(Strings.CommandStrings.SubDNurbs_Prog_CreateBody);

                    // New-body path: InitialConversion turns the collected surfaces into a body,
                    // names it, and records its PID and initial tag mapping. hasShells tells it to
                    // add the Child or Master suffix.
                    if (!bodyAlreadyExists || createModelingBody)
                    {
                        bool hasShells = (m_convertedBreps.GetSize() > 1);
                        InitialConversion(body, m_brepIDMap[brepIndex], m_convertedBreps[brepIndex], displayName, macroFeatData, true, isLastBrep, subD, hasShells);
                    }
                    else if (subD != null) // Body Exists and we are not forcing ModelingBody creation
                    {
                        int cpErrors;
                        Body2 oldBody = null;
                        // In a multi-brep load, a child shell is found through the child PID at
                        // its own index. The master (last brep) and single-brep loads use the PID
                        // found for the subD.
                        if ((m_convertedBreps.GetSize() > 1) && (!isLastBrep))
                            oldBody = activeDoc.Extension.GetObjectByPersistReference3(subD.ChildPIDs[brepIndex], out cpErrors) as Body2;
                        else
                            oldBody = activeDoc.Extension.GetObjectByPersistReference3(bodyPID, out cpErrors) as Body2;
                            
                        // Before any comparison or replacement, the subD's original tag map is
                        // reapplied to the old body through TagMap.RemapToSameBody.
                        TagMap.RemapToSameBody(oldBody, subD.OrigTagMap);
                        
                        // The first feature of the old body is the one that later receives the new
                        // geometry through SetBody2.
                        Feature oldBodyFeature  = oldBody.GetFeatures()[0] as Feature;

                        // A temporary body built from the new surfaces. It is used for the
                        // solid/surface type check and, when the type is unchanged, replaces the
                        // old feature's body.
                        Body2 newBody           = body.CreateTempBodyFromSurfaces() as Body2;

                        bool shouldContinue;
                        bool valid;
                        // A false return means there is no active document or one of the bodies
                        // could not be resolved, and the load is abandoned with a warning. A true
                        // return with valid false means the body would change between solid and
                        // surface, and shouldContinue then carries the user's answer.
                        if (!IsValidBodyTypeTransition(oldBody, newBody, progressDisplay, out valid, out shouldContinue))
                        {
                            // Invalid conversion
                            SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(Strings.CommandStrings.SubDNurbs_Err_InvalidSWBody, 
                                (int)swMessageBoxIcon_e.swMbWarning, 
                                (int)swMessageBoxBtn_e.swMbOk);

                            progressDisplay.SendBack();
                            return false;
                        }
                        else
                        {
                            if (!valid)
                            {
                                // The temporary body is selected and deleted from the document,
                                // because the type change means it will not replace the old body.
                                SelectData curSelData = activeDoc.SelectionManager.CreateSelectData();
                                newBody.Select2(false, curSelData);
                                activeDoc.DeleteSelection(false);

                                if (shouldContinue)
                                {
                                    // The user accepted the type change. The edit object is rolled
                                    // back, the old body is shown and its first feature
                                    // suppressed, and a separate new body is created instead of
                                    // updating the old one.
                                    SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.RollbackEditObjectToPreviousState(false);
                                    SwUtilities.ShowBody(oldBody);
                                    SuppressBodyFeatures(oldBody);

                                    // Non-last breps of a multi-brep load use their per-shell tag
                                    // maps. The master, or a single brep, uses the subD's main
                                    // maps.
                                    if ((m_convertedBreps.GetSize() > 1) && (brepIndex != (m_convertedBreps.GetSize() - 1)))
                                        TagMap.Remap(body, subD.OrigShellTagMaps[brepIndex], subD.NewShellTagMaps[brepIndex], m_convertedBreps[brepIndex]);
                                    else
                                        TagMap.Remap(body, subD.OrigTagMap, subD.NewTagMap, m_convertedBreps[brepIndex]);

                                    // Clearing PIDs lets InitialConversion register the new master
                                    // body's PID as the subD's PID. The trailing underscore makes
                                    // the base name differ from the old body's name, so the new
                                    // body and its feature get a fresh name.
                                    if (isLastBrep) 
                                    {
                                        subD.PIDs.Clear();
                                        subD.Name = subD.Name + "_";
                                    }

                                    InitialConversion(body, m_brepIDMap[brepIndex], m_convertedBreps[brepIndex], displayName, macroFeatData, true, isLastBrep, subD, (m_convertedBreps.GetSize() > 1));

                                    // The new maps become the originals, so the next edit is
                                    // compared against this result.
                                    if ((m_convertedBreps.GetSize() > 1) && (brepIndex != (m_convertedBreps.GetSize() - 1)))
                                        subD.OrigShellTagMaps[brepIndex] = subD.NewShellTagMaps[brepIndex];
                                    else
                                        subD.OrigTagMap = subD.NewTagMap;

                                    // Released here because this path ends with continue or return
                                    // and never reaches the release at the end of the loop body.
                                    if (Marshal.IsComObject(body)) Marshal.FinalReleaseComObject(body);

                                    // After the master body has been handled, the method cleans
                                    // up, shows a warning and returns early, skipping the final
                                    // cleanup code further down. Cleanup has already disposed and
                                    // cleared the breps.
                                    if (isLastBrep)
                                    {
                                        Cleanup(progressDisplay);

                                        // Remove the Vertex Tag mapping data before proceeding to prevent a crash in OnTransformEditEnd
                                        if ((subD != null) && (subD.NewShellTagMaps != null) && (subD.NewShellTagMaps.GetSize() > 0))
                                            subD.NewShellTagMaps.ReSet();
                                            
                                        // The warning is a plain WinForms window stored on the
                                        // add-in. It is modeless, topmost, fixed-border and pale
                                        // yellow, and holds one autosized padded label with the
                                        // message.
                                        SubdivisionEditor.Addin.ModelessMsgBox = new System.Windows.Forms.Form();
                                        SubdivisionEditor.Addin.ModelessMsgBox.Width = 300;
                                        SubdivisionEditor.Addin.ModelessMsgBox.Height = 20;
                                        SubdivisionEditor.Addin.ModelessMsgBox.Text = "Warning";
                                        SubdivisionEditor.Addin.ModelessMsgBox.Icon = System.Drawing.SystemIcons.Warning;
                                        SubdivisionEditor.Addin.ModelessMsgBox.MaximizeBox = false;
                                        SubdivisionEditor.Addin.ModelessMsgBox.TopMost = true;
                                        SubdivisionEditor.Addin.ModelessMsgBox.AutoSize = true;
                                        SubdivisionEditor.Addin.ModelessMsgBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
                                        SubdivisionEditor.Addin.ModelessMsgBox.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

                                        System.Windows.Forms.Label message = new System.Windows.Forms.Label();
                                        message.AutoSize = true;
                                        message.Padding = new System.Windows.Forms.Padding(5);
                                        message.Text = Strings.CommandStrings.SubDNurbs_Err_RemapFeatures;
                                        SubdivisionEditor.Addin.ModelessMsgBox.Controls.Add(message);

                                        ((SwUICallback)GlobalFramework.UICallback).myDocksite.Dispatcher.Invoke(
                                                System.Windows.Threading.DispatcherPriority.Normal,
                                                new Action(
                                                delegate()
                                                {
                                                    SubdivisionEditor.Addin.ModelessMsgBox.Show();
                                                }));

                                        return true;
                                    }
                                    continue;
                                }
                                else
                                {
                                    // The user declined the type change. Nothing is converted, the
                                    // breps are disposed and the load reports failure.
                                    if (Marshal.IsComObject(body)) Marshal.FinalReleaseComObject(body);
                                    Cleanup(progressDisplay);
                                    return false;
                                }
                            }
                            else
                            {
                                // Update the persistent map with the removed pid 
                                RemoveFromHiddenBodies(subD, bodyPID);

                                if (newBody != null)
                                {
                                    // The same shell-or-master choice of tag maps as in the
                                    // type-change path. Here the remap runs on the temporary body,
                                    // and the original map is replaced right away.
                                    if ((m_convertedBreps.GetSize() > 1) && (brepIndex != (m_convertedBreps.GetSize() - 1)))
                                    {
                                        TagMap.Remap(newBody, subD.OrigShellTagMaps[brepIndex], subD.NewShellTagMaps[brepIndex], m_convertedBreps[brepIndex]);
                                        subD.OrigShellTagMaps[brepIndex] = subD.NewShellTagMaps[brepIndex];
                                    }
                                    else
                                    {
                                        TagMap.Remap(newBody, subD.OrigTagMap, subD.NewTagMap, m_convertedBreps[brepIndex]);
                                        subD.OrigTagMap = subD.NewTagMap;
                                    }

                                    if (oldBodyFeature != null)
                                    {
                                        // SetBody2 gives the old feature the temporary body. The
                                        // PID is then read back from the feature's body rather
                                        // than taken from newBody.
                                        oldBodyFeature.SetBody2(newBody, true);
                                        Body2 updatedBody   = oldBodyFeature.GetBody() as Body2;
                                        byte[] pid          = activeDoc.Extension.GetPersistReference3(updatedBody);

                                        // The new PID is recorded both as hidden and as existing.
                                        // For the master it is also added once to subD.PIDs, so
                                        // later loads find this body through
                                        // BodyAlreadyExistsInContext.
                                        OpenContext.HiddenBodies.Add(pid);
                                        if (isLastBrep && pid != null)
                                            subD.PIDs.AddUnique(pid);

                                        OpenContext.ExistingPIDs.Add(pid);

                                        AssemblyDoc cnvAssemDoc = activeDoc as AssemblyDoc;
                                        {
                                            // In an assembly, the bounding box is refreshed, the
                                            // selection is cleared and EditAssembly is called to
                                            // return from editing the part in context.
                                            if (cnvAssemDoc != null)
                                            {
                                                cnvAssemDoc.UpdateBox();
                                                activeDoc.ClearSelection2(true);
                                                cnvAssemDoc.EditAssembly();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    IwAssert.Fails();
                                }
                            }
                        }
                    }
                    // Releases the body COM object for this brep. Paths that continue or return
                    // earlier release it themselves.
                    if (Marshal.IsComObject(body)) Marshal.FinalReleaseComObject(body);
                }

                // The zoom runs once, after every brep has been handled.
                if (centerAfterLoad)
                    activeDoc.ViewZoomtofit2();
            }

            // Final cleanup
            Cleanup(progressDisplay);

            if (m_convertedBreps != null)
                m_convertedBreps.ReSet();

            // Remove the Vertex Tag mapping data before proceeding to prevent a crash in OnTransformEditEnd
            if ((subD != null) && (subD.NewShellTagMaps != null) && (subD.NewShellTagMaps.GetSize() > 0))
                subD.NewShellTagMaps.ReSet();

            return true;
        }

        /// <summary>
        /// Converts a given Iw bspline surface to an SW surface
        /// </summary>
        private Surface ConvertIwSurfaceToSwSurface(IwBSplineSurface surface, Body2 body = null)
        {
            // Builds the flat arrays that CreateBsplineSurface takes: one knot vector for U and
            // one for V, a point array with three values per control point (four when rational),
            // and four doubles that each pack two of the eight header integers. When a body is
            // given, the surface is created on that body. Otherwise the SolidWorks modeler creates
            // a standalone surface, and null is returned when no modeler is available.
            int tPeriodicU = (surface.IsPeriodic(surface.GetNaturalUVDomain(), IwSrfParamType.iwSrfParamTypeU)) ? 1 : 0;        
            int tPeriodicV = (surface.IsPeriodic(surface.GetNaturalUVDomain(), IwSrfParamType.iwSrfParamTypeV)) ? 1 : 0;
            
            tPeriodicU = 0;
            tPeriodicV = 0;
            
            int tNumKnotsU = surface.GetNumberNaturalKnots(IwSrfParamType.iwSrfParamTypeU);
            double[] knotsU = new double[tNumKnotsU];
            // Reads the knots from index 0 through tNumKnotsU - 1, which is the whole natural knot
            // vector in U.
            surface.GetKnotsExpert(IwSrfParamType.iwSrfParamTypeU, 0, tNumKnotsU - 1, knotsU);

            int tNumKnotsV = surface.GetNumberNaturalKnots(IwSrfParamType.iwSrfParamTypeV);
            double[] knotsV = new double[tNumKnotsV];
            surface.GetKnotsExpert(IwSrfParamType.iwSrfParamTypeV, 0, tNumKnotsV - 1, knotsV);

            int tNumPtsU = surface.GetNumberControlPoints(IwSrfParamType.iwSrfParamTypeU);
            int tNumPtsV = surface.GetNumberControlPoints(IwSrfParamType.iwSrfParamTypeV);
            
            if (tPeriodicU == 1)
            {
                double knotValue            = knotsU[0];
                IwTArray<double> newKnotsU  = new IwTArray<double>();
                newKnotsU.Add(knotValue);
                for (int idx = 0; idx < knotsU.Length; ++idx)
                {
                    if (knotsU[idx] != knotValue)
                        newKnotsU.Add(knotsU[idx]);
                }
                newKnotsU.RemoveLast();
                newKnotsU.SetSizeExact(newKnotsU.Size);
                knotsU      = newKnotsU.GetDataArray();
                tNumPtsU    = tNumPtsU - 1;
            }

            if (tPeriodicV == 1)
            {
                double knotValue            = knotsV[0];
                IwTArray<double> newKnotsV  = new IwTArray<double>();
                newKnotsV.Add(knotValue);
                for (int idx = 0; idx < knotsV.Length; ++idx)
                {
                    if (knotsV[idx] != knotValue)
                        newKnotsV.Add(knotsV[idx]);
                }
                newKnotsV.RemoveLast();
                newKnotsV.SetSizeExact(newKnotsV.Size);
                knotsV      = newKnotsV.GetDataArray();
                tNumPtsV    = tNumPtsV - 1;
            }

            // Control points are indexed [u, v]. For a rational surface, the weights use the same
            // indexing.
            IwVector3d [,] ctrlPts = surface.GetNurbPointer().ControlPoints;
            double [,] weightPts  = null;
            int arrayLength = 3;
            if (surface.IsRational())
            {
                weightPts       = surface.GetNurbPointer().Weights;
                arrayLength     = 4;
            }

            // Size of the point array. Example: a rational surface with 4 by 5 control points
            // needs 4 * 5 * 4 = 80 doubles.
            int newLength = tNumPtsV * tNumPtsU * arrayLength;

            double[] tPoints    = new double[newLength];
            int count           = 0;
            int i, j;
            // V is the outer loop and U the inner loop, so U varies fastest in tPoints.
            for (i = 0; i < tNumPtsV; ++i)
            {
                for (j = 0; j < tNumPtsU; ++j)
                {
                    if (weightPts != null)
                    {
                        // Each stored point is divided by its weight, and the weight follows.
                        // Example: a stored (2, 4, 6) with weight 2 is written as 1, 2, 3, 2.
                        tPoints[count++] = ctrlPts[j, i].x / weightPts[j, i];
                        tPoints[count++] = ctrlPts[j, i].y / weightPts[j, i];
                        tPoints[count++] = ctrlPts[j, i].z / weightPts[j, i];
                        tPoints[count++] = weightPts[j, i];
                    }
                    else
                    {
                        tPoints[count++] = ctrlPts[j, i].x;
                        tPoints[count++] = ctrlPts[j, i].y;
                        tPoints[count++] = ctrlPts[j, i].z;
                    }
                }
            }
            // Knot count minus control-point count is the B-spline order, degree + 1. Example: a
            // cubic with 4 control points has 8 knots, which gives 4. This value is what goes into
            // the degree slots of the header.
            int newKnotsULength = (tNumKnotsU - tNumPtsU) + tPeriodicU;         
            int newKnotsVLength = (tNumKnotsV - tNumPtsV) + tPeriodicV;

            // Eight header integers indexed by SwSrfDataPt. Any slot not assigned below keeps the
            // value 0.
            int[] srfDataType = new int[8];
            srfDataType[(int)SwSrfDataPt.swSrfDataPtP_Degree]            = newKnotsULength;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtQ_Degree]            = newKnotsVLength;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtSizeDirectionU]      = tNumPtsV;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtSizeDirectionV]      = tNumPtsU;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtPeriodicityU]        = tPeriodicU;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtPeriodicityV]        = tPeriodicV;
            srfDataType[(int)SwSrfDataPt.swSrfDataPtDimensionOfPointArr] = arrayLength;

            double[] srfDataInfo = new double[4];
            // Header integers are packed two per double, in slot order, which gives the
            // four-element info array that both creators receive.
            DoubleIntConv.Pack(srfDataType[0], srfDataType[1], out srfDataInfo[0]);
            DoubleIntConv.Pack(srfDataType[2], srfDataType[3], out srfDataInfo[1]);
            DoubleIntConv.Pack(srfDataType[4], srfDataType[5], out srfDataInfo[2]);
            DoubleIntConv.Pack(srfDataType[6], srfDataType[7], out srfDataInfo[3]);

            if (body != null)
                return body.CreateBsplineSurface(srfDataInfo, knotsU, knotsV, tPoints) as Surface;
            else
            {
                // create a body
                Modeler swModeler = SubdivisionEditor.Addin.SwApp.GetModeler(); 
                if (swModeler != null)
                    return swModeler.CreateBsplineSurface(srfDataInfo, knotsU, knotsV, tPoints) as Surface;
            }

            return null;
        }

        /// <summary>
        /// Converts a given Iw curve into an SW curve
        /// </summary>
        private Curve ConvertIwCurveToSwCurve(IwCurve curve, Body2 body = null)
        {
            // Converts a B-spline or a line into the arrays for a SolidWorks B-spline curve, with
            // two coordinates per control point. A line is first rebuilt as a B-spline segment
            // between its two ends, and any other curve type leaves empty arrays. With a body the
            // curve is added through AddProfileBspline; without one, the modeler creates it.
            Curve arc               = null;
            Modeler swModeler       = SubdivisionEditor.Addin.SwApp.GetModeler(); 
            
            // Null is returned before any work only when there is neither a modeler nor a body.
            if (swModeler == null && body == null)
                return arc;

            IwLine curLine = null;
            
            int numKnots = 0;
            int numPts   = 0;
            
            int tPeriodic = 0;
            
            IwBSplineCurve bSplineCurve = curve as IwBSplineCurve;
            if (bSplineCurve != null)
            {
                // The buffer sizes come from the original curve. A line counts as two control
                // points plus its own natural knots.
                numKnots    += bSplineCurve.GetNumberNaturalKnots();
                numPts      += bSplineCurve.GetNumberControlPoints();
            }
            else
            {
                curLine = curve as IwLine;
                if (curLine != null)
                {
                    numKnots    += curLine.GetNumberNaturalKnots();
                    numPts      += 2;
                }
            }

            double[] knots      = new double[numKnots];
            double[] cntrlPts   = new double[numPts * 2];
            int tNumKnots       = 0;
            tPeriodic           = 0;
            int tNumCtrlPts     = 0;
            int count           = 0;

            if (curLine != null)
            {
                IwVector3d start, end;
                curLine.GetEnds(out start, out end);
                // From here on a line is handled exactly like a B-spline curve.
                IwBSplineCurve.CreateLineSegment(3, start, end, out bSplineCurve);
            }

            if (bSplineCurve != null)
            {                
                 //get curve information
                int numKnots1   = bSplineCurve.GetNumberNaturalKnots();
                double[] knots1 = new double[numKnots1];
                bSplineCurve.GetKnotsExpert(0, numKnots1 - 1, knots1);
                int numPts1     = bSplineCurve.GetNumberControlPoints();
            
                tPeriodic       = (bSplineCurve.IsPeriodic()) ? 1 : 0;

                //Retrieve Info
                tNumKnots       = numKnots1 - numPts1 + tPeriodic;
                // Periodic case: the first knot value is kept once, every other knot equal to it
                // is dropped, the last remaining knot is removed, and one control point fewer is
                // used. Example: knots 0,0,1,2,3,3 become 0,1,2,3,3 and then 0,1,2,3.
                if (tPeriodic == 1)
                {
                    double knotValue = knots1[0];
                    IwTArray<double> newKnots = new IwTArray<double>();
                    newKnots.Add(knotValue);
                    for (int idx = 0; idx < knots1.Length; ++idx)
                    {
                        if (knots1[idx] != knotValue)
                            newKnots.Add(knots1[idx]);
                    }
                    newKnots.RemoveLast();
                    newKnots.SetSizeExact(newKnots.Size);
                    knots1      = newKnots.GetDataArray();
                    numPts1     = numPts1 - 1;
                }

                tNumCtrlPts     = numPts1;
                // The knots are copied into the buffer sized from the original curve. When
                // periodic trimming made the list shorter, the trailing entries stay 0.
                knots1.CopyTo(knots, 0);

                //get the control points
                IwVector3d [] vectors    =  bSplineCurve.NurbsCurve.ControlPoints;
                // Only x and y are written for each control point, matching the two values per
                // point the buffer was sized for.
                for (int i = 0; i < numPts1; ++i)
                {
                    cntrlPts[count++] = vectors[i].x;
                    cntrlPts[count++] = vectors[i].y;
                }
            }

            // Line 3, number of knots - control pts, number of control pts, Periodicity, Rationality
            int[] arcDataType = new int[] { 3, tNumKnots, tNumCtrlPts, tPeriodic};
            double[] arcInfo = new double[2];
            DoubleIntConv.Pack(arcDataType[0], arcDataType[1], out arcInfo[0]);
            DoubleIntConv.Pack(arcDataType[2], arcDataType[3], out arcInfo[1]);

            // The integer header arcDataType, not the packed doubles, is what either creator
            // receives.
            if (body == null)
                arc = swModeler.CreateBsplineCurve(arcDataType, knots, cntrlPts) as Curve;
            else
                arc = body.AddProfileBspline(arcDataType, knots, cntrlPts) as Curve;

            return arc;
        }

        /// <summary>
        /// Adds the 2d trim curves in the u-v space to the current SW surface
        /// </summary>
        private void AddUVTrimCurves(IwFace face, Surface surf)
        {
            // Adds each trim loop of the face to surf as 2D curves in the surface's parameter
            // space. CreateOrientedTrimBoundary fills loopVertices with the number of curves in
            // each loop and imageCurves with the curves of all loops in order. Each loop is then
            // sent in its own AddTrimmingLoop2 call, together with the surface's UV domain as the
            // bounding box.
            IwBSplineSurface bSplineSurf   = face.GetSurface() as IwBSplineSurface;
            IwUVDomain uDomain             = bSplineSurf.GetUVDomain();

            // The order is u min, u max, v min, v max.
            double[] boundaryBox    = new double[] { uDomain.Min.x, uDomain.Max.x, uDomain.Min.y, uDomain.Max.y};

            IwTArray<int> loopVertices      = new IwTArray<int>();
            IwTArray<IwCurve> imageCurves   = new IwTArray<IwCurve>();

            face.CreateOrientedTrimBoundary(true, true, loopVertices, imageCurves);

            // This first pass only sizes the shared knot and point buffers over all curves of the
            // face, so any single loop fits in them.
            int size            = imageCurves.Size;
            int knotSize        = 0, 
                ctrlPtSize      = 0;

            for (int i = 0; i < size; ++i)
            {
                IwBSplineCurve bSplineCurve = imageCurves[i] as IwBSplineCurve;
                if (bSplineCurve != null)
                {
                    knotSize    += bSplineCurve.GetNumberNaturalKnots();
                    ctrlPtSize  += bSplineCurve.GetNumberControlPoints();
                }
                else
                {
                    IwLine curLine = imageCurves[i] as IwLine;
                    if (curLine != null)
                    {
                        knotSize    += curLine.GetNumberNaturalKnots();
                        ctrlPtSize  += 2;
                    }
                }
            }

            double[] knots      = new double[knotSize];
            double[] cntrlPts   = new double[ctrlPtSize * 2];
            int count = 0;

            int countOfLoops = loopVertices.Size;

            // vIdx is the offset of the current loop in imageCurves. Example: loopVertices {4, 3}
            // means loop 0 uses curves 0 to 3 and loop 1 uses curves 4 to 6.
            int vIdx = 0;
            for (int i = 0; i < countOfLoops; ++i)
            {
                size                = loopVertices[i];
                int[] curveData     = new int[size];
                int[] curveType     = new int[size];
                int[] periodic      = new int[size];
                int[] knotsLength   = new int[size];
                int[] cntrlPtLength = new int[size];
                // The indices restart at 0 for each loop, so every loop writes over the buffers
                // from the start. Entries past a loop's own data keep values from earlier loops,
                // or zero.
                int knotIdx         = 0, cntrlPtIdx = 0;

                for (int j = 0; j < size; ++j)
                {
                    IwBSplineCurve bSplineCurve = null;
                    IwLine curLine              = imageCurves[j + vIdx] as IwLine;
                    
                    if (curLine != null)
                    {
                        IwVector3d start, end;
                        curLine.GetEnds(out start, out end);
                        IwBSplineCurve.CreateLineSegment(3, start, end, out bSplineCurve);
                    }
                    else
                        bSplineCurve = imageCurves[j + vIdx] as IwBSplineCurve;
                    
                    if (bSplineCurve != null)
                    {
                        int numKnots1       = bSplineCurve.GetNumberNaturalKnots();
                        double[] knots1     = new double[numKnots1];
                        bSplineCurve.GetKnotsExpert(0, numKnots1 - 1, knots1);
                        int numCtrlPts1     = bSplineCurve.GetNumberControlPoints();
                        // Knot count minus control-point count, which is the curve's order (degree
                        // + 1).
                        curveData[j]        = numKnots1 - numCtrlPts1;
                        // The type code is 3 for a rational curve and 2 for any other.
                        curveType[j]        = (bSplineCurve.IsRational()) ? 3 : 2;
                        periodic[j]         = (bSplineCurve.IsPeriodic()) ? 1 : 0;

                        // The same periodic knot reduction as in ConvertIwCurveToSwCurve,
                        // including one control point fewer.
                        if (periodic[j] == 1)
                        {
                            double knotValue = knots1[0];
                            IwTArray<double> newKnots = new IwTArray<double>();
                            newKnots.Add(knotValue);
                            for (int idx = 0; idx < knots1.Length; ++idx)
                            {
                                if (knots1[idx] != knotValue)
                                    newKnots.Add(knots1[idx]);
                            }
                            newKnots.RemoveLast();
                            newKnots.SetSizeExact(newKnots.Size);
                            knots1      = newKnots.GetDataArray();
                            numCtrlPts1 = numCtrlPts1 - 1;
                        }

                        // The lengths are recorded after any reduction, so the packed buffers can
                        // be split back into single curves.
                        knotsLength[j]      = knots1.Length;
                        cntrlPtLength[j]    = numCtrlPts1;
                        knots1.CopyTo(knots, knotIdx);
                        knotIdx += knots1.Length;

                        //get the control points
                        IwVector3d [] vectors = bSplineCurve.NurbsCurve.ControlPoints;
                        for (int k = 0; k < numCtrlPts1; ++k)
                        {
                            cntrlPts[cntrlPtIdx++] = vectors[k].x;
                            cntrlPts[cntrlPtIdx++] = vectors[k].y;
                        }
                    }
                }
                // Here size is this loop's curve count. A failed loop raises an assertion, and the
                // next loop is still added.
                if (!surf.AddTrimmingLoop2(size, curveData, curveType, periodic, knotsLength, cntrlPtLength, knots, cntrlPts, boundaryBox))
                    IwAssert.Fails();

                vIdx += loopVertices[i];
            }
        }

        /// <summary>
        /// Adds the 3d trim curves to the current SW surface
        /// </summary>
        private void Add3DTrimCurves(IwFace face, Surface surf)
        {
            // Trims surf with a single loop built from the surface's natural boundary curves in
            // 3D, instead of the face's own trim loops. The packing is the same as in
            // AddUVTrimCurves, but with x, y and z for each control point, and the first curve of
            // the loop gets a negated type code.
            IwBSplineSurface bSplineSurf    = face.GetSurface() as IwBSplineSurface;
            IwUVDomain uDomain              = bSplineSurf.GetUVDomain();

            double[] boundaryBox            = new double[] { uDomain.Min.x, uDomain.Max.x, uDomain.Min.y, uDomain.Max.y};

            IwTArray<IwCurve> curves        = new IwTArray<IwCurve>();
            IwTArray<IwCurve> uvCurves      = new IwTArray<IwCurve>();
            IwTArray<IwOrientationType> ori = new IwTArray<IwOrientationType>();
            
            IwUVDomain dom                  = bSplineSurf.GetNaturalUVDomain();
            // CreateNaturalTrimCurves fills the 3D curves, their UV images and their orientations.
            // Only the 3D curves are used below.
            bSplineSurf.CreateNaturalTrimCurves(dom, IwSrfParamType.iwSrfParamTypeU, true, curves, uvCurves, ori);

            int size        = curves.Size;
            int knotSize    = 0, ctrlPtSize = 0;
            
            for (int i = 0; i < size; ++i)
            {
                IwBSplineCurve bSplineCurve = curves[i] as IwBSplineCurve;
                if (bSplineCurve != null)
                {
                    knotSize    += bSplineCurve.GetNumberNaturalKnots();
                    ctrlPtSize  += bSplineCurve.GetNumberControlPoints();
                }
                else
                {
                    IwLine curLine = curves[i] as IwLine;
                    if (curLine != null)
                    {
                        knotSize    += curLine.GetNumberNaturalKnots();
                        ctrlPtSize  += 2;
                    }
                }
            }

            double[] knots      = new double[knotSize];
            double[] cntrlPts   = new double[ctrlPtSize * 3];
            int[] curveData     = new int[size];
            int[] curveType     = new int[size];
            int[] periodic      = new int[size];
            int[] knotsLength   = new int[size];
            int[] cntrlPtLength = new int[size];
            int knotIdx = 0, cntrlPtIdx = 0;

            for (int j = 0; j < size; ++j)
            {
                IwBSplineCurve bSplineCurve = null;
                IwLine curLine              = curves[j] as IwLine;

                if (curLine != null)
                {
                    IwVector3d start, end;
                    curLine.GetEnds(out start, out end);
                    IwBSplineCurve.CreateLineSegment(3, start, end, out bSplineCurve);
                }
                else
                    bSplineCurve = curves[j] as IwBSplineCurve;

                if (bSplineCurve != null)
                {
                    int numKnots1       = bSplineCurve.GetNumberNaturalKnots();
                    double[] knots1     = new double[numKnots1];
                    bSplineCurve.GetKnotsExpert(0, numKnots1 - 1, knots1);
                    int numCtrlPts1     = bSplineCurve.GetNumberControlPoints();
                    curveData[j]        = numKnots1 - numCtrlPts1;

                    // Negating the first curve's code is the only difference between the type
                    // codes of the loop's curves.
                    if (j == 0)
                        curveType[j] = (bSplineCurve.IsRational()) ? -3 : -2;
                    else
                        curveType[j] = (bSplineCurve.IsRational()) ? 3 : 2;

                    periodic[j]         = (bSplineCurve.IsPeriodic()) ? 1 : 0;

                    if (periodic[j] == 1)
                    {
                        double knotValue            = knots1[0];
                        IwTArray<double> newKnots   = new IwTArray<double>();
                        newKnots.Add(knotValue);
                        for (int idx = 0; idx < knots1.Length; ++idx)
                        {
                            if (knots1[idx] != knotValue)
                                newKnots.Add(knots1[idx]);
                        }
                        newKnots.RemoveLast();
                        newKnots.SetSizeExact(newKnots.Size);
                        knots1      = newKnots.GetDataArray();
                        numCtrlPts1 = numCtrlPts1 - 1;
                    }

                    knotsLength[j]      = knots1.Length;
                    cntrlPtLength[j]    = numCtrlPts1;
                    knots1.CopyTo(knots, knotIdx);
                    knotIdx += knots1.Length;

                    //get the control points
                    IwVector3d [] vectors    =  bSplineCurve.NurbsCurve.ControlPoints;
                    for (int i = 0; i < numCtrlPts1; ++i)
                    {
                        cntrlPts[cntrlPtIdx++] = vectors[i].x;
                        cntrlPts[cntrlPtIdx++] = vectors[i].y;
                        cntrlPts[cntrlPtIdx++] = vectors[i].z;
                    }
                }
            }
            if (!surf.AddTrimmingLoop2(size, curveData, curveType, periodic, knotsLength, cntrlPtLength, knots, cntrlPts, boundaryBox))
                IwAssert.Fails("Failed to add trimming loop");
        }

        /// <summary>
        /// Converts an Iw Brep into an SW Body
        /// </summary>
        private Body2 CreateBodyFromIwBrep(IwBrep brep)
        {
            // Builds a SolidWorks body in one CreateBrepBody call from tables that describe the
            // brep's topology. tyInfo holds one type entry per item (shell, face, loop, edge,
            // vertex), so an item's id is its index in tyInfo. tiInfo, optInfo and BdataPtr are
            // parallel relation lists holding the parent item, the child item and a sense value.
            // Returns null for a null brep or when the active document is not a part.
            if (brep == null)
                return null;

            Body2 body              = null;
            PartDoc doc             = SubdivisionEditor.Addin.ActiveModDoc as PartDoc;
            if (doc == null)
                return body;

            // newBody receives each edge curve through AddProfileBspline in
            // ConvertIwCurveToSwCurve. The body that is returned comes from the modeler.
            Body2 newBody           = doc.CreateNewBody() as Body2; 
            Modeler geomModeler     = SubdivisionEditor.Addin.SwApp.GetModeler(); 

            IwTArray<IwShell> shells            = new IwTArray<IwShell>();
            IwTArray<IwFace> faces              = new IwTArray<IwFace>();
            IwTArray<IwVertex> vertices         = new IwTArray<IwVertex>();
            IwTArray<IwEdge> edges              = new IwTArray<IwEdge>();
            IwTArray<IwLoop> loops              = new IwTArray<IwLoop>();
            IwTArray<Curve> trimCurves          = new IwTArray<Curve>();
            IwTArray<Surface> trimSurfs         = new IwTArray<Surface>();
            IwTArray<double> surfPtsInfo        = new IwTArray<double>();
            IwTArray<double> surfPtsInfoPoints  = new IwTArray<double>();
            Dictionary<IwVertex, int> vertIndexDict = new Dictionary<IwVertex,int>();
            Dictionary<IwEdge, int> edgeIndexDict   = new Dictionary<IwEdge, int>();
            IwTArray<int> tyInfo                    = new IwTArray<int>();
            IwTArray<int> tiInfo                    = new IwTArray<int>(); 
            IwTArray<int> optInfo                   = new IwTArray<int>(); 
            IwTArray<int> BdataPtr                  = new IwTArray<int>();
            IwTArray<double> surfUVPoints           = new IwTArray<double>();

            brep.GetShells(shells);
            
            int shellsCount = shells.Size;

            // looping through the shells
            for (int i = 0; i < shellsCount; ++i)
            {
                // The shell's item id is the next tyInfo index, and the relations of its faces use
                // it as their parent.
                int shellItemIndex = tyInfo.Size;
                tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoShell);
                
                shells[i].GetFaces(faces);
                
                int facesCount = faces.Size;
                
                // looping through the faces
                for (int j = 0; j < facesCount; ++j)
                {
                    IwFace curFace = faces[j];
                    if (curFace != null)
                    {
                        // Shell-to-face relation with sense 0. The face's surface, already
                        // trimmed, goes into trimSurfs in face order.
                        int faceItemIndex = tyInfo.Size;
                        tiInfo.Add(shellItemIndex);
                        optInfo.Add(faceItemIndex);
                        BdataPtr.Add(0);

                        tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoFace);
                        Surface trimmedSrf  = ConvertIwSurfaceToSwSurface(curFace.GetSurface() as IwBSplineSurface);
                        AddUVTrimCurves(curFace, trimmedSrf);
                        if (trimmedSrf != null)
                            trimSurfs.Add(trimmedSrf);

                        // looping through the face loops
                        curFace.GetLoops(loops);
                        for (int k = 0; k < loops.Size; ++k)
                        {
                            // Face-to-loop relation with sense 0.
                            int Lindex = tyInfo.Size;
                            tiInfo.Add(faceItemIndex);
                            optInfo.Add(Lindex);
                            BdataPtr.Add(0);

                            tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoLoop);

                            // looping through the loops
                            IwLoopuse loopUse1;
                            IwLoopuse loopUse2;

                            loops[k].GetEdges(edges);
                            loops[k].GetLoopuses(out loopUse1, out loopUse2);

                            // The sense comes from the first loopuse's orientation and is applied
                            // to every edge of the loop.
                            int edgeDir = 1;
                            if (loopUse1.GetOrientation() == IwOrientationType.iwOrientationTypeNegative)
                                edgeDir = -1;                            

                            for (int l = 0; l < edges.Size; ++l)
                            {
                                IwEdge curEdge = edges[l];
                                if (curEdge != null)
                                {
                                    BdataPtr.Add(edgeDir);
                                    tiInfo.Add(Lindex);

                                    // An edge shared by two loops gets one item and one curve.
                                    // Every use of it still adds its own loop-to-edge relation.
                                    if (!edgeIndexDict.ContainsKey(edges[l]))
                                    {
                                        edgeIndexDict.Add(curEdge, tyInfo.Size);
                                        tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoEdge);
                                        // One tolerance per distinct edge goes into surfUVPoints,
                                        // and one curve into trimCurves when the conversion
                                        // returns one.
                                        surfUVPoints.Add(curEdge.GetTolerance());

                                        Curve trimCurve = ConvertIwCurveToSwCurve(curEdge.GetCurve(), newBody);
                                        if (trimCurve != null)
                                            trimCurves.Add(trimCurve);
                                    }
                                    int edgeIndex = edgeIndexDict[curEdge];

                                    optInfo.Add(edgeIndex);

                                    // vertices at start and end
                                    IwVertex curVert = curEdge.StartVertex;
                                    // Each edge use adds edge-to-vertex relations for both of its
                                    // ends, even when the vertex is already listed.
                                    if (curVert != null)
                                    {
                                        tiInfo.Add(edgeIndex);
                                        if (!vertIndexDict.ContainsKey(curVert))
                                        {
                                            // A new vertex adds its tolerance three times to
                                            // surfPtsInfo and its x, y, z point to
                                            // surfPtsInfoPoints.
                                            vertIndexDict.Add(curVert, tyInfo.Size);
                                            tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoVertex);
                                            surfPtsInfo.Add(curVert.GetTolerance());
                                            surfPtsInfo.Add(curVert.GetTolerance());
                                            surfPtsInfo.Add(curVert.GetTolerance());

                                            surfPtsInfoPoints.Add(curVert.Point.x);
                                            surfPtsInfoPoints.Add(curVert.Point.y);
                                            surfPtsInfoPoints.Add(curVert.Point.z);
                                        }

                                        optInfo.Add(vertIndexDict[curVert]);
                                        BdataPtr.Add(0);
                                    }

                                    curVert = curEdge.EndVertex;
                                    if (curVert != null)
                                    {
                                        tiInfo.Add(edgeIndex);
                                        if (!vertIndexDict.ContainsKey(curVert))
                                        {
                                            vertIndexDict.Add(curVert, tyInfo.Size);
                                            tyInfo.Add((int)SwEBodyTyInfo.swEBodyTyInfoVertex);
                                            surfPtsInfo.Add(curVert.GetTolerance());
                                            surfPtsInfo.Add(curVert.GetTolerance());
                                            surfPtsInfo.Add(curVert.GetTolerance());

                                            surfPtsInfoPoints.Add(curVert.Point.x);
                                            surfPtsInfoPoints.Add(curVert.Point.y);
                                            surfPtsInfoPoints.Add(curVert.Point.z);
                                        }

                                        optInfo.Add(vertIndexDict[curVert]);
                                        BdataPtr.Add(0);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Example: one shell with 6 faces of one loop each, 12 edges and 8 vertices gives 1 +
            // 6 + 6 + 12 + 8 = 33 items. It gives 6 + 6 + 24 edge uses + 48 vertex links = 84
            // relations.
            int tyInfoSize  = tyInfo.Size;

            tyInfo.SetSizeExact(tyInfoSize);
            surfPtsInfo.SetSizeExact(surfPtsInfo.Size);
            trimCurves.SetSizeExact(trimCurves.Size);
            trimSurfs.SetSizeExact(trimSurfs.Size);
            surfPtsInfoPoints.SetSizeExact(surfPtsInfoPoints.Size);
            surfUVPoints.SetSizeExact(surfUVPoints.Size);
            tiInfo.SetSizeExact(tiInfo.Size);
            optInfo.SetSizeExact(optInfo.Size);
            BdataPtr.SetSizeExact(BdataPtr.Size);

            // The relation count is taken from tiInfo. optInfo and BdataPtr have the same length,
            // because every relation appends to all three lists.
            int optInfoSize = tiInfo.Size;

            // Curves and surfaces are wrapped in DispatchWrapper so COM interop passes them as
            // IDispatch.
            DispatchWrapper[] edges_ = ObjectArrayToDispatchWrapperArray(trimCurves.GetDataArray());
            DispatchWrapper[] faces2_ = ObjectArrayToDispatchWrapperArray(trimSurfs.GetDataArray());

            body = geomModeler.CreateBrepBody((int)SwBrepCreationOption.swBrepCreationOption1, tyInfoSize, tyInfo.GetDataArray(),
                surfPtsInfo.GetDataArray(), surfUVPoints.GetDataArray(), surfPtsInfoPoints.GetDataArray(), edges_, faces2_, optInfoSize,
                tiInfo.GetDataArray(), optInfo.GetDataArray(), BdataPtr.GetDataArray()) as Body2;

            return body;
        }

        /// <summary>
        /// Wraps each element in a DispatchWrapper. GetUpperBound(0) is the last index, so the
        /// length is that value plus one. An empty input gives -1 and an empty result.
        /// </summary>
        private DispatchWrapper[] ObjectArrayToDispatchWrapperArray(object[] Objects)
        {
            int ArrayLen = 0;
            ArrayLen = Objects.GetUpperBound(0);
            DispatchWrapper[] ArrayOut = new DispatchWrapper[ArrayLen + 1];
            int I = 0;
            for (I = 0; I <= ArrayLen; I++)
                ArrayOut[I] = new DispatchWrapper(Objects[I]);

            return ArrayOut;
        }
        #endregion

        #region Private Member Variables

        /// <summary>
        /// The breps to convert. The last entry is handled as the master body and earlier entries
        /// as child shells. Cleanup disposes and clears them.
        /// </summary>
        private IwTArray<IwBrep> m_convertedBreps;
        /// <summary>
        /// Per-brep ID passed to InitialConversion, indexed like m_convertedBreps. Cleanup clears
        /// it.
        /// </summary>
        private IwTArray<int> m_brepIDMap;
        /// <summary>
        /// When true, LoadBreps builds each body through CreateBodyFromIwBrep instead of assembling
        /// it face by face.
        /// </summary>
        private bool m_createBrepDirectly;

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the total number of faces in the breps
        /// </summary>
        int GetTotalFaceCount(IwTArray<IwBrep> breps)
        {
            // Null entries count as zero faces. A new array for each brep keeps each brep's faces
            // counted on their own.
            int faceCount = 0;
            for (int i = 0; i < breps.Size; ++i)
            {
                IwTArray<IwFace> faces = new IwTArray<IwFace>();
                if (breps[i] != null)
                    breps[i].GetFaces(faces);
                faceCount += faces.Size;
            }

            return faceCount;
        }

        /// <summary>
        /// Checks whether one of the existing pids belongs to the given subd
        /// </summary>
        /// <param name="subD">the subd to test against</param>
        /// <param name="bodyPID">the matching pid, or null</param>
        private bool BodyAlreadyExistsInContext(VPGASubDObject subD, out byte[] bodyPID)
        {
            // Returns at the first match, in ExistingPIDs order. bodyPID stays null when nothing
            // matches.
            bodyPID = null;
            foreach (byte[] pid in OpenContext.ExistingPIDs)
            {
                if (SwUtilities.HasPID(pid, subD))
                {
                    bodyPID = pid;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks that all child shell bodies of the master subd still exist in the active document
        /// </summary>
        /// <param name="master">the master subd</param>
        private bool DoChildrenShellsExist(VPGASubDObject master)
        {
            // Returns false when there is no active document or master is null. A master with no
            // child PIDs returns true. At the first child PID that no longer resolves to a body,
            // every child PID is cleared and false is returned, which makes LoadBreps rebuild the
            // bodies.
            ModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null || master == null)
                return false;

            for (int i = 0; i < master.ChildPIDs.GetSize(); ++i)
            {
                int cpErrors = 0;
                Body2 childBody = activeDoc.Extension.GetObjectByPersistReference3(master.ChildPIDs[i], out cpErrors) as Body2;
                if (childBody == null)
                {
                    master.ChildPIDs.Clear();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the given pid from the hidden bodies and from the pids of the subd
        /// </summary>
        private void RemoveFromHiddenBodies(VPGASubDObject subD, byte[] bodyPID)
        {
            // Each hidden-body entry that IsSamePersistentID reports as the same as bodyPID is
            // removed. For each such match, the equal entries in subD.PIDs are removed as well.
            // Without an active document nothing changes.
            ModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return;

            for (int i = 0; i < OpenContext.HiddenBodies.Size; ++i)
            {
                byte[] hiddenPID = OpenContext.HiddenBodies[i];
                if (activeDoc.Extension.IsSamePersistentID(hiddenPID, bodyPID) == (int)swObjectEquality_e.swObjectSame)
                {
                    OpenContext.HiddenBodies.RemoveAt(i);
                    for (int j = 1; j < subD.PIDs.Size; ++j)
                    {
                        if (activeDoc.Extension.IsSamePersistentID(subD.PIDs[j], bodyPID) == (int)swObjectEquality_e.swObjectSame)
                            subD.PIDs.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the given pid from any other subd that already holds it
        /// </summary>
        private void CleanOldSubDsWithDuplicatePIDs(VPGASubDObject newSubd, byte[] pid)
        {
            // Every other VPGASubDObject in the container that holds pid shows an error message
            // and loses that PID, so one body's PID stays with a single subD.
            for (int i = 0; i < OpenContext.GraphicObjContainer.Children.Count; ++i)
            {
                VPGASubDObject oldSubd = OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                if (oldSubd != null && oldSubd != newSubd && SwUtilities.HasPID(pid, oldSubd))
                {
                    SwUtilities.ShowErrorMessage("Error: PID for new body already exists.  Clearing PID off of the old Subd.", false);
                    oldSubd.PIDs.RemoveElement(pid);
                }
            }
        }

        /// <summary>
        /// Goes through the active window and checks for and adds new pids to existing pids list
        /// </summary>
        /// <param name="subD">optional param which supplies a VPGASubD to test against</param>
        private void UpdateExistingPIDs(VPGASubDObject subD = null)
        {
            // Without subD, ExistingPIDs is rebuilt from scratch from every body of the part or
            // assembly. With subD, the list is kept and only unlisted PIDs are added. Each such
            // new PID is first taken from any other subD and then replaces subD.PIDs, so the subD
            // ends up holding the last new PID found. Without an active document nothing changes.
            IModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return;

            if (subD == null)
                OpenContext.ExistingPIDs.Clear();

            object[] bodies = GetBodies();
            if (bodies != null)
            {
                for (int i = 0; i < bodies.Length; ++i)
                {
                    Body2 body      = (Body2)bodies[i];
                    byte[] curPID   = activeDoc.Extension.GetPersistReference3(body);
                    if (IsNewPID(curPID))
                    {
                        OpenContext.ExistingPIDs.Add(curPID);
                        // Assert that the curPID is not already mapped by another VLOD
                        if (subD != null)
                        {
                            CleanOldSubDsWithDuplicatePIDs(subD, curPID);
                            subD.PIDs.Clear();
                            subD.PIDs.Add(curPID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tail persistent id of the current active window
        /// </summary>
        /// <param name="newPid"></param>
        private bool GetNewPIDs(out byte[] newPid)
        {
            // Returns the first body PID not yet in ExistingPIDs and adds it to that list, so a
            // repeated call finds the next new body. With no document, or no new body, it returns
            // false and an empty array. InitialConversion uses it to find the child body it has
            // just created.
            IModelDoc2 activeDoc    = SubdivisionEditor.Addin.ActiveModDoc;
            newPid                  = new byte[0];
            if (activeDoc == null)
                return false;

            object[] bodies = GetBodies();
            if (bodies != null)
            {
                for (int i = 0; i < bodies.Length; ++i)
                {
                    Body2 body      = (Body2)bodies[i];
                    byte[] curPID   = activeDoc.Extension.GetPersistReference3(body);
                    if (IsNewPID(curPID))
                    {
                        OpenContext.ExistingPIDs.Add(curPID);
                        newPid = curPID;
                        return true;                       
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Is passed in the tail persistent reference id of the passed in body
        /// </summary>
        /// <param name="pid"></param>
        bool IsNewPID(byte[] pid)
        {
            // Compares pid byte by byte with every stored PID. Returns false on a match in both
            // length and bytes, and true otherwise, including when there is no active document.
            IModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return true;

            for (int j = 0; j < OpenContext.ExistingPIDs.Count; ++j)
            {
                byte[] storedPid    = OpenContext.ExistingPIDs[j];
                // fail stays true only when the lengths match and no byte differs, which means the
                // PID is already stored.
                bool fail           = true;

                if (storedPid.Length == pid.Length)
                {
                    for (int k = 0; k < pid.Length; ++k)
                    {
                        if (pid[k] != storedPid[k])
                            fail = false;
                    }
                }
                else
                {
                    fail = false;
                }

                if (fail)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rolls back to the state just before a subosurf feature was created and restores all features after this to their previous state
        /// </summary>
        public static void ReapplyIDMappingToSWBodies()
        {
            // For every BaseBody or RefSurface feature that has a body, rolls the model back to
            // that feature and reapplies the original tag map of each subD holding the body's PID
            // with RemapToSameBody, then rolls forward again. Nothing happens without an active
            // document or without graphic objects in the container.
            IModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return;

            if (OpenContext.GraphicObjContainer.Children.Count > 0)
            {
                FeatureManager curFeatMgrPtr = activeDoc.FeatureManager;

                object[] curFeatures = curFeatMgrPtr.GetFeatures(true);

                foreach (var curFeature in curFeatures)
                {
                    Feature curFeat = curFeature as Feature;

                    if (curFeat != null)
                    {
                        string curFeatType = curFeat.GetTypeName2();

                        if (curFeatType == "BaseBody" || curFeatType == "RefSurface")
                        {
                            Body2 bodyPtr = curFeat.GetBody() as Body2;
                            if (bodyPtr != null)
                            {
                                // The remap runs while the model is rolled back to this feature.
                                // The roll forward follows for every such feature, whether or not
                                // a PID was found.
                                SwUtilities.RollBack(curFeat.Name);

                                byte[] pidPtr = activeDoc.Extension.GetPersistReference3(bodyPtr);
                                if (pidPtr != null)
                                {
                                    foreach (var child in OpenContext.GraphicObjContainer.Children)
                                    {
                                        VPGASubDObject subD = child as VPGASubDObject;

                                        if (subD != null)
                                        {
                                            for (int idx = 0; idx < subD.PIDs.Size; ++idx)
                                            {
                                                if (SwUtilities.HasPID(pidPtr, subD))
                                                {
                                                    TagMap.RemapToSameBody(bodyPtr, subD.OrigTagMap);
                                                }
                                            }
                                        }
                                    }
                                }

                                //redo all operations up to the original state
                                SwUtilities.RollForward();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts SW body to SW modeling body from bspline surfaces and also adds a name to the macro feature
        /// </summary>
        /// <param name="body">root body to be converted</param>
        /// <param name="brepID">ID to build lookup maps with (primitives or converted files)</param>
        private void InitialConversion( Body2              body,
                                        int                brepID,
                                        IwBrep             brep,
                                        string             displayName,
                                        MacroFeatureData   macroFeatData,
                                        bool               shouldRename     = true,
                                        bool               isLastBrep       = false,
                                        VPGASubDObject     masterSubd       = null,
                                        bool               hasShells        = false,
                                        string             potentialOldChildName   = null)
        {
            // Turns the surface body into a body, picks a unique name, records the PID and builds
            // the initial tag mapping. Example: displayName "Part", three breps, UniqueId 2. The
            // first child becomes "PartChild2", the second becomes "PartChild3" because
            // "PartChild2" is in use, and the master becomes "PartMaster2". Graphics updates are
            // switched off here and are switched back on only by Cleanup.
            SubdivisionEditor.Addin.SubDEditor.EnableGraphicsUpdate = false;
            body.CreateBodyFromSurfaces();
            // An empty display name falls back to "PowerBody".
            if (displayName == "")
                displayName = "PowerBody";

            // Shell support; master is already added to hierarchy so keeping the "displayName" as before
            if (hasShells && !isLastBrep)
                displayName += "Child";
            else if (hasShells)
            {
                if (isLastBrep)
                    displayName += "Master";
            }
            
            //Prevent the name from getting set twice if reprocessing a previously opened part
            if (masterSubd != null && masterSubd.Name != null)
            {
                // For the master, a name the subD already has replaces the built name as the base,
                // so a reprocessed part keeps the same name stem.
                if (isLastBrep)
                    displayName = masterSubd.Name;
            }

            // The counter starts at the master's UniqueId and is increased until the name is free,
            // unless it reaches potentialOldChildName.
            string nextName = GetNextAvailableDisplayName(swNameType_e.swBodyName, displayName, masterSubd, potentialOldChildName);
            string oldName  = body.Name;
            body.Name       = nextName;
            // The master's name is stored on the subD, so a later load reuses it as the base.
            if (isLastBrep && masterSubd != null)
                masterSubd.Name = nextName;

            // Getting the macro feature and renaming it to the same name as its body
            if (isLastBrep)
            {
                // The subD found by brepID must be the master that was passed in. A mismatch only
                // raises a message, and processing goes on with the subD that was found.
                VPGASubDObject subD             = OpenContext.GraphicObjContainer.GetChildById(brepID) as VPGASubDObject;
                if (subD != masterSubd)
                    IwAssert.Message("Big Problem with mismatched SubD");

                // Picks up the new body's PID and makes it the subD's only PID. The feature is
                // then found through PIDs[0] and renamed to match the body.
                UpdateExistingPIDs(subD);

                if (shouldRename)
                {
                    ModelDoc2 activeDoc             = SubdivisionEditor.Addin.ActiveModDoc;
                    if (activeDoc != null && subD.PIDs != null && subD.PIDs.Size > 0)
                    {
                        int cpErrors;
                        Body2 curBodyPtr = activeDoc.Extension.GetObjectByPersistReference3(subD.PIDs[0], out cpErrors) as Body2;
                        if (curBodyPtr != null)
                        {
                            object[] curFeatures = curBodyPtr.GetFeatures();
                            if (curFeatures != null && curFeatures.Length > 0)
                                (curFeatures[0] as Feature).Name = nextName;
                        }
                    }
                }

                // Remap pids
                TagMap.GenerateInitialMapping(subD.OrigTagMap, brep, body);
            }
            else    // a child body has been built
            {
                // Adding the feature to body for easy access later
                ModelDoc2 activeDoc             = SubdivisionEditor.Addin.ActiveModDoc;
                if (activeDoc != null)
                {
                    int cpErrors;

                    byte[] pidPtr;
                    bool foundPID;
                    // The first body in the document whose PID is not yet listed is taken as this
                    // child. Its first feature is renamed, and its PID is added to ChildPIDs only
                    // when the body has a feature.
                    foundPID = GetNewPIDs(out pidPtr);

                    if (foundPID)
                    {
                        Body2 curBodyPtr = activeDoc.Extension.GetObjectByPersistReference3(pidPtr, out cpErrors) as Body2;
                        if (curBodyPtr != null)
                        {
                            object[] curFeatures = curBodyPtr.GetFeatures();
                            if (curFeatures != null && curFeatures.Length > 0)
                            {
                                (curFeatures[0] as Feature).Name = nextName;
                                // ChildPIDs gains one entry per child, and LoadBreps compares that
                                // count against the brep count minus one.
                                if (masterSubd != null)
                                    masterSubd.ChildPIDs.Add(pidPtr);
                            }
                        }
                    }
                }

                // Remap pids
                TagMap.GenerateInitialMapping(masterSubd.OrigShellTagMaps[brepID], brep, body);
            }
        }

        /// <summary>
        /// Returns false only when there is no active document or either body is null, and then
        /// valid and shouldContinue are both false. Otherwise it returns true, with valid false
        /// when exactly one of the two bodies is solid. In that case the user gets a Yes/No prompt
        /// chosen by the direction of the change, and shouldContinue is true only for Yes. Matching
        /// types give valid true and shouldContinue false.
        /// </summary>
        private bool IsValidBodyTypeTransition(Body2 originalBody, Body2 newBody, ProgressBar progressDisplay, out bool valid, out bool shouldContinue)
        {
            IModelDoc2 activeDoc            = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
            {
                valid = false;
                shouldContinue = false;
                return false;
            }

            if (originalBody == null || newBody == null)
            {
                valid = false;
                shouldContinue = false;
                return false;
            }

            swBodyType_e origBodyType       = (swBodyType_e)originalBody.GetType();
            swBodyType_e newBodyType        = (swBodyType_e)newBody.GetType();

            bool origIsSolid                = (origBodyType == swBodyType_e.swSolidBody);
            bool newIsSolid                 = (newBodyType == swBodyType_e.swSolidBody);

            int userResponse                = 0;
            
            valid                           = true;

            if (newIsSolid != origIsSolid)
            {
                valid = false;
                // The progress display is sent back before the Yes/No prompt is shown.
                progressDisplay.SendBack();
                if (newIsSolid)
                    userResponse = SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(Strings.CommandStrings.SubDNurbs_Err_SurfToSolid, 
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbYesNo);
                else
                    userResponse = SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(Strings.CommandStrings.SubDNurbs_Err_SolidToSurf,
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbYesNo);
            }

            shouldContinue      = (userResponse == (int)swMessageBoxResult_e.swMbHitYes);

            return true;
        }

        /// <summary>
        /// Delete a body feature without causing it to phase (ie, no change to model state)
        /// </summary>
        /// <param name="body">the body feature to delete</param>
        private void DeleteBodyFeature(Body2 body)
        {
            // Selects the body's first feature and deletes it with graphics updates off, then
            // turns them on again. Without an active document nothing happens.
            ModelDoc2 activeDoc     = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return;

            SubdivisionEditor.Addin.SubDEditor.EnableGraphicsUpdate = false;
            SelectData curSelData   = activeDoc.SelectionManager.CreateSelectData();
            object[] features       = body.GetFeatures();
            (features[0] as Feature).Select2(false, -1);
            activeDoc.Extension.DeleteSelection2(0);

            SubdivisionEditor.Addin.SubDEditor.EnableGraphicsUpdate = true;
        }

        /// <summary>
        /// Only the first feature returned by GetFeatures is suppressed.
        /// </summary>
        private void SuppressBodyFeatures(Body2 body)
        {
            ModelDoc2 activeDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return;

            object[] features = body.GetFeatures();
            (features[0] as Feature).SetSuppression((int)swFeatureSuppressionAction_e.swSuppressFeature);
        }

        /// <summary>
        /// Re-enables graphics update and releases the converted breps and the id map.
        /// </summary>
        /// <param name="progressDisplay"></param>
        private void Cleanup(ProgressBar progressDisplay)
        {
            // Can run more than once in a load, and later calls find an empty brep array.
            // Reporting 100 completes the progress bar whatever percentage was last sent.
            SubdivisionEditor.Addin.SubDEditor.EnableGraphicsUpdate = true;
            if (m_convertedBreps != null)
            {
                for (int i = 0; i < m_convertedBreps.Size; ++i)
                    if (m_convertedBreps[i] != null)
                        m_convertedBreps[i].Dispose();
                m_convertedBreps.Clear();
            }
            m_brepIDMap.Clear();
            progressDisplay.worker.ReportProgress(100);
        }

        /// <summary>
        /// Returns all bodies within current part document/assembly
        /// </summary>
        private object[] GetBodies()
        {
            IwTArray<object> bodies = new IwTArray<object>();

            // A part gives all bodies of every type, hidden ones included, because visible-only is
            // false. Otherwise the active document is handled as an assembly, and the bodies of
            // each component from GetComponents(false) are collected.
            PartDoc doc = SubdivisionEditor.Addin.iSwApp.ActiveDoc as PartDoc;
            if (doc != null)
            {
                object[] tBodies = (object[])doc.GetBodies2((int)swBodyType_e.swAllBodies, false);
                if (tBodies != null)
                    bodies.Append(tBodies.ToIwTArray<object>());
            }
            else
            {
                AssemblyDoc assDoc = SubdivisionEditor.Addin.iSwApp.ActiveDoc as AssemblyDoc;

                foreach(object compObj in (object[])assDoc.GetComponents(false))
                {
                    Component2 comp = compObj as Component2;
                    if (comp != null)
                    {
                        object pbox;
                        object[] tBodies = (object[])comp.GetBodies3((int)swBodyType_e.swAllBodies, out pbox);
                        if (tBodies != null)
                            bodies.Append(tBodies.ToIwTArray<object>());
                    }
                }
            }

            // The result is a plain object array, empty when no bodies were found.
            bodies.SetSizeExact(bodies.GetSize());
            return bodies.GetDataArray();
        }

        /// <summary>
        /// Gets the next name that doesn't conflict with other bodies or fatures in the SW part
        /// </summary>
        private string GetNextAvailableDisplayName(swNameType_e nameType, string displayName, VPGASubDObject masterSubD, string potentialOldChildName = null)
        {
            // Without an active document, displayName is returned with no counter. Example: base
            // "PartChild", master UniqueId 0 and "PartChild1" already used gives "PartChild2".
            ModelDoc2 activeDoc         = SubdivisionEditor.Addin.ActiveModDoc;
            if (activeDoc == null)
                return displayName;

            int uniqueId                = 1;

            // A missing master, or a UniqueId of 0 or less, starts the counter at 1.
            if (masterSubD != null && masterSubD.UniqueId > 0)
                uniqueId = masterSubD.UniqueId;

            string nextName       = displayName + uniqueId.ToString();
            
            // The loop runs while the name is in use, unless the name equals a given
            // potentialOldChildName.
            while (activeDoc.FeatureManager.IsNameUsed((int)nameType, nextName) &&
                   ((potentialOldChildName == null) || (!nextName.Equals(potentialOldChildName))))
            {
                ++uniqueId;
                nextName          = displayName + uniqueId.ToString();
            }

            return nextName;
        }

        #endregion
    }
}
