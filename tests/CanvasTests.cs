/*
 * Each canvas test builds its own DXCanvas over a solid red 400x100 Magick image in a 200x100
 * control, so the image is twice as wide as the view and exactly as tall, and every expected zoom,
 * bound and mapped point below is worked from those two sizes. The freehand test drives a
 * FreehandTool through its stroke calls, renders the strokes into an offscreen 20x20 Direct2D
 * target and reads pixels back to tell which rows were drawn.
 */
using DirectN;
using ImageGlass.Base;
using ImageGlass.Base.Photoing.Codecs;
using ImageGlass.Base.PhotoBox;
using ImageGlass.Viewer;
using ImageMagick;

// The canvas base: fitting by zoom mode, zooming about the cursor, panning and mapping points;
// and the freehand pen's strokes stepped back and forth through CanvasRenderer.
public class CanvasTests
{
    // A 400x100 image in a 200x100 canvas.
    private static DXCanvas Canvas()
    {
        var canvas = new DXCanvas { Size = new Size(200, 100) };
        var data = new IgMagickReadData { ImageFullName = "a.png", SingleFrameImage = new MagickImage(MagickColors.Red, 400, 100) };
        // Setting the source here leaves the canvas on the Direct2D source, which the first test
        // checks before changing the zoom mode.
        canvas.SetSourceImage(new IgImgData(data));
        return canvas;
    }

    [Fact]
    public void EachZoomModeFitsTheImageAndCentresIt()
    {
        using var canvas = Canvas();
        Assert.Equal(ImageGlass.Viewer.ImageSource.Direct2D, canvas.Source);

        canvas.ZoomMode = ZoomMode.ScaleToFit;
        // Fit takes the smaller ratio, min(200/400, 100/100) = 0.5, so the image draws 200x50 and
        // is centred with (100 - 50) / 2 = 25 above it.
        Assert.Equal(0.5f, canvas.ZoomFactor);
        Assert.Equal(new RectangleF(0, 25, 200, 50), canvas.ImageDestBounds);
        canvas.ZoomMode = ZoomMode.ScaleToHeight;
        Assert.Equal(1f, canvas.ZoomFactor);
        // At zoom 1 only 200 of the 400 image pixels fit, and centring shows image columns 100 to
        // 300.
        Assert.Equal(new RectangleF(100, 0, 200, 100), canvas.ImageSourceBounds);
        canvas.ZoomMode = ZoomMode.ScaleToWidth;
        Assert.Equal(0.5f, canvas.ZoomFactor);
        canvas.ZoomMode = ZoomMode.ScaleToFill;
        // Fill takes the larger ratio, max(0.5, 1) = 1.
        Assert.Equal(1f, canvas.ZoomFactor);
        canvas.ZoomFactor = 3f;
        canvas.ZoomMode = ZoomMode.LockZoom;
        Assert.Equal(3f, canvas.ZoomFactor);

        // The mode stays in force when the canvas is resized, until the user zooms.
        canvas.ZoomMode = ZoomMode.ScaleToWidth;
        canvas.Size = new Size(100, 100);
        // ScaleToWidth is worked again for the new width: 100 / 400 = 0.25.
        Assert.Equal(0.25f, canvas.ZoomFactor);
        canvas.ZoomToPoint(2f, new Point(50, 50), false);
        canvas.Size = new Size(200, 100);
        // The ZoomToPoint call above counts as the user zooming, so this resize keeps 2 instead of
        // refitting to the width.
        Assert.Equal(2f, canvas.ZoomFactor);

        canvas.SetSourceImage(null);
        Assert.Equal(ImageGlass.Viewer.ImageSource.Null, canvas.Source);
    }

