/// <summary>
/// The display scale that Program.Main reads once at start from DpiHelper. The canvas scales its
/// stroke widths by K(). Until the start sets it, the scale is 1. The files read nothing back of
/// the vertical scale or the screen size that the start also passes.
/// </summary>
internal static class DpiScaler
{
    private static float scaleX = 1f;

    public static void K(float dpiScaleX, float dpiScaleY, Size screenSize)
    {
        scaleX = dpiScaleX;
    }

    public static float K()
    {
        return scaleX;
    }
}
