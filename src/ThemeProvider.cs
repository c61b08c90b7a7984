/// <summary>
/// Hands out the one current theme and tells the subscribers when another one is set. The files
/// reach the theme as K(), Current() and GetCurrent(); they are the same object.
/// </summary>
public static class ThemeProvider
{
    public delegate void StartupAction();

    private static ThemeBase? current;

    private static StartupAction? changed;

    public static ThemeBase K()
    {
        return current ??= new DefaultConfiguration();
    }

    public static ThemeBase Current()
    {
        return K();
    }

    public static ThemeBase GetCurrent()
    {
        return K();
    }

    public static void K(StartupAction callback)
    {
        changed += callback;
    }

    public static void Subscribe(StartupAction callback)
    {
        K(callback);
    }

    public static void K(ThemeBase theme)
    {
        current = theme;
        changed?.Invoke();
    }
}

/// <summary>
/// Light or dark. ColorThemeBase calls it bg and CircleCheckBox ThemeType (global aliases).
/// </summary>
public enum ThemeKind
{
    Light,
    Dark,
}

/// <summary>
/// What ThemeProvider holds: a palette, reached under every name the files use, and its kind.
/// ColorThemeBase and ThemedFormBase declare Palette, Mode and Reference() again for the same values.
/// </summary>
public abstract class ThemeBase
{
    public abstract ThemeColors CgZ28hK();

    public abstract LayoutMetrics GetMetrics();

    public virtual ThemeKind Mode => ThemeKind.Light;

    public ThemeColors Palette => CgZ28hK();

    public ThemeColors Reference() => CgZ28hK();

    public ThemeColors GetPalette() => CgZ28hK();

    public ThemeColors GetColors() => CgZ28hK();
}

/// <summary>
/// The theme that the Settings menu's theme item switches to when checked.
/// </summary>
public sealed class DefaultConfigControl : ColorThemeBase
{
    public override ThemeColors CgZ28hK() => Palette;

    public override LayoutMetrics GetMetrics() => Metrics;
}

/// <summary>
/// The theme the program starts with, and the one the theme item switches back to.
/// </summary>
public sealed class DefaultConfiguration : ThemedFormBase
{
    public override ThemeColors CgZ28hK() => Reference();

    public override LayoutMetrics GetMetrics() => Settings();

    public override ThemeKind Mode => Report();
}
