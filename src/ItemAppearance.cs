using System.Drawing;

/// <summary>
/// Display state of one item: bounds, colors, text and flags, each read and written through paired
/// methods.
/// </summary>
public sealed class ItemAppearance
{
	/// <summary>
	/// Both rectangles stay empty until a bounds setter runs.
	/// </summary>
	private Rectangle bounds = Rectangle.Empty;

	private Rectangle closeBounds = Rectangle.Empty;
	
	private bool isChecked;

	private bool selected;
  

    private string text;

	private Color foreColor;

	private Color backColor;

	/// <summary>
	/// Items start visible but not enabled unless Enabled(true) is called.
	/// </summary>
	private bool visible = true;

	private bool enabled;

	private object tag;

	

    /// <summary>
    /// Checked can be read by anyone, but only code in this assembly can set it.
    /// </summary>
    public bool Checked()
    {
        return isChecked;
    }

    internal void Checked(bool value)
	{
		isChecked = value;
	}

	internal bool Selected()
	{
		return selected;
	}

	internal void Selected(bool value)
	{
		selected = value;
	}

	internal Rectangle Bounds()
	{
		return bounds;
	}

	internal void Bounds(Rectangle value)
	{
		bounds = value;
	}

	internal Rectangle CloseBounds()
	{
		return closeBounds;
	}

	internal void CloseBounds(Rectangle value)
	{
		closeBounds = value;
	}

	public string Text()
	{
		return text;
	}

	public void Text(string value)
	{
		text = value;
	}

	public Color ForeColor()
	{
		return foreColor;
	}

	public void ForeColor(Color value)
	{
		foreColor = value;
	}

	public Color BackColor()
	{
		return backColor;
	}

	public void BackColor(Color value)
	{
		backColor = value;
	}

	public bool Visible()
	{
		return visible;
	}

	public void Visible(bool value)
	{
		visible = value;
	}

	public bool Enabled()
	{
		return enabled;
	}

	public void Enabled(bool value)
	{
		enabled = value;
	}

	public object Tag()
	{
		return tag;
	}

	public void Tag(object value)
	{
		tag = value;
	}
}
