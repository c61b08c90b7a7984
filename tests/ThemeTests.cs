// Switching the theme through ThemeProvider: subscribers hear of it, and the palette the files
// reach is the new theme's.
public class ThemeTests
{
    [Fact]
    public void SwitchingThemeNotifiesSubscribersAndThePaletteFollows()
    {
        var calls = 0;
        ThemeProvider.Subscribe(() => calls++);
        ThemeProvider.Subscribe(new ThemeProvider.ThemeChangedHandler(() => calls++));

        var first = ThemeProvider.Current();
        var next = first is DefaultConfiguration ? (ThemeBase)new DefaultConfigControl() : new DefaultConfiguration();
        ThemeProvider.SetCurrent(next);

        Assert.Equal(2, calls);
        Assert.Same(next, ThemeProvider.Current());
        var palette = next.GetPalette();
        Assert.Same(palette, ThemeProvider.Current().GetPalette());
        Assert.NotSame(first.GetPalette(), palette);
        // The palette holds its colours opaque.
        Assert.Equal(255, palette.PrimaryBackground().A);
        Assert.Equal(ThemeKind.Dark, new DefaultConfiguration().Mode);
    }
}
