using ImageMagick;

// Stands for the ImageInfo_Sharp library, which reads an image's size from its file header
// without decoding the pixels. Here Magick.NET's MagickImageInfo reads the header.
namespace ImageInfo_Sharp
{
    public static class ImageInfoWrapper
    {
        public static ImageInfo ParseFile(string path)
        {
            try
            {
                var info = new MagickImageInfo(path);
                return new ImageInfo(0, info.Width, info.Height);
            }
            catch (MagickException)
            {
                return new ImageInfo(1, 0, 0);
            }
        }
    }

    /// <summary>The header's result: Error is 0 when the header was read.</summary>
    public sealed class ImageInfo : IDisposable
    {
        internal ImageInfo(int error, uint width, uint height)
        {
            Error = error;
            Width = width;
            Height = height;
        }

        public int Error { get; }

        public uint Width { get; }

        public uint Height { get; }

        public void Dispose()
        {
        }
    }
}
