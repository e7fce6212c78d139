/*
 * Hosts the add-in's global settings in one static GlobalOptions object, exposed through static
 * properties and edited by a fixed-size options form. Building the form loads the saved options
 * file with BinaryFormatter, clamps a few values into the sliders' ranges, pushes the values into
 * the controls and the platform settings, and lays out one panel per tree node. Control events
 * then write each change straight into s_options, and often into Global.PlatformSettings or the
 * graphics layer too, followed by a redraw. Closing the form writes s_options back to the same
 * file.
 */
using static SolidWorksImporter.SubdivisionEditor;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Platform;
using System.Globalization;
using System.Threading;


namespace SolidWorksImporter
{
    public class GlobalOptionsWindow : Form
    {
        // Static singleton options.  Use as GlobalOptionsWindow.SwBodyVisibleByDefault;
        public static GlobalOptions s_options = new GlobalOptions();

        public static Boolean SwBodyVisibleByDefault
        {
            get { return s_options.SwBodyVisibleByDefault; }
            set { s_options.SwBodyVisibleByDefault = value; }
        }
        public static swLengthUnit_e ObjUnits
        {
            get { return s_options.ObjUnits; }
            set { s_options.ObjUnits = value; }
        }
        public static swLengthUnit_e FbxUnits
        {
            get { return s_options.FbxUnits; }
            set { s_options.FbxUnits = value; }
        }
        public static swLengthUnit_e StlUnits
        {
            get { return s_options.StlUnits; }
            // Only code in this class can set it; stlUnitsCombo_SelectedIndexChanged writes the
            // field directly instead.
            private set { s_options.StlUnits = value; }
        }
        public static Boolean ShowBackEdgesInTransparency
        {
            get { return s_options.ShowBackEdgesInTransparency; }
            set { s_options.ShowBackEdgesInTransparency = value; }
        }
        public static Boolean ShowRetopoWarning
        {
            get { return s_options.ShowRetopoConversionWarning; }
            set { s_options.ShowRetopoConversionWarning = value; }
        }
        public static Boolean DisableSolidworksBlocking
        {
            get { return s_options.DisableBlocking; }
            set { s_options.DisableBlocking = value; }
        }
        public static Boolean DisableShaders
        {
            get { return s_options.DisableShaders; }
            set { s_options.DisableShaders = value; }
        }
        public static Boolean ShowRETabAndMenu
        {
            get { return s_options.ShowRETab; }
            set { s_options.ShowRETab = value; }
        }
        public static CultureInfo CurrentUICulture
        {
            get { return s_options.CurrentUICulture; }
            set { s_options.CurrentUICulture = value; }
        }
        public static float TriadThickness
        {
            get { return s_options.GizmoThickness; }
            set { s_options.GizmoThickness = value; }
        }
        public static Boolean ShowFloatingNumberWindow
        {
            get { return s_options.ShowFloatingNumberWindow; }
            set { s_options.ShowFloatingNumberWindow = value; }
        }
        /// <summary>
        /// Maps tree node names to the panels they show; treeView1_AfterSelect looks up e.Node.Name
        /// here, so every node name must be a key.
        /// </summary>
        private Dictionary<string, Panel> m_treeNav = new Dictionary<string, Panel>();
        /// <summary>
        /// All panels are moved to this one spot in InitControls so that they stack and only the
        /// visible one is seen.
        /// </summary>
        private Point panelLoc = new Point(129, 13);
        private Size panelSize = new Size(400, 197);

        public bool UpdateUnitsOnPartnerForm = true;
        public bool initializing = true;

        private static bool m_InitUI = false;

        private bool m_shown;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel generalPnl;
        private System.Windows.Forms.Panel displayPnl;
        private System.Windows.Forms.CheckBox blockingCheck;
        private System.Windows.Forms.CheckBox backEdgeCheck;
        private System.Windows.Forms.CheckBox swBodiesVisible;
        private System.Windows.Forms.Panel zebraPnl;
        private System.Windows.Forms.Label zebraDirectionLbl;
        private System.Windows.Forms.RadioButton zebraHor;
        private System.Windows.Forms.TrackBar zebraDensity;
        private System.Windows.Forms.Label zebraDensityLbl;
        private System.Windows.Forms.RadioButton zebraVert;
        private System.Windows.Forms.CheckBox shadersCheck;
        private System.Windows.Forms.Label languageLbl;
        private System.Windows.Forms.ComboBox languageCmbo;
        private System.Windows.Forms.TrackBar triadThickness;
        private System.Windows.Forms.Label lblTriadThickness;
        private System.Windows.Forms.CheckBox showNumWindow;
        private System.Windows.Forms.Label stlUnitsLbl;
        private System.Windows.Forms.ComboBox stlUnitsCombo;
        private System.Windows.Forms.CheckBox showRetopoWarning;
        private System.Windows.Forms.TrackBar zBufferSlider;
        private System.Windows.Forms.Label zBufferLabel;
        private System.Windows.Forms.CheckBox showRETabCheck;

