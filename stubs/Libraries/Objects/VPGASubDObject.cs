// Stand-in for the vendor framework's SubD object: a SubD cage (an IwPolyBrep) in a context, with its display
// settings, host-body ids and tag maps, kept as given; its commands run through its executive's command stack.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using TeltaZo.IwGeometry;
    using TeltaZo.Power;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// A SubD object: its cage lives in <see cref="SubDExec"/> (<see cref="SubDExecutive.ControlMesh"/>).
    /// </summary>
    [Serializable]
    public class VPGASubDObject : AbstractGeomObject
    {
        private readonly SubDExecutive m_subDExec;
        private string m_name = "SubD";
        private string m_fileName = "";
        private DisplayMode m_displayMode = DisplayMode.ControlMesh;
        private int m_subdivisionLevel = 1;
        private double m_transparency = 1.0;
        private bool m_isVisible;
        private bool m_zBufferEnabled = true;
        private bool m_highlightSubDMesh = true;
        private IwTArray<byte[]> m_pids;
        private IwTArray<byte[]> m_childPIDs;
        private IwBrepTags m_origTagMap;
        private IwBrepTags m_newTagMap;
        private IwTArray<IwBrepTags> m_origShellTagMaps = new IwTArray<IwBrepTags>();
        private IwTArray<IwBrepTags> m_newShellTagMaps = new IwTArray<IwBrepTags>();
        private Dictionary<int, string> m_boundaryToNameMap = new Dictionary<int, string>();
        private VPGABrepObject m_constraintGeometry;
        private IwAxis2Placement m_nodePlacement = IwAxis2Placement.Identity;

        [NonSerialized]
        private GraphicsCache m_graphicCache;

        /// <summary>
        /// Makes a SubD object with the given cage (and constraint brep, when given) under the given parent
        /// (a context's container, which then holds it).
        /// </summary>
        public VPGASubDObject(Node parent, IwPolyBrep controlMesh, IwBrep constraintBrep = null, bool addToParent = true, bool isVisible = true)
        {
            m_subDExec = new SubDExecutive(this, controlMesh);
            if (constraintBrep != null)
            {
                m_subDExec.SetConstraintBrep(constraintBrep);
            }
            m_isVisible = isVisible;
            Parent = parent;
            GraphicObjectContainer container = parent as GraphicObjectContainer;
            if (addToParent && container != null)
            {
                container.AddChild(this);
            }
        }

        /// <summary>
        /// The executive: cage, selection, command stack, constraints and conversion settings.
        /// </summary>
        public SubDExecutive SubDExec
        {
            get { return m_subDExec; }
        }

        public override AbstractExecutive AbsExecutive
        {
            get { return m_subDExec; }
        }

        /// <summary>
        /// The object's name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The file the object was read from; empty when none.
        /// </summary>
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        /// <summary>
        /// How the object is drawn (cage, limit surface, both, hidden...).
        /// </summary>
        public DisplayMode DisplayMode
        {
            get { return m_displayMode; }
            set { m_displayMode = value; }
        }

        /// <summary>
        /// How many times the cage is subdivided for display and conversion.
        /// </summary>
        public int SubdivisionLevel
        {
            get { return m_subdivisionLevel; }
            set { m_subdivisionLevel = value; }
        }

        public bool HideEdges { get; set; }

        public bool HideFaces { get; set; }

        public bool HideVertices { get; set; }

        public bool HideReferenceGeometry { get; set; }

        /// <summary>
        /// True when the object is drawn.
        /// </summary>
        public bool IsVisible
        {
            get { return m_isVisible && m_displayMode != DisplayMode.Invisible; }
        }

        public bool HighlightSubDMesh
        {
            get { return m_highlightSubDMesh; }
            set { m_highlightSubDMesh = value; }
        }

        public bool ZBufferEnabled
        {
            get { return m_zBufferEnabled; }
            set { m_zBufferEnabled = value; }
        }

        /// <summary>
        /// Draw the object over its reference mesh.
        /// </summary>
        public bool DrawOverReferenceMesh { get; set; }

        /// <summary>
        /// True while the object is edited against its reference mesh.
        /// </summary>
        public bool inRefMeshMode { get; set; }

        /// <summary>
        /// The opacity (1 is opaque).
        /// </summary>
        public double Transparency
        {
            get { return m_transparency; }
        }

        /// <summary>
        /// Sets the opacity (1 is opaque).
        /// </summary>
        public void SetTransparency(double transparency)
        {
            m_transparency = transparency;
            Invalidate(ValidationTypes.Graphics);
        }

        public ShaderDisplayStyle ShaderDisplayStyle { get; set; }

        public CurvatureDisplayType curvatureDisplayType { get; set; }

        public IwSnappingParameters SnappingParameters { get; set; }

        /// <summary>
        /// The placement of the object's node.
        /// </summary>
        public IwAxis2Placement NodePlacement
        {
            get { return m_nodePlacement; }
            set { m_nodePlacement = value; }
        }

        /// <summary>
        /// The symmetry plane of the cage.
        /// </summary>
        public IwAxis2Placement SymmetryPlane
        {
            get { return m_subDExec.SymmetryPlane; }
        }

        /// <summary>
        /// True when the cage is edited symmetrically.
        /// </summary>
        public bool UsingSymmetry
        {
            get { return m_subDExec.UsingSymmetry; }
        }

        /// <summary>
        /// The validation flags a gizmo change needs.
        /// </summary>
        public ValidationTypes GizmoValidation
        {
            get { return ValidationTypes.Graphics; }
        }

        /// <summary>
        /// The persistent ids of the host bodies made from this object.
        /// </summary>
        public IwTArray<byte[]> PIDs
        {
            get { return m_pids; }
            set { m_pids = value; }
        }

        /// <summary>
        /// The persistent ids of the host bodies made from the object's other shells.
        /// </summary>
        public IwTArray<byte[]> ChildPIDs
        {
            get { return m_childPIDs; }
            set { m_childPIDs = value; }
        }

        public IwBrepTags OrigTagMap
        {
            get { return m_origTagMap; }
            set { m_origTagMap = value; }
        }

        public IwBrepTags NewTagMap
        {
            get { return m_newTagMap; }
            set { m_newTagMap = value; }
        }

        public IwTArray<IwBrepTags> OrigShellTagMaps
        {
            get { return m_origShellTagMaps; }
            set { m_origShellTagMaps = value; }
        }

        public IwTArray<IwBrepTags> NewShellTagMaps
        {
            get { return m_newShellTagMaps; }
            set { m_newShellTagMaps = value; }
        }

        /// <summary>
        /// The names of the cage's boundaries, by boundary id.
        /// </summary>
        public Dictionary<int, string> boundaryToNameMap
        {
            get { return m_boundaryToNameMap; }
        }

        /// <summary>
        /// The object that draws the constraint brep.
        /// </summary>
        public VPGABrepObject ConstraintGeometry
        {
            get
            {
                if (m_constraintGeometry == null)
                {
                    m_constraintGeometry = new VPGABrepObject();
                }
                return m_constraintGeometry;
            }
        }

        /// <summary>
        /// The display meshes of the object.
        /// </summary>
        public GraphicsCache GraphicCache
        {
            get
            {
                if (m_graphicCache == null)
                {
                    m_graphicCache = new GraphicsCache();
                }
                return m_graphicCache;
            }
        }

        /// <summary>
        /// The bounding box of the cage.
        /// </summary>
        public IwExtent3d LocalBoundingBox
        {
            get
            {
                IwExtent3d box = new IwExtent3d(true);
                if (m_subDExec.ControlMesh != null)
                {
                    m_subDExec.ControlMesh.CalculateBoundingBox(ref box);
                }
                return box;
            }
        }

        /// <summary>
        /// Undoes the last command on the object's command stack.
        /// </summary>
        public void Undo()
        {
            m_subDExec.Undo(CommandStack.StackChangeType.Undo);
        }

        /// <summary>
        /// Drops the highlight of the sub-objects under the cursor.
        /// </summary>
        public void ClearSubObjectsUnderCursor()
        {
            Invalidate(ValidationTypes.Graphics);
        }

        /// <summary>
        /// Moves the transform gizmo to the selection. The stand-in draws no gizmo.
        /// </summary>
        public void UpdateTransformGizmo()
        {
            Invalidate(GizmoValidation);
        }

        /// <summary>
        /// Rebuilds everything derived from the cage.
        /// </summary>
        public void ForceFullUpdate(bool updateGraphics)
        {
            Invalidate(ValidationTypes.Full);
        }

        /// <summary>
        /// Writes the object as a script: a class with one method that makes the cage and runs the commands of
        /// the command stack, one line each, left open for the caller to close. When asked, the cage is also
        /// written to the given writer.
        /// </summary>
        public void WriteScript(string fileName, ScriptBuilder builder, ref int index, bool includeUndone, StreamWriter controlMeshWriter, bool writeControlMesh)
        {
            builder.AppendLine("namespace Script");
            builder.AppendLine("{");
            builder.AddIndent();
            builder.AppendLine("public class " + Path.GetFileNameWithoutExtension(fileName ?? "Script").Replace(' ', '_') + "Script");
            builder.AppendLine("{");
            builder.AddIndent();
            builder.AppendLine("public static int Run()");
            builder.AppendLine("{");
            builder.AddIndent();
            builder.AppendLine("// " + m_name + ": level " + m_subdivisionLevel + ", display " + m_displayMode);
            foreach (AbstractCommand command in m_subDExec.CommandStack.Commands)
            {
                builder.AppendLine("// " + index + ": " + command.GetType().Name);
                index++;
            }
            if (writeControlMesh && controlMeshWriter != null && m_subDExec.ControlMesh != null)
            {
                string objFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".obj");
                bool written;
                m_subDExec.ControlMesh.WriteToOBJFile(objFile, IwFileType.Binary, true, out written);
                if (written)
                {
                    controlMeshWriter.Write(File.ReadAllText(objFile));
                    controlMeshWriter.Flush();
                    File.Delete(objFile);
                }
            }
        }
    }
}
