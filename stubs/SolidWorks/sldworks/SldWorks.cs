// Stand-in declarations of the CAD host's application API (sldworks): the application object and its frame,
// as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>The CAD application as the add-in calls it.</summary>
    public interface ISldWorks
    {
        /// <summary>The active document, or null.</summary>
        ModelDoc2 ActiveDoc { get; }

        /// <summary>Registers a file type in File > Open that calls the add-in's method with the path.</summary>
        void AddFileOpenItem3(int cookie, string methodName, string description, string extension, string optionLabel, string optionMethod);

        /// <summary>Removes a file type registered with AddFileOpenItem3.</summary>
        void RemoveFileOpenItem2(int cookie, string methodName, string description, string extension);

        /// <summary>Creates a property-manager page whose events go to the handler.</summary>
        object CreatePropertyManagerPage(string title, int options, object handler, ref int errors);

        /// <summary>The main window frame.</summary>
        Frame Frame();

        /// <summary>Build number, branch and build component of the running host.</summary>
        void GetBuildNumbers2(out string buildNumber, out string branch, out string buildComponent);

        /// <summary>The revision number of the running host.</summary>
        string RevisionNumber();

        /// <summary>The command manager for the add-in with this cookie.</summary>
        ICommandManager GetCommandManager(int cookie);

        /// <summary>The first open document; the next ones follow through ModelDoc2.GetNext.</summary>
        object GetFirstDocument();

        /// <summary>The math utility.</summary>
        object GetMathUtility();

        /// <summary>The modeler that makes surfaces, curves and bodies from data.</summary>
        Modeler GetModeler();

        /// <summary>A system option toggle.</summary>
        bool GetUserPreferenceToggle(int userPreferenceToggle);

        /// <summary>Sets a system option toggle.</summary>
        void SetUserPreferenceToggle(int userPreferenceToggle, bool onFlag);

        /// <summary>Whether the mouse drag mode of this kind is on.</summary>
        bool GetMouseDragMode(int command);

        /// <summary>The table of the host's standard colours.</summary>
        object GetColorTable();

        /// <summary>A system option string.</summary>
        string GetUserPreferenceStringValue(int userPreference);

        /// <summary>Creates a new document from a template.</summary>
        object NewDocument(string templateName, int paperSize, double width, double height);

        /// <summary>Shows a message to the user and answers the button pressed (swMessageBoxResult_e).</summary>
        int SendMsgToUser2(string message, int icon, int buttons);

        /// <summary>Tells the host which object receives the add-in's callbacks.</summary>
        void SetAddinCallbackInfo(int moduleHandle, object addinCallbacks, int cookie);
    }

    /// <summary>The CAD application with its events.</summary>
    public interface SldWorks : ISldWorks
    {
        /// <summary>The active document changed.</summary>
        event DSldWorksEvents_ActiveDocChangeNotifyEventHandler ActiveDocChangeNotify;

        /// <summary>The active model document changed.</summary>
        event DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler ActiveModelDocChangeNotify;

        /// <summary>A document was loaded.</summary>
        event DSldWorksEvents_DocumentLoadNotify2EventHandler DocumentLoadNotify2;

        /// <summary>A new document was created.</summary>
        event DSldWorksEvents_FileNewNotify2EventHandler FileNewNotify2;

        /// <summary>A file was opened.</summary>
        event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;
    }

    /// <summary>The host's standard colours by name.</summary>
    public interface ColorTable
    {
        /// <summary>Number of standard colours.</summary>
        int GetStandardCount();

        /// <summary>The name of the colour at an index.</summary>
        string GetNameAtIndex(int index);

        /// <summary>The colour at an index as a colour ref (red in the lowest byte, then green, then blue).</summary>
        int GetColorRefAtIndex(int index);
    }

    /// <summary>The main window frame of the application.</summary>
    public interface Frame
    {
        /// <summary>The window handle of the frame.</summary>
        long GetHWndx64();

        /// <summary>Shows a text in the status bar.</summary>
        void SetStatusBarText(string text);
    }
}
