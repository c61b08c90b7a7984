// Switching the theme through ThemeProvider: subscribers hear of it, and every way the files
// reach the palette gives the new theme's colours.
public class ThemeTests
{
    [Fact]
    public void SwitchingThemeNotifiesSubscribersAndEveryPaletteNameFollows()
    {
        var calls = 0;
        ThemeProvider.K(() => calls++);
        ThemeProvider.Subscribe(new ThemeProvider.StartupAction(() => calls++));

        var first = ThemeProvider.K();
        var next = first is DefaultConfiguration ? (ThemeBase)new DefaultConfigControl() : new DefaultConfiguration();
        ThemeProvider.K(next);

        Assert.Equal(2, calls);
        Assert.Same(next, ThemeProvider.K());
        Assert.Same(next, ThemeProvider.Current());
        Assert.Same(next, ThemeProvider.GetCurrent());
        var palette = next.CgZ28hK();
        Assert.Same(palette, ThemeProvider.K().Palette);
        Assert.Same(palette, ThemeProvider.Current().Reference());
        Assert.Same(palette, ThemeProvider.GetCurrent().GetPalette());
        Assert.Same(palette, ThemeProvider.GetCurrent().GetColors());
        Assert.NotSame(first.CgZ28hK(), palette);
        // The one-letter and the descriptive name of a slot are one colour, and it is opaque.
        Assert.Equal(palette.i(), palette.ControlBackground());
        Assert.Equal(palette.O(), palette.GetBorderColor());
        Assert.Equal(255, palette.K().A);
        Assert.Equal(ThemeKind.Dark, new DefaultConfiguration().Mode);
    }
}
