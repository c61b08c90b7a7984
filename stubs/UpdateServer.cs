// Stands for the maker's update server, which UpdateChecker.CheckForUpdates asks after the main
// window is shown. It cannot be had: this stand-in finds no update and leaves the licence date
// (LastUpdateTime) as the start left it.
internal static partial class UpdateChecker
{
    public static void CheckForUpdates()
    {
    }
}
