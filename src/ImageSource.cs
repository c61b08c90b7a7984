/// <summary>
/// What a folder-browser node stands for (ImageEntry.Source). Not the viewer's ImageSource of
/// the Viewer namespace.
/// </summary>
public enum ImageSource
{
    Folder,
    File,
}
