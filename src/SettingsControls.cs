/// <summary>
/// A clickable label of the settings panel (links and toggles): shows the hand cursor.
/// </summary>
public class lH : AutoHeightLabel
{
    public lH()
    {
        Cursor = Cursors.Hand;
    }
}

/// <summary>
/// A radio button of the settings panel. K(bool) chooses whether it is painted pressed, as
/// CircleCheckBox.SetDrawPressed does; the panel always passes false, the plain look.
/// </summary>
public class pH : RadioButton
{
    private bool drawPressed;

    public void K(bool value)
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
