using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public sealed class MouseWheelMessageFilter : IMessageFilter
{
    /// <summary>
    /// Vertical and horizontal wheel message ids.
    /// </summary>
    private const int WM_MOUSEWHEEL = 0x020A;
    private const int WM_MOUSEHWHEEL = 0x020E;

    /// <summary>
    /// Re-sends wheel input to the window under the cursor so it scrolls without focus. Returns
    /// false when that window already receives it, or when it is none of this program's controls.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
        if (m.Msg == WM_MOUSEWHEEL || 
            m.Msg == WM_MOUSEHWHEEL)
        {
            // LParam carries the cursor position in screen coordinates.
            nint underWindow = NativeWindowApi.WindowFromPoint(new Point((int)m.LParam));

            if (underWindow == m.HWnd || Control.FromHandle(underWindow) == null)
                return false;

            NativeWindowApi.SendMessage(underWindow, (uint)m.Msg, m.WParam, m.LParam);

            return true;
        }
        return false;
    }
}
