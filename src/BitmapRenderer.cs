using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ImageMagick;

/// <summary>
/// The viewer's processed render (ImageViewerPage.GetProcessedImage). The files tell only what goes
/// in: a bitmap (the viewer passes none, and nothing tells what it would be for, so it is not used), a mode from the settings panel's three radios, the source,
/// the target (a copy of the source), the panel's two slider values (1..600 and 1..200) and 0, 1.
/// It is written here as a local contrast enhancement: the first slider value is the radius in
/// pixels and the second the strength in percent; the mode picks the channels (0 the lightness,
/// 1 the colour channels, 2 the colour channels and alpha); the last two values are the band of
/// rows to work on, as its index and the number of equal bands (0, 1 is the whole image).
/// </summary>
internal static class BitmapRenderer
{
    public static class LocalContrast
    {
        public static bool Apply(Bitmap? mask, int mode, Bitmap source, Bitmap target, int radius, int strength, int band, int bands)
        {
            if (source.Width != target.Width || source.Height != target.Height || bands < 1 || band < 0 || band >= bands)
                return false;

            var top = source.Height * band / bands;
            var height = source.Height * (band + 1) / bands - top;
            var area = new Rectangle(0, top, source.Width, height);
            using var image = new MagickImage();
            image.ReadPixels(Read(source, area), new PixelReadSettings((uint)area.Width, (uint)area.Height, StorageType.Char, PixelMapping.BGRA));
            // In HSL the lightness is the third channel, which Magick.NET calls Blue.
            if (mode == 0)
                image.ColorSpace = ColorSpace.HSL;
            image.LocalContrast(radius, new Percentage(strength), mode == 0 ? Channels.Blue : mode == 1 ? Channels.RGB : Channels.RGBA);
            if (mode == 0)
                image.ColorSpace = ColorSpace.sRGB;
            Write(target, area, image.ToByteArray(MagickFormat.Bgra));
            return true;
        }

        private static byte[] Read(Bitmap bitmap, Rectangle area)
        {
            var data = bitmap.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var bytes = new byte[area.Width * 4 * area.Height];
            for (var y = 0; y < area.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, bytes, y * area.Width * 4, area.Width * 4);
            bitmap.UnlockBits(data);
            return bytes;
        }

        private static void Write(Bitmap bitmap, Rectangle area, byte[] bytes)
        {
            var data = bitmap.LockBits(area, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (var y = 0; y < area.Height; y++)
                Marshal.Copy(bytes, y * area.Width * 4, data.Scan0 + y * data.Stride, area.Width * 4);
            bitmap.UnlockBits(data);
        }
    }
}
