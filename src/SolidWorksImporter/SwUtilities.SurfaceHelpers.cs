using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TeltaZo.Poly;
using static SolidWorksImporter.SubdivisionEditor;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.Poly;

// Platform includes
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Platform.IGData.ExtendedSelection;
using Strings = TeltaZo.Power.Platform.Resources.Strings;

// IQ Includes
using SolidWorks.Interop.sldworks;
using SWFeature = SolidWorks.Interop.sldworks.Feature;
using SWFace = SolidWorks.Interop.sldworks.Face2;
using SWEdge = SolidWorks.Interop.sldworks.Edge;
using SWvertex = SolidWorks.Interop.sldworks.Vertex;
using Feat = SolidWorks.Interop.sldworks.Feature;
using SWRefPlane = SolidWorks.Interop.sldworks.IRefPlane;
using SWMathTrans = SolidWorks.Interop.sldworks.MathTransform;
using SWMathVector = SolidWorks.Interop.sldworks.MathVector;
using SWCoordSys = SolidWorks.Interop.sldworks.CoordinateSystem;
using TeltaZo;
using TeltaZo.IwGeometry;
using TeltaZo.Poly;
using TeltaZo.Power.Platform.Resources;
using Microsoft.Win32;
using TeltaZo.IwGeometry;
using SolidWorks.Interop.swconst;
using CheckBox = System.Windows.Forms.CheckBox;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;



namespace SolidWorksImporter
{
    #region SwUtilities Class

    /// <summary>
    /// Generic utilities/helper functions used by the extension. 
    /// </summary>
    public static partial class SwUtilities
    {
        /// <summary>
        /// Visibility value passed to the property page message when asking for a plane.
        /// </summary>
        private const int PickPlaneMessageVisibility = 4;

        /// <summary>
        /// Expanded state passed to the property page message when asking for a plane.
        /// </summary>
        private const int PickPlaneMessageExpanded = 1;

        #region Surface Helpers

        /// <summary>
        /// Gets the selected surface in the SolidWorks Model Manager : whether it is a face or 
        /// rear face/body surface in the feature tree. 
        /// </summary>
        static public IwTArray<SWFace> GetSelectedSurfaces()
        {
            // Only faces are collected; the other accepted selection types pass without adding
            // anything, so the result can be empty while something is still selected.
            IwTArray<SWFace> surfaces = new IwTArray<SWFace>();

            ModelDoc2 imodel = Addin.ActiveModDoc;
            SelectionMgr manager = imodel.SelectionManager as SelectionMgr;

            // A mark of -1 counts selections regardless of their selection mark.
            int selCount = manager.GetSelectedObjectCount2(-1);
            if (selCount > 0)
            {
                for (int i = 0; i < selCount; i++)
                {
                    // Selection manager indices are 1-based, so loop index 0 maps to selection 1.
                    int index = i + 1;
                    object obj = manager.GetSelectedObject6(index, -1);
                    if (obj != null)
                    {
                        swSelectType_e selType = (swSelectType_e)manager.GetSelectedObjectType3(index, -1);

                        switch (selType)
                        {

                            // Reference surfaces and body features are accepted but contribute no
                            // face.
                            case swSelectType_e.swSelREFSURFACES:
                            case swSelectType_e.swSelBODYFEATURES:
                                {
                                    SWFeature feat = obj as Feat;
                                    feat.GetBody();
                                }
                                break;
                            case swSelectType_e.swSelFACES:
                                {
                                    SWFace face = obj as SWFace;
                                    surfaces.Add(face);
                                    face.GetBody();
                                }
                                break;
                            case swSelectType_e.swSelEDGES:
                                {
                                    SWEdge edge = obj as SWEdge;
                                    edge.GetBody();
                                }
                                break;
                            // A selected vertex reads the body through its first attached edge.
                            case swSelectType_e.swSelVERTICES:
                                {
                                    SWvertex vertex = obj as SWvertex;
                                    object[] arr = vertex.GetEdges();
                                    SWEdge edge = arr[0] as SWEdge;
                                    edge.GetBody();
                                }
                                break;
                            // Whole bodies are accepted but contribute no face.
                            case swSelectType_e.swSelSURFACEBODIES:
                            case swSelectType_e.swSelSOLIDBODIES:
                                break;
                            default:
                                // Any other selected type rejects the whole selection with null
                                // rather than an empty list, so callers must check for null.
                                return null;
                        }
                    }
                }
            }
            return surfaces;
        }

