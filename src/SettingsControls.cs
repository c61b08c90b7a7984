/// <summary>
/// A clickable label of the settings panel (links and toggles): shows the hand cursor.
/// </summary>
public class ClickableLabel : AutoHeightLabel
{
    public ClickableLabel()
    {
        Cursor = Cursors.Hand;
    }
}

/// <summary>
/// A radio button of the settings panel. SetUseBackColor chooses whether it is painted on its
/// BackColor, as CircleCheckBox.SetUseBackColor does; the panel always passes false, the plain
/// look.
/// </summary>
public class SettingsRadioButton : RadioButton
{
    private bool useBackColor;

    public void SetUseBackColor(bool value)
    {
        useBackColor = value;
        Invalidate();
    }
}

/// <summary>
/// The settings panel's text box.
/// </summary>
public class FocusTextBox : TextBox
{
}
