using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using ImageGlass.Viewer;
using ImageMagick;
using static StartupTests;

// The viewer card's jobs on a real MainForm: images opened through ImageLoader as the
// File menu and a drop do, then zoom, pan, the pixel readout, strokes, the selection and the
// perspective points, driven by the messages and keys the program receives.
public class ViewerJobTests
{
    private static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "viewerjobs")).FullName;

    // A 16-bit PNG (red at the top, blue at the bottom) and a JPEG, as a user picks them.
    // Made once the program runs, as Magick.NET's native library must come after System.Drawing's.
    private static string Image(string name, int width, int height)
    {
        var path = Path.Combine(Dir, name);
        using var image = new MagickImage("gradient:red-blue", new MagickReadSettings { Width = (uint)width, Height = (uint)height });
        image.Depth = name.EndsWith(".png") ? 16u : 8u;
        image.Write(path);
        return path;
    }

    private static ImageViewerPage Page(MainForm main) => (ImageViewerPage)Field<BoardControl>(main, "board").FocusedCard;

    private static ImageCanvas Canvas(MainForm main) => Field<ImageCanvas>(Page(main), "canvas");

    private static T Panel<T>(MainForm main, string name) => Field<T>(Field<ViewerSettingsPanel>(main, "viewerSettings"), name);

    private static string Status(MainForm main, string label) => Field<ToolStripStatusLabel>(main, label).Text;

    private static void Pump()
    {
        for (var until = DateTime.Now.AddMilliseconds(150); DateTime.Now < until; System.Threading.Thread.Sleep(5))
            Application.DoEvents();
    }

    // The real pointer and keys under Xvfb; points are in the control's client coordinates.
    private static void Xdo(string args)
    {
        using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            p.WaitForExit();
        Pump();
    }

    private static string To(Control c, int x, int y)
    {
        var p = c.PointToScreen(new Point(x, y));
        return $"mousemove {p.X} {p.Y} ";
    }

    private static void Drag(Control c, int button, int x1, int y1, int x2, int y2) =>
        Xdo(To(c, x1, y1) + $"mousedown {button} " + To(c, (x1 + x2) / 2, (y1 + y2) / 2) + To(c, x2, y2) + $"mouseup {button}");

    [Fact]
    public void OpeningAndDroppingShowTheImageItsDetailsAndTitleAndAFileThatIsNoImageShowsTheError()
    {
        var text = Path.Combine(Dir, "notes.png");
        File.WriteAllText(text, "not an image");
        RunProgram(new string[0], main =>
        {
            var png = Image("gradient.png", 40, 30);
            var jpg = Image("photo.jpg", 64, 48);
            Assert.True(ImageLoader.GetInstance().LoadImageFile(png));
            var canvas = Canvas(main);
            Assert.Equal("gradient.png", Page(main).Title);
            Assert.Equal(png, ImageLoader.GetInstance().GetImagePath());
            // Eight bits a channel reach the canvas from a 16-bit file: red at the top, blue below.
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), canvas.GetColorAtRenderTarget(5, 0));
            Assert.Equal(Color.FromArgb(255, 0, 0, 255), canvas.GetColorAtRenderTarget(5, 29));
            Assert.Contains("40", Panel<Label>(main, "sizeLabel").Text);
            Assert.StartsWith("Load: ", Status(main, "statusLabel"));

            // Dropping a file on the card opens it in the same card, letting the first image's bitmap go.
            var first = Field<DirectN.IComObject<DirectN.ID2D1Bitmap1>>(canvas, "m_sourceBitmap");
            var drop = new DataObject(DataFormats.FileDrop, new[] { jpg });
            typeof(ImageViewerPage).GetMethod("Canvas_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Page(main), new object[] { canvas, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            Assert.Equal("photo.jpg", Page(main).Title);
            Assert.Equal(new SizeF(64, 48), new SizeF(canvas.SourceWidth, canvas.SourceHeight));
            Assert.True(first.IsDisposed);

            // The error dialog is answered; the card is cleared and no longer names the last file.
            var errors = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => Application.OpenForms.OfType<MessageDialog>().ToList().ForEach(d => { errors++; d.Close(); });
            timer.Start();
            Assert.False(ImageLoader.GetInstance().LoadImageFile(text));
            timer.Dispose();
            Assert.Equal(1, errors);
            Assert.Equal(ImageGlass.Viewer.ImageSource.Null, canvas.Source);
            Assert.Null(ImageLoader.GetInstance().GetImagePath());
        });
    }

    [Fact]
    public void AnImageOverTheSideLimitIsRefusedFromItsHeader()
    {
        var wide = Path.Combine(Dir, "wide.png");
        using (var bitmap = new Bitmap(16385, 2))
            bitmap.Save(wide, ImageFormat.Png);
        RunProgram(new string[0], main =>
        {
            Assert.False(ImageLoader.GetInstance().LoadImageFile(wide));
            Assert.Contains(">16384", Status(main, "statusLabel"));
            Assert.Equal("DIMENSIONS: 16385 x 2 pixels", Status(main, "secondaryStatusLabel"));
            Assert.Null(Field<BoardControl>(main, "board").FocusedCard);
        });
    }

    [Fact]
    public void TheWheelZoomsOrPansByItsMappingDoubleClickStepsAndZoomStaysInItsLevels()
    {
        RunProgram(new string[0], main =>
        {
            ImageLoader.GetInstance().LoadImageFile(Image("zoom.png", 400, 300));
            var page = Page(main);
            var canvas = Canvas(main);
            var at = To(canvas, 60, 60);
            var zoom = canvas.ZoomFactor;
            Xdo(at + "click 4");
            Assert.True(canvas.ZoomFactor > zoom);
            Assert.StartsWith(ResourceStrings.K(1220993105), Status(main, "secondaryStatusLabel"));
            Assert.Equal(Array.FindLastIndex(canvas.ZoomLevels, z => z <= canvas.ZoomFactor), Panel<ValueSlider>(main, "zoomSlider").Value);

            // With the panel's wheel box checked the plain wheel pans instead (the modifiers, which
            // the X server hands only to a focused window, were tried by hand).
            page.SetZoomLevelIndex(Array.IndexOf(canvas.ZoomLevels, 4f));
            zoom = canvas.ZoomFactor;
            Panel<CheckBox>(main, "flipWheelCheckBox").Checked = true;
            var corner = canvas.PointToImage(Point.Empty);
            Xdo(at + "click 5");
            Assert.True(canvas.PointToImage(Point.Empty).Y > corner.Y);
            Assert.Equal(zoom, canvas.ZoomFactor);

            // Double-click steps the zoom to the next whole factor.
            canvas.ZoomFactor = 1.2f;
            Xdo(at + "click --repeat 2 --delay 60 1");
            Assert.Equal(2f, canvas.ZoomFactor);
            Xdo(at + "click --repeat 2 --delay 60 1");
            Assert.Equal(3f, canvas.ZoomFactor);

            // Zoom level indexes past either end stay at the first and last level.
            Assert.Equal(0.018f, page.SetZoomLevelIndex(-3));
            Assert.Equal(64f, page.SetZoomLevelIndex(99));
        });
    }

    [Fact]
    public void MovingOverTheImageReadsThePixelIntoTheStatusBar()
    {
        RunProgram(new string[0], main =>
        {
            // Fitted whole, so the view has room outside the image.
            Field<ViewerSettingsPanel>(main, "viewerSettings").AutoZoom = ImageGlass.Base.PhotoBox.AutoZoomMode.ShrinkAndEnlargeToClientSize;
            ImageLoader.GetInstance().LoadImageFile(Image("pixel.png", 40, 30));
            var canvas = Canvas(main);
            var inside = Point.Round(canvas.ImageToPoint(new PointF(10.2f, 1.2f)));
            var outside = new Point(100, canvas.Height - 3);
            Xdo(To(canvas, outside.X, outside.Y));
            Xdo(To(canvas, inside.X, inside.Y));
            Xdo(To(canvas, inside.X + 1, inside.Y));
            Assert.StartsWith(ResourceStrings.K(1220993713), Status(main, "secondaryStatusLabel"));
            Assert.EndsWith(((byte)255).ToString(ResourceStrings.K(1220993760)), Status(main, "secondaryStatusLabel"));

            Xdo(To(canvas, outside.X, outside.Y));
            Assert.Equal(string.Empty, Status(main, "secondaryStatusLabel"));
        });
    }

    [Fact]
    public void RightDragDrawsStrokesThatTheUndoAndRedoKeysStepThroughToTheirEnds()
    {
        RunProgram(new string[0], main =>
        {
            ImageLoader.GetInstance().LoadImageFile(Image("strokes.png", 200, 150));
            var canvas = Canvas(main);
            var pen = Field<CanvasRenderer>(canvas, "renderer");
            Drag(canvas, 3, 20, 20, 120, 20);
            Drag(canvas, 3, 20, 60, 120, 60);
            Assert.True(pen.CanStepBack);
            Assert.False(pen.HasMoreStrokes);

            var loader = ImageLoader.GetInstance();
            loader.HandleKeyPress(Keys.Control | Keys.Z);
            loader.HandleKeyPress(Keys.Control | Keys.Z);
            Assert.False(pen.CanStepBack);
            loader.HandleKeyPress(Keys.Control | Keys.Z);
            loader.HandleKeyPress(Keys.Control | Keys.A);
            Assert.True(pen.CanStepBack);
            Assert.True(pen.HasMoreStrokes);
            loader.HandleKeyPress(Keys.Control | Keys.A);
            loader.HandleKeyPress(Keys.Control | Keys.A);
            Assert.False(pen.HasMoreStrokes);
            loader.HandleKeyPress(Keys.Control | Keys.Z);
            Assert.True(pen.HasMoreStrokes);
        });
    }

    [Fact]
    public void LeftDragDrawsTheSelectionAndFourPointsReadyThePerspectiveThatEscClears()
    {
        RunProgram(new string[0], main =>
        {
            ImageLoader.GetInstance().LoadImageFile(Image("select.png", 200, 150));
            var canvas = Canvas(main);
            Panel<CheckBox>(main, "cropSelectionCheckBox").Checked = true;
            Drag(canvas, 1, 10, 10, 90, 50);
            Assert.Equal(4, Field<List<PointF>>(canvas, "_selectionPoints").Count);

            // F7 turns the points on; four clicks ready the panel's apply button; Esc clears them.
            Panel<CheckBox>(main, "cropSelectionCheckBox").Checked = false;
            ImageLoader.GetInstance().HandleKeyPress(Keys.F7);
            var points = Field<List<PointF>>(canvas, "perspectivePoints");
            Xdo(To(canvas, 10, 10) + "click 1 " + To(canvas, 90, 12) + "click 1 " + To(canvas, 95, 60) + "click 1 " + To(canvas, 8, 55) + "click 1");
            Assert.Equal(4, points.Count);
            Assert.True(Panel<Control>(main, "perspectiveApplyButton").Enabled);
            Assert.True(canvas.TryBuildMatrix(out var width, out var height, out _));
            Assert.InRange(width * canvas.ZoomFactor, 80, 90);
            Assert.InRange(height * canvas.ZoomFactor, 43, 50);

            // The panel's apply button warps the image to the size the points give.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Panel<Control>(main, "perspectiveApplyButton"), new object[] { EventArgs.Empty });
            Pump();
            Assert.Equal(((int)(width + 0.5f), (int)(height + 0.5f)), ((int)canvas.SourceWidth, (int)canvas.SourceHeight));

            var esc = Message.Create(canvas.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            canvas.PreProcessMessage(ref esc);
            Assert.Empty(points);
        });
    }

    [Fact]
    public void F6AndF7ToggleTheirSettingsPanelBoxes()
    {
        RunProgram(new string[0], main =>
        {
            var processedRender = Panel<CheckBox>(main, "processedRenderCheckBox");
            var perspective = Panel<CheckBox>(main, "perspectiveCheckBox");
            var (processedOn, perspectiveOn) = (processedRender.Checked, perspective.Checked);
            ImageLoader.GetInstance().HandleKeyPress(Keys.F6);
            Assert.Equal((!processedOn, perspectiveOn), (processedRender.Checked, perspective.Checked));
            ImageLoader.GetInstance().HandleKeyPress(Keys.F7);
            Assert.Equal((!processedOn, !perspectiveOn), (processedRender.Checked, perspective.Checked));
        });
    }
}
