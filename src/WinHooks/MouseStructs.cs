namespace WinHooks
{
  public enum HookType
  {
    /// <summary>
    /// The numeric values are the Windows hook identifiers passed when installing a hook.
    /// </summary>
    Mouse = 7,
    Keyboard = 2
  }

  public enum MouseMessages
  {
    /// <summary>
    /// Window message codes; these must stay equal to the Windows values the hook callback
    /// receives.
    /// </summary>
    MouseMove = 512,
    MouseWheel = 522,
    LeftButtonDown = 513,
    LeftButtonUp = 514,
    RightButtonDown = 516,
    RightButtonUp = 517
  }

  public struct POINT
  {
    public int x;

    public int y;
  }

  //http://msdn.microsoft.com/en-us/library/ms644970(VS.85).aspx
  public struct MouseHookInfo
  {
    public POINT pnt;
    /// <summary>
    /// Held as a pointer-sized value, so a handle keeps its full width.
    /// </summary>
    public System.IntPtr hwnd;

    public int wHitTestCode;

    public System.IntPtr dwExtraInfo;
  }
}