        /// <summary>
        /// The order matters: the designer controls must exist before InitRetopoOptions adds to
        /// generalPnl, and before InitControls loads settings into them. Setting ShowRetopoWarning
        /// after loading replaces the saved value of that flag each time the window is built.
        /// </summary>
        public GlobalOptionsWindow()
        {
            InitializeComponent();
            InitRetopoOptions();
            InitControls();
            FormClosed += new FormClosedEventHandler(GlobalOptionsWindow_FormClosed);
            Shown += new EventHandler(GlobalOptionsWindow_Shown);
            BackColor = Addin.backColor;
            ShowRetopoWarning = true;
            initializing = false;
            m_shown = false;
        }

        /// <summary>
        /// Builds the retopology-warning checkbox in code, adds it to the General panel and wires
        /// its handler before setting Checked, so that handler runs and stores true.
        /// </summary>
        private void InitRetopoOptions()
        {
            showRetopoWarning = new System.Windows.Forms.CheckBox();
            generalPnl.Controls.Add(showRetopoWarning);
            showRetopoWarning.AutoSize = true;
            showRetopoWarning.Location = new System.Drawing.Point(7, 95);
            showRetopoWarning.Name = "showRetopoWarning";
            showRetopoWarning.Size = new System.Drawing.Size(90, 17);
            showRetopoWarning.TabIndex = 5;
            showRetopoWarning.Text = "showRetopoWarning";
            showRetopoWarning.UseVisualStyleBackColor = true;
            showRetopoWarning.CheckedChanged += new EventHandler(showRetopoWarning_CheckChanged);
            showRetopoWarning.Checked = true;
            SwUICallback.ShiftLowerToolBoxes(showRetopoWarning, this);
        }

        private void GlobalOptionsWindow_Shown(object sender, EventArgs e)
        {
            // Set only once the form is on screen, so handlers that show a restart message stay
            // silent while the constructor fills in the controls.
            m_shown = true;
        }

        private void GlobalOptionsWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveConfig();
            m_shown = false;
        }

        public bool IsShown()
        {
            return m_shown;
        }

