/// <summary>
/// The display scale factors. FreehandTool and ImageCanvas read them; they stay 1 until the
/// startup code (step 7) records the display's factors here.
/// </summary>
internal static class DpiScaler
{
    private static float scaleX = 1f;

    private static float scaleY = 1f;

    public static float K()
    {
        return scaleX;
    }

    public static float s()
    {
        return scaleY;
    }
}
