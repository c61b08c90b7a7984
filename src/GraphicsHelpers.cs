using System.Drawing.Drawing2D;

/// <summary>
/// Rounded-rectangle outlines.
/// </summary>
public static class RoundedPaths
{
    public static GraphicsPath Create(Rectangle bounds, int radius)
    {
        var path = new GraphicsPath();
        var diameter = Math.Max(1, Math.Min(radius * 2, Math.Min(bounds.Width, bounds.Height)));
        var corner = new Rectangle(bounds.Location, new Size(diameter, diameter));
        path.AddArc(corner, 180, 90);
        corner.X = bounds.Right - diameter;
        path.AddArc(corner, 270, 90);
        corner.Y = bounds.Bottom - diameter;
        path.AddArc(corner, 0, 90);
        corner.X = bounds.Left;
        path.AddArc(corner, 90, 90);
        path.CloseFigure();
        return path;
    }
}

/// <summary>
/// Saves a Graphics' state and restores it when disposed.
/// </summary>
public sealed class GraphicsScope : IDisposable
{
    private readonly Graphics graphics;

    private readonly GraphicsState state;

    public GraphicsScope(Graphics graphics)
    {
        this.graphics = graphics;
        state = graphics.Save();
    }

    public void Dispose() => graphics.Restore(state);
}

/// <summary>
/// The tick glyphs, dark and light. The art is not part of this source: blank placeholders.
/// </summary>
public static class CheckImages
{
    private static readonly Bitmap dark = new Bitmap(12, 12);

    private static readonly Bitmap light = new Bitmap(12, 12);

    public static Bitmap Dark() => dark;

    public static Bitmap Light() => light;
}

/// <summary>
/// The close glyphs. The art is not part of this source: blank placeholders.
/// </summary>
public static class CloseIcons
{
    private static readonly Bitmap dark = new Bitmap(12, 12);

    private static readonly Bitmap light = new Bitmap(12, 12);

    public static Bitmap Dark() => dark;

    public static Bitmap Light() => light;
}
