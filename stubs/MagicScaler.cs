using ImageMagick;

// Stands for PhotoSauce.MagicScaler (a Windows-oriented resizing pipeline): ProcessImage resizes a
// file into another through Magick.NET, honouring the settings the program sets. A width or height
// of 0 follows from the other side and the aspect ratio. HybridMode (MagicScaler's speed/quality
// trade) has no counterpart in Magick.NET's resize and is kept only.
namespace PhotoSauce.MagicScaler
{
    public enum CropScaleMode
    {
        /// <summary>Fit inside the width and height, keeping the aspect ratio.</summary>
        Max,
    }

    public enum ColorProfileMode
    {
        /// <summary>Keep the source's embedded colour profile as it is.</summary>
        Preserve,
    }

    public enum OrientationMode
    {
        /// <summary>Keep the pixels as stored, with the source's orientation tag.</summary>
        Preserve,
    }

    public enum HybridScaleMode
    {
        Turbo,
    }

    public sealed class ProcessImageSettings
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public CropScaleMode ResizeMode { get; set; }

        public ColorProfileMode ColorProfileMode { get; set; }

        public OrientationMode OrientationMode { get; set; }

        public HybridScaleMode HybridMode { get; set; }
    }

    public sealed class ProcessImageResult
    {
    }

    public static class MagicImageProcessor
    {
        public static ProcessImageResult ProcessImage(string imgPath, string outPath, ProcessImageSettings settings)
        {
            using var image = new MagickImage(imgPath);
            double width = image.Width, height = image.Height;
            // Max: the largest size that fits inside the box; a side of 0 sets no limit.
            var scale = Math.Min(settings.Width > 0 ? settings.Width / width : double.MaxValue,
                settings.Height > 0 ? settings.Height / height : double.MaxValue);
            var size = new MagickGeometry((uint)Math.Max(1, Math.Round(width * scale)), (uint)Math.Max(1, Math.Round(height * scale)))
            {
                IgnoreAspectRatio = true,
            };
            // Magick.NET's resize keeps the colour profile and the orientation tag, as Preserve asks.
            image.Resize(size);
            image.Write(outPath);
            return new ProcessImageResult();
        }
    }
}
