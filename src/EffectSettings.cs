namespace ImageGlass.Base.PhotoBox
{
    /// <summary>
    /// The paper size the perspective correction maps its four points to, chosen by the settings
    /// panel's three radios: an index into PaperSizeTable.Sizes. MeasuredSize (0) is the default radio.
    /// </summary>
    public enum EffectSettings
    {
        MeasuredSize,
        A4,
        Letter,
    }
}
