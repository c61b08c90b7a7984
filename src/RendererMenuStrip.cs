using System.Windows.Forms;

/// <summary>
/// Menu strip that draws with the MenuThemeRenderer.
/// </summary>
public sealed class RendererMenuStrip : MenuStrip
{
	public RendererMenuStrip()
	{
		base.Renderer = new MenuThemeRenderer();
		// Padding of 3 on the left and 2 on the top and bottom, with none on the right.
		base.Padding = new Padding(3, 2, 0, 2);
	}
}
