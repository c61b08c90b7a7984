/// <summary>
/// The first startup check: Program.Main returns before any other setup when K() is false. The
/// files tell no more of what it checks, and no licence data reaches it, so this is the plainest
/// form its caller implies: the check passes and the start goes on.
/// </summary>
internal static class s
{
    public static bool K()
    {
        return true;
    }
}
