/// <summary>
/// Shows the open image's metadata directories and tags as read-only text; SetMetadataText sets it.
/// </summary>
public sealed class MetadataForm : Form
{
    private readonly TextBox textBox = new TextBox
    {
        Dock = DockStyle.Fill,
        Multiline = true,
        ReadOnly = true,
        ScrollBars = ScrollBars.Both,
        WordWrap = false,
    };

    public MetadataForm()
    {
        ClientSize = new Size(640, 560);
        ShowInTaskbar = false;
        Controls.Add(textBox);
    }

    public void SetMetadataText(string text)
    {
        textBox.Text = text;
        textBox.Select(0, 0);
    }
}
