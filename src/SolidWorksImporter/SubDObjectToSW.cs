using System;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Poly;
using TeltaZo.Power;
using TeltaZo.VisualPga;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
namespace SolidWorksImporter
{
	// Class for storing information of an IwSubD mesh created from another imported format
	public class SubDObjectToSW
	{
		// Maximum number of triangles allowed in an imported control mesh
		private const int SWConst_MaxTriangleCount = 500;

		#region Object properties
		// The type of object being converted to Brep, IwSubDmesh or Planar  
		public enum ImportOBJType { SubD, ScannedMesh, Planar};
		public ImportOBJType ImportType 
		{ 
			get;
			set;
		}
		// The base quad subdivision level. Higher levels create denser surfaces. Quads patches per control mesh patch = 4^SubdivisionQuality
		public int SubdivisionQuality
		{
			get;
			set;
		}
		// The type, Surface, Mesh, or Planar. Planar conversion should be able to create just about any shape
		public int ConversionType
		{
			get;
			set;
		}
		// The angle of two adjacent control mesh patches required to create a 'sharp edge'.  0$ == smooth, 180$ == sharp
		public double EdgeDetectionAngle
		{
			get;
			set;
		}
		// Triangulate Invalid Quads
		public bool TriangulateInvalidQuads
		{
			get;
			set;
		}
		// Enable Crease Edges
		public bool EnableCreaseEdges
		{
			get;
			set;
		}
		// Smoother creases at a higher performance cost
		public bool SmoothCreases
		{
			get;
			set;
		}
		// How many NURBS control points are added per Quad crease edge
		public double CreaseStepOff
		{
			get;
			set;
		}
		// How many control points (x) are added to each edge: x*(x+x=2)-> (x*x+x(x-1)*2+(x-2)*(x-2)).  0 == adaptive, works well for most
		public int SurfaceApproximation
		{
			get;
			set;
		}
		// How many NURBS control points are added per control mesh(sharp) edge
		public double KnotSpacingPercentage
		{
			get;
			set;
		}
		// The average test angle (as opposed to max angle) used to determine if a patch should be planar or curved
		public double AverageAngle
		{
			get;
			set;
		}
		// 0:surfaces, 1:mesh, 2:planar 
		public int SurfaceShape
		{
			get;
			set;
		}
		// How many Catmull-Clark subdivision steps are applied to the mesh
		public int MeshSmooth
		{
			get;
			set;
		} 
		#endregion

		// Initializes the object properites to default values
		public SubDObjectToSW()
		{
			ImportType = ImportOBJType.SubD;
			SubdivisionQuality = 1;
			ConversionType = 0;
			EdgeDetectionAngle = 145.0;
			TriangulateInvalidQuads = false;
			EnableCreaseEdges = false;
			SmoothCreases = false;
			CreaseStepOff = 0.0;
			SurfaceApproximation = 8;
			KnotSpacingPercentage = 1.0;
			AverageAngle = 50.0;
			SurfaceShape = 0;
			MeshSmooth = 0;
		}

		// Load a blank SubD into Sw without using default Subd parameters (used typically for reading SWP files)
		public static void LoadBlankSubDIntoSW(out VPGASubDObject newSubd, DisplayMode display = DisplayMode.SubDMesh)
		{
            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();
			IwPolyBrep emptyBrep = new IwPolyBrep(1e-6);
			newSubd = new VPGASubDObject(Global.OpenContext.GraphicObjContainer, emptyBrep, null, true, true);
			newSubd.PIDs = new IwTArray<byte[]>();
			newSubd.FileName = "";
			newSubd.HideEdges = false;
			newSubd.HideVertices = false;
			newSubd.SubdivisionLevel = 3;
            newSubd.DisplayMode = display;
		}

