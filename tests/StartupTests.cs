using System.Linq;
using System.Reflection;

// The program as Program.Main starts it: the startup checks in their order (the runtime question is
// answered No, as a user goes on without it), then the main window with its board.
public class StartupTests
{
    // Runs Program.Main on this thread; each tick answers a message box or hands the main window,
    // once shown, to inspect (which closes it at the end).
    internal static void RunProgram(string[] args, Action<MainForm> inspect)
    {
        var timer = new Timer { Interval = 200 };
        var done = false;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    var button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "No") ?? form.Controls.OfType<Button>().First();
                    button.PerformClick();
                    return;
                }
                if (form is MainForm main && main.Opacity >= 1 && !done)
                {
                    done = true;
                    timer.Stop();
                    try { inspect(main); }
                    finally { main.Close(); }
                    return;
                }
            }
        };
        timer.Start();
        typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        timer.Dispose();
        Assert.True(done);
    }

    internal static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    [Fact]
    public void StartsBehindTheRefusedLicenceAndShowsTheBoardWithItsThreePanels()
    {
        RunProgram(new string[0], main =>
        {
            Assert.False(UpdateChecker.IsConnected);
            Assert.Equal(default(DateTime), UpdateChecker.LastUpdateTime);
            Assert.Equal(Program.BuildTag, main.Text);
            var board = Field<BoardControl>(main, "board");
            var cards = board.Hosts.Values.SelectMany(host => host.GetCards()).ToList();
            Assert.Contains(cards, c => c is FolderBrowserForm);
            Assert.Contains(cards, c => c is ViewerSettingsPanel);
            Assert.Contains(cards, c => c is IEventDispatcher);
            Assert.True(Field<RendererMenuStrip>(main, "mainMenu").Visible);
            Assert.False(Field<ToolStripMenuItem>(main, "updateInfoMenuItem").Visible);
        });
    }
}