    [Fact]
    public void ZoomKeepsThePointUnderTheCursorAndPanningStopsAtTheEdges()
    {
        using var canvas = Canvas();
        canvas.ZoomMode = ZoomMode.ScaleToHeight;
        var zoomEvents = 0;
        canvas.OnZoomChanged += (s, e) => zoomEvents++;
        var cursor = new Point(50, 40);
        // At zoom 1 with source columns starting at 100, control x 50 maps to image x 150, and y
        // stays 40.
        Assert.Equal(new PointF(150, 40), canvas.PointToImage(cursor));
        Assert.Equal(new PointF(50, 40), canvas.ImageToPoint(new PointF(150, 40)));

        canvas.ZoomToPoint(2f, cursor, true);
        Assert.Equal(2f, canvas.ZoomFactor);
        Assert.Equal(new PointF(150, 40), canvas.PointToImage(cursor));
        // One wheel notch of 120 takes the factor from 2 to 2.2, and the point under the cursor
        // stays at (150, 40).
        canvas.ZoomByDeltaToPoint(120, cursor, true);
        Assert.Equal(2.2f, canvas.ZoomFactor, 3);
        Assert.Equal(150f, canvas.PointToImage(cursor).X, 3);
        Assert.Equal(40f, canvas.PointToImage(cursor).Y, 3);
        // Only the two zooms made after the handler was attached are counted, so setting ZoomMode
        // above adds nothing.
        Assert.Equal(2, zoomEvents);

        // Zoom stays within its limits.
        canvas.ZoomToPoint(5000f, cursor, true);
        Assert.Equal(canvas.MaxZoom, canvas.ZoomFactor);
        canvas.ZoomToPoint(2f, cursor, true);

        // Panning left brings the image's left part into view, by the distance in control pixels.
        canvas.PanLeft(30, true);
        // At zoom 2 a pan of 30 control pixels is 15 image pixels, so the point under the cursor
        // goes from 150 to 135; the pan up of 10 below likewise gives 40 - 5 = 35.
        Assert.Equal(135f, canvas.PointToImage(cursor).X, 3);
        canvas.PanUp(10, true);
        Assert.Equal(35f, canvas.PointToImage(cursor).Y, 3);
        canvas.PanLeft(10000, true);
        canvas.PanUp(10000, true);
        Assert.Equal(new PointF(0, 0), canvas.PointToImage(Point.Empty));
        canvas.PanRight(10000, true);
        canvas.PanDown(10000, true);
        // At zoom 2 the view covers 100x50 image pixels, so when panned to the far corner it
        // starts at 400 - 100 = 300 and 100 - 50 = 50.
        Assert.Equal(new RectangleF(300, 50, 100, 50), canvas.ImageSourceBounds);
        Assert.Equal(Color.FromArgb(255, 255, 0, 0), canvas.GetColorAtRenderTarget(350, 60));
    }

    private static readonly RectangleF Area = new RectangleF(0, 0, 20, 20);

    private static void Stroke(CanvasRenderer pen, float y)
    {
        // The cursor is created and disposed before each stroke, at scale 1, with the stroke area
        // equal to the view area.
        pen.CreateCursor(1f)?.Dispose();
        // Each stroke is a horizontal line across the 20 pixel area at row y, drawn with the right
        // button; the checks below expect it in red.
        pen.BeginStroke(Area, Area, 1f, new PointF(2, y), Keys.None, MouseButtons.Right);
        pen.ExtendStroke(Area, Area, 1f, new PointF(18, y), Keys.None, MouseButtons.Right);
        pen.EndStroke(new PointF(18, y), Keys.None, MouseButtons.None, 1f);
    }

    // Which of the rows 5, 10 and 15 of the drawn strokes are red.
    private static string RedRows(CanvasRenderer pen)
    {
        using var graphics = new D2Phap.D2DGraphics();
        using var target = graphics.DeviceContext.CreateCompatibleRenderTarget(new D2D_SIZE_F(20, 20));
        target.BeginDraw();
        pen.DrawStrokesToTarget(target, graphics.D2DFactory, Area, Area, 1f);
        target.EndDraw();
        using var bitmap = target.GetBitmap();
        var bytes = ID2D1Bitmap1Extensions.GetD2DImageBytes(bitmap, graphics.DeviceContext, out _, out _, out var pitch);
        var rows = "";
        foreach (var y in new[] { 5, 10, 15 })
            rows += bytes[y * pitch + 10 * 4 + 2] == 255 && bytes[y * pitch + 10 * 4 + 3] == 255 ? y + " " : "";
        return rows.Trim();
    }

    [Fact]
    public void FreehandStrokesAreDrawnAndSteppedBackAndForth()
    {
        CanvasRenderer pen = new FreehandTool();
        pen.SetPen(4f, Color.Black, Color.Red, Color.White);
        var changes = 0;
        pen.AddChangedHandler((s, e) => changes++);

        Stroke(pen, 5);
        Stroke(pen, 15);
        // After two strokes both rows are drawn; HasMoreStrokes is false because nothing has been
        // stepped back yet.
        Assert.Equal("5 15", RedRows(pen));
        Assert.True(pen.CanStepBack);
        Assert.False(pen.HasMoreStrokes);

        pen.StepBack();
        Assert.Equal("5", RedRows(pen));
        Assert.True(pen.HasMoreStrokes);
        pen.StepForward();
        Assert.Equal("5 15", RedRows(pen));
        pen.StepForward();
        // A second StepForward, with nothing left to bring back, leaves the drawing as it was.
        Assert.Equal("5 15", RedRows(pen));

        // A new stroke after a step back drops the stroke that could have come back.
        pen.StepBack();
        Stroke(pen, 10);
        Assert.Equal("5 10", RedRows(pen));
        Assert.False(pen.HasMoreStrokes);

        pen.StepBack();
        pen.StepBack();
        // The third StepBack comes after both strokes are already gone, so it has nothing to take
        // back.
        pen.StepBack();
        Assert.Equal("", RedRows(pen));
        Assert.False(pen.CanStepBack);
        // Three changes for each of the three strokes, plus five, one for each step that had a
        // stroke to move; the second StepForward and the last StepBack move none.
        Assert.Equal(3 * 3 + 5, changes);

        pen.Release();
        Assert.False(pen.HasMoreStrokes);
    }
}