        /// <summary>
        /// Quick function to do a surface selection check sometimes useful on how to enable or 
        /// disable a particular menu item. 
        /// </summary>
        static public bool HasSurfaceSelected()
        {
            // Both a null result (unsupported type selected) and an empty result count as "no
            // surface".
            IwTArray<SWFace> surfaces = SwUtilities.GetSelectedSurfaces();
            if (surfaces != null && surfaces.GetSize() > 0)
                return true;
            return false;
        }

        #endregion

        #region Model Manager Creation/Surface Helpers

        /// <summary>
        /// Will make a best guess at whether or not we have a plane selected : best used with a count check to see
        /// if we would have created a plane.. gross.
        /// </summary>
        static public bool HasPlaneSelected()
        {
            // Unlike the surface helpers, this reads the document from the application, so no open
            // document simply yields false.
            ModelDoc2 imodel = Addin.SwApp.ActiveDoc;
            if (imodel != null)
            {
                SelectionMgr manager = imodel.SelectionManager as SelectionMgr;
                int selCount = manager.GetSelectedObjectCount2(-1);
                if (selCount > 0)
                {
                    // Returns on the first datum plane found, wherever it sits in the selection.
                    for (int i = 0; i < selCount; i++)
                    {
                        int index = i + 1;
                        object obj = manager.GetSelectedObject6(index, -1);
                        if (obj != null)
                        {
                            swSelectType_e selType = (swSelectType_e)manager.GetSelectedObjectType3(index, -1);

                            if(selType == swSelectType_e.swSelDATUMPLANES)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether every selected object is a datum plane or a face. numSelected receives
        /// the raw selection count, including entries whose object is null.
        /// </summary>
        static public bool HasSurfaceConstraintEntitiesSelected(out int numSelected)
        {
            numSelected = 0;
            ModelDoc2 imodel = Addin.SwApp.ActiveDoc;
            // With no active document or an empty selection the answer is true, with numSelected
            // left at 0, so callers needing at least one entity must check the count themselves.
            if (imodel != null)
            {
                SelectionMgr manager = imodel.SelectionManager as SelectionMgr;
                numSelected = manager.GetSelectedObjectCount2(-1);
                if (numSelected > 0)
                {
                    for (int i = 0; i < numSelected; i++)
                    {
                        int index = i + 1;
                        object obj = manager.GetSelectedObject6(index, -1);
                        if (obj != null)
                        {
                            swSelectType_e selType = (swSelectType_e)manager.GetSelectedObjectType3(index, -1);

                            // One selection of any other type fails the whole check.
                            if (selType != swSelectType_e.swSelDATUMPLANES && selType != swSelectType_e.swSelFACES)
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Another weak method that guesses based on what type of SolidWorks selection
        /// is made in the Feature tree or on Screen.
        /// </summary>
        static public bool HasCurveSelected()
        {
            ModelDoc2 imodel = Addin.SwApp.ActiveDoc;
            if (imodel != null)
            {
                SelectionMgr manager = imodel.SelectionManager as SelectionMgr;
                int selCount = manager.GetSelectedObjectCount2(-1);
                // Only the most recent selection, at index selCount, is inspected; earlier
                // selections are ignored.
                if (selCount > 0)
                {
                        object obj = manager.GetSelectedObject6(selCount, -1);
                        if (obj != null)
                        {
                            swSelectType_e selType = (swSelectType_e)manager.GetSelectedObjectType3(selCount, -1);

                            // Sketches, sketch segments, sketch points (including external ones)
                            // and model edges all count as curves.
                            if(selType == swSelectType_e.swSelSKETCHES || 
                                selType == swSelectType_e.swSelSKETCHSEGS ||
                                selType == swSelectType_e.swSelEXTSKETCHSEGS ||
                                selType == swSelectType_e.swSelSKETCHPOINTS ||
                                selType == swSelectType_e.swSelEXTSKETCHPOINTS ||
                                selType == swSelectType_e.swSelEDGES)
                            return true;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts the shell breps by their number of poly faces, smallest first.
        /// </summary>
        static public void SortPolyBrepShells(IwTArray<IwPolyBrep> shellBreps)
        {
            List<IwPolyBrep> breplist = new List<IwPolyBrep>();
            breplist.AddRange(shellBreps);
            breplist.Sort(delegate(IwPolyBrep first, IwPolyBrep second)
            {
                // The comparer fetches face arrays on every comparison, so the cost grows with the
                // comparisons made, not only the shell count.
                IwTArray<IwPolyFace> tempArr = first.GetPolyFaces();
                int firstCnt = tempArr.GetSize();
                tempArr.Clear();

                tempArr = second.GetPolyFaces();
                int secondCnt = tempArr.GetSize();
                if (firstCnt == secondCnt)
                    return 0;
                else if (firstCnt > secondCnt)
                    return 1;
                else
                    return -1;
            });

            // The caller's array is emptied and refilled, so it keeps its identity but not its
            // prior order.
            shellBreps.Clear();
            for (int i = 0; i < breplist.Count; ++i)
            {
                shellBreps.Add(breplist[i]);
            }
            breplist.Clear();
        }


        /// <summary>
        /// Determines the selected solidworks plane for primtive creation, bect used if you need a surface or plane
        /// variable hanging around for another purpose.
        /// </summary>
        static public void GetSelectedSWPlaneForPrimitives(out bool success, out IwAxis2Placement place)
        {
            // An empty command label means no selection filter is set and the selection is not
            // cleared afterwards.
            GetSelectedSWPlane(out success, out place, "");

            if (success == false)
            {
                // it didn't find a datum plane, lets tell the user what's up ( maybe?)
                if (Addin.sketchPage != null)
                    Addin.sketchPage.SubdCreationPropertyPage.SetMessage3("Please Pick a Plane in the Feature Tree or in the Viewport.", 
                        PickPlaneMessageVisibility, PickPlaneMessageExpanded, "Action Required");
            }
        }


        /// <summary>
        /// Determines the selected solidworks plane and returns its placement.
        /// </summary>
        static public void GetSelectedSWPlane(out bool success, out IwAxis2Placement place, string optCallingCommand)
        {
            place = new IwAxis2Placement();
            success = false;

            // make sure mesh geometry and selection filter are on
            bool turnOffFilter = SetMeshSelectionFilter(optCallingCommand);

            if (Global.OpenContext.IsEditingMode)
            {
                // grab selection
                ModelDoc2 imodel = Addin.ActiveModDoc;
                if (imodel != null)
                {
                    SelectionMgr manager = imodel.SelectionManager as SelectionMgr;

                    int selCount = manager.GetSelectedObjectCount2(-1);
                    if (selCount > 0)
                    {
                        // The most recent selection, at 1-based index selCount, is treated as the
                        // plane candidate.
                        object obj = manager.GetSelectedObject6(selCount, -1);
                        if (obj != null)
                        {
                            swSelectType_e selType = (swSelectType_e)manager.GetSelectedObjectType3(selCount, -1);

                            if (selType == swSelectType_e.swSelDATUMPLANES )
                            {
                                SWFeature feature = obj as SWFeature;
                                if (feature != null)
                                {
                                    SWRefPlane refPlane = feature.GetSpecificFeature2();
                                    SWMathTrans mathTransform = refPlane.Transform;

                                    object zData = null;
                                    object yData = null;
                                    object xData = null;
                                    object origin = null;
                                    double scale = 0.0;
                                    // The transform is read as three axis vectors, an origin and a
                                    // scale; scale is not used here.
                                    mathTransform.GetData2(ref zData, ref yData, ref xData, ref origin, ref scale);

                                    SWMathVector zVector = zData as SWMathVector;
                                    SWMathVector yVector = yData as SWMathVector;
                                    SWMathVector xVector = xData as SWMathVector;
                                    SWMathVector originVector = origin as SWMathVector;
                                    
                                    double[] zArray = zVector.ArrayData;
                                    double[] yArray = yVector.ArrayData;
                                    double[] xArray = xVector.ArrayData;
                                    double[] originArray = originVector.ArrayData;

                                    IwVector3d originTrans = new IwVector3d(originArray[0], originArray[1], originArray[2]);
                                    IwVector3d zAxisTrans = new IwVector3d(zArray[0], zArray[1], zArray[2]);
                                    IwVector3d yAxisTrans = new IwVector3d(yArray[0], yArray[1], yArray[2]);
                                    // The placement is built from the origin, the first returned
                                    // vector as its z axis and the second as its y axis; the third
                                    // vector is read but not passed on.
                                    place.SetCanonical(originTrans, zAxisTrans, yAxisTrans);
                                    
                                    success = true;   
                                }
                            }
                        }
                    }
                }
            }

            // Which prompt appears depends on the edit object: a mesh object shows the
            // reference-mesh message on its own page, otherwise the creation page is used if one
            // exists.
            if (!success)
            {
                var editObject = Global.GetEditObject() as VPGAMeshObject;
                if (editObject != null)
                {
                    (Global.OpenContext.UserPage as EditSubdPMPage).SetRefMeshPlaneMessage();
                }
                else
                {
                    if (SubdivisionEditor.Addin.sketchPage != null)
                        Addin.sketchPage.SubdCreationPropertyPage.SetMessage3("Please Pick a Plane in the Feature Tree or in the Viewport.",
                           PickPlaneMessageVisibility, PickPlaneMessageExpanded, "Action Required");
                }
            }
                    
            // turn commands back on and clear selection
            if (success)
            {
                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;
                DocViewHandler.BlockCommandUpdates = false;
                Addin.SubDEditor.BlockRightClick = false;
                if (turnOffFilter)
                    ClearSelection();
            }
        }



        /// <summary>
        /// Sets the plane selection filter for the given plane-picking command.
        /// </summary>
        /// <param name="cmd">The calling command's label.</param>
        /// <returns>True if a filter was set for the command.</returns>
        static public bool SetMeshSelectionFilter(string cmd)
        {
            // Each plane-picking command gets its own filter, and all three block right-click and
            // command updates until GetSelectedSWPlane finds a plane.
            if (cmd == Strings.CommandLabels.SnapMeshGeomToPlane)
            {
                PartEventHandler.SelectionFilter = CmdSelectionFilter.PlanesForSnappingRefMeshGeometry;
                Addin.SubDEditor.BlockRightClick = true;

                // tell docviewhandler to hold off for awhile, and always let this flag be reset
                DocViewHandler.BlockCommandUpdates = true;

                return true;
            }
            else if (cmd == Strings.CommandLabels.CenterSelectionOnPlane)
            {
                PartEventHandler.SelectionFilter = CmdSelectionFilter.PlanesForCenterSelection;
                Addin.SubDEditor.BlockRightClick = true;

                // tell docviewhandler to hold off for awhile, and always let this flag be reset
                DocViewHandler.BlockCommandUpdates = true;

                return true;
            }
            else if (cmd == Strings.CommandLabels.OrientToPlane)
            {
                PartEventHandler.SelectionFilter = CmdSelectionFilter.PlanesForOrient;
                Addin.SubDEditor.BlockRightClick = true;

                // tell docviewhandler to hold off for awhile, and always let this flag be reset
                DocViewHandler.BlockCommandUpdates = true;

                return true;
            }

            // Any other label, including an empty one, leaves the filter and flags untouched.
            return false;
        }

        /// <summary>
        /// Creates an IwSurface and sets TagString in the Executive 
        /// </summary>
        static public IwSurface CreateSurfaceFromSolidWorksPlane(SWRefPlane plane, out string persistentId, bool isUpdateSurface = false)
        {
            IwSurface returnSurf = null;

            ModelDoc2 imodel = Addin.ActiveModDoc;
            persistentId = "";

            VPGASubDObject editObject = Global.GetEditObject() as VPGASubDObject;

            // create an initial plane :
            IwExtent3d bigBox = new IwExtent3d();
            bigBox.Init();

            if (imodel != null && editObject != null)
            {
                // find the string in the solidworks Plane stored in the database as constraint
                byte[] objArray = null;
                string tagString = null;

                // The persistent reference bytes are turned into a tag string, which identifies
                // the plane's constraint across sessions.
                int cnt = imodel.Extension.GetPersistReferenceCount3(plane);
                objArray = (byte[ ])imodel.Extension.GetPersistReference3(plane);

                tagString = GetStringFromID(Addin.SwApp, imodel, objArray);
                persistentId = tagString;

                /////////////////////////////////////////////////
                if (isUpdateSurface == false)
                {
                    IwTArray<BrepConstraintAttribute> constraints = ((AbstractExecutive)editObject.SubDExec).GetAllBrepConstraints();
                    if (editObject != null && constraints != null)
                    {
                        if (constraints.Size > 0)
                        {
                            foreach (var constraint in constraints)
                            {
                                if (constraint.TagString != null)
                                {
                                    // A matching tag means this plane already has a constraint, so
                                    // nothing new is created.
                                    if (constraint.TagString == tagString)
                                    {
                                        // return a null surface, nothing to do here , already exists
                                        return null;
                                    }
                                    else // a non null tag string... but CHECK TO SEE IF THE OBJECT EXISTS ALREADY, its possible that 
                                        // someone moved a datum plane and we didn't update the constraint plane.
                                    {
                                        // The stored tag is resolved back to a model object to
                                        // catch a constraint whose tag no longer matches although
                                        // it refers to this same plane; its tag is then refreshed
                                        // and no surface is made.
                                        object SWObject = GetObjectFromString(Addin.SwApp, imodel, constraint.TagString);

                                        if (SWObject != null)
                                        {
                                            SWRefPlane currentEntity = SWObject as SWRefPlane;
                                            if (currentEntity != null)
                                            {
                                                if (currentEntity.Equals(plane))
                                                {
                                                    constraint.TagString = tagString;
                                                    return null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                /////////////////////////////////////////////////

                // grab location information so we know where to put the plane in the world (actually in Local coordinate space)
                SWMathTrans mathTransform = plane.Transform;

                object zData = null;
                object yData = null;
                object xData = null;
                object origin = null;
                double scale = 0.0;
                mathTransform.GetData2(ref zData, ref yData, ref xData, ref origin, ref scale);

                SWMathVector zVector = zData as SWMathVector;
                SWMathVector yVector = yData as SWMathVector;
                SWMathVector xVector = xData as SWMathVector;
                SWMathVector originVector = origin as SWMathVector;

                double[] zArray = zVector.ArrayData;
                double[] yArray = yVector.ArrayData;
                double[] xArray = xVector.ArrayData;
                double[] originArray = originVector.ArrayData;

                IwVector3d originTrans = new IwVector3d(originArray[0], originArray[1], originArray[2]);
                IwVector3d zAxisTrans = new IwVector3d(zArray[0], zArray[1], zArray[2]);
                IwVector3d yAxisTrans = new IwVector3d(yArray[0], yArray[1], yArray[2]);
                IwVector3d xAxisTrans = new IwVector3d(xArray[0], xArray[1], xArray[2]);

                // create the surface type to later put in the constraint brep
                IwBSPlane newBSPlane = new IwBSPlane(originTrans, zAxisTrans, yAxisTrans, new IwVector2d(1, 1),
                    new IwExtent2d(new IwVector2d(-10000, -10000), new IwVector2d(10000, 10000)));

                // calculate the bounding box of our control mesh, this is in local mesh space so its fine
                IwExtent3d modelBndBox = new IwExtent3d();
                // The bounding box is in local mesh space, matching the plane's local placement.
                editObject.SubDExec.ControlMesh.CalculateBoundingBox(ref modelBndBox);

                // finalize new surface creation
                IwVector3d[] cornerVerts = new IwVector3d[8];
                modelBndBox.ComputeEightCorners(cornerVerts);

                IwVector2d ptOnSurface;
                IwExtent2d newDomain = new IwExtent2d();
                newDomain.Init();
                // Projecting all eight box corners gives the smallest domain on the plane that
                // covers the whole mesh from any side.
                for (int j = 0; j < 8; j++)
                {
                    newBSPlane.DropPoint(cornerVerts[j], out ptOnSurface);
                    newDomain.AddPoint2d(ptOnSurface);
                }

                // update the surface to cover bbox
                newDomain.ExpandRelative(0.5);
                newBSPlane.TrimWithDomain(newDomain);

                // possible to have no constraint brep existing already.. create if so
                IwBrep constraintBrep = ((AbstractExecutive)editObject.SubDExec).ConstraintBrep;
                if (constraintBrep == null)
                {
                    // Tolerance scales with the mesh: a bounding box diagonal of 100 gives 0.0001.
                    double tol = modelBndBox.GetSize().Length() * 0.000001;

                    constraintBrep = new IwBrep();
                    constraintBrep.SetTolerance(tol);
                    ((AbstractExecutive)editObject.SubDExec).SetConstraintBrep(constraintBrep);
                }

                // update constraint now, doesn't matter if there is something in it, it always creates a new face anyways
                IwFace newFace;
                // A new face is added on every call, even when the brep already holds faces;
                // deduplication relies only on the tag check above.
                constraintBrep.CreateFaceFromSurface(newBSPlane, newBSPlane.GetNaturalUVDomain(), out newFace);

                returnSurf = newBSPlane;
            }
            return returnSurf;
        }

        #endregion

    }
    #endregion
}
