/// <summary>
/// Paints menus in the current theme's menu colours: the colour table reads the theme on every
/// paint, so a theme switch shows at the next repaint.
/// </summary>
public class Fg : ToolStripProfessionalRenderer
{
    public Fg()
        : base(new ThemeColorTable())
    {
        RoundedEdges = false;
    }

    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
        var palette = ThemeProvider.K().CgZ28hK();
        e.TextColor = e.Item.Enabled ? palette.MenuText() : palette.q();
        base.OnRenderItemText(e);
    }

    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        e.ArrowColor = ThemeProvider.K().CgZ28hK().MenuText();
        base.OnRenderArrow(e);
    }

    private sealed class ThemeColorTable : ProfessionalColorTable
    {
        private static ThemeColors Palette => ThemeProvider.K().CgZ28hK();

        public override Color ToolStripDropDownBackground => Palette.MenuBackground();
        public override Color MenuStripGradientBegin => Palette.MenuBackground();
        public override Color MenuStripGradientEnd => Palette.MenuBackground();
        public override Color ToolStripGradientBegin => Palette.MenuBackground();
        public override Color ToolStripGradientMiddle => Palette.MenuBackground();
        public override Color ToolStripGradientEnd => Palette.MenuBackground();
        public override Color ImageMarginGradientBegin => Palette.MenuBackground();
        public override Color ImageMarginGradientMiddle => Palette.MenuBackground();
        public override Color ImageMarginGradientEnd => Palette.MenuBackground();
        public override Color MenuBorder => Palette.O();
        public override Color ToolStripBorder => Palette.O();
        public override Color MenuItemBorder => Palette.h();
        public override Color MenuItemSelected => Palette.A();
        public override Color MenuItemSelectedGradientBegin => Palette.A();
        public override Color MenuItemSelectedGradientEnd => Palette.A();
        public override Color MenuItemPressedGradientBegin => Palette.MenuBackground();
        public override Color MenuItemPressedGradientEnd => Palette.MenuBackground();
        public override Color ButtonSelectedHighlight => Palette.A();
        public override Color ButtonSelectedGradientBegin => Palette.A();
        public override Color ButtonSelectedGradientMiddle => Palette.A();
        public override Color ButtonSelectedGradientEnd => Palette.A();
        public override Color ButtonSelectedBorder => Palette.h();
        public override Color ButtonPressedGradientBegin => Palette.I();
        public override Color ButtonPressedGradientMiddle => Palette.I();
        public override Color ButtonPressedGradientEnd => Palette.I();
        public override Color ButtonCheckedGradientBegin => Palette.I();
        public override Color ButtonCheckedGradientMiddle => Palette.I();
        public override Color ButtonCheckedGradientEnd => Palette.I();
        public override Color CheckBackground => Palette.I();
        public override Color SeparatorDark => Palette.SeparatorColor();
        public override Color SeparatorLight => Palette.SeparatorColor();
        public override Color StatusStripGradientBegin => Palette.MenuBackground();
        public override Color StatusStripGradientEnd => Palette.MenuBackground();
    }
}

/// <summary>
/// Paints a tool strip like the menus, without the border line under it.
/// </summary>
public class ToolStripThemeRenderer : Fg
{
    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }
}
