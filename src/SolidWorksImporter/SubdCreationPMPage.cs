using teltazo.subdivisioninterfaces.ui;
using TeltaZo.Platform;
using TeltaZo.Platform.Primitives;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    /// <summary>
    /// Property manager page used for placing primitives in SolidWorks.
    /// </summary>
    [CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    public class SubdCreationPMPage : UserPMPage2
    {
        #region IDs

        /// <summary>
        /// The sketch selection group in this page.
        /// </summary>
        public int sketchSelectionGroupID = 108;

        /// <summary>
        /// The sketch selection list in the form.
        /// </summary>
        public int sketchSelectionListID = 110;

        /// <summary>
        /// The surface selection list for this form
        /// </summary>
        public int surfaceSelectionListID = 114;

        /// <summary>
        /// The form the sketch options will be placed in.
        /// </summary>
        public int baseOptionsGroupID = 106;

        /// <summary>
        /// The root control id for the sketch options form
        /// </summary>
        public int baseOptionsFormID = 107;

        /// <summary>
        /// The sketch selection group used when selecting a plane
        /// </summary>
        public int planeSelectionGroupID = 112;

        /// <summary>
        /// The selection box used for plane selection
        /// </summary>
        public int planeSelectionBoxID = 113;

        /// <summary>
        /// The property manager page group for viewing options 
        /// </summary>
        public int viewingGroupID = 115;

        /// <summary>
        /// The root form id for viewing form
        /// </summary>
        public int viewingFormID = 116;
        #endregion


        #region members


        /// <summary>
        /// Property manager object used to create this page.
        /// </summary>
        public IPropertyManagerPage2 SubdCreationPropertyPage;

        /// <summary>
        /// Empty control used as the form parent.
        /// </summary>
        public UIEmptyParent baseForm;

        /// <summary>
        /// IPMP group associated with sketch selection
        /// </summary>
        IPropertyManagerPageGroup sketchSelectionGroup;

        /// <summary>
        /// Selection control used to pick sketches.
        /// </summary>
        IPropertyManagerPageSelectionbox sketchSelectionList;

        /// <summary>
        /// Selection control used to pick surfaces
        /// </summary>
        public IPropertyManagerPageSelectionbox surfaceSelectionList;

        /// <summary>
        /// IPMP group associated with baseOptionsForm
        /// </summary>
        IPropertyManagerPageGroup baseOptionsGroup;

        /// <summary>
        /// The panel displayed when the handler is creating a primitive
        /// </summary>
        public UISketchOptionsGroup sketchOptions;

        /// <summary>
        /// Property manager page object containing the sketch options.
        /// </summary>
        IPropertyManagerPageWindowFromHandle baseOptionsForm;

        /// <summary>
        /// The property manger group used for plane selection
        /// </summary>
        IPropertyManagerPageGroup planeSelectionGroup;

        /// <summary>
        /// The Selection box within the plane selection group
        /// </summary>
        IPropertyManagerPageSelectionbox planeSelectionBox;

        /// <summary>
        /// The property manager group used for viewing options
        /// </summary>
        public IPropertyManagerPageGroup viewingGroup;

        /// <summary>
        /// The panel for viewing options
        /// </summary>
        public UIViewingGroup viewing;

        /// <summary>
        /// The form used for viewing options
        /// </summary>
        IPropertyManagerPageWindowFromHandle viewingForm;

        /// <summary>
        /// The current primitive options
        /// </summary>
        UIPrimitiveBase primitiveOptions;

        /// <summary>
        /// Determines if the handler is expecting a sketch
        /// </summary>
        public bool expectingSketch;


        /// <summary>
        /// Determines whether we need to show the sketch selector
        /// </summary>
        private bool m_showSketchSelector;


        /// <summary>
        /// Determines whether we need to show the sketch selection control
        /// </summary>
        public bool ShowSketchSelector
        {
            get { return m_showSketchSelector; }
        }

        /// <summary>
        /// Automatically shows the surface selector for CreateFromSurface
        /// </summary>
        private bool m_showSurfaceSelector;

        /// <summary>
        /// Gets whether we need to show the surface selector
        /// </summary>
        public bool ShowSurfaceSelector
        {
            get { return m_showSurfaceSelector; }
        }
        /// <summary>
        /// Determines whether we need to show the plane selector for CreateFromPlane
        /// </summary>
        private bool m_showPlaneSelector;

        /// <summary>
        /// Determines whether a primitive is currently being created
        /// </summary>
        public bool IsCreating;
        #endregion
        #region constructor
        /// <summary>
        /// Constructor, a new page is always created per-mod doc. Other wise the 
        /// event handlers get funky.
        /// </summary>    
        public SubdCreationPMPage()
        {
            // The culture is set before any page strings are read, so the CommandStrings resources
            // load in the language chosen in the global options. A failure here is ignored and the
            // thread's current culture stays in place.
            try
            {
                Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
            }
            catch (Exception) { }

            // Every link in this chain can be null when no document is open or no edit context
            // exists. In that case the width adjustment is skipped entirely.
            if (SubdivisionEditor.Addin != null && SubdivisionEditor.Addin.ActiveModDoc != null && TeltaZo.Platform.Global.OpenContext != null)
            {
                EditSubdPMPage page = TeltaZo.Platform.Global.OpenContext.UserPage as EditSubdPMPage;
                if (page != null)
                {
                    // A selection group is built here only when the edit page has none, so its
                    // controls can be measured. It is set back to null afterwards so the edit
                    // page's state is left as it was.
                    bool weCreatedIt = false;
                    if (page.selGroup == null)
                    {
                        page.selGroup = new UISelectionGroup();
                        weCreatedIt = true;
                    }
                    // Minimum feature manager width needed to fit the selection group's vertex
                    // radio button plus about 1.1 more of its widths. For example, X = 10 and
                    // Width = 80 give 10 + (int)168.0 = 178 pixels.
                    int width = page.selGroup.vertRadio.Location.X + (int)(2.1 * page.selGroup.vertRadio.Width);
                    int seWidth = SubdivisionEditor.Addin.ActiveModDoc.GetFeatureManagerWidth();
                    // The panel is only ever widened, never narrowed. A user who already made it
                    // wider keeps that width.
                    if (seWidth < width)
                    {
                        SubdivisionEditor.Addin.ActiveModDoc.SetFeatureManagerWidth(width);
                    }
                    if (weCreatedIt)
                    {
                        page.selGroup = null;
                    }
                }
            }
        }
        #endregion

        #region SetupControls
        /// <summary>
        /// Creates the individual property manager page controls.
        /// </summary>   
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1806:DoNotIgnoreMethodResults", MessageId = "SubdCreationPropertyPage.AddGroupBox(System.Int32,System.String,System.Int32,System.Int32)"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        protected override void AddControls()
        {
            // general purpose value to hold the control type
            Int16 icon = -1;
            // general purpose value to hold the control alignment
            Int16 style = -1;
            // general purpose value to hold group and control options
            int width = -1;

            // Source Mesh Selection
            width = 12;

            // The sketch and surface selectors share one group field and one group ID, so at most
            // one of them is ever added. If both flags are set, the sketch selector wins and the
            // surface block below is skipped.
            if (sketchSelectionGroup == null && m_showSketchSelector)
            {
                sketchSelectionGroup = (IPropertyManagerPageGroup)SubdCreationPropertyPage.AddGroupBox(sketchSelectionGroupID, CommandStrings.UISubDCreatPMP_SketchSel, width);
                width = 3;
                style = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_Indent;
                icon = (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;

                sketchSelectionList = (IPropertyManagerPageSelectionbox)sketchSelectionGroup.AddControl(sketchSelectionListID, icon, CommandStrings.UISubDCreatPMP_SketchList, style, width, CommandStrings.UISubDCreatPMP_SketchList);

                // The filter array is handed over as an Object so the COM call receives it as a
                // variant array of selection types.
                swSelectType_e[] filter = new swSelectType_e[5];
                filter[0] = swSelectType_e.swSelSKETCHES;
                filter[1] = swSelectType_e.swSelSKETCHSEGS;
                filter[2] = swSelectType_e.swSelEXTSKETCHSEGS;
                filter[3] = swSelectType_e.swSelSKETCHPOINTS;
                filter[4] = swSelectType_e.swSelEXTSKETCHPOINTS;
                Object Names = null;
                Names = filter;

                // our control has already been added to the form, set some parameters on it now
                sketchSelectionList.AllowMultipleSelectOfSameEntity = false;
                // Only one sketch entity can be held at a time. Picking another replaces the
                // current one.
                sketchSelectionList.SingleEntityOnly = true;
                sketchSelectionList.Height = 25;
                sketchSelectionList.SetSelectionFilters(Names);
            }

            // This block only runs when no sketch group was added. So width still holds the group
            // value of 12 here, not the control value of 3.
            if (sketchSelectionGroup == null && m_showSurfaceSelector)
            {
                sketchSelectionGroup = (IPropertyManagerPageGroup)SubdCreationPropertyPage.AddGroupBox(sketchSelectionGroupID, "Surface Selection Set", width);
                width = 3;
                style = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_Indent;
                icon = (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;

                surfaceSelectionList = (IPropertyManagerPageSelectionbox)sketchSelectionGroup.AddControl(surfaceSelectionListID, icon, "Surface Selection Set", style, width, "Surface Selection Set");

                swSelectType_e[] filter = new swSelectType_e[1];
                filter[0] = swSelectType_e.swSelFACES;
                Object Names = null;
                Names = filter;

                // our control has already been added to the form, set some parameters on it now
                surfaceSelectionList.AllowMultipleSelectOfSameEntity = false;
                // Unlike the sketch and plane boxes, this box accepts several faces at once. The
                // extra height gives room to list them.
                surfaceSelectionList.SingleEntityOnly = false;
                surfaceSelectionList.Height = 60;
                surfaceSelectionList.SetSelectionFilters(Names);
            }


            //add the empty form to hold the primitive options
            width = 12;
            // Every group and control is guarded by a null check. Calling this again for the same
            // page instance therefore adds nothing twice, and controls created earlier keep their
            // IDs.
            if (baseOptionsGroup == null)
            {
                baseOptionsGroup = (IPropertyManagerPageGroup)SubdCreationPropertyPage.AddGroupBox(baseOptionsGroupID, CommandStrings.UISubDCreatPMP_BaseOptions, width);
                width = 3;
                style = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
                icon = (short)swPropertyManagerPageControlType_e.swControlType_WindowFromHandle;

                baseOptionsForm = (IPropertyManagerPageWindowFromHandle)baseOptionsGroup.AddControl(baseOptionsFormID, icon, CommandStrings.UISubDCreatPMP_BaseOptions, style, width, CommandStrings.UISubDCreatPMP_BaseOptions);
                baseOptionsForm.Height = 150;
                
                
            }

            // The plane group is only added while the plane flag is set. Once added, it stays,
            // because its field is never reset to null in this class.
            if (planeSelectionGroup == null && m_showPlaneSelector)
            {
                width = 12;
                planeSelectionGroup = (IPropertyManagerPageGroup)SubdCreationPropertyPage.AddGroupBox(planeSelectionGroupID, CommandStrings.UISubDCreatPMP_CreatPlane, width);
                width = 3;
                style = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_Indent;
                icon = (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;

                planeSelectionBox = (IPropertyManagerPageSelectionbox)planeSelectionGroup.AddControl(planeSelectionBoxID, icon, CommandStrings.UISubDCreatPMP_CreatPlaneSel, style, width, CommandStrings.UISubDCreatPMP_CreatPlaneSel);

                swSelectType_e[] filter = new swSelectType_e[1];
                filter[0] = swSelectType_e.swSelDATUMPLANES;
                Object Names = null;
                Names = filter;

                // our control has already been added to the form, set some parameters on it now
                planeSelectionBox.AllowMultipleSelectOfSameEntity = false;
                planeSelectionBox.SingleEntityOnly = true;
                planeSelectionBox.Height = 25;
                planeSelectionBox.SetSelectionFilters(Names);
            }
            //Add Viewing options Group
            if (viewingGroup == null)
            {
                // The viewing group and its form are always added, whatever selectors were
                // requested.
                width = 12;
                viewingGroup = (IPropertyManagerPageGroup)SubdCreationPropertyPage.AddGroupBox(viewingGroupID, CommandStrings.PMP_Viewing, width);
            }

            //Add viewing options properties
            if (viewingForm == null)
            {
                //add the empty form to hold the viewing options
                style = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
                width = 3;
                icon = (short)swPropertyManagerPageControlType_e.swControlType_WindowFromHandle;
                viewingForm = (IPropertyManagerPageWindowFromHandle)viewingGroup.AddControl(viewingFormID, icon, CommandStrings.PMP_Viewing, style, width, CommandStrings.PMP_ViewingOptions);
                viewingForm.Height = 52;
            }
        }

        /// <summary>
        /// Creates the property manager page and adds its controls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassing(Out/Ref)TypeParametersWhereAppropriate", MessageId = "0"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1806:DoNotIgnoreMethodResults", MessageId = "SubdivisionEditor.Addin.iSwApp.CreatePropertyManagerPage(System.String,System.Int32,SolidWorks.Interop.sldworks.IPropertyManagerPageHandler,System.Int32@)")]
        protected override void CreatePropertyManagerPage()
        {
            int err = 0;

            // The page gets only OK and Cancel buttons, combined as a bit mask.
            int options = (int)
                (swPropertyManagerPageOptions_e.swPropertyManagerOptions_OkayButton |
                swPropertyManagerPageOptions_e.swPropertyManagerOptions_CancelButton);

            // The handler is created once and reused. Later calls keep the same handler and
            // whatever state it holds.
            if (null == handler)
            {
                //hook up our instance of the event handler
                handler = new SubdCreationPMPHandler();
            }

            //Create the property page options object
            if (null == SubdCreationPropertyPage)
            {
                // The property manager page object is created only once per instance. Later calls
                // reuse it and only run AddControls again.
                SubdCreationPropertyPage = (IPropertyManagerPage2)SubdivisionEditor.Addin.iSwApp.CreatePropertyManagerPage(CommandStrings.UIPrim_Lbl_CreateFromSketch, options, handler, ref err);
            }

            //Add the controls to the property page
            if ((null != SubdCreationPropertyPage) && (err == (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay))
            {
                try
                {
                    AddControls();
                }
                catch (Exception e)
                {
                    // Exceptions while adding controls are shown to the user and not rethrown. The
                    // caller then carries on and shows whatever controls were created.
                    SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(e.Message, 0, 0);
                }
            }
        }


        /// <summary>
        /// New method that shows both UIs that are a part of the PMP. The ConvertToPropertyPageOption method
        /// is expecting a long so we need to cast the handle to 64bit, if not the PMP will show a graphics
        /// window instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassing(Out/Ref)TypeParametersWhereAppropriate", MessageId = "0"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override void Show()
        {
            // These flags are set before the null check, so they take effect even when there is no
            // page to show.
            SubdivisionEditor.IsInPreEditing = true;
            DocViewHandler.PreventUndoRedoKeys = true;

            // Disable shadows while in FEMC mode.
            SwUtilities.DisableSwShadows();

            // Error check to make sure we did not just crash out of FEMC mode and we should reopen the thing
            if (SubdCreationPropertyPage != null)
            {
                //Show the base form
                if (baseForm == null)
                {
                    baseForm = new UIEmptyParent();
                }

                // Layout is forced before the handle is handed to the page, so the native window
                // exists and is sized when it is embedded.
                baseForm.PerformLayout();

                //cast our handle to this winform to a 64bit handle to fix ConvertToPropertyPageOption error
                if (baseOptionsForm != null)
                {
                    // The handle is passed as 64 bits, as the summary explains. A narrower value
                    // makes the page show a graphics window instead of this form.
                    baseOptionsForm.SetWindowHandlex64(baseForm.Handle.ToInt64());
                }

                // The viewing panel is created once and kept. Later calls embed the same instance
                // again.
                if (viewing == null)
                {
                    viewing = new UIViewingGroup();
                }

                if (viewingForm != null)
                {
                    viewingForm.SetWindowHandlex64(viewing.Handle.ToInt64());
                }

                //Actually show the PMP 
                //(Last operation since we don't get visiblilty checks)
                SubdCreationPropertyPage.Show2(0);
            }
        }
        #endregion

        /// <summary>
        /// Enables the green check box depending on the value of the enabled parameter.
        /// </summary>
        /// <param name="enable">True to enable, false to disable</param>
        public void SetGreenCheck(bool enable = true)
        {
            SubdCreationPropertyPage.EnableButton(1, enable);
        }

        /// <summary>
        /// Setups the UI for editing a sketch.
        /// </summary>
        /// <param name="subD">The subdivision surface object.</param>
        public void SetSketch(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                // InitPrimitive clears the host form's controls first, so only the new options
                // panel is shown.
                InitPrimitive("SubD From Sketch");

                primitiveOptions = new UISketchOptionsGroup(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();

                // This tells the handler that the next selection is the sketch for this SubD.
                expectingSketch = true;

                //suppress showing selected sketches
                handler.SuppressSelectedSketch = true;

                SetPickSketchMessage();
            }
        }

        /// <summary>
        /// Setups the UI for editing a sketch.
        /// </summary>
        /// <param name="subD">The subdivision surface object.</param>
        public void SetConstrainedSketch(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive("Constrained SubD From Sketch");

                primitiveOptions = new UICreateConstrainedFromSketch(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();

                SetPickSketchMessage();
            }
        }

        /// <summary>
        /// Setups the UI for editing a surface.
        /// </summary>
        /// <param name="subD">The subdivision surface object.</param>
        public void SetSurfaceConversion(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive("Surface Conversion");

                primitiveOptions = new UISurfaceConversion(subD);
                // Sets the handler flag before the surface options panel is shown.
                SetBodyShowOnGreenCheck(true);
                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();

                SetSurfaceMessage();
            }
        }

        /// <summary>
        /// Sets the option to show a selected body on green check (all faces except selected faces are made suppressed for display).
        /// </summary>
        /// <param name="state">True to show the body.</param>
        public void SetBodyShowOnGreenCheck(bool state)
        {
            handler.ShowSelectedBodyOnGreenCheck = state;
        }

        /// <summary>
        /// Clears the history and sets the UI for editing the specified primitive.
        /// </summary>
        /// <param name="primName">The primitive name.</param>
        private void InitPrimitive(string primName)
        {
            if (baseForm != null)
            {
                // The handler is flagged as creating a primitive before any options panel is
                // added.
                handler.CreatingPrimitive = true;
                baseForm.Controls.Clear();

                // The group caption and page title are built from the primitive name. For a box,
                // this gives the box text followed by a space and the options text.
                baseOptionsGroup.Caption = primName + " " + CommandStrings.OptionsText;
                SubdCreationPropertyPage.Title = CommandStrings.Create + " " + primName;
            }
        }

        /// <summary>
        /// Setups the UI for editing the radial symmetry primitive.
        /// </summary>
        /// <param name="subD">The subD.</param>
        public void SetRadialSymmetry(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                // No InitPrimitive call is made here. The host form is not cleared, and the
                // options object already held in primitiveOptions is added to it as is.
                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Setups the UI for editing the cube primitive.
        /// </summary>
        /// <param name="subD">The subDdivision surface.</param>
        public void SetCube(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive(CommandStrings.BoxText);

                primitiveOptions = new UIPrimitiveCube(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Setups the UI for editing the torus primitive.
        /// </summary>
        /// <param name="subD">The subDdivision surface.</param>
        public void SetTorus(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive(CommandStrings.TorusText);

                primitiveOptions = new UIPrimitiveTorus(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Setups the UI for editing the cone primitive.
        /// </summary>
        /// <param name="subD">The subDdivision surface.</param>
        public void SetCone(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive(CommandStrings.ConeText);

                primitiveOptions = new UIPrimitiveCone(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Setups the UI for editing the plane primitive.
        /// </summary>
        /// <param name="subD">The subDdivision surface.</param>
        public void SetPlane(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive(CommandStrings.PlanarSurface);

                primitiveOptions = new UIPrimitivePlane(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Setups the UI for editing the cylinder primitive.
        /// </summary>
        /// <param name="subD">The subDdivision surface.</param>
        public void SetCylinder(VPGASubDObject subD)
        {
            if (baseForm != null)
            {
                InitPrimitive(CommandStrings.CylinderText);

                primitiveOptions = new UIPrimitiveCylinder(subD);

                baseForm.Controls.Add(primitiveOptions);
                baseForm.Show();
            }
        }

        /// <summary>
        /// Changes the primitive placement.
        /// </summary>     
        public void SetPrimitivePlacement()
        {
            // The placement change is passed on only while a primitive is being created and an
            // options panel exists. Otherwise the call does nothing.
            if (baseForm != null && IsCreating && primitiveOptions != null)
            {
                primitiveOptions.SetPlane();
            }
        }

        /// <summary>
        /// Notifies the options of a change in the selected sketch.
        /// </summary>
        public void SetSketchChanged()
        {
            // The same guard applies here, so sketch changes that arrive after CloseSelectors are
            // ignored.
            if (baseForm != null && IsCreating && primitiveOptions != null)
            {
                primitiveOptions.SetSketch();
            }
        }

        /// <summary>
        /// Notifies the options of a change in sampled surface.
        /// </summary>
        public void SetSurfaceChanged(int count)
        {
            // The count is passed to the options panel unchanged. This happens only while a
            // primitive is being created.
            if (baseForm != null && IsCreating && primitiveOptions != null)
            {
                primitiveOptions.SampleSurface(count);
            }
        }

        /// <summary>
        /// Sets the index from scrolling (PPE trigged event)
        /// </summary>
        /// <param name="index"></param>
        public void SetSurfaceSelectionIndex(int index)
        {
            if (baseForm != null && IsCreating && primitiveOptions != null)
            {
                (primitiveOptions as UISurfaceConversion).SetSelectedIndex(index);
            }
        }

        /// <summary>
        /// Sets the message in the pmp telling the user to pick a sketch.
        /// </summary>
        public void SetPickSketchMessage()
        {
            // All three prompt messages use the same visibility and importance arguments (4 and
            // 1). Only the text differs between them.
            SubdCreationPropertyPage.SetMessage3(CommandStrings.PickSketchDialog, 4,
                                                 1, CommandStrings.PMP_ActionRequired);
        }

        /// <summary>
        /// Sets the message in the pmp telling the user to pick a type of primitive.
        /// </summary>
        public void SetPrimitiveMessage()
        {
            SubdCreationPropertyPage.SetMessage3(CommandStrings.SetPrimitiveDialog, 4,
                                                 1, CommandStrings.PMP_ActionRequired);
        }

        /// <summary>
        /// Sets the message in the pmp telling the user to pick a surface.
        /// </summary>
        public void SetSurfaceMessage()
        {
            String text = "Pick a SolidWorks Surface to convert to SubD.  Hit the green check to begin editing.";
            SubdCreationPropertyPage.SetMessage3(text, 4,
                                                 1, CommandStrings.PMP_ActionRequired);
        }

        /// <summary>
        /// Replaces the message in the pmp with the closed message.
        /// </summary>
        /// <param name="setupPagesForSelection">Not used.</param>
        public void ClearPageMessage(bool setupPagesForSelection = true)
        {
            // The closed message uses different arguments (2 and 2) from the prompts. The
            // parameter is not read.
            SubdCreationPropertyPage.SetMessage3(CommandStrings.PMP_ClosedMessage, 2,
                                                 2, CommandStrings.PMP_Closed);
        }

        /// <summary>
        /// Hides the plane and sketch selectors
        /// </summary>
        public void CloseSelectors()
        {
            // All selector and creation flags are reset together, so the next UpdateUI call starts
            // from its own arguments alone.
            expectingSketch = false;
            IsCreating = false;
            m_showPlaneSelector = false;
            m_showSketchSelector = false;
            m_showSurfaceSelector = false;
        }

        /// <summary>
        /// Closes out the property manager page.
        /// </summary>
        public override void Close()
        {
            if (SubdCreationPropertyPage != null)
            {
                // Passing false closes the page as a cancel rather than an OK.
                SubdCreationPropertyPage.Close(false);
            }
            // The flags are reset even when no page exists.
            CloseSelectors();
        }

        /// <summary>
        /// This method will create a PMP and automatically show the sketch, plane and/or surface selection ui.
        /// </summary>
        /// <param name="showSketchSelector">True to show the sketch selector</param>
        /// <param name="showPlaneSelector">True to show the plane selector</param>
        /// <param name="showSurfaceSelector">True to show the surface selector</param>
        public void UpdateUI(bool showSketchSelector, bool showPlaneSelector, bool showSurfaceSelector)
        {
            // The flags must be stored before CreatePropertyManagerPage runs, because AddControls
            // reads them to decide which selector groups to add.
            m_showSketchSelector = showSketchSelector;
            m_showPlaneSelector = showPlaneSelector;
            m_showSurfaceSelector = showSurfaceSelector;

            // IsCreating is set before the page is shown, so the change notifications above reach
            // the options panel as soon as the user starts selecting.
            IsCreating = true;
            CreatePropertyManagerPage();
            Show();
        }
    }
}
