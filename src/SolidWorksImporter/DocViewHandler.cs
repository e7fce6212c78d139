/*
 * Routes mouse and keyboard input from a SolidWorks model view to the subdivision editor's current
 * command mode, and captures the view's rendering matrices after each editor render. Each view's
 * handler registers itself in the static ActiveDocViews map, and any click, double-click or move
 * marks it as the single active view and publishes its stored projection, model-view and viewport
 * data to Global. The keyboard hook rebuilds the shortcut key mapping from the registry on each
 * message, updates the shared BlockedKeys table, and dispatches Escape, Delete, Enter, the toolbar
 * shortcut and the remaining keys in a fixed order. The mouse hook uses the static BlockedButtons
 * table to decide whether the hook blocks right-button messages while editing, and suppresses move
 * updates during wheel scrolling.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TeltaZo.Platform;
using TeltaZo.IwGeometry;
using TeltaZo.Power.WindowsInterface;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary;
using WinHooks;

using Microsoft.Win32;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public partial class DocViewHandler 
    {
       
        #region InstanceVariables
        private bool m_attachRender;
        private bool m_attachMouse;
        /// <summary>
        /// Guards AttachKeyboardHandlers and DetachKeyboardHandlers, so repeated calls neither
        /// install the hook twice nor uninstall a hook that is not installed.
        /// </summary>
        private bool m_attachKeyboard;
        /// <summary>
        /// m_rightDown and m_leftDown pair each button-up with a button-down seen in this view, so
        /// an up whose down happened elsewhere is ignored.
        /// </summary>
        private bool m_rightDown;
        private bool m_leftDown;

        private SolidWorks.Interop.sldworks.ISldWorks iSwApp;
        private SwAddin userAddin;
        private SolidWorks.Interop.sldworks.ModelView mView;
        /// <summary>
        /// Shared by every view handler; the value is true for at most one entry, the view that
        /// last took focus or saw a mouse move, and it is passed to OnRender.
        /// </summary>
        private static Dictionary<DocViewHandler, bool> ActiveDocViews = new Dictionary<DocViewHandler, bool>();
        private DocumentEventHandler parent;
        private SolidWorks.Interop.sldworks.Mouse m_Mouse;

        private LocalWindowsHook m_Keyboard;
        /// <summary>
        /// While true, none of the mouse handlers forward events to the current command mode.
        /// </summary>
        public static bool BlockCommandUpdates = false;
        /// <summary>
        /// Set by Render when this frame's model-view matrix differs from the previous one, and
        /// cleared at the start of each editor render.
        /// </summary>
        public static bool SceneRotated = false;
        /// <summary>
        /// Maps a key to whether the keyboard hook should swallow it; an entry with false is
        /// tracked but let through.
        /// </summary>
        public static Dictionary<Keys, bool> BlockedKeys = new Dictionary<Keys, bool>();
        /// <summary>
        /// Maps a mouse message to whether the mouse hook should swallow it; it is only filled and
        /// read while the editor is editing or blocking right-click.
        /// </summary>
        public static Dictionary<MouseMessages, bool> BlockedButtons = new Dictionary<MouseMessages, bool>();
        /// <summary>
        /// Set by OnMouseInput during wheel scrolling, so MouseMove skips command updates while the
        /// view zooms.
        /// </summary>
        bool m_disableMouseMoveUpdates;


        #endregion

        /// <summary>
        /// Resolved through the add-in on each access, so the handler follows whatever editor the
        /// add-in holds at the time.
        /// </summary>
        SubdivisionEditor SubDEditor { get { return userAddin.SubDEditor; } }

        #region Functions

        /// <summary>
        /// Construction
        /// </summary>
        public DocViewHandler(SwAddin addin, SolidWorks.Interop.sldworks.IModelView mv, DocumentEventHandler doc)
        {
            userAddin = addin;
            mView = (SolidWorks.Interop.sldworks.ModelView)mv;

            iSwApp = userAddin.SwApp;
            parent = doc;
            // The new view starts as inactive; it becomes active on its first click or mouse move.
            ActiveDocViews.Add(this, false);

            // The viewport stays all zeros until the first editor render reads it, and until then
            // SetGlobals publishes nothing because the width is 0.
            m_projMat = new double[16];
            m_mVMat = new double[16];
            m_viewport = new int[4];

            // Only the hooks are created here; nothing is installed until an Attach method runs.
            m_Mouse = (SolidWorks.Interop.sldworks.Mouse)mView.GetMouse();
            m_MouseHooks = new LocalWindowsHook(HookType.Mouse);

            m_Keyboard = new LocalWindowsHook(HookType.Keyboard);
        }




        //Keyboard & Mouse tracking
        public void AttachKeyboardHandlers()
        {
            if (!m_attachKeyboard)
            {
                m_attachKeyboard = true;
                m_Keyboard.Install();
                // The handler is subscribed after Install and unsubscribed after Uninstall;
                // removal with a new delegate works because delegates compare by target and
                // method.
                m_Keyboard.HookInvoked += new LocalWindowsHook.HookEventHandler(OnKeyboardInput);

            }
        }




        /// <summary>
        /// Detachment of all event handlers, including the rendering
        /// Call when about to close DocView.
        /// </summary>
        public bool DetachEventHandlers()
        {
            // Detaches rendering, then mouse, then keyboard, and always reports true.
            DetachRenderHandlers();
            DetachMouseHandlers();
            DetachKeyboardHandlers();

            return true;
        }


        public void DetachKeyboardHandlers()
        {
            if (m_attachKeyboard)
            {
                m_attachKeyboard = false;
                m_Keyboard.Uninstall();
                m_Keyboard.HookInvoked -= new LocalWindowsHook.HookEventHandler(OnKeyboardInput);
            }
        }

        private void SetAsActiveView()
        {
            // Values are reset through a copy of the keys instead of while enumerating the
            // dictionary itself.
            IwTArray<DocViewHandler> allDocs = ArrayExtensions.ToIwTArray(ActiveDocViews.Keys);

            for (int i = 0; i < allDocs.Size; i++)
            {
                ActiveDocViews[allDocs[i]] = false;
            }
            // Leaves exactly this view marked active, whatever was active before.
            ActiveDocViews[this] = true;

            SetGlobals();
        }

        private void ViewGetFocus()
        {
            // A focus change re-enables the Delete and toolbar shortcuts and drops the number box
            // that Enter would update, unlike a plain mouse move.
            acceptKeyInput = true;
            ActiveNumberBox = null;
            SetAsActiveView();
        }

        private void SetGlobals()
        {

            // A viewport width of 0 means no render has captured this view's matrices yet, so the
            // previous globals are kept.
            if (m_viewport[2] > 0)
            {
                Global.ProjectionMatrix = m_projMat;
                Global.ModelViewMatrix = m_mVMat;
                Global.ViewPortCoordinates = m_viewport;
                if (Global.ActiveViewport != null)
                {
                    Global.ActiveViewport.Width = m_viewport[2];
                    Global.ActiveViewport.Height = m_viewport[3];
                }
            }
        }

        /// <summary>
        /// Renders only when a context is open and the editor is editing or pre-editing, otherwise
        /// returns 0 without touching the stored matrices.
        /// </summary>
        private int Render()
        {
            if (Global.OpenContext != null)
            {
                if (SubDEditor.IsEditingMode || SubdivisionEditor.IsInPreEditing)
                {
                    // The render runs before the matrices are read, so the projection, model-view
                    // and viewport captured below are the ones this render used.
                    int res = SubDEditor.OnRender(ActiveDocViews[this]);
                    IwgfxInterface.GetProjectionMatrix(m_projMat);

                    SceneRotated = false;

                    double[] indMVMat = new double[16];
                    IwgfxInterface.GetModelViewMatrix(indMVMat);
                    // Compares the new model-view matrix element by element with last frame's,
                    // then overwrites the stored copy so the next render compares against this
                    // one.
                    for (int i = 0; i < 16; i++)//look for change in matrix
                    {
                        if (!indMVMat[i].AreSame(m_mVMat[i]))
                        {
                            SceneRotated = true;
                            VPGASubDObject active = Global.GetEditObject() as VPGASubDObject;
                            if (active != null)
                            {
                                VPGASubObjectSelectionCmdMode mode = active.CommandModeManager.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                                if (mode != null)
                                {
                                    mode.SnapGizmoPlacementToSelection(false, true);//gets the gizmo to face towards the screen when the scene is rotated
                                }
                            }
                        }
                        // Copied on every iteration, whether or not the element changed, so the
                        // stored matrix always equals the one just rendered.
                        m_mVMat[i] = indMVMat[i];
                    }

                    // Read last; this is what makes m_viewport[2] non-zero and enables SetGlobals
                    // for this view.
                    IwgfxInterface.GetViewport(m_viewport);

                    return res;
                }
            }
            return 0;
        }

        private int DisplayModeChange()
        {
            return SubdivisionEditor.Addin.DisplayModeChangePostNotify();
        }

        private int MouseLeftDown(int x, int y, int wParam)
        {
            UICallback.ClearContextMenu(false);
            m_leftDown = true;
            ViewGetFocus();
            // Only forwarded when updates are not blocked, the editor is in editing mode, and
            // SolidWorks has no mouse mode of its own set; the call arguments mark the left
            // button.
            if (BlockCommandUpdates == false && Global.OpenContext.IsEditingMode && !SwUtilities.IsSWMouseModeSet())
            {
                Global.CommandModeController.CurrentCommandMode.MouseDown(x, y, true, false, false);
                SubDEditor.Redraw();
            }
            return 0;
        }

        private int MouseLeftUp(int x, int y, int wParam)
        {

            // A left-up whose left-down was not recorded by this handler returns 0 without
            // forwarding anything.
            if (m_leftDown)
            {

                m_leftDown = false;
                ViewGetFocus();
                if (BlockCommandUpdates == false && Global.OpenContext.IsEditingMode && !SwUtilities.IsSWMouseModeSet())
                {
                    Global.CommandModeController.CurrentCommandMode.MouseUp(x, y, true, false, false);
                    SubDEditor.Redraw();
                }
                return 0;
            }
            return 0;
        }

        private int MouseRightDown(int x, int y, int wParam)
        {
            ViewGetFocus();

            // Recorded before forwarding, and not gated on editing mode as the left button is; the
            // cursor override is reset whether or not the event was forwarded.
            m_rightDown = true;
            // Since there is no call back type for Right and Left buttons together
            if (BlockCommandUpdates == false && !SwUtilities.IsSWMouseModeSet())
            {


                Global.CommandModeController.CurrentCommandMode.MouseDown(x, y, false, true, false);
                SubDEditor.Redraw();
            }

            UICallback.ResetOverrideCursor();
            return 0;
        }

        private int MouseRightUp(int x, int y, int wParam)
        {
            if (m_rightDown)
            {
                m_rightDown = false;
                ViewGetFocus();
                if (BlockCommandUpdates == false && Global.OpenContext.IsEditingMode && !SwUtilities.IsSWMouseModeSet())
                {

                    Global.CommandModeController.CurrentCommandMode.MouseUp(x, y, false, true, false);
                    SubDEditor.Redraw();
                }
                // Returns -1 for a right-up that matched a recorded right-down, and 0 for an
                // unmatched one, whether or not the event was forwarded.
                return -1;
            }
            return 0;
        }
        private int MouseMove(int x, int y, int wParam)
        {
            // Only marks the view active; it does not reset key input or the active number box as
            // a click does.
            SetAsActiveView();
            if (BlockCommandUpdates == false && !m_disableMouseMoveUpdates && !SwUtilities.IsSWMouseModeSet())
            {
                // If the current mode is a viewing mode, it is switched out first, so the move
                // below reaches the command mode that replaces it.
                if (Global.CommandModeController.CurrentCommandMode is ViewingCommandMode)//due priming commands
                {
                    Global.CommandModeController.ToggleOutOfViewingMode();
                }
                Global.CommandModeController.CurrentCommandMode.MouseMove(x, y);
                SubDEditor.Redraw();
                SwUICallback.RefreshStatusBarText();
            }
            return 0;
        }

        private int MouseLeftDblClick(int x, int y, int wParam)
        {
            ViewGetFocus();
            if (BlockCommandUpdates == false && !SwUtilities.IsSWMouseModeSet())
            {
                Global.CommandModeController.CurrentCommandMode.MouseDoubleClick(x, y, true, m_rightDown, false);
                SubDEditor.Redraw();
            }
            return 0;
        }

        /// <summary>
        /// Holds the keys bound to one command id: the default key, plus keys bound to that command
        /// in the current user's SolidWorks accelerator settings, minus keys removed there.
        /// </summary>
        class KeyboardShortcutMapper
        {
            static string AddKeyPath = "";
            static string SubKeyPath = "";
            string m_command;
            public IwTArray<Keys> m_keys;

            public KeyboardShortcutMapper(string commandName, Keys defaultKey)
            {
                // Both registry paths are static and chosen once from the first instance's build
                // number; if no listed release marker matches, they stay empty and the check
                // repeats on the next construction.
                if (AddKeyPath == "")
                {

                    String bNumber, bBranch, bNumberComponent;
                    SubdivisionEditor.Addin.SwApp.GetBuildNumbers2(out bNumber, out bBranch, out bNumberComponent);

                    if (bNumber.Contains("2016"))
                    {
                        AddKeyPath = @"Software\Solidworks\SolidWorks 2016\Customization\tPlate0\Custom Accelerators\AddArray\";
                        SubKeyPath = @"Software\Solidworks\SolidWorks 2016\Customization\tPlate0\Custom Accelerators\SubArray\";
                    }
                    else if (bNumber.Contains("2015"))
                    {
                        AddKeyPath = @"Software\Solidworks\SolidWorks 2015\Customization\tPlate0\Custom Accelerators\AddArray\";
                        SubKeyPath = @"Software\Solidworks\SolidWorks 2015\Customization\tPlate0\Custom Accelerators\SubArray\";
                    }
                    else if (bNumber.Contains("2014"))
                    {
                        AddKeyPath = @"Software\Solidworks\SolidWorks 2014\Customization\tPlate0\Custom Accelerators\AddArray\";
                        SubKeyPath = @"Software\Solidworks\SolidWorks 2014\Customization\tPlate0\Custom Accelerators\SubArray\";
                    }
                    else if (bNumber.Contains("2013"))
                    {
                        AddKeyPath = @"Software\Solidworks\SolidWorks 2013\Customization\tPlate0\Custom Accelerators\AddArray\";
                        SubKeyPath = @"Software\Solidworks\SolidWorks 2013\Customization\tPlate0\Custom Accelerators\SubArray\";
                    }
                    else if (bNumber.Contains("2012"))
                    {
                        AddKeyPath = @"Software\Solidworks\SolidWorks 2012\Customization\tPlate0\Custom Accelerators\AddArray\";
                        SubKeyPath = @"Software\Solidworks\SolidWorks 2012\Customization\tPlate0\Custom Accelerators\SubArray\";
                    }
                }
                // The default key is always the starting entry, before any registry lookup.
                m_command = commandName;
                m_keys = new IwTArray<Keys>();
                m_keys.Add(defaultKey);
            }

            /// <summary>
            /// Removals are applied before additions, so a key found under both paths ends up in
            /// the list; e.g. default S removed under the removal path and Q added under the added
            /// path leaves the list as Q.
            /// </summary>
            public void UpdateMapping()
            {
                SearchKeys(SubKeyPath, false);
                SearchKeys(AddKeyPath, true);
                UpdateBlocking();
            }

            protected virtual void UpdateBlocking()
            {
                for (int i = 0; i < m_keys.Size; ++i)
                {
                    Keys key = m_keys[i];
                    // Registers each bound key as tracked but not blocked; existing entries keep
                    // their current blocking value.
                    if (!BlockedKeys.ContainsKey(key))
                        BlockedKeys.Add(key, false);
                }
            }

            public virtual void Execute(Keys key, int prevState)
            {
            }

            /// <summary>
            /// Scans each accelerator sub key for a cmd value equal to this command id and adds or
            /// removes its key code; an exception at any sub key ends the scan with the list as
            /// changed so far.
            /// </summary>
            private void SearchKeys(string path, bool additive)
            {
                try
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(path, false);
                    if (regKey != null)
                    {
                        foreach (var subKeyName in regKey.GetSubKeyNames())
                        {
                            var sldKey = regKey.OpenSubKey(subKeyName);
                            if (sldKey != null)
                            {
                                // Sub keys bound to other commands are skipped.
                                string commandName = sldKey.GetValue("cmd").ToString();
                                if (commandName == m_command)
                                {
                                    int keyCode = (int)sldKey.GetValue("key");
                                    Keys key = (Keys)keyCode;
                                    if (additive)
                                    {
                                        if (!m_keys.DoesContainElement(key))
                                            m_keys.Add(key);
                                    }
                                    else
                                    {
                                        m_keys.RemoveElement(key);
                                        // A removed key also loses its BlockedKeys entry, except
                                        // Z, Y, A, E, Escape and Enter, whose entries
                                        // OnKeyboardInput manages itself.
                                        if (key != Keys.Z && key != Keys.Y && key != Keys.A && key != Keys.E &&
                                            key != Keys.Escape && key != Keys.Enter)// remove it from the blocked keys
                                        {
                                            if (BlockedKeys.ContainsKey(key))
                                                BlockedKeys.Remove(key);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// The shortcut toggles the sub-object context menu open or closed, but only while key
        /// input is accepted for the view.
        /// </summary>
        class ShortCutToolBar : KeyboardShortcutMapper
        {
            bool m_ignoreShow, m_ignoreHide;
            DateTime m_lastTimeStamp;
            public bool AcceptKeyInput;

            /// <summary>
            /// Binds to the command id string passed to the base, with S as its starting key.
            /// </summary>
            public ShortCutToolBar()
                : base("37995", Keys.S /*default key*/)
            {
            }

            public override void Execute(Keys key, int prevState)
            {
                if (AcceptKeyInput)
                {
                    DateTime now = DateTime.Now;
                    // Messages more than 50 ms apart start a fresh press, so the ignore flags from
                    // the previous toggle are cleared.
                    if (now - m_lastTimeStamp > TimeSpan.FromMilliseconds(50))
                    {
                        m_ignoreShow = false;
                        m_ignoreHide = false;
                    }
                    m_lastTimeStamp = now;
                    for (int i = 0; i < m_keys.Size; ++i)
                    {
                        // Acts only when the passed state is 0 and the key is one of the bound
                        // keys.
                        if (key == m_keys[i] && prevState == 0)
                        {
                            if (!SwUICallback.ContextMenuIsShown && !m_ignoreShow)
                            {
                                UICallback.LoadSubObjectContextMenu(Global.GetEditObject(), 0, 0);
                                // After showing, m_ignoreHide stops the next check, and any
                                // message within 50 ms, from closing the menu that was just
                                // opened; e.g. press S with the menu hidden: it opens, and the
                                // hide branch is skipped.
                                m_ignoreHide = true;
                            }
                            if (SwUICallback.ContextMenuIsShown && !m_ignoreHide)
                            {
                                UICallback.ClearContextMenu(false);
                                m_ignoreShow = true;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Bound keys are added to the table only while key input is accepted and the context
            /// menu is hidden.
            /// </summary>
            protected override void UpdateBlocking()
            {
                for (int i = 0; i < m_keys.Size; ++i)
                {
                    Keys key = m_keys[i];
                    if (AcceptKeyInput && !SwUICallback.ContextMenuIsShown && !BlockedKeys.ContainsKey(key))
                        BlockedKeys.Add(key, false);
                }
            }
        }


        /// <summary>
        /// One shared instance serves every view, so acceptKeyInput is a single flag for all views.
        /// </summary>
        static ShortCutToolBar shortcutToolBar = new ShortCutToolBar();

        /// <summary>
        /// True after a view takes focus and false after any left button-down in the mouse hook;
        /// Delete and the toolbar shortcut depend on it.
        /// </summary>
        static private bool acceptKeyInput
        {
            get { return shortcutToolBar.AcceptKeyInput; }
            set { shortcutToolBar.AcceptKeyInput = value; }
        }
        /// <summary>
        /// The number box that received keyboard or wheel input last; Enter forces its value
        /// through, and non-move mouse events notify it.
        /// </summary>
        public static IAcceptEnterControl ActiveNumberBox = null;


        /// <summary>
        /// Keyboard hook event handler. Redirects info to keyboard commands, which are changing the mode in ViewingCommandMode
        /// </summary>
        public void OnKeyboardInput(object sender, HookEventArgs e)
        {
            // Only processes messages while an open context is editing; otherwise the else branch
            // below lets every key through.
            if (SubDEditor != null)
            {
                //if the controller is identified, There are some events in some of
                //the commands that can be called without the mode actually being
                //set in the command mode. Can happen when I call from UICallback
                if (Global.OpenContext != null && Global.OpenContext.IsEditingMode)
                {
                    // Splits the 32-bit keystroke flags into named fields; state holds bit 30 and
                    // prevState holds bit 31, and the checks below use them as named.
                    long lparam = ((IntPtr)e.lParam).ToInt64();
                    // Convert the information in (lparam) to a set of bits, then save in an array of 32 bits
                    byte[] bytearr = System.BitConverter.GetBytes(lparam);
                    System.Collections.BitArray paramBits = new System.Collections.BitArray(bytearr);

                    //Use a new data structure for bits 0-15 of (lparam)
                    System.Collections.BitArray scanCodeBits = new System.Collections.BitArray(16);
                    for (int i = 0; i < 16; i++)
                    {
                        scanCodeBits[i] = paramBits[i];
                    }
                    int[] scanCodeVal = new int[1];
                    scanCodeBits.CopyTo(scanCodeVal, 0);


                    //Use a new data structure for bits 0-7 of (lparam), which gives the repeat counter, ideally it will give either a 1 or a -1
                    System.Collections.BitArray repeatCounterBits = new System.Collections.BitArray(8);
                    for (int j = 0; j < 8; j++)
                    {
                        repeatCounterBits[j] = paramBits[j];
                    }
                    int[] repeatCounterVal = new int[1];
                    repeatCounterBits.CopyTo(repeatCounterVal, 0);


                    //This data structure is to store bit 24, which is the extended bit and tells whether it is a extended or non-extended key
                    int extendedVal = Convert.ToInt32(paramBits[24]);

                    //Bit 29 is the context code
                    int contextCode = Convert.ToInt32(paramBits[29]);

                    //This data structure is to store bit 30, which is the previous bit state and tells whether the key is down or up
                    int state = Convert.ToInt32(paramBits[30]);

                    //This data structure is to store bit 31, which is the transition bit and tells whether the key is being pressed or released
                    int prevState = Convert.ToInt32(paramBits[31]);

                    //Select key that is inputted by the user
                    shortcutToolBar.UpdateMapping();

                    // wParam is the virtual key; the fixed table entries below come after the
                    // mapping update so they are never removed by it, and Escape and Enter start
                    // out blocking.
                    Keys key = (Keys)e.wParam;
                    // nothing else should add to this
                    if (!BlockedKeys.ContainsKey(Keys.Z))
                        BlockedKeys.Add(Keys.Z, false);
                    if (!BlockedKeys.ContainsKey(Keys.Y))
                        BlockedKeys.Add(Keys.Y, false);
                    if (!BlockedKeys.ContainsKey(Keys.A))
                        BlockedKeys.Add(Keys.A, false);
                    if (!BlockedKeys.ContainsKey(Keys.E))
                        BlockedKeys.Add(Keys.E, false);
                    if (!BlockedKeys.ContainsKey(Keys.Escape))
                        BlockedKeys.Add(Keys.Escape, true);//used in some commands
                    if (!BlockedKeys.ContainsKey(Keys.Enter))
                        BlockedKeys.Add(Keys.Enter, true);//used in some commands

                    // Escape with bit 30 clear ends the current command; the argument false is
                    // passed as is.
                    if (key == Keys.Escape && state == 0)
                    {
                        SubDEditor.EndCurrentCommand(false);//cancels the command
                    }

                    // Delete runs the delete command only when key input is accepted and the edit
                    // object has at least one selected element.
                    if (key == Keys.Delete && state == 0 && acceptKeyInput)
                    {
                        var currentObj = Global.GetEditObject();
                        if (currentObj != null)
                        {
                            var abse = currentObj.AbsExecutive;
                            if (abse != null && abse.CurrentSelection != null && abse.CurrentSelection.GetSelectionCount() > 0)
                                SubDEditor.DeleteCommand();//hits the delete condition
                        }
                    }

                    // Enter with bit 31 clear commits the active number box; any exception from
                    // the commit, gizmo update or redraw is swallowed, so the handler goes on to
                    // the toolbar and key dispatch.
                    if (key == Keys.Enter && ActiveNumberBox != null && prevState == 0)
                    {
                        try
                        {
                            ActiveNumberBox.ForceValueChanged();//forces the transform numberbox to undate if its value has changed but not saved. Acts like if you had hit enter in the file
                            var subD = Global.GetEditObject() as VPGASubDObject;
                            // The gizmo is only re-placed when the number box asked for snapping
                            // through SetTransformGizmoSnapping.
                            if (subD != null && ActiveNumberBox.ShouldSnapTransformGizmo())
                            {
                                subD.UpdateTransformGizmo();
                                if (subD.CommandModeManager != null && subD.CommandModeManager.CurrentCommandMode != null)
                                {
                                    subD.CommandModeManager.CurrentCommandMode.SnapGizmoPlacements();
                                }
                            }


                            SubdivisionEditor.Addin.SubDEditor.Redraw();
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    //this needs to be called after everything else. Because all the commands need to be called first before the TOOLBAR is displayed
                    shortcutToolBar.Execute(key, state);


                    //Function that checks of a certain key is down/pressed
                    bool ctrlIsDown = NativeMethods.IsKeyDown(WindowsKey.Control);
                    // Z and Y are blocked only while Ctrl is held, so a Ctrl+Z or Ctrl+Y pair goes
                    // to the command mode and not to SolidWorks.
                    BlockedKeys[Keys.Z] = ctrlIsDown;
                    BlockedKeys[Keys.Y] = ctrlIsDown;

                    //  This bit checks what key is being pressed by creating an enum
                    TeltaZo.Power.WindowsInterface.WindowsKey keyPressed = (WindowsKey)e.wParam;

                    // undo and redo are block to not spam the events
                    if (PreventUndoRedoKeys == false)
                    {
                        //if key up
                        if (prevState == 0)
                        {
                            //only allow undo and redo on keyup to prevent spam
                            if (!(keyPressed == WindowsKey.Y && m_lastKey == WindowsKey.Y))
                            {
                                // Repeated messages for the same key are dropped; e.g. holding Z
                                // sends the first Z to KeyDown, and later Z messages are skipped
                                // until a message with bit 31 set resets m_lastKey.
                                if (!(keyPressed == WindowsKey.Z && m_lastKey == WindowsKey.Z))
                                    Global.CommandModeController.CurrentCommandMode.KeyDown(keyPressed);
                            }
                            // Every message with bit 31 clear records its key here, including the
                            // skipped repeats.
                            m_lastKey = keyPressed;
                        }
                        else//key down
                        {
                            // Clearing the last key here lets the next Z or Y message through
                            // again.
                            m_lastKey = 0;
                            Global.CommandModeController.CurrentCommandMode.KeyUp(keyPressed);
                        }
                    }

                    // BlockNextHooks is only set to true here; the hook clears it before each
                    // message, and this handler clears it when the editing mode is off.
                    if (BlockedKeys.ContainsKey(key) && BlockedKeys[key])
                    {
                        // Keys whose table entry is true, such as Escape and Enter, are swallowed
                        // by the hook after being processed here.
                        m_Keyboard.BlockNextHooks = true;
                    }
                }
                else
                {
                    // Outside editing mode nothing is swallowed, so the block set earlier cannot
                    // carry over.
                    m_Keyboard.BlockNextHooks = false;
                }
            }
        }
        /// <summary>
        /// The key from the last message with bit 31 clear, or 0 after a message with it set; used
        /// to drop repeated undo and redo.
        /// </summary>
        WindowsKey m_lastKey;


        /// <summary>
        /// Time of the last wheel message; only wheel messages update it.
        /// </summary>
        DateTime m_lastMouseTimeStamp;

        //mouse hooks
        public void OnMouseInput(object sender, HookEventArgs e)
        {
            // wParam carries the mouse message id.
            MouseMessages mouse = (MouseMessages)e.wParam;

           
                DateTime now = DateTime.Now;
                
                // The window is counted from the last wheel message; e.g. wheel at 0 ms, move at
                // 100 ms is suppressed, and a move at 200 ms clears the flag.
                if (mouse == MouseMessages.MouseWheel)//resolves issue were mouse buttons would be pressed between zooms
                {
                    m_disableMouseMoveUpdates = true;
                    m_lastMouseTimeStamp = now;
                }
                else if (now - m_lastMouseTimeStamp < TimeSpan.FromMilliseconds(150))//we are still in a contiuous mousewhell roll
                {
                    m_disableMouseMoveUpdates = true;
                }
                else
                {  //if a new loop has started
                    m_disableMouseMoveUpdates = false;
                }



            

            if (mouse == MouseMessages.LeftButtonDown)
            {
                // Any left click clears key input for all views, so Delete and the toolbar
                // shortcut stay off until a view takes focus again.
                acceptKeyInput = false;//for delete key
            }

            // Any button or wheel message stops the active number box's spinner timer; plain moves
            // do not.
            if (mouse != MouseMessages.MouseMove && ActiveNumberBox != null)
            {
                ActiveNumberBox.NewMouseEvent();
            }

            // While editing, or while right-click is blocked, right-button messages are swallowed
            // and a right-up ends the command.
            if (SubDEditor.BlockRightClick || SubDEditor.IsEditingMode)
            {
                //block everything until we end the context menu
                if (BlockedButtons.ContainsKey(mouse))
                {

                    // Checked before the table is filled, so the first message after editing
                    // starts is not matched here.
                    if (mouse == MouseMessages.RightButtonUp)
                    {
                        SubDEditor.BlockRightClick = false;
                        SubDEditor.EndCurrentCommand(true);//right click ended, tell the toggle command it needs to turn off
                    }

                }


                // The table is filled with both right-button entries together, so one check on
                // RightButtonDown covers both.
                if (!BlockedButtons.ContainsKey(MouseMessages.RightButtonDown))
                {
                    BlockedButtons.Add(MouseMessages.RightButtonDown, true);
                    BlockedButtons.Add(MouseMessages.RightButtonUp, true);
                }

                // Reset on each message, so only a message with a true table entry is swallowed.
                m_MouseHooks.BlockNextHooks = false;

                if (BlockedButtons.ContainsKey(mouse))
                {
                    m_MouseHooks.BlockNextHooks = BlockedButtons[mouse];
                    // These four selection filters let right-button messages through even while
                    // blocking applies.
                    if (PartEventHandler.SelectionFilter == CmdSelectionFilter.SurfaceOrPlaneForConstraint ||
                        PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForCenterSelection ||
                        PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForOrient ||
                        PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForSnappingRefMeshGeometry)
                    {
                        m_MouseHooks.BlockNextHooks = false;
                    }
                }
            }
            else
            {
                // Leaving editing clears the table, so it is filled again the next time editing
                // starts.
                m_MouseHooks.BlockNextHooks = false;
                BlockedButtons.Clear();
            }
        }
        

        #region accessors

        #region Keyboard Input for commands
        /// <summary>
        /// While true, the keyboard hook sends no KeyDown or KeyUp to the command mode, though
        /// Escape, Delete and Enter are still handled.
        /// </summary>
        public static bool PreventUndoRedoKeys = false;
        #endregion
        #endregion

        /// <summary>
        /// Holds x, y, width and height as read from the renderer; index 2 is the width checked by
        /// SetGlobals.
        /// </summary>
        int[] m_viewport;


        #endregion
        #region Vars

        /// <summary>
        /// Column order follows what the renderer returns; SetGlobals publishes these same arrays,
        /// not copies.
        /// </summary>
        double[] m_projMat;
        double[] m_mVMat;

        #endregion

        /// <summary>
        /// Created unattached in the constructor; OnMouseInput sets its BlockNextHooks for each
        /// message.
        /// </summary>
        LocalWindowsHook m_MouseHooks;
    }
}
