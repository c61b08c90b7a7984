using ImageMagick;

namespace ImageGlass.Base
{
    /// <summary>
    /// What was read of an opened image: its format, size, density, colour make-up, compression
    /// and profiles, shown in the settings panel's details and reapplied when the image is saved.
    /// </summary>
    public sealed class ImageDetailInfo
    {
        public MagickFormat OriFormat { get; set; }

        public uint OriWidth { get; set; }

        public uint OriHeight { get; set; }

        public double OriDensityX { get; set; }

        public double OriDensityY { get; set; }

        public DensityUnit OriDensityUnits { get; set; }

        public bool OriHasAlpha { get; set; }

        public uint OriChannelCount { get; set; }

        public ColorType OriColorType { get; set; }

        public uint OriColorDepth { get; set; }

        public ColorSpace OriColorSpace { get; set; }

        public uint OriQuality { get; set; }

        public CompressionMethod OriCompress { get; set; }

        public IColorProfile? OriColorProfile { get; set; }

        public IExifProfile? OriExifProfile { get; set; }

        public IMagickImage<byte>? OriThumbnail { get; set; }

        public bool hasEmbeddedThumbnail { get; set; }

        public bool isJBIG2 { get; set; }

        public long Filesize { get; set; }
    }
}
