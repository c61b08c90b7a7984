public sealed partial class NavItem
{
    /// <summary>
    /// How a node's title is coloured: NONE in its own colour, ERROR and SUCCESS in theirs.
    /// FolderBrowserForm names NONE and ERROR as Normal and Error.
    /// </summary>
    public enum ItemGroup
    {
        NONE = 0,
        ERROR,
        SUCCESS,
        Normal = NONE,
        Error = ERROR,
    }
}
