/*
 * Provides a base tool window that floats above the SolidWorks document view and is kept in step
 * with a linked checkbox. Construction records the checkbox and styles the form. ShowForm places
 * the window beside the FeatureManager pane on its first show, then shows it owned by the
 * document's first model view. HideForm hides it, clears the checkbox and asks the editor to
 * redraw. A user close is turned into a hide, so one instance is reused, and IsShown records the
 * state last requested; subclasses hook InitializeOnShow and EnableControls.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{
    public class FloatingWindow : Form
    {
        #region WinAPI DLL Imports 
        /// <summary>
        /// Win32 index and style flags for reading and writing a window's style word through the
        /// imports below.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const uint WS_POPUP = 0x80000000;
        private const uint WS_CHILD = 0x40000000;

        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError=true)]
        static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);
        #endregion

        /// <summary>
        /// Checkbox that mirrors this window's visibility; it may be null, in which case every
        /// checkbox update is skipped.
        /// </summary>
        private CheckBox m_toggleCheck;
        /// <summary>
        /// True once Left and Top are fixed, either by the constructor or by ShowForm's first
        /// placement; while false, ShowForm computes a position from the main frame.
        /// </summary>
        private bool m_positionSet;
        /// <summary>
        /// Set by ShowForm and HideForm, and seeded from the checkbox in Init, rather than read
        /// from Form.Visible.
        /// </summary>
        public bool IsShown { get; private set; }

        #region Constructors
        public FloatingWindow(CheckBox linkedUIToggle)
        {
            Init(linkedUIToggle);
            m_positionSet = false;
        }

        /// <summary>
        /// Fixes the location up front, so ShowForm keeps these coordinates instead of computing
        /// its own.
        /// </summary>
        public FloatingWindow(CheckBox linkedUIToggle, int left, int top)
        {
            Init(linkedUIToggle);
            Left = left;
            Top = top;
            m_positionSet = true;
        }
        #endregion

        /// <summary>
        /// Shared by both constructors. The initial IsShown follows the checkbox, or is false
        /// without one. StartPosition is Manual so that the Left and Top set by the caller or by
        /// ShowForm are honoured when the form appears.
        /// </summary>
        private void Init(CheckBox checkbox)
        {
            m_toggleCheck = checkbox;
            if (checkbox != null)
            {
                IsShown = checkbox.Checked;
            }
            else
            {
                IsShown = false;
            }
            
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SubdivisionEditor.Addin.backColor;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowIcon = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
        }

        #region Attempt to ShowDialog as Child Window of SolidWorks newer method )
        /// <summary>
        /// Shows the window modally, owned by the first view of the active SolidWorks document
        /// when one is available; otherwise shows it modally without an owner.
        /// </summary>
        public void ShowDialogAsSWChild()
        {
            bool shown = false;
            if(SubdivisionEditor.Addin != null)
            {
                ModelDoc2 mDoc = SubdivisionEditor.Addin.ActiveModDoc;
                if(mDoc != null)
                {
                    ModelView mv = mDoc.GetFirstModelView();
                    if (mv != null)
                    {
                        // Once a view exists, shown is set, so the fallback ShowDialog below does
                        // not open a second modal loop.
                        IntPtr wIn = (IntPtr)mv.GetViewHWndx64();
                        shown = true;
                        ShowDialog(Control.FromHandle(wIn));
                    }
                }
            }
            if (!shown)
            {
                ShowDialog();
            }
        }
        #endregion

        public void ShowForm()
        {
            if(SubdivisionEditor.Addin != null)
            {
                try
                {
                    ModelDoc2 mDoc = SubdivisionEditor.Addin.ActiveModDoc;
                    if (mDoc != null)
                    {
                        // Only the first ShowForm call without a constructor-given position
                        // computes a location; later calls keep whatever Left and Top the window
                        // already has.
                        if (!m_positionSet)
                        {
                            Frame frame = SubdivisionEditor.Addin.SwApp.Frame();
                            if(frame != null)
                            {
                                var pHWnd = (IntPtr)frame.GetHWndx64();
                                SwUICallback.RECT mainWndRt;
                                SwUICallback.GetWindowRect(new System.Runtime.InteropServices.HandleRef(SubdivisionEditor.Addin.SubDEditor, pHWnd), out mainWndRt);
                                // Set top and left coords of the main SolidWorks window and offset slightly
                                int top = mainWndRt.Top;
                                int left = mainWndRt.Left;
                                // The FeatureManager width is used as both the horizontal and the
                                // vertical offset. With the frame at left 50, top 100 and a
                                // 200-pixel pane, the window lands at Left 265, Top 300.
                                int offset = mDoc.GetFeatureManagerWidth();
                                int dialogLeftPos = left + offset + 15;
                                int dialogTopPos = top + offset;

                                Left = dialogLeftPos;
                                Top = dialogTopPos;
                                m_positionSet = true;
                            }
                           
                        }

                        ModelView mv = mDoc.GetFirstModelView();
                        if (mv != null)
                        {
                            var hWnd = (IntPtr)mv.GetViewHWndx64();
                            // Non-modal show with the view's control as owner. Any exception in
                            // this block is swallowed and skips its remaining steps.
                            Show(Control.FromHandle(hWnd));
                            
                        }
                    }
                }
                catch (Exception) 
                { 
                }
            }
            // These run on every ShowForm call, including when no document or view was found
            // above.
            InitializeOnShow();
            IsShown = true;
        }

        /// <summary>
        /// Runs each time the window is shown, on the thread that shows it.
        /// </summary>
        public virtual void InitializeOnShow()
        { }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Reached only when closing is not cancelled by OnFormClosing. The indexer stores
            // (-1,-1) for this window whether or not it was already a key, unlike HideForm, which
            // only overwrites an existing entry.
            SubdivisionEditor.Addin.SubDEditor.FloatingWindowToLocationMap[this] = new System.Drawing.Point(-1,-1);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Hides without disposing, so the same instance can be shown again. By default it also
        /// sets this window's location entry to (-1,-1).
        /// </summary>
        public void HideForm(bool setLocationDefault = true)
        {
            Hide();
            IsShown = false;
            // Only an existing map entry is overwritten; a window not yet in the map stays out of
            // it.
            if(setLocationDefault && SubdivisionEditor.Addin.SubDEditor != null && SubdivisionEditor.Addin.SubDEditor.FloatingWindowToLocationMap.ContainsKey(this))
            {
                SubdivisionEditor.Addin.SubDEditor.FloatingWindowToLocationMap[this] =  new System.Drawing.Point(-1, -1);
            }
            if (SubdivisionEditor.Addin.SubDEditor != null)
            {
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            }
            if(m_toggleCheck != null)
            {
                m_toggleCheck.Checked = false;
            }
        }

        public void OnClose()
        {
        }

        /// <summary>
        /// Single entry point for a toggle: true routes to ShowForm, and false routes to HideForm
        /// with the location entry reset.
        /// </summary>
        public void ChangeFormVisibility(bool showForm)
        {
            if (showForm)
            {
                ShowForm();
                return;
            } 
            HideForm(true);
        
        }

        /// <summary>
        /// Sets Enabled on direct children only. Controls inside a container such as a group box
        /// follow their container, because WinForms reports a child as disabled when its parent is.
        /// </summary>
        public virtual void EnableControls(bool enable)
        {
            var controls = Controls;
            var numControls = controls.Count;
            for (var i = 0; i < numControls; ++i)
            {
                var ctrl = controls[i];
                ctrl.Enabled = enable;
            }
        }

        /// <summary>
        /// A user close is cancelled and turned into HideForm, so the form is not disposed this way
        /// and can be reshown. HideForm also unchecks the box.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if(m_toggleCheck != null)
            {
                m_toggleCheck.Checked = false;
            }
            HideForm(true);
            e.Cancel = true;
        }
    }
}
