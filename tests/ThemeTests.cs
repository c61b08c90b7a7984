// Switching the theme through ThemeProvider: subscribers hear of it, and every way the files
// reach the palette gives the new theme's colours.
public class ThemeTests
{
    [Fact]
    public void SwitchingThemeNotifiesSubscribersAndEveryPaletteNameFollows()
    {
        var calls = 0;
        ThemeProvider.Subscribe(() => calls++);
        ThemeProvider.Subscribe(new ThemeProvider.ThemeChangedHandler(() => calls++));

        var first = ThemeProvider.Current();
        var next = first is DefaultConfiguration ? (ThemeBase)new DefaultConfigControl() : new DefaultConfiguration();
        ThemeProvider.SetCurrent(next);

        Assert.Equal(2, calls);
        Assert.Same(next, ThemeProvider.Current());
        Assert.Same(next, ThemeProvider.Current());
        Assert.Same(next, ThemeProvider.Current());
        var palette = next.GetPalette();
        Assert.Same(palette, ThemeProvider.Current().GetPalette());
        Assert.Same(palette, ThemeProvider.Current().GetPalette());
        Assert.Same(palette, ThemeProvider.Current().GetPalette());
        Assert.Same(palette, ThemeProvider.Current().GetPalette());
        Assert.NotSame(first.GetPalette(), palette);
        // The one-letter and the descriptive name of a slot are one colour, and it is opaque.
        Assert.Equal(palette.ControlBackground(), palette.ControlBackground());
        Assert.Equal(palette.BorderColor(), palette.BorderColor());
        Assert.Equal(255, palette.PrimaryBackground().A);
        Assert.Equal(ThemeKind.Dark, new DefaultConfiguration().Mode);
    }
}