		// Convert the imported polybreps to a VPGASubDObject, add it to the current scene and zoom in on the shape
		public static VPGASubDObject LoadPolyBrepsIntoSW(IwTArray<IwPolyBrep> polyBreps, IwTArray<bool> shouldSubdivide, string fileName, DisplayMode display = DisplayMode.ControlMesh, swLengthUnit_e units = swLengthUnit_e.swMETER, bool attachToCurrentSubd = false)
		{
			// Factor for one unit of the chosen length unit in internal units. A factor of 0.001
			// turns a vertex coordinate of 250 into 0.25. It is applied uniformly on all three
			// axes.
			double unitConv = SwUtilities.SwToIwUnitValConvert(1.0, units, 15);
			IwVector3d scaleFactor = new IwVector3d(unitConv, unitConv, unitConv);
			// The bounding box variable will determine if any changes need to be made to the camera so that all data is visible
			IwExtent3d totalBBox = new IwExtent3d();
			totalBBox.Init();
			IwPolyBrep unitedPolyBrep = null;
			foreach(IwPolyBrep polyBrep in polyBreps)
				polyBrep.Transform(IwAxis2Placement.Identity, scaleFactor);
			if(polyBreps.Size > 0)
			{
				// The merged mesh takes the tolerance of the first input mesh only, whatever the
				// tolerances of the others.
				unitedPolyBrep = new IwPolyBrep(polyBreps[0].GetTolerance());
				// Append all the meshes together so that smoothing occurs between individual imported meshes without denting the mesh.
				for(int meshIndex = 0; meshIndex < polyBreps.Size; ++meshIndex)
				{ 
					IwPolyBrep origPolyBrep = polyBreps[meshIndex];
					// The planar attribute is set on the source mesh before its faces are copied
					// into the merged mesh. Meshes flagged false in shouldSubdivide are marked
					// this way; shouldSubdivide must have at least as many entries as polyBreps.
					if(shouldSubdivide[meshIndex] == false)
						IwSubDConversionInterface.SetPlanarAttribute(origPolyBrep);
					bool attrib = IwSubDConversionInterface.HasPlanarAttribute(unitedPolyBrep);
					// Find the total bounding box for the imported mesh.
					IwExtent3d bBox = new IwExtent3d();
					origPolyBrep.CalculateBoundingBox(ref bBox);
					totalBBox.Union(bBox, ref totalBBox);
					// Append the current mesh to the overall mesh
					unitedPolyBrep.CopyFacesFrom(origPolyBrep, null, true, true, null, null, false, false);
				}
			}
			else
			{
				SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_NoImportMesh, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
                return null;
			}
			// Attach the loaded polybrep to current SubD object if this option is true.            
			if (attachToCurrentSubd)
			{
				VPGASubDObject subD = Global.GetEditObject() as VPGASubDObject;
				if (subD != null)
				{
					// Append the imported poly breps to the control mesh.  This preseves the subD mesh, geometric constraints, parameter, etc...                     
					IwPolyBrep controlMesh = subD.SubDExec.ControlMesh;
					IwTArray<IwPolyFace> faces = unitedPolyBrep.GetPolyFaces();
					// MoveFaces empties the merged mesh into the control mesh, and new IDs are
					// generated afterwards so moved faces do not share IDs with existing ones.
					unitedPolyBrep.MoveFaces(faces, controlMesh);
					controlMesh.IDMappersGenerateUniqueIDs();

					IwExtent3d bbox = new IwExtent3d(true);
					controlMesh.CalculateBoundingBox(ref bbox);
					// Tolerance is relative to the bounding box diagonal. A diagonal of 200 gives
					// 200 * 1e-6 = 0.0002.
					double tolerance = 1e-6 * bbox.GetSize().Length();
					controlMesh.SetTolerance(tolerance, true);
					return null;
				}
			}            
			// The larger of the two corners' GetMaxDimension values sizes the camera and warning
			// checks, so a mesh far from the origin counts as large even if it is small. When the
			// extent still holds IwMath.BigDouble, nothing was added to it and the warning and
			// zoom are skipped.
			double unitVal = totalBBox.Min.GetMaxDimension() < totalBBox.Max.GetMaxDimension() ? totalBBox.Max.GetMaxDimension() : totalBBox.Min.GetMaxDimension();
			// If the max of any dimension in the mesh is larger than 500 show a message that we recommend scaling the imported bodies
			if(unitVal != IwMath.BigDouble)
			{
				// The 500 limit is converted through the chosen units before it is compared with
				// the internal-unit extent.
				if(unitVal > SwUtilities.IwToSwUnitValConvert(500.0, units, 15))
					SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_LargeMesh, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
				totalBBox.ExpandRelative(1.1);
				IModelDoc2 modDoc = (IModelDoc2)SubdivisionEditor.Addin.SwApp.ActiveDoc;
				if(modDoc != null)
					modDoc.ViewZoomTo2(totalBBox.Min.x, totalBBox.Min.y, totalBBox.Min.z, totalBBox.Max.x, totalBBox.Max.y, totalBBox.Max.z);
			}
            // The context is bound to the active model document before the graphic object is
            // created in Global.OpenContext.
            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();            
			unitedPolyBrep.CreateWireEdgesOnLaminas();
			return new VPGASubDObject(Global.OpenContext.GraphicObjContainer, unitedPolyBrep, null, true, true)
			{
				PIDs = new IwTArray<byte[]>(),	// Necessary for .swp read/file writes to store new imported, subd into the file
				FileName = fileName, // Store the complete path name in the object
				HideEdges = false,	// Display the edges by default
				HideVertices = true, // Hide the vertices by default
				SubdivisionLevel = Math.Max(1, IwSSExec.DetermineSubdivisionLevelByEdgeAngles(unitedPolyBrep) - 2),	// Use this level of subdivision for the subd shape
				DisplayMode = display,
			};
		}

		// Zoom the active document to the bounding box, warning if the shape is very large
		public static void ZoomInSWScene(IwExtent3d bBox, swLengthUnit_e units)
		{
			double unitVal = bBox.Min.GetMaxDimension() < bBox.Max.GetMaxDimension() ? bBox.Max.GetMaxDimension() : bBox.Min.GetMaxDimension();
			// If the max of any dimension in the bounding box is larger than 500 show a message that we recommend scaling the imported bodies
			if(unitVal > SwUtilities.IwToSwUnitValConvert(500.0, units, 15))
				SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_LargeMesh, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
			bBox.ExpandRelative(1.1);
			IModelDoc2 modDoc = (IModelDoc2)SubdivisionEditor.Addin.SwApp.ActiveDoc;
			if(modDoc != null)
				modDoc.ViewZoomTo2(bBox.Min.x, bBox.Min.y, bBox.Min.z, bBox.Max.x, bBox.Max.y, bBox.Max.z);
		}

