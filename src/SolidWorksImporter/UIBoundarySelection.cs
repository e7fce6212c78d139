/*
 * A floating window that lists the boundary groups of the edited subdivision object, where a group
 * is a key shared by control-mesh faces (UserLong1) or by reference-mesh face material IDs. The
 * key-to-name map lives on the edit object, so this window only reads and updates it and rebuilds
 * its list view from it. Each read of the edit object also hooks EnableBoundaryCommands to that
 * object's SelectionChanged event, which keeps the Define and Clear Selected buttons in step with
 * the face selection. Checking a list item hides that group's faces, and selecting an item selects
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.Platform;

using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Power;
using TeltaZo.Poly;
using TeltaZo.IwGeometry;

namespace SolidWorksImporter
{
    public class UIBoundarySelection : FloatingWindow
    {
        /// <summary>
        /// Clear overlays placed at the same spot and size as the Define button (tp1) and the Clear
        /// Selected button (tp2); they get the same tooltips, so the tip still shows while a button
        /// is disabled and sent behind its overlay.
        /// </summary>
        private TransparentControl tp1;
        private TransparentControl tp2;
        /// <summary>
        /// Every read calls ManageSelectionChangedCallback, so just touching this property is
        /// enough to hook the selection handler to a newly edited object; it can return null when
        /// the edit object is not a VPGASubDObject.
        /// </summary>
        private VPGASubDObject Subd
        {
            get
            {
                VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;

                ManageSelectionChangedCallback(subd);

                return subd;
            }
        }

        /// <summary>
        /// NodeNumber of the object whose SelectionChanged event was last hooked; -1 means none has
        /// been hooked yet.
        /// </summary>
        private int m_lastSubDID = -1;
        public void ManageSelectionChangedCallback(VPGASubDObject subd)
        {
            if (subd == null)
            {
                return;
            }

            // The handler is hooked again only when the edited object changes, judged by
            // NodeNumber.
            if (m_lastSubDID == -1 || (m_lastSubDID != subd.NodeNumber))
            {
                m_lastSubDID = subd.NodeNumber;
                // Removing the handler before adding it keeps at most one copy of it on this
                // SubDExec, even if the same object is seen again after another one.
                subd.SubDExec.SelectionChanged -= EnableBoundaryCommands;
                subd.SubDExec.SelectionChanged += EnableBoundaryCommands;
            }
        }


        /// <summary>
        /// Runs each time the window is shown, so the handler is hooked and the list is rebuilt for
        /// whatever object is being edited then.
        /// </summary>
        public override void InitializeOnShow()
        {
            VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
            this.ManageSelectionChangedCallback(subd);
            InitializeWithBoundaries();
        }

        public UIBoundarySelection(CheckBox linkedUIToggle)
            : base(linkedUIToggle)
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it refers to the designer-created
            // buttons.
            AddTransparentControlsAndSendControlToBack();
            InitializeWithBoundaries();
            this.MouseClick += new MouseEventHandler(FormMouseClick);
        }
  

        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                VPGASubObjectSelectionCmdMode selectionMode = Global.GetSelectionCmdMode();
                return selectionMode;
            }
        }

        /// <summary>
        /// Returns the map owned by the edit object, or null when there is no such object or it has
        /// no map; callers other than ClearLists read Count or index it without a null check, so
        /// they assume a map is present.
        /// </summary>
        private Dictionary<int, string> BoundaryToIdMap
        {
            get
            {
                if (this.Subd == null || this.Subd.boundaryToNameMap == null)
                {
                    return null;
                }
                return this.Subd.boundaryToNameMap;
            }
        }


        /// <summary>
        /// The overlays use the same Location and Size as DefineBoundaryRButton (7,6) and
        /// ClearSelectedBoundaryButton (47,6); sending the buttons back leaves the overlays on top
        /// while the buttons start disabled.
        /// </summary>
        private void  AddTransparentControlsAndSendControlToBack()
        {
            tp1 = new TransparentControl();
            tp2 = new TransparentControl();

            tp1.Location = new System.Drawing.Point(7, 6);
            tp1.Size = new System.Drawing.Size(35, 35);
            tp2.Location = new System.Drawing.Point(47, 6);
            tp2.Size = new System.Drawing.Size(35, 35);

            Controls.Add(tp1);
            Controls.Add(tp2);
	
            DefineBoundaryRButton.SendToBack();
            ClearSelectedBoundaryButton.SendToBack();
        
            AddToolTips();
        }

        private void AddToolTips()
        {
            IwToolTip tipr = new IwToolTip();
            tipr.ShowAlways = true;
            tipr.SetToolTip(tp1, CommandStrings.UISubDApp_Tip_DefineBoundary);
            tipr.SetToolTip(tp2, CommandStrings.UISubDApp_Tip_ClearSelectedBoundary);
            tipr.SetToolTip(DefineBoundaryRButton, CommandStrings.UISubDApp_Tip_DefineBoundary);
            tipr.SetToolTip(ClearSelectedBoundaryButton, CommandStrings.UISubDApp_Tip_ClearSelectedBoundary);
            tipr.SetToolTip(ClearAllBoundaryButton, CommandStrings.UISubDApp_Tip_CLearAllBoundary);

        }

        /// <summary>
        /// Clicking the bare form clears the focus, for example after the list view had it.
        /// </summary>
        private void FormMouseClick(object sender, MouseEventArgs e)
        {
            this.ActiveControl = null;
        }

        /// <summary>
        /// Rebuilds the list from the map in the map's enumeration order; each item shows the name
        /// and carries its group key in Tag, which CheckChanged, ItemMouseSelected and the label
        /// edit handler cast back to int.
        /// </summary>
        private void UpdateForm()
        {
            EnableBoundaryCommands();
            BoundaryListView.Items.Clear();
            for (int i = 0; i < BoundaryToIdMap.Count; i++)
            {
                KeyValuePair<int, string> kvp = BoundaryToIdMap.ElementAt(i);
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(kvp.Value);
                item.Tag = kvp.Key;
                BoundaryListView.Items.Add(item);
            }
        }

        /// <summary>
        /// With deleteAll, only groups backed by reference-mesh material IDs survive (see
        /// ClearLists). Otherwise the live keys are gathered and stale entries are dropped, for
        /// example with control faces in groups {0,2}, materials {1} and a map of {0,1,2,3}, only
        /// key 3 is removed.
        /// </summary>
        public void DeleteBoundaryUpdate(bool deleteAll)
        {
            if (deleteAll)
            {
                ClearLists();
                UpdateForm();
                return;
            }
            
            IwTArray<IwPolyFace> faces = Subd.SubDExec.ControlMesh.GetPolyFaces();
            IwTArray<int> list = new IwTArray<int>();
            IwTArray<int> toBeRemoved = new IwTArray<int>();
            for (int i = 0; i < faces.GetSize(); i++)
            {
                IwPolyFace face = faces[i];
                // As in AddBoundaryUpdate, group 0 counts as a live group too.
                if (face.UserLong1 >= 0)
                {
                    list.AddUnique(face.UserLong1);  
                }
            }

            // Material IDs of the reference mesh also count as live groups, as in AddBoundaryUpdate.
            if (this.Subd != null && this.Subd.ReferenceGeometry != null)
            {
                VPGAMeshObject gObj = Subd.ReferenceGeometry as VPGAMeshObject;
                IwMesh mesh = gObj.Mesh;
                for (int i = 0; i < mesh.FaceMaterialIDs.GetSize(); i++)
                {
                    list.AddUnique(mesh.FaceMaterialIDs[i]);
                }
            }

            // Stale keys are collected first and removed in a second loop, so removing them does
            // not shift the ElementAt positions this loop walks through.
            for (int i = 0; i < BoundaryToIdMap.Count; i++)
            {
                KeyValuePair<int, string> kvp = BoundaryToIdMap.ElementAt(i);
                if (!list.Contains(kvp.Key))
                {
                    toBeRemoved.AddUnique(kvp.Key);
                }
            }

            for (int i = 0; i < toBeRemoved.GetSize(); i++)
            {
                BoundaryToIdMap.Remove(toBeRemoved[i]);
            }

            UpdateForm();
        }



        /// <summary>
        /// New control-mesh groups get the default name "boundary N" and keys already present keep
        /// their names, so earlier renames survive. Material IDs only keep existing keys alive
        /// here; they are not added.
        /// </summary>
        public void AddBoundaryUpdate()
        {
            IwTArray<IwPolyFace> faces = Subd.SubDExec.ControlMesh.GetPolyFaces();
            IwTArray<int> list = new IwTArray<int>();
            for (int i = 0; i < faces.GetSize(); i++)
            {
                IwPolyFace face = faces[i];
                // The test is >= 0, so group 0 is kept and added to the map.
                if (face.UserLong1 >= 0)
                {
                    list.AddUnique(face.UserLong1);
                    if (!BoundaryToIdMap.ContainsKey(face.UserLong1))
                    {
                        BoundaryToIdMap.Add(face.UserLong1, "boundary " + face.UserLong1.ToString());
                    }
                }
            }

            if (this.Subd != null && this.Subd.ReferenceGeometry != null)
            {
                VPGAMeshObject gObj = Subd.ReferenceGeometry as VPGAMeshObject;
                IwMesh mesh = gObj.Mesh;
                for (int i = 0; i < mesh.FaceMaterialIDs.GetSize(); i++)
                {
                    list.AddUnique(mesh.FaceMaterialIDs[i]); 
                }
            }



            // The map is pruned in place, and after a removal the index is stepped back so the
            // entry that moved into that position is looked at.
            for (int i = 0; i < BoundaryToIdMap.Count; i++)
            {
                int key = BoundaryToIdMap.Keys.ElementAt(i);
                if (!list.Contains(key))
                {
                    BoundaryToIdMap.Remove(key);
                    i--;
                    if (i<0) i =0;
                }
            }
            UpdateForm();
        }

        /// <summary>
        /// Seeds key 0 when the map is empty, then adds every control-face group (with no &gt;= 0
        /// test, unlike AddBoundaryUpdate) and every material ID of the reference mesh, each under
        /// the default "boundary N" name.
        /// </summary>
        private void InitializeWithBoundaries()
        {
            VPGASubDObject subd = Subd;
            if (subd != null)
            {
                if (BoundaryToIdMap.Count == 0)
                {
                    BoundaryToIdMap.Add(0, "boundary " + 0.ToString());
                }
                IwTArray<IwPolyFace> faces = subd.SubDExec.ControlMesh.GetPolyFaces();
                for (int i = 0; i < faces.GetSize(); i++)
                {
                    IwPolyFace face = faces[i];
                    if (!BoundaryToIdMap.ContainsKey(face.UserLong1))
                    {
                        BoundaryToIdMap.Add(face.UserLong1, "boundary " + face.UserLong1.ToString());
                    }
                }
            }

            if (subd != null && subd.ReferenceGeometry != null)
            {
                VPGAMeshObject gObj = subd.ReferenceGeometry as VPGAMeshObject;
                IwMesh mesh = gObj.Mesh;
                for (int i = 0; i < mesh.FaceMaterialIDs.GetSize(); i++)
                {
                    if (subd != null && !BoundaryToIdMap.ContainsKey(mesh.FaceMaterialIDs[i]))
                    {
                        BoundaryToIdMap.Add(mesh.FaceMaterialIDs[i], "boundary " + mesh.FaceMaterialIDs[i].ToString());
                    }
                }
            }


            // The list is rebuilt only when there is an edit object, because UpdateForm reads the
            // map.
            if (subd != null)
            {
                UpdateForm();
            }

        }

        /// <summary>
        /// Handler for SelectionChanged and also called directly: the two selection-based buttons
        /// are enabled and moved in front of their overlays only while a face selection holds at
        /// least one face; otherwise they are disabled and moved behind the overlays. The Clear All
        /// button is not touched.
        /// </summary>
        private void EnableBoundaryCommands()
        {
            PolyFaceSelection sel = Subd.SubDExec.CurrentSelection as PolyFaceSelection;
            if (sel == null)
            {
                DefineBoundaryRButton.Enabled = false;
                ClearSelectedBoundaryButton.Enabled = false;

                DefineBoundaryRButton.SendToBack();
                ClearSelectedBoundaryButton.SendToBack();
                return;
            }
            IwTArray<IwPolyFace> selection = (Subd.SubDExec.CurrentSelection as PolyFaceSelection).GetSelectedFaces();
            if (selection.Size != 0)
            {
                DefineBoundaryRButton.Enabled = true;
                ClearSelectedBoundaryButton.Enabled = true;
                DefineBoundaryRButton.BringToFront();
                ClearSelectedBoundaryButton.BringToFront();
            }
            if (selection.Size == 0)
            {
                DefineBoundaryRButton.Enabled = false;
                ClearSelectedBoundaryButton.Enabled = false;

                DefineBoundaryRButton.SendToBack();
                ClearSelectedBoundaryButton.SendToBack();
            }
        }

        /// <summary>
        /// Each of the three boundary commands refreshes the button state; any other command label
        /// leaves it as is.
        /// </summary>
        public void UpdateControls(string command)
        {
            if (command == CommandLabels.SurfaceBoundary)
            {
                EnableBoundaryCommands();
            }
            else if (command == CommandLabels.ClearSurfaceBoundary)
            {
                EnableBoundaryCommands();
            }
            else if (command == CommandLabels.ClearAllSurfaceBoundaries)
            {
                EnableBoundaryCommands();
            }
        }

        /// <summary>
        /// The click handlers run the command through the add-in by its label and then repaint the
        /// main window.
        /// </summary>
        void DefineBoundaryClicked(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.SurfaceBoundary);
            UICallback.RepaintMainWindow();
        }

        void ClearSelectedBoundaryClicked(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.ClearSurfaceBoundary);
            UICallback.RepaintMainWindow();
        }

        void ClearAllBoundaryClicked(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.ClearAllSurfaceBoundaries);
            UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// An unchecked item shows its group and a checked item hides it. The group key comes from
        /// Tag, and faces are matched against it in the reference mesh (by material ID) and in the
        /// control mesh (by UserLong1).
        /// </summary>
        void CheckChanged(object sender, ItemCheckedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }

            string label = item.Text;
            int index = (int) item.Tag;

            VPGASubDObject subd = this.Subd;
            // In reference-mesh mode the indices of faces whose material ID equals the key are
            // collected, then shown or hidden on the reference mesh, which is then fully updated
            // and redrawn.
            if (subd.inRefMeshMode == true)
            {
                if (subd.ReferenceGeometry != null)
                {
                    VPGAMeshObject gObj = subd.ReferenceGeometry as VPGAMeshObject;
                    IwMesh mesh = gObj.Mesh;
                    IwTArray<int> result = new IwTArray<int>();
                    IwTArray<int> faceMats = mesh.FaceMaterialIDs;
                    if (item.Checked == false)
                    {
                        for (int i = 0; i < faceMats.Size; i++)
                        {
                            if (faceMats[i] == index)
                            {
                                result.Add(i);
                            }
                        }
                        gObj.ShowFaces(result);
                        gObj.ForceFullUpdate();
                        gObj.Invalidate(ValidationTypes.Brep | ValidationTypes.BrepExtended | ValidationTypes.ViewXformGraphicsDisplay
                           | ValidationTypes.ViewXformImage | ValidationTypes.XformGraphicsDisplay);
                        gObj.UpdateMeshes();
                    }
                    else
                    {
                        for (int i = 0; i < faceMats.Size; i++)
                        {
                            if (faceMats[i] == index)
                            {
                                result.Add(i);
                            }
                        }
                        gObj.HideGivenFaces(result);
                        gObj.ForceFullUpdate();
                        gObj.Invalidate(ValidationTypes.Brep | ValidationTypes.BrepExtended | ValidationTypes.ViewXformGraphicsDisplay
                           | ValidationTypes.ViewXformImage | ValidationTypes.XformGraphicsDisplay);
                        gObj.UpdateMeshes();
                    }
                }
            }

            // show records whether any face or vertex actually changed, so the costly subdivision
            // update and repaint run only when something changed.
            bool show = false; IwTArray<IwPolyVertex> verts = new IwTArray<IwPolyVertex>();
            IwTArray<IwPolyFace> faces = subd.SubDExec.ControlMesh.GetPolyFaces();
            if (item.Checked == false)
            {
                for (int i = 0; i < faces.Size; i++)
                {
                    if (faces[i].UserLong1 == index)
                    {
                        if (faces[i].IsVisible == false)
                        {
                            show = true;
                            faces[i].IsVisible = true;
                        }

                        // The vertices of every matching face are shown too, so a shown face is
                        // not left with hidden corners.
                        faces[i].GetPolyVertices(verts);
                        foreach (IwPolyVertex v in verts)
                        {
                            if (v.IsVisible == false)
                            {
                                v.IsVisible = true;
                                show = true;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < faces.Size; i++)
                {
                    if (faces[i].UserLong1 == index)
                    {
                        if (faces[i].IsVisible == true)
                        {
                            show = true;
                            faces[i].IsVisible = false;
                        }


                        // Vertices are hidden along with the face, so a vertex shared with a face
                        // of another group is hidden as well; for example, hiding group 2 also
                        // hides a corner it shares with a group 3 face.
                        faces[i].GetPolyVertices(verts);
                        foreach (IwPolyVertex v in verts)
                        {
                            if (v.IsVisible == true)
                            {
                                v.IsVisible = false;
                                show = true;
                            }
                        }
                    }
                }
            }
            if (show)
            {
                // The control mesh changed, so the subdivision object is fully rebuilt, its cached
                // graphics are invalidated and its meshes are updated before the repaint.
                Subd.ForceFullUpdate(true);
                this.Subd.Invalidate(ValidationTypes.Brep | ValidationTypes.BrepExtended | ValidationTypes.ViewXformGraphicsDisplay
                   | ValidationTypes.ViewXformImage | ValidationTypes.XformGraphicsDisplay);
                this.Subd.UpdateMeshes();
                UICallback.RepaintMainWindow();
            }
        }


        private void MouseHoverShowTips(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Reacts only when an item becomes selected, not when it is deselected, and replaces the
        /// current selection with every control face whose UserLong1 equals the item's key.
        /// </summary>
        private void ItemMouseSelected(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }

            if (item.Selected == false)
            {
                return;
            }

            int index = (int)item.Tag;



            IwTArray<IwPolyFace> faces = Subd.SubDExec.ControlMesh.GetPolyFaces();//get only control face
            PolyFaceSelection selection = new PolyFaceSelection(Subd.SubDExec, 0);
            foreach (IwPolyFace face in faces)
            {
                if (face.UserLong1 == index)
                {
                    selection.Add(face);
                }
            }
            // The selection is applied by sending a SelectionCmd rather than assigning it
            // directly, and the gizmo is snapped to it afterwards.
            SelectionCmd cmd = new SelectionCmd(Subd.SubDExec, selection);

            cmd.Send();
            this.SnapGizmoOnSelection();
            this.Subd.Invalidate(ValidationTypes.ViewXformModel);

            UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// Does nothing when no sub-object selection mode is active.
        /// </summary>
        private void SnapGizmoOnSelection()
        {
            VPGASubObjectSelectionCmdMode selectionMode = this.SelectionMode;
            if (selectionMode != null)
            {
                selectionMode.SnapGizmoPlacementToSelection(false, false);
            }
        }

        /// <summary>
        /// A rename that passes ValidNewName is written back to the map under the item's key, so
        /// later list rebuilds show the new name.
        /// </summary>
        private void BoundaryListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (!ValidNewName(e))
            {
                return;
            }
            ListViewItem item = BoundaryListView.Items[e.Item];
            string newName = e.Label.ToString();
            int key = (int)item.Tag;

            BoundaryToIdMap[key] = newName;

        }
        /// <summary>
        /// A null Label means the edit ended with no new text, so nothing is stored; an empty name
        /// or one already used by any entry cancels the edit, which puts the old text back in the
        /// list.
        /// </summary>
        private bool ValidNewName(LabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                return false;
            }
            if (e.Label == "")
            {
                e.CancelEdit = true;
                return false;
            }

            // Names are compared exactly, so "Boundary 1" and "boundary 1" count as different
            // names.
            if (BoundaryToIdMap.Count > 0 && BoundaryToIdMap.Values.Contains(e.Label))
            {
                e.CancelEdit = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the list view but does not refill it; DeleteBoundaryUpdate calls UpdateForm after
        /// it.
        /// </summary>
        public void ClearLists()
        {
            
            BoundaryListView.Items.Clear();
            IwTArray<int> list = new IwTArray<int>();
            if (this.Subd != null && this.Subd.ReferenceGeometry != null)
            {
                VPGAMeshObject gObj = Subd.ReferenceGeometry as VPGAMeshObject;
                IwMesh mesh = gObj.Mesh;
                for (int i = 0; i < mesh.FaceMaterialIDs.GetSize(); i++)
                {
                    list.AddUnique(mesh.FaceMaterialIDs[i]); 
                }
            }

            // When the reference mesh gives material IDs, only map keys found among them are kept,
            // pruned with the same step-back loop as AddBoundaryUpdate; with no reference mesh or
            // no IDs the whole map is cleared.
            if (list.GetSize() > 0)
            {
                for (int i = 0; i < BoundaryToIdMap.Count; i++)
                {
                    int key = BoundaryToIdMap.Keys.ElementAt(i);
                    if (!list.Contains(key))
                    {
                        BoundaryToIdMap.Remove(key);
                        i--;
                        if (i < 0) i = 0;
                    }
                }
            }
            else
            {
                if (this.BoundaryToIdMap != null)
                {
                    this.BoundaryToIdMap.Clear();
                }
            }


        }
        #region Windows Forms Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on an explicit dispose, then lets the base
            // window release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIBoundarySelection));
            this.label1 = new System.Windows.Forms.Label();
            this.DefineBoundaryRButton = new System.Windows.Forms.Button();
            this.ClearSelectedBoundaryButton = new System.Windows.Forms.Button();
            this.ClearAllBoundaryButton = new System.Windows.Forms.Button();
            this.BoundaryListView = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(22, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "BoundarySelection";
            // 
            // DefineBoundaryRButton
            // 
            this.DefineBoundaryRButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DefineBoundaryRButton.BackgroundImage")));
            this.DefineBoundaryRButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.DefineBoundaryRButton.Enabled = false;
            this.DefineBoundaryRButton.Location = new System.Drawing.Point(7, 6);
            this.DefineBoundaryRButton.Name = "DefineBoundaryRButton";
            this.DefineBoundaryRButton.Size = new System.Drawing.Size(35, 35);
            this.DefineBoundaryRButton.TabIndex = 2;
            this.DefineBoundaryRButton.UseVisualStyleBackColor = false;
            this.DefineBoundaryRButton.Click += new System.EventHandler(this.DefineBoundaryClicked);
            // 
            // ClearSelectedBoundaryButton
            // 
            this.ClearSelectedBoundaryButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ClearSelectedBoundaryButton.BackgroundImage")));
            this.ClearSelectedBoundaryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClearSelectedBoundaryButton.Enabled = false;
            this.ClearSelectedBoundaryButton.Location = new System.Drawing.Point(47, 6);
            this.ClearSelectedBoundaryButton.Name = "ClearSelectedBoundaryButton";
            this.ClearSelectedBoundaryButton.Size = new System.Drawing.Size(35, 35);
            this.ClearSelectedBoundaryButton.TabIndex = 3;
            this.ClearSelectedBoundaryButton.UseVisualStyleBackColor = false;
            this.ClearSelectedBoundaryButton.Click += new System.EventHandler(this.ClearSelectedBoundaryClicked);
            // 
            // ClearAllBoundaryButton
            // 
            this.ClearAllBoundaryButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.ClearAllBoundaryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClearAllBoundaryButton.Location = new System.Drawing.Point(87, 6);
            this.ClearAllBoundaryButton.Name = "button2";
            this.ClearAllBoundaryButton.Size = new System.Drawing.Size(35, 35);
            this.ClearAllBoundaryButton.TabIndex = 4;
            this.ClearAllBoundaryButton.UseVisualStyleBackColor = false;
            this.ClearAllBoundaryButton.Click += new System.EventHandler(this.ClearAllBoundaryClicked);
            // 
            // BoundaryListView
            // 
            this.BoundaryListView.CheckBoxes = true;
            this.BoundaryListView.LabelEdit = true;
            this.BoundaryListView.Location = new System.Drawing.Point(7, 66);
            this.BoundaryListView.Name = "listView1";
            this.BoundaryListView.Size = new System.Drawing.Size(163, 150);
            this.BoundaryListView.TabIndex = 5;
            this.BoundaryListView.UseCompatibleStateImageBehavior = false;
            this.BoundaryListView.View = System.Windows.Forms.View.SmallIcon;
            this.BoundaryListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.BoundaryListView_AfterLabelEdit);
            this.BoundaryListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.CheckChanged);
            this.BoundaryListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ItemMouseSelected);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Boundary Selection";
            // 
            // UIBoundarySelection
            // 
            this.ClientSize = new System.Drawing.Size(224, 241);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BoundaryListView);
            this.Controls.Add(this.ClearAllBoundaryButton);
            this.Controls.Add(this.ClearSelectedBoundaryButton);
            this.Controls.Add(this.DefineBoundaryRButton);
            this.Name = "UIBoundarySelection";
            this.MouseHover += new System.EventHandler(this.MouseHoverShowTips);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent; the two selection-based buttons start disabled
        /// there and are switched by EnableBoundaryCommands.
        /// </summary>
        private Label label1;
        private Button DefineBoundaryRButton;
        private Button ClearSelectedBoundaryButton;
        private Button ClearAllBoundaryButton;
        private System.ComponentModel.IContainer components;
        private ListView BoundaryListView;
        private Label label2;

        #endregion

    }
}
