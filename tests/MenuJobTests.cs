/*
 * Each test starts the whole program through RunProgram and reaches MainForm's menu items, status
 * labels and handlers through its private members. NewImage writes a test image into a new temp
 * folder. Pump runs the message loop until a condition holds or ten seconds pass, then asserts the
 * condition, so work done on timers or other threads can arrive. Click answers the modal windows a
 * menu item opens, from a timer that ticks while PerformClick sits in the modal loop. Open loads a
 * file and returns its viewer page. Tests that change static state (the instance mutex, the save
 * count, the update time) release or reset it themselves.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static StartupTests;

// Tools, Settings, Window and Help menus, the status bar and the way out, on the program as
// Program.Main starts it.
public class MenuJobTests
{
    /// <summary>
    /// Each call gets a folder of its own, so files written beside the image, such as the resized
    /// copy, never meet another test's files.
    /// </summary>
    private static string NewImage(string name, int width = 80, int height = 60)
    {
        var folder = Path.Combine(Path.GetTempPath(), "menujobs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name);
        using (var bitmap = new Bitmap(width, height))
        {
            for (int x = 0; x < width; x++)
                bitmap.SetPixel(x, x * height / width, Color.Red);
            // The format follows the name: ".jpg" gives JPEG, ".bmp" gives BMP and anything else
            // gives PNG.
            bitmap.Save(path, name.EndsWith(".jpg") ? ImageFormat.Jpeg : name.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Png);
        }
        return path;
    }

    private static void Pump(Func<bool> until)
    {
        var watch = Stopwatch.StartNew();
        while (!until() && watch.ElapsedMilliseconds < 10000)
            Application.DoEvents();
        // If ten seconds pass first, this assert reports the failure instead of the loop hanging.
        Assert.True(until());
    }

    private static string Status(MainForm main, string label) => Field<ToolStripStatusLabel>(main, label).Text;

    private static ToolStripMenuItem Item(MainForm main, string name) => Field<ToolStripMenuItem>(main, name);

    // Clicks the item while a timer answers each modal window it opens: an input box gets the next
    // answer, any other window goes to look (which may close it); message boxes are counted and closed.
    private static int Click(ToolStripMenuItem item, Queue<string> answers = null, Action<Form> look = null)
    {
        int refused = 0;
        // A Windows Forms timer ticks on the UI thread, and it still ticks while PerformClick
        // below is blocked in a dialog's modal loop.
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                // The open forms are copied to a list first, because closing one changes
                // Application.OpenForms while it is being walked.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    var box = form.Controls.OfType<TextBox>().FirstOrDefault();
                    // A MessageDialog counts as a refusal even if it has a text box, because it is
                    // checked first.
                    if (form is MessageDialog)
                    {
                        refused++;
                        form.Close();
                    }
                    else if (box != null && answers != null)
                    {
                        // Answers are used in order, one for each input box shown. If more input
                        // boxes appear than there are answers, Dequeue throws.
                        box.Text = answers.Dequeue();
                        form.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                    }
                    else
                        look?.Invoke(form);
                }
            };
            timer.Start();
            item.PerformClick();
        }
        // The count is read only after PerformClick returns, which is after the item's last modal
        // window has closed.
        return refused;
    }

    private static ImageViewerPage Open(string path)
    {
        Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
        // The private GetViewerPage is called on the singleton. The path check confirms the page
        // now holds this file.
        var page = (ImageViewerPage)typeof(ImageLoader).GetMethod("GetViewerPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ImageLoader.GetInstance(), null);
        Assert.Equal(path, page.GetImagePath());
        return page;
    }

    [Fact]
    public void AFileArgumentOpensItsFolderInTheBrowserWhereThePlaceholderTypeListStops()
    {
        var path = NewImage("start.png");
        // An earlier start in this process still holds the named mutex: with a file, Main would
        // take this start for a second copy, hand the file over and exit.
        var held = (System.Threading.Mutex)typeof(Program).GetField("instanceMutex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Both calls are null-conditional, because the field is null when no earlier start created
        // the mutex.
        held?.ReleaseMutex();
        held?.Dispose();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        RunProgram(new[] { path }, main =>
        {
            // The folder browser's private currentFolder shows which folder it opened: the file's
            // own folder.
            Assert.Equal(Path.GetDirectoryName(path), Field<string>(Field<FolderBrowserForm>(main, "folderBrowser"), "currentFolder"));
            // The file node never appears (the file-type list is a placeholder), so nothing opens.
            Assert.Null(ImageLoader.GetInstance().GetImagePath());
        });
    }

    [Fact]
    public void TheHandOverMessageOpensTheFileWhileMonoGivesTheSenderNoWindowToSendTo()
    {
        // A comma in the name stays part of the path.
        var path = NewImage("second,copy.png");
        RunProgram(new string[0], main =>
        {
            // Under Mono no process reports a main window, so the second copy's relay sends nothing.
            Assert.All(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName), p => Assert.Equal(IntPtr.Zero, p.MainWindowHandle));
            // Send is still called, but with no window to reach, the test builds the hand-over
            // message itself below.
            InstanceRelay.GetInstance().Send(path);
            // The text is a key string, then a comma, then the path, which has a comma of its own.
            // The folder check below shows that only the first comma separates the path.
            var text = ResourceStrings.K(1220990419) + "," + path;
            var chars = GCHandle.Alloc(text.ToCharArray(), GCHandleType.Pinned);
            // The three values follow the COPYDATASTRUCT layout: a zero data value, the byte count
            // (two bytes per UTF-16 character) and a pointer to the characters. Both arrays are
            // pinned so the addresses stay valid until they are freed after Pump.
            var block = GCHandle.Alloc(new[] { IntPtr.Zero, (IntPtr)(text.Length * 2), chars.AddrOfPinnedObject() }, GCHandleType.Pinned);
            var message = Message.Create(main.Handle, InstanceRelay.WM_COPYDATA, IntPtr.Zero, block.AddrOfPinnedObject());
            // WndProc is called directly, so the message is handled at once instead of being
            // posted.
            typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { message });
            Pump(() => Field<string>(Field<FolderBrowserForm>(main, "folderBrowser"), "currentFolder") == Path.GetDirectoryName(path));
            chars.Free();
            block.Free();
        });
    }

    [Fact]
    public void ExitWaitsForARunningSaveThenFadesOutAndCloses()
    {
        RunProgram(new string[0], main =>
        {
            Open(NewImage("exit.png"));
            // Setting the private static save count to 1 makes exit see a save in progress.
            var saving = typeof(ImageViewerPage).GetField("_saveCount", BindingFlags.NonPublic | BindingFlags.Static);
            saving.SetValue(null, 1);
            var waited = new List<string>();
            var timer = new Timer { Interval = 250 };
            // The timer fires once. It records the status text shown while exit waits, ends the
            // save by setting the count back to 0 and then disposes itself.
            timer.Tick += delegate { waited.Add(Status(main, "statusLabel")); saving.SetValue(null, 0); timer.Dispose(); };
            timer.Start();
            var opacityAtClose = -1.0;
            main.FormClosed += delegate { opacityAtClose = main.Opacity; };
            // waited.Single() expects exactly one status reading, taken during the wait. The form
            // is still alive right after the click and is only disposed once the fade has
            // finished, with opacity 0 when it closes.
            Item(main, "exitMenuItem").PerformClick();
            Assert.StartsWith(ResourceStrings.K(1220990727), waited.Single());
            Assert.False(main.IsDisposed);
            Pump(() => main.IsDisposed);
            Assert.Equal(0, opacityAtClose);
        });
    }

    [Fact]
    public void TheThemeItemSwitchesThemesAndRepaintsThePanels()
    {
        RunProgram(new string[0], main =>
        {
            // Each click switches between the two theme types. The first lands on
            // DefaultConfigControl and the second returns to DefaultConfiguration, and each time
            // the status label and the hint label are recoloured from the new palette.
            var item = Item(main, "themeMenuItem");
            item.PerformClick();
            Assert.IsType<DefaultConfigControl>(ThemeProvider.Current());
            Assert.Equal(ThemeProvider.Current().GetPalette().ControlBackground(), Field<ToolStripStatusLabel>(main, "statusLabel").BackColor);
            Assert.Equal(ThemeProvider.Current().GetPalette().SuccessColor(), Field<Label>(main, "emptyHintLabel").ForeColor);
            item.PerformClick();
            Assert.IsType<DefaultConfiguration>(ThemeProvider.Current());
            Assert.Equal(ThemeProvider.Current().GetPalette().ControlBackground(), Field<ToolStripStatusLabel>(main, "statusLabel").BackColor);
        });
    }

    [Fact]
    public void TheFpsCheckItemTogglesTheCanvasFrameRateCheck()
    {
        RunProgram(new string[0], main =>
        {
            var canvas = Field<ImageCanvas>(Open(NewImage("fps.png")), "canvas");
            // The item's Checked state and the canvas's CheckFPS are expected to turn on together
            // and off together.
            Item(main, "fpsCheckMenuItem").PerformClick();
            Assert.True(Item(main, "fpsCheckMenuItem").Checked && canvas.CheckFPS);
            Item(main, "fpsCheckMenuItem").PerformClick();
            Assert.False(Item(main, "fpsCheckMenuItem").Checked || canvas.CheckFPS);
        });
    }

    [Fact]
    public void TheWindowItemsTakeTheirPanelsOffTheBoardAndPutThemBack()
    {
        RunProgram(new string[0], main =>
        {
            // Each pair names a menu item field and the Card it controls. One click takes the card
            // off the board (Board becomes null), and a second click puts it back.
            foreach (var (item, panel) in new[] { ("folderBrowserMenuItem", "folderBrowser"), ("viewerSettingsMenuItem", "viewerSettings"), ("eventPanelMenuItem", "eventDispatcher") })
            {
                var card = Field<Card>(main, panel);
                Item(main, item).PerformClick();
                Assert.Null(card.Board);
                Item(main, item).PerformClick();
                Assert.NotNull(card.Board);
            }
        });
    }

    [Fact]
    public void AboutShowsTheSplashBoxOverTheMainWindow()
    {
        RunProgram(new string[0], main =>
        {
            Form shown = null, owner = null;
            // The look callback records the window and its owner, then closes it so the modal loop
            // ends and PerformClick returns.
            Click(Item(main, "aboutMenuItem"), look: form => { shown = form; owner = form.Owner; form.Close(); });
            Assert.IsType<SplashForm>(shown);
            Assert.Same(main, owner);
        });
    }

    [Fact]
    public void TheUpdateItemStaysHiddenUnlessTheLicenceDateIsPastAugust2024()
    {
        // On a normal start the update item is not available.
        RunProgram(new string[0], main => Assert.False(Item(main, "updateInfoMenuItem").Available));
        // Only this call sets a licence date (the licence stand-in refuses): the date gate then shows it.
        UpdateChecker.LastUpdateTime = new DateTime(2024, 9, 1);
        try
        {
            RunProgram(new string[0], main =>
            {
                // The gate's answer arrives asynchronously, so the test pumps messages until the
                // item becomes available.
                Pump(() => Item(main, "updateInfoMenuItem").Available);
                // Shown again: the gate's answer comes on a pool thread, the item changes on this one.
                var threads = new List<System.Threading.Thread>();
                // Every visibility change records the thread it ran on. Running the Shown handler
                // again is expected to produce two changes.
                Item(main, "updateInfoMenuItem").VisibleChanged += delegate { lock (threads) threads.Add(System.Threading.Thread.CurrentThread); };
                typeof(MainForm).GetMethod("MainForm_Shown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
                Pump(() => Item(main, "updateInfoMenuItem").Available && threads.Count == 2);
                // Every change must have run on the test's UI thread, even though the gate answers
                // on a pool thread.
                Assert.All(threads, t => Assert.Same(System.Threading.Thread.CurrentThread, t));
            });
        }
        finally
        {
            // The update time is reset so that later program starts in this process keep the item
            // hidden.
            UpdateChecker.LastUpdateTime = default;
        }
    }

    [Fact]
    public void StatusTextsAndProgressUpdateFromAnotherThread()
    {
        RunProgram(new string[0], main =>
        {
            // All three setters are called from a pool thread. The values are then read on the UI
            // thread once the task has finished.
            var work = Task.Run(() => { main.SetStatusText("left"); main.SetSecondaryStatusText("right"); main.SetProgress(40); });
            Pump(() => work.IsCompleted);
            var bar = Field<ToolStripProgressBar>(main, "progressBar");
            Assert.Equal(("left", "right", 40, true), (Status(main, "statusLabel"), Status(main, "secondaryStatusLabel"), bar.Value, bar.Available));
        });
    }

    [Fact]
    public void SetProgressClampsToZeroToHundredAndHidesTheBarAtZero()
    {
        RunProgram(new string[0], main =>
        {
            var bar = Field<ToolStripProgressBar>(main, "progressBar");
            // A value of 150 is clamped to 100. A value of -5 becomes 0, which also hides the bar.
            main.SetProgress(150);
            Assert.Equal((100, true), (bar.Value, bar.Available));
            main.SetProgress(-5);
            Assert.Equal((0, false), (bar.Value, bar.Available));
        });
    }

    [Fact]
    public void MetadataListsTheFilesDirectoriesAndTags()
    {
        RunProgram(new string[0], main =>
        {
            // A JPEG file gives the metadata a JPEG directory whose image width tag shows the
            // 80-pixel width.
            Open(NewImage("tags.jpg"));
            string text = null;
            Click(Item(main, "metadataMenuItem"), look: form => { text = form.Controls.OfType<TextBox>().Single().Text; form.Close(); });
            Assert.Contains("JPEG", text);
            Assert.Contains("[JPEG] Image Width - 80 pixels", text);
        });
    }

    [Fact]
    public void ResizeWritesASmallerCopyBesideTheFileAndShowsTheTime()
    {
        var path = NewImage("big.png");
        // The copy's name is the base name, then a key suffix, then ".png", in the same folder.
        var copy = Path.Combine(Path.GetDirectoryName(path), "big" + ResourceStrings.K(1220990569) + ".png");
        RunProgram(new string[0], main =>
        {
            Open(path);
            // The answer "40,30" sets both sides. No message box should appear.
            Assert.Equal(0, Click(Item(main, "resizeMenuItem"), new Queue<string>(new[] { "40,30" })));
            // The resize finishes later. The test waits until the secondary label shows the timing
            // text, and then the main label names the copy.
            Pump(() => Status(main, "secondaryStatusLabel").StartsWith(ResourceStrings.K(1220990653)));
            Assert.Equal(ResourceStrings.K(1220990591) + copy, Status(main, "statusLabel"));
            using (var image = Image.FromFile(copy))
                Assert.Equal(new Size(40, 30), image.Size);
        });
    }

    [Fact]
    public void ResizeReadsEitherSideAloneRefusesBadAnswersAndCancelsOnAnEmptyOne()
    {
        var path = NewImage("side.png");
        var copy = Path.Combine(Path.GetDirectoryName(path), "side" + ResourceStrings.K(1220990569) + ".png");
        RunProgram(new string[0], main =>
        {
            Open(path);
            // A lone width keeps the aspect ratio, so 80x60 becomes 40x30. A lone height of 15
            // gives a width of 80 * 15 / 60 = 20. A full-width comma also separates the two sides.
            foreach (var (answer, size) in new[] { ("40,", new Size(40, 30)), (",15", new Size(20, 15)), ("20，15", new Size(20, 15)) })
            {
                Click(Item(main, "resizeMenuItem"), new Queue<string>(new[] { answer }));
                // Each copy is deleted after it has been checked, so the next round's File.Exists
                // waits for a new copy.
                Pump(() => File.Exists(copy) && Status(main, "secondaryStatusLabel").Length > 0);
                using (var image = Image.FromFile(copy))
                    Assert.Equal(size, image.Size);
                File.Delete(copy);
            }
            // Each of the four bad answers brings a message box, which is counted, and then the
            // input box again. The final empty answer cancels: the cancel status is shown and no
            // copy is written.
            var refused = Click(Item(main, "resizeMenuItem"), new Queue<string>(new[] { "abc", "0,0", "-1,20", "40,x", "" }));
            Assert.Equal(4, refused);
            Assert.Equal(ResourceStrings.K(1220989427), Status(main, "statusLabel"));
            Assert.False(File.Exists(copy));
        });
    }

    [Fact]
    public void OptimizeCompressesInPlaceAndSaysWhatItSavedOrThatItCannot()
    {
        // The larger PNG gives the optimizer room to make the file smaller.
        var png = NewImage("loose.png", 300, 200);
        var bmp = NewImage("plain.bmp");
        RunProgram(new string[0], main =>
        {
            Open(png);
            var before = new FileInfo(png).Length;
            string Optimize()
            {
                Item(main, "optimizeMenuItem").PerformClick();
                // The test waits until the status no longer starts with the working text, then
                // reads the result.
                Pump(() => !Status(main, "statusLabel").StartsWith(ResourceStrings.K(1220989851)));
                return Status(main, "statusLabel");
            }
            var prefix = ResourceStrings.K(1220989898) + "loose.png";
            // Compressed: the saving is shown, with the time on the right.
            var said = Optimize();
            // The message is made of the prefix and file name, a key text, the bytes saved as
            // formatted by FormatFileSize, and a closing key text.
            Assert.Equal(prefix + ResourceStrings.K(1220989915) + ImageLoader.GetInstance().FormatFileSize(before - new FileInfo(png).Length) + ResourceStrings.K(1220988986), said);
            Assert.True(new FileInfo(png).Length < before);
            Assert.StartsWith(ResourceStrings.K(1220988941), Status(main, "secondaryStatusLabel"));
            // Already as small as it gets, and a format the optimizer does not take: it says it cannot.
            Assert.Equal(prefix + ResourceStrings.K(1220989027), Optimize());
            // A file the optimizer takes but cannot read: it says why.
            File.WriteAllText(png, "not an image");
            // The file still has its PNG name but now holds text, so the message starts with the
            // prefix and a read-failure text.
            Assert.StartsWith(prefix + ResourceStrings.K(1220989040), Optimize());
            Open(bmp);
            // A BMP file gets the same cannot-optimize message as the already compressed PNG.
            Assert.Equal(ResourceStrings.K(1220989898) + "plain.bmp" + ResourceStrings.K(1220989027), Optimize());
        });
    }
}