		/// <summary>
		/// Load the IwMesh onto an existing SubD.
		/// </summary>		
		public static bool LoadIwMeshIntoSW(string fileName, DisplayMode display = DisplayMode.ControlMesh, swLengthUnit_e units = swLengthUnit_e.swMETER, IwMesh optMesh = null, bool setEditObject = false, bool blockUnitsDialog = false)
		{
			IwMesh mesh;
			// A mesh passed in is used as is, and fileName is then only a name. Otherwise the file
			// is read as Wavefront OBJ with tolerance 1e-6.
			if(optMesh == null)
				IwMesh.ReadFromWavefrontObjFile(fileName, 1e-6, out mesh);
			else
				mesh = optMesh;
            
			// Get the bounding box from the incoming mesh
			IwExtent3d totalBBox = mesh.GetOrCalculateBoundingBox(true);
			SwUtilities.GetModDoc();
			// If the mesh was from an STL, resize the vertices so that they are Meters.
			UIImportOptions importOptions = null;
			double unitConv = 1.0;
			// Vertex points are scaled in place below, so the mesh given by the caller is
			// modified.
			var points = mesh.VertexPoints;
            if (!blockUnitsDialog)
            {
                importOptions = new UIImportOptions(null);
                importOptions.totalBBox = totalBBox;
                importOptions.ShowDialog();
                // If the user decided to cancel, leave the function
                if (!importOptions.continueImport)
                    return false;
                // Set the units sw based on the user response
                swLengthUnit_e sWUnits = (swLengthUnit_e)importOptions.selectedIndex;
                unitConv = SwUtilities.SwToIwUnitValConvert(1.0, sWUnits, 15);
            }
            else
            {
                // Without the dialog, the units argument alone sets the scale.
                unitConv = SwUtilities.SwToIwUnitValConvert(1.0, units, 15);
            }

			// Matrix for scaling the mesh vertices
			IwMatrix unitConvMatrix = new IwMatrix(4, 4);
			unitConvMatrix[0, 0] = unitConv;
			unitConvMatrix[1, 1] = unitConv;
			unitConvMatrix[2, 2] = unitConv;
			unitConvMatrix[3, 3] = 1.0;

			for(int i = 0; i < points.Size; ++i)
				points[i] = unitConvMatrix.MultiplyVector3By4x4(points[i]);
            
			VPGASubDObject editObject = Global.GetEditObject() as VPGASubDObject;
			if (editObject != null)
			{
				// If this refmesh will be placed on an existing editObject, add the bounding box of that object in so they aren't overlapping.
                // This makes it easier to find one or the other if the other gets lost behind it.
				IwExtent3d oldExtents = editObject.LocalBoundingBox;
				// An existing reference mesh gets the new faces appended. Otherwise the mesh
				// becomes the reference geometry and reference-mesh editing mode is switched on.
				if (editObject.ReferenceGeometry != null)
				{
                    VPGAMeshObject refObj = editObject.ReferenceGeometry as VPGAMeshObject;
                    IwPolyBrep pbrep = mesh.CreatePolyBrepFromMesh();
                    var faces = pbrep.GetPolyFaces();
                    refObj.Mesh.AddToMesh(faces);
                    refObj.Invalidate(ValidationTypes.Everything);
				}
				else
				{
					var refObj = Global.OpenContext.AddMeshObject(mesh);
					editObject.ReferenceGeometry = refObj;
					editObject.DrawOverReferenceMesh = true;
					editObject.SnappingParameters = new IwSnappingParameters(IwSnappingConstraintType.Control_Mesh);
					editObject.inRefMeshMode = true;
					editObject.SubDExec.IsConstrainedToReferenceGeometry = true;
					Global.ActiveViewport.DisplayWireframe = true;
				}
				mesh.GetOrCalculateBoundingBox(true).AddExtent3d(oldExtents);
			}
			// With no edit object, an empty SubD is created through LoadPolyBrepsIntoSW and the
			// mesh is attached as its reference. The empty mesh leaves the extent unset, so that
			// call does not zoom, and its metre units only scale an empty mesh.
			if (editObject == null)
			{
				mesh.GetOrCalculateBoundingBox(true);
				SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();
				var refObj = Global.OpenContext.AddMeshObject(mesh);
				IwPolyBrep emptyBrep = new IwPolyBrep(mesh.Tolerance);
				IwTArray<IwPolyBrep> pBreps = new IwTArray<IwPolyBrep>();
				pBreps.Add(emptyBrep);
				IwTArray<bool> subD = new IwTArray<bool>();
				subD.Add(true);
				// attachToCurrentSubd is false here, so this call returns a new object unless the
				// input list is empty.
				var subdObj = LoadPolyBrepsIntoSW(pBreps, subD, null, DisplayMode.ControlMesh, swLengthUnit_e.swMETER, false);
				subdObj.SubDExec.IsConstrainedToReferenceGeometry = true;
				subdObj.ReferenceGeometry = refObj;
				subdObj.DrawOverReferenceMesh = true;
				subdObj.DisplayMode = DisplayMode.ControlMesh;
				subdObj.HighlightSubDMesh = false;
				subdObj.HideEdges = false;
				subdObj.HideVertices = false;
				subdObj.SnappingParameters = new IwSnappingParameters(IwSnappingConstraintType.Control_Mesh);
				subdObj.inRefMeshMode = true;
				if (setEditObject)
					Global.OpenContext.GraphicObjContainer.EditObject = subdObj;
			}
			return true;
		}
        /// <summary>
        /// Load an OBJ file from disk and use quadaTro to create a rough SubD sketch shape.  The user should be able to modify this with Nurbs surfaces (using PowerSurfacing).
        /// </summary>
        public static bool LoadObjIntoSW(string fileName, bool attachToCurrentSubd, bool setEditObject)
        {
			IwTArray<IwPolyBrep> polyBreps = new IwTArray<IwPolyBrep>();
			IwTArray<bool> shouldSubdivide = new IwTArray<bool>();
			// Convert the meshes to IwPolybreps
			IwSubDConversionInterface.LoadPolyBrepsFromFileForSubdivision(fileName, polyBreps, shouldSubdivide);
			foreach(IwPolyBrep poly in polyBreps)
			{
				// A nonzero result from ValidateSubDCage for any mesh aborts the whole import
				// before the units dialog is shown.
				int polyValid = poly.ValidateSubDCage();
				if(polyValid != 0)
					return false;
			}
			// The triangle cap applies to every product version except these two.
			if(SubdivisionEditor.Addin.PsVersion != SwAddin.ProductVersion.PowerSurfacingRE && SubdivisionEditor.Addin.PsVersion != SwAddin.ProductVersion.PowerSurfacingNFRReseller && !ValidateTriangleImportCap(polyBreps))
				return false;
			IwExtent3d totalBBox = new IwExtent3d();
			totalBBox.Init();
			IModelDoc2 modDoc = SwUtilities.GetModDoc();
			UIImportOptions importOptions = new UIImportOptions(null);
			foreach (var polyBrep in polyBreps) 
            {
                IwExtent3d bBox = new IwExtent3d();
                polyBrep.CalculateBoundingBox(ref bBox);
                totalBBox.Union(bBox, ref totalBBox);                
            }
            importOptions.totalBBox = totalBBox;
            importOptions.ShowDialogAsSWChild();
            // If the user decided to cancel, leave the function.
            if(!importOptions.continueImport)
                return false;
            // Set the units sw based on the user response
			swLengthUnit_e units = (swLengthUnit_e)importOptions.selectedIndex;
			// The result of LoadPolyBrepsIntoSW is not checked. True is returned even when attach
			// mode yields null.
			LoadPolyBrepsIntoSW(polyBreps, shouldSubdivide, fileName, display: DisplayMode.ControlMesh, units: units, attachToCurrentSubd: attachToCurrentSubd);
			return true;
        }

