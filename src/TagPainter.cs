/*
 * Draws a template's visible labels as one row of rounded tags, starting at the left edge of the
 * given bounds. Each tag takes its colors from the palette color set whose name matches the label,
 * and falls back to fixed colors from the resource table. Each tag is as wide as its measured text
 * plus 10 px. DrawTags lays out the row and DrawTag paints a single tag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal static class TagPainter
{ 
    private static readonly Font TagFont = new Font("宋体", 10, FontStyle.Bold);
    private static readonly Font SmallTagFont = new Font("宋体", 7, FontStyle.Bold);
    private static readonly int TagSpacing = 5;
     
    public static void DrawTags(Graphics g, Rectangle bounds, CellTemplate template)
    {
        using var scope = new GraphicsScope(g);

        g.CompositingQuality = CompositingQuality.HighQuality;
        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        int x = bounds.X;
        foreach (var label in template.GetLabels())
        {
            // A hidden or empty label is skipped; the labels after it are still drawn.
            if (!label.IsVisible() || string.IsNullOrEmpty(label.GetText()))
            {
                continue;
            }

            // The first color set with the label's name gives the fill from its primary color and,
            // below, the text color from its tertiary color; with no match, both fall back.
            var bgColor = template.Palette.GetColorSets().FirstOrDefault(o => o.GetName() == label.GetName())?.GetPrimaryColor() ??
                          ColorTranslator.FromHtml(ResourceStrings.Get(1220997458));

            var textColor = template.Palette.GetColorSets().FirstOrDefault(o => o.GetName() == label.GetName())?.GetTertiaryColor() ??
                            ColorTranslator.FromHtml(ResourceStrings.Get(1220997536));

            using (var pen = new Pen(ThemeProvider.Current().GetPalette().BorderColor()))
            using (var bgBrush = new SolidBrush(bgColor))
            using (var textBrush = new SolidBrush(textColor))
            {
                var tagX = Math.Max(x, bounds.X);
                var tagSize = g.MeasureString(label.GetText(), TagFont);
                tagSize.Width += 10;

                // Tags are 18 px tall at the top of the bounds, and text starts 5 px in, leaving 5
                // px spare on each side. With bounds.X 0, a width of 100 and tag widths 40, 80 and
                // 30, the first tag is drawn at 0–40, the second is skipped (its right edge would
                // be 125), and the third is drawn at 45–75.
                var tagBounds = new Rectangle(tagX, bounds.Y, (int)tagSize.Width, 18);

                // skip labels that are too long
                if (tagBounds.Right > bounds.Right)
                {
                    // A label wider than the room left in the bounds is skipped and x stays put, so
                    // the next label takes its place.
                    continue;
                }

                using var path = RoundedPaths.Create(tagBounds, 12);

                DrawTag(g, path, bgColor, textColor, label.GetText(),
                    new Point(tagBounds.X + 5, tagBounds.Y + 2), TagFont);

                x = x + tagBounds.Width + TagSpacing;
            }
        }
 
    }

    /// <summary>
    /// Fills before outlining and writes the text last, so the border sits over the fill and the
    /// text over both.
    /// </summary>
    private static void DrawTag(Graphics g, GraphicsPath path, Color bg, Color fg, string text, Point p, Font font)
    {
        using var bgBrush = new SolidBrush(bg);
        using var fgBrush = new SolidBrush(fg);
        using var pen = new Pen(ThemeProvider.Current().GetPalette().BorderColor());

        // fill
        g.FillPath(bgBrush, path);

        // pen
        g.DrawPath(pen, path);

        // text
        g.DrawString(text, font, fgBrush, p);
    }
}
