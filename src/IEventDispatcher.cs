using System.Linq;

/// <summary>
/// The event panel, a side card despite its name: it lists the items that the folder browser hands
/// it (the entries of the folder selected in the tree) in the grid, and follows the theme.
/// </summary>
public class IEventDispatcher : BaseForm
{
    private readonly GridEventBridge grid = new GridEventBridge
    {
        Dock = DockStyle.Fill,
        AllowAddingRows = false,
        ReadOnly = true,
        RowHeadersVisible = false,
    };

    public IEventDispatcher()
    {
        base.DefaultZone = DockZone.Left;
        // The panel's title is the caption of its Window menu item, as for the other panels.
        base.Title = ResourceStrings.K(1220985728);
        Controls.Add(grid);
        ApplyTheme();
    }

    /// <summary>
    /// Re-applies the theme's colours (the grid follows the theme by itself).
    /// </summary>
    public void ApplyTheme()
    {
        BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
        Invalidate(true);
    }

    /// <summary>
    /// Shows the given items, one row each with its title and kind; null clears the list.
    /// </summary>
    public void ShowItems(ItemList<NavItem> items)
    {
        grid.DataSource = items?.Select(item => new { Name = item.GetTitle(), Kind = (item.GetData() as ImageEntry)?.Source }).ToList();
    }
}
