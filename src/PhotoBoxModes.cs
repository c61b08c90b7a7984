namespace ImageGlass.Base.PhotoBox
{
    /// <summary>
    /// How the canvas sizes the image: to fit inside the view, to fill it, to its width or height,
    /// or keeping the zoom it has.
    /// </summary>
    public enum ZoomMode
    {
        ScaleToFit,
        ScaleToFill,
        ScaleToWidth,
        ScaleToHeight,
        LockZoom,
    }

    /// <summary>
    /// The auto-zoom setting. ViewerSettingsPanel steps through it from its first value to its
    /// last.
    /// </summary>
    public enum AutoZoomMode
    {
        OriginalSize,
        ShrinkToClientSize,
        ShrinkAndEnlargeToClientSize,
    }
}
