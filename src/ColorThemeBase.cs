/*
 * Builds a theme's colors and layout sizes in the constructor and exposes them, along with a few
 * plain per-theme settings. The constructor first measures a stored sample string in a stored
 * 10.5-point font. It then fills Palette with colors parsed from stored HTML color strings and a
 * few fixed colors. Last, it sets Metrics, some to fixed numbers and some derived from the
 * measured text height. Palette and Metrics return objects made in the constructor, so they are
 * ready before any other member is used.
 */
using System.Drawing;
using System.Windows.Forms;

public abstract class ColorThemeBase : ThemeBase
{
    public ColorThemeBase()
    {
        SizeF textSize = default(SizeF);
        // A throwaway form supplies a Graphics object to measure with; the using block disposes
        // that Graphics before the form itself is disposed.
        Form form = new Form();
        using Font font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
        using (Graphics graphics = form.CreateGraphics())
        {
            // Only the height of this measurement is used, below, to size several metrics so they
            // follow the rendered font height.
            textSize = graphics.MeasureString(ResourceStrings.K(1220999666), font);
        }
        // The form is disposed right after measuring, the font at the end of the constructor.
        form.Dispose();
        // Both objects must exist before any Set call or metric call below, since those go through
        // the Palette and Metrics getters.
        _palette = new ThemeColors();
        _metrics = new LayoutMetrics();
        Palette.SetPrimaryBackground(ColorTranslator.FromHtml(ResourceStrings.K(1220999623)));

        Palette.SetHeaderBackground(ColorTranslator.FromHtml(ResourceStrings.K(1220999637)));

        Palette.SetAccentBackground(ColorTranslator.FromHtml(ResourceStrings.K(1220999643)));

        Palette.SetDarkAccentBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000745)));

        Palette.SetDarkBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000767)));

        Palette.SetMediumBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000717)));

        Palette.SetControlBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000723)));

        // Several palette entries read the same stored string, so they get equal colors: this one
        // matches the medium background, the lightest background matches the dark background, the
        // light accent border matches the dark accent background, and menu text matches the active
        // control.
        Palette.SetLighterBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000717)));

        Palette.SetLightestBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000767)));

        Palette.SetLightBorder(ColorTranslator.FromHtml(ResourceStrings.K(1221000801)));

        Palette.SetDarkBorder(ColorTranslator.FromHtml(ResourceStrings.K(1221000823)));

        Palette.SetLightText(ColorTranslator.FromHtml(ResourceStrings.K(1221000773)));

        Palette.SetDisabledText(ColorTranslator.FromHtml(ResourceStrings.K(1221000779)));

        Palette.SetAccentHighlight(ColorTranslator.FromHtml(ResourceStrings.K(1221000793)));

        Palette.SetAccentSelection(ColorTranslator.FromHtml(ResourceStrings.K(1221000879)));

        Palette.SetGreyHighlight(ColorTranslator.FromHtml(ResourceStrings.K(1221000893)));

        Palette.SetGreySelection(ColorTranslator.FromHtml(ResourceStrings.K(1221000835)));

        Palette.SetBorderColor(ColorTranslator.FromHtml(ResourceStrings.K(1220999735)));

        Palette.SetDarkGreySelection(ColorTranslator.FromHtml(ResourceStrings.K(1221000849)));

        Palette.SetDarkAccentBorder(ColorTranslator.FromHtml(ResourceStrings.K(1221000935)));

        Palette.SetLightAccentBorder(ColorTranslator.FromHtml(ResourceStrings.K(1221000745)));

        Palette.SetActiveControl(ColorTranslator.FromHtml(ResourceStrings.K(1221000949)));

        Palette.SetHoverBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000955)));

        Palette.SetPressedBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000905)));

        Palette.SetFocusBorder(ColorTranslator.FromHtml(ResourceStrings.K(1221000927)));

        Palette.SetWarningColor(ColorTranslator.FromHtml(ResourceStrings.K(1221001005)));

        Palette.SetErrorColor(ColorTranslator.FromHtml(ResourceStrings.K(1221001011)));

        Palette.SetInfoColor(ColorTranslator.FromHtml(ResourceStrings.K(1221000961)));

        Palette.SetMenuBackground(ColorTranslator.FromHtml(ResourceStrings.K(1221000983)));

        Palette.SetMenuText(ColorTranslator.FromHtml(ResourceStrings.K(1221000949)));

        Palette.SetSeparatorColor(ColorTranslator.FromHtml(ResourceStrings.K(1221001061)));

        Palette.SetSuccessColor(Color.Gray);

        Palette.SetLightSuccessColor(Color.ForestGreen);

        Palette.SetDarkSuccessColor(Color.FromArgb(0, 192, 0));

        Metrics.ItemPadding(10);

        Metrics.HeaderHeight(15);

        Metrics.FooterHeight(15);

        Metrics.IconSize(11);

        // The cast truncates: a measured height of 21.3 gives 21.3 * 0.6 = 12.78, so 12 for both
        // this and the text offset, while 21.3 + 4 = 25.3 gives 25 for the scrollbar width, button
        // size and horizontal spacing.
        Metrics.BorderWidth((int)(textSize.Height * 0.6));

        Metrics.TextOffset((int)(textSize.Height * 0.6));

        Metrics.ScrollbarWidth((int)(textSize.Height + 4f));

        Metrics.ButtonSize((int)(textSize.Height + 4f));

        Metrics.SpacingX((int)(textSize.Height + 4f));
    }

    /// <summary>
    /// Returns the same instance on every call; the readonly field is assigned once in the
    /// constructor.
    /// </summary>
    public LayoutMetrics Metrics
    {
        get { return _metrics; }
    }

    public ThemeColors Palette
    {
        get { return _palette; }
    }

    /// <summary>
    /// Always returns the default value of ThemeKind, whatever the instance holds.
    /// </summary>
    public ThemeKind Mode
    {
        get { return default(ThemeKind); }
    }

    public bool IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string TitleText
    {
        get { return _titleText; }
        set { _titleText = value; }
    }

    public string SubtitleText
    {
        get { return _subtitleText; }
        set { _subtitleText = value; }
    }

    public string FooterText
    {
        get { return _footerText; }
        set { _footerText = value; }
    }

    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }

    private readonly LayoutMetrics _metrics;

    private readonly ThemeColors _palette;

    /// <summary>
    /// These fields only back their properties and hold whatever was last assigned, starting as
    /// false, null or zero.
    /// </summary>
    private bool _isActive;

    private string _titleText;

    private string _subtitleText;

    private string _footerText;

    private int _index;
}
