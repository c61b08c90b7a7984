/// <summary>
/// A row of SelectionListBox: caption, optional icon, font style and the bounds the list gives it.
/// Changing the caption tells the list to measure the row again.
/// </summary>
public sealed class DisplayState
{
    private string caption;
    private readonly Image? icon;
    private readonly FontStyle style;
    private Rectangle bounds;
    private EventHandler? changed;

    public DisplayState(string caption, Image? icon = null, FontStyle style = FontStyle.Regular)
    {
        this.caption = caption;
        this.icon = icon;
        this.style = style;
    }

    public void AddChanged(EventHandler handler) => changed += handler;

    public void RemoveChanged(EventHandler handler) => changed -= handler;

    public string GetCaption() => caption;

    public void SetCaption(string value)
    {
        caption = value;
        changed?.Invoke(this, EventArgs.Empty);
    }

    public Image? GetIcon() => icon;

    public FontStyle GetStyle() => style;

    public Rectangle GetBounds() => bounds;

    public void SetBounds(Rectangle value) => bounds = value;
}
