using System.Drawing;

/// <summary>
/// The theme palette: 34 colour slots, each filled by its setter and read by its getter.
/// </summary>
public sealed class ThemeColors
{
    private readonly Color[] slots = new Color[34];

    private Color Get(int slot) => slots[slot];

    // Controls refuse translucent back colours, so every slot holds its colour opaque.
    private void Set(int slot, Color value) => slots[slot] = Color.FromArgb(255, value);

    public void SetPrimaryBackground(Color value) => Set(0, value);
    public Color PrimaryBackground() => Get(0);

    public void SetHeaderBackground(Color value) => Set(1, value);

    public void SetAccentBackground(Color value) => Set(2, value);
    public Color AccentBackground() => Get(2);

    public void SetDarkAccentBackground(Color value) => Set(3, value);
    public Color DarkAccentBackground() => Get(3);

    public void SetDarkBackground(Color value) => Set(4, value);

    public void SetMediumBackground(Color value) => Set(5, value);
    public Color MediumBackground() => Get(5);

    public void SetControlBackground(Color value) => Set(6, value);
    public Color ControlBackground() => Get(6);

    public void SetLighterBackground(Color value) => Set(7, value);
    public Color LighterBackground() => Get(7);

    public void SetLightestBackground(Color value) => Set(8, value);
    public Color LightestBackground() => Get(8);

    public void SetLightBorder(Color value) => Set(9, value);

    public void SetDarkBorder(Color value) => Set(10, value);

    public void SetLightText(Color value) => Set(11, value);
    public Color LightText() => Get(11);

    public void SetDisabledText(Color value) => Set(12, value);
    public Color DisabledText() => Get(12);

    public void SetAccentHighlight(Color value) => Set(13, value);
    public Color AccentHighlight() => Get(13);

    public void SetAccentSelection(Color value) => Set(14, value);
    public Color AccentSelection() => Get(14);

    public void SetGreyHighlight(Color value) => Set(15, value);
    public Color GreyHighlight() => Get(15);

    public void SetGreySelection(Color value) => Set(16, value);
    public Color GreySelection() => Get(16);

    public void SetBorderColor(Color value) => Set(17, value);
    public Color BorderColor() => Get(17);

    public void SetDarkGreySelection(Color value) => Set(18, value);
    public Color DarkGreySelection() => Get(18);

    public void SetDarkAccentBorder(Color value) => Set(19, value);
    public Color DarkAccentBorder() => Get(19);

    public void SetLightAccentBorder(Color value) => Set(20, value);
    public Color LightAccentBorder() => Get(20);

    public void SetActiveControl(Color value) => Set(21, value);
    public Color ActiveControl() => Get(21);

    public void SetHoverBackground(Color value) => Set(22, value);
    public Color HoverBackground() => Get(22);

    public void SetPressedBackground(Color value) => Set(23, value);

    public void SetFocusBorder(Color value) => Set(24, value);

    public void SetWarningColor(Color value) => Set(25, value);

    public void SetErrorColor(Color value) => Set(26, value);

    public void SetInfoColor(Color value) => Set(27, value);

    public void SetMenuBackground(Color value) => Set(28, value);
    public Color MenuBackground() => Get(28);

    public void SetMenuText(Color value) => Set(29, value);
    public Color MenuText() => Get(29);

    public void SetSeparatorColor(Color value) => Set(30, value);
    public Color SeparatorColor() => Get(30);

    public void SetSuccessColor(Color value) => Set(31, value);
    public Color SuccessColor() => Get(31);

    public void SetLightSuccessColor(Color value) => Set(32, value);
    public Color LightSuccessColor() => Get(32);

    public void SetDarkSuccessColor(Color value) => Set(33, value);
    public Color DarkSuccessColor() => Get(33);
}
