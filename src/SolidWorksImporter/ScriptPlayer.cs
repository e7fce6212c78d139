/*
 * Shows the command stack of the current subdivision edit object as a list, and moves the model
 * through that stack by undoing or redoing commands as the selected row changes. Row 0 is the
 * initial state and row n is the nth command. Every control, and every playback step, only sets
 * cmdList.SelectedIndex; cmdList_SelectedIndexChanged then calls ChangeIndex, which runs the undo
 * or redo calls for the difference and refreshes the display. Playback runs a BackgroundWorker
 * loop that sends each step to the UI thread and sleeps between steps. CommandStack_ListChanged
 * follows undo and redo done elsewhere, and m_insideChange stops it from echoing the form's own
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Power;

namespace SolidWorksImporter
{
    public partial class ScriptPlayer : FloatingWindow
    {
        #region VARIABLES

        /// <summary>
        /// Pause between playback steps. playSpeed_Scroll recomputes it.
        /// </summary>
        private TimeSpan m_stepDuration = TimeSpan.FromMilliseconds(1000);
        /// <summary>
        /// Number of rows a fast step moves, taken from stepSpeed, whose minimum is 1. The
        /// single-step handlers set it to 1 for one call and then put it back.
        /// </summary>
        private int m_fastStepCount = 1;
        /// <summary>
        /// Switched by the play buttons and read by the worker loop on another thread. InternalPlay
        /// clears it when the list end is reached in the playing direction.
        /// </summary>
        private bool m_isPlaying;
        private BackgroundWorker m_worker;
        /// <summary>
        /// Set while a fast-step handler is assigning the selection, so that a nested fast step
        /// during that assignment does nothing.
        /// </summary>
        private bool m_stepping = false;
        /// <summary>
        /// Row whose state the model is currently in. ChangeIndex compares the new row against it
        /// to choose undo or redo and how many. cmdList_DrawItem uses it when there is no
        /// selection.
        /// </summary>
        private int m_lastCmdIndex = 0;
        /// <summary>
        /// Direction of the current playback. It is copied into the worker's argument when a run
        /// starts.
        /// </summary>
        private bool m_playingForward = true;
        /// <summary>
        /// When false, ChangeIndex only moves the highlight and skips the undo, redo and mesh
        /// refresh. It is used for stack changes that have already happened.
        /// </summary>
        private bool m_undoRedoOnListChange = true;
        /// <summary>
        /// When true, commands whose type name is SelectionCmd get no row, and m_noSelMapping
        /// translates list rows to stack positions.
        /// </summary>
        private bool m_hideSelectionCmds = false;
        /// <summary>
        /// Snapshot of the edit object. SaveEditObjectState fills it in Init and saveBtn_Click, and
        /// restoreBtn_Click rolls back to it.
        /// </summary>
        private System.IO.MemoryStream m_meshState = null;
        /// <summary>
        /// True while this form is changing the selection or playing. CommandStack_ListChanged then
        /// ignores Undo and Redo events, so the list does not step a second time.
        /// </summary>
        private bool m_insideChange = false;
        /// <summary>
        /// Keys count the non-selection commands from 0. Values are their positions among all
        /// commands in CommandStack.Commands.
        /// </summary>
        private Dictionary<int, int> m_noSelMapping = new Dictionary<int, int>();

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Read again on every access. It is null when the edit object is not a VPGASubDObject.
        /// </summary>
        private VPGASubDObject SubD
        {
            get { return Global.GetEditObject() as VPGASubDObject; }
        }

        /// <summary>
        /// Dereferences SubD, so it throws when SubD is null. The closing and hiding handlers check
        /// SubD before using it.
        /// </summary>
        private CommandStack CommandStack
        {
            get { return SubD.SubDExec.CommandStack; }
        }

        #endregion
        
        #region CONSTRUCTORS

        public ScriptPlayer() : base(null)
        {
            InitializeComponent();
            // Both constructors run the designer setup before OneTimeInit, because OneTimeInit
            // uses the controls.
            OneTimeInit();
        }

        public ScriptPlayer(int left, int top) : base(null, left, top)
        {
            InitializeComponent();
            OneTimeInit();
        }

        private void OneTimeInit()
        {
            // Init sets this to true when there is no subdivision edit object or when setup
            // throws. In that case owner drawing and localization are skipped below.
            ForceNewWindow = false; // assume its not needed now
            Init();
            // Setting Checked raises viewMode_CheckedChanged, which blocks document command
            // updates from the start.
            viewMode.Checked = true; // implementers are accustomed to start in this state
            this.VisibleChanged += new EventHandler(ScriptPlayer_VisibleChanged);
            if (!ForceNewWindow)
            {
                // Owner drawing lets cmdList_DrawItem grey out undone rows. The fixed 16-pixel
                // height is also used by PopulateCommandStackDisplay to count visible rows.
                cmdList.DrawMode = DrawMode.OwnerDrawFixed;
                cmdList.ItemHeight = 16;

                // Localization
                SetText();
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the list and the snapshot for the current edit object, then applies the
        /// view-mode block again.
        /// </summary>
        public void ResetForm()
        {
            AbstractExecutive.IconsNeedUpdate = true;
            Init();
            DocViewHandler.BlockCommandUpdates = viewMode.Checked;
        }

        private void Init()
        {
            try
            {
                if (SubD == null)
                {
                    ForceNewWindow = true;
                    return;
                }
                PopulateCommandStackDisplay();
                // A new snapshot is taken on each Init, so Reload Mesh State returns to the state
                // from the last open or reset, unless Save replaced it since.
                SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.SaveEditObjectState(ref m_meshState);
                // Removing the handler before adding it leaves exactly one subscription when Init
                // runs again. Removing a handler that is not attached does nothing.
                CommandStack.ListChanged -= new Action<CommandStack.StackChangeType>(CommandStack_ListChanged); // Block duplicate handling
                CommandStack.ListChanged += new Action<CommandStack.StackChangeType>(CommandStack_ListChanged);
            }
            catch (Exception)
            {
                // Any failure during setup is treated the same as having no edit object.
                ForceNewWindow = true;
            }
        }

        private void SetText()
        {
            Text = CommandStrings.ScriptPlayer_Lbl_CmdStackPlayer;
            saveBtn.Text = CommandStrings.ScriptPlayer_Lbl_SaveMesh;
            restoreBtn.Text = CommandStrings.ScriptPlayer_Lbl_RestoreMesh;
            viewMode.Text = CommandStrings.ScriptPlayer_Lbl_ViewMode;

            // Tool Tips
            IwToolTip toolTip = new IwToolTip();
            // label1 and label2 show only images, so their tooltips carry the meaning of the two
            // sliders.
            toolTip.SetToolTip(gotoStartBtn, CommandStrings.ScriptPlayer_Tip_GotoStart);
            toolTip.SetToolTip(gotoEndBtn, CommandStrings.ScriptPlayer_Tip_GotoEnd);
            toolTip.SetToolTip(stepBackBtn, CommandStrings.ScriptPlayer_Tip_StepBack);
            toolTip.SetToolTip(stepForwardBtn, CommandStrings.ScriptPlayer_Tip_StepForward);
            toolTip.SetToolTip(fastStpBackBtn, CommandStrings.ScriptPlayer_Tip_FastStepBack);
            toolTip.SetToolTip(fastStpForwardBtn, CommandStrings.ScriptPlayer_Tip_FastStepForward);
            toolTip.SetToolTip(playPauseBtn, CommandStrings.ScriptPlayer_Tip_PlayPause);
            toolTip.SetToolTip(playSpeed, CommandStrings.ScriptPlayer_Tip_PlaySpeed);
            toolTip.SetToolTip(stepSpeed, CommandStrings.ScriptPlayer_Tip_StepCount);
            toolTip.SetToolTip(saveBtn, CommandStrings.ScriptPlayer_Tip_SaveMesh);
            toolTip.SetToolTip(restoreBtn, CommandStrings.ScriptPlayer_Tip_RestoreMesh);
            toolTip.SetToolTip(cmdList, CommandStrings.ScriptPlayer_Tip_Stack);
            toolTip.SetToolTip(viewMode, CommandStrings.ScriptPlayer_Tip_ViewMode);
            toolTip.SetToolTip(playBackward, CommandStrings.ScriptPlayer_Tip_PlayBackwards);
            toolTip.SetToolTip(label1, CommandStrings.ScriptPlayer_Lbl_PlaySpeed);
            toolTip.SetToolTip(label2, CommandStrings.ScriptPlayer_Lbl_StepCount);
        }

        /// <summary>
        /// Unsubscribes from the stack, lifts the command-update block and asks for an icon
        /// refresh.
        /// </summary>
        private void ScriptPlayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            AbstractExecutive.IconsNeedUpdate = true;
            if (SubD != null)
            {
                CommandStack.ListChanged -= new Action<CommandStack.StackChangeType>(CommandStack_ListChanged); // Block duplicate handling
            }
            DocViewHandler.BlockCommandUpdates = false;

            if (viewMode.Checked)
            {
                // Selecting the last row lets cmdList_SelectedIndexChanged, while IsShown holds,
                // redo the commands that were stepped back over, so the model is left at the end
                // of the stack.
                gotoEndBtn_Click(null, null);
            }
        }

        /// <summary>
        /// Does the same cleanup as closing whenever the window becomes hidden.
        /// </summary>
        private void ScriptPlayer_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                AbstractExecutive.IconsNeedUpdate = true;
                if (SubD != null)
                {
                    CommandStack.ListChanged -= new Action<CommandStack.StackChangeType>(CommandStack_ListChanged); // Block duplicate handling
                }
                DocViewHandler.BlockCommandUpdates = false;

                if (viewMode.Checked)
                {
                    gotoEndBtn_Click(null, null);
                }
            }
        }

        private void CommandStack_ListChanged(CommandStack.StackChangeType changeType)
        {
            // A cleared or trimmed stack no longer matches the rows, so the list is rebuilt even
            // during the form's own changes.
            if (changeType == CommandStack.StackChangeType.Cleared || changeType == CommandStack.StackChangeType.Trimmed)
            {
                PopulateCommandStackDisplay();
            }
            else if (!m_insideChange)
            {
                if (changeType == CommandStack.StackChangeType.Undo)
                {
                    try
                    {
                        // The stack has already undone this command, so the highlight moves back
                        // one row without undoing again. The finally block restores the flag if
                        // stepping throws.
                        m_undoRedoOnListChange = false;
                        stepBackBtn_Click(null, null);
                    }
                    finally
                    {
                        m_undoRedoOnListChange = true;
                    }
                }
                else if (changeType == CommandStack.StackChangeType.Redo)
                {
                    try
                    {
                        // Same as the Undo case, but it moves forward one row for a redo made
                        // outside the form.
                        m_undoRedoOnListChange = false;
                        stepForwardBtn_Click(null, null);
                    }
                    finally
                    {
                        m_undoRedoOnListChange = true;
                    }
                }
            }
        }

        /// <summary>
        /// A first click starts forward playback. Pressing either play button during playback stops
        /// it, because m_isPlaying flips to false before the cancel request.
        /// </summary>
        private void playPauseBtn_Click(object sender, EventArgs e)
        {
            m_isPlaying = !m_isPlaying;
            m_playingForward = true;
            LaunchWorker();
        }

        private void playBackward_Click(object sender, EventArgs e)
        {
            m_isPlaying = !m_isPlaying;
            m_playingForward = false;
            LaunchWorker();
        }

        /// <summary>
        /// While a worker is busy, this only requests cancellation. Otherwise it starts a new run
        /// when m_isPlaying is set.
        /// </summary>
        private void LaunchWorker()
        {
            if (m_worker != null && m_worker.IsBusy)
            {
                // The running worker stops at its next check; its completion starts the next run.
                m_worker.CancelAsync();
                return;
            }
            if (m_isPlaying)
            {
                m_worker = new BackgroundWorker();
                m_worker.DoWork += new DoWorkEventHandler(PlayCommands);
                m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
                m_worker.WorkerSupportsCancellation = true;
                // The direction is passed as the argument, so changing m_playingForward later does
                // not turn a loop that is already running.
                m_worker.RunWorkerAsync(m_playingForward);
            }
        }

        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A run that was cancelled while m_isPlaying had been switched back on is relaunched
            // with the current direction. Any other ending clears m_isPlaying.
            if (e.Cancelled && m_isPlaying)
                LaunchWorker();
            else
                m_isPlaying = false;
        }

        private void PlayCommands(object sender, DoWorkEventArgs e)
        {
            // Transform gizmos are hidden during playback. The finally block puts back the value
            // that was saved here.
            bool displayCache = GizmoCommandMode.DisplayTransformGizmos;
            bool playForward = (bool)e.Argument;
            BackgroundWorker worker = (BackgroundWorker)sender;
            try
            {
                m_insideChange = true;
                GizmoCommandMode.DisplayTransformGizmos = false;

                while (m_isPlaying && !worker.CancellationPending)
                {
                    // InternalPlay touches cmdList and the command stack, so it is marshalled to
                    // the UI thread.
                    if (cmdList.InvokeRequired)
                        cmdList.Invoke(new Action(() => { InternalPlay(playForward); }));
                    else
                        InternalPlay(playForward);

                    // The loop stops when there is no current command node. It sleeps only when
                    // another command follows, so the last step ends without a full pause.
                    if (CommandStack.CurrentCommandNode == null) break;
                    if (CommandStack.CurrentCommandNode.Next != null)
                    {
                        Thread.Sleep(m_stepDuration);
                    }
                }
            }
            finally
            {
                // Passing the pending cancel on as e.Cancel is what gives the completion handler
                // Cancelled = true.
                e.Cancel = worker.CancellationPending;
                GizmoCommandMode.DisplayTransformGizmos = displayCache;
                m_insideChange = false;
            }            
        }

        /// <summary>
        /// Makes one fast step in the given direction. m_isPlaying then stays set only while an end
        /// row has not been reached. For example, with 5 rows, forward play stops once row 4 is
        /// selected.
        /// </summary>
        private void InternalPlay(bool playForward)
        {
            if (playForward)
            {
                fastStpForwardBtn_Click(null, null);
                m_isPlaying = cmdList.SelectedIndex != (cmdList.Items.Count - 1);
            }
            else
            {
                fastStpBackBtn_Click(null, null);
                m_isPlaying = cmdList.SelectedIndex != 0;
            }
            cmdList.Refresh();
        }

        /// <summary>
        /// Steps back exactly one row while keeping the slider's step count.
        /// CommandStack_ListChanged also calls it for outside undos.
        /// </summary>
        private void stepBackBtn_Click(object sender, EventArgs e)
        {
            // Just rolling back the last command
            int stepCount = m_fastStepCount;
            try
            {
                m_fastStepCount = 1;
                fastStpBackBtn_Click(null, null);
            }
            finally
            {
                m_fastStepCount = stepCount;
            }
        }

        private void fastStpBackBtn_Click(object sender, EventArgs e)
        {
            try
            {
                m_insideChange = true;
                if (!m_stepping)
                {
                    try
                    {
                        m_stepping = true;
                        // The step is clamped at row 0. For example, row 3 with a step count of 5
                        // goes to row 0. Setting SelectedIndex triggers the undo through
                        // cmdList_SelectedIndexChanged.
                        cmdList.SelectedIndex = Math.Max(0, cmdList.SelectedIndex - m_fastStepCount);
                    }
                    finally
                    {
                        m_stepping = false;
                    }
                }
            }
            finally
            {
                m_insideChange = false;
            }
        }

        private void gotoStartBtn_Click(object sender, EventArgs e)
        {
            try
            {
                m_insideChange = true;
                // Selecting row 0 undoes every command back to the initial state.
                cmdList.SelectedIndex = 0;
            }
            finally
            {
                m_insideChange = false;
            }
        }

        /// <summary>
        /// Steps forward exactly one row while keeping the slider's step count.
        /// CommandStack_ListChanged also calls it for outside redos.
        /// </summary>
        private void stepForwardBtn_Click(object sender, EventArgs e)
        {
            // Just beginning playback of the next command
            int stepCount = m_fastStepCount;
            try
            {
                m_fastStepCount = 1;
                fastStpForwardBtn_Click(null, null);
            }
            finally
            {
                m_fastStepCount = stepCount;
            }
        }

        private void fastStpForwardBtn_Click(object sender, EventArgs e)
        {
            try
            {
                m_insideChange = true;
                if (!m_stepping)
                {
                    try
                    {
                        m_stepping = true;
                        // The step is clamped at the last row. For example, with 10 rows, row 8
                        // and a step count of 5 give min(9, 13) = 9.
                        cmdList.SelectedIndex = Math.Min(cmdList.Items.Count - 1, cmdList.SelectedIndex + m_fastStepCount);
                    }
                    finally
                    {
                        m_stepping = false;
                    }
                }
            }
            finally
            {
                m_insideChange = false;
            }
        }

        private void gotoEndBtn_Click(object sender, EventArgs e)
        {
            try
            {
                m_insideChange = true;
                cmdList.SelectedIndex = cmdList.Items.Count - 1;
            }
            finally
            {
                m_insideChange = false;
            }
        }

        /// <summary>
        /// Overwrites the snapshot that Reload Mesh State returns to.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.SaveEditObjectState(ref m_meshState);
        }

        private void restoreBtn_Click(object sender, EventArgs e)
        {
            // After the rollback, the edit object is fetched again. If it is a subdivision object,
            // it is put into editing, subscribed once, made current and relisted, and its meshes
            // are rebuilt.
            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.RollbackEditObjectToPreviousState(ref m_meshState, false, true, true);

            VPGASubDObject subdObj = Global.GetEditObject() as VPGASubDObject;
            if (subdObj != null)
            {
                subdObj.Edit();
                CommandStack.ListChanged -= new Action<CommandStack.StackChangeType>(CommandStack_ListChanged); // Block duplicate handling
                CommandStack.ListChanged += new Action<CommandStack.StackChangeType>(CommandStack_ListChanged);
                SubdivisionEditor.Addin.SubDEditor.SetCurrentSubD(subdObj);
                PopulateCommandStackDisplay();
                SubD.Invalidate(ValidationTypes.MeshUpdate);
                SubD.UpdateMeshes();
            }
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        private void playSpeed_Scroll(object sender, EventArgs e)
        {
            // The pause is 2000 − 200 × value milliseconds, with a floor of 50. For example, value
            // 1 gives 1800 ms and value 10 gives 0, which is raised to 50 ms.
            m_stepDuration = TimeSpan.FromMilliseconds(Math.Max(2000 - playSpeed.Value * 200, 50));
        }

        private void stepSpeed_Scroll(object sender, EventArgs e)
        {
            m_fastStepCount = stepSpeed.Value;
        }

        /// <summary>
        /// Rebuilds every row from the stack and selects the row of the current command. Rows are
        /// numbered with zeros padded to the width of the command count. For example, 12 commands
        /// give the format "00", so the rows read "01)  name".
        /// </summary>
        private void PopulateCommandStackDisplay()
        {
            cmdList.Items.Clear();
            cmdList.Items.Add("Initial State");
            m_noSelMapping.Clear();
            if (m_hideSelectionCmds)
            {
                int noSelIndex = -1;
                int trueIndex = -1;
                foreach (AbstractCommand command in CommandStack.Commands)
                {
                    ++trueIndex;
                    if (command.GetType().Name == "SelectionCmd") continue;
                    m_noSelMapping.Add(++noSelIndex, trueIndex);
                }
            }

            int digitCount;
            if (!m_hideSelectionCmds)
            {
                digitCount = CommandStack.Commands.Count.ToString().Length;
            }
            else
            {
                digitCount = m_noSelMapping.Count.ToString().Length;
            }

            int index = 1;
            int zeros = digitCount;
            StringBuilder missingZerosStr = new StringBuilder();
            for (int j = 0; j < zeros; ++j)
            {
                missingZerosStr.Append("0");
            }

            int currentCommandIndex = 0;
            foreach (AbstractCommand command in CommandStack.Commands)
            {
                // If no command matches CommandStack.CurrentCommand, this stays 0 and "Initial
                // State" is selected.
                if (command == CommandStack.CurrentCommand) currentCommandIndex = index;
                if (m_hideSelectionCmds && command.GetType().Name == "SelectionCmd") continue;

                cmdList.Items.Add((index++).ToString(missingZerosStr.ToString()) + ")  " + GetCommandName(command));
            }

            if (m_hideSelectionCmds)
            {
                m_lastCmdIndex = m_noSelMapping[currentCommandIndex];
            }
            else
            {
                m_lastCmdIndex = currentCommandIndex;
            }
            // m_lastCmdIndex already equals the new selection, so the SelectedIndexChanged this
            // raises makes ChangeIndex return without undoing or redoing.
            cmdList.SelectedIndex = m_lastCmdIndex;

            int visibleItems = cmdList.ClientSize.Height / cmdList.ItemHeight;
            // Scrolls so the current row is the last visible one. For example, with 12 visible
            // rows and current row 20, TopIndex becomes 9.
            cmdList.TopIndex = Math.Max(currentCommandIndex - visibleItems + 1, 0);
        }

        private string GetCommandName(AbstractCommand command)
        {
            return command.GetName();
        }

        /// <summary>
        /// Rows after the current one are drawn grey as undone commands, and the selected row is
        /// drawn white on the highlight. With no selection, m_lastCmdIndex decides which rows are
        /// grey.
        /// </summary>
        private void cmdList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                e.DrawBackground();

                Brush stringBrush = Brushes.Black;
                int currentCmdIndex = cmdList.SelectedIndex;

                if (currentCmdIndex < 0)
                {
                    currentCmdIndex = m_lastCmdIndex;
                }
                else if (e.Index == currentCmdIndex)
                {
                    stringBrush = Brushes.White;
                }

                if (e.Index > currentCmdIndex)
                {
                    stringBrush = Brushes.Gray;
                }

                e.Graphics.DrawString(cmdList.Items[e.Index].ToString(), e.Font, stringBrush, e.Bounds, StringFormat.GenericDefault);

                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Applies the display settings recorded for a command, writing each SubD property only
        /// when it differs. By default it uses the command after the current node, which is the
        /// next one to redo. With no current command, it falls back to LastCommand only when
        /// tryToUseNextCommand is false.
        /// </summary>
        private void SetCommandDisplayState(bool tryToUseNextCommand = true)
        {
            AbstractCommand cmd = CommandStack.CurrentCommand;
            if (cmd == null)
            {
                if (!tryToUseNextCommand) cmd = CommandStack.LastCommand;
                if (cmd == null) return;
            }

            DisplayState dispState = cmd.DisplayStateDuringCommand;
            if (tryToUseNextCommand)
            {
                LinkedListNode<AbstractCommand> node = CommandStack.CurrentCommandNode;
                if (node != null && node.Next != null && node.Next.Value != null)
                {
                    dispState = node.Next.Value.DisplayStateDuringCommand;
                }
            }

            if (dispState != null && dispState != null)
            {
                DisplayMode displayType = dispState.DisplayType;
                if (displayType != SubD.DisplayMode)
                {
                    SubD.DisplayMode = displayType;
                }

                if (dispState.HideEdges != SubD.HideEdges)
                {
                    SubD.HideEdges = dispState.HideEdges;
                }

                if (dispState.HideFaces != SubD.HideFaces)
                {
                    SubD.HideFaces = dispState.HideFaces;
                }

                if (dispState.HideVertices != SubD.HideVertices)
                {
                    SubD.HideVertices = dispState.HideVertices;
                }

                if (dispState.SubdivisionLevel != SubD.SubdivisionLevel)
                {
                    SubD.SubdivisionLevel = dispState.SubdivisionLevel;
                }
            }
        }

        private void cmdList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only while IsShown. m_insideChange keeps the Undo and Redo events raised by
            // ChangeIndex from moving the list again.
            if (IsShown)
            {
                try
                {
                    m_insideChange = true;
                    ChangeIndex(cmdList.SelectedIndex);
                }
                finally
                {
                    m_insideChange = false;
                }
            }
        }

        /// <summary>
        /// Returns early when the row has not changed. In hidden-selection mode, rows are first
        /// translated to stack positions through m_noSelMapping.
        /// </summary>
        private void ChangeIndex(int newIndex)
        {
            if (m_lastCmdIndex == newIndex)
            {
                return;
            }

            int commandIndex = newIndex;
            int refreshLastIndex = m_lastCmdIndex;
            if (m_hideSelectionCmds)
            {
                commandIndex = m_noSelMapping[newIndex];
                refreshLastIndex = m_noSelMapping[m_lastCmdIndex];
            }

            int lastIndex = cmdList.Items.Count - 1;
            // Keeps the invalidation loops within existing rows when the list has become shorter
            // than the last applied row.
            if (m_lastCmdIndex > lastIndex) m_lastCmdIndex = lastIndex;

            // The active command mode is popped before undoing or redoing, and it is pushed again
            // below when not playing.
            SubD.CommandModeManager.PopCommandMode();
            if (refreshLastIndex > commandIndex)
            {
                for (int i = newIndex; i <= m_lastCmdIndex; i++)
                {
                    cmdList.Invalidate(cmdList.GetItemRectangle(i));
                }
                if (m_undoRedoOnListChange)
                {
                    // Undoes one command per row moved. For example, moving from row 7 to row 4
                    // makes three Undo calls.
                    for (int i = commandIndex; i < refreshLastIndex; i++)
                        SubD.SubDExec.Undo(CommandStack.StackChangeType.Undo);
                }
            }
            else
            {
                for (int i = m_lastCmdIndex; i <= newIndex; i++)
                {
                    cmdList.Invalidate(cmdList.GetItemRectangle(i));
                }
                if (m_undoRedoOnListChange)
                {
                    // Redoes one command per row moved. For example, moving from row 2 to row 5
                    // makes three Redo calls.
                    for (int i = refreshLastIndex; i < commandIndex; i++)
                        SubD.SubDExec.Redo(CommandStack.StackChangeType.Redo);
                }
            }

            // Push Gizmos back onto the application
            if (!m_isPlaying)
            {
                // Outside playback, the current command's mode is pushed back, except for
                // CreatePolyEdgeCmd. Selection is restored instead when there is no current
                // command, when the command is CreatePolyEdgeCmd, or when the push fails.
                if (CommandStack.CurrentCommand != null && CommandStack.CurrentCommand.GetType() != typeof(CreatePolyEdgeCmd))
                {
                    if (!SubD.CommandModeManager.PushCommandMode(CommandStack.CurrentCommand))
                        (Global.OpenContext.UserPage as EditSubdPMPage).SetSelection();
                }
                else
                    (Global.OpenContext.UserPage as EditSubdPMPage).SetSelection();
            }

            // Calling Undo seems to reset the current command, so reset appropriately
            if (m_undoRedoOnListChange)
            {
                // Moving forward passes true, so the next command's display state is used.
                SetCommandDisplayState(m_lastCmdIndex < commandIndex);

                // The mesh is invalidated for multi-row steps, manual moves and backward play.
                // During forward single-step playback, only the Mirror command forces it.
                if (m_fastStepCount > 1 || !m_isPlaying || !m_playingForward)
                {
                    SubD.Invalidate(ValidationTypes.MeshUpdate);
                }
                else if (CommandStack.CurrentCommand != null && CommandStack.CurrentCommand.GetName() ==
                         CommandStrings.UISubDMod_Lbl_Mirror)
                {
                    SubD.Invalidate(ValidationTypes.MeshUpdate);
                }
            }

            // Meshes are rebuilt and the window repainted only when this form made the stack
            // change.
            if (m_undoRedoOnListChange)
            {
                SubD.UpdateMeshes();
                GlobalFramework.UICallback.RepaintMainWindow();
            }

            // Recording the row last keeps m_lastCmdIndex matching the stack for the next
            // comparison.
            m_lastCmdIndex = newIndex;
        }

        private void hideSelCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the rows from the current stack and m_hideSelectionCmds.
            PopulateCommandStackDisplay();
        }

        private void viewMode_CheckedChanged(object sender, EventArgs e)
        {
            // While view mode is checked, document command updates stay blocked. The closing and
            // hiding handlers lift the block.
            DocViewHandler.BlockCommandUpdates = viewMode.Checked;
            AbstractExecutive.IconsNeedUpdate = true;
        }
    }
}
