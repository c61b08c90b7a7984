/// <summary>
/// What the start learned from the licence check: Program.Main sets the flags (they add markers
/// to the window title) and the licence date, and MainForm_Shown shows the update item and
/// auto-fit only when that date is later than August 2024. CheckForUpdates is in
/// stubs/UpdateServer.cs.
/// </summary>
internal static partial class UpdateChecker
{
    public static bool IsConnected { get; set; }

    public static bool HasNetworkFallback { get; set; }

    public static bool HasPendingCheck { get; set; }

    public static DateTime LastUpdateTime { get; set; }
}
