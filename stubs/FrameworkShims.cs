// Shims for the .NET 5+ and Windows-only APIs that the program calls and .NET Framework 4.8 under
// Mono lacks. Static and property members are C# 14 extension members, so the calling lines stay
// as they are. Only the members that the program calls are here.
using System.ComponentModel;

namespace System.Runtime.Versioning
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute : Attribute
    {
        public SupportedOSPlatformAttribute(string platformName) { PlatformName = platformName; }

        public string PlatformName { get; }
    }
}

namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    internal sealed class AllowNullAttribute : Attribute
    {
    }
}

namespace System.Windows.Forms
{
    public enum HighDpiMode
    {
        PerMonitorV2 = 3,
    }

    // The drop-description members of newer Windows Forms. Mono draws no drop description, so
    // the values set are not shown.
    public enum DropImageType
    {
        Link = 4,
    }
}

internal static class FrameworkShims
{
    extension(Application)
    {
        // Mono's Windows Forms has no DPI awareness modes; the call is accepted and changes nothing.
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
    }

    extension(Environment)
    {
        // The program file itself: under Mono the process is the runtime, so the entry assembly stands for it.
        public static string ProcessPath => Application.ExecutablePath;
    }

    extension(string text)
    {
        public string[] Split(string separator, StringSplitOptions options) => text.Split(new[] { separator }, options);
    }

    extension(DragEventArgs e)
    {
        public DropImageType DropImageType { set { } }

        public string Message { set { } }

        public string MessageReplacementToken { set { } }
    }
}

/// <summary>
/// The .NET Framework grid reads a default cell style's unset font as the grid's own font; Mono's
/// grid keeps it unset, and header cells then paint with no font. In the global namespace, so the
/// files' DataGridView is this one.
/// </summary>
public class DataGridView : System.Windows.Forms.DataGridView
{
    protected override void OnDefaultCellStyleChanged(EventArgs e)
    {
        DefaultCellStyle.Font ??= Font;
        base.OnDefaultCellStyleChanged(e);
    }

    /// <summary>
    /// The .NET Framework grid scrolls to this row; Mono's only stores it and scrolls from its own
    /// bar, which its resize step applies: the bar is put at the row's offset, then that step runs.
    /// </summary>
    public new int FirstDisplayedScrollingRowIndex
    {
        get => base.FirstDisplayedScrollingRowIndex;
        set
        {
            base.FirstDisplayedScrollingRowIndex = value;
            VerticalScrollBar.Value = Math.Min(Rows.Cast<DataGridViewRow>().Take(value).Where(r => r.Visible).Sum(r => r.Height), VerticalScrollBar.Maximum);
            OnResize(EventArgs.Empty);
        }
    }
}
