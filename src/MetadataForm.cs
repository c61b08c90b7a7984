/// <summary>
/// Shows an image's metadata as read-only text (Image › metadata item); K(string) sets the text.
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

    public void K(string text)
    {
        textBox.Text = text;
        textBox.Select(0, 0);
    }
}
