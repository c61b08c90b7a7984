/*
 * Each test gets its image through WithImage. WithImage writes a PNG to a temp file, starts the
 * program with no arguments, opens the file through the ImageLoader singleton and hands the test
 * the main form, the focused viewer page's canvas and the path. The file is deleted afterwards,
 * even when the test fails. Menu items are clicked through their private fields, and handlers
 * without a field are invoked by name. A selection is set by filling the canvas's private point
 * list, and results are read from a bitmap the canvas renders on the UI thread. One test calls
 * ImageEffects.ApplyOrientation directly on a bitmap it builds itself.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using DirectN;
using static StartupTests;

// The Image menu's effects, Copy and Save, each run from the program's start on an image it opens:
// 40x30, the left half red, the right half blue, a white square at (2, 2) to (7, 7).
public class ImageMenuTests
{
    private static void WithImage(Action<MainForm, ImageCanvas, string> test)
    {
        // A fresh GUID name keeps runs from overwriting each other's image.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        using (var image = new Bitmap(40, 30))
        {
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(Color.Red);
                // The blue fill starts at x 20, so columns 0 to 19 are red and 20 to 39 are blue.
                // The white 6x6 square then covers columns and rows 2 through 7.
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 30);
                g.FillRectangle(Brushes.White, 2, 2, 6, 6);
            }
            image.Save(path, ImageFormat.Png);
        }
        try
        {
            RunProgram(new string[0], main =>
            {
                // LoadImageFile reports success. The board's focused card is then the page for
                // this file, and the test gets its private canvas.
                Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
                var page = (ImageViewerPage)Field<BoardControl>(main, "board").FocusedCard;
                test(main, Field<ImageCanvas>(page, "canvas"), path);
            });
        }
        finally
        {
            File.Delete(path);
        }
    }

    private static void Click(MainForm main, string item) => Field<ToolStripMenuItem>(main, item).PerformClick();

    /// <summary>
    /// The handler gets a null sender and EventArgs.Empty, which is enough for handlers that are
    /// reached by name and have no menu item field used here.
    /// </summary>
    private static void Handler(MainForm main, string name) =>
        typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });

    // The rectangle as a left drag from (x1, y1) to (x2, y2) leaves it.
    private static void Select(ImageCanvas canvas, float x1, float y1, float x2, float y2)
    {
        // The list is cleared first so an earlier selection leaves no points. The corners go in
        // drag order, starting and ending at the first corner, so x2 < x1 or y2 < y1 gives a
        // reversed drag.
        var points = Field<List<PointF>>(canvas, "_selectionPoints");
        points.Clear();
        points.AddRange(new[] { new PointF(x1, y1), new PointF(x2, y1), new PointF(x2, y2), new PointF(x1, y2) });
    }

    private static Color Pixel(ImageCanvas canvas, int x, int y)
    {
        // Each call renders a new bitmap and disposes it once it has been read, so every pixel
        // read sees the canvas as it is now.
        using var shown = canvas.GetBitmapOnUiThread();
        return shown.GetPixel(x, y);
    }

    private static Size Shown(ImageCanvas canvas)
    {
        using var shown = canvas.GetBitmapOnUiThread();
        return shown.Size;
    }

    [Fact]
    public void CropAndCropAndFillKeepTheRectangleDrawnInEitherDirection()
    {
        WithImage((main, canvas, path) =>
        {
            // This is a drag up and to the left from (25, 10) to (15, 5). The rectangle it leaves
            // spans x 15 to 25 and y 5 to 10.
            Select(canvas, 25, 10, 15, 5);
            // The image stays 40x30. Pixels inside the rectangle keep their colour (red at 16,6
            // and blue at 24,9). Pixel (26, 6) lies just right of it and was blue, but reads
            // white, so the area outside the rectangle is filled white.
            Click(main, "cropAndFillMenuItem");
            Assert.Equal(new Size(40, 30), Shown(canvas));
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 3, 3).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), Pixel(canvas, 16, 6).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, 24, 9).ToArgb());
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 26, 6).ToArgb());

            // Cropping to x 16 to 24 and y 6 to 9 gives 24 - 16 = 8 by 9 - 6 = 3. Its first pixel
            // is the red (16, 6), and (7, 2) is the blue (23, 8).
            Select(canvas, 16, 6, 24, 9);
            Click(main, "cropMenuItem");
            Assert.Equal(new Size(8, 3), Shown(canvas));
            Assert.Equal(Color.Red.ToArgb(), Pixel(canvas, 0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, 7, 2).ToArgb());
        });
    }

    [Fact]
    public void CropWithNoRectangleLeavesTheImageAndCopyWithNoneCopiesNothing()
    {
        WithImage((main, canvas, path) =>
        {
            Clipboard.Clear();
            // With no points selected, crop leaves the image at 40x30 and copy puts no image on
            // the cleared clipboard.
            Click(main, "cropMenuItem");
            Click(main, "copyMenuItem");
            Assert.Equal(new Size(40, 30), Shown(canvas));
            Assert.False(Clipboard.ContainsImage());
        });
    }

    [Fact]
    public void RotatesAndFlipsTheImage()
    {
        WithImage((main, canvas, path) =>
        {
            // The source bitmap is read before rotating. The next asserts expect the rotation to
            // replace it and dispose the old one.
            var unturned = Field<IComObject<ID2D1Bitmap1>>(canvas, "m_sourceBitmap");
            Click(main, "rotate90MenuItem");
            Assert.True(unturned.IsDisposed);
            // A clockwise turn maps (x, y) to (29 - y, x) and gives 30x40. The white square moves
            // to columns 22 to 27 and rows 2 to 7. The blue half moves to rows 20 to 39, so (5,
            // 30) is blue.
            Assert.Equal(new Size(30, 40), Shown(canvas));
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 24, 4).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, 5, 30).ToArgb());
            // Turning back counter-clockwise restores the layout, and the square is again at 2 to
            // 7.
            Click(main, "rotate90CcwMenuItem");
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 4, 4).ToArgb());
            Click(main, "flipHorizontalMenuItem");
            // A horizontal flip maps x to 39 - x. The square moves to columns 32 to 37, and (4, 4)
            // now shows the former blue (35, 4).
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 35, 4).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), Pixel(canvas, 4, 4).ToArgb());
            Click(main, "flipVerticalMenuItem");
            // A vertical flip maps y to 29 - y, so the square sits at rows 22 to 27. The size is
            // still 40x30.
            Assert.Equal(Color.White.ToArgb(), Pixel(canvas, 35, 25).ToArgb());
            Assert.Equal(new Size(40, 30), Shown(canvas));
        });
    }

    // Each flag rewrites the whole matrix, so of several flags only the last in the order
    // Rotate90CCW, Rotate90, FlipVertical, FlipHorizontal decides.
    [Fact]
    public void OrientationWithSeveralFlagsTakesTheLastMatchingOne()
    {
        using var source = new Bitmap(40, 30);
        using (var g = Graphics.FromImage(source))
            g.FillRectangle(Brushes.White, 2, 2, 6, 6);
        using var device = new ComObject<ID2D1DeviceContext6>(new ID2D1DeviceContext6(), true);
        using var bitmap = new ComObject<ID2D1Bitmap>(new ID2D1Bitmap(source), true);
        // The expected width of 30 and the white pixel at (4, 35) match a plain counter-clockwise
        // turn. That turn maps (x, y) to (y, 39 - x) and puts the square at columns 2 to 7 and
        // rows 32 to 37.
        using var turned = ImageEffects.ApplyOrientation(device, bitmap, ImageEffects.EffectType.Rotate90CCW | ImageEffects.EffectType.FlipHorizontal);
        Assert.Equal(30f, turned.GetSize().width);
        Assert.Equal(Color.White.ToArgb(), turned.Object.Pixels.GetPixel(4, 35).ToArgb());
        using var rotated = ImageEffects.ApplyOrientation(device, bitmap, ImageEffects.EffectType.Rotate90 | ImageEffects.EffectType.FlipVertical | ImageEffects.EffectType.FlipHorizontal);
        // White at (24, 4) matches a plain clockwise turn, which puts the square at columns 22 to
        // 27 and rows 2 to 7.
        Assert.Equal(Color.White.ToArgb(), rotated.Object.Pixels.GetPixel(24, 4).ToArgb());
        using var flipped = ImageEffects.ApplyOrientation(device, bitmap, ImageEffects.EffectType.FlipHorizontal | ImageEffects.EffectType.FlipVertical);
        // White at (4, 25) matches a plain vertical flip: the columns stay 2 to 7 and the rows
        // become 22 to 27.
        Assert.Equal(Color.White.ToArgb(), flipped.Object.Pixels.GetPixel(4, 25).ToArgb());
        // With no orientation flag, ApplyOrientation gives back null and no new bitmap.
        Assert.Null(ImageEffects.ApplyOrientation(device, bitmap, ImageEffects.EffectType.None));
    }

    [Fact]
    public void GrayscalesByEachStandardAndInverts()
    {
        WithImage((main, canvas, path) =>
        {
            // Each pair holds a handler name and the gray level expected at the red pixel (12,
            // 20), within 1 either way. The levels come from each standard's red weight times 255:
            // 0.299 gives 76, 0.2627 gives 67 and 0.2126 gives 54.
            foreach (var (handler, red) in new[] { ("GrayscaleBt601MenuItem_Click", 76), ("GrayscaleBt2100MenuItem_Click", 67), ("GrayscaleBt709MenuItem_Click", 54) })
            {
                // The file is reloaded before each handler, so each conversion starts from the red
                // and blue image and not from the last gray result.
                Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
                Handler(main, handler);
                Assert.InRange(Pixel(canvas, 12, 20).G, red - 1, red + 1);
            }
            // The loop ends on the BT.709 result, where red became 54. Inverting gives 255 - 54 =
            // 201, and the white square becomes black.
            Click(main, "invertMenuItem");
            Assert.Equal(Color.FromArgb(201, 201, 201).ToArgb(), Pixel(canvas, 12, 20).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), Pixel(canvas, 4, 4).ToArgb());
        });
    }

    [Fact]
    public void SharpensBlursAndFindsEdges()
    {
        WithImage((main, canvas, path) =>
        {
            // At the red and blue border, between x 19 and 20, the blur mixes the two colours, so
            // neither channel keeps its extreme value. Pixel (4, 1), one row above the white
            // square, stays pure red, so this blur does not reach across rows there.
            Click(main, "directionalBlurMenuItem");
            Assert.InRange(Pixel(canvas, 19, 20).B, 20, 235);
            Assert.InRange(Pixel(canvas, 20, 20).R, 20, 235);
            Assert.Equal(Color.Red.ToArgb(), Pixel(canvas, 4, 1).ToArgb());

            Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
            // The Gaussian blur does spread across rows. Pixel (4, 1) picks up some green from the
            // white square below it.
            Click(main, "gaussianBlurMenuItem");
            Assert.InRange(Pixel(canvas, 4, 1).G, 20, 235);

            // On gray, away from black and white, the edge steepens: 54 | 18 becomes 65 | 7.
            Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
            Click(main, "grayscaleBt709MenuItem");
            Click(main, "sharpenMenuItem");
            Assert.InRange(Pixel(canvas, 19, 20).R, 60, 80);
            Assert.InRange(Pixel(canvas, 20, 20).R, 0, 12);

            Assert.True(ImageLoader.GetInstance().LoadImageFile(path));
            // A flat red area has no edge and comes out black. The red and blue border at x 20
            // does not.
            Click(main, "edgeDetectMenuItem");
            Assert.Equal(Color.Black.ToArgb(), Pixel(canvas, 12, 20).ToArgb());
            Assert.NotEqual(Color.Black.ToArgb(), Pixel(canvas, 20, 20).ToArgb());
        });
    }

    [Fact]
    public void CopiesTheSelectedAreaToTheClipboard()
    {
        WithImage((main, canvas, path) =>
        {
            // The reversed drag leaves x 15 to 25 and y 2 to 8, which is a 10x6 copy. Copy (0, 5)
            // is the red image pixel (15, 7), and copy (9, 0) is the blue (24, 2).
            Select(canvas, 25, 8, 15, 2);
            Click(main, "copyMenuItem");
            // Mono's clipboard hands back the PNG form only.
            var png = (MemoryStream)Clipboard.GetData(ResourceStrings.K(1220995233));
            // The clipboard stream is copied into a new MemoryStream before decoding, so the
            // Bitmap reads from a stream of its own.
            using var copied = new Bitmap(new MemoryStream(png.ToArray()));
            Assert.Equal(new Size(10, 6), copied.Size);
            Assert.Equal(Color.Red.ToArgb(), copied.GetPixel(0, 5).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), copied.GetPixel(9, 0).ToArgb());
        });
    }

    // The format map's extensions are hidden strings, so every name falls back to the source's
    // format: a ".bmp" name gets PNG.
    [Fact]
    public void SavesOverTheFileAndElsewhereKeepingTheSize()
    {
        WithImage((main, canvas, path) =>
        {
            // The image is turned to 30x40 first, so the saved size shows that Save wrote the
            // edited image over the opened file.
            Click(main, "rotate90MenuItem");
            Click(main, "saveMenuItem");
            using (var saved = new ImageMagick.MagickImage(path))
            {
                Assert.Equal(30u, saved.Width);
                Assert.Equal(40u, saved.Height);
            }
            var other = Path.ChangeExtension(path, ".bmp");
            var page = (ImageViewerPage)Field<BoardControl>(main, "board").FocusedCard;
            // The page's own save method writes to a second path beside the first. That copy is
            // deleted once it has been checked.
            page.SaveImageToFile(96, other);
            using (var saved = new ImageMagick.MagickImage(other))
            {
                Assert.Equal(ImageMagick.MagickFormat.Png, saved.Format);
                Assert.Equal(30u, saved.Width);
            }
            File.Delete(other);
        });
    }

    // F6 ticks the panel's box; the render then runs on a worker and lands on the canvas (gray,
    // as a saturated image has no room for more contrast).
    [Fact]
    public void TheProcessedRenderShowsOnTheCanvas()
    {
        WithImage((main, canvas, path) =>
        {
            Click(main, "grayscaleBt709MenuItem");
            var before = Pixel(canvas, 12, 20);
            // The key goes through ImageLoader as a key press would. The render result arrives
            // later on the UI thread, so messages are pumped for up to ten seconds until the
            // processed bitmap appears.
            ImageLoader.GetInstance().HandleKeyPress(Keys.F6);
            var until = DateTime.Now.AddSeconds(10);
            while (Field<IComObject<ID2D1Bitmap1>>(canvas, "m_processedBitmap") == null && DateTime.Now < until)
                Application.DoEvents();
            Assert.NotNull(Field<IComObject<ID2D1Bitmap1>>(canvas, "m_processedBitmap"));
            Assert.NotEqual(before.ToArgb(), Pixel(canvas, 12, 20).ToArgb());
        });
    }
}