		public static bool LoadSTLIntoSWAsReference(string fileName, bool attachToCurrentSubd, bool setEditObject)
		{
			IwPolyBrep preMesh = null;
            IwPolyBrep.ReadFromSTLFile(fileName, out preMesh, GetStlFileType(fileName));
			var mesh = preMesh.CreateMeshStructureFromPolyBrep();
			// STL reference meshes use the StlUnits option and still show the units dialog, since
			// blockUnitsDialog keeps its default of false.
			LoadIwMeshIntoSW(fileName, DisplayMode.ControlMesh, GlobalOptionsWindow.StlUnits, mesh);
			return true;
		}

		public static bool LoadObjIntoSWAsReference(string fileName, bool attachToCurrentSubd, bool setEditObject)
		{
			return LoadIwMeshIntoSW(fileName, DisplayMode.ControlMesh, GlobalOptionsWindow.ObjUnits);
		}

		// Loads in a mesh from an STL ASCII or Binary file, then converts the mesh to quadaTroDemo polybreps so that it can be loaded into solidworks as subD.
		public static bool LoadStlIntoSW(string fileName, bool attachToCurrentDocument = false, bool setEditObject = false)
		{
			IwTArray<IwPolyBrep> polybreps = new IwTArray<IwPolyBrep>();
			IwTArray<bool> shouldSubD = new IwTArray<bool>();
			shouldSubD.Add(true);
			IwPolyBrep mesh;
			IwPolyBrep.ReadFromSTLFile(fileName, out mesh, GetStlFileType(fileName));
			// Unique IDs are generated right after reading so the cage validation and later edits
			// have IDs to work with.
			mesh.IDMappersGenerateUniqueIDs();
			polybreps.Add(mesh);
			foreach (var polyBrep in polybreps)
			{
				int ret = polyBrep.ValidateSubDCage();
				if(ret != 0)
					return false;
			}
			LoadPolyBrepsIntoSW(polybreps, shouldSubD, fileName, DisplayMode.ControlMesh, GlobalOptionsWindow.StlUnits);
			return true;
		}

		private static IwFileType GetStlFileType(string fileName)
		{
            //Check the beginning of the file to see if it is ascii or binary
            IwFileType fileType = IwFileType.ioSTL_BINARY;
            // A first line that starts with "solid" selects ASCII parsing unless the file size
            // matches the binary layout; any other first line selects binary.
            using (StreamReader sr = new StreamReader(File.OpenRead(fileName)))
            {
                String line = sr.ReadLine();
                if (line.StartsWith("solid"))
                    fileType = IwFileType.ioSTL_ASCII;
            }
            if (fileType == IwFileType.ioSTL_ASCII && HasBinaryStlSize(fileName))
                fileType = IwFileType.ioSTL_BINARY;
			return fileType;
		}

		// True if the file length equals an 84 byte header plus 50 bytes per declared triangle
		private static bool HasBinaryStlSize(string fileName)
		{
			using (BinaryReader br = new BinaryReader(File.OpenRead(fileName)))
			{
				if (br.BaseStream.Length < 84)
					return false;
				br.BaseStream.Seek(80, SeekOrigin.Begin);
				long triCount = br.ReadUInt32();
				return br.BaseStream.Length == 84 + triCount * 50;
			}
		}

