using System.Windows.Forms;

/// <summary>
/// Sets the WinForms startup defaults; these must run before any window is created.
/// </summary>
internal static class Program2
{
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);
    }
}
