// Stand-in for the CAD host's start and its user: creates the application, loads the add-in as the CAD system
// does (the class that implements ISwAddin), connects it, runs the steps of a run (callbacks as registered,
// --new, --open FILE, --save FILE, --answer BUTTON, --select NAME, --ok, --cancel, --list, --activate TITLE, --close,
// --undo, --delete NAME, --click X,Y, --key KEY, --sketch PLANE:X,Y;X,Y;...), prints what the host received
// after each step, and disconnects the add-in at the end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace Host
{
    /// <summary>Runs the add-in in the host stand-in; usable from Program.Main and from tests.</summary>
    public class HostRunner
    {
        /// <summary>The cookie the host gives the add-in.</summary>
        public const int Cookie = 1;

        /// <summary>The add-in assembly's file name, looked for next to Host.exe.</summary>
        public const string AddinFileName = "SolidWorksImporter.dll";

        private readonly System.Windows.Forms.Timer m_dialogTimer;

        public HostRunner(TextWriter output)
        {
            Output = output ?? TextWriter.Null;
            App = new HostApplication(Output);
            CloseModalDialogs = true;
            m_dialogTimer = new System.Windows.Forms.Timer { Interval = 250 };
            m_dialogTimer.Tick += (sender, e) => CloseOpenDialogs();
        }

        public TextWriter Output { get; private set; }

        /// <summary>The application object the add-in was connected to.</summary>
        public HostApplication App { get; private set; }

        /// <summary>The add-in object (the ISwAddin class), once connected.</summary>
        public object Addin { get; private set; }

        /// <summary>
        /// Whether a modal dialog the add-in opens during a step is closed with Cancel (and reported), so a run
        /// from the command line does not wait for a user; progress dialogs (those with a progress bar) are left
        /// to close themselves. Tests that drive dialogs themselves turn it off.
        /// </summary>
        public bool CloseModalDialogs { get; set; }

        /// <summary>True when a step (or connect/disconnect) threw.</summary>
        public bool Failed { get; private set; }

        /// <summary>The add-in's command manager, once the add-in asked for it.</summary>
        public HostCommandManager CommandManager
        {
            get { return App.CommandManagers.FirstOrDefault(m => m.Cookie == Cookie); }
        }

        /// <summary>The command groups the add-in registered.</summary>
        public IList<HostCommandGroup> CommandGroups
        {
            get { return CommandManager != null ? CommandManager.Groups : new List<HostCommandGroup>(); }
        }

        /// <summary>The open documents.</summary>
        public IList<HostPartDocument> Documents
        {
            get { return App.Documents; }
        }

        /// <summary>Runs a whole command line: connect, the steps, disconnect. Answers the exit code.</summary>
        public static int Run(string[] args, TextWriter output)
        {
            HostRunner runner = new HostRunner(output);
            if (runner.Connect())
            {
                runner.RunSteps(args);
                runner.Disconnect();
            }

            return runner.Failed ? 1 : 0;
        }

        /// <summary>The path of the add-in assembly next to the host's own assembly.</summary>
        public static string DefaultAddinPath()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(HostRunner).Assembly.Location), AddinFileName);
        }

        /// <summary>Loads the add-in assembly, creates its ISwAddin class and connects it.</summary>
        public bool Connect(string addinPath = null)
        {
            string path = addinPath ?? DefaultAddinPath();
            Type addinType;
            try
            {
                Assembly assembly = Assembly.LoadFrom(path);
                addinType = FindAddinType(assembly);
            }
            catch (Exception e)
            {
                return Fail("loading " + path, e);
            }

            if (addinType == null)
            {
                Output.WriteLine("no class implements ISwAddin in " + path);
                Failed = true;
                return false;
            }

            object addin;
            try
            {
                addin = Activator.CreateInstance(addinType);
            }
            catch (Exception e)
            {
                return Fail("creating " + addinType.FullName, Unwrap(e));
            }

            return Connect(addin);
        }

        /// <summary>Connects an add-in object that is already made (ConnectToSW with the application and cookie).</summary>
        public bool Connect(object addin)
        {
            Addin = addin;
            Output.WriteLine("> ConnectToSW (" + addin.GetType().FullName + ", cookie " + Cookie + ")");
            try
            {
                bool connected = ((ISwAddin)addin).ConnectToSW(App, Cookie);
                App.Log("ConnectToSW answered " + connected);
                PrintState();
                return true;
            }
            catch (Exception e)
            {
                return Fail("ConnectToSW", e);
            }
        }

        /// <summary>The class of the assembly that implements ISwAddin, as the CAD system finds it.</summary>
        public static Type FindAddinType(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            // Interfaces are compared by their list, without loading the classes' fields (some field types,
            // such as WPF hosts, do not load under Mono).
            return types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && ImplementsAddin(t));
        }

        private static bool ImplementsAddin(Type type)
        {
            try
            {
                return type.GetInterfaces().Contains(typeof(ISwAddin));
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>Runs the steps of a command line, in order.</summary>
        public void RunSteps(IList<string> args)
        {
            for (int i = 0; i < args.Count; i++)
            {
                string step = args[i];
                string argument = null;
                if (step == "--open" || step == "--save" || step == "--answer" || step == "--select"
                    || step == "--activate" || step == "--delete" || step == "--click" || step == "--key" || step == "--sketch")
                {
                    if (i + 1 >= args.Count)
                    {
                        Output.WriteLine("> " + step + ": missing argument");
                        Failed = true;
                        return;
                    }

                    argument = args[++i];
                }

                RunStep(step, argument);
            }
        }

        /// <summary>Runs one step and prints what the host received. Answers false when it threw.</summary>
        public bool RunStep(string step, string argument = null)
        {
            Output.WriteLine("> " + step + (argument != null ? " " + argument : ""));
            m_dialogTimer.Enabled = CloseModalDialogs;
            try
            {
                switch (step)
                {
                    case "--new":
                        App.NewPart(App.GetUserPreferenceStringValue(HostApplication.DefaultPartTemplatePreference));
                        break;
                    case "--open":
                        Open(argument);
                        break;
                    case "--save":
                        if (App.ActiveDocument == null)
                        {
                            App.Log("no active document to save");
                        }
                        else
                        {
                            App.SavePart(App.ActiveDocument, argument);
                        }

                        break;
                    case "--answer":
                        App.QueueAnswer(argument);
                        App.Log("next message answered with " + argument + " when offered");
                        break;
                    case "--select":
                        Select(argument);
                        break;
                    case "--sketch":
                        // A user's closed profile of lines on a plane of the active part (points in mm).
                        App.Log("drew '" + HostSketch.Draw(App.ActiveDocument, argument).Name + "' on " + argument.Substring(0, argument.LastIndexOf(':')));
                        break;
                    case "--ok":
                    case "--cancel":
                        ClosePage(step == "--ok");
                        break;
                    case "--list":
                        PrintRegistrations();
                        break;
                    case "--activate":
                        ActivateDocument(argument);
                        break;
                    case "--close":
                        if (App.ActiveDocument == null)
                        {
                            App.Log("no active document to close");
                        }
                        else
                        {
                            App.CloseDocument(App.ActiveDocument);
                        }

                        break;
                    case "--undo":
                        if (App.ActiveDocument == null || !App.ActiveDocument.Undo())
                        {
                            App.Log("nothing to undo");
                        }
                        else
                        {
                            App.Log("undo handed to the add-in's undo object");
                        }

                        break;
                    case "--delete":
                        Delete(argument);
                        break;
                    case "--click":
                        Click(argument);
                        break;
                    case "--key":
                        System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), argument, true);
                        App.Log("key " + key + (App.PressKey(key) ? " reached the window" : " kept from the window by a hook"));
                        break;
                    default:
                        if (step.StartsWith("--", StringComparison.Ordinal))
                        {
                            App.Log("unknown step " + step);
                            Failed = true;
                            return false;
                        }

                        InvokeCallback(step);
                        break;
                }
            }
            catch (Exception e)
            {
                Fail(step, Unwrap(e));
                PrintState();
                return false;
            }
            finally
            {
                m_dialogTimer.Enabled = false;
            }

            PrintState();
            return true;
        }

        /// <summary>Calls DisconnectFromSW and prints the end state.</summary>
        public void Disconnect()
        {
            if (Addin == null)
            {
                return;
            }

            Output.WriteLine("> DisconnectFromSW");
            try
            {
                bool result = ((ISwAddin)Addin).DisconnectFromSW();
                App.Log("DisconnectFromSW answered " + result);
            }
            catch (ArgumentException e)
            {
                if (e.StackTrace != null && e.StackTrace.Contains("ReleaseComObject"))
                {
                    App.Log("DisconnectFromSW ran up to Marshal.ReleaseComObject, which refuses the host's objects: they are not COM objects");
                }
                else
                {
                    Fail("DisconnectFromSW", e);
                }
            }
            catch (Exception e)
            {
                Fail("DisconnectFromSW", e);
            }

            PrintState();
        }

        /// <summary>
        /// Calls a callback string as the host does: the method named before the parentheses (ignoring
        /// case) on the add-in's callback object, with the text in the parentheses as its one argument
        /// converted to the parameter's type, and optional parameters filled with their defaults. An item,
        /// flyout or flyout item registered with an enable callback runs only when that answers non-zero.
        /// Answers the method's result (null for void, for a disabled item, or when no method is found,
        /// which is reported).
        /// </summary>
        public object InvokeCallback(string callback)
        {
            if (!IsRegistered(callback))
            {
                App.Log("note: '" + callback + "' is not a registered callback string");
            }

            string enable = CommandManager != null ? CommandManager.EnableMethodOf(callback) : null;
            if (!string.IsNullOrEmpty(enable))
            {
                object state = Call(enable);
                if (state != null && Convert.ToInt32(state) == 0)
                {
                    App.Log("'" + callback + "' is disabled (greyed): not run");
                    return null;
                }
            }

            return Call(callback);
        }

        private object Call(string callback)
        {
            string name = callback;
            string argument = null;
            int open = callback.IndexOf('(');
            if (open >= 0 && callback.EndsWith(")", StringComparison.Ordinal))
            {
                name = callback.Substring(0, open).Trim();
                argument = callback.Substring(open + 1, callback.Length - open - 2);
                if (argument.Length == 0)
                {
                    argument = null;
                }
            }

            return InvokeMethod(name, argument);
        }

        /// <summary>Calls a method of the add-in's callback object by name with at most one text argument.</summary>
        public object InvokeMethod(string name, string argument)
        {
            object target = App.CallbackObject ?? Addin;
            if (target == null)
            {
                App.Log("no add-in to call " + name);
                return null;
            }

            MethodInfo[] methods = target.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                .ToArray();

            foreach (MethodInfo method in methods.OrderBy(m => m.GetParameters().Length))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values;
                if (!TryBind(parameters, argument, out values))
                {
                    continue;
                }

                object result;
                try
                {
                    result = method.Invoke(method.IsStatic ? null : target, values);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrown with the callback's own stack trace.
                    ExceptionDispatchInfo.Capture(Unwrap(e)).Throw();
                    throw;
                }

                if (method.ReturnType != typeof(void))
                {
                    App.Log(method.Name + " answered " + (result ?? "null"));
                }

                return result;
            }

            App.Log("no method of " + target.GetType().Name + " takes callback " + name + (argument != null ? "(" + argument + ")" : "()") + "; the run goes on");
            return null;
        }

        private static bool TryBind(ParameterInfo[] parameters, string argument, out object[] values)
        {
            values = new object[parameters.Length];
            int first = 0;
            if (argument != null)
            {
                if (parameters.Length == 0)
                {
                    return false;
                }

                try
                {
                    values[0] = ConvertArgument(argument, parameters[0].ParameterType);
                }
                catch (Exception)
                {
                    return false;
                }

                first = 1;
            }

            for (int i = first; i < parameters.Length; i++)
            {
                if (!parameters[i].IsOptional)
                {
                    return false;
                }

                values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : Type.Missing;
            }

            return true;
        }

        /// <summary>Converts a callback's text argument to a parameter type.</summary>
        public static object ConvertArgument(string text, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object))
            {
                return text;
            }

            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }

            if (target == typeof(bool))
            {
                if (text == "1") return true;
                if (text == "0") return false;
                return bool.Parse(text);
            }

            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        /// <summary>Whether the add-in registered this callback string (items, flyouts, file types).</summary>
        public bool IsRegistered(string callback)
        {
            if (CommandManager != null && CommandManager.Callbacks().Contains(callback))
            {
                return true;
            }

            return App.FileOpenItems.Any(i => i.MethodName == callback || i.OptionMethod == callback);
        }

        /// <summary>
        /// File > Open: a file type the add-in registered calls its method with the path (the first item
        /// registered for the extension); any other file is opened as a part file of this host.
        /// </summary>
        public void Open(string path)
        {
            string extension = Path.GetExtension(path).TrimStart('.');
            FileOpenItem item = App.FileOpenItems.FirstOrDefault(i => string.Equals(i.Extension, extension, StringComparison.OrdinalIgnoreCase));
            string fullPath = Path.GetFullPath(path);
            if (item != null)
            {
                App.Log("file type ." + extension + " is '" + item.Description + "': calling " + item.MethodName + "(" + fullPath + ")");
                InvokeMethod(item.MethodName, fullPath);
            }
            else
            {
                App.OpenPart(fullPath);
            }
        }

        /// <summary>
        /// A user's pick of a feature (e.g. a reference plane) or body of the active part by its name: the part
        /// asks the add-in first (UserSelectionPreNotify, non-zero refuses), then the pick is added to the
        /// selection, goes to the open page's selection box that takes its type, and the part tells the add-in
        /// (UserSelectionPostNotify).
        /// </summary>
        public void Select(string name)
        {
            HostPartDocument document = App.ActiveDocument;
            object item = document != null ? document.FindByName(name) : null;
            if (item == null)
            {
                App.Log("nothing named '" + name + "' in the active part");
                return;
            }

            swSelectType_e selType = HostSelectionMgr.TypeOf(item);
            if (!document.RaiseUserSelectionPre((int)selType))
            {
                App.Log("pick of '" + name + "' (" + selType + ") refused by the add-in");
                return;
            }

            document.Selection.Add(item, true);
            App.Log("picked '" + name + "' (" + selType + ")");
            if (App.OpenPage != null)
            {
                HostPageControl box = App.OpenPage.SubmitSelection(item, selType);
                if (box != null)
                {
                    App.Log("selection box '" + box.Caption + "' holds " + box.Items.Count + " item(s)");
                }
            }

            document.RaiseUserSelectionPost();
        }

        /// <summary>Window menu: makes the open document with this title the active one.</summary>
        public void ActivateDocument(string title)
        {
            HostPartDocument document = App.Documents.FirstOrDefault(d => d.Title == title);
            if (document == null)
            {
                App.Log("no open document '" + title + "'");
                return;
            }

            App.Activate(document);
        }

        /// <summary>A user's delete of a feature (or a body's feature) of the active part: it is selected, then Edit > Delete.</summary>
        public void Delete(string name)
        {
            HostPartDocument document = App.ActiveDocument;
            object item = document != null ? document.FindByName(name) : null;
            if (item == null)
            {
                App.Log("nothing named '" + name + "' in the active part");
                return;
            }

            int features = document.Features.Count;
            document.Selection.Add(item, false);
            document.EditDelete();
            App.Log(document.Features.Count < features ? "deleted '" + name + "'" : "'" + name + "' cannot be deleted");
        }

        /// <summary>A left click at X,Y in the active part's view.</summary>
        public void Click(string point)
        {
            string[] parts = point.Split(',');
            if (App.ActiveDocument == null || parts.Length != 2)
            {
                App.Log(App.ActiveDocument == null ? "no active document to click in" : "--click takes X,Y");
                return;
            }

            App.ActiveDocument.View.Mouse.Click(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
            App.Log("clicked at " + point + " in the view of '" + App.ActiveDocument.Title + "'");
        }

        /// <summary>Closes the open property-manager page as its OK or Cancel button does (a disabled button is not pressed).</summary>
        public void ClosePage(bool okay)
        {
            HostPropertyManagerPage page = App.OpenPage;
            if (page == null)
            {
                App.Log("no property-manager page is open");
                return;
            }

            swPropertyManagerPageButtons_e button = okay ? swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay : swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel;
            if (page.DisabledButtons.Contains((int)button))
            {
                App.Log("page '" + page.Title + "': " + (okay ? "OK" : "Cancel") + " is disabled, not pressed");
                return;
            }

            bool closed = page.CloseWith(okay ? HostPropertyManagerPage.OkayReason : HostPropertyManagerPage.CancelReason);
            if (closed)
            {
                App.Log("page '" + page.Title + "' closed with " + (okay ? "OK" : "Cancel"));
            }
        }

        /// <summary>Prints the documents, their features and bodies, and the open page.</summary>
        public void PrintState()
        {
            foreach (HostPartDocument document in App.Documents)
            {
                List<HostBody> bodies = document.Bodies().ToList();
                string line = "document '" + document.Title + "'" + (document == App.ActiveDocument ? " (active)" : "")
                    + ": " + document.Features.Count + " feature(s), " + bodies.Count + " body(ies)";
                foreach (HostBody body in bodies)
                {
                    line += "; body '" + body.Name + "' in " + body.Feature.Name + ": " + body.Faces.Count + " face(s), "
                        + body.Edges.Count + " edge(s), " + body.Vertices.Count + " vertex(es)" + (body.Hidden ? ", hidden" : "");
                }

                if (document.Storage.Count > 0)
                {
                    line += "; streams: " + string.Join(", ", document.Storage.Select(s => s.Key + " (" + s.Value.Count + " bytes)"));
                }

                App.Log(line);
            }

            List<string> windows = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                .Where(f => f.Visible)
                .Select(f => "'" + f.Text + "' (" + f.GetType().Name + ")")
                .ToList();
            if (windows.Count > 0)
            {
                App.Log("open windows: " + string.Join(", ", windows));
            }

            HostPropertyManagerPage page = App.OpenPage;
            if (page != null)
            {
                App.Log("open page '" + page.Title + "': " + page.Groups.Count + " group(s), "
                    + page.Groups.Sum(g => g.Controls.Count) + " control(s)"
                    + (page.Message != null ? ", message \"" + page.Message + "\"" : ""));
            }
        }

        /// <summary>Prints the command groups, flyouts, command tabs and file types the add-in registered.</summary>
        public void PrintRegistrations()
        {
            HostCommandManager manager = CommandManager;
            if (manager == null)
            {
                App.Log("the add-in has no command manager");
            }
            else
            {
                App.Log("command groups: " + manager.Groups.Count);
                foreach (HostCommandGroup group in manager.Groups)
                {
                    App.Log("  group " + group.UserId + " '" + group.Title + "'" + (group.HasMenu ? " menu" : "") + (group.HasToolbar ? " toolbar" : "")
                        + (group.IsActive ? " active" : "") + ", " + group.Items.Count + " item(s)");
                    foreach (HostCommandItem item in group.Entries)
                    {
                        App.Log(item.IsSpacer ? "    ----" : "    [" + item.CommandId + "] '" + item.Name + "' icon " + item.ImageIndex + " -> " + item.Callback + " / " + item.EnableMethod);
                    }
                }

                App.Log("flyouts: " + manager.Flyouts.Count);
                foreach (HostFlyoutGroup flyout in manager.Flyouts)
                {
                    App.Log("  flyout " + flyout.UserId + " [" + flyout.CmdID + "] '" + flyout.Title + "' -> " + flyout.Callback + " / " + flyout.UpdateCallback + ", " + flyout.Items.Count + " item(s)");
                    foreach (HostCommandItem item in flyout.Items)
                    {
                        App.Log("    '" + item.Name + "' icon " + item.ImageIndex + " -> " + item.Callback + " / " + item.EnableMethod);
                    }
                }

                App.Log("command tabs: " + manager.Tabs.Count);
                foreach (HostCommandTab tab in manager.Tabs)
                {
                    string type = Enum.IsDefined(typeof(swDocumentTypes_e), tab.DocumentType) ? ((swDocumentTypes_e)tab.DocumentType).ToString() : "document type " + tab.DocumentType;
                    App.Log("  tab '" + tab.Title + "' for " + type + ", " + tab.Boxes.Count + " box(es)");
                    foreach (HostCommandTabBox box in tab.Boxes)
                    {
                        List<string> buttons = new List<string>();
                        for (int i = 0; i < box.CommandIds.Count; i++)
                        {
                            int id = box.CommandIds[i];
                            string text = (box.SeparatorsBefore.Contains(id) ? "| " : "") + (manager.DescribeCommandId(id) ?? "command " + id);
                            buttons.Add(text);
                        }

                        App.Log("    box: " + string.Join(", ", buttons));
                    }
                }
            }

            App.Log("file types: " + App.FileOpenItems.Count);
            foreach (FileOpenItem item in App.FileOpenItems)
            {
                App.Log("  ." + item.Extension + " '" + item.Description + "' -> " + item.MethodName + (string.IsNullOrEmpty(item.OptionMethod) ? "" : " (options: " + item.OptionMethod + ")"));
            }
        }

        /// <summary>Closes the modal dialogs that are open (the timer only ticks while one runs its message loop).</summary>
        private void CloseOpenDialogs()
        {
            if (!CloseModalDialogs)
            {
                return;
            }

            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
            {
                // A dialog with a progress bar waits for its own work, not for a user: it closes itself.
                if (form.Modal && !HasProgressBar(form))
                {
                    App.Log("dialog '" + form.Text + "' closed with Cancel (no user in this run)");
                    form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
        }

        private static bool HasProgressBar(System.Windows.Forms.Control control)
        {
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                if (child is System.Windows.Forms.ProgressBar || HasProgressBar(child))
                {
                    return true;
                }
            }

            return false;
        }

        private bool Fail(string what, Exception e)
        {
            Failed = true;
            Output.WriteLine("  host: " + what + " threw " + e.GetType().Name + ": " + e.Message);
            Output.WriteLine(e.StackTrace);
            return false;
        }

        private static Exception Unwrap(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e;
        }
    }
}
