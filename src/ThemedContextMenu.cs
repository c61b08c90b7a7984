using System.Windows.Forms;


/// <summary>
/// Skin context menu
/// </summary>
public sealed class ThemedContextMenu : ContextMenuStrip
{
    /// <summary>
    /// Initiates a new instance of ThemedContextMenu
    /// </summary>
    public ThemedContextMenu()
    {
        // Replaces the default renderer so the menu is drawn by MenuThemeRenderer.
        Renderer = new MenuThemeRenderer();
    }
}
