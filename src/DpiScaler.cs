/// <summary>
/// The display scale that Program.Main records once at start from DpiHelper. FreehandTool and
/// ImageCanvas read the horizontal (ScaleX) and vertical (ScaleY) factors; until the start sets
/// them they are 1.
/// </summary>
internal static class DpiScaler
{
    private static float scaleX = 1f;

    private static float scaleY = 1f;

    public static void SetScale(float dpiScaleX, float dpiScaleY, Size screenSize)
    {
        scaleX = dpiScaleX;
        scaleY = dpiScaleY;
    }

    public static float ScaleX()
    {
        return scaleX;
    }

    public static float ScaleY()
    {
        return scaleY;
    }
}
