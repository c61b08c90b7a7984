namespace ImageGlass.Base.PhotoBox
{
    /// <summary>
    /// The paper size the perspective correction maps its four points to, chosen by the settings
    /// panel's three radios: an index into PaperSizeTable.Sizes. K (0) is the default radio.
    /// </summary>
    public enum EffectSettings
    {
        K,
        T,
        R,
    }
}
