using TeltaZo.Platform;

namespace SolidWorksImporter
{
    /// <summary>
    /// Callback handler of the creation page (SubdCreationPMPage). Selection changes in the
    /// page's sketch, plane and surface boxes are passed on to the page's options panel. Accepting
    /// the page hands the new SubD over to the edit page; cancelling removes it again.
    /// </summary>
    public class SubdCreationPMPHandler : SolidWorks.Interop.swpublished.IPropertyManagerPage2Handler9
    {
        /// <summary>
        /// Set by the page when a primitive (or a sketch or surface conversion) is being built.
        /// Only then does closing the page finish or drop a SubD.
        /// </summary>
        public bool CreatingPrimitive;

        /// <summary>
        /// Set while a sketch is picked for the new SubD: the picked sketch is cleared from the
        /// host selection once the page is accepted, so it is not shown selected over the result.
        /// </summary>
        public bool SuppressSelectedSketch;

        /// <summary>
        /// Set by the surface conversion: the host bodies hidden for the conversion are shown
        /// again when the page is accepted.
        /// </summary>
        public bool ShowSelectedBodyOnGreenCheck;

        private bool m_greenCheck;

        public SubdCreationPMPHandler()
        {
        }

        private SubdCreationPMPage Page
        {
            get { return SubdivisionEditor.Addin != null ? SubdivisionEditor.Addin.sketchPage : null; }
        }

        public void OnClose(int reason)
        {
            // Reason 1 is the green check, as in PMPHandler; anything else is a cancel.
            m_greenCheck = (reason == 1);
        }

        public void AfterClose()
        {
            SubdCreationPMPage page = Page;
            if (page != null)
            {
                // Resets IsCreating, so the menus come back.
                page.CloseSelectors();
            }
            DocViewHandler.PreventUndoRedoKeys = false;

            if (CreatingPrimitive)
            {
                VPGASubDObject subD = Global.GetEditObject() as VPGASubDObject;
                if (m_greenCheck && subD != null)
                {
                    if (SuppressSelectedSketch)
                        SwUtilities.ClearSelection();
                    if (ShowSelectedBodyOnGreenCheck)
                        SwUtilities.ShowBodies();

                    // The primitive was loaded with fullEditingMode off (InitializePrimitive); the
                    // full editing session with the edit page starts now. The licence was checked
                    // when the creation started. IsInPreEditing stays set, so cancelling the edit
                    // page removes the new SubD again.
                    SubdivisionEditor.Addin.SubDEditor.EnableEditing(true, subD, true, true, null, false);
                }
                else
                {
                    // Cancel: the preview SubD is dropped and editing ends.
                    SubdivisionEditor.Addin.SubDEditor.DisableEditing();
                    SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.ClearCurrentContext(false);
                    SubdivisionEditor.IsInPreEditing = false;
                    SwUtilities.ShowBodies();
                    SubdivisionEditor.Addin.SubDEditor.Redraw();
                }
            }

            CreatingPrimitive = false;
            SuppressSelectedSketch = false;
            ShowSelectedBodyOnGreenCheck = false;
            m_greenCheck = false;
        }

        #region IPropertyManagerPageHandler Members

        public void OnSelectionboxListChanged(int id, int item)
        {
            SubdCreationPMPage page = Page;
            if (page == null)
                return;

            // Each selector tells the options panel what changed; the page ignores it unless a
            // primitive is being created.
            if (id == page.sketchSelectionListID)
            {
                page.SetSketchChanged();
            }
            else if (id == page.planeSelectionBoxID)
            {
                page.SetPrimitivePlacement();
            }
            else if (id == page.surfaceSelectionListID)
            {
                page.SetSurfaceChanged(item);
            }
        }

        public void OnCheckboxCheck(int id, bool status)
        {
        }

        public void OnComboboxEditChanged(int id, string text)
        {
        }

        public int OnActiveXControlCreated(int id, bool status)
        {
            return -1;
        }

        public void OnButtonPress(int id)
        {
        }

        public void OnComboboxSelectionChanged(int id, int item)
        {
        }

        public void OnGroupCheck(int id, bool status)
        {
        }

        public void OnGroupExpand(int id, bool status)
        {
        }

        public bool OnHelp()
        {
            return true;
        }

        public void OnListboxSelectionChanged(int id, int item)
        {
        }

        public bool OnNextPage()
        {
            return true;
        }

        public void OnNumberboxChanged(int id, double val)
        {
        }

        public void OnNumberBoxTrackingCompleted(int id, double val)
        {
        }

        public void OnOptionCheck(int id)
        {
        }

        public bool OnPreviousPage()
        {
            return true;
        }

        public void OnSelectionboxCalloutCreated(int id)
        {
        }

        public void OnSelectionboxCalloutDestroyed(int id)
        {
        }

        public void OnSelectionboxFocusChanged(int id)
        {
        }

        public void OnTextboxChanged(int id, string text)
        {
        }

        public void AfterActivation()
        {
        }

        public bool OnKeystroke(int Wparam, int Message, int Lparam, int Id)
        {
            return true;
        }

        public void OnPopupMenuItem(int Id)
        {
        }

        public void OnPopupMenuItemUpdate(int Id, ref int retval)
        {
        }

        public bool OnPreview()
        {
            return true;
        }

        public void OnSliderPositionChanged(int Id, double Value)
        {
        }

        public void OnSliderTrackingCompleted(int Id, double Value)
        {
        }

        public bool OnSubmitSelection(int Id, object Selection, int SelType, ref string ItemText)
        {
            return true;
        }

        public bool OnTabClicked(int Id)
        {
            return true;
        }

        public void OnUndo()
        {
        }

        public void OnWhatsNew()
        {
        }

        public void OnGainedFocus(int Id)
        {
        }

        public void OnListboxRMBUp(int Id, int PosX, int PosY)
        {
        }

        public void OnLostFocus(int Id)
        {
        }

        public void OnRedo()
        {
        }

        public int OnWindowFromHandleControlCreated(int Id, bool Status)
        {
            return 0;
        }

        #endregion
    }
}
