namespace SolidWorksImporter
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using TeltaZo.IwGeometry;
    using TeltaZo.Platform;
    using TeltaZo.SubdivisionLibrary;
    using TeltaZo.SubdivisionLibrary.Resources.Strings;
    using Microsoft.Win32;
    using SolidWorks.Interop.sldworks;
    using SolidWorks.Interop.swconst;
    using SolidWorks.Interop.swpublished;
    using SolidWorksTools;
    using SolidWorksTools.File;

    using psResources = SolidWorksImporter.Resources.Strings;
    using PsUtilities = SolidWorksImporter.SwUtilities;

    [ComVisible(true)]
    [SwAddin(Description = "Power Surfacing SubD to CAD", Title = "Power Surfacing v3.01.0075", LoadAtStartup = true)]
    [Guid("b27796b2-1688-43c2-bcce-091132f52982")]
    public partial class SwAddin : ISwAddin
    {
        #region Constants

        /// <summary>The command group id.</summary>
        public const int mainCmdGroupID = 5;

        public const int createSubDFlyoutGroupID = 101;

        /// <summary>The flatten flyout group id.</summary>
        public const int flattenFlyoutGroupID = 91;

        /// <summary>The edge attr flyout group id.</summary>
        public const int edgeAttrFlyoutGroupID = 92;

        /// <summary>The boundary flyout group id.</summary>
        public const int boundaryFlyoutGroupID = 178;

        /// <summary>The advanced flyout group id.</summary>
        public const int advancedFlyoutGroupID = 180;

        /// <summary>The shader display flyout group id.</summary>
        public const int shaderDisplayFlyoutGroupID = 181;

        /// <summary>The interpolation flyout group id.</summary>
        public const int interpolationFlyoutGroupID = 182;

        /// <summary>The level of detail flyout group id.</summary>
        public const int levelOfDetailFlyoutGroupID = 183;

        /// <summary>The edit mesh flyout group id.</summary>
        private const int editMeshFlyoutGroupID = 184;

        /// <summary>The flip normals flyout group id.</summary>
        private const int flipNormalsFlyoutGroupID = 185;

        /// <summary>The face grp flyout group id.</summary>
        public const int faceGrpFlyoutGroupID = 93;

        /// <summary>The symmetry flyout group id.</summary>
        public const int symmetryFlyoutGroupID = 94;

        /// <summary>The export flyout group id.</summary>
        public const int exportFlyoutGroupID = 95;

        /// <summary>The misc flyout group id.</summary>
        public const int miscFlyoutGroupID = 96;
        public const int bendTwistFOGroupID = 97;
        public const int alignFlyoutGroupID = 98;
        public const int axisAlignFlyoutGroupID = 99;
        public const int mainItemID1 = 100;
        public const int boxCreateID = 11;

        /// <summary>The constraint flyout group id.</summary>
        public const int constraintFlyoutGroupID = 177;
        #endregion

        /// <summary>
        /// Each product code is a single bit. CheckLicense compares with ==, so a combined value
        /// matches no branch: 0x4 | 0x8 = 12 falls through to the final else.
        /// </summary>
        public const int PS_PRE_SALE = 0x00000001;

        public const int PS_BASIC = 0x00000002;

        public const int PS_STANDARD = 0x00000004;

        public const int PS_RE = 0x00000008;

        public const int PS_NFR_RESELLER = 0x00000080;

        public const int PS_EDU = 0x00000100;

        public const string PS_PRE_SALE_STR = "Power Surfacing Pre Sale";
        public const string PS_BASIC_STR = "Power Surfacing Basic";
        public const string PS_STANDARD_STR = "Power Surfacing Standard";
        public const string PS_RE_STR = "Power Surfacing RE";
        public const string PS_NFR_RESELLER_STR = "Power Surfacing RE Not For Resale (NFR) - Reseller";
        public const string PS_EDU_STR = "Power Surfacing Educational";

        #region Private Members

        /// <summary>The m_swapp.</summary>
        private ISldWorks m_swapp;

        /// <summary>The i cmd mgr.</summary>
        private ICommandManager iCmdMgr;

        /// <summary>The addin id.</summary>
        private int addinID;

        /// <summary>The backcolor.</summary>
        private Color m_backColor;
        private SldWorks SwEventPtr;

        /// <summary>
        /// Static, and replaced on every AddCommandMgr call.
        /// </summary>
        private static CommandGroupManager CmdGrpMgr;
        private StreamWriter logWriter;
        TextWriter consoleOutput;
        private GlobalOptionsWindow m_optionsWindow;
        private UILogging m_loggingWindow;
        private ObjImportOptions m_objImportOptions;
        public SubdCreationPMPage sketchPage;
        bool m_WriteToLogFile = false;

        public bool ImportingFromFile = false;

        private SubdivisionEditor m_subDEditor;

        /// <summary>
        /// DateTime.MinValue means the options window has not been closed yet.
        /// </summary>
        public static DateTime OptionsLastClosedTime = DateTime.MinValue;
        bool importToCurrentCommand = false;

        public Form ModelessMsgBox;
        #endregion

        /// <summary>
        /// Gets or sets the i sw app.
        /// </summary>
        public ISldWorks iSwApp
        {
            get
            {
                return m_swapp;
            }

            set
            {
                m_swapp = value;
            }
        }

        /// <summary>
        /// Gets the cmd mgr.
        /// </summary>
        public ICommandManager CmdMgr
        {
            get
            {
                return iCmdMgr;
            }
        }

        /// <summary>
        /// Gets or sets the backcolor.
        /// </summary>
        public Color backColor
        {
            get
            {
                return m_backColor;
            }

            private set
            {
                m_backColor = value;
            }
        }

        /// <summary>
        /// Gets the sw app.
        /// </summary>
        public ISldWorks SwApp
        {
            get
            {
                return iSwApp;
            }
        }

        /// <summary>
        /// Gets the open docs.
        /// </summary>
        public Hashtable OpenDocs
        {
            get
            {
                return openDocs;
            }
        }

        /// <summary>
        /// Gets the active mod doc.
        /// </summary>
        public ModelDoc2 ActiveModDoc
        {
            get
            {
                return ContextDocMgr.ActivePartDoc;
            }
        }

        /// <summary>
        /// Gets the context doc mgr.
        /// </summary>
        public ContextDocumentManager ContextDocMgr { get; private set; }


        #region SolidWorks Registration

        /// <summary>
        /// Runs during COM registration. It writes the add-in key under HKLM, which needs write
        /// access to LocalMachine, with a default value of 0 plus Description and Title. It writes
        /// the startup key under HKCU as a DWORD from LoadAtStartup, so true becomes 1.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        public static void RegisterFunction(Type t)
        {

            // If the attribute is not found, SWattr stays null and the first use of it throws into
            // the NullReferenceException handler. The key and its default value have already been
            // written by then.
            SolidWorksTools.SwAddinAttribute SWattr = null;
            Type type = typeof(SwAddin);

            foreach (System.Attribute attr in type.GetCustomAttributes(false))
            {
                if (attr is SolidWorksTools.SwAddinAttribute)
                {
                    SWattr = attr as SolidWorksTools.SwAddinAttribute;
                    break;
                }
            }

            try
            {
                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

                string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
                Microsoft.Win32.RegistryKey addinkey = hklm.CreateSubKey(keyname);
                addinkey.SetValue(null, 0);

                addinkey.SetValue("Description", SWattr.Description);
                addinkey.SetValue("Title", SWattr.Title);

                keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
                addinkey = hkcu.CreateSubKey(keyname);
                addinkey.SetValue(null, Convert.ToInt32(SWattr.LoadAtStartup), Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (System.NullReferenceException nl)
            {
                Console.WriteLine("There was a problem registering this dll: SWattr is null. \n\"" + nl.Message + "\"");
                System.Windows.Forms.MessageBox.Show("There was a problem registering this dll: SWattr is null.\n\"" + nl.Message + "\"", "quadaTro");
            }

            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                System.Windows.Forms.MessageBox.Show("There was a problem registering the function: \n\"" + e.Message + "\"", "quadaTro");
            }
        }

        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        public static void UnregisterFunction(Type t)
        {
            try
            {
                Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

                string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
                // DeleteSubKey throws when the key is absent. In that case the HKCU deletion below
                // is skipped.
                hklm.DeleteSubKey(keyname);

                keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
                hkcu.DeleteSubKey(keyname);
            }
            catch (System.NullReferenceException nl)
            {
                Console.WriteLine("There was a problem unregistering this dll: " + nl.Message);
                System.Windows.Forms.MessageBox.Show("There was a problem unregistering this dll: \n\"" + nl.Message + "\"", "quadaTro");
            }
            catch (Exception e)
            {
                Console.WriteLine("There was a problem unregistering this dll: " + e.Message);
                System.Windows.Forms.MessageBox.Show("There was a problem unregistering this dll: \n\"" + e.Message + "\"", "quadaTro");
            
            }
        }

        #endregion


        /// <summary>
        /// A closed form is disposed, so a new window is created whenever the cached one is null or
        /// disposed.
        /// </summary>
        public GlobalOptionsWindow OptionsWindow
        {
            get
            {
                if (m_optionsWindow == null || m_optionsWindow.IsDisposed)
                {
                    m_optionsWindow = new GlobalOptionsWindow();
                }
                return m_optionsWindow;
            }
        }

        public UILogging LoggingWindow
        {
            get
            {
                if (m_loggingWindow == null || m_loggingWindow.IsDisposed)
                {
                    m_loggingWindow = new UILogging();
                }
                return m_loggingWindow;
            }
        }

        /// <summary>
        /// Created once and reused. Unlike the windows above, it is never recreated.
        /// </summary>
        public ObjImportOptions ObjImportOptions
        {
            get
            {
                if (m_objImportOptions == null)
                {
                    m_objImportOptions = new ObjImportOptions();
                }
                return m_objImportOptions;
            }
        }

        public ProductVersion PsVersion { get; private set; }

        private Hashtable openDocs = new Hashtable();

        /// <summary>
        /// The same remote path is used by IwAssert uploads and by the control-mesh upload in
        /// WriteErrorInfo.
        /// </summary>
        private string m_ftpPath = "/incoming/PowerSurfacingBugs";

        /// <summary>
        /// m_WriteToLogFile is false at field initialization, so the log branch runs only if that
        /// initializer changes. When it does run, FileMode.Create truncates any existing log in the
        /// current working directory.
        /// </summary>
        public SwAddin()
        {
            ContextDocMgr = new ContextDocumentManager();
            

            if (m_WriteToLogFile == true)
            {
                IwAssert.DisableMessages = false;

                FileStream fs = new FileStream("PowerSurfacingDebugLog.txt", FileMode.Create);
                consoleOutput = Console.Out;
                logWriter = new StreamWriter(fs);
                Console.SetOut(logWriter);
            }

            // Also set again in ConnectToSW, so SubdivisionEditor points at this instance from
            // construction onward.
            SubdivisionEditor.Addin = this;
        }



        /// <summary>
        /// Construct Commandmanager from Toolbox in Toolbar. Attach EventHandler to Commands.
        /// </summary>
        /// <param name="ThisSW">
        /// The this sw.
        /// </param>
        /// <param name="cookie">
        /// The cookie.
        /// </param>
        /// <returns>
        /// The swpublished.is sw addin.connect to sw.
        /// </returns>
        public bool ConnectToSW(object ThisSW, int cookie)
        {
            try
            {
                // SetUnhandledExceptionMode throws InvalidOperationException once a window exists
                // on the thread, so this block can fail when the host has already created UI. The
                // catch lets the connection continue either way.
                Application.ThreadException += new ThreadExceptionEventHandler(this.UI_ExceptionHandler);
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            catch (Exception)
            {
                // no biggie
            }

            IwgfxInterface.LoadOpenGL32();
            IwAssert.ErrorMemoryStream = WriteErrorInfo;
            IwAssert.FTPRemotePath = m_ftpPath;
            Global.PlatformSettings.ObjectStandardColor = UIShaderSettings.WarmMaterialColor;
            try
            {
                this.iSwApp = (ISldWorks)ThisSW;
                this.addinID = cookie;
                GlobalOptionsWindow ow;
                // load up config file settings ASAP before anything else. GlobalOptionsWindow constructor does so
                try
                {
                    // Reading the property constructs the options window, which loads the config
                    // file. The UI culture is therefore read only after the config is loaded, and
                    // SaveConfig writes the loaded values back. Any failure here is swallowed, so
                    // connection continues with whatever settings were in effect.
                    ow = OptionsWindow;
                    Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
                    ow.SaveConfig();
                }
                catch (Exception)
                {
                }

                // Registers this instance as the callback target, so callback names passed to the
                // host, such as "ImportOBJ" and "ImportOBJOptions", resolve to methods on this
                // object. It must run before the commands and file-open items are added.
                this.iSwApp.SetAddinCallbackInfo(0, this, this.addinID);

                this.iCmdMgr = this.iSwApp.GetCommandManager(cookie);
                this.AddCommandMgr();
                // Keeps the application as the concrete SldWorks type, which exposes the
                // application events. It is assigned before AttachEventHandlers runs.
                SwEventPtr = (SldWorks)iSwApp;
                // Starts each connection with an empty document table, replacing the one created
                // by the field initializer.
                openDocs = new Hashtable();
                SubdivisionEditor.Addin = this;

                #region Event Handlers
                AttachEventHandlers();
                #endregion
                
                iSwApp.AddFileOpenItem3(this.addinID, "ImportOBJ", "PS OBJ SubD", "obj", "Power Surfacing Importer Options...", "ImportOBJOptions");
                iSwApp.AddFileOpenItem3(this.addinID, "ImportOBJAsReference", "PS OBJ Reference Mesh", "obj", "Power Surfacing Importer Options...", "ImportOBJOptions");
                iSwApp.AddFileOpenItem3(this.addinID, "ImportPModel", "PS PMODEL Scene", "pmodel", "Power Surfacing Importer Options...", "ImportOBJOptions");
                iSwApp.AddFileOpenItem3(this.addinID, "ImportFBX", "PS FBX SubD", "fbx", "Power Surfacing Importer Options...", "ImportOBJOptions");

                string swVersion = GetSolidWorksVersion();
                SetBackColorFromSWVersion(swVersion);
            }
            catch
            {
            }

            // Always returns true, even when setup in the try above threw, so the host treats the
            // add-in as loaded in either case.
            return true;
        }
        [HandleProcessCorruptedStateExceptions]
        void UI_ExceptionHandler(object sender, ThreadExceptionEventArgs t)
        {
            IwAssert.Fails(t.Exception.Message);
        }

        [HandleProcessCorruptedStateExceptions]
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            IwAssert.Fails();
        }

        /// <summary>
        /// Destroys Commandmanager if active. Removes Eventhandler
        /// </summary>
        /// <returns></returns>
        public bool DisconnectFromSW()
        {
            // Pairs with IwgfxInterface.LoadOpenGL32 in ConnectToSW.
            IwgfxInterface.Terminate();
            if (m_WriteToLogFile == true)
            {
                // The console is restored before the writer closes, so nothing is written to a
                // closed writer.
                Console.SetOut(consoleOutput);
                logWriter.Close();
            }
            // These four names, labels and extensions must match the AddFileOpenItem3 calls in
            // ConnectToSW exactly, or the File Open entries stay registered after unload.
            iSwApp.RemoveFileOpenItem2(addinID, "ImportOBJ", "PS OBJ SubD", "obj");
            iSwApp.RemoveFileOpenItem2(addinID, "ImportOBJAsReference", "PS OBJ Reference Mesh", "obj");
            iSwApp.RemoveFileOpenItem2(addinID, "ImportPModel", "PS PMODEL Scene", "pmodel");
            iSwApp.RemoveFileOpenItem2(addinID, "ImportFBX", "PS FBX SubD", "fbx");
            this.RemoveCommandMgr();
            DetachEventHandlers();
            Marshal.ReleaseComObject(iCmdMgr);
            iCmdMgr = null;
            Marshal.ReleaseComObject(iSwApp);
            iSwApp = null;
            m_subDEditor = null;
            SubdivisionEditor.m_addins.Clear();
            // The addin _must_ call GC.Collect() here in order to retrieve all managed code pointers 
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Need GC.Collect to be called twice to release things like UIStateMenu and close outstanding handles
            GC.Collect();
            GC.WaitForPendingFinalizers();

            return true;
        }



        #region UI Callbacks
        #endregion


        /// <summary>
        /// Maps the licensed product code to PsVersion. Codes with no branch of their own,
        /// including PS_PRE_SALE and PS_BASIC, are treated as RE and accepted. The Debug.Assert on
        /// the revision prefix is checked only in debug builds.
        /// </summary>
        public bool CheckLicense()
        {
            Debug.Assert(iSwApp.RevisionNumber().Substring(0,2) == "20");

            int psVersion = 0;
            if (!LicenseInterface.CheckProduct(0, ref psVersion))
            {
                PsVersion = ProductVersion.Invalid;
                return false;
            }

            if (psVersion == PS_STANDARD)
            {
                PsVersion = ProductVersion.PowerSurfacing;
                return true;
            }
            else if (psVersion == PS_RE)
            {
                PsVersion = ProductVersion.PowerSurfacingRE;
                return true;
            }
            else if (psVersion == PS_NFR_RESELLER)
            {
                PsVersion = ProductVersion.PowerSurfacingNFRReseller;
                bool reseller = CheckResellerTimeBomb();
                return reseller;
            }
            else if (psVersion == PS_EDU) 
            {
                PsVersion = ProductVersion.PowerSurfacingEdu;
                bool educational = CheckEducationalTimeBomb();
                return educational;
            }
            else
            {
                PsVersion = ProductVersion.PowerSurfacingRE;
                return true;
            }
        }

        private bool CheckResellerTimeBomb()
        {
            // nfr/reseller licenses skip traditional time bomb checks because 
            // they are installer specific, but we want to enforce an expiration 
            // date with a message box.

            DateTime now = DateTime.Now;
            DateTime timebomb = GetTimeBombDate();
            // The cutoff is midnight at the start of the returned day, and the comparison is
            // strict against local time, so any moment after that midnight counts as expired.
            if (now.CompareTo(timebomb) > 0)
            {
                // attempting to run an expired license
                SwUtilities.ShowErrorMessage(psResources.LocalizeStrings.UI_NFR_ExpiredMessage, false);
                return false;
            }

            if (ResellerDialogCount == 1)
            {
                // desired behavior is to show a message box when the license is 
                // loaded, but only once.
                SwUtilities.ShowErrorMessage(psResources.LocalizeStrings.UI_NFR_LoadMessage, false);
                // Clearing the count stops later license checks from showing the load message
                // again.
                ResellerDialogCount = 0;
            }
            return true;
        }

        private bool CheckEducationalTimeBomb()
        {
            DateTime now = DateTime.Now;
            DateTime timebomb = GetTimeBombDate();
            if (now.CompareTo(timebomb) > 0)
            {
                // attempting to run an expired license
                SwUtilities.ShowErrorMessage(psResources.LocalizeStrings.UI_EDU_ExpiredMessage, false);
                return false;
            }

            return true;
        }


        /// <summary>
        /// The same cutoff is shared by the reseller and educational checks.
        /// </summary>
        private DateTime GetTimeBombDate()
        {
            // this date must be set by the installer when generating a 
            // license for a reseller. The user must use the installer 
            // to obtain an updated/renewed license.
            return new DateTime(2016, 11, 18);
        }

        /// <summary>
        /// Check to make sure SubD license is ok. Show an error message if not.
        /// </summary>
        /// <param name="showDialogOnError">
        /// The show Dialog On Error.
        /// </param>
        /// <returns>
        /// The power surfacing UI.check power surfacing license.
        /// </returns>
        private bool CheckPSScanLicense(bool showDialogOnError = true)
        {
            // do this _BEFORE_ anything else to see if the license works

            bool licenseActivated = CheckLicense();
            if (licenseActivated == false)
            {
                return false;
            }
            else if (
                ((PsVersion != ProductVersion.PowerSurfacingRE) && (PsVersion != ProductVersion.PowerSurfacingNFRReseller))
              )
            {
                if (showDialogOnError)
                {
                    SwUtilities.ShowErrorMessage(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UI_Licensing_PSScan_Tool_Error, false);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the appropriate back color based on the SW version found via the registry.
        /// We have to do this because the call to Process.GetProcessesByName(this.SWProcess) doesn't work
        /// on failed versions of .Net at SW startup
        /// </summary>
        private void SetBackColorFromSWVersion(string year)
        {
            // 2014 and 2015 use the same colour. Any other value, including the "" that
            // GetSolidWorksVersion returns for an unknown build, hits IwAssert.Fails and leaves
            // backColor at its default of Color.Empty.
            if (year == "2012" | year == "2013")
            {
                backColor = Color.FromArgb(232, 232, 240);
            }
            else
                if (year == "2014")
                {
                    backColor = Color.FromArgb(215, 218, 222);
                }
                else
                    if (year == "2015")
                    {
                        backColor = Color.FromArgb(215, 218, 222);
                    }
                    else
                        if (year == "2016")
                        {
                            backColor = Color.FromArgb(247, 247, 247);
                        }
                        else
                        {
                            IwAssert.Fails();
                        }
        }



        /// <summary>
        /// Returns SW version as a string.
        /// </summary>
        /// <returns>
        /// The solid works version.
        /// </returns>
        private string GetSolidWorksVersion()
        {
            string buildVersionInfo, retail, deelIndex;

            this.SwApp.GetBuildNumbers2(out buildVersionInfo, out retail, out deelIndex);

            // Matching is by substring on the build string, newest year first. A build string
            // naming none of these years returns "".
            if (buildVersionInfo.Contains("2016")) return "2016";
            if (buildVersionInfo.Contains("2015")) return "2015";
            if (buildVersionInfo.Contains("2014")) return "2014";
            if (buildVersionInfo.Contains("2013")) return "2013";
            if (buildVersionInfo.Contains("2012")) return "2012";

            IwAssert.Fails();
            return "";
        }
        /// <summary>
        /// Write Error Information. This should only be called if error lead to a
        /// critical failure. I.E. the AI and .NET will most likely crash.
        /// </summary>
        /// <param name="outputFilename">
        /// The output Filename.
        /// </param>
        /// <returns>
        /// The iw write error info.
        /// </returns>
        public System.IO.MemoryStream WriteErrorInfo(string outputFilename)
        {
            // Returns null when nothing is being edited or when the edit object is not a
            // VPGASubDObject.
            if (Global.GetEditObject() != null)
            {
                VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
                if (subd != null)
                {
                    System.IO.MemoryStream errorStream = new System.IO.MemoryStream();
                    StreamWriter writer = new StreamWriter(errorStream);

                    #region Upload Control Mesh
                    MemoryStream controlMeshStream = new MemoryStream();
                    // controlMeshWriter stays null unless uploading is on, so WriteScript receives
                    // null and the rewound controlMeshStream remains empty.
                    StreamWriter controlMeshWriter = null;
                    if (SwAddin.UploadControlMeshOnFail)
                    {
                        controlMeshWriter = new StreamWriter(controlMeshStream);
                    }
                    #endregion

                    writer.WriteLine("\n\nScript********************************************************\n");

                    ScriptBuilder scriptHelper = new ScriptBuilder(writer);

                    int index = 0;
                    subd.WriteScript(outputFilename, scriptHelper, ref index, false, controlMeshWriter, SwAddin.UploadControlMeshOnFail);

                    // reset stream to the begining
                    controlMeshStream.Seek(0, SeekOrigin.Begin);

                    // Each RemoveIndent comes before its closing brace, so the brace lines up with
                    // the block it closes.
                    scriptHelper.AppendLine("return 1;");
                    scriptHelper.RemoveIndent();
                    scriptHelper.AppendLine("}");
                    scriptHelper.RemoveIndent();
                    scriptHelper.AppendLine("}");
                    scriptHelper.RemoveIndent();
                    scriptHelper.AppendLine("}\n\n\n\nEnd Script********************************************************");

                    // The upload runs before writer.Flush. If the FTP client throws, the exception
                    // leaves this method and no stream is returned.
                    if (SwAddin.UploadControlMeshOnFail)
                    {
                        // Upload control meshes if option is set
                        string address = @"bugreports.example";

                        // FTP ADDRESS
                        string user = @"anonymous";
                        string pass = @"guest";
                        FtpClient ftp = new FtpClient(address, user, pass);
                        ftp.RemotePath = m_ftpPath;
                        ftp.Login();
                        // The remote name is derived from outputFilename; for example, "crash"
                        // uploads as "crash_0_InitialMesh.pbp".
                        ftp.UploadStream(outputFilename+ "_0_InitialMesh.pbp", controlMeshStream);
                        ftp.Close();
                    }

                    // The writer is flushed but not disposed. Disposing a StreamWriter closes
                    // errorStream, which the caller still has to read.
                    writer.Flush();

                    // Rewinds the stream so the caller reads from the first byte.
                    errorStream.Seek(0, SeekOrigin.Begin);

                    return errorStream;

                }
            }
            return null;
        }

        /// <summary>The add command mgr.</summary>
        public void AddCommandMgr()
        {
            // create new instance for ribbon icons

            CmdGrpMgr = new CommandGroupManager(
                "SolidWorksImporter.Resources.IW_IconStrip_16.bmp"
                , "SolidWorksImporter.Resources.IW_IconStrip_24.bmp"
                , "SolidWorksImporter.Resources.MainIconSmall.bmp"
                , "SolidWorksImporter.Resources.MainIconLarge.bmp"
                );


            CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(CommandStrings.UI_DropdownTitle, CommandStrings.UI_DropdownTitle);
            cmdGroup.FinalizeGroup(hasToolbar: true, hasMenu: true);

            AddPowerSurfacingMenus(cmdGroup);
        }


        /// <summary>
        /// This method is used to check the current editing state. When SubD is activated
        /// and SubD object is selected then command "SubD Editing" Command Tab becomes enabled
        /// as well as the Export to Solidworks command, which requires an open editor. Any new
        /// command added to the SubD Editing command tab should attach this method for OnUpdate.
        /// </summary>
        /// <returns>
        /// The is editing mode.
        /// </returns>
        public int IsEditingMode()
        {
            // Used as a command OnUpdate result. Pre-editing enables the command even when no
            // editor exists.
            if (SubdivisionEditor.Addin != null)
            {
                if (SubdivisionEditor.Addin.SubDEditor != null)
                {
                    if (SubdivisionEditor.Addin.SubDEditor.IsEditingMode || SubdivisionEditor.IsInPreEditing)
                    {
                        return (int)Enabled.Enabled;
                    }
                }
                else if (SubdivisionEditor.IsInPreEditing)
                {
                    return (int)Enabled.Enabled;
                }
            }
            return (int)Enabled.Disabled;
        }

        /// <summary>
        /// An in-progress creation on the sketch page disables the command before any editing state
        /// is checked.
        /// </summary>
        public int IsEditingModeAndNotCreating()
        {
            if (SubdivisionEditor.Addin != null)
            {
                if( SubdivisionEditor.Addin.sketchPage != null)
                    if (SubdivisionEditor.Addin.sketchPage.IsCreating == true) {
                        return (int)Enabled.Disabled;
                    }
                if (SubdivisionEditor.Addin.SubDEditor != null)
                {
                    if (SubdivisionEditor.Addin.SubDEditor.IsEditingMode || SubdivisionEditor.IsInPreEditing)
                    {
                        return (int)Enabled.Enabled;
                    }
                }
                else if (SubdivisionEditor.IsInPreEditing)
                {
                    return (int)Enabled.Enabled;
                }
            }
            return (int)Enabled.Disabled;
        }

        /// <summary>
        /// This method is used to check the current editing state and whether or not a feature is selected. When SubD is activated
        /// and SubD object is selected then command "SubD Editing" Command Tab becomes enabled
        /// </summary>
        /// <returns>
        /// The is editing mode.
        /// </returns>
        public int IsEditingModeAndSelectionModeAndNotCreating()
        {
            if (SubdivisionEditor.Addin != null)
            {
                if (SubdivisionEditor.Addin.sketchPage != null)
                    if (SubdivisionEditor.Addin.sketchPage.IsCreating == true)
                    {
                        return (int)Enabled.Disabled;
                    }
                    
                if (SubdivisionEditor.Addin.SubDEditor != null)
                {
                    VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
                    if (subd == null)
                    {
                        return (int)Enabled.Disabled;
                    }
                    
                    if (SubdivisionEditor.Addin.SubDEditor.IsEditingMode || SubdivisionEditor.IsInPreEditing)
                    {
                        if( IsSelectionMode() == true ) {
                            return (int)Enabled.Enabled;
                        }
                    }
                }
            }
            return (int)Enabled.Disabled;
        }

    }
}
