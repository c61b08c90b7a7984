/*
 * A ToolStrip drawn by ToolStripThemeRenderer at a fixed 28-pixel height with auto-sizing off.
 */
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public sealed class StyledToolStrip : ToolStrip
{
    public StyledToolStrip()
    {
        Renderer = new ToolStripThemeRenderer();
        Padding = new Padding(5, 0, 1, 0);
        AutoSize = false;
        Size = new Size(1, 28);
    }
}
