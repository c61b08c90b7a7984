// Stands for the shell's file-icon lookup (a Windows shell call). On this host the icon comes from
// Windows Forms' associated-icon lookup, or there is none.
public static class ShellNative
{
    /// <summary>
    /// The file's icon as a bitmap, 16x16 unless large, or null when none can be had.
    /// </summary>
    public static Bitmap? GetFileIconBitmap(string fileName, bool large)
    {
        try
        {
            using var icon = Icon.ExtractAssociatedIcon(fileName);
            if (icon == null) return null;
            using var bitmap = icon.ToBitmap();
            return large ? new Bitmap(bitmap) : new Bitmap(bitmap, 16, 16);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
