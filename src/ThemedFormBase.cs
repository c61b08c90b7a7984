/*
 * Builds a dark theme. The constructor measures the height of one character in a 10.5 pt font on a
 * throwaway form, fills the color palette from HTML color strings in the resource table, and sets
 * layout metrics, some fixed and some scaled from that height. Palette() and Metrics() then hand
 * out those same two objects on every call, so any change a caller makes through them is seen by
 * all later callers. The remaining members only store and return caption, subtitle, footer,
 * padding and shadow settings.
 */
using System.Drawing.Text;

public abstract class ThemedFormBase : ThemeBase
{
    private readonly LayoutMetrics metrics;
    private readonly ThemeColors colors;

    private bool showShadow;
    private string caption;
    private string subtitle;
    private string footer;
    private int padding;

    public ThemedFormBase()
    
    {
        var textSize = default(System.Drawing.SizeF);
        // A temporary form supplies a Graphics for the display, so the measured height is in
        // display pixels; the form is disposed right after measuring.
        System.Windows.Forms.Form form = new();

        using System.Drawing.Font fontMSSansSerif = new("MS Sans Serif", 10.5F, System.Drawing.FontStyle.Regular,
          System.Drawing.GraphicsUnit.Point, 134);
        using (System.Drawing.Graphics graphics = form.CreateGraphics())
        {
            textSize = graphics.MeasureString("X", fontMSSansSerif);
        }
        form.Dispose();

        colors = new ThemeColors();

        // Both objects must exist before Palette() and Metrics() are called below, since those
        // only return these fields.
        metrics = new LayoutMetrics();

        // Each entry is a color string from the resource table parsed with
        // ColorTranslator.FromHtml; the three success colors further down are set directly
        // instead.
        Palette().SetPrimaryBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001067)));
        Palette().SetHeaderBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001081)));
        Palette().SetAccentBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001039)));
        Palette().SetDarkAccentBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000745)));
        Palette().SetDarkBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001053)));
        Palette().SetMediumBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001123)));
        Palette().SetControlBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001137)));
        Palette().SetLighterBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001095)));
        // SetDarkBackground and SetLightestBackground read the same resource entry, so they
        // receive the same color.
        Palette().SetLightestBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001053)));
        Palette().SetLightBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001109)));
        Palette().SetDarkBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001115)));
        Palette().SetLightText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001193)));
        Palette().SetDisabledText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001215)));
        Palette().SetAccentHighlight(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001165)));
        Palette().SetAccentSelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000879)));
        Palette().SetGreyHighlight(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001171)));
        Palette().SetGreySelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000225)));
        Palette().SetBorderColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000247)));
        Palette().SetDarkGreySelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000197)));
        Palette().SetDarkAccentBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000935)));
        Palette().SetLightAccentBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000203)));
        Palette().SetActiveControl(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000217)));
        Palette().SetHoverBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000303)));
        Palette().SetPressedBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000317)));
        Palette().SetFocusBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000259)));
        Palette().SetWarningColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000273)));
        Palette().SetErrorColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000359)));
        Palette().SetInfoColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000373)));
        Palette().SetMenuBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000379)));
        Palette().SetMenuText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000329)));
        Palette().SetSeparatorColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000351)));
        Palette().SetSuccessColor(System.Drawing.Color.Green);
        Palette().SetLightSuccessColor(System.Drawing.Color.FromArgb(0, 196, 0));
        Palette().SetDarkSuccessColor(System.Drawing.Color.FromArgb(0, 128, 0));

        // These four metrics are fixed pixel values that do not depend on the measured text
        // height.
        Metrics().ItemPadding(10);
        Metrics().HeaderHeight(15);
        Metrics().FooterHeight(15);
        Metrics().IconSize(11);

        // The int casts truncate. A height of 21 gives 12 for border width and text offset (21 ×
        // 0.6 = 12.6), and 25 for scrollbar width, button size and horizontal spacing.
        Metrics().BorderWidth((int)(textSize.Height * 0.6));
        Metrics().TextOffset((int)(textSize.Height * 0.6));

        Metrics().ScrollbarWidth((int)(textSize.Height + 4));
        Metrics().ButtonSize((int)(textSize.Height + 4));
        Metrics().SpacingX((int)(textSize.Height + 4));
    }

    /// <summary>
    /// Returns the instance created in the constructor; the field is readonly, so it is never
    /// replaced.
    /// </summary>
    public LayoutMetrics Metrics()
    {
        return metrics;
    }

    public ThemeColors Palette()
    {
        return colors;
    }

    /// <summary>
    /// Always reports Dark, whatever colors the palette holds.
    /// </summary>
    public ThemeKind Kind()
    {
        return ThemeKind.Dark;
    }

    public bool ShowShadow()
    {
        return showShadow;
    }

    /// <summary>
    /// This setter and the ones below only store the value; within this class, only the matching
    /// getters read these fields.
    /// </summary>
    public void SetShowShadow(bool value)
    {
        showShadow = value;
    }

    public string Caption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }

    public string Subtitle()
    {
        return subtitle;
    }

    public void SetSubtitle(string value)
    {
        subtitle = value;
    }

    public string Footer()
    {
        return footer;
    }

    public void SetFooter(string value)
    {
        footer = value;
    }

    public int GetPadding()
    {
        return padding;
    }

    public void SetPadding(int value)
    {
        padding = value;
    }
}
