/// <summary>
/// Base of the program's windows (main window, About box, dialogs): takes its back colour from the
/// current theme.
/// </summary>
public class FormBase : Form
{
    public FormBase()
    {
        BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
    }

    // MainForm passes anonymous methods unqualified, which Control.Invoke(Delegate) cannot take.
    public object Invoke(Action method)
    {
        return base.Invoke(method);
    }
}
