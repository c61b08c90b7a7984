/*
 * Holds the display and state data for one drawn item: text, fill and surround colours,
 * visibility, a gradient flag, a caller-owned tag, and its bounds, close bounds, checked and
 * hovered flags. Each value is reached through a pair of same-named methods, a parameterless
 * getter and a one-argument setter. Setters store what they are given with no checks and no change
 * notice, so code that draws the item must read the values again itself.
 */
using System.Drawing;

public sealed class ItemAppearance
{
	/// <summary>
	/// Rectangle.Empty contains no point, so hit tests against an item whose bounds were never set
	/// find nothing.
	/// </summary>
	private Rectangle bounds = Rectangle.Empty;

	private Rectangle closeBounds = Rectangle.Empty;
	
	private bool isChecked;

	private bool hovered;
  

    private string text;

	private Color fillColor;

	private Color surroundColor;

	/// <summary>
	/// Items start visible and without a gradient unless UsesGradient(true) is called.
	/// </summary>
	private bool visible = true;

	private bool usesGradient;

	/// <summary>
	/// Stored and returned as given; this class never reads it.
	/// </summary>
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

	internal bool Hovered()
	{
		return hovered;
	}

	internal void Hovered(bool value)
	{
		hovered = value;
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

	public Color FillColor()
	{
		return fillColor;
	}

	public void FillColor(Color value)
	{
		fillColor = value;
	}

	public Color SurroundColor()
	{
		return surroundColor;
	}

	public void SurroundColor(Color value)
	{
		surroundColor = value;
	}

	public bool Visible()
	{
		return visible;
	}

	public void Visible(bool value)
	{
		visible = value;
	}

	public bool UsesGradient()
	{
		return usesGradient;
	}

	public void UsesGradient(bool value)
	{
		usesGradient = value;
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
