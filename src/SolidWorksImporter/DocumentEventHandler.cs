using System.Collections;
using SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{
    /// <summary>
    /// The host events of one open document and a DocViewHandler for each of its views. SwAddin
    /// keeps one per part or assembly in its open-document map (AttachModelDocEventHandler).
    /// </summary>
    public abstract class DocumentEventHandler
    {
        protected ModelDoc2 document;
        protected SwAddin userAddin;

        /// <summary>
        /// The document's views, each mapped to its DocViewHandler. A handler is kept for the
        /// document's life, so a view gets one handler however often the views are connected.
        /// </summary>
        protected Hashtable openModelViews;

        // What the last ConnectModelViews asked for; a view added later gets the same.
        private bool m_connectRender;
        private bool m_connectMouse;
        private bool m_connectKeyboard;

        protected DocumentEventHandler(ModelDoc2 modDoc, SwAddin addin)
        {
            document = modDoc;
            userAddin = addin;
            openModelViews = new Hashtable();
        }

        /// <summary>
        /// Joins the document's events to this handler.
        /// </summary>
        public abstract bool AttachEventHandlers();

        /// <summary>
        /// Detaches every view's handlers and takes the document out of the add-in's map. The
        /// document types detach their own events first.
        /// </summary>
        public virtual bool DetachEventHandlers()
        {
            DisconnectModelViews();
            userAddin.DetachModelEventHandler(document);
            return true;
        }

        /// <summary>
        /// Gives every view of the document a DocViewHandler, then attaches or detaches its
        /// drawing, mouse and keyboard handlers as asked. With all three false every view is left
        /// without handlers.
        /// </summary>
        public void ConnectModelViews(bool connectRender, bool connectMouse, bool connectKeyboard)
        {
            m_connectRender = connectRender;
            m_connectMouse = connectMouse;
            m_connectKeyboard = connectKeyboard;

            ModelView mView = (ModelView)document.GetFirstModelView();
            while (mView != null)
            {
                ConnectModelView(mView);
                mView = (ModelView)mView.GetNext();
            }
        }

        /// <summary>
        /// Gives one view its handler, if it has none yet, and sets its handlers as the last
        /// ConnectModelViews asked.
        /// </summary>
        protected void ConnectModelView(ModelView mView)
        {
            DocViewHandler viewHandler = (DocViewHandler)openModelViews[mView];
            if (viewHandler == null)
            {
                viewHandler = new DocViewHandler(userAddin, mView, this);
                openModelViews.Add(mView, viewHandler);
            }

            if (m_connectRender)
                viewHandler.AttachRenderHandlers();
            else
                viewHandler.DetachRenderHandlers();

            if (m_connectMouse)
                viewHandler.AttachMouseHandlers();
            else
                viewHandler.DetachMouseHandlers();

            if (m_connectKeyboard)
                viewHandler.AttachKeyboardHandlers();
            else
                viewHandler.DetachKeyboardHandlers();
        }

        /// <summary>
        /// Detaches every view's handlers and forgets the views.
        /// </summary>
        public void DisconnectModelViews()
        {
            foreach (DocViewHandler viewHandler in openModelViews.Values)
            {
                viewHandler.DetachEventHandlers();
            }
            openModelViews.Clear();
        }
    }
}
