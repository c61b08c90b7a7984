using ImageMagick;

// Magick.NET 15 no longer has ExifProfile.CreateThumbnail, which ImageLoader calls to show the
// thumbnail embedded in a photo's EXIF data. This extension reads that thumbnail from the
// profile's data (ThumbnailOffset and ThumbnailLength), or gives null when there is none. It reads
// the profile as the image gave it: once its values are parsed, ToByteArray writes them anew
// without the thumbnail.
internal static class MagickShims
{
    extension(IExifProfile profile)
    {
        public IMagickImage<byte>? CreateThumbnail()
        {
            var data = profile.ToByteArray();
            var offset = profile.ThumbnailOffset;
            var length = profile.ThumbnailLength;
            if (data == null || offset == 0 || length == 0 || offset + length > data.Length)
                return null;
            var image = new MagickImage();
            image.Read(data, offset, length);
            return image;
        }
    }
}
