/// <summary>
/// The main window's status strip (message, secondary message and progress bar). Declared in the
/// global namespace so that it hides the old Windows Forms StatusBar control.
/// </summary>
public class StatusBar : StatusStrip
{
}