		public static bool LoadSelectedBodyTessellationIntoSW(string fileName, bool attachToCurrentDocument = false, bool setEditObject = true)
		{
            Body2 selectedBody = SwUtilities.GetSelectedBody(true);
            if (selectedBody != null)
            {
                // The body name with "_Extracted" added becomes the mesh name passed as fileName.
                string meshName = selectedBody.Name + "_Extracted";
                Tessellation bodyTessellation = selectedBody.GetTessellation(null);
                if (bodyTessellation != null)
                {
                    IwPolyBrep polyBrepFromBodyFaceted = SwUtilities.GetTessellationMesh(bodyTessellation);
                    IwMesh meshFromBody = polyBrepFromBodyFaceted.CreateMeshStructureFromPolyBrep();
                    // The tessellation is taken as metres, the units dialog is suppressed, and the
                    // new SubD becomes the edit object.
                    LoadIwMeshIntoSW(meshName, DisplayMode.ControlMesh, swLengthUnit_e.swMETER, meshFromBody, true, true);
                    return true;
                }
            }
            else
            {
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2("quadaTro: Failed to extract mesh.  Please contact support with a part file containing the body.", (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
            }
            return false;
		}
		/// <summary>
		/// Load Fbx file using the FBXInterface dll.  If found, traverse the scene and extract the nodes with mesh objects.
		/// </summary>
		/// <returns>True if fbx was loaded.  False if canceled.</returns>		
		public static bool LoadFbxIntoSW(string fileName, bool attachToCurrentDocument = false, bool setEditObject = false)
		{
			IwTArray<IwPolyBrep> polyBreps = new IwTArray<IwPolyBrep>();
			IwTArray<string> meshNames = new IwTArray<string>();
			IwTArray<IwAxis2Placement> meshxforms = new IwTArray<IwAxis2Placement>();
			FBXInterface Fbx = new FBXInterface(fileName, true);
			Fbx.TraverseScene(ref polyBreps, ref meshNames, ref meshxforms);
			//if there are no meshes then return true.
			if(polyBreps.GetSize() == 0)
				return true;
			// Fbx meshes imported into Solidworks are typically quad heavy triangle or ngon meshes, may need to be converted to Quads for SubD creation
			IwTArray<bool> shouldSubD = new IwTArray<bool>();
			for(int i = 0; i < polyBreps.Size; ++i)
			{
				// Edges are marked with the threshold 60.001 and then removed, merging face pairs
				// into larger polygons before the cage is validated.
				IwMeshToNurbs.MarkInvisibleQuadEdges(polyBreps[i], 60.001);
				polyBreps[i].RemoveInvisibleEdges();
				shouldSubD.Add(true);
				// Each FBX mesh gets a fixed 0.01 scale here. The dialog's unit factor is applied
				// on top of it later in LoadPolyBrepsIntoSW, so the two multiply. A coordinate of
				// 100 becomes 1 before the unit factor.
				double unitConv = 0.01;
				IwVector3d scaleFactor = new IwVector3d(unitConv, unitConv, unitConv);
				polyBreps[i].Transform(IwAxis2Placement.Identity, scaleFactor);
			}
			foreach(IwPolyBrep polyBrep in polyBreps)
			{
				int ret = polyBrep.ValidateSubDCage();
				if(ret != 0)
					return false;
			}
			SwUtilities.GetModDoc();
			if(SubdivisionEditor.Addin.PsVersion != SwAddin.ProductVersion.PowerSurfacingRE && SubdivisionEditor.Addin.PsVersion != SwAddin.ProductVersion.PowerSurfacingNFRReseller && !ValidateTriangleImportCap(polyBreps))
				return false;
			IwExtent3d totalBBox = new IwExtent3d();
			totalBBox.Init();
			UIImportOptions importOptions = new UIImportOptions(null);
			foreach (var polyBrep in polyBreps) 
            {
                IwExtent3d bBox = new IwExtent3d();
                polyBrep.CalculateBoundingBox(ref bBox);
                totalBBox.Union(bBox, ref totalBBox);                
            }
            importOptions.totalBBox = totalBBox;
            importOptions.ShowDialog();
            // If the user decided to cancel, leave the function
            if(!importOptions.continueImport)
                return false;
            // Set the units sw based on the user response
			swLengthUnit_e units = (swLengthUnit_e)importOptions.selectedIndex;
			LoadPolyBrepsIntoSW(polyBreps, shouldSubD, fileName, display: DisplayMode.ControlMesh, units: units, attachToCurrentSubd: attachToCurrentDocument);
			return true;
		}

		// Read a saved context from the file into the active part as a temporary context and zoom to a single imported SubD.
		public static bool LoadPModelIntoSW(string fileName, bool attachToCurrentSubd, bool setEditObject) 
		{			
			using (FileStream fileStrm = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				var modDoc = SwUtilities.GetModDoc();
				if (Global.OpenContext != null)
				{
					// Loaded children are appended after the existing ones, so the count before
					// loading marks where the new ones start.
					int childrenCount = Global.OpenContext.GraphicObjContainer.Children.Count;
					SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.LoadContextFromExternalStream(fileStrm);
					Global.OpenContext.IsTempContext = true;
					Global.OpenContext.ExistingPIDs.Clear();
					int finalChildrenCount = Global.OpenContext.GraphicObjContainer.Children.Count;
					int subdCount = finalChildrenCount - childrenCount;
					if(subdCount > 0)
					{
						// Only the newly loaded SubD objects have their PIDs cleared; objects
						// already in the scene keep theirs.
						for(; finalChildrenCount > childrenCount; --finalChildrenCount)
						{
							var subDShape = Global.OpenContext.GraphicObjContainer.Children[finalChildrenCount - 1] as VPGASubDObject;
							if(subDShape != null)
								subDShape.PIDs.Clear();
						}
					}
				}
				if(Global.OpenContext == null)
				{
					SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.LoadContextFromExternalStream(fileStrm);
					Global.OpenContext.IsTempContext = true;
					Global.OpenContext.ExistingPIDs.Clear();
				}
				// Validation and zoom happen only when the container holds exactly one child.
				if(Global.OpenContext.GraphicObjContainer.Children.Count == 1) // Should only have one Subd object
				{
					GraphicObject child = Global.OpenContext.GraphicObjContainer.Children[0] as GraphicObject;
					// If that child is not a VPGASubDObject, childSubD is null.
					VPGASubDObject childSubD = child as VPGASubDObject;
					if(childSubD == null)
						return true;
					int ret = childSubD.SubDExec.ControlMesh.ValidateSubDCage();
					if(ret != 0)
						return false;
					if(childSubD.PIDs != null)
						childSubD.PIDs.Clear();
					else
						childSubD.PIDs = new IwTArray<byte[]>();
					IwExtent3d totalBBox = new IwExtent3d();
					totalBBox.Init();
					IwExtent3d bBox = new IwExtent3d();
					childSubD.SubDExec.ActiveControlMesh.CalculateBoundingBox(ref bBox);
					totalBBox.Union(bBox, ref totalBBox);
					if(childSubD.SubDExec.ReferenceGeometry != null)
					{
						childSubD.HideReferenceGeometry = false;
						childSubD.inRefMeshMode = true;
					}
					// The factor here is 0.1, while the import paths use 1.1.
					totalBBox.ExpandRelative(0.1);
					modDoc.ViewZoomTo2(totalBBox.Min.x, totalBBox.Min.y, totalBBox.Min.z, totalBBox.Max.x, totalBBox.Max.y, totalBBox.Max.z);
				}
			}
		return true;
		}
		// Check to make sure the polybrep is quad only mesh < SWConst_MaxTriangleCount (500) quads at the control mesh.  Anything more will take a long while to perform a subd conversion on.  
		// If the import type is Planar, more facets should be okay, but this isn't checked yet.
		private static bool ValidateTriangleImportCap(IwTArray<IwPolyBrep> polyBreps)
		{
			// Check to make sure the polybrep is quad only mesh < 500 quads at the control mesh.  Anything more will take a long while to perform a subd conversion on.  
			// If the import type is pLanar, more facets should be okay, but this isn't checked yet.
			foreach(IwPolyBrep polyBrep in polyBreps)
			{
				IwTArray<IwPolyFace> polyFaces = polyBrep.GetPolyFaces();
				int facesCount = polyFaces.Size;
				// Only three-edged faces are counted, so quads and larger polygons never reach the
				// cap. The limit applies to each mesh separately, not to their total.
				int triCount = 0;
				foreach(IwPolyFace face in polyFaces)
				{
					int edgeCount = face.GetNumberOfPolyEdges();
					if(edgeCount == 3)
						++triCount;
				}
				if(triCount > SWConst_MaxTriangleCount)
				{
					SwUtilities.ShowErrorMessage(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UI_Licensing_TriangleCap, false);
					return false;
				}
			}
			return true;
		}

		// High level interface for converting an IwPolyBrep/IwSubDMesh conversion into an IwBrep.  Function ran in background 
		// worker thread started by the progress bar.  Multiple piecewise patches will be created per control mesh shell.
		// This function must be varied to achieve planar and subd conversion capabilities.
		public void ConvertObjToBrep(string fileName, VPGASubDObject subD, ProgressBar progressDisplay, out IwTArray<int> brepIDMap, out IwTArray<IwBrep> convertedBreps)
		{
			// brepIDMap and convertedBreps are filled together, one ID per converted Brep. The ID
			// is the object's UniqueId, or a shell index for all shells but the last.
			IwProgressTrackerBar progress = new IwProgressTrackerBar(progressDisplay);
			brepIDMap = new IwTArray<int>();
			convertedBreps = new IwTArray<IwBrep>();			
			IwTArray<IwPolyBrep> disposableObjects = new IwTArray<IwPolyBrep>();
			try
			{                
				// Store the BRep in this variable so that the parent IwSubD object can store it (don't want to work directly with the Brep for several reasons)
				IwBrep newBrep = null;
				// Flag true if there are any errors in conversion
				bool errorFlag = false;
				try
				{
					IwTArray<IwPolyBrep> polyBreps = new IwTArray<IwPolyBrep>();
					// A copy of the control mesh is converted so the live control mesh is not
					// changed. The copy is tracked for disposal.
					polyBreps.Add(new IwPolyBrep(subD.SubDExec.ControlMesh, null, true, true));
					// The initial controlMesh poly brep in disposable objects.  All new meshes will get added here when deciding if they
					// should be deleted or not.
					disposableObjects.Add(polyBreps.GetLast());
					// Iterate through the IwPolyBreps.  May be multiple objects if imported multi-body file (fbx, etc...)
					for(int j = 0; j < polyBreps.Size; ++j)
					{
						IwPolyBrep polyBrep = polyBreps[j];
						if(subD.SubDExec.SubDConversionType == IwSSExec.SubDConversionType.Planar)
						{
							IwBrepTags brepTags = null;
							// The planar-type branch converts a box built around the mesh, not the
							// mesh itself.
							IwPolyBrep box = new IwPolyBrep(1e-5); 							
							// Increase the size of the box used for the planar shape BRep conversion 1% to ensure full bounding box containment
							IwExtent3d boundBox = new IwExtent3d();
							polyBrep.CalculateBoundingBox(ref boundBox);
							boundBox.ExpandRelative(0.01);
							IwAxis2Placement ps = new IwAxis2Placement(boundBox.Min);					
							double width = boundBox.Max.x - boundBox.Min.x;
							double length = boundBox.Max.y - boundBox.Min.y;
							double height = boundBox.Max.z - boundBox.Min.z;
							// Planar shapes are extremely easy to convert to Brep
							IwPolyBrep.CreateBox(IwMath.EffectiveZero, width, length, height, ps, out box);
							IwSubDConversionInterface.PlanarConversion(box, progress,  out newBrep, out brepTags);
							if (subD.OrigTagMap == null)
								subD.OrigTagMap = brepTags;
							else
								subD.NewTagMap = brepTags;
							subD.FileName = subD.FileName;
							subD.HideEdges = false;
							brepIDMap.Add(subD.UniqueId);
							convertedBreps.Add(newBrep);
						}
						// Planar shape conversions don't need SubD shells.  SubD conversions do, if they exist in the imported file
						else
							// Make sure the poly brep reference isn't null.  This can occur if they cancel the import
							if (polyBrep != null)
							{
								IwTArray<IwPolyBrep> shellPolyBreps = new IwTArray<IwPolyBrep>(); // can be more than one shell					
								IwSubdivisionTweaker tweaker = subD.SubDExec.LevelOfDetailTweaker;
								// The combined tweakers are used only when a Brep constraint
								// tweaker exists without a constraint Brep.
								if (subD.SubDExec.BrepConstraintTweaker != null && subD.SubDExec.ConstraintBrep == null)
									tweaker = subD.SubDExec.GetCombinedTweakers();
								// Without a tweaker the mesh is split into shells, largest first.
								// With a tweaker the whole mesh is converted as a single shell.
								if (tweaker == null)
								{
									IwSubDConversionInterface.CreatePolyBrepPerShell(polyBrep, shellPolyBreps);
									// The shells are copies of our originals so we have to keep track of them and delete them later.
									foreach (IwPolyBrep pb in shellPolyBreps)
									{
										// The input mesh is already in the disposal list, so it is
										// not added a second time here.
										if (pb != polyBrep)
										{
											// Add the new polybrep shell to the disposable object list to delete at the end of the conversion function.
											disposableObjects.Add(pb);
										}
									}
									// Sort the shells.  The largest will be first in the list
									SwUtilities.SortPolyBrepShells(shellPolyBreps);
								}
								else
									shellPolyBreps.Add(polyBrep);
								int progCount = 0;
								for(int shellIndex = 0; shellIndex < shellPolyBreps.Size; ++shellIndex)
								{
									IwPolyBrep shellPolyBrep = shellPolyBreps[shellIndex];
									IwTArray<IwPolyVertex> vertList = new IwTArray<IwPolyVertex>();
									// sometimes the convert breaks up into shells with no vertices, just throw out these
									shellPolyBrep.GetPolyVertices(vertList);
									// Shells with no vertices are skipped and produce no Brep and
									// no ID.
									if(vertList.Size == 0)
										continue;
									disposableObjects.Add(shellPolyBrep);
									progress.Reset();
									// Setup the conversion options.
									int trimError = IwMath.BigULong;
									IwBrepTags brepTags = null;
									switch(ImportType)
									{
										case ImportOBJType.Planar:
											if (progressDisplay != null)
												progressDisplay.UpdateProgressText(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Prog_Planar, ++progCount, shellPolyBreps.Size);
											IwAxis2Placement symmetryPlane = subD.SymmetryPlane;                                            
											if (subD.UsingSymmetry)
											{
												shellPolyBrep.ExplodeSymmetry(subD.SymmetryPlane);
											}
											IwSubDConversionInterface.PlanarConversion(shellPolyBrep, progress, out newBrep, out brepTags);
											break;
										case ImportOBJType.SubD:
											if (progressDisplay != null)
												progressDisplay.UpdateProgressText(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Prog_PrepareSubD);
											IwAxis2Placement symPlane = subD.SymmetryPlane;
											if (progressDisplay != null)
												progressDisplay.UpdateProgressText(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Prog_SubD, ++progCount, shellPolyBreps.Size);
											if (subD.SubDExec.SubDConversionType == IwSSExec.SubDConversionType.SwSheetMetal)
											{
												IwSubDConversionInterface.PlanarConversion(shellPolyBrep, progress, out newBrep, out brepTags);
											}
											else
											{
												if (subD.SubDExec.SubDConversionType == IwSSExec.SubDConversionType.SwDevelopableAttractor)
												{
													IwTArray<IwPolyFace> polyFaces = shellPolyBrep.GetPolyFaces();
													for (int faceIndex = 0; faceIndex < polyFaces.Size; ++faceIndex)
													{
														// In developable-attractor mode each face's
														// UserLong1 holds its index in the shell's face
														// list.
														polyFaces[faceIndex].UserLong1 = faceIndex;
													}
												}
                                                IwSubdivisionTweaker conversionTweaker = subD.SubDExec.LevelOfDetailTweaker;
                                                IwPolyBrep conversionPolybrep = shellPolyBrep;
												if (subD.SubDExec.BrepConstraintTweaker != null && subD.SubDExec.ConstraintBrep == null)
													conversionTweaker = subD.SubDExec.GetCombinedTweakers();
                                                // If there is a breep tweaker, use the control mesh for conversion.
                                                if (conversionTweaker != null)
                                                    conversionPolybrep = subD.SubDExec.ControlMesh;
												// Convert the mesh to a BRep using the IwSubdivisionConverter class.  This class provides many algorithms for
												// creating surfaces, such as creases, fillet CVs, etc...  It also performs both Sqrt(3) and Catmull-Clark subdivision, allowing us
												// to round off the creases if the user requests it.  This is why they are placed on the control mesh as impulses rather than still
												// being parsed on a bevel edge.
                                                
                                                IwSubDConversionInterface.ConvertSubDMeshToBrep(conversionPolybrep, subD.SubDExec, conversionTweaker, CreaseStepOff,
                                                                                                SmoothCreases,
                                                                                                (IwSSExec.SubDQuality)SubdivisionQuality,
                                                                                                ref trimError,
                                                                                                subD.UsingSymmetry,
                                                                                                symPlane,
                                                                                                TriangulateInvalidQuads,
                                                                                                EnableCreaseEdges,
                                                                                                false,
                                                                                                EdgeDetectionAngle,
                                                                                                progress,
                                                                                                out newBrep,
                                                                                                out brepTags);
											}
											break;
									}
									if (newBrep != null)
									{
										convertedBreps.Add(newBrep);
										if (shellPolyBreps.GetSize() > 1)
                                        {
											SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();
											// With several shells, only the last one maps to the
											// object's UniqueId and fills OrigTagMap or NewTagMap.
											// Earlier shells map to their index and fill the shell
											// tag lists.
											if (shellIndex == shellPolyBreps.Size-1)
											{
												brepIDMap.Add(subD.UniqueId);
												if (subD.OrigTagMap == null)
													subD.OrigTagMap = brepTags;
												else
												{
													subD.NewTagMap = brepTags;

													// If the shell count differs from the stored one,
													// PIDs are cleared and the new tags become the
													// originals, so the result is treated as a new
													// shape.
													if (shellPolyBreps.Size > 1 && subD.OrigShellTagMaps.GetSize() != subD.NewShellTagMaps.GetSize())
													{
														subD.PIDs.Clear();
														subD.ChildPIDs.Clear();
														// Set this tag to orig and wipe the shell tags.  If the shells aren't the same, we treat it as a brand newly connected shape.
														subD.OrigTagMap = brepTags;
														subD.NewTagMap = null;
														subD.OrigShellTagMaps = subD.NewShellTagMaps;
														subD.NewShellTagMaps = null;
													}
												}
											}
											else
											{
												brepIDMap.Add(shellIndex);                                                
												if (subD.OrigShellTagMaps == null)
													subD.OrigShellTagMaps = new IwTArray<IwBrepTags>();
												// Going from a single-shell result to several shells
												// clears the single-shell tags and PIDs before shell
												// tags are collected.
												if (subD.OrigTagMap != null && subD.OrigShellTagMaps.GetSize() == 0)
												{
													subD.OrigTagMap = null;
													subD.NewTagMap = null;
													subD.NewShellTagMaps = null;
													subD.ChildPIDs = null;
													subD.PIDs.Clear();
												}
												// The first conversion fills OrigShellTagMaps; later
												// ones fill NewShellTagMaps.
												if (subD.OrigTagMap == null)
													subD.OrigShellTagMaps.Add(brepTags);
												else
												{
													if (subD.NewShellTagMaps == null)
														subD.NewShellTagMaps = new IwTArray<IwBrepTags>();
													subD.NewShellTagMaps.Add(brepTags);
												}
											}
										}
										else
										{
											// A single-shell result clears any shell tag lists.
											// PIDs are cleared only if child PIDs had been
											// recorded.
											if(subD.OrigTagMap == null)
												subD.OrigTagMap = brepTags;
											else
												subD.NewTagMap = brepTags;
											subD.FileName = subD.FileName;
											subD.HideEdges = false;
											brepIDMap.Add(subD.UniqueId);
											if(subD.OrigShellTagMaps != null)
												subD.OrigShellTagMaps.Clear();
											if(subD.NewShellTagMaps != null)
												subD.NewShellTagMaps.Clear();
											if(subD.ChildPIDs != null)
											{
												if(subD.ChildPIDs.GetSize() > 0)
													subD.PIDs.Clear();
												subD.ChildPIDs.Clear();
											}							
										}
									}
								}
							}
							else
							{
								// With no mesh, a canceled progress display throws so the caller
								// can stop. Otherwise the mesh only raises the partial-error flag.
								if (progressDisplay.Canceled)
									throw new IwCanceledImportException();
								errorFlag = true;
							}
					}
				}
				catch(IwCanceledImportException e)
				{
					// Cancellation is rethrown so it reaches the caller without the failure
					// message.
					throw e;
				}
				catch(Exception)
				{
					if(progressDisplay != null)
						progressDisplay.WorkerDone(null, null);
					SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_FailedConvert, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
					// After a general failure the flag is reset, so only the failure message is
					// shown, not the partial-error one as well.
					errorFlag = false;
				}
				// Warn the user if any of the meshes could not be converted
				if(errorFlag)
					SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_PartialErr, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
			}
			finally
			{
				// Explicitly dispose of the disposable breps because we could have sterile breps that are unparented and several meshes
				// may be dependent on them being disposed
				foreach(IwPolyBrep pb in disposableObjects)
					pb.Dispose();
			}
		}
	}
}
