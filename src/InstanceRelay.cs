using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Hands a file from a second copy of the program to the copy already running: Send(path) sends
/// "tag,path" to the running copy's main window as WM_COPYDATA, and MainForm.WndProc reads it
/// back with Receive and opens the file when the tag matches.
/// </summary>
/// <remarks>
/// Under Mono a process reports no main window handle and user32 has no SendMessage, so nothing
/// is sent there and the second copy's file is not opened.
/// </remarks>
internal sealed class InstanceRelay
{
    internal const int WM_COPYDATA = 74;

    private static readonly InstanceRelay instance = new InstanceRelay();

    [StructLayout(LayoutKind.Sequential)]
    private struct CopyData
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }

    [DllImport("user32.dll", EntryPoint = "SendMessageW")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CopyData lParam);

    public static InstanceRelay GetInstance()
    {
        return instance;
    }

    public void Send(string path)
    {
        var current = Process.GetCurrentProcess();
        foreach (var process in Process.GetProcessesByName(current.ProcessName))
        {
            if (process.Id == current.Id || process.MainWindowHandle == IntPtr.Zero)
                continue;

            var text = ResourceStrings.K(1220990419) + "," + path;
            var data = new CopyData
            {
                cbData = text.Length * 2,
                lpData = Marshal.StringToHGlobalUni(text),
            };
            try
            {
                SendMessage(process.MainWindowHandle, WM_COPYDATA, IntPtr.Zero, ref data);
            }
            finally
            {
                Marshal.FreeHGlobal(data.lpData);
            }
            return;
        }
    }

    public void Receive(Message m, out string text)
    {
        var data = (CopyData)m.GetLParam(typeof(CopyData));
        text = data.lpData == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(data.lpData, data.cbData / 2);
    }
}
