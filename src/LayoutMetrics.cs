public sealed class LayoutMetrics
{
    private int itemPadding = 10;

    private int headerHeight = 15;

    private int footerHeight = 15;

    private int iconSize = 11;

    private int borderWidth = 12;

    private int textOffset = 12;

    private int scrollbarWidth = 25;

    private int buttonSize = 24;

    private int spacingX = 21;

    public LayoutMetrics()
    {
    }

    public int ItemPadding()
    {
        return this.itemPadding;
    }

    public void ItemPadding(int value)
    {
        this.itemPadding = value;
    }

    public int HeaderHeight()
    {
        return this.headerHeight;
    }

    public void HeaderHeight(int value)
    {
        this.headerHeight = value;
    }

    public int FooterHeight()
    {
        return this.footerHeight;
    }

    public void FooterHeight(int value)
    {
        this.footerHeight = value;
    }

    public int IconSize()
    {
        return this.iconSize;
    }

    public void IconSize(int value)
    {
        this.iconSize = value;
    }

    public int BorderWidth()
    {
        return this.borderWidth;
    }

    public void BorderWidth(int value)
    {
        this.borderWidth = value;
    }

    public int TextOffset()
    {
        return this.textOffset;
    }

    public void TextOffset(int value)
    {
        this.textOffset = value;
    }

    public int ScrollbarWidth()
    {
        return this.scrollbarWidth;
    }

    public void ScrollbarWidth(int value)
    {
        this.scrollbarWidth = value;
    }

    public int ButtonSize()
    {
        return this.buttonSize;
    }

    public void ButtonSize(int value)
    {
        this.buttonSize = value;
    }

    public int SpacingX()
    {
        return this.spacingX;
    }

    public void SpacingX(int value)
    {
        this.spacingX = value;
    }
}
