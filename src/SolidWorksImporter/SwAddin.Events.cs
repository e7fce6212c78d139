namespace SolidWorksImporter
{
    using SolidWorks.Interop.sldworks;
    using SolidWorks.Interop.swpublished;

    public partial class SwAddin : ISwAddin
    {
        /// <summary>
        /// Joins the application's events to the add-in's event methods: a document change sets
        /// the active SubD context, a model change refreshes the edit page, and a document that is
        /// loaded, opened or made gets its own document handler.
        /// </summary>
        /// <returns>true</returns>
        public bool AttachSwEvents()
        {
            SwEventPtr.ActiveDocChangeNotify += new DSldWorksEvents_ActiveDocChangeNotifyEventHandler(OnDocChange);
            SwEventPtr.ActiveModelDocChangeNotify += new DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler(OnModelChange);
            SwEventPtr.DocumentLoadNotify2 += new DSldWorksEvents_DocumentLoadNotify2EventHandler(OnDocLoad);
            SwEventPtr.FileNewNotify2 += new DSldWorksEvents_FileNewNotify2EventHandler(OnFileNew);
            SwEventPtr.FileOpenPostNotify += new DSldWorksEvents_FileOpenPostNotifyEventHandler(FileOpenPostNotify);
            return true;
        }

        /// <summary>
        /// Takes the application's events off the add-in's event methods again.
        /// </summary>
        /// <returns>true</returns>
        public bool DetachSwEvents()
        {
            SwEventPtr.ActiveDocChangeNotify -= new DSldWorksEvents_ActiveDocChangeNotifyEventHandler(OnDocChange);
            SwEventPtr.ActiveModelDocChangeNotify -= new DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler(OnModelChange);
            SwEventPtr.DocumentLoadNotify2 -= new DSldWorksEvents_DocumentLoadNotify2EventHandler(OnDocLoad);
            SwEventPtr.FileNewNotify2 -= new DSldWorksEvents_FileNewNotify2EventHandler(OnFileNew);
            SwEventPtr.FileOpenPostNotify -= new DSldWorksEvents_FileOpenPostNotifyEventHandler(FileOpenPostNotify);
            return true;
        }
    }
}
