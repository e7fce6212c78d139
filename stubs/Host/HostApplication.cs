// Stand-in for the CAD application: documents and the active one, the add-ins' command managers, File > Open
// items, property-manager pages, the message box (answers with the button the run asks for, default the
// first), version numbers, options, math utility, modeler, the application's events, closing a document and a
// key press that passes the thread's message filters (the add-in's keyboard hook).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Host
{
    /// <summary>A File > Open item an add-in registered.</summary>
    public class FileOpenItem
    {
        public int Cookie { get; set; }
        public string MethodName { get; set; }
        public string Description { get; set; }
        public string Extension { get; set; }
        public string OptionLabel { get; set; }
        public string OptionMethod { get; set; }
    }

    /// <summary>A message the add-in showed the user, with the answer it got.</summary>
    public class HostMessage
    {
        public string Text { get; set; }
        public int Icon { get; set; }
        public int Buttons { get; set; }
        public swMessageBoxResult_e Answer { get; set; }
    }

    /// <summary>The main window frame; the stand-in has no window, but keeps its status bar text.</summary>
    public class HostFrame : Frame
    {
        private readonly HostApplication m_app;

        public HostFrame(HostApplication app)
        {
            m_app = app;
        }

        public long GetHWndx64() { return 0; }

        public void SetStatusBarText(string text)
        {
            if (m_app.StatusBarText != text)
            {
                m_app.StatusBarText = text;
                m_app.Log("status bar: " + text);
            }
        }
    }

    /// <summary>The table of standard colours; the stand-in defines none.</summary>
    public class HostColorTable : ColorTable
    {
        public int GetStandardCount() { return 0; }
        public string GetNameAtIndex(int index) { return null; }
        public int GetColorRefAtIndex(int index) { return 0; }
    }

    /// <summary>The CAD application.</summary>
    public class HostApplication : SldWorks
    {
        /// <summary>
        /// The string preference the add-in reads for the default part template (SwUtilities.Display.cs
        /// SwDefaultPartTemplatePreference).
        /// </summary>
        public const int DefaultPartTemplatePreference = 8;

        /// <summary>The build string: a 2016 build (the add-in looks for "2016" in it).</summary>
        public const string BuildNumber = "2016 build 0";

        /// <summary>The revision: the add-in checks that it starts with "20".</summary>
        public const string Revision = "2016.0.0";

        private readonly Dictionary<int, HostCommandManager> m_commandManagers = new Dictionary<int, HostCommandManager>();
        private readonly Queue<string> m_answers = new Queue<string>();
        private readonly HostMathUtility m_mathUtility = new HostMathUtility();
        private readonly HostModeler m_modeler;
        private int m_documentCount;

        public HostApplication(TextWriter output)
        {
            Output = output ?? TextWriter.Null;
            Documents = new List<HostPartDocument>();
            FileOpenItems = new List<FileOpenItem>();
            Pages = new List<HostPropertyManagerPage>();
            Messages = new List<HostMessage>();
            Toggles = new Dictionary<int, bool>();
            StringPreferences = new Dictionary<int, string>();
            StringPreferences[DefaultPartTemplatePreference] = "Part.prtdot";
            MouseDragModes = new Dictionary<int, bool>();
            m_modeler = new HostModeler(this);
        }

        /// <summary>Where the host writes what it receives.</summary>
        public TextWriter Output { get; set; }

        public List<HostPartDocument> Documents { get; private set; }
        public List<FileOpenItem> FileOpenItems { get; private set; }
        public List<HostPropertyManagerPage> Pages { get; private set; }
        public List<HostMessage> Messages { get; private set; }
        public Dictionary<int, bool> Toggles { get; private set; }
        public Dictionary<int, string> StringPreferences { get; private set; }
        public Dictionary<int, bool> MouseDragModes { get; private set; }

        /// <summary>The text last put in the status bar.</summary>
        public string StatusBarText { get; set; }

        /// <summary>The page shown and not yet closed, or null.</summary>
        public HostPropertyManagerPage OpenPage { get; set; }

        /// <summary>The object that receives the callbacks of the add-in (SetAddinCallbackInfo).</summary>
        public object CallbackObject { get; private set; }

        public int CallbackCookie { get; private set; }

        /// <summary>The command managers handed out, by cookie.</summary>
        public IEnumerable<HostCommandManager> CommandManagers { get { return m_commandManagers.Values; } }

        public HostPartDocument ActiveDocument { get; private set; }

        public event DSldWorksEvents_ActiveDocChangeNotifyEventHandler ActiveDocChangeNotify;
        public event DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler ActiveModelDocChangeNotify;
        public event DSldWorksEvents_DocumentLoadNotify2EventHandler DocumentLoadNotify2;
        public event DSldWorksEvents_FileNewNotify2EventHandler FileNewNotify2;
        public event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;

        /// <summary>Writes a line of what the host received.</summary>
        public void Log(string line)
        {
            Output.WriteLine("  host: " + line);
        }

        /// <summary>Queues the answer (ok, yes or no) for the next message that offers it.</summary>
        public void QueueAnswer(string button)
        {
            m_answers.Enqueue(button);
        }

        /// <summary>The document after this one, or null.</summary>
        public object NextDocument(HostPartDocument document)
        {
            int index = Documents.IndexOf(document);
            return index >= 0 && index + 1 < Documents.Count ? Documents[index + 1] : null;
        }

        /// <summary>Makes a document active and fires the active-document events.</summary>
        public void Activate(HostPartDocument document)
        {
            ActiveDocument = document;
            if (ActiveDocChangeNotify != null)
            {
                ActiveDocChangeNotify();
            }

            if (ActiveModelDocChangeNotify != null)
            {
                ActiveModelDocChangeNotify();
            }
        }

        /// <summary>File > New part: a new part from the template, made active, with the file-new events.</summary>
        public HostPartDocument NewPart(string templateName)
        {
            m_documentCount++;
            HostPartDocument document = new HostPartDocument(this, "Part" + m_documentCount, "");
            Documents.Add(document);
            Log("new part '" + document.Title + "' from template '" + templateName + "'");
            ActiveDocument = document;
            if (FileNewNotify2 != null)
            {
                FileNewNotify2(document, (int)swDocumentTypes_e.swDocPART, templateName);
            }

            Activate(document);
            document.RaiseViewNew();
            return document;
        }

        /// <summary>
        /// File > Save: fires the part's save notification (the add-in writes its streams), then writes the
        /// part's third-party streams to the file. Bodies are not written: the stand-in has no geometry format.
        /// </summary>
        public void SavePart(HostPartDocument document, string path)
        {
            document.RaiseSaveToStorage();
            using (BinaryWriter writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
            {
                writer.Write("HOSTPART1");
                writer.Write(document.Storage.Count);
                foreach (KeyValuePair<string, List<byte>> stream in document.Storage)
                {
                    writer.Write(stream.Key);
                    writer.Write(stream.Value.Count);
                    writer.Write(stream.Value.ToArray());
                }
            }

            document.PathName = path;
            Log("saved '" + document.Title + "' to " + path + " (" + document.Storage.Count + " stream(s))");
        }

        /// <summary>
        /// File > Open of a part file written by SavePart: the document is loaded (document-load and
        /// load-from-storage notifications), made active, and the file-open-post event fires.
        /// </summary>
        public HostPartDocument OpenPart(string path)
        {
            HostPartDocument document = new HostPartDocument(this, Path.GetFileNameWithoutExtension(path), path);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                if (reader.ReadString() != "HOSTPART1")
                {
                    throw new InvalidDataException(path + " is not a part file of this host");
                }

                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string name = reader.ReadString();
                    int length = reader.ReadInt32();
                    document.Storage[name] = new List<byte>(reader.ReadBytes(length));
                }
            }

            Documents.Add(document);
            Log("opened part '" + document.Title + "' (" + document.Storage.Count + " stream(s))");
            if (DocumentLoadNotify2 != null)
            {
                DocumentLoadNotify2(document.Title, path);
            }

            ActiveDocument = document;
            if (FileOpenPostNotify != null)
            {
                FileOpenPostNotify(path);
            }

            Activate(document);
            document.RaiseLoadFromStorage();
            return document;
        }

        /// <summary>
        /// File > Close of a document: the document's destroy notifications fire, it leaves the list, and when
        /// it was the active one the last document left becomes active (active-document events), if any.
        /// </summary>
        public void CloseDocument(HostPartDocument document)
        {
            document.RaiseDestroy();
            Documents.Remove(document);
            Log("closed '" + document.Title + "'");
            if (document == ActiveDocument)
            {
                ActiveDocument = null;
                if (Documents.Count > 0)
                {
                    Activate(Documents[Documents.Count - 1]);
                }
            }
        }

        /// <summary>
        /// A key pressed and released in the application's window: the key-down and key-up messages go
        /// through the thread's message filters (the hooks on it) as the message loop hands them on.
        /// Answers false when a filter kept the key-down from the window.
        /// </summary>
        public bool PressKey(System.Windows.Forms.Keys key)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_KEYUP = 0x0101;
            System.Windows.Forms.Message down = System.Windows.Forms.Message.Create(IntPtr.Zero, WM_KEYDOWN, (IntPtr)(int)key, (IntPtr)1);
            System.Windows.Forms.Message up = System.Windows.Forms.Message.Create(IntPtr.Zero, WM_KEYUP, (IntPtr)(int)key, (IntPtr)1);
            bool blocked = System.Windows.Forms.Application.FilterMessage(ref down);
            System.Windows.Forms.Application.FilterMessage(ref up);
            return !blocked;
        }

        // ISldWorks

        public ModelDoc2 ActiveDoc { get { return ActiveDocument; } }

        public void AddFileOpenItem3(int cookie, string methodName, string description, string extension, string optionLabel, string optionMethod)
        {
            FileOpenItems.Add(new FileOpenItem
            {
                Cookie = cookie,
                MethodName = methodName,
                Description = description,
                Extension = extension,
                OptionLabel = optionLabel,
                OptionMethod = optionMethod,
            });
        }

        public void RemoveFileOpenItem2(int cookie, string methodName, string description, string extension)
        {
            FileOpenItems.RemoveAll(i => i.Cookie == cookie && i.MethodName == methodName && i.Extension == extension);
        }

        public object CreatePropertyManagerPage(string title, int options, object handler, ref int errors)
        {
            HostPropertyManagerPage page = new HostPropertyManagerPage(this, title, options, handler);
            Pages.Add(page);
            errors = (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay;
            return page;
        }

        public Frame Frame() { return new HostFrame(this); }

        public void GetBuildNumbers2(out string buildNumber, out string branch, out string buildComponent)
        {
            buildNumber = BuildNumber;
            branch = "";
            buildComponent = "";
        }

        public string RevisionNumber() { return Revision; }

        public ICommandManager GetCommandManager(int cookie)
        {
            HostCommandManager manager;
            if (!m_commandManagers.TryGetValue(cookie, out manager))
            {
                manager = new HostCommandManager(cookie);
                m_commandManagers[cookie] = manager;
            }

            return manager;
        }

        public object GetFirstDocument() { return Documents.FirstOrDefault(); }
        public object GetMathUtility() { return m_mathUtility; }
        public Modeler GetModeler() { return m_modeler; }

        public bool GetUserPreferenceToggle(int userPreferenceToggle)
        {
            bool value;
            return Toggles.TryGetValue(userPreferenceToggle, out value) && value;
        }

        public void SetUserPreferenceToggle(int userPreferenceToggle, bool onFlag)
        {
            Toggles[userPreferenceToggle] = onFlag;
        }

        public bool GetMouseDragMode(int command)
        {
            bool value;
            return MouseDragModes.TryGetValue(command, out value) && value;
        }

        public object GetColorTable() { return new HostColorTable(); }

        public string GetUserPreferenceStringValue(int userPreference)
        {
            string value;
            return StringPreferences.TryGetValue(userPreference, out value) ? value : "";
        }

        public object NewDocument(string templateName, int paperSize, double width, double height)
        {
            return NewPart(templateName);
        }

        /// <summary>Prints the message and answers with the queued button if the message offers it, else the first.</summary>
        public int SendMsgToUser2(string message, int icon, int buttons)
        {
            swMessageBoxResult_e[] offered = buttons == (int)swMessageBoxBtn_e.swMbYesNo
                ? new[] { swMessageBoxResult_e.swMbHitYes, swMessageBoxResult_e.swMbHitNo }
                : new[] { swMessageBoxResult_e.swMbHitOk };
            swMessageBoxResult_e answer = offered[0];
            if (m_answers.Count > 0)
            {
                string asked = "swMbHit" + m_answers.Peek();
                foreach (swMessageBoxResult_e button in offered)
                {
                    if (string.Equals(button.ToString(), asked, StringComparison.OrdinalIgnoreCase))
                    {
                        answer = button;
                        m_answers.Dequeue();
                        break;
                    }
                }
            }

            Messages.Add(new HostMessage { Text = message, Icon = icon, Buttons = buttons, Answer = answer });
            Log("message: \"" + message + "\" -> " + answer.ToString().Replace("swMbHit", ""));
            return (int)answer;
        }

        public void SetAddinCallbackInfo(int moduleHandle, object addinCallbacks, int cookie)
        {
            CallbackObject = addinCallbacks;
            CallbackCookie = cookie;
        }
    }
}
