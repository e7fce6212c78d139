/*
 * Keeps two list views, one for the SubD object and one for its reference mesh, in step with the
 * named selection sets stored on those objects' executives, and lets the user add, remove, rename
 * and show or hide sets from them. Each list item carries its set's NodeNumber in Tag, and every
 * handler finds the backing set again by that number rather than by list position. The lists are
 * rebuilt from the geometry after each add or remove, and the m_InUpdateUI flag tells the event
 * handlers to ignore the check and selection events that the rebuilding itself raises. Checking an
 * item shows or hides geometry: SubD sets go through the editor's hide and unhide commands, while
 * mesh sets hide or show faces directly by id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.IwGeometry;

namespace SolidWorksImporter
{
    public partial class UISelectionSetManager : FloatingWindow
    {
        /// <summary>
        /// The relative path to use for accessing face icon resources
        /// </summary>
        private const string faceKeyUri = "/Platform;component/Resources/face_select_24.png";

        /// <summary>
        /// The relative path to use for accessing edge icon resources
        /// </summary>
        private const string edgeKeyUri = "/Platform;component/Resources/edge_select_24.png";

        /// <summary>
        /// The relative path to use for accessing vertex icon resources
        /// </summary>
        private const string vertKeyUri = "/Platform;component/Resources/select_vertex_24.png";

        /// <summary>
        /// Raised while items are being filled in or a check is being reverted; setting
        /// ListViewItem.Checked raises ItemChecked, so without this flag those assignments would
        /// re-enter the handlers and send selection commands.
        /// </summary>
        private bool m_InUpdateUI = false;

        #region "properties"

        private AbstractGeomObject SubDObject
        {
            get
            {
                // Yields the edit object itself when it is a SubD, or the SubD whose reference
                // geometry is the mesh being edited; it can be null.
                return GetSubDObject();
            }
        }

        private AbstractGeomObject MeshObject
        {
            get
            {
                // Yields the edited mesh, or the edit object's reference geometry as a mesh; null
                // when neither applies.
                return GetMeshObject();
            }
        }

        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                // Can return null, so callers such as SnapGizmoOnSelection test it before use.
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();
                return mode;
            }
        }

        #endregion

        #region "constructors"

        public UISelectionSetManager(CheckBox linkedUIToggle)
            : base(linkedUIToggle)
        {
            // Must run first, because the list views that UpdateSelectionSetList fills are created
            // here.
            InitializeComponent();

            UpdateSelectionSetList();
            // The image list is attached after the items exist; each item stores only an
            // ImageIndex, which resolves against whatever list is attached when the item is drawn.
            InitBitmapHandler();
        }

        public UISelectionSetManager(CheckBox linkedUIToggle, int left, int top)
            : base(linkedUIToggle, left, top)
        {
            InitializeComponent();

            UpdateSelectionSetList();
            InitBitmapHandler();
        }

        #endregion

        #region "overrides"

        public override void InitializeOnShow()
        {
            //Force an update of the list, in case anything has changed since we last showed the dialog
            UpdateSelectionSetList();
            SetTabBasedOnEditObject();
            // The lists were just cleared and refilled, so no item is selected and nothing is left
            // for Remove to act on.
            removeButton.Enabled = false;
        }
        #endregion

        private void SetTabBasedOnEditObject()
        {
            AbstractGeomObject editObj = Global.GetEditObject();

            if (editObj != null)
            {
                // Only an exact VPGASubDObject picks the SubD tab; any other non-null edit object,
                // including a subclass, picks the reference mesh tab, and a null one leaves the
                // tab unchanged.
                if (editObj.GetType() == typeof(VPGASubDObject))
                {
                    this.selectionTabControl.SelectedTab = subdTabPage;
                }
                else
                {
                    this.selectionTabControl.SelectedTab = refMeshTab;
                }
            }
        }

        #region "Bitmap/icon handling"

        /// <summary>
        /// The bitmaps to use for image lists in the selection list view controls
        /// </summary>
        private enum IwImageIndex
        {
            /// <summary>
            /// Values must follow the order of the Images.Add calls in InitBitmapHandler: Face is
            /// 0, Edge is 1, Vertex is 2.
            /// </summary>
            Face,
            Edge,
            Vertex
        }

        /// <summary>
        /// Initialize an image list for the selection list view
        /// </summary>
        private void InitBitmapHandler()
        {
            ImageList il = new ImageList();
            // The ImageList scales each added bitmap to 16 by 16 pixels, whatever the icon's own
            // size.
            il.ImageSize = new Size(16, 16);

            // Create the image list
            Bitmap face = SwUtilities.ToWinFormsBitmapFromString(faceKeyUri);
            // Adding in the order face, edge, vertex makes each bitmap's position match its
            // IwImageIndex value.
            il.Images.Add(face);

            Bitmap edge = SwUtilities.ToWinFormsBitmapFromString(edgeKeyUri);
            il.Images.Add(edge);

            Bitmap vert = SwUtilities.ToWinFormsBitmapFromString(vertKeyUri);
            il.Images.Add(vert);

            // Assign the list to the ListView
            subdSelectionList.SmallImageList = il;
            // The same ImageList instance serves both list views.
            refMeshSelectionList.SmallImageList = il;
        }

        #endregion

        #region "helpers"

        /// <summary>
        /// Creates a new selection set using the current selection and adds it to the edit object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addSelectionSetButton_Click(object sender, EventArgs e)
        {
            AbstractGeomObject editObj = Global.GetEditObject();
            // Nothing happens unless there is an edit object whose current selection holds at
            // least one element.
            AbstractTopologySelection currentSet = editObj != null ? editObj.AbsExecutive.CurrentSelection : null;
            if (currentSet != null && currentSet.GetSelectedObjects().GetSize() > 0)
            {
                AbstractTopologySelection newSet = currentSet.Copy();
                // The candidate number starts at the current set count; with three existing sets
                // the first name tried is "selection_3", and if that is taken the loop tries
                // "selection_4", and so on.
                int nextSelSetID = editObj.AbsExecutive.SelectionSets.GetSize();

                // Create a unique name
                bool isValid = true;
                string preferredName = "";

                // Here isValid means "still searching"; it becomes false once ValidNewName accepts
                // a name, which ends the loop.
                while(isValid)
                {
                    preferredName = "selection_" + nextSelSetID.ToString();
                    if (!ValidNewName(preferredName))
                    {
                        nextSelSetID++;
                    }
                    else
                    {
                        isValid = false;
                    }
                }

                newSet.Name = preferredName;                

                // The new set goes on the edit object's executive, and the list is then rebuilt
                // from the geometry rather than patched.
                editObj.AbsExecutive.SelectionSets.Add(newSet);
                UpdateSelectionSetList();
                SetTabBasedOnEditObject();
            }
        }

        #region "list handlers"

        /// <summary>
        /// Updates the selection set lists from the graphic objects
        /// </summary>
        public void UpdateSelectionSetList(bool switchTabToSubd=false, bool switchTabToRefMesh=false)
        {
            // Items.Clear and the repopulation below raise selection and check events, which this
            // flag tells the handlers to ignore.
            m_InUpdateUI = true;

            subdSelectionList.Items.Clear();
            refMeshSelectionList.Items.Clear();

            // SubD sets are read first, then the mesh's; each call sends its sets to the list that
            // matches the object's exact type.
            AddSelectionSetsFromObject(this.SubDObject);
            AddSelectionSetsFromObject(this.MeshObject);

            // If both switches are true, the SubD tab wins.
            if (switchTabToSubd)
            {
                selectionTabControl.SelectedTab = subdTabPage;
            }
            else if (switchTabToRefMesh)
            {
                selectionTabControl.SelectedTab = refMeshTab;
            }

            m_InUpdateUI = false;
        }

        /// <summary>
        /// Add selection sets from specified geometry object
        /// </summary>
        private void AddSelectionSetsFromObject(AbstractGeomObject geom)
        {
            m_InUpdateUI = true;

            if (geom != null)
            {
                // Loop through all selection sets and make a list item entry for them
                for (int i = 0; i < geom.AbsExecutive.SelectionSets.GetSize(); i++)
                {
                    ListViewItem lvitem = null;

                    // Sets of an exact VPGASubDObject go to the SubD list; sets of any other
                    // geometry type go to the reference mesh list.
                    if (geom.GetType() == typeof(VPGASubDObject))
                    {
                        lvitem = subdSelectionList.Items.Add(
                            geom.AbsExecutive.SelectionSets[i].Name);
                    }
                    else
                    {
                        lvitem = refMeshSelectionList.Items.Add(
                            geom.AbsExecutive.SelectionSets[i].Name);
                    }

                    // NodeNumber is the key every handler uses to find this set again, since list
                    // positions and set indices can differ after a removal.
                    lvitem.Tag = geom.AbsExecutive.SelectionSets[i].NodeNumber;
                    // The checkbox mirrors the set's IsVisible flag; this assignment raises
                    // ItemChecked, which is ignored because the flag is raised.
                    lvitem.Checked = geom.AbsExecutive.SelectionSets[i].IsVisible;

                    // Matching is on exact type. MeshFaceSelection shares the face icon, and any
                    // other selection type keeps the default ImageIndex of -1, so it shows no
                    // icon.
                    if (geom.AbsExecutive.SelectionSets[i].GetType() == typeof(PolyFaceSelection))
                    {
                        lvitem.ImageIndex = (int)IwImageIndex.Face;
                    }
                    else if (geom.AbsExecutive.SelectionSets[i].GetType() == typeof(PolyEdgeSelection))
                    {
                        lvitem.ImageIndex = (int)IwImageIndex.Edge;
                    }
                    else if (geom.AbsExecutive.SelectionSets[i].GetType() == typeof(PolyVertexSelection))
                    {
                        lvitem.ImageIndex = (int)IwImageIndex.Vertex;
                    }
                    else if (geom.AbsExecutive.SelectionSets[i].GetType() == typeof(MeshFaceSelection))
                    {
                        lvitem.ImageIndex = (int)IwImageIndex.Face;
                    }
                }
            }

            m_InUpdateUI = false;
        }

        #endregion

        /// <summary>
        /// Executes when the selected selection set changes, via selection or right-click capabilities
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subdSelectionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Ignore selections in the list view when we are call the update routine
            // in an `about to fire a event` state.
            if (m_InUpdateUI)
            {
                // Events raised while the list is rebuilt must not select a set in the model.
                return;
            }

            // A change that leaves nothing selected, such as clicking empty space, disables Remove
            // and does nothing else.
            if (subdSelectionList.SelectedItems.Count == 0)
            {
                this.removeButton.Enabled = false;
                return;
            }

            this.removeButton.Enabled = true;

            // MultiSelect is off, so this is the only selected item.
            ListViewItem item = subdSelectionList.SelectedItems[0];

            SetSelectionSet(item);
            // Selecting the set first lets the gizmo snap to the newly selected elements.
            SnapGizmoOnSelection();
        }

        /// <summary>
        /// Executes when the selected selection set changes, via selection or right-click capabilities
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refMeshSelectionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Ignore selections in the list view when we are call the update routine
            // in an `about to fire a event` state.
            if (m_InUpdateUI)
            {
                // Same guard as the SubD list: rebuild events are ignored.
                return;
            }

            if (refMeshSelectionList.SelectedItems.Count == 0)
            {
                this.removeButton.Enabled = false;
                return;
            }

            this.removeButton.Enabled = true;

            ListViewItem item = refMeshSelectionList.SelectedItems[0];

            // Makes the chosen set the active selection, then moves the gizmo onto it.
            SetSelectionSet(item);
            SnapGizmoOnSelection();
        }

        #region "core functionality"

        /// <summary>
        /// Finds the set with the item's NodeNumber among the edit object's selection sets, copies
        /// the checkbox state into IsVisible, makes the set the current selection through a
        /// SelectionCmd, and redraws. It returns true only if a matching set has at least one
        /// selected element, and false for a null item, no match or an empty set.
        /// </summary>
        private bool SetSelectionSet(ListViewItem item)
        {
            bool vertsSelected = false;

            if (item != null)
            {
                // Tag holds the NodeNumber that AddSelectionSetsFromObject stored.
                int targetID = (int)item.Tag;

                AbstractGeomObject editObj = Global.GetEditObject();

                // The loop has no break, so every set sharing the target NodeNumber is processed.
                for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
                {
                    AbstractTopologySelection selSet = editObj.AbsExecutive.SelectionSets[i];

                    if (selSet.NodeNumber == targetID)
                    {
                        selSet.IsVisible = item.Checked;

                        // See if the selection set is valid for this edit object
                        SelectionCmd selCmd = new SelectionCmd(editObj.AbsExecutive, selSet);
                        selCmd.Send();

                        // Check if any verts are selected
                        if (selSet.GetSelectionCount() > 0)
                        {
                            vertsSelected = true;
                        }

                        // Invalidating both graphics passes before repainting makes the views
                        // redraw the new selection.
                        editObj.Invalidate(ValidationTypes.Graphics | ValidationTypes.FinalGraphics);
                        Global.RepaintAllViews();
                    }
                }
            }

            return vertsSelected;
        }

        /// <summary>
        /// Snaps the gizmo placement on the selected verts and /or edges
        /// </summary>
        private void SnapGizmoOnSelection()
        {
            VPGASubObjectSelectionCmdMode selMode = SelectionMode;
            if (selMode != null)
            {
                selMode.SnapGizmoPlacementToSelection(false, false);
            }
        }

        /// <summary>
        /// Executes when the user checks/unchecks a listview item to change visibility
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subdSelectionList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Events arriving while the flag is raised, or while the list has no focused item, are
            // skipped.
            if (m_InUpdateUI || subdSelectionList.FocusedItem == null)
            {
                return;
            }

            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }

            // Selects the set first, so the hide or unhide command that follows acts on that set's
            // elements.
            bool vertsSelected = SetSelectionSet(item);

            // Checking runs UnhideSelected and unchecking runs Hide, both on the selection just
            // made.
            if (vertsSelected)
            {
                if (item.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UnhideSelected);
                }
                else
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Hide);
                }
            }
            else
            {
                //revert the check
                m_InUpdateUI = true;
                // The set is missing or empty, so the checkbox goes back; the flag stops this
                // assignment from re-entering the handler.
                item.Checked = !item.Checked;
                m_InUpdateUI = false;
            }
        }

        /// <summary>
        /// Executes when the user checks/unchecks a listview item to change visibility
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refMeshSelectionList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Same guards as the SubD handler.
            if (m_InUpdateUI || refMeshSelectionList.FocusedItem == null)
            {
                return;
            }

            ListViewItem item = e.Item;
            if (item == null)
            {
                return;
            }

            VPGAMeshObject meshObj = this.MeshObject as VPGAMeshObject;

            // Without a reference mesh there are no faces to show or hide, so the checkbox keeps
            // its new state unchanged.
            if (meshObj == null)
            {
                return;
            }

            Mesh mesh = meshObj.Mesh;

            // Get face id's associated with selection object

            IwTArray<int> faceIds = new IwTArray<int>();
            bool found = false;

            for (int i = 0; i < meshObj.AbsExecutive.SelectionSets.GetSize(); i++)
            {
                // The first set whose NodeNumber matches supplies the face ids and gets its
                // IsVisible updated; the break skips any later duplicates.
                if (meshObj.AbsExecutive.SelectionSets[i].NodeNumber == (int)item.Tag)
                {
                    faceIds = meshObj.AbsExecutive.SelectionSets[i].GetSelectedIds();
                    meshObj.AbsExecutive.SelectionSets[i].IsVisible = item.Checked;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                try
                {
                    // Apply them...
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    bool needToUpdateMeshes = false;
                    if (item.Checked)
                    {
                        // Checking shows the set's faces and unchecking hides them; both paths
                        // flag the mesh for a rebuild.
                        meshObj.ShowFacesUsingIds(faceIds);
                        needToUpdateMeshes = true;
                    }
                    else
                    {
                        meshObj.HideGivenFacesUsingIds(faceIds);
                        needToUpdateMeshes = true;
                    }

                    if (needToUpdateMeshes)
                    {
                        // Force update
                        meshObj.ForceFullUpdate();
                        meshObj.Invalidate(ValidationTypes.Graphics | ValidationTypes.FinalGraphics);
                        meshObj.UpdateMeshes();

                        SubdivisionEditor.Addin.SubDEditor.Redraw();
                    }
                }
                finally
                {
                    // In finally, so an exception during the face update still restores the normal
                    // cursor.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                //revert the check
                m_InUpdateUI = true;
                // No matching set was found, so the check is undone with the flag raised to keep
                // this handler from running again.
                item.Checked = !item.Checked;
                m_InUpdateUI = false;
            }
        }

        /// <summary>
        /// Executes when the user clicks the remove button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeButton_Click(object sender, EventArgs e)
        {
            // The open tab decides which list and which geometry object the removal applies to.
            if (this.selectionTabControl.SelectedTab == this.subdTabPage)
            {
                if (subdSelectionList.SelectedItems.Count == 0)
                {
                    return;
                }

                ListViewItem item = subdSelectionList.SelectedItems[0];
                if (item != null)
                {
                    int targetID = (int)item.Tag;

                    AbstractGeomObject editObj = this.SubDObject;

                    if (editObj != null)
                    {
                        for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
                        {
                            if (editObj.AbsExecutive.SelectionSets[i].NodeNumber == targetID)
                            {
                                // Only the first set with the target NodeNumber is removed;
                                // returning right away stops the loop from running on with indices
                                // that RemoveAt has just shifted.
                                editObj.AbsExecutive.SelectionSets.RemoveAt(i);
                                // Rebuilding the list drops the removed item and leaves nothing
                                // selected.
                                UpdateSelectionSetList();
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                if (refMeshSelectionList.SelectedItems.Count == 0)
                {
                    return;
                }

                ListViewItem item = refMeshSelectionList.SelectedItems[0];
                if (item != null)
                {
                    int targetID = (int)item.Tag;

                    AbstractGeomObject editObj = this.MeshObject;

                    if (editObj != null)
                    {
                        for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
                        {
                            if (editObj.AbsExecutive.SelectionSets[i].NodeNumber == targetID)
                            {
                                // Same removal as the SubD branch, applied to the mesh's sets.
                                editObj.AbsExecutive.SelectionSets.RemoveAt(i);
                                UpdateSelectionSetList();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Executes when the user changes a selection set name in the label edit box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subdSelectionList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Rejects an unchanged or cancelled edit (null Label), an empty name, or a name
            // already used on the edit object; the list keeps its old text in each case.
            if (!ValidNewName(e))
                return;

            // e.Item is the index of the edited item in this list.
            ListViewItem item = subdSelectionList.Items[e.Item];
            string newName = e.Label.ToString();

            int targetID = (int)item.Tag;

            AbstractGeomObject editObj = this.SubDObject;

            for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
            {
                if (editObj.AbsExecutive.SelectionSets[i].NodeNumber == targetID)
                {
                    // The new name is written to the SubD's set; the list already shows it because
                    // the edit was not cancelled.
                    editObj.AbsExecutive.SelectionSets[i].Name = newName;
                    return;
                }
            }
        }

        /// <summary>
        /// Executes when the user changes a selection set name in the label edit box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refMeshSelectionList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Same name checks as the SubD list.
            if (!ValidNewName(e))
                return;

            ListViewItem item = refMeshSelectionList.Items[e.Item];
            string newName = e.Label.ToString();

            int targetID = (int)item.Tag;

            AbstractGeomObject editObj = this.MeshObject;

            for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
            {
                if (editObj.AbsExecutive.SelectionSets[i].NodeNumber == targetID)
                {
                    // The rename is stored on the mesh's set with the matching NodeNumber.
                    editObj.AbsExecutive.SelectionSets[i].Name = newName;
                    return;
                }
            }
        }

        #endregion

        #endregion

        private void refMeshSelectionList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Moves keyboard focus to this list before its label edit box opens.
            this.refMeshSelectionList.Focus();
        }

        private void subdSelectionList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Same as the reference mesh list: the SubD list takes focus before editing.
            this.subdSelectionList.Focus();
        }

        private VPGAMeshObject GetMeshObject()
        {
            VPGAMeshObject meshObj = null;

            AbstractGeomObject editObj = Global.GetEditObject();

            if (editObj == null)
            {
                return null;
            }

            // Only an exact VPGAMeshObject counts as the edited mesh; any other edit object gives
            // its ReferenceGeometry if that is a mesh, otherwise null.
            if (editObj.GetType() == typeof(VPGAMeshObject))
            {
                meshObj = editObj as VPGAMeshObject;
            }
            else
            {
                meshObj = editObj.ReferenceGeometry as VPGAMeshObject;
            }

            return meshObj;
        }

        /// <summary>
        /// Finds the subdivision object associated with the current edit object
        /// </summary>
        /// <returns></returns>
        private VPGASubDObject GetSubDObject()
        {
            VPGASubDObject subdObj = null;
            VPGAMeshObject meshObj = null;

            AbstractGeomObject editObj = Global.GetEditObject();

            if (editObj == null)
            {
                return null;
            }

            // When a mesh is being edited, the SubD has to be found among the open graphic
            // objects.
            if (editObj.GetType() == typeof(VPGAMeshObject))
            {
                meshObj = editObj as VPGAMeshObject;

                // Looks for the subdivision object whose reference geometry is the mesh being
                // edited. Children that are not VPGASubDObject are skipped.
                foreach (object item in Global.OpenContext.GraphicObjContainer.Children)
                {
                    VPGASubDObject child = item as VPGASubDObject;
                    if (child != null && child.ReferenceGeometry == meshObj)
                    {
                        subdObj = child;
                        break;
                    }
                }
            }
            else
            {
                // Any edit object that is neither an exact mesh nor a SubD gives null here.
                subdObj = editObj as VPGASubDObject;
            }

            return subdObj;
        }

        /// <summary>
        /// Adds to the string check the LabelEdit rules: a null Label fails without cancelling,
        /// while a rejected name sets CancelEdit so the list view keeps the old text.
        /// </summary>
        private bool ValidNewName(LabelEditEventArgs e)
        {
            // Name makes sense?
            if (e.Label == null)
                return false;

            // Valid modifications?
            bool isValid = ValidNewName(e.Label);

            if (!isValid)
            {
                e.CancelEdit = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// A name is accepted only if it is not empty and does not exactly equal, case included,
        /// the name of any selection set on the current edit object; "Selection_1" and
        /// "selection_1" both pass against each other.
        /// </summary>
        private bool ValidNewName(string name)
        {
            if (name == "")
            {
                return false;
            }

            AbstractGeomObject editObj = Global.GetEditObject();

            for (int i = 0; i < editObj.AbsExecutive.SelectionSets.GetSize(); i++)
            {
                if (editObj.AbsExecutive.SelectionSets[i].Name == name)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
