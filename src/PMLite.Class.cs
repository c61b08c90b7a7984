using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Base theme. It fills a fixed palette and derives most layout sizes from the height of a measured
/// text sample, so the layout follows the system font scaling.
/// </summary>
public abstract class ColorThemeBase : ThemeBase
{
    public ColorThemeBase()
    {
        // A throwaway form supplies a Graphics so text can be measured before any real window
        // exists.
        SizeF textSize = default(SizeF);
        Form form = new Form();
        using Font font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
        using (Graphics graphics = form.CreateGraphics())
        {
            textSize = graphics.MeasureString(ResourceStrings.K(1220999666), font);
        }
        // The form is disposed right after measuring, the font at the end of the constructor.
        form.Dispose();
        // Both objects must exist before the Palette and Metrics getters below are used, because
        // those getters return these fields.
        _palette = new Rg();
        _metrics = new LayoutMetrics();
        Palette.K(ColorTranslator.FromHtml(ResourceStrings.K(1220999623)));

        Palette.T(ColorTranslator.FromHtml(ResourceStrings.K(1220999637)));

        Palette.s(ColorTranslator.FromHtml(ResourceStrings.K(1220999643)));

        Palette.l(ColorTranslator.FromHtml(ResourceStrings.K(1221000745)));

        Palette.W(ColorTranslator.FromHtml(ResourceStrings.K(1221000767)));

        Palette.n(ColorTranslator.FromHtml(ResourceStrings.K(1221000717)));

        Palette.i(ColorTranslator.FromHtml(ResourceStrings.K(1221000723)));

        // Some slots share a source colour with another slot, so changing one resource string
        // affects several slots.
        Palette.v(ColorTranslator.FromHtml(ResourceStrings.K(1221000717)));

        Palette.c(ColorTranslator.FromHtml(ResourceStrings.K(1221000767)));

        Palette.Y(ColorTranslator.FromHtml(ResourceStrings.K(1221000801)));

        Palette.L(ColorTranslator.FromHtml(ResourceStrings.K(1221000823)));

        Palette.k(ColorTranslator.FromHtml(ResourceStrings.K(1221000773)));

        Palette.H(ColorTranslator.FromHtml(ResourceStrings.K(1221000779)));

        Palette.p(ColorTranslator.FromHtml(ResourceStrings.K(1221000793)));

        Palette.B(ColorTranslator.FromHtml(ResourceStrings.K(1221000879)));

        Palette.G(ColorTranslator.FromHtml(ResourceStrings.K(1221000893)));

        Palette.Z(ColorTranslator.FromHtml(ResourceStrings.K(1221000835)));

        Palette.O(ColorTranslator.FromHtml(ResourceStrings.K(1220999735)));

        Palette.q(ColorTranslator.FromHtml(ResourceStrings.K(1221000849)));

        Palette.h(ColorTranslator.FromHtml(ResourceStrings.K(1221000935)));

        Palette.g(ColorTranslator.FromHtml(ResourceStrings.K(1221000745)));

        Palette.I(ColorTranslator.FromHtml(ResourceStrings.K(1221000949)));

        Palette.A(ColorTranslator.FromHtml(ResourceStrings.K(1221000955)));

        Palette.M(ColorTranslator.FromHtml(ResourceStrings.K(1221000905)));

        Palette.t(ColorTranslator.FromHtml(ResourceStrings.K(1221000927)));

        Palette.E(ColorTranslator.FromHtml(ResourceStrings.K(1221001005)));

        Palette.x(ColorTranslator.FromHtml(ResourceStrings.K(1221001011)));

        Palette.V(ColorTranslator.FromHtml(ResourceStrings.K(1221000961)));

        Palette.w(ColorTranslator.FromHtml(ResourceStrings.K(1221000983)));

        Palette.D(ColorTranslator.FromHtml(ResourceStrings.K(1221000949)));

        Palette.y(ColorTranslator.FromHtml(ResourceStrings.K(1221001061)));

        Palette.m(Color.Gray);

        Palette.r(Color.ForestGreen);

        Palette.f(Color.FromArgb(0, 192, 0));

        // These four sizes are fixed pixel counts and do not scale with the measured text.
        Metrics.ItemPadding(10);

        Metrics.HeaderHeight(15);

        Metrics.FooterHeight(15);

        Metrics.IconSize(11);

        // Derived from the text height. With a measured height of 20, the border width and text
        // offset are each 12, and the three sizes below are each 24.
        Metrics.BorderWidth((int)(textSize.Height * 0.6));

        Metrics.TextOffset((int)(textSize.Height * 0.6));

        Metrics.ScrollbarWidth((int)(textSize.Height + 4f));

        Metrics.ButtonSize((int)(textSize.Height + 4f));

        Metrics.SpacingX((int)(textSize.Height + 4f));
    }

    public LayoutMetrics Metrics
    {
        get { return _metrics; }
    }

    public Rg Palette
    {
        get { return _palette; }
    }

    /// <summary>
    /// Always returns the default value of bg, whatever the instance holds.
    /// </summary>
    public bg Mode
    {
        get { return default(bg); }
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

    private readonly Rg _palette;

    private bool _isActive;

    private string _titleText;

    private string _subtitleText;

    private string _footerText;

    private int _index;
}
