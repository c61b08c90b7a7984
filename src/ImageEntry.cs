/*
 * Holds an image with its source, title, description and checked flag. Dispose frees the bitmap at
 * most once, because the _disposed flag makes any later call return at once.
 */
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public sealed class ImageEntry : IDisposable
{
    public ImageSource Source;

    public Bitmap Image;

    public string Title;

    public bool IsChecked;

    private bool _disposed;

    public string Description = string.Empty;

    public ImageEntry()
    {
    }

    public void Dispose()
    {
        this.DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    protected void DisposeResources(bool disposing)
    {
        if (this._disposed)
        {
            return;
        }

        if (disposing)
        {
            this.Image?.Dispose();
        }

        this._disposed = true;
    }
}
