// Stand-in for the vendor's Windows key interface (TeltaZo.Power.WindowsInterface): virtual-key names and a key-state query.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeltaZo.Power.WindowsInterface
{
    /// <summary>
    /// Virtual-key codes, as a key message's wParam carries them (the same numbers as System.Windows.Forms.Keys).
    /// </summary>
    public enum WindowsKey
    {
        Tab = (int)Keys.Tab,
        ShiftKeyUnspecified = (int)Keys.ShiftKey,
        Control = (int)Keys.ControlKey,
        Y = (int)Keys.Y,
        Z = (int)Keys.Z
    }

    /// <summary>
    /// Key-state queries. Shift and Control come from Control.ModifierKeys; other keys from the key messages
    /// this program's own windows have received since the first query.
    /// </summary>
    public static class NativeMethods
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        private static readonly HashSet<int> s_keysDown = new HashSet<int>();

        static NativeMethods()
        {
            Application.AddMessageFilter(new KeyStateFilter());
        }

        /// <summary>
        /// True while the key is held down.
        /// </summary>
        public static bool IsKeyDown(WindowsKey key)
        {
            switch (key)
            {
                case WindowsKey.Control:
                    return (Control.ModifierKeys & Keys.Control) == Keys.Control;
                case WindowsKey.ShiftKeyUnspecified:
                    return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                default:
                    lock (s_keysDown)
                    {
                        return s_keysDown.Contains((int)key);
                    }
            }
        }

        private class KeyStateFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                {
                    lock (s_keysDown)
                    {
                        s_keysDown.Add((int)m.WParam.ToInt64());
                    }
                }
                else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
                {
                    lock (s_keysDown)
                    {
                        s_keysDown.Remove((int)m.WParam.ToInt64());
                    }
                }
                return false;
            }
        }
    }
}
