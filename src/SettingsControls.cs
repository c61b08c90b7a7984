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
/// A radio button of the settings panel. SetDrawPressed chooses whether it is painted pressed, as
/// CircleCheckBox.SetDrawPressed does; the panel always passes false, the plain look.
/// </summary>
public class SettingsRadioButton : RadioButton
{
    private bool drawPressed;

    public void SetDrawPressed(bool value)
    {
        drawPressed = value;
        Invalidate();
    }
}

/// <summary>
/// The settings panel's text box.
/// </summary>
public class FocusTextBox : TextBox
{
}
