using System.Drawing;

/// <summary>
/// The theme palette: 34 colour slots. ColorThemeBase fills them through one-letter names (and
/// calls this class Rg), ThemedFormBase through descriptive names; both fill the slots in the same
/// order, so each slot has both names. The panels read the same slots through the Get... names.
/// </summary>
public sealed class ThemeColors
{
    private readonly Color[] slots = new Color[34];

    private Color Get(int slot) => slots[slot];

    // Controls refuse translucent back colours, so every slot holds its colour opaque.
    private void Set(int slot, Color value) => slots[slot] = Color.FromArgb(255, value);

    public void K(Color value) => Set(0, value);
    public void SetPrimaryBackground(Color value) => Set(0, value);
    public Color K() => Get(0);

    public void T(Color value) => Set(1, value);
    public void SetHeaderBackground(Color value) => Set(1, value);

    public void s(Color value) => Set(2, value);
    public void SetAccentBackground(Color value) => Set(2, value);
    public Color s() => Get(2);

    public void l(Color value) => Set(3, value);
    public void SetDarkAccentBackground(Color value) => Set(3, value);
    public Color l() => Get(3);

    public void W(Color value) => Set(4, value);
    public void SetDarkBackground(Color value) => Set(4, value);

    public void n(Color value) => Set(5, value);
    public void SetMediumBackground(Color value) => Set(5, value);
    public Color n() => Get(5);

    public void i(Color value) => Set(6, value);
    public void SetControlBackground(Color value) => Set(6, value);
    public Color i() => Get(6);
    public Color ControlBackground() => Get(6);

    public void v(Color value) => Set(7, value);
    public void SetLighterBackground(Color value) => Set(7, value);
    public Color v() => Get(7);

    public void c(Color value) => Set(8, value);
    public void SetLightestBackground(Color value) => Set(8, value);
    public Color c() => Get(8);

    public void Y(Color value) => Set(9, value);
    public void SetLightBorder(Color value) => Set(9, value);

    public void L(Color value) => Set(10, value);
    public void SetDarkBorder(Color value) => Set(10, value);

    public void k(Color value) => Set(11, value);
    public void SetLightText(Color value) => Set(11, value);
    public Color k() => Get(11);

    public void H(Color value) => Set(12, value);
    public void SetDisabledText(Color value) => Set(12, value);

    public void p(Color value) => Set(13, value);
    public void SetAccentHighlight(Color value) => Set(13, value);

    public void B(Color value) => Set(14, value);
    public void SetAccentSelection(Color value) => Set(14, value);

    public void G(Color value) => Set(15, value);
    public void SetGreyHighlight(Color value) => Set(15, value);
    public Color G() => Get(15);

    public void Z(Color value) => Set(16, value);
    public void SetGreySelection(Color value) => Set(16, value);
    public Color Z() => Get(16);

    public void O(Color value) => Set(17, value);
    public void SetBorderColor(Color value) => Set(17, value);
    public Color O() => Get(17);
    public Color BorderColor() => Get(17);

    public void q(Color value) => Set(18, value);
    public void SetDarkGreySelection(Color value) => Set(18, value);
    public Color q() => Get(18);

    public void h(Color value) => Set(19, value);
    public void SetDarkAccentBorder(Color value) => Set(19, value);
    public Color h() => Get(19);

    public void g(Color value) => Set(20, value);
    public void SetLightAccentBorder(Color value) => Set(20, value);
    public Color g() => Get(20);

    public void I(Color value) => Set(21, value);
    public void SetActiveControl(Color value) => Set(21, value);
    public Color I() => Get(21);

    public void A(Color value) => Set(22, value);
    public void SetHoverBackground(Color value) => Set(22, value);
    public Color A() => Get(22);

    public void M(Color value) => Set(23, value);
    public void SetPressedBackground(Color value) => Set(23, value);

    public void t(Color value) => Set(24, value);
    public void SetFocusBorder(Color value) => Set(24, value);

    public void E(Color value) => Set(25, value);
    public void SetWarningColor(Color value) => Set(25, value);

    public void x(Color value) => Set(26, value);
    public void SetErrorColor(Color value) => Set(26, value);

    public void V(Color value) => Set(27, value);
    public void SetInfoColor(Color value) => Set(27, value);

    public void w(Color value) => Set(28, value);
    public void SetMenuBackground(Color value) => Set(28, value);
    public Color MenuBackground() => Get(28);

    public void D(Color value) => Set(29, value);
    public void SetMenuText(Color value) => Set(29, value);
    public Color MenuText() => Get(29);

    public void y(Color value) => Set(30, value);
    public void SetSeparatorColor(Color value) => Set(30, value);
    public Color SeparatorColor() => Get(30);

    public void m(Color value) => Set(31, value);
    public void SetSuccessColor(Color value) => Set(31, value);
    public Color m() => Get(31);

    public void r(Color value) => Set(32, value);
    public void SetLightSuccessColor(Color value) => Set(32, value);
    public Color r() => Get(32);

    public void f(Color value) => Set(33, value);
    public void SetDarkSuccessColor(Color value) => Set(33, value);
    public Color f() => Get(33);

    public Color GetBackColor() => Get(6);
    public Color GetBorderColor() => Get(17);
    public Color GetListItemDarkColor() => Get(5);
    public Color GetListItemLightColor() => Get(7);
    public Color GetListItemTextColor() => Get(11);
    public Color GetSelectedItemFocusedColor() => Get(14);
    public Color GetSelectedItemUnfocusedColor() => Get(16);
    public Color GetSelectedFocusedColor() => Get(14);
    public Color GetSelectedColor() => Get(16);
    public Color GetGlyphColor() => Get(11);
    public Color GetGlyphHoverColor() => Get(13);
    public Color GetGroupTextColor() => Get(12);
}
