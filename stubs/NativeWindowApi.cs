// Stands for user32's WindowFromPoint and SendMessage, which Mono lacks: the window under a screen
// point is found among the program's own open forms, and a message is handed to a window through
// its window target, as the system would deliver it.

internal static class NativeWindowApi
{
    /// <summary>
    /// The handle of the innermost visible control of the program's forms under the cursor, or 0
    /// when none of them is there. The last opened form is taken as the topmost.
    /// </summary>
    public static nint WindowFromPoint(Point point)
    {
        // The one caller passes the point of a wheel message, which on Windows is the cursor's
        // screen position; Mono puts the position within the window under the cursor there, so
        // the cursor's position is read instead.
        point = Cursor.Position;
        for (int index = Application.OpenForms.Count - 1; index >= 0; index--)
        {
            Control form = Application.OpenForms[index];
            if (!form.Visible || !form.Bounds.Contains(point))
            {
                continue;
            }
            Control control = form;
            for (Control child; (child = control.GetChildAtPoint(control.PointToClient(point), GetChildAtPointSkip.Invisible)) != null;)
            {
                control = child;
            }
            return control.Handle;
        }
        return 0;
    }

    public static IntPtr SendMessage(nint hWnd, uint msg, IntPtr wParam, IntPtr lParam)
    {
        Control control = Control.FromHandle(hWnd);
        if (control == null)
        {
            return IntPtr.Zero;
        }
        Message message = Message.Create(hWnd, (int)msg, wParam, lParam);
        control.WindowTarget.OnMessage(ref message);
        return message.Result;
    }
}
