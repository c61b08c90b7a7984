/// <summary>
/// Paints menus in the current theme's menu colours: the colour table reads the theme on every
/// paint, so a theme switch shows at the next repaint.
/// </summary>
public class MenuThemeRenderer : ToolStripProfessionalRenderer
{
    public MenuThemeRenderer()
        : base(new ThemeColorTable())
    {
        RoundedEdges = false;
    }

    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
        var palette = ThemeProvider.Current().GetPalette();
        e.TextColor = e.Item.Enabled ? palette.MenuText() : palette.DarkGreySelection();
        base.OnRenderItemText(e);
    }

    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        e.ArrowColor = ThemeProvider.Current().GetPalette().MenuText();
        base.OnRenderArrow(e);
    }

    private sealed class ThemeColorTable : ProfessionalColorTable
    {
        private static ThemeColors Palette => ThemeProvider.Current().GetPalette();

        public override Color ToolStripDropDownBackground => Palette.MenuBackground();
        public override Color MenuStripGradientBegin => Palette.MenuBackground();
        public override Color MenuStripGradientEnd => Palette.MenuBackground();
        public override Color ToolStripGradientBegin => Palette.MenuBackground();
        public override Color ToolStripGradientMiddle => Palette.MenuBackground();
        public override Color ToolStripGradientEnd => Palette.MenuBackground();
        public override Color ImageMarginGradientBegin => Palette.MenuBackground();
        public override Color ImageMarginGradientMiddle => Palette.MenuBackground();
        public override Color ImageMarginGradientEnd => Palette.MenuBackground();
        public override Color MenuBorder => Palette.BorderColor();
        public override Color ToolStripBorder => Palette.BorderColor();
        public override Color MenuItemBorder => Palette.DarkAccentBorder();
        public override Color MenuItemSelected => Palette.HoverBackground();
        public override Color MenuItemSelectedGradientBegin => Palette.HoverBackground();
        public override Color MenuItemSelectedGradientEnd => Palette.HoverBackground();
        public override Color MenuItemPressedGradientBegin => Palette.MenuBackground();
        public override Color MenuItemPressedGradientEnd => Palette.MenuBackground();
        public override Color ButtonSelectedHighlight => Palette.HoverBackground();
        public override Color ButtonSelectedGradientBegin => Palette.HoverBackground();
        public override Color ButtonSelectedGradientMiddle => Palette.HoverBackground();
        public override Color ButtonSelectedGradientEnd => Palette.HoverBackground();
        public override Color ButtonSelectedBorder => Palette.DarkAccentBorder();
        public override Color ButtonPressedGradientBegin => Palette.ActiveControl();
        public override Color ButtonPressedGradientMiddle => Palette.ActiveControl();
        public override Color ButtonPressedGradientEnd => Palette.ActiveControl();
        public override Color ButtonCheckedGradientBegin => Palette.ActiveControl();
        public override Color ButtonCheckedGradientMiddle => Palette.ActiveControl();
        public override Color ButtonCheckedGradientEnd => Palette.ActiveControl();
        public override Color CheckBackground => Palette.ActiveControl();
        public override Color SeparatorDark => Palette.SeparatorColor();
        public override Color SeparatorLight => Palette.SeparatorColor();
        public override Color StatusStripGradientBegin => Palette.MenuBackground();
        public override Color StatusStripGradientEnd => Palette.MenuBackground();
    }
}

/// <summary>
/// Paints a tool strip like the menus, without the border line under it.
/// </summary>
public class ToolStripThemeRenderer : MenuThemeRenderer
{
    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }
}
