using System.Linq;

/// <summary>
/// The Save As dialog's filter: the formats ImageViewerPage.SaveImage writes, one entry each.
/// </summary>
internal static class SavingExts
{
    private static readonly string[][] Formats =
    {
        new[] { "JPEG", ".jpg", ".jpeg", ".jpe" },
        new[] { "JPEG XL", ".jxl" },
        new[] { "JPEG 2000", ".jp2", ".j2k", ".jpf", ".jpx" },
        new[] { "PNG", ".png" },
        new[] { "BMP", ".bmp" },
        new[] { "TIFF", ".tif", ".tiff" },
        new[] { "WebP", ".webp" },
        new[] { "PPM", ".ppm" },
        new[] { "PGX", ".pgx" },
        new[] { "PBM", ".pbm" },
        new[] { "PNM", ".pnm" },
        new[] { "PFM", ".pfm" },
    };

    /// <summary>
    /// Returns the filter string; filterIndex becomes the 1-based entry holding ext, and is left
    /// as it was when no entry holds it.
    /// </summary>
    public static string GetFilterStringForSaveDialog(string ext, ref int filterIndex)
    {
        var entries = new string[Formats.Length];
        for (var i = 0; i < Formats.Length; i++)
        {
            var patterns = string.Join(";", Formats[i].Skip(1).Select(e => "*" + e));
            entries[i] = Formats[i][0] + " (" + patterns + ")|" + patterns;
            if (Formats[i].Skip(1).Contains(ext, StringComparer.OrdinalIgnoreCase))
                filterIndex = i + 1;
        }
        return string.Join("|", entries);
    }
}
