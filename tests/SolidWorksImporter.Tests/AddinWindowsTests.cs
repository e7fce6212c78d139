/*
 * Each test builds a HostSession, runs a host callback by name through Step, checks what the user
 * would see or what gets stored, and disposes the session in finally. OpenedBy picks out the new
 * visible form a step opened. WhenMessageBoxShown answers a modal message box from a timer.
 * ConfigFolder redirects the settings folder for the tests that read or write it. Process-wide
 * statics the add-in keeps (options, import settings, the open context, the upload flag) are reset
 * in finally so later tests start from defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TeltaZo.Platform;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// The add-in's own windows and reports, each opened by its registered callback from the host: about,
    /// licence, help, global options, importer options, and the crash report.
    /// </summary>
    public class AddinWindowsTests
    {
        [Fact]
        public void AboutOpensTheAboutWindowAndOkClosesIt()
        {
            HostSession session = new HostSession();
            try
            {
                // OpenedBy returns the one new visible AboutWindow; Single fails if the step
                // opened none or several.
                AboutWindow window = OpenedBy<AboutWindow>(session, "About");
                Assert.Equal("Power Surfacing v3.01.0075", window.Controls["nameLabel"].Text);
                Button ok = (Button)window.Controls.Find("okButton", true).Single();
                ok.PerformClick();

                // Either outcome counts as closed, because the button may hide the window or
                // dispose it.
                Assert.True(window.IsDisposed || !window.Visible);
            }
            finally
            {
                session.Dispose();
            }
        }

        [Fact]
        public void LicenseShowsTheDemoEditionAndTheRefusedUpgradeMessage()
        {
            HostSession session = new HostSession();
            try
            {
                UILicensing window = OpenedBy<UILicensing>(session, "License");
                ListBox products = (ListBox)window.Controls.Find("productList", true).Single();
                // The demo edition is the only product listed.
                Assert.Equal(1, products.Items.Count);
                Assert.EndsWith("Demo", (string)products.Items[0]);

                string shown = null;
                // The handler is set up before the click because the message box is modal: the
                // timer answers it from inside the click's own message loop.
                WhenMessageBoxShown(text => shown = text);
                ((Button)window.Controls.Find("upgradeButton", true).Single()).PerformClick();

                // UpgradeError is a private constant, so reflection reads its raw value and the
                // test compares against the exact text the window uses.
                string upgradeError = (string)typeof(UILicensing).GetField("UpgradeError", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
                Assert.Equal(upgradeError, shown);
                // The refused upgrade leaves the product list unchanged.
                Assert.Equal(1, products.Items.Count);
                ((Button)window.Controls.Find("okButton", true).Single()).PerformClick();
            }
            finally
            {
                session.Dispose();
            }
        }

        [Fact]
        public void HelpReportsTheMissingHelpFilesInTheHostSettingsFolder()
        {
            // The new empty settings folder guarantees that both help files are missing.
            using (ConfigFolder config = new ConfigFolder())
            {
                HostSession session = new HostSession();
                try
                {
                    session.Step("LaunchHelp");
                    session.Step("LaunchREHelp");

                    string folder = SwUtilities.GetSWAppFolder();
                    // The host settings folder must sit under the redirected folder.
                    Assert.StartsWith(config.Path, folder);
                    Assert.Equal(2, session.App.Messages.Count);
                    Assert.All(session.App.Messages, m => Assert.Contains(folder, m.Text));
                    Assert.EndsWith("Help.pdf.", session.App.Messages[0].Text);
                    Assert.EndsWith("REHelp.pdf.", session.App.Messages[1].Text);
                    // Help.pdf is a suffix of REHelp.pdf, so EndsWith alone would also accept the
                    // REHelp message; this check makes sure the first message names the plain help
                    // file.
                    Assert.DoesNotContain("REHelp", session.App.Messages[0].Text);
                }
                finally
                {
                    session.Dispose();
                }
            }
        }

        [Fact]
        public void GlobalOptionChangedInTheWindowIsSavedAndReadBackOnTheNextLoad()
        {
            using (ConfigFolder config = new ConfigFolder())
            {
                // The starting value is recorded and then flipped, so the test works whatever the
                // default is.
                bool before = GlobalOptionsWindow.ShowBackEdgesInTransparency;

                // First run: open the options, toggle "back edges", close with the window's button.
                HostSession first = new HostSession();
                try
                {
                    GlobalOptionsWindow window = OpenedBy<GlobalOptionsWindow>(first, "GlobalOptions");
                    CheckBox backEdges = (CheckBox)window.Controls.Find("backEdgeCheck", true).Single();
                    backEdges.Checked = !before;
                    ((Button)window.Controls.Find("button1", true).Single()).PerformClick();
                    Assert.False(window.IsShown());
                }
                finally
                {
                    first.Dispose();
                }

                // Closing with the window's button wrote at least one settings file under the temp
                // root.
                Assert.NotEmpty(Directory.GetFiles(config.Root));

                // Second run, as a new process starts: the options in memory are the defaults until the
                // add-in loads its configuration file on connect.
                GlobalOptionsWindow.s_options = new GlobalOptions();
                // After s_options is replaced, the property reads the defaults again, so the
                // flipped value seen later must come from the saved file and not from memory.
                Assert.Equal(before, GlobalOptionsWindow.ShowBackEdgesInTransparency);
                HostSession second = new HostSession();
                try
                {
                    // Connecting the second session loaded the saved file, so the flipped value is
                    // back before any window opens.
                    Assert.Equal(!before, GlobalOptionsWindow.ShowBackEdgesInTransparency);
                    GlobalOptionsWindow window = OpenedBy<GlobalOptionsWindow>(second, "GlobalOptions");
                    Assert.Equal(!before, ((CheckBox)window.Controls.Find("backEdgeCheck", true).Single()).Checked);
                    window.Close();
                }
                finally
                {
                    second.Dispose();
                    // Resets the process-wide options so later tests see the defaults.
                    GlobalOptionsWindow.s_options = new GlobalOptions();
                }
            }
        }

        [Fact]
        public void ImporterOptionsSetWhatTheImportReadsAndReopenWithThem()
        {
            HostSession session = new HostSession();
            // With modal dialogs left open, the WhenShown handler fills in and confirms the
            // options form itself.
            session.Runner.CloseModalDialogs = false;
            // Every file-open item shares one options callback; Distinct().Single() fails if they
            // name more than one.
            string options = session.App.FileOpenItems.Select(i => i.OptionMethod).Distinct().Single();
            try
            {
                HostSession.WhenShown<ObjImportOptions>(form =>
                {
                    ((RadioButton)form.Controls.Find("subDButton", true).Single()).Checked = true;
                    ((ComboBox)form.Controls.Find("subDQualityCombo", true).Single()).SelectedIndex = 2;
                    ((CheckBox)form.Controls.Find("importToCurrent", true).Single()).Checked = true;
                    ((Button)form.Controls.Find("button1", true).Single()).PerformClick();
                });
                // The options callback opens the form, and clicking button1 stores the choices in
                // the add-in's static import settings.
                session.Step(options);

                // The SubD radio selects the SubD import type, and index 2 of the quality combo
                // becomes SubdivisionQuality 2.
                Assert.Equal(SubDObjectToSW.ImportOBJType.SubD, SwAddin.SubDToSW.ImportType);
                Assert.Equal(2, SwAddin.SubDToSW.SubdivisionQuality);
                Assert.True(SwAddin.ImportToCurrentDocument);

                // Within 200 ms of the close, the options button does nothing.
                session.Runner.CloseModalDialogs = true;
                // With auto-close back on, any form shown now would be cancelled and logged, so
                // the absence of "closed with Cancel" shows that nothing opened.
                session.Step(options);
                Assert.DoesNotContain("closed with Cancel", session.Output.ToString());

                // Later it opens again, showing the values set before.
                Thread.Sleep(250);
                // The 250 ms wait passes the 200 ms guard, so this step opens the form again and
                // the handler reads the values it starts with.
                session.Runner.CloseModalDialogs = false;
                int quality = -1;
                bool toCurrent = false;
                HostSession.WhenShown<ObjImportOptions>(form =>
                {
                    quality = ((ComboBox)form.Controls.Find("subDQualityCombo", true).Single()).SelectedIndex;
                    toCurrent = ((CheckBox)form.Controls.Find("importToCurrent", true).Single()).Checked;
                    ((Button)form.Controls.Find("button1", true).Single()).PerformClick();
                });
                session.Step(options);
                // The reopened form shows the stored values, so it reads from the same static
                // settings it wrote.
                Assert.Equal(2, quality);
                Assert.True(toCurrent);
            }
            finally
            {
                // SubDToSW and ImportToCurrentDocument are static, so they are set back to fresh
                // values before the session ends.
                SwAddin.SubDToSW = new SubDObjectToSW();
                SwAddin.ImportToCurrentDocument = false;
                session.Dispose();
            }
        }

        [Fact]
        public void AGatedJobFromTheStartEndsAtTheLicenceRefusalWithNoMessage()
        {
            HostSession session = new HostSession();
            try
            {
                session.Step("--new");

                // The licence check refuses, so the callback answers false before any message,
                // page or body is created, and PsVersion stays Invalid.
                object answer = session.Runner.InvokeCallback("CreateBoxPrimitive");

                Assert.Equal(false, answer);
                Assert.Equal(SwAddin.ProductVersion.Invalid, session.Addin.PsVersion);
                Assert.Empty(session.App.Messages);
                Assert.Null(session.App.OpenPage);
                Assert.Empty(session.App.ActiveDocument.Bodies());
            }
            finally
            {
                session.Dispose();
            }
        }

        [Fact]
        public void AnExceptionInTheWindowLoopWritesTheErrorReportAndKeepsTheUploadLocally()
        {
            HostSession session = new HostSession();
            // Reports and uploads are compared with what existed before, since these folders
            // outlive a single test.
            string reports = Path.Combine(Path.GetTempPath(), "IwAssertReports");
            string[] reportsBefore = Directory.Exists(reports) ? Directory.GetFiles(reports) : new string[0];
            string[] uploadsBefore = Directory.Exists(FtpClient.UploadRoot) ? Directory.GetFiles(FtpClient.UploadRoot, "*", SearchOption.AllDirectories) : new string[0];
            try
            {
                // An edit running on a blank SubD, as the primitive commands start one after their licence check.
                session.Step("--new");
                VPGASubDObject subd;
                SubDObjectToSW.LoadBlankSubDIntoSW(out subd, DisplayMode.Coarse);
                session.Addin.SubDEditor.EnableEditing(true, subd, false, true, null, false);
                Assert.Same(subd, Global.GetEditObject());
                // This flag makes the failure handling also store a mesh upload for each report,
                // which the checks below count.
                SwAddin.UploadControlMeshOnFail = true;

                // A fault in a window's paint handler, while the window loop runs; the window then closes.
                using (Form form = new Form())
                {
                    // faulted makes the paint handler throw only once, so the window can still
                    // repaint and close after the fault.
                    bool faulted = false;
                    form.Paint += (sender, e) =>
                    {
                        if (!faulted)
                        {
                            faulted = true;
                            throw new InvalidOperationException("fault in a window handler");
                        }
                    };
                    // Every 100 ms the timer invalidates the form to force a paint until the fault
                    // happens, then closes it; after 100 ticks with no fault it closes anyway, so
                    // the test cannot hang.
                    System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 100 };
                    int ticks = 0;
                    close.Tick += (sender, e) =>
                    {
                        if (!faulted && ++ticks < 100)
                        {
                            form.Invalidate();
                            return;
                        }

                        close.Stop();
                        form.Close();
                    };
                    close.Start();
                    // ShowDialog runs the window loop where the paint handler throws; the test
                    // goes on to read the reports the add-in's handlers wrote.
                    form.ShowDialog();
                    close.Dispose();
                }

                // One report for each connected add-in's handler (the test process connected several).
                string[] written = Directory.GetFiles(reports).Except(reportsBefore).ToArray();
                string[] uploads = Directory.GetFiles(FtpClient.UploadRoot, "*", SearchOption.AllDirectories).Except(uploadsBefore).ToArray();
                Assert.NotEmpty(written);
                foreach (string report in written)
                {
                    string text = File.ReadAllText(report);
                    Assert.StartsWith("fault in a window handler", text);
                    Assert.Contains("Script****", text);
                    Assert.Contains("End Script****", text);
                    // Each report opens with the exception message, holds a script section, and
                    // has an upload named after it ending in _0_InitialMesh.pbp.
                    Assert.Contains(Path.GetFileNameWithoutExtension(report) + "_0_InitialMesh.pbp", uploads.Select(Path.GetFileName));
                    File.Delete(report);
                }

                // There is exactly one new upload for each new report.
                Assert.Equal(written.Length, uploads.Length);
                foreach (string upload in uploads)
                {
                    File.Delete(upload);
                }
            }
            finally
            {
                // The upload flag and the open context are process-wide; resetting them keeps the
                // fault path and the edit out of other tests.
                SwAddin.UploadControlMeshOnFail = false;
                session.Dispose();
                Global.OpenContext = null;
            }
        }

        /// <summary>Runs a host step and answers the one window of type T it opened.</summary>
        private static T OpenedBy<T>(HostSession session, string step) where T : Form
        {
            // Windows of type T that were already open are excluded, so only the one this step
            // opened can be returned.
            T[] before = Application.OpenForms.OfType<T>().ToArray();
            session.Step(step);
            return Application.OpenForms.OfType<T>().Where(f => f.Visible).Except(before).Single();
        }

        /// <summary>
        /// Reads and closes the next message box (a modal WinForms message box) once it is shown, as a
        /// user would read it and press its button.
        /// </summary>
        private static void WhenMessageBoxShown(Action<string> read)
        {
            // The timer polls every 50 ms, so 200 ticks give about ten seconds before it stops
            // without calling read.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (sender, e) =>
            {
                // The box is found by its runtime type name among the visible open forms.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null && ++ticks < 200)
                {
                    return;
                }

                timer.Stop();
                timer.Dispose();
                if (box != null)
                {
                    // The text comes from the box's private msgbox_text field when that field
                    // exists, and from the form's own Text otherwise.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    read(text != null ? (string)text.GetValue(box) : box.Text);
                    // Closing the box returns control to the code that showed it.
                    box.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Points the user's application-data folder (where the add-in keeps its settings and help files)
        /// at a new temp folder for the test, and back at the end.
        /// </summary>
        private sealed class ConfigFolder : IDisposable
        {
            private readonly string m_previous;

            public ConfigFolder()
            {
                // The GUID in the folder name keeps separate tests and leftover folders apart.
                Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "addin-config-" + Guid.NewGuid().ToString("N"));
                Path = System.IO.Path.Combine(Root, "config");
                Directory.CreateDirectory(Path);
                // The previous value is kept for Dispose; if it was unset, restoring null removes
                // the variable again.
                m_previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);
            }

            /// <summary>The temp folder holding the application-data folder.</summary>
            public string Root { get; private set; }

            /// <summary>The application-data folder.</summary>
            public string Path { get; private set; }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_previous);
                // Deletes the whole temp tree, including anything the add-in wrote there.
                Directory.Delete(Root, true);
            }
        }
    }
}
