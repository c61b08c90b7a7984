using System.Drawing.Text;

/// <summary>
/// Dark base theme that fills every shared color from resource strings and scales several layout
/// sizes from the height of one measured character.
/// </summary>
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
        // Only the height is used, to scale the sizes set at the end of the constructor.
        var textHeight = default(System.Drawing.SizeF);
        // A throwaway form supplies a Graphics to measure text with before any real window exists,
        // and is disposed right after measuring.
        System.Windows.Forms.Form form = new();

        using System.Drawing.Font fontMSSansSerif = new("MS Sans Serif", 10.5F, System.Drawing.FontStyle.Regular,
          System.Drawing.GraphicsUnit.Point, 134);
        using (System.Drawing.Graphics graphics = form.CreateGraphics())
        {
            textHeight = graphics.MeasureString("X", fontMSSansSerif);
        }
        form.Dispose();

        colors = new ThemeColors();

        // Both objects must exist before Reference() and Settings() are called below, since those
        // only return these fields.
        metrics = new LayoutMetrics();

        Reference().SetPrimaryBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001067)));
        Reference().SetHeaderBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001081)));
        Reference().SetAccentBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001039)));
        Reference().SetDarkAccentBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000745)));
        Reference().SetDarkBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001053)));
        Reference().SetMediumBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001123)));
        Reference().SetControlBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001137)));
        Reference().SetLighterBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001095)));
        Reference().SetLightestBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001053)));
        Reference().SetLightBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001109)));
        Reference().SetDarkBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001115)));
        Reference().SetLightText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001193)));
        Reference().SetDisabledText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001215)));
        Reference().SetAccentHighlight(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001165)));
        Reference().SetAccentSelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000879)));
        Reference().SetGreyHighlight(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221001171)));
        Reference().SetGreySelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000225)));
        Reference().SetBorderColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000247)));
        Reference().SetDarkGreySelection(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000197)));
        Reference().SetDarkAccentBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000935)));
        Reference().SetLightAccentBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000203)));
        Reference().SetActiveControl(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000217)));
        Reference().SetHoverBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000303)));
        Reference().SetPressedBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000317)));
        Reference().SetFocusBorder(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000259)));
        Reference().SetWarningColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000273)));
        Reference().SetErrorColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000359)));
        Reference().SetInfoColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000373)));
        Reference().SetMenuBackground(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000379)));
        Reference().SetMenuText(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000329)));
        Reference().SetSeparatorColor(System.Drawing.ColorTranslator.FromHtml(ResourceStrings.Get(1221000351)));
        // The three success colors are fixed values rather than resource strings.
        Reference().SetSuccessColor(System.Drawing.Color.Green);
        Reference().SetLightSuccessColor(System.Drawing.Color.FromArgb(0, 196, 0));
        Reference().SetDarkSuccessColor(System.Drawing.Color.FromArgb(0, 128, 0));

        // These four sizes are fixed and do not follow the measured text height.
        Settings().ItemPadding(10);
        Settings().HeaderHeight(15);
        Settings().FooterHeight(15);
        Settings().IconSize(11);

        // Example: a measured height of 20 gives a border width and text offset of 12.
        Settings().BorderWidth((int)(textHeight.Height * 0.6));
        Settings().TextOffset((int)(textHeight.Height * 0.6));

        // Example: a measured height of 20 gives 24 for the scrollbar width, button size and
        // horizontal spacing.
        Settings().ScrollbarWidth((int)(textHeight.Height + 4));
        Settings().ButtonSize((int)(textHeight.Height + 4));
        Settings().SpacingX((int)(textHeight.Height + 4));
    }

    public LayoutMetrics Settings()
    {
        return metrics;
    }

    public ThemeColors Reference()
    {
        return colors;
    }

    public ThemeKind Report()
    {
        // Always reports a dark theme, whatever colors a subclass sets later.
        return ThemeKind.Dark;
    }

    public bool ShowShadow()
    {
        return showShadow;
    }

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
