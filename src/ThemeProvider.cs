/// <summary>
/// Hands out the one current theme and tells the subscribers when another one is set.
/// </summary>
public static class ThemeProvider
{
    public delegate void ThemeChangedHandler();

    private static ThemeBase? current;

    private static ThemeChangedHandler? changed;

    public static ThemeBase Current()
    {
        return current ??= new DefaultConfiguration();
    }

    public static void Subscribe(ThemeChangedHandler callback)
    {
        changed += callback;
    }

    public static void SetCurrent(ThemeBase theme)
    {
        current = theme;
        changed?.Invoke();
    }
}

/// <summary>
/// Light or dark.
/// </summary>
public enum ThemeKind
{
    Light,
    Dark,
}

/// <summary>
/// What ThemeProvider holds: a palette, layout metrics and its kind.
/// </summary>
public abstract class ThemeBase
{
    public abstract ThemeColors GetPalette();

    public abstract LayoutMetrics GetMetrics();

    public virtual ThemeKind Mode => ThemeKind.Light;
}

/// <summary>
/// The theme that the Settings menu's theme item switches to when checked.
/// </summary>
public sealed class DefaultConfigControl : ColorThemeBase
{
    public override ThemeColors GetPalette() => Palette;

    public override LayoutMetrics GetMetrics() => Metrics;
}

/// <summary>
/// The theme the program starts with, and the one the theme item switches back to.
/// </summary>
public sealed class DefaultConfiguration : ThemedFormBase
{
    public override ThemeColors GetPalette() => Palette();

    public override LayoutMetrics GetMetrics() => Metrics();

    public override ThemeKind Mode => Kind();
}
