/*
 * Panel for editing brep constraints driven by the current SolidWorks selection. On construction
 * it copies the edit object's constraint brep as a snapshot, fills two disabled combo boxes with
 * constraint type names, and applies any preselected reference IDs. UpdateConstraints compares
 * each new selection with the previous one and deletes the constraint faces of IDs that were
 * dropped. ClearCurrentConstraints restores the snapshot and prunes invalid attributes, while
 * AcceptBrepChanges packages the edited brep in an edit command. Each method that touches geometry
 * fetches the edit object through Global.GetEditObject rather than keeping a reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TeltaZo.IwGeometry;

namespace SolidWorksImporter
{
    public partial class UISurfaceConstraint : UserControl
    {
        /// <summary>
        /// Persistent IDs from the previous UpdateConstraints call; while this is null or empty,
        /// the next call removes nothing.
        /// </summary>
        IwTArray<string> m_lastSelection;
        IwTArray<string> m_preSelection;
        /// <summary>
        /// Copy of the constraint brep taken at start, or the brep given to SetStartingBrep; it is
        /// restored on clear or accept and is null if there was none.
        /// </summary>
        IwBrep m_savedOldBrep;

        public UISurfaceConstraint()
        {
            // The snapshot is taken before the preselection is applied, so it holds the brep
            // before any faces are deleted.
            SaveBrepOnBegin();

            InitializeComponent();
            InitUI();

            SwUtilities.PreSelectSWReferenceEntities(out m_preSelection);

            if (m_preSelection.Size > 0)
            {
                UpdateConstraints(m_preSelection);
            }
        }

        private void SaveBrepOnBegin()
        {
            TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;

            // Copied rather than referenced, because RemoveConstraintSurfaceUsingSWString deletes
            // faces from the live brep in place.
            if (vpgaObj.SubDExec.ConstraintBrep != null)
            {
                m_savedOldBrep = new IwBrep(vpgaObj.SubDExec.ConstraintBrep);
            }
        }

        /// <summary>
        /// Disposes the old snapshot and stores the argument as is, so this panel now holds the
        /// caller's object.
        /// </summary>
        public void SetStartingBrep(IwBrep pOptBrep)
        {
            if (m_savedOldBrep != null)
            {
                m_savedOldBrep.Dispose();
                m_savedOldBrep = null;
            }
            m_savedOldBrep = pOptBrep;
        }


        private void InitUI()
        {
            string[] constraintTypeNames = Enum.GetNames(typeof(TeltaZo.SubdivisionLibrary.ConstraintType));
            this.constraintComboBox.Items.AddRange(constraintTypeNames);
            // The constraint box selects index 0 and the one-off box selects index 1, which needs
            // at least two enum names; both boxes are disabled.
            this.constraintComboBox.SelectedIndex = 0;
            this.constraintComboBox.Enabled = false;

            string[] oneOffConstraintTypeNames = Enum.GetNames(typeof(TeltaZo.SubdivisionLibrary.OneOffConstraintType));
            this.oneOffConstraintComboBox.Items.AddRange(oneOffConstraintTypeNames);
            this.oneOffConstraintComboBox.SelectedIndex = 1;
            this.oneOffConstraintComboBox.Enabled = false;
        }

        /// <summary>
        /// Example: with previous {A, B} and new {B, C}, only A is missing, so A's faces are
        /// deleted and the record becomes {B, C}; C adds nothing here. On the first call, or after
        /// the record was cleared, the IDs are just stored. The tweaker is disposed and nulled on
        /// every call.
        /// </summary>
        public void UpdateConstraints(IwTArray<string> persistentIds)
        {
            if (m_lastSelection == null)
            {
                m_lastSelection = new IwTArray<string>();
                m_lastSelection.Append(persistentIds);
            }
            else if (m_lastSelection.Size == 0)
            {
                m_lastSelection.Append(persistentIds);
            }
            else
            {
                IwTArray<string> toRemoveSelect = new IwTArray<string>();
                for (int i = 0; i < m_lastSelection.Size; i++)
                {
                    if (!persistentIds.Contains(m_lastSelection[i]))
                    {
                        string persistentId = m_lastSelection[i];
                        this.RemoveConstraintSurfaceUsingSWString(persistentId);
                    }
                }
                m_lastSelection.Clear();
                m_lastSelection.Append(persistentIds);
            }
            TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
            if (vpgaObj.SubDExec.BrepConstraintTweaker != null)
            {
                vpgaObj.SubDExec.BrepConstraintTweaker.Dispose();
                vpgaObj.SubDExec.BrepConstraintTweaker = null;
            }
        }

        public void ClearCurrentConstraints()
        {
            TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
            vpgaObj.SubDExec.SetConstraintBrep(m_savedOldBrep);

            // Invalid attributes tagged with preselected IDs are spared only when a snapshot
            // existed.
            bool keepPreSelection = m_savedOldBrep != null;
            this.RemoveInvalidConstraints(keepPreSelection);

            m_savedOldBrep = null;
            // m_preSelection is cleared only inside this check, so it stays as is when no
            // selection was ever recorded.
            if (m_lastSelection != null)
            {
                m_lastSelection.Clear();
                m_preSelection.Clear();
            }
        }

        public void AcceptBrepChanges()
        {
            if (m_lastSelection != null)
            {
                TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
                TeltaZo.SubdivisionLibrary.ConstraintBrepEditCmd cmd =
                      new TeltaZo.SubdivisionLibrary.ConstraintBrepEditCmd(vpgaObj.SubDExec);

                // The edited brep is copied into the command and the live brep is reset to the
                // snapshot before Send, so when Send runs the executor holds the starting brep and
                // the command holds the new one.
                cmd.NewConstraintBrep = new IwBrep(vpgaObj.SubDExec.ConstraintBrep);
                vpgaObj.SubDExec.SetConstraintBrep(m_savedOldBrep);
                cmd.Send();
                m_savedOldBrep = null;

                m_lastSelection.Clear();
            }

            m_preSelection.Clear();
        }

        /// <summary>
        /// Deletes from the live constraint brep every face referenced by an attribute tagged with
        /// this ID, together with the faces reported by the owning IwCFace, if there is one.
        /// </summary>
        private void RemoveConstraintSurfaceUsingSWString(string persistentId)
        {
            TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;

            IwBrep editBrep = vpgaObj.SubDExec.ConstraintBrep;
            // Editing is enabled on ConstraintBrep here when it exists.
            if (editBrep != null)
            {
                editBrep.m_bEditingEnabled = true;
            }

            IwTArray<TeltaZo.SubdivisionLibrary.BrepConstraintAttribute> toKeep = new IwTArray<TeltaZo.SubdivisionLibrary.BrepConstraintAttribute>();
            bool dirty = false;

            if (vpgaObj != null && editBrep != null)
            {
                var constraints = vpgaObj.SubDExec.GetAllBrepConstraints();
                int n = constraints.Size;
                for (int i = 0; i < constraints.Size; i++)
                {
                    TeltaZo.SubdivisionLibrary.BrepConstraintAttribute attrib = constraints[i];
                    if (attrib.TagString == persistentId)
                    {
                        IwFace res = vpgaObj.SubDExec.ConstraintBrep.GetFaceFromID(attrib.SurfaceFaceID);
                        if (res != null)
                        {
                            IwTArray<IwFace> facesToDelete = new IwTArray<IwFace>();
                            facesToDelete.Add(res);

                            IwSurface s = res.GetSurface();
                            if (s.GetOwner() is IwCFace)
                            {
                                IwCFace foo = s.GetOwner() as IwCFace;
                                foo.GetFaces(facesToDelete);
                            }

                            editBrep.DeleteFacesAndSurroundingWireEdgesVertices(facesToDelete);
                            // After the deletion, UV trim curves are recomputed and ID mappers are
                            // regenerated while keeping the existing unique IDs.
                            IwTrimmingTools.RedropUVTrimCurves(editBrep);
                            vpgaObj.SubDExec.ConstraintBrep.IDMappersGenerateUsingExistingUniqueIDs();
                            dirty = true;
                        }
                        else
                        {
                            IwAssert.Fails(); // should not be a case
                        }
                    }
                }

                // Invalidation runs once after the loop, and only if a face was deleted; Shape is
                // invalidated in a separate call after the other flags.
                if (dirty)
                {
                    TeltaZo.Platform.VPGABrepObject aNode = vpgaObj.ConstraintGeometry;
                    aNode.Invalidate(TeltaZo.Power.ValidationTypes.ShapeNode |
                                 TeltaZo.Power.ValidationTypes.Node |
                                 TeltaZo.Power.ValidationTypes.Mesh |
                                 TeltaZo.Power.ValidationTypes.Shader |
                                 TeltaZo.Power.ValidationTypes.Bounding |
                                 TeltaZo.Power.ValidationTypes.Culling);

                    aNode.Invalidate(TeltaZo.Power.ValidationTypes.Shape);
                }
            }
        }

        /// <summary>
        /// Only attributes bound to an edge, vertex or face (ID above zero) are checked. Those
        /// failing IsValid(false) are removed unless keepPreSelection is set and their non-null tag
        /// is in m_preSelection. Example: with keepPreSelection true, an invalid attribute tagged X
        /// survives if X was preselected, but one with a null tag is removed.
        /// </summary>
        private void RemoveInvalidConstraints(bool keepPreSelection = false)
        {
            TeltaZo.Platform.VPGASubDObject vpgaObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
            

            bool dirty = false;

            var constraints = vpgaObj.SubDExec.GetAllBrepConstraints();

            foreach (var attrib in constraints)
            {
                if (attrib.CurveEdgeID > 0 || attrib.PointVertexID > 0 || attrib.SurfaceFaceID > 0)
                {
                    bool isValid = attrib.IsValid(false);
                    if (!isValid)
                    {
                        if (!keepPreSelection || attrib.TagString == null || !this.m_preSelection.Contains(attrib.TagString))
                        {
                            vpgaObj.SubDExec.ControlMesh.RemoveAttribute(attrib);
                            dirty = true;
                        }
                    }
                }
            }

            // Invalidates the edit object itself, whereas face removal invalidates the constraint
            // geometry node.
            if (dirty)
            {
                vpgaObj.Invalidate(TeltaZo.Power.ValidationTypes.ShapeNode |
                                   TeltaZo.Power.ValidationTypes.Node |
                                   TeltaZo.Power.ValidationTypes.Mesh |
                                   TeltaZo.Power.ValidationTypes.Shader |
                                   TeltaZo.Power.ValidationTypes.Bounding |
                                   TeltaZo.Power.ValidationTypes.Culling);

            }
        }

        /// <summary>
        /// The designer wires this handler to the combo box; its body is empty, and InitUI disables
        /// the box.
        /// </summary>
        private void constraintComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void oneOffConstraintComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
