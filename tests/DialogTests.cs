/*
 * Message boxes are answered by a timer whose ticks run inside the box's modal loop: each tick
 * finds the open MessageDialog and feeds it the next key through Form's non-public
 * ProcessDialogKey, and the test checks what the show call returns. The About box is shown and
 * pumped until it has faded in, then its labels are read by position.
 */
using System.Linq;
using System.Reflection;

// The message boxes and the About box.
public class DialogTests
{
    private static readonly MethodInfo ProcessDialogKey = typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);

    // Shows a message box and presses the keys in turn while it is open.
    private static DialogResult Answer(Func<DialogResult> show, Action<MessageDialog> look, params Keys[] keys)
    {
        // The number of keys already sent. On the first tick that finds a box, look sees it before
        // any key, so its size is read while it is still open.
        int next = 0;
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault();
                // Ticks before the box appears, or after every key is sent, do nothing.
                if (dialog == null || next >= keys.Length)
                    return;
                if (next == 0)
                    look?.Invoke(dialog);
                ProcessDialogKey.Invoke(dialog, new object[] { keys[next++] });
            };
            timer.Start();
            // The show call blocks until a key closes the box. Disposing the timer after the
            // return stops it.
            return show();
        }
    }

    [Theory]
    [InlineData(MessageIcon.None, DialogResult.Cancel, DialogResult.Cancel)]
    [InlineData(MessageIcon.OkCancel, DialogResult.OK, DialogResult.Cancel)]
    [InlineData(MessageIcon.AbortRetryIgnore, DialogResult.Abort, DialogResult.Ignore)]
    [InlineData(MessageIcon.RetryCancel, DialogResult.Retry, DialogResult.Cancel)]
    [InlineData(MessageIcon.YesNo, DialogResult.Yes, DialogResult.No)]
    [InlineData(MessageIcon.YesNoCancel, DialogResult.Yes, DialogResult.Cancel)]
    public void EachButtonSetAnswersEnterAndEscape(MessageIcon buttons, DialogResult enter, DialogResult escape)
    {
        Assert.Equal(enter, Answer(() => MessageDialog.ShowError("message", "caption", buttons), null, Keys.Enter));
        Assert.Equal(escape, Answer(() => MessageDialog.ShowWarning("message", "caption", buttons), null, Keys.Escape));
    }

    [Fact]
    public void OkAnswersEnterOnlyAndTheBoxFitsItsMessage()
    {
        Size small = Size.Empty, large = Size.Empty;
        // Escape does not close an Ok box; Enter then answers OK. The call form with two arguments
        // is the Ok box.
        Assert.Equal(DialogResult.OK, Answer(() => MessageDialog.ShowError("short", "caption"), d => small = d.Size, Keys.Escape, Keys.Enter));
        // Forty repeats make the text far wider than the box, so it must wrap.
        var text = string.Join(" ", Enumerable.Repeat("a long message", 40));
        Answer(() => MessageDialog.ShowInfo(text, "caption", MessageIcon.Ok), d => large = d.Size, Keys.Enter);
        // A short message with a short caption gives the narrowest box; a long one wraps at 350
        // wide and grows taller.
        Assert.Equal(260, small.Width);
        Assert.Equal(350, large.Width);
        Assert.True(large.Height > small.Height + 40);
    }

    [Fact]
    public void AboutBoxShowsTheSystemDetails()
    {
        using (var about = new SplashForm())
        {
            about.Show();
            // The three-second limit lets a form that never reaches full opacity fail the
            // assertion below instead of hanging.
            var until = DateTime.Now.AddSeconds(3);
            while (about.Opacity < 1 && DateTime.Now < until)
                Application.DoEvents();
            // These are the labels of the form's first child's first child; the assertions take
            // index 2 as the version and 3 as the system line.
            var labels = about.Controls[0].Controls[0].Controls.OfType<AutoHeightLabel>().ToList();
            Assert.Equal(1.0, about.Opacity);
            Assert.Equal("v" + Application.ProductVersion, labels[2].Text);
            Assert.Contains(WindowsVersionInfo.GetOsFullName(), labels[3].Text);
            Assert.Contains(FrameworkDetector.GetProcessArchitecture().ToString(), labels[3].Text);
        }
    }
}
