using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using TeltaZo.Platform;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// The add-in's side of the framework's UI callback (GlobalFramework.UICallback): redraws go
    /// to the editor, the context menu is the add-in's ContextMenuForm, the property grid is the
    /// editor's advanced options window, status text goes to the host's status bar. Also holds the small window helpers the add-in's panels share.
    /// </summary>
    public class SwUICallback : AbstractUICallback
    {
        /// <summary>
        /// A screen point, as GetCursorPos gives it.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// A window's screen rectangle, as GetWindowRect gives it.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// The page setter that shows each tool's panel, by the label that starts the tool.
        /// </summary>
        private static readonly Dictionary<string, Action<EditSubdPMPage>> s_toolPanels = new Dictionary<string, Action<EditSubdPMPage>>
        {
            { CommandLabels.Bevel, page => page.SetBevel() },
            { CommandLabels.Bridge, page => page.SetBridge() },
            { CommandLabels.FaceHinge, page => page.SetHinge() },
            { CommandLabels.Extrude, page => page.SetExtrude() },
            { CommandLabels.Inset, page => page.SetInset() },
            { CommandLabels.Twist, page => page.SetTwist() },
            { CommandLabels.InsertLoops, page => page.SetInsertLoops() },
            { CommandLabels.InsertEdges, page => page.SetInsertEdges() },
            { CommandLabels.Bend, page => page.SetBend() },
            { CommandLabels.Extend, page => page.SetExtend() },
            { CommandLabels.Thicken, page => page.SetThicken() },
            { CommandLabels.OverrideTangency, page => page.SetTangencyOverride() },
            { CommandLabels.SubDSmooth, page => page.SetSubDSmooth() },
            { CommandLabels.Mirror, page => page.SetSymmetry() },
            { CommandLabels.DrawEdges, page => page.SetDrawEdges() },
            { CommandLabels.FaceGroupWithAngle, page => page.SetFaceGroupWithAngle() },
            { CommandLabels.FaceGrid, page => page.SetFaceGrid() },
            { CommandLabels.QuickSlice, page => page.SetSlice() },
            { CommandLabels.LevelOfDetailOne, page => page.SetLevelOfDetail() },
            { CommandLabels.LevelOfDetailTwo, page => page.SetLevelOfDetail() },
            { CommandLabels.LevelOfDetailThree, page => page.SetLevelOfDetail() },
            { CommandLabels.LevelOfDetailFour, page => page.SetLevelOfDetail() },
            { CommandLabels.AddInterpolation, page => page.SetAddInterpolationMesh() },
            { CommandLabels.ClusterFaces, page => page.SetClusterFaces() },
        };

        private SubdivisionEditor m_editor;
        // True while the page shows a tool's panel set by ShowPanelOf.
        private bool m_toolPanelShown;
        private static ContextMenuForm s_contextMenu;
        private static string s_statusText = "";
        // Number boxes collapsed by ExpandOrCollapseNumberBox.
        private static Dictionary<Control, CollapsedBox> s_collapsedBoxes = new Dictionary<Control, CollapsedBox>();

        public SwUICallback(SubdivisionEditor editor)
        {
            m_editor = editor;
            // Made on the thread that makes the editor, the add-in's UI thread.
            myDocksite = new System.Windows.DependencyObject();
        }

        /// <summary>
        /// An object of the add-in's UI thread: work from another thread is run on that thread
        /// through its Dispatcher.
        /// </summary>
        public System.Windows.Threading.DispatcherObject myDocksite { get; private set; }

        /// <summary>
        /// True while the framework's selection changes are not to be shown (the edit is being
        /// converted and its selection cleared).
        /// </summary>
        public static bool SuppressSelection { get; set; }

        /// <summary>
        /// True while the context menu is on screen.
        /// </summary>
        public static bool ContextMenuIsShown
        {
            get { return s_contextMenu != null && !s_contextMenu.IsDisposed && s_contextMenu.Visible; }
        }

        #region Framework callbacks

        /// <summary>
        /// Redraws the view; the page follows a tool that has ended (ShowPanelOf).
        /// </summary>
        public override void RepaintMainWindow()
        {
            m_editor.Redraw();
            ShowPanelOf(null);
        }

        /// <summary>
        /// Runs the command through the framework, and the page follows (ShowPanelOf). The analysis
        /// shaders come with their window: curvature shading shows the curvature analysis, distance
        /// shading the distance analysis, and another shader hides them.
        /// </summary>
        public override void ExecuteUICommand(string label)
        {
            base.ExecuteUICommand(label);

            bool curvature = label == CommandLabels.ShaderDisplayCurvature;
            bool distance = label == CommandLabels.ShaderDisplayDistance;
            if (curvature || distance || label == CommandLabels.ShaderDisplayZebra || label == CommandLabels.ShaderDisplayDefault)
            {
                // The windows of the add-in's editor, as the add-in's own code reaches them.
                SubdivisionEditor editor = SubdivisionEditor.Addin.SubDEditor;
                editor.CurvatureAnalysisGroup.ChangeFormVisibility(curvature);
                editor.DistanceAnalysisGroup.ChangeFormVisibility(distance);
            }
            ShowPanelOf(label);
        }

        /// <summary>
        /// The edit page follows the running tool: a tool's label shows the tool's panel; once the
        /// tool has ended and no other runs (Escape, Undo, Redo, level of detail off, a command
        /// that is no tool), the page shows the selection again.
        /// </summary>
        private void ShowPanelOf(string label)
        {
            EditSubdPMPage page = Global.OpenContext == null ? null : Global.OpenContext.UserPage as EditSubdPMPage;
            Action<EditSubdPMPage> setPanel;
            if (page == null)
                return;

            if (label != null && s_toolPanels.TryGetValue(label, out setPanel))
            {
                setPanel(page);
                m_toolPanelShown = true;
            }
            else if (m_toolPanelShown && SubdivisionEditor.Addin.IsSelectionMode())
            {
                m_toolPanelShown = false;
                page.SetSelection();
            }
        }

        /// <summary>
        /// A command run from one place has its other buttons (host menus, the context menu)
        /// brought up to date: the host's enable states are read again.
        /// </summary>
        public override void ConnectDuplicateUI(string label)
        {
            AbstractExecutive.IconsNeedUpdate = true;
        }

        /// <summary>
        /// Shows the context menu beside the cursor, offset by x and y: a button for each of the
        /// add-in's commands that can run on the edited object now.
        /// </summary>
        public override void LoadSubObjectContextMenu(object editObject, int x, int y)
        {
            ClearContextMenu(true);
            if (editObject == null)
                return;

            List<string> labels = new List<string>();
            foreach (string label in m_editor.CmdDictionary.Keys)
            {
                if (CanExecuteUICommand(label))
                    labels.Add(label);
            }
            if (labels.Count == 0)
                return;

            int columns = (int)Math.Ceiling(Math.Sqrt(labels.Count));
            int rows = (labels.Count + columns - 1) / columns;
            s_contextMenu = new ContextMenuForm(VariantSize.Small, rows, columns);
            foreach (string label in labels)
            {
                s_contextMenu.AddButton(new RibbonCommand(label));
            }
            s_contextMenu.ShowForm(x, y);
        }

        /// <summary>
        /// Hides the context menu; with force it is closed and made again on the next call.
        /// </summary>
        public override void ClearContextMenu(bool force)
        {
            if (s_contextMenu == null || s_contextMenu.IsDisposed)
                return;

            if (force)
            {
                s_contextMenu.CloseForm();
                s_contextMenu = null;
            }
            else
            {
                s_contextMenu.HideForm();
            }
        }

        /// <summary>
        /// Keeps the framework's selection text and shows it in the host's status bar.
        /// </summary>
        public override void SetSelectionViewerStatus(string status)
        {
            if (SuppressSelection)
                return;
            s_statusText = status ?? "";
            RefreshStatusBarText();
        }

        /// <summary>
        /// Shows an object (the current command mode's options) in the editor's advanced options
        /// window, made on first use.
        /// </summary>
        public override void SetPropertyGridObject(object obj, string title, bool show)
        {
            if (m_editor.AdvancedOptionsWindow == null || m_editor.AdvancedOptionsWindow.IsDisposed)
                m_editor.AdvancedOptionsWindow = new SWPropGridWindow();
            m_editor.AdvancedOptionsWindow.SetPropertyGridObject(obj, title, show);
        }

        public override void ClosePropertyGrid()
        {
            if (m_editor.AdvancedOptionsWindow != null && !m_editor.AdvancedOptionsWindow.IsDisposed)
                m_editor.AdvancedOptionsWindow.ClosePropertyGrid();
        }

        public override void ResetOverrideCursor()
        {
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Window helpers

        /// <summary>
        /// Writes the kept selection text into the host's status bar again, after the host has
        /// written its own there (it does on every mouse move). With no text kept the host's own
        /// text stays.
        /// </summary>
        public static void RefreshStatusBarText()
        {
            SwAddin addin = SubdivisionEditor.Addin;
            if (s_statusText.Length == 0 || addin == null || addin.SwApp == null)
                return;

            SolidWorks.Interop.sldworks.Frame frame = addin.SwApp.Frame() as SolidWorks.Interop.sldworks.Frame;
            if (frame != null)
            {
                frame.SetStatusBarText(s_statusText);
            }
        }

        /// <summary>
        /// The cursor's screen position.
        /// </summary>
        public static bool GetCursorPos(out POINT lpPoint)
        {
            System.Drawing.Point position = Cursor.Position;
            lpPoint.X = position.X;
            lpPoint.Y = position.Y;
            return true;
        }

        /// <summary>
        /// The screen rectangle of one of this program's windows. A handle that is no window here
        /// gives an empty rectangle and false.
        /// </summary>
        public static bool GetWindowRect(HandleRef hWnd, out RECT lpRect)
        {
            lpRect = new RECT();
            Control window = Control.FromHandle(hWnd.Handle);
            if (window == null)
                return false;

            System.Drawing.Rectangle bounds = window.Parent == null ? window.Bounds : window.Parent.RectangleToScreen(window.Bounds);
            lpRect.Left = bounds.Left;
            lpRect.Top = bounds.Top;
            lpRect.Right = bounds.Right;
            lpRect.Bottom = bounds.Bottom;
            return true;
        }

        /// <summary>
        /// Shows the number box under a check box while it is checked, and takes it out of the
        /// panel while not: the controls below the box move up by its height and the panel
        /// shrinks, and the same controls move back on expanding. The box is enabled only while
        /// shown.
        /// </summary>
        public static void ExpandOrCollapseNumberBox(CheckBox check, ParsedNumberBox box, bool expand)
        {
            box.Enabled = expand;
            CollapsedBox collapsed;
            if (s_collapsedBoxes.TryGetValue(box, out collapsed) == expand)
            {
                if (expand)
                {
                    s_collapsedBoxes.Remove(box);
                    MoveControls(collapsed.Container, collapsed.Moved, collapsed.Height);
                }
                else
                {
                    collapsed = new CollapsedBox();
                    collapsed.Container = box.Parent;
                    collapsed.Height = box.Height;
                    collapsed.Moved = ControlsBelow(box.Parent, box, box.Bottom);
                    s_collapsedBoxes.Add(box, collapsed);
                    MoveControls(collapsed.Container, collapsed.Moved, -collapsed.Height);
                }
                box.Visible = expand;
            }
        }

        /// <summary>
        /// Makes room for a check box added to a panel: the controls at or below its top move
        /// down by its height, and the panel grows as much when any moved.
        /// </summary>
        public static void ShiftLowerToolBoxes(CheckBox check, Control parent)
        {
            Control container = check.Parent ?? parent;
            MoveControls(container, ControlsBelow(container, check, check.Top), check.Height);
        }

        /// <summary>
        /// The controls of a container that start at or below the given height, but one.
        /// </summary>
        private static List<Control> ControlsBelow(Control container, Control except, int top)
        {
            List<Control> below = new List<Control>();
            if (container != null)
            {
                foreach (Control control in container.Controls)
                {
                    if (control != except && control.Top >= top)
                        below.Add(control);
                }
            }
            return below;
        }

        /// <summary>
        /// Moves the given controls down by shift pixels (up when negative) and changes their
        /// container's height by as much; with no controls to move nothing changes.
        /// </summary>
        private static void MoveControls(Control container, List<Control> controls, int shift)
        {
            if (container == null || controls.Count == 0)
                return;
            container.SuspendLayout();
            foreach (Control control in controls)
            {
                control.Top += shift;
            }
            container.Height += shift;
            container.ResumeLayout(false);
        }

        /// <summary>
        /// A number box taken out of its panel: the height it gave up and the controls moved up.
        /// </summary>
        private class CollapsedBox
        {
            public Control Container;
            public int Height;
            public List<Control> Moved;
        }

        #endregion
    }
}
