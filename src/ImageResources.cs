using System.Drawing.Drawing2D;

/// <summary>
/// The tree's expand and collapse glyphs: expand, expand selected-hover, collapse, collapse
/// selected-hover. The art is not part of this source: each is a plain 16x16 arrow drawn in
/// black, which BitmapHelpers.Recolor gives the theme's colour.
/// </summary>
public static class ImageResources
{
    private static readonly Bitmap expand = Arrow(false, false);
    private static readonly Bitmap expandSelectedHover = Arrow(false, true);
    private static readonly Bitmap collapse = Arrow(true, false);
    private static readonly Bitmap collapseSelectedHover = Arrow(true, true);

    public static Bitmap GetExpand() => expand;

    public static Bitmap GetExpandSelectedHover() => expandSelectedHover;

    public static Bitmap GetCollapse() => collapse;

    public static Bitmap GetCollapseSelectedHover() => collapseSelectedHover;

    private static Bitmap Arrow(bool down, bool filled)
    {
        var bitmap = new Bitmap(16, 16);
        using var g = Graphics.FromImage(bitmap);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        var points = down
            ? new[] { new Point(4, 6), new Point(12, 6), new Point(8, 11) }
            : new[] { new Point(6, 4), new Point(11, 8), new Point(6, 12) };
        if (filled)
            g.FillPolygon(Brushes.Black, points);
        else
            g.DrawPolygon(Pens.Black, points);
        return bitmap;
    }
}

/// <summary>
/// Bitmap helpers.
/// </summary>
public static class BitmapHelpers
{
    /// <summary>
    /// A copy of the bitmap with every pixel in the given colour, keeping each pixel's alpha.
    /// </summary>
    public static Bitmap Recolor(Bitmap source, Color color)
    {
        var result = new Bitmap(source.Width, source.Height);
        for (int y = 0; y < source.Height; y++)
        {
            for (int x = 0; x < source.Width; x++)
                result.SetPixel(x, y, Color.FromArgb(source.GetPixel(x, y).A * color.A / 255, color));
        }

        return result;
    }
}
