/*
 * Per-item layout and interaction state for a Card: plain getters and setters for the model, its
 * outer and text rectangles, and the selected, hovered and focused flags, with nothing derived
 * from them here. MeasureText is the only member that computes anything, measuring the model's
 * Title with the caller's Graphics and Font.
 */
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal sealed class ItemLayoutInfo
{
    private Card _model;
    private Rectangle _bounds;
    private Rectangle _textBounds;
    private bool _isSelected;
    private bool _isHovered;
    private bool _isFocused;

    public ItemLayoutInfo(Card model)
    {
        SetModel(model);
    }

    public Card GetModel()
    {
        return _model;
    }

    public void SetModel(Card model)
    {
        _model = model;
    }

    public Rectangle GetBounds()
    {
        return _bounds;
    }

    public void SetBounds(Rectangle bounds)
    {
        _bounds = bounds;
    }

    public Rectangle GetTextBounds()
    {
        return _textBounds;
    }

    public void SetTextBounds(Rectangle textBounds)
    {
        _textBounds = textBounds;
    }

    public bool IsSelected()
    {
        return _isSelected;
    }

    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;
    }

    public bool IsHovered()
    {
        return _isHovered;
    }

    public void SetHovered(bool isHovered)
    {
        _isHovered = isHovered;
    }

    public bool IsFocused()
    {
        return _isFocused;
    }

    public void SetFocused(bool isFocused)
    {
        _isFocused = isFocused;
    }

    public SizeF MeasureText(Graphics graphics, Font font)
    {
        // The model must be a non-null Card here, or reading Title throws a
        // NullReferenceException.
        return graphics.MeasureString(GetModel().Title, font);
    }
}
