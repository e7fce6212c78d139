using System;
using System.Windows.Forms;

namespace WinHooks
{
    /// <summary>
    /// What a hook hands its handlers: the message's wParam and lParam.
    /// For the keyboard hook wParam is the virtual key and lParam the keystroke flags (bits 0-15
    /// repeat count, 16-23 scan code, 24 extended key, 29 context code, 30 previous key state,
    /// 31 transition state). For the mouse hook wParam is the mouse message (see MouseMessages).
    /// </summary>
    public class HookEventArgs : EventArgs
    {
        public int wParam;
        public IntPtr lParam;
    }

    /// <summary>
    /// A hook on the mouse or keyboard messages of this program's own windows. It is a message
    /// filter on the thread that installs it, so it sees what that thread's message loop
    /// dispatches, before the windows do. A handler that sets BlockNextHooks keeps the message
    /// from the windows; the flag holds for the message being handled only.
    /// </summary>
    public class LocalWindowsHook : IMessageFilter
    {
        public delegate void HookEventHandler(object sender, HookEventArgs e);

        /// <summary>
        /// Raised for every message of the hook's kind while the hook is installed.
        /// </summary>
        public event HookEventHandler HookInvoked;

        /// <summary>
        /// Set by a handler to keep the current message from reaching the windows.
        /// </summary>
        public bool BlockNextHooks;

        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x020E;

        private HookType m_hookType;
        private bool m_installed;

        public LocalWindowsHook(HookType hook)
        {
            m_hookType = hook;
        }

        /// <summary>
        /// Starts filtering the messages of the calling thread. Installing twice changes nothing.
        /// </summary>
        public void Install()
        {
            if (!m_installed)
            {
                m_installed = true;
                Application.AddMessageFilter(this);
            }
        }

        public void Uninstall()
        {
            if (m_installed)
            {
                m_installed = false;
                Application.RemoveMessageFilter(this);
            }
        }

        /// <summary>
        /// Hands a message of the hook's kind to the handlers. Returns true (the message is
        /// swallowed) when a handler set BlockNextHooks.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            HookEventArgs e = null;
            if (m_hookType == HookType.Keyboard)
            {
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN || m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
                {
                    // A keyboard hook reads bits 30 and 31 as the key's previous state and its
                    // transition; both are set on a key release and bit 31 is clear on a press,
                    // whatever the message's own lParam carries.
                    long flags = m.LParam.ToInt64() & 0xFFFFFFFFL;
                    if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
                        flags |= 0xC0000000L;
                    else
                        flags &= 0x7FFFFFFFL;

                    e = new HookEventArgs();
                    e.wParam = (int)m.WParam.ToInt64();
                    e.lParam = IntPtr.Size == 4 ? new IntPtr(unchecked((int)flags)) : new IntPtr(flags);
                }
            }
            else if (m_hookType == HookType.Mouse)
            {
                if (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST)
                {
                    e = new HookEventArgs();
                    e.wParam = m.Msg;
                    e.lParam = m.LParam;
                }
            }

            if (e == null || HookInvoked == null)
                return false;

            BlockNextHooks = false;
            HookInvoked(this, e);
            return BlockNextHooks;
        }
    }
}
