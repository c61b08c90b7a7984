/*
 * Picks a dark or light color for text drawn over a given color by comparing its weighted
 * brightness, 0.299 R + 0.587 G + 0.114 B, with 130.
 */
using System.Drawing;

public static class ColorContrast {
    public static Color GetContrastHtmlColor(Color color) {
        return (color.R * 0.299m + color.G * 0.587m + color.B * 0.114m) > 130m
            ? ColorTranslator.FromHtml(ResourceStrings.K(1220999685))
            : ColorTranslator.FromHtml(ResourceStrings.K(1220999735));
    }

    public static Color GetContrastTextColor(Color color) {
        // Yellow (255, 255, 0) scores about 226 and gets black; blue (0, 0, 255) scores about 29
        // and gets white.
        return (color.R * 0.299m + color.G * 0.587m + color.B * 0.114m) > 130m
            ? Color.Black
            : Color.White;
    }
}
