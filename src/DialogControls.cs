using System.ComponentModel;
using System.Drawing.Drawing2D;

/// <summary>
/// The button sets of ButtonDialog. None is what callers pass when they want no particular set:
/// the dialog then closes with one button that answers Enter and Escape.
/// </summary>
public enum MessageIcon
{
    Ok = 0,
    Close,
    OkCancel,
    AbortRetryIgnore,
    RetryCancel,
    YesNo,
    YesNoCancel,
    None = Close,
}

/// <summary>
/// The icon of MessageDialog.
/// </summary>
public enum MessageKind
{
    None,
    Information,
    Warning,
    Error,
}

/// <summary>
/// How a DialogButton is filled: general_primary with the accent colour, K with the control colour.
/// </summary>
public enum ButtonStyle
{
    K,
    general_primary,
}

/// <summary>
/// The text and toggle methods of DialogButton.
/// </summary>
public class DialogButtonBase : Button
{
    private bool toggled;

    public void SetText(string text)
    {
        Text = text;
    }

    /// <summary>
    /// Sets the toggle state; a toggled button is drawn as pressed.
    /// </summary>
    public void SetToggled(bool value)
    {
        toggled = value;
        Invalidate();
    }

    public bool IsToggled()
    {
        return toggled;
    }
}

/// <summary>
/// A rounded, theme-coloured push button.
/// </summary>
public class DialogButton : DialogButtonBase
{
    private ButtonStyle style;

    private int radius = 16;

    private bool hover;

    public DialogButton()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
    }

    [DefaultValue(ButtonStyle.K)]
    public ButtonStyle Style
    {
        get { return style; }
        set { style = value; Invalidate(); }
    }

    /// <summary>
    /// The corner radius.
    /// </summary>
    [DefaultValue(16)]
    public int CornerRadius
    {
        get { return radius; }
        set { radius = value; Invalidate(); }
    }

    /// <summary>
    /// The dialog's default button takes the focus, so that Enter answers with it rather than with
    /// a button earlier in the tab order.
    /// </summary>
    public override void NotifyDefault(bool value)
    {
        base.NotifyDefault(value);
        var form = FindForm();
        if (value && form != null)
        {
            form.ActiveControl = this;
        }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        hover = true;
        Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        hover = false;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var palette = ThemeProvider.Current().GetPalette();
        Color fill = style == ButtonStyle.general_primary ? palette.AccentBackground() : palette.ControlBackground();
        if (IsToggled() || hover)
        {
            fill = palette.HoverBackground();
        }
        if (!Enabled)
        {
            fill = palette.MediumBackground();
        }
        e.Graphics.Clear(Parent?.BackColor ?? BackColor);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
        using (var path = RoundedPaths.Create(bounds, Math.Min(radius / 2, Height / 2)))
        using (var brush = new SolidBrush(fill))
        using (var pen = new Pen(Focused ? palette.DarkAccentBorder() : palette.BorderColor()))
        {
            e.Graphics.FillPath(brush, path);
            e.Graphics.DrawPath(pen, path);
        }
        TextRenderer.DrawText(e.Graphics, Text, Font, bounds, palette.LightText(), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
    }
}

/// <summary>
/// A label that can size itself to its text: SetAutoSize fits both sides on one line, AutoHeight
/// keeps the width and wraps the text, growing the height to fit.
/// </summary>
public class AutoHeightLabel : Label
{
    private bool autoHeight;

    public void SetAutoSize(bool value)
    {
        AutoSize = value;
    }

    [DefaultValue(false)]
    public bool AutoHeight
    {
        get { return autoHeight; }
        set
        {
            autoHeight = value;
            if (value)
            {
                AutoSize = false;
            }
            FitHeight();
        }
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        FitHeight();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        FitHeight();
    }

    private void FitHeight()
    {
        if (!autoHeight)
        {
            return;
        }
        var textSize = TextRenderer.MeasureText(Text, Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
        Height = textSize.Height + Padding.Vertical;
    }
}