        /// <summary>
        /// Overwrites the options file in the add-in folder with the serialized s_options;
        /// FileMode.Create truncates any earlier file. Any exception is caught and dropped, so
        /// closing the form never throws.
        /// </summary>
        public void SaveConfig()
        {
            string opt = SwUtilities.GetSWAppFolder() + "PowerSurfacingConfig";
            try
            {
                using (FileStream fs = File.Open(opt, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(fs, s_options);
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Must run after InitializeComponent. It loads settings first, so InitControlState sees
        /// the loaded values, and then lays out the panels.
        /// </summary>
        void InitControls()
        {
            LoadSettings();
            InitControlState();

            //make tree nav
            m_treeNav.Add("General", generalPnl);
            m_treeNav.Add("Display", displayPnl);
            m_treeNav.Add("Zebra", zebraPnl);

            // Every panel gets the same location and size and is hidden; the panel for the last
            // selection is shown further down.
            foreach (Panel p in m_treeNav.Values)
            {
                p.AutoSize = false;
                p.Location = panelLoc;
                p.Size = panelSize;
                p.Visible = false;
            }
            // Example: 400 + 109 (tree width) + 50 gives a width of 559. generalPnl.Right is then
            // 129 + 400 = 529, so the 88-wide button moves to x = 441 and lines up with the
            // panels' right edge.
            Width = panelSize.Width + treeView1.Width + 50;
            button1.Location = new Point(generalPnl.Right - button1.Width, button1.Location.Y);

            try
            {
                // If the saved name is not a key, the dictionary throws KeyNotFoundException and
                // the catch falls back to the General panel.
                m_treeNav[s_options.LastShownPanel].Visible = true;
            }
            catch (Exception )
            {
                s_options.LastShownPanel = "General";
                m_treeNav[s_options.LastShownPanel].Visible = true;
            }
            treeView1.Nodes["Display"].ExpandAll();

            SetTextStrings();
        }

        /// <summary>
        /// Missing or unreadable files leave the default GlobalOptions in place. Each check below
        /// then repairs a value that would be invalid for the controls or for the UI thread.
        /// </summary>
        void LoadSettings()
        {
            string opt = SwUtilities.GetSWAppFolder() + "PowerSurfacingConfig";
            try
            {
                if (File.Exists(opt))
                {
                    using (FileStream fs = File.Open(opt, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        BinaryFormatter binFormat = new BinaryFormatter();
                        s_options = binFormat.Deserialize(fs) as GlobalOptions;
                    }
                }
            }
            catch (Exception )
            {
            }

            if (s_options.LastShownPanel == null)
            {
                s_options.LastShownPanel = "General";
            }
            // Keeps the density inside zebraDensity's range of 1 to 50; for example, 0 becomes 10
            // before InitControlState assigns it to the trackbar.
            if (s_options.ZebraLineDensity < 1)
            {
                s_options.ZebraLineDensity = 10;
            }
            if (s_options.CurrentUICulture == null)
            {
                s_options.CurrentUICulture =  CultureInfo.CreateSpecificCulture("en-US");
            }
            // Matches triadThickness's minimum of 10, because assigning a lower value to the
            // trackbar would throw.
            if (s_options.GizmoThickness < 10f)
            {
                s_options.GizmoThickness = 10f;
            }
            try
            {
                // Changes the UI culture of the calling thread only; if this fails, the thread
                // keeps its current culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = s_options.CurrentUICulture;
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Every assignment here raises the control's wired change event, so the handlers run
        /// during construction with m_shown still false.
        /// </summary>
        void InitControlState()
        {
            swBodiesVisible.Checked = SwBodyVisibleByDefault;
            backEdgeCheck.Checked = ShowBackEdgesInTransparency;
            blockingCheck.Checked = DisableSolidworksBlocking;
            zebraDensity.Value = s_options.ZebraLineDensity;
            zebraHor.Checked = !s_options.VerticalZebraStripes;
            zebraVert.Checked = s_options.VerticalZebraStripes;
            shadersCheck.Checked = DisableShaders;
            showNumWindow.Checked = s_options.ShowFloatingNumberWindow;
            // Setting SelectedIndex fires languageCmbo_SelectedIndexChanged, which normalizes the
            // stored culture; for example, a saved "en-GB" becomes "en-US". A culture that matches
            // none of the three prefixes leaves the combo unselected.
            if (s_options.CurrentUICulture.Name.StartsWith("en"))
            {
                languageCmbo.SelectedIndex = 0;
            }
            else if (s_options.CurrentUICulture.Name.StartsWith("es"))
            {
                languageCmbo.SelectedIndex = 1;
            }
            else if (s_options.CurrentUICulture.Name.StartsWith("zh"))
            {
                languageCmbo.SelectedIndex = 2;
            }
            Global.PlatformSettings.GizmoThickness = s_options.GizmoThickness;
            // The float thickness is truncated to an int for the trackbar, so a value of 12.7
            // shows as 12.
            triadThickness.Value = (int)Global.PlatformSettings.GizmoThickness;
            Global.PlatformSettings.ZBufferFactor = s_options.ZBufferFactor;
            zBufferSlider.Value = Global.PlatformSettings.ZBufferFactor;
            showRETabCheck.Checked = s_options.ShowRETab;
        }

        /// <summary>
        /// Replaces the designer's placeholder text with localized strings. It runs after
        /// LoadSettings has set the thread's UI culture, so the resource lookups use the saved
        /// language.
        /// </summary>
        void SetTextStrings()
        {
            this.button1.Text = CommandStrings.Close;
            swBodiesVisible.Text = CommandStrings.UI_GlobalOpt_Lbl_ShowBodies;
            blockingCheck.Text = CommandStrings.UI_Lbl_ToggleBlocking;
            languageLbl.Text = CommandStrings.UI_GlobalOpt_Lbl_Language;
            showRetopoWarning.Text = CommandStrings.UI_GlobalOpt_Lbl_RetopoWarning;
            backEdgeCheck.Text = CommandStrings.UI_GlobalOpt_Lbl_BackEdges;
            shadersCheck.Text = CommandStrings.UI_GlobalOpt_Lbl_Shaders;
            lblTriadThickness.Text = CommandStrings.UI_GlobalOpt_Lbl_TriadThickness;
            showNumWindow.Text = CommandStrings.UI_GlobalOpt_Lbl_FloatingNumWin;
            zebraDensityLbl.Text = CommandStrings.UI_GlobalOpt_Lbl_ZebraDensity;
            zebraDirectionLbl.Text = CommandStrings.UI_GlobalOpt_Lbl_ZebraDirection;
            zebraHor.Text = CommandStrings.UI_GlobalOpt_Lbl_ZebraHoriz;
            zebraVert.Text = CommandStrings.UI_GlobalOpt_Lbl_ZebraVert;

            IwToolTip tt = new IwToolTip();
            tt.SetToolTip(swBodiesVisible, CommandStrings.UI_GlobalOpt_Tip_ShowBodies);
            tt.SetToolTip(backEdgeCheck, CommandStrings.UI_GlobalOpt_Tip_BackEdges);
            tt.SetToolTip(shadersCheck, CommandStrings.UI_GlobalOpt_Tip_Shaders);
            tt.SetToolTip(blockingCheck, CommandStrings.UI_Tip_ToggleBlocking);
            tt.SetToolTip(zebraDensity, CommandStrings.UI_GlobalOpt_Tip_ZebraDensity);
            tt.SetToolTip(zebraDensityLbl, CommandStrings.UI_GlobalOpt_Tip_ZebraDensity);
            tt.SetToolTip(zebraVert, CommandStrings.UI_GlobalOpt_Tip_ZebraVert);
            tt.SetToolTip(zebraHor, CommandStrings.UI_GlobalOpt_Tip_ZebraHoriz);
            tt.SetToolTip(languageLbl, CommandStrings.UI_GlobalOpt_Tip_Language);
            tt.SetToolTip(languageCmbo, CommandStrings.UI_GlobalOpt_Tip_Language);
            tt.SetToolTip(lblTriadThickness, CommandStrings.UI_GlobalOpt_Tip_TriadThickness);
            tt.SetToolTip(showNumWindow, CommandStrings.UI_GlobalOpt_Tip_FloatingNumWin);
            tt.SetToolTip(showRETabCheck, CommandStrings.UI_GlobalOpt_Tip_ShowRETab);
        }

        private void showRetopoWarning_CheckChanged(object sender, EventArgs e)
        {
            ShowRetopoWarning = showRetopoWarning.Checked;
            s_options.ShowRetopoConversionWarning = showRetopoWarning.Checked;
        }

        /// <summary>
        /// Called statically before a retopology conversion. When the warning is turned off it
        /// returns true without asking; otherwise it returns true only if the user answers Yes in
        /// the WPF message box.
        /// </summary>
        public static Boolean ShowRetopoWarningMessage()
        {
            if (ShowRetopoWarning)
            {
                System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.No;
                StringBuilder SB = new StringBuilder();
                SB.AppendLine(CommandStrings.Retopo_Warning_CommandHistory);
                // AppendLine adds its own newline after "\n", which leaves a blank gap between the
                // warning and the question.
                SB.AppendLine("\n");
                SB.AppendLine(CommandStrings.SubDNurbs_Err_Continue);
                SB.AppendLine(CommandStrings.GlobalOpt_ChangeFromOptionsText);
                result = System.Windows.MessageBox.Show(SB.ToString(), CommandStrings.Retopo_Warning_Title, System.Windows.MessageBoxButton.YesNo);
                return (result == System.Windows.MessageBoxResult.Yes);
            }
            else
                return true;
        }


        private void swBodiesVisible_CheckedChanged(object sender, EventArgs e)
        {
            SwBodyVisibleByDefault = swBodiesVisible.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The change is applied only while m_InitUI is false.
        /// </summary>
        private void blockingCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_InitUI)
            {
                DisableSolidworksBlocking = blockingCheck.Checked;
                // While an editing session is active, unchecking is refused. Setting Checked back
                // to true re-enters this handler, which stores true and calls
                // SafeSetBlockingState(false); the outer call then returns.
                if(Global.OpenContext != null)
                    if (Global.OpenContext.IsEditingMode)
                    {
                        if (!DisableSolidworksBlocking)
                        {
                            MessageBox.Show(CommandStrings.UI_GlobalOpt_BlockingWarning, "quadaTro");
                            blockingCheck.Checked = true;
                            return;
                        }
                        SwUtilities.SafeSetBlockingState(false);
                    }
            }
        }

        /// <summary>
        /// Stores the flag, switches back-edge drawing in the graphics layer, then redraws the
        /// subdivision editor if one is open.
        /// </summary>
        private void backEdgeCheck_CheckedChanged(object sender, EventArgs e)
        {
            ShowBackEdgesInTransparency = backEdgeCheck.Checked;
            if (ShowBackEdgesInTransparency)
            {
                IwgfxInterface.EnableBackEdges();
            }
            else
            {
                IwgfxInterface.DisableBackEdges();
            }
            if( Addin.SubDEditor != null)
                Addin.SubDEditor.Redraw();
        }

        /// <summary>
        /// Hides every panel, shows the panel for the selected node and remembers it, so the next
        /// window opens on the same panel.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            foreach (var p in m_treeNav.Values)
            {
                p.Visible = false;
            }
            m_treeNav[e.Node.Name].Visible = true;
            s_options.LastShownPanel = e.Node.Name;
        }

        private void stlUnitsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Casts the list position straight to the enum, so the item order in stlUnitsCombo
            // must follow the enum's numeric order.
            s_options.StlUnits = (swLengthUnit_e)stlUnitsCombo.SelectedIndex;
        }

        /// <summary>
        /// Scroll is raised only by user input, so setting Value in InitControlState does not run
        /// this. If no editor is open, the new density is neither applied nor stored.
        /// </summary>
        private void zebraDensity_Scroll(object sender, EventArgs e)
        {
            if (Addin.SubDEditor != null)
            {
                int value = zebraDensity.Value;

                Global.PlatformSettings.ZebraStripeCount = value;
                s_options.ZebraLineDensity = value;
                IwgfxInterface.UpdateZebraLineCount(value);

                Addin.SubDEditor.Redraw();
            }
        }

        /// <summary>
        /// The two radio handlers uncheck each other. Vertical passes 0 to the graphics layer and
        /// horizontal passes 1. Both only store and apply the choice when a subdivision editor
        /// exists.
        /// </summary>
        private void zebraVert_CheckedChanged(object sender, EventArgs e)
        {
            if (zebraVert.Checked)
            {
                if (Addin.SubDEditor != null)
                {
                    Global.PlatformSettings.ZebraVerticalStripes = true;
                    s_options.VerticalZebraStripes = true;
                    zebraHor.Checked = false;
                    IwgfxInterface.UpdateZebraOrientation(0);

                    Addin.SubDEditor.Redraw();
                }
            }
        }

        private void zebraHor_CheckedChanged(object sender, EventArgs e)
        {
            if (zebraHor.Checked)
            {
                if (Addin.SubDEditor != null)
                {
                    Global.PlatformSettings.ZebraVerticalStripes = false;
                    s_options.VerticalZebraStripes = false;
                    zebraVert.Checked = false;
                    IwgfxInterface.UpdateZebraOrientation(1);
                    Addin.SubDEditor.Redraw();
                }
            }
        }

        /// <summary>
        /// The new setting is only stored here, and the restart message appears only for changes
        /// made while the window is on screen.
        /// </summary>
        private void shadersCheck_CheckedChanged(object sender, EventArgs e)
        {
            DisableShaders = shadersCheck.Checked;
            if (m_shown)
                MessageBox.Show(CommandStrings.UI_GlobalOpt_RestartSW, "quadaTro");
        }

        private void generalPnl_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Maps the combo position to a culture (0 en-US, 1 es, 2 zh-CHT). It is not applied to the
        /// thread here; LoadSettings applies the saved value the next time the window is built.
        /// </summary>
        private void languageCmbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (languageCmbo.SelectedIndex == 0)
            {
                s_options.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
            }
            else if (languageCmbo.SelectedIndex == 1)
            {
                s_options.CurrentUICulture = CultureInfo.CreateSpecificCulture("es");
            }
            else if (languageCmbo.SelectedIndex == 2)
            {
                s_options.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-CHT");
            }
            if (m_shown)
            {

                 MessageBox.Show(CommandStrings.UI_GlobalOpt_RestartSW);
            }
        }

        /// <summary>
        /// The gizmo size is scaled by the default thickness divided by the chosen thickness, with
        /// a floor of 0.9. At the default thickness the ratio is 1 and the size stays at the
        /// default; at twice the default thickness the ratio of 0.5 is raised to 0.9.
        /// </summary>
        private void triadThickness_Scroll(object sender, EventArgs e)
        {
            Global.PlatformSettings.GizmoThickness = (float)triadThickness.Value;
            s_options.GizmoThickness = (float)triadThickness.Value;
            Global.PlatformSettings.GizmoSize = PlatformSettings.GizmoSizeTemplate.Default * (float)Math.Max((PlatformSettings.GizmoThicknessTemplate.Default / Global.PlatformSettings.GizmoThickness), 0.9);
        }

        private void showNumWindow_CheckedChanged(object sender, EventArgs e)
        {
            s_options.ShowFloatingNumberWindow = showNumWindow.Checked;
        }

        /// <summary>
        /// Pushes the slider value (1 to 100) into the platform and the options. It then
        /// invalidates the current subdivision edit object's gizmo data and bumps its edit count,
        /// so the object is rebuilt before the redraw.
        /// </summary>
        private void zBufferSlider_Scroll(object sender, EventArgs e)
        {
            Global.PlatformSettings.ZBufferFactor = zBufferSlider.Value;
            s_options.ZBufferFactor = zBufferSlider.Value;

            VPGASubDObject subD = Global.GetEditObject() as VPGASubDObject;

            if (subD != null)
            {
                subD.Invalidate(subD.GizmoValidation | TeltaZo.Power.ValidationTypes.IncrementEditCount);
                if (Addin.SubDEditor != null)
                {
                    Addin.SubDEditor.Redraw();
                }
            }
        }

        private void showRETabCheck_CheckedChanged(object sender, EventArgs e)
        {
            ShowRETabAndMenu = showRETabCheck.Checked;
            if (m_shown)
                MessageBox.Show(CommandStrings.UI_GlobalOpt_RestartSW, "quadaTro");
        }

        /// <summary>
        /// Releases the designer component container, if there is one, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode generalNode = new System.Windows.Forms.TreeNode("General");
            System.Windows.Forms.TreeNode zebraNode = new System.Windows.Forms.TreeNode("Zebra");
            System.Windows.Forms.TreeNode displayNode = new System.Windows.Forms.TreeNode("Display", new System.Windows.Forms.TreeNode[] { zebraNode });
            this.button1 = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.generalPnl = new System.Windows.Forms.Panel();
            this.languageLbl = new System.Windows.Forms.Label();
            this.swBodiesVisible = new System.Windows.Forms.CheckBox();
            this.languageCmbo = new System.Windows.Forms.ComboBox();
            this.blockingCheck = new System.Windows.Forms.CheckBox();
            this.displayPnl = new System.Windows.Forms.Panel();
            this.showRETabCheck = new System.Windows.Forms.CheckBox();
            this.zBufferSlider = new System.Windows.Forms.TrackBar();
            this.zBufferLabel = new System.Windows.Forms.Label();
            this.showNumWindow = new System.Windows.Forms.CheckBox();
            this.triadThickness = new System.Windows.Forms.TrackBar();
            this.lblTriadThickness = new System.Windows.Forms.Label();
            this.shadersCheck = new System.Windows.Forms.CheckBox();
            this.backEdgeCheck = new System.Windows.Forms.CheckBox();
            this.stlUnitsCombo = new System.Windows.Forms.ComboBox();
            this.stlUnitsLbl = new System.Windows.Forms.Label();
            this.zebraPnl = new System.Windows.Forms.Panel();
            this.zebraDirectionLbl = new System.Windows.Forms.Label();
            this.zebraHor = new System.Windows.Forms.RadioButton();
            this.zebraDensity = new System.Windows.Forms.TrackBar();
            this.zebraDensityLbl = new System.Windows.Forms.Label();
            this.zebraVert = new System.Windows.Forms.RadioButton();
            this.generalPnl.SuspendLayout();
            this.displayPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zBufferSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.triadThickness)).BeginInit();
            this.zebraPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zebraDensity)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(169, 219);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(13, 13);
            this.treeView1.Name = "treeView1";
            generalNode.Name = "General";
            generalNode.Text = "General";
            zebraNode.Name = "Zebra";
            zebraNode.Text = "Zebra";
            displayNode.Name = "Display";
            displayNode.Text = "Display";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { generalNode, displayNode });
            this.treeView1.Size = new System.Drawing.Size(109, 197);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // generalPnl
            // 
            this.generalPnl.BackColor = System.Drawing.SystemColors.Window;
            this.generalPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.generalPnl.Controls.Add(this.languageLbl);
            this.generalPnl.Controls.Add(this.swBodiesVisible);
            this.generalPnl.Controls.Add(this.languageCmbo);
            this.generalPnl.Controls.Add(this.blockingCheck);
            this.generalPnl.Location = new System.Drawing.Point(129, 13);
            this.generalPnl.Name = "generalPnl";
            this.generalPnl.Size = new System.Drawing.Size(244, 197);
            this.generalPnl.TabIndex = 6;
            this.generalPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.generalPnl_Paint);
            // 
            // languageLbl
            // 
            this.languageLbl.AutoSize = true;
            this.languageLbl.Location = new System.Drawing.Point(7, 9);
            this.languageLbl.Name = "languageLbl";
            this.languageLbl.Size = new System.Drawing.Size(55, 13);
            this.languageLbl.TabIndex = 7;
            this.languageLbl.Text = "Language";
            // 
            // swBodiesVisible
            // 
            this.swBodiesVisible.AutoSize = true;
            this.swBodiesVisible.Location = new System.Drawing.Point(7, 58);
            this.swBodiesVisible.Name = "swBodiesVisible";
            this.swBodiesVisible.Size = new System.Drawing.Size(90, 17);
            this.swBodiesVisible.TabIndex = 5;
            this.swBodiesVisible.Text = "Visible bodies";
            this.swBodiesVisible.UseVisualStyleBackColor = true;
            this.swBodiesVisible.CheckedChanged += new System.EventHandler(this.swBodiesVisible_CheckedChanged);
            // 
            // languageCmbo
            // 
            this.languageCmbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageCmbo.FormattingEnabled = true;
            this.languageCmbo.Items.AddRange(new object[] { "English", "Spanish", "Chinese" });
            this.languageCmbo.Location = new System.Drawing.Point(164, 6);
            this.languageCmbo.Name = "languageCmbo";
            this.languageCmbo.Size = new System.Drawing.Size(151, 21);
            this.languageCmbo.TabIndex = 6;
            this.languageCmbo.SelectedIndexChanged += new System.EventHandler(this.languageCmbo_SelectedIndexChanged);
            // 
            // blockingCheck
            // 
            this.blockingCheck.AutoSize = true;
            this.blockingCheck.Location = new System.Drawing.Point(7, 35);
            this.blockingCheck.Name = "blockingCheck";
            this.blockingCheck.Size = new System.Drawing.Size(67, 17);
            this.blockingCheck.TabIndex = 4;
            this.blockingCheck.Text = "Blocking";
            this.blockingCheck.UseVisualStyleBackColor = true;
            this.blockingCheck.CheckedChanged += new System.EventHandler(this.blockingCheck_CheckedChanged);
            // 
            // displayPnl
            // 
            this.displayPnl.BackColor = System.Drawing.SystemColors.Window;
            this.displayPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.displayPnl.Controls.Add(this.showRETabCheck);
            this.displayPnl.Controls.Add(this.zBufferSlider);
            this.displayPnl.Controls.Add(this.zBufferLabel);
            this.displayPnl.Controls.Add(this.showNumWindow);
            this.displayPnl.Controls.Add(this.triadThickness);
            this.displayPnl.Controls.Add(this.lblTriadThickness);
            this.displayPnl.Controls.Add(this.shadersCheck);
            this.displayPnl.Controls.Add(this.backEdgeCheck);
            this.displayPnl.Location = new System.Drawing.Point(379, 13);
            this.displayPnl.Name = "displayPnl";
            this.displayPnl.Size = new System.Drawing.Size(323, 197);
            this.displayPnl.TabIndex = 7;
            // 
            // showRETabCheck
            // 
            this.showRETabCheck.AutoSize = true;
            this.showRETabCheck.Location = new System.Drawing.Point(7, 161);
            this.showRETabCheck.Name = "showRETabCheck";
            this.showRETabCheck.Size = new System.Drawing.Size(161, 17);
            this.showRETabCheck.TabIndex = 12;
            this.showRETabCheck.Text = "Display RE Tabs and Menus";
            this.showRETabCheck.UseVisualStyleBackColor = true;
            this.showRETabCheck.CheckedChanged += new System.EventHandler(this.showRETabCheck_CheckedChanged);
            // 
            // zBufferSlider
            // 
            this.zBufferSlider.LargeChange = 1;
            this.zBufferSlider.Location = new System.Drawing.Point(172, 93);
            this.zBufferSlider.Maximum = 100;
            this.zBufferSlider.Minimum = 1;
            this.zBufferSlider.Name = "zBufferSlider";
            this.zBufferSlider.Size = new System.Drawing.Size(147, 45);
            this.zBufferSlider.TabIndex = 11;
            this.zBufferSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.zBufferSlider.Value = 20;
            this.zBufferSlider.Scroll += new System.EventHandler(this.zBufferSlider_Scroll);
            // 
            // zBufferLabel
            // 
            this.zBufferLabel.AutoSize = true;
            this.zBufferLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.zBufferLabel.Location = new System.Drawing.Point(8, 93);
            this.zBufferLabel.Name = "zBufferLabel";
            this.zBufferLabel.Size = new System.Drawing.Size(141, 13);
            this.zBufferLabel.TabIndex = 10;
            this.zBufferLabel.Text = "Reference Mesh Push Back";
            // 
            // showNumWindow
            // 
            this.showNumWindow.AutoSize = true;
            this.showNumWindow.Location = new System.Drawing.Point(7, 138);
            this.showNumWindow.Name = "showNumWindow";
            this.showNumWindow.Size = new System.Drawing.Size(182, 17);
            this.showNumWindow.TabIndex = 9;
            this.showNumWindow.Text = "Show Floating Number with Triad";
            this.showNumWindow.UseVisualStyleBackColor = true;
            this.showNumWindow.CheckedChanged += new System.EventHandler(this.showNumWindow_CheckedChanged);
            // 
            // triadThickness
            // 
            this.triadThickness.LargeChange = 1;
            this.triadThickness.Location = new System.Drawing.Point(171, 61);
            this.triadThickness.Maximum = 15;
            this.triadThickness.Minimum = 10;
            this.triadThickness.Name = "triadThickness";
            this.triadThickness.Size = new System.Drawing.Size(147, 45);
            this.triadThickness.TabIndex = 8;
            this.triadThickness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.triadThickness.Value = 10;
            this.triadThickness.Scroll += new System.EventHandler(this.triadThickness_Scroll);
            // 
            // lblTriadThickness
            // 
            this.lblTriadThickness.AutoSize = true;
            this.lblTriadThickness.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTriadThickness.Location = new System.Drawing.Point(7, 61);
            this.lblTriadThickness.Name = "lblTriadThickness";
            this.lblTriadThickness.Size = new System.Drawing.Size(83, 13);
            this.lblTriadThickness.TabIndex = 7;
            this.lblTriadThickness.Text = "Triad Thickness";
            // 
            // shadersCheck
            // 
            this.shadersCheck.AutoSize = true;
            this.shadersCheck.Location = new System.Drawing.Point(7, 31);
            this.shadersCheck.Name = "shadersCheck";
            this.shadersCheck.Size = new System.Drawing.Size(103, 17);
            this.shadersCheck.TabIndex = 6;
            this.shadersCheck.Text = "Disable Shaders";
            this.shadersCheck.UseVisualStyleBackColor = true;
            this.shadersCheck.CheckedChanged += new System.EventHandler(this.shadersCheck_CheckedChanged);
            // 
            // backEdgeCheck
            // 
            this.backEdgeCheck.AutoSize = true;
            this.backEdgeCheck.Location = new System.Drawing.Point(7, 8);
            this.backEdgeCheck.Name = "backEdgeCheck";
            this.backEdgeCheck.Size = new System.Drawing.Size(84, 17);
            this.backEdgeCheck.TabIndex = 5;
            this.backEdgeCheck.Text = "Back Edges";
            this.backEdgeCheck.UseVisualStyleBackColor = true;
            this.backEdgeCheck.CheckedChanged += new System.EventHandler(this.backEdgeCheck_CheckedChanged);
            // 
            // stlUnitsCombo
            // 
            this.stlUnitsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stlUnitsCombo.DropDownWidth = 152;
            this.stlUnitsCombo.FormattingEnabled = true;
            this.stlUnitsCombo.Items.AddRange(new object[] {
            "Millimeters",
            "Centimeters",
            "Meters",
            "Inches",
            "Feet",
            "Feet Inches",
            "Angstroms",
            "Nanometers",
            "Microns",
            "Mils",
            "UIN"});
            this.stlUnitsCombo.Location = new System.Drawing.Point(164, 66);
            this.stlUnitsCombo.Name = "stlUnitsCombo";
            this.stlUnitsCombo.Size = new System.Drawing.Size(152, 21);
            this.stlUnitsCombo.TabIndex = 6;
            this.stlUnitsCombo.SelectedIndexChanged += new System.EventHandler(this.stlUnitsCombo_SelectedIndexChanged);
            // 
            // stlUnitsLbl
            // 
            this.stlUnitsLbl.AutoSize = true;
            this.stlUnitsLbl.Location = new System.Drawing.Point(7, 69);
            this.stlUnitsLbl.Name = "stlUnitsLbl";
            this.stlUnitsLbl.Size = new System.Drawing.Size(31, 13);
            this.stlUnitsLbl.TabIndex = 7;
            this.stlUnitsLbl.Text = "Units";
            // 
            // zebraPnl
            // 
            this.zebraPnl.BackColor = System.Drawing.SystemColors.Window;
            this.zebraPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zebraPnl.Controls.Add(this.zebraDirectionLbl);
            this.zebraPnl.Controls.Add(this.zebraHor);
            this.zebraPnl.Controls.Add(this.zebraDensity);
            this.zebraPnl.Controls.Add(this.zebraDensityLbl);
            this.zebraPnl.Controls.Add(this.zebraVert);
            this.zebraPnl.Location = new System.Drawing.Point(708, 13);
            this.zebraPnl.Name = "zebraPnl";
            this.zebraPnl.Size = new System.Drawing.Size(323, 197);
            this.zebraPnl.TabIndex = 9;
            // 
            // zebraDirectionLbl
            // 
            this.zebraDirectionLbl.AutoSize = true;
            this.zebraDirectionLbl.Location = new System.Drawing.Point(7, 43);
            this.zebraDirectionLbl.Name = "zebraDirectionLbl";
            this.zebraDirectionLbl.Size = new System.Drawing.Size(79, 13);
            this.zebraDirectionLbl.TabIndex = 6;
            this.zebraDirectionLbl.Text = "Stripe Direction";
            // 
            // zebraHor
            // 
            this.zebraHor.AutoSize = true;
            this.zebraHor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.zebraHor.Location = new System.Drawing.Point(192, 59);
            this.zebraHor.Name = "zebraHor";
            this.zebraHor.Size = new System.Drawing.Size(72, 17);
            this.zebraHor.TabIndex = 1;
            this.zebraHor.TabStop = true;
            this.zebraHor.Text = "Horizontal";
            this.zebraHor.UseVisualStyleBackColor = true;
            this.zebraHor.CheckedChanged += new System.EventHandler(this.zebraHor_CheckedChanged);
            // 
            // zebraDensity
            // 
            this.zebraDensity.Location = new System.Drawing.Point(171, 12);
            this.zebraDensity.Maximum = 50;
            this.zebraDensity.Minimum = 1;
            this.zebraDensity.Name = "zebraDensity";
            this.zebraDensity.Size = new System.Drawing.Size(147, 45);
            this.zebraDensity.TabIndex = 5;
            this.zebraDensity.TickStyle = System.Windows.Forms.TickStyle.None;
            this.zebraDensity.Value = 10;
            this.zebraDensity.Scroll += new System.EventHandler(this.zebraDensity_Scroll);
            // 
            // zebraDensityLbl
            // 
            this.zebraDensityLbl.AutoSize = true;
            this.zebraDensityLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.zebraDensityLbl.Location = new System.Drawing.Point(7, 12);
            this.zebraDensityLbl.Name = "zebraDensityLbl";
            this.zebraDensityLbl.Size = new System.Drawing.Size(65, 13);
            this.zebraDensityLbl.TabIndex = 3;
            this.zebraDensityLbl.Text = "Line Density";
            // 
            // zebraVert
            // 
            this.zebraVert.AutoSize = true;
            this.zebraVert.Checked = true;
            this.zebraVert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.zebraVert.Location = new System.Drawing.Point(56, 59);
            this.zebraVert.Name = "zebraVert";
            this.zebraVert.Size = new System.Drawing.Size(60, 17);
            this.zebraVert.TabIndex = 0;
            this.zebraVert.TabStop = true;
            this.zebraVert.Text = "Vertical";
            this.zebraVert.UseVisualStyleBackColor = true;
            this.zebraVert.CheckedChanged += new System.EventHandler(this.zebraVert_CheckedChanged);
            // 
            // GlobalOptionsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1045, 279);
            this.Controls.Add(this.zebraPnl);
            this.Controls.Add(this.displayPnl);
            this.Controls.Add(this.generalPnl);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GlobalOptionsWindow";
            this.ShowIcon = false;
            this.Text = "Power Surfacing Settings";
            this.TopMost = true;
            this.generalPnl.ResumeLayout(false);
            this.generalPnl.PerformLayout();
            this.displayPnl.ResumeLayout(false);
            this.displayPnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zBufferSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.triadThickness)).EndInit();
            this.zebraPnl.ResumeLayout(false);
            this.zebraPnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zebraDensity)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
