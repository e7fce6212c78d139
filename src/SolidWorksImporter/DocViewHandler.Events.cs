using SolidWorks.Interop.sldworks;
using WinHooks;

namespace SolidWorksImporter
{
    /// <summary>
    /// The view's host events: drawing (buffer swap and display mode change) and the mouse, each
    /// joined to this handler's own methods while attached.
    /// </summary>
    public partial class DocViewHandler
    {
        /// <summary>
        /// Draws the edited SubD into the view on every buffer swap and follows the display mode.
        /// </summary>
        public void AttachRenderHandlers()
        {
            // The flag guards against subscribing the handlers twice.
            if (!m_attachRender)
            {
                m_attachRender = true;
                mView.BufferSwapNotify += new DModelViewEvents_BufferSwapNotifyEventHandler(Render);
                mView.DisplayModeChangePostNotify += new DModelViewEvents_DisplayModeChangePostNotifyEventHandler(DisplayModeChange);
            }
        }

        public void DetachRenderHandlers()
        {
            if (m_attachRender)
            {
                m_attachRender = false;
                mView.BufferSwapNotify -= new DModelViewEvents_BufferSwapNotifyEventHandler(Render);
                mView.DisplayModeChangePostNotify -= new DModelViewEvents_DisplayModeChangePostNotifyEventHandler(DisplayModeChange);
            }
        }

        /// <summary>
        /// Sends the view's mouse events to the current command mode, and installs the mouse hook
        /// that blocks the right button while editing.
        /// </summary>
        public void AttachMouseHandlers()
        {
            if (!m_attachMouse)
            {
                m_attachMouse = true;
                m_Mouse.MouseLBtnDownNotify += new DMouseEvents_MouseLBtnDownNotifyEventHandler(MouseLeftDown);
                m_Mouse.MouseLBtnUpNotify += new DMouseEvents_MouseLBtnUpNotifyEventHandler(MouseLeftUp);
                m_Mouse.MouseRBtnDownNotify += new DMouseEvents_MouseRBtnDownNotifyEventHandler(MouseRightDown);
                m_Mouse.MouseRBtnUpNotify += new DMouseEvents_MouseRBtnUpNotifyEventHandler(MouseRightUp);
                m_Mouse.MouseMoveNotify += new DMouseEvents_MouseMoveNotifyEventHandler(MouseMove);
                m_Mouse.MouseLBtnDblClkNotify += new DMouseEvents_MouseLBtnDblClkNotifyEventHandler(MouseLeftDblClick);

                m_MouseHooks.Install();
                m_MouseHooks.HookInvoked += new LocalWindowsHook.HookEventHandler(OnMouseInput);
            }
        }

        public void DetachMouseHandlers()
        {
            if (m_attachMouse)
            {
                m_attachMouse = false;
                m_Mouse.MouseLBtnDownNotify -= new DMouseEvents_MouseLBtnDownNotifyEventHandler(MouseLeftDown);
                m_Mouse.MouseLBtnUpNotify -= new DMouseEvents_MouseLBtnUpNotifyEventHandler(MouseLeftUp);
                m_Mouse.MouseRBtnDownNotify -= new DMouseEvents_MouseRBtnDownNotifyEventHandler(MouseRightDown);
                m_Mouse.MouseRBtnUpNotify -= new DMouseEvents_MouseRBtnUpNotifyEventHandler(MouseRightUp);
                m_Mouse.MouseMoveNotify -= new DMouseEvents_MouseMoveNotifyEventHandler(MouseMove);
                m_Mouse.MouseLBtnDblClkNotify -= new DMouseEvents_MouseLBtnDblClkNotifyEventHandler(MouseLeftDblClick);

                m_MouseHooks.Uninstall();
                m_MouseHooks.HookInvoked -= new LocalWindowsHook.HookEventHandler(OnMouseInput);
            }
        }
    }
}
