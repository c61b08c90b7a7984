/*
 * Hosts an image canvas inside a page and connects it to the shared image loader, which receives
 * every status message, progress value, zoom status and image detail. LoadImage hands a Magick
 * image to the canvas. Commands, tone previews, effects and perspective distortion then change the
 * canvas source, and each one can start a background local-contrast render of the cached bitmap.
 * Renders and distortions raise a static transforming counter. WaitForRendering polls that
 * counter, so commands that call it wait until no instance is transforming. Saving converts the
 * canvas bitmap through an in-memory BMP into a Magick image and reapplies the original format
 * settings before writing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ImageGlass.Base;
using ImageGlass.Base.Photoing.Codecs;
using ImageGlass.Base.PhotoBox;
using ImageGlass.Viewer;
using ImageMagick;

#region ImageViewerPage

/// <summary>
/// The page holds one ImageCanvas created in InitializeComponent, and nearly every method sends its
/// work to that canvas and reports through ImageLoader.GetInstance().
/// </summary>
public sealed class ImageViewerPage : HolderBase
{
    /// <summary>
    /// Null when no image is loaded, and also after LoadImage is called with an empty path or a
    /// null image. It supplies the default name in ShowSaveDialog and the target of
    /// SaveCurrentImage.
    /// </summary>
    private string _imagePath;
    private ImageDetailInfo imageInfo;
    /// <summary>
    /// Guards Canvas_ImageMouseMove against re-entry while a status message is being built.
    /// </summary>
    private bool _isImgPositionUpdating;
    private IContainer components;
    private ImageCanvas canvas;

    #region Rendering & saving state

    /// <summary>
    /// Static, so all pages share one lock, and only one background render can run at a time across
    /// every instance.
    /// </summary>
    private static readonly object renderLock = new object();

    /// <summary>
    /// Static counter, raised by GetProcessedImage and ApplyDistortion and lowered in their finally
    /// blocks. Any value other than zero means some instance is transforming.
    /// </summary>
    private static volatile int _transformCount = 0;
    /// <summary>
    /// Determines whether an image is being rendered.
    /// </summary>
    public static bool IsRendering()
    {
        // CompareExchange with 0 and 0 writes 0 only when the value is already 0, so it leaves the
        // counter unchanged and returns an atomic read of it.
        return Interlocked.CompareExchange(ref _transformCount, 0, 0) != 0;
    }

    /// <summary>
    /// Static counter of saves in progress, raised and lowered around SaveImage in SaveImageToFile.
    /// </summary>
    private static volatile int _saveCount = 0;
    /// <summary>
    /// Determines whether photo is saving to a file.
    /// </summary>
    /// <returns></returns>
    public bool IsSaving()
    {
        // An instance method, but it reads the static counter, so it reports a save running on any
        // page.
        return Interlocked.CompareExchange(ref _saveCount, 0, 0) != 0;
    }


    #region Settings

    /// <summary>
    /// These settings read their values from the loader's queries of the same meaning. Each
    /// getter calls the loader singleton every time, so values are never cached.
    /// </summary>
    private bool IsWheelFlipped => ImageLoader.GetInstance().IsWheelFlipped();
    private bool PerspectiveOn => ImageLoader.GetInstance().IsPerspectiveOn();
    private bool ProcessedRenderOn => ImageLoader.GetInstance().IsProcessedRenderOn();
    private bool TonePreviewOn => ImageLoader.GetInstance().IsTonePreviewOn();
    private bool SelectionEnabled => ImageLoader.GetInstance().IsCropSelectionOn();
    private EffectSettings PaperSize => ImageLoader.GetInstance().GetPaperSize();
    private float PaperDensity => ImageLoader.GetInstance().GetPaperDensity();
    private bool SwapAxes => ImageLoader.GetInstance().IsPaperSwapped();
    private float PenWidth => ImageLoader.GetInstance().GetPenWidth();
    private Color PrimaryColor => ImageLoader.GetInstance().GetPrimaryColor();
    private Color SecondaryColor => ImageLoader.GetInstance().GetSecondaryColor();
    private Color TertiaryColor => ImageLoader.GetInstance().GetTertiaryColor();


    #endregion

    #endregion

    #region Properties

    public string GetImagePath()
    {
        return _imagePath;
    }

    #endregion

    #region Static & Public Methods

    /// <summary>
    /// Reset <see cref="_transformCount"/> to zero.
    /// </summary>
    public static void ResetRenderingCount()
    {
        // Forces the shared counter to zero, whatever work it is still counting.
        Interlocked.Exchange(ref _transformCount, 0);
    }


    #endregion

    public ImageViewerPage()
    {
        // Must run first, because it creates the canvas that the handlers and ApplyViewerSettings
        // below use.
        InitializeComponent();

        MouseWheel += ImageViewerPage_MouseWheel;
        ApplyViewerSettings();

        canvas.DragDrop += Canvas_DragDrop;
        canvas.DragEnter += Canvas_DragEnter;
        canvas.DragOver += Canvas_DragOver;
        canvas.MouseDoubleClick += Canvas_MouseDoubleClick;
        canvas.ImageMouseMove += Canvas_ImageMouseMove;

        // Must stay sorted ascending. ShowZoomFactor finds the step by looking for the
        // first level above the current factor.
        canvas.ZoomLevels = new float[]
        {
                0.018f,
                0.02f,
                0.03f,
                0.04f,
                0.05f,
                0.07f,
                0.1f,
                0.125f,
                0.15f,
                0.1667f,
                0.2f,
                0.25f,
                0.3f,
                0.3333f,
                0.4f,
                0.5f,
                0.625f,
                0.6667f,
                0.833f,
                1f,
                1.3333f,
                1.6667f,
                2f,
                2.5f,
                3f,
                3.5f,
                4f,
                5f,
                6f,
                7f,
                8f,
                10f,
                12f,
                16f,
                32f,
                64f
        };

        // Subscribed after ZoomLevels is assigned, so ShowZoomFactor always finds a level table to
        // search.
        canvas.OnZoomChanged += Canvas_OnZoomChanged;
    }

    #region Image mouse event

    private void Canvas_ImageMouseMove(object? sender, ImageMouseEventArgs e)
    {
        // Nothing is sampled while the canvas is processing or the FPS check is on. Moves that
        // arrive during an update are dropped, not queued.
        if (_isImgPositionUpdating || canvas.isProcessing || canvas.CheckFPS)
            return;

        _isImgPositionUpdating = true;

        // Only points inside the source bounds are sampled. The message gives X and Y, then the R,
        // G, B and A channels, each in the same numeric format.
        if (canvas.ImageSourceBounds.Contains(e.ImageX, e.ImageY))
        {
            var sampleColor = canvas.GetColorAtRenderTarget(e.ImageX, e.ImageY);
            var colorFormat = ResourceStrings.K(1220993760);
            ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220993713)
                + e.ImageX.ToString(ResourceStrings.K(1220993616))
                + ResourceStrings.K(1220993668)
                + e.ImageY.ToString(ResourceStrings.K(1220993616))
                + ResourceStrings.K(1220993679)
                + sampleColor.R.ToString(colorFormat)
                + sampleColor.G.ToString(colorFormat)
                + sampleColor.B.ToString(colorFormat)
                + sampleColor.A.ToString(colorFormat));
        }
        else
        {
            // Clears the pixel readout when the pointer leaves the image.
            ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
        }

        _isImgPositionUpdating = false;
    }

    #endregion

    #region Zooming

    private void Canvas_OnZoomChanged(object? sender, ZoomEventArgs e)
    {
        ShowZoomFactor();
        canvas.UpdateCursorOnUi();
    }

    private void ShowZoomFactor()
    {
        // Stays -1 when the factor is below the first level. For example, 0.01 is below 0.018, so
        // the first test hits at i = 0 and gives 0 - 1.
        var zoomLevelIndex = -1;

        for (var i = 0; i < canvas.ZoomLevels.Length; i++)
        {
            // Picks the last level not above the factor. A factor of 1.0 first meets 1.3333 at
            // index 20, so the index is 19, the 1f entry. A factor of 1.5 also gives 20.
            if (canvas.ZoomLevels[i] > canvas.ZoomFactor)
            {
                zoomLevelIndex = i - 1;
                break;
            }

            // When no level is larger, as at exactly 64 or above, the index becomes the last one,
            // 35.
            if (i == canvas.ZoomLevels.Length - 1)
            {
                zoomLevelIndex = canvas.ZoomLevels.Length - 1;
                break;
            }
        }

        // The loader receives both the step index and the exact factor, because free zooming can
        // leave the factor between two steps.
        ImageLoader.GetInstance().SetZoomStatus(zoomLevelIndex, canvas.ZoomFactor);

        // Factors below 1 use one number format and factors of 1 or more use another, so small
        // zooms can show a different precision.
        var zoomText = (canvas.ZoomFactor * 100f).ToString(ResourceStrings.K(1220993094)) + ResourceStrings.K(1220993097);
        if (canvas.ZoomFactor >= 1f)
        {
            zoomText = (canvas.ZoomFactor * 100f).ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993097);
        }

        ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220993105) + zoomText);
    }

    internal float SetZoomLevelIndex(int zoomLevelIndex)
    {
        // The index is clamped to the table. For example, -3 becomes 0 and sets 0.018, and 40
        // becomes 35 and sets 64.
        if (zoomLevelIndex < 0)
            zoomLevelIndex = 0;

        if (zoomLevelIndex >= canvas.ZoomLevels.Length)
            zoomLevelIndex = canvas.ZoomLevels.Length - 1;

        canvas.ZoomFactor = canvas.ZoomLevels[zoomLevelIndex];

        return canvas.ZoomFactor;
    }

    #endregion

    #region Display image

    /// <summary>
    /// Set display image source
    /// </summary>
    internal void LoadImage(string? imageFile, MagickImage? image, ImageDetailInfo? imgInfo)
    {
        // check for NULL values
        if (String.IsNullOrEmpty(imageFile) || image == null)
        {
            // With no path or no image, the canvas source, the loader detail, progress and both
            // messages are all reset before returning.
            _imagePath = null;
            canvas.SetSourceImage(null);
            canvas.Text = ResourceStrings.K(1220993768);
            ImageLoader.GetInstance().SetImageDetail(null);

            ImageLoader.GetInstance().SetProgress(0);
            ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
            ImageLoader.GetInstance().RefreshStatusText();
            return;
        }

        // The path and the detail are stored before the canvas is touched, because PreviewTone
        // further down writes its sizes into imageInfo.
        _imagePath = imageFile;
        imageInfo = imgInfo;
        ImageLoader.GetInstance().SetImageDetail(imageInfo);

        var imageData = new IgMagickReadData()
        {
            ImageFullName = imageFile,
            Extension = Path.GetExtension(imageFile),
            SingleFrameImage = image
        };

        canvas.Text = string.Empty;

        // Refresh and crop clearing run before SetSourceImage, so no crop points from the last
        // image stay on the new one.
        canvas.RefreshBitmap(true, true);
        canvas.ClearCropPoints();

        var imgData = new IgImgData(imageData);
        canvas.SetSourceImage(imgData);

        // Progress is set to 60 before the optional tone preview and render.
        ImageLoader.GetInstance().SetProgress(60);

        // PreviewTone blocks in WaitForRendering while another transform is counted.
        if (TonePreviewOn)
        {
            PreviewTone();
        }

        if (ProcessedRenderOn)
        {
            // The render runs on a pool thread, so the SetProgress(0) below can run before that
            // task reports 30.
            RenderImageInBackground(string.Empty, false);
        }

        ImageLoader.GetInstance().SetProgress(0);

        // Forces a full collection after the new source replaces the old one.
        GC.Collect();
    }

    /// <summary>
    /// Renders the processed image on a background task.
    /// </summary>
    internal void RenderImageInBackground(string filePath, bool singleTry)
    {
        // Without a source there is nothing to render.
        if (canvas.Source == ImageGlass.Viewer.ImageSource.Null)
            return;

        // WaitForRendering runs on the calling thread and may block it for up to about 15 seconds.
        // When it gives up, no render starts.
        if (!ProcessedRenderOn || WaitForRendering())
            return;

        Task.Run(() =>
        {
            var lockTaken = false;
            // With 150 tries and a 50 ms TryEnter each, a task gives up after about 7.5 seconds of
            // waiting for renderLock.
            var retryCount = 150;

            try
            {
                // With singleTry set, the loop condition ends the task after one failed lock
                // attempt, because continue jumps straight to the while test.
                do
                {
                    retryCount--;
                    if (retryCount < 0)
                        return;

                    // lockTaken is false at each TryEnter, since it is reset after every Exit
                    // below.
                    Monitor.TryEnter(renderLock, 50, ref lockTaken);
                    if (!lockTaken)
                        continue;

                    ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993586));
                    canvas.messageText = ResourceStrings.K(1220993557);
                    canvas.Refresh();
                    ImageLoader.GetInstance().SetProgress(30);
                    // The processed-render and tone-preview options are disabled while the bitmap
                    // is processed and enabled again after the lock is released.
                    ImageLoader.GetInstance().SetProcessedRenderEnabled(false);
                    ImageLoader.GetInstance().SetTonePreviewEnabled(false);

                    var stopwatch = new Stopwatch();
                    stopwatch.Restart();

                    // Returns null when the canvas has no usable cached bitmap. In that case only
                    // the message and progress are cleared.
                    var processedImg = GetProcessedImage();
                    ImageLoader.GetInstance().SetProgress(80);
                    canvas.messageText = string.Empty;

                    if (processedImg != null)
                    {
                        canvas.ApplyProcessedBitmap(filePath, processedImg);
                    }

                    canvas.Refresh();
                    ImageLoader.GetInstance().SetProgress(0);
                    stopwatch.Stop();

                    // The lock is released before the options are enabled again and the messages
                    // are shown. lockTaken is then cleared so the finally block does not release
                    // it a second time.
                    Monitor.Exit(renderLock);
                    lockTaken = false;

                    ImageLoader.GetInstance().SetProcessedRenderEnabled(true);
                    ImageLoader.GetInstance().SetTonePreviewEnabled(true);

                    // Converts ticks to milliseconds. For example, 2,500,000 ticks at a frequency
                    // of 10,000,000 give 250 ms.
                    var elapsedMs = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;

                    // ProcessedRenderOn is read again here, after the options are enabled again,
                    // so the final message matches the setting at that moment.
                    if (ProcessedRenderOn)
                    {
                        ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993652));
                        ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220993605)
                            + elapsedMs.ToString(ResourceStrings.K(1220993616))
                            + ResourceStrings.K(1220993627));
                        return;
                    }

                    ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993708));
                    return;
                } while (!singleTry);
            }
            finally
            {
                // Here only when an exception left the lock held, since the normal path releases
                // it and clears the flag.
                if (lockTaken)
                {
                    Monitor.Exit(renderLock);
                }
            }
        });
    }

    private Bitmap? GetProcessedImage()
    {
        // A missing bitmap, or one whose pixel format is Undefined or DontCare, produces no
        // processed image.
        if (canvas.GetCachedBitmap() == null
            || canvas.GetCachedBitmap().PixelFormat == PixelFormat.Undefined
            || canvas.GetCachedBitmap().PixelFormat == PixelFormat.DontCare)
            return null;

        var sourceImg = canvas.GetCachedBitmap();

        try
        {
            // Raising the shared counter makes any WaitForRendering caller wait while the filter
            // runs.
            Interlocked.Increment(ref _transformCount);

            // The clone gives a target of the same size and format, which the filter fills from
            // sourceImg.
            var processedImg = (Bitmap)sourceImg.Clone();
            // Mode, radius and strength are read from the loader at call time, so each render uses
            // the current settings.
            BitmapRenderer.LocalContrast.Apply(null, ImageLoader.GetInstance().GetProcessingMode(), sourceImg, processedImg, ImageLoader.GetInstance().GetProcessingRadius(), ImageLoader.GetInstance().GetProcessingStrength(), 0, 1);

            return processedImg;
        }
        finally
        {
            // Runs even when Clone or Apply throws, so a failure does not leave the counter
            // raised.
            Interlocked.Decrement(ref _transformCount);
        }
    }

    #endregion

    #region Viewer settings

    internal void ApplyViewerSettings()
    {
        // Pushes every loader setting onto the canvas. Call it again after settings change,
        // because the canvas keeps its own copies.
        canvas.SetProcessedRender(ProcessedRenderOn);
        canvas.SetPerspectiveActive(PerspectiveOn);
        // The density is stored on the canvas and also scales the paper size below.
        canvas.paperDensity = PaperDensity;

        // The table sizes are divided by 254, which suggests tenths of a millimetre, and scaled by
        // PaperDensity. For example, 2100 / 254 × 96 ≈ 793.7.
        var width = PaperSizeTable.Sizes[(int)PaperSize].Width / 254f * PaperDensity;
        var height = PaperSizeTable.Sizes[(int)PaperSize].Height / 254f * PaperDensity;
        // PaperSize is cast to int to index the size table, so its values must match the table
        // order.
        canvas.paperSize = new SizeF(width, height);

        canvas.swapAxes = SwapAxes;
        canvas.SetRendererStyle(PenWidth, PrimaryColor, SecondaryColor, TertiaryColor);
        canvas.SetTonePreview(TonePreviewOn);
        canvas.EnableSelection = SelectionEnabled;
    }

    internal void CopySelectionToClipboard()
    {
        canvas.CopyToClipboard();
    }

    internal void SetStrokeAlpha(int alpha)
    {
        canvas.SetStrokeAlpha(alpha);
    }

    internal void UpdatePenCursor(bool drawing)
    {
        canvas.UpdateCursor(drawing);
    }

    internal void SetFpsCheck(bool isOn)
    {
        canvas.CheckFPS = isOn;
        canvas.Refresh();
    }

    /// <summary>
    /// Specifies the zoom mode.
    /// </summary>
    /// <param name="mode"></param>
    internal void SetZoomMode(ZoomMode mode)
    {
        canvas.ZoomMode = mode;
    }

    /// <summary>
    /// Sets the background color (we name it as canvas) of the player.
    /// </summary>
    /// <param name="color"></param>
    internal void SetBackColor(Color color)
    {
        canvas.BackColor = color;
    }

    #endregion

    #region Commands

    internal void ExecuteCommand(string command)
    {
        if (canvas.Source == ImageGlass.Viewer.ImageSource.Null)
            return;

        // Each command is compared against a resource string. An unknown command does nothing.
        if (command == ResourceStrings.K(1220993755))
        {
            // All branches except commit and stroke undo or redo first wait for running transforms
            // and skip the command if the wait gives up.
            if (WaitForRendering())
                return;

            // Clears the canvas bitmaps and redraws, then starts a new processed render when that
            // option is on.
            canvas.ClearBitmapsAndRedraw();

            if (ProcessedRenderOn)
                RenderImageInBackground(string.Empty, false);

            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993954));
        }
        else if (command == ResourceStrings.K(1220993844))
        {
            if (WaitForRendering())
                return;

            canvas.ApplyToneToSource();
            // Adding 0.9999 and truncating rounds up any fraction of at least 0.0001. For example,
            // 800.2 becomes 801, while 800.0 stays 800.
            imageInfo.OriWidth = (uint)(canvas.SourceWidth + 0.9999f);
            imageInfo.OriHeight = (uint)(canvas.SourceHeight + 0.9999f);
            ImageLoader.GetInstance().SetImageDetail(imageInfo);

            if (ProcessedRenderOn)
                RenderImageInBackground(string.Empty, false);

            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993979));
        }
        else if (command == ResourceStrings.K(1220993798))
        {
            if (WaitForRendering())
                return;

            // The perspective box stays disabled for the whole refresh-and-measure step and is
            // enabled again at the end. An exception in between would leave it disabled.
            ImageLoader.GetInstance().SetPerspectiveCheckEnabled(false);
            // The stored sizes are read from the canvas bitmap only after this refresh and the
            // auto zoom.
            canvas.RefreshBitmap(false, true);

            if (ProcessedRenderOn)
                RenderImageInBackground(string.Empty, false);

            // Auto zoom runs before the size is read. The processed render started above continues
            // on its own thread.
            ImageLoader.GetInstance().ApplyAutoZoom(true);

            imageInfo.OriWidth = (uint)(canvas.GetBitmapSize().width + 0.9999);
            imageInfo.OriHeight = (uint)(canvas.GetBitmapSize().height + 0.9999);
            ImageLoader.GetInstance().SetImageDetail(imageInfo);
            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993938));
            ImageLoader.GetInstance().SetPerspectiveCheckEnabled(true);
        }
        else if (command == ResourceStrings.K(1220993820))
        {
            if (WaitForRendering())
                return;

            ImageLoader.GetInstance().SetPerspectiveCheckEnabled(false);

            var stopwatch = new Stopwatch();
            stopwatch.Restart();
            // Runs on the calling thread. The stopwatch therefore measures the whole distortion,
            // including the DoEvents pump inside it.
            var isSuccess = ApplyDistortion();
            stopwatch.Stop();

            // Ticks are converted to milliseconds as in RenderImageInBackground. The elapsed time
            // is shown only on success, and failure shows a message instead.
            var elapsedMs = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;

            if (isSuccess)
            {
                ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220994027)
                    + elapsedMs.ToString(ResourceStrings.K(1220993616))
                    + ResourceStrings.K(1220993627));
            }
            else
            {
                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993988));
            }

            ImageLoader.GetInstance().ApplyAutoZoom(true);
            ImageLoader.GetInstance().SetPerspectiveCheckEnabled(true);
        }
        else if (command == ResourceStrings.K(1220993909))
        {
            // Commit skips WaitForRendering and applies the pending bitmap straight away. The
            // detail sizes then follow the new source size.
            canvas.CommitPendingBitmap();
            imageInfo.OriWidth = (uint)(canvas.SourceWidth + 0.9999f);
            imageInfo.OriHeight = (uint)(canvas.SourceHeight + 0.9999f);
            ImageLoader.GetInstance().SetImageDetail(imageInfo);

            if (ProcessedRenderOn)
                RenderImageInBackground(string.Empty, false);

            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220994015));
            ImageLoader.GetInstance().ApplyAutoZoom(true);
        }
        else if (command == ResourceStrings.K(1220993856))
        {
            // Stroke undo and redo go straight to the canvas, with no wait and no render.
            canvas.StepBackStrokes();
        }
        else if (command == ResourceStrings.K(1220993875))
        {
            canvas.StepForwardStrokes();
        }
    }

    private bool ApplyDistortion()
    {
        // Stays false if TryBuildMatrix fails or any step throws.
        var isSuccess = false;

        try
        {
            Interlocked.Increment(ref _transformCount);
            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993078));

            // The matrix and the fractional output size come from the canvas, and all three are
            // used only when it returns true.
            isSuccess = canvas.TryBuildMatrix(out var width, out var height, out var matrix);

            if (isSuccess)
            {
                canvas.RefreshBitmap(false, true);
                canvas.messageText = ResourceStrings.K(1220993078);
                canvas.Refresh();
                // Lets the queued repaint and the message show before the blocking distortion
                // begins.
                Application.DoEvents();

                // Rounds to the nearest pixel. For example, 799.5 becomes 800, and 799.4 becomes
                // 799.
                var targetWidth = (int)(width + 0.5f);
                var targetHeight = (int)(height + 0.5f);
                canvas.RenderDistortedImage(matrix, targetWidth, targetHeight);

                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993035));
            }
            else
            {
                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993048));
            }
        }
        catch (Exception ex)
        {
            // Any exception is reported with its message and turned into a false result, so
            // ExecuteCommand still runs auto zoom and enables the perspective option again.
            isSuccess = false;
            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993143) + ex.Message);
        }
        finally
        {
            // Always restores the cursor, clears the canvas message and lowers the shared counter,
            // whatever the outcome.
            Cursor = Cursors.Default;
            canvas.messageText = string.Empty;
            canvas.Invalidate();
            Interlocked.Decrement(ref _transformCount);
        }

        return isSuccess;
    }

    internal void PreviewTone()
    {
        if (WaitForRendering())
            return;

        // The zoom mode switches to ScaleToWidth before the tone is applied, so the previewed
        // result is shown at width.
        canvas.SetZoomMode(ZoomMode.ScaleToWidth, false, false);
        canvas.ApplyToneIfPreviewed(false);

        if (ProcessedRenderOn)
        {
            RenderImageInBackground(string.Empty, false);
        }

        imageInfo.OriWidth = (uint)(canvas.SourceWidth + 0.9999f);
        imageInfo.OriHeight = (uint)(canvas.SourceHeight + 0.9999f);
        ImageLoader.GetInstance().SetImageDetail(imageInfo);
    }

    internal void ApplyEffect(ImageEffects.EffectType effectType)
    {
        if (WaitForRendering())
            return;

        // Same order as PreviewTone: fit to width, apply the effect, start a render, then store
        // the new source size.
        canvas.SetZoomMode(ZoomMode.ScaleToWidth, false, false);
        canvas.ApplyEffect(effectType);

        if (ProcessedRenderOn)
        {
            RenderImageInBackground(string.Empty, false);
        }

        // Sizes are rounded up in the same way as in ExecuteCommand.
        imageInfo.OriWidth = (uint)(canvas.SourceWidth + 0.9999f);
        imageInfo.OriHeight = (uint)(canvas.SourceHeight + 0.9999f);
        ImageLoader.GetInstance().SetImageDetail(imageInfo);
    }

    /// <summary>
    /// Polls every 50 ms for up to 301 tries, about 15 seconds, while any render or distortion
    /// holds the transforming counter. It returns true when it gives up, so callers skip their
    /// work, and false once nothing is transforming. It never checks the saving counter.
    /// </summary>
    private bool WaitForRendering()
    {
        // wait for the rendering progress
        var retryMax = 300;

        // Only the transforming counter is polled. The thread sleeps between checks, so a caller
        // on the UI thread stays blocked until this returns.
        while (IsRendering())
        {
            // The number shown counts down from 100 and drops by one every three polls, about
            // every 150 ms.
            ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220994583) + (retryMax / 3));
            Thread.Sleep(50);

            retryMax--;
            if (retryMax < 0)
            {
                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220994676));
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Mouse Wheel

    /// <summary>
    /// Zoom in/out or pan up/down/left/right
    /// </summary>
    private void ImageViewerPage_MouseWheel(object? sender, MouseEventArgs e)
    {
        // mouse action
        var mouseActionKey = ModifierKeys switch
        {
            Keys.Shift => WheelTarget.Shift,
            Keys.Alt => WheelTarget.Alt,
            Keys.Control => WheelTarget.Control,
            _ => WheelTarget.None,
        };


        // ModifierKeys must match a single key exactly. A combination such as Shift+Control falls
        // to WheelTarget.None and gets the action for no modifier.
        WheelAction mouseAction;
        // The flipped layout swaps the roles. With no modifier the wheel pans, and Alt zooms.
        if (IsWheelFlipped)
        {
            mouseAction = mouseActionKey switch
            {
                WheelTarget.None => WheelAction.Pan,
                WheelTarget.Control => WheelAction.PanLeftRight,
                WheelTarget.Shift => WheelAction.PanMore,
                WheelTarget.Alt => WheelAction.Zoom,
                _ => WheelAction.NoAction,
            };
        }
        else
        {
            mouseAction = mouseActionKey switch
            {
                WheelTarget.None => WheelAction.Zoom,
                WheelTarget.Control => WheelAction.Pan,
                WheelTarget.Shift => WheelAction.PanLeftRight,
                WheelTarget.Alt => WheelAction.PanMore,
                _ => WheelAction.NoAction,
            };
        }

        // The wheel delta is added to a share of PanDistance. If PanDistance were 40, a delta of
        // 120 would pan 130 for Pan and PanLeftRight, and 280 for PanMore.
        switch (mouseAction)
        {
            case WheelAction.Zoom:
                canvas.ZoomByDeltaToPoint(e.Delta, e.Location, true);
                return;


            case WheelAction.Pan:
                if (e.Delta > 0)
                {
                    // A positive delta, wheel away from the user, pans up or left. A negative
                    // delta is made positive and pans down or right.
                    canvas.PanUp(e.Delta + canvas.PanDistance / 4f, true);
                }
                else
                {
                    canvas.PanDown(Math.Abs(e.Delta) + canvas.PanDistance / 4f, true);
                }
                return;


            case WheelAction.PanMore:
                if (e.Delta > 0)
                {
                    canvas.PanUp(e.Delta + canvas.PanDistance * 4f, true);
                }
                else
                {
                    canvas.PanDown(Math.Abs(e.Delta) + canvas.PanDistance * 4f, true);
                }
                return;


            case WheelAction.PanLeftRight:
                if (e.Delta > 0)
                {
                    canvas.PanLeft(e.Delta + canvas.PanDistance / 4f, true);
                }
                else
                {
                    canvas.PanRight(Math.Abs(e.Delta) + canvas.PanDistance / 4f, true);
                }
                return;
        }
    }

    #endregion

    #region Drap and drop

    private void Canvas_DragEnter(object? sender, DragEventArgs e)
    {
        // Sets the drag preview to a link image with a message whose token is filled in by the
        // drag framework.
        e.DropImageType = DropImageType.Link;
        e.Message = string.Format(ResourceStrings.K(1220993188));
        e.MessageReplacementToken = ResourceStrings.K(1220993201);
    }

    private void Canvas_DragDrop(object? sender, DragEventArgs e)
    {
        // Only file drops are handled. Any other data is ignored.
        if (e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
            return;

        var paths = e.Data.GetData(DataFormats.FileDrop, false) as string[];
        if (paths == null)
            return;

        // Only the first dropped path is opened, after environment variables in it are expanded.
        var file = Environment.ExpandEnvironmentVariables(paths[0]);

        ImageLoader.GetInstance().LoadImageFile(file);
    }

    /// <summary>
    /// Highlight and unhighlight effect when dragging items and hover on the canvas
    /// </summary>
    private void Canvas_DragOver(object? sender, DragEventArgs e)
    {
        try
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
                return;


            if (e.Data.GetData(DataFormats.FileDrop, false) is not string[] paths)
                return;


            var file = paths[0];


            // Move is chosen when the source allows it, and Copy otherwise. Any exception from
            // reading the data is swallowed.
            if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
        catch { }
    }

    #endregion

    #region Mouse interaction & pan/zooming

    private void Canvas_MouseEnter(object? sender, EventArgs e)
    {
        canvas.UpdateCursorOnUi();
    }

    private void Canvas_MouseDoubleClick(object? sender, MouseEventArgs e)
    {
        // The cursor position is converted to canvas coordinates so the zoom stays anchored under
        // the pointer.
        var p = canvas.PointToClient(Cursor.Position);
        // Double clicks step through 1, 2, 3 and 4. For example, 0.5 goes to 1, and 1.5 goes to 2.
        if (canvas.ZoomFactor < 1)
        {
            canvas.ZoomToPoint(1, p, true);
        }
        else if (canvas.ZoomFactor > 0.9 && canvas.ZoomFactor < 1.8)
        {
            canvas.ZoomToPoint(2, p, true);
        }
        else if (canvas.ZoomFactor > 1.9 && canvas.ZoomFactor < 2.8)
        {
            canvas.ZoomToPoint(3, p, true);
        }
        else if (canvas.ZoomFactor > 2.9 && canvas.ZoomFactor < 3.8)
        {
            canvas.ZoomToPoint(4, p, true);
        }
        else
        {
            // Factors in the gaps between ranges, such as 1.85, and factors of 3.8 or more only
            // refresh the canvas.
            canvas.Refresh(true, false, true);
        }
    }

    #endregion

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        // The back color is taken from the current theme palette on every paint.
        this.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
    }

    public void SaveCurrentImage()
    {
        // Writes over the loaded path, using the original horizontal density for both axes.
        SaveImageToFile(imageInfo.OriDensityX, _imagePath);
    }


    /// <summary>
    /// Save the current image to a file
    /// </summary>
    /// <param name="density">DPI to be saved</param>
    /// <param name="fileName">Filename to save</param>
    public void SaveImageToFile(double density, string? fileName)
    {
        // The bitmap is fetched through the canvas on the UI thread. If there is none, the method
        // returns without any message.
        var currentImg = canvas.GetBitmapOnUiThread();

        if (currentImg == null)
            return;

        ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993159));
        ImageLoader.GetInstance().ShowSecondaryMessage(fileName ?? string.Empty);
        try
        {
            // The save counter is raised only around SaveImage and lowered in finally, even if a
            // message call throws.
            Interlocked.Increment(ref _saveCount);

            if (SaveImage(currentImg, density, fileName, out var err))
            {
                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993254));
                ImageLoader.GetInstance().ShowSecondaryMessage(fileName + ResourceStrings.K(1220993267));
            }
            else
            {
                ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220993218));
                ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220993241) + err);
            }
        }
        finally
        {
            Interlocked.Decrement(ref _saveCount);
        }
    }


    public void ShowSaveDialog()
    {
        // Both defaults come from resources and are used only when no image path is stored.
        var filename = ResourceStrings.K(1220993324);
        var ext = ResourceStrings.K(1220993337);

        // With a loaded image, the suggestion is the source name plus a resource suffix and the
        // source extension.
        if (!string.IsNullOrWhiteSpace(_imagePath))
        {
            ext = Path.GetExtension(_imagePath);
            filename = Path.GetFileNameWithoutExtension(_imagePath) + ResourceStrings.K(1220993282) + ext;
        }

        using SaveFileDialog saveFileDialog = new();
        var extIndex = 0;
        // The helper builds the filter list from the extension and sets extIndex through ref, so
        // the matching filter is preselected.
        saveFileDialog.Filter = SavingExts.GetFilterStringForSaveDialog(ext, ref extIndex);
        saveFileDialog.FilterIndex = extIndex;
        saveFileDialog.FileName = filename;
        saveFileDialog.RestoreDirectory = true;
        saveFileDialog.SupportMultiDottedExtensions = true;
        saveFileDialog.Title = ResourceStrings.K(1220993297);
        saveFileDialog.OverwritePrompt = true;

        // A cancelled dialog saves nothing.
        if (saveFileDialog.ShowDialog() != DialogResult.OK)
            return;

        SaveImageToFile(imageInfo.OriDensityX, saveFileDialog.FileName);
    }


    /// <summary>
    /// Save <paramref name="currentImg"/> to <paramref name="fileName"/> at <paramref name="density"/> dpi
    /// </summary>
    /// <param name="fileName">Filename to save</param>
    private bool SaveImage(Bitmap currentImg, double density, string? fileName, out string resultMsg)
    {
        // Stays empty on success. On failure it carries the exception message that SaveImageToFile
        // shows.
        resultMsg = string.Empty;
        var isSaved = false;

        try
        {
            // A null fileName makes GetExtension return null, so this call throws and the method
            // ends in the catch with false.
            string? ext = Path.GetExtension(fileName).ToLowerInvariant();

            // must save as bmp, otherwise MagickImage will have problem
            using var outStream = new MemoryStream();
            // The bitmap is written as BMP into memory and rewound to position 0, so MagickImage
            // reads it from the start.
            currentImg.Save(outStream, ImageFormat.Bmp);
            outStream.Position = 0;

            // The density of image must be greater than 20dpi
            if (density < 20) density = 96d;

            // Density is applied in pixels per inch. For example, a stored density of 0 or 10 is
            // first replaced by 96.
            using var img = new MagickImage(outStream);
            img.Density = new Density(density, density, DensityUnit.PixelsPerInch);

            // Extensions are compared in lower case, and several extensions can map to one format.
            // Any extension not listed falls to the original format.
            if (ext == ResourceStrings.K(1220993396)
                || ext == ResourceStrings.K(1220993520)
                || ext == ResourceStrings.K(1220993476))
            {
                img.Format = MagickFormat.Jpg;
            }
            else if (ext == ResourceStrings.K(1220993367))
            {
                img.Format = MagickFormat.Jxl;
            }
            else if (ext == ResourceStrings.K(1220993368)
                || ext == ResourceStrings.K(1220993453)
                || ext == ResourceStrings.K(1220993401)
                || ext == ResourceStrings.K(1220993480))
            {
                img.Format = MagickFormat.Jp2;
            }
            else if (ext == ResourceStrings.K(1220993337))
            {
                img.Format = MagickFormat.Png;
            }
            else if (ext == ResourceStrings.K(1220993467))
            {
                img.Format = MagickFormat.Bmp;
            }
            else if (ext == ResourceStrings.K(1220993420)
                || ext == ResourceStrings.K(1220993500))
            {
                img.Format = MagickFormat.Tiff;
            }
            else if (ext == ResourceStrings.K(1220994592))
            {
                img.Format = MagickFormat.WebP;
            }
            else if (ext == ResourceStrings.K(1220993346))
            {
                img.Format = MagickFormat.Ppm;
            }
            else if (ext == ResourceStrings.K(1220993425))
            {
                img.Format = MagickFormat.Pgx;
            }
            else if (ext == ResourceStrings.K(1220993434))
            {
                img.Format = MagickFormat.Pbm;
            }
            else if (ext == ResourceStrings.K(1220993462))
            {
                img.Format = MagickFormat.Pnm;
            }
            else if (ext == ResourceStrings.K(1220993519))
            {
                img.Format = MagickFormat.Pfm;
                img.Endian = Endian.LSB;
            }
            else
            {
                img.Format = imageInfo.OriFormat;
            }

            // The original color type, space, depth, alpha, compression and quality are applied
            // whatever format was chosen above.
            img.Settings.ColorType = imageInfo.OriColorType;
            img.Settings.ColorSpace = imageInfo.OriColorSpace;
            img.Settings.Depth = imageInfo.OriColorDepth;
            img.HasAlpha = imageInfo.OriHasAlpha;
            img.Settings.Compression = imageInfo.OriCompress;
            img.Quality = imageInfo.OriQuality;
            // Quality has a floor of 65. For example, a stored 50 is saved at 65.
            if (img.Quality < 65)
            {
                img.Quality = 65;
            }

            if (imageInfo.OriExifProfile != null)
            {
                // This changes the profile held in imageInfo itself, so later saves reuse the
                // changed profile.
                imageInfo.OriExifProfile.SetValue(ExifTag.Software, "ImageGlass");
                img.SetProfile(imageInfo.OriExifProfile);
            }

            if (img.Format == MagickFormat.WebP)
            {
                // WebP is written lossless only when quality is exactly 100.
                img.Settings.SetDefine(MagickFormat.WebP, "lossless", img.Quality == 100);
            }

            img.Write(fileName);

            isSaved = true;
        }
        catch (Exception ex)
        {
            // Any failure in conversion or writing returns false, and no exception reaches the
            // caller.
            resultMsg = ex.Message;
        }

        return isSaved;
    }


    protected override void Dispose(bool disposing)
    {
        // Releases the designer container when disposing, then lets the base class dispose the
        // rest.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each SetChildIndex call moves a control to index 0, so the canvas, moved last, ends up in
    /// front of the bottom and top edge bars.
    /// </summary>
    private void InitializeComponent()
    {
        this.canvas = new ImageCanvas();
        this.SuspendLayout();
        // 
        // canvas
        // 
        this.canvas.AllowDrop = true;
        this.canvas.BaseDpi = 96F;
        this.canvas.CheckFPS = false;
        this.canvas.Dock = DockStyle.Fill;
        this.canvas.EnableTransparent = true;
        this.canvas.Font = new Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.canvas.Location = new Point(0, 0);
        this.canvas.MaxZoom = 1000F;
        this.canvas.Name = "canvas";
        this.canvas.Padding = new Padding(6, 0, 6, 0);
        this.canvas.RequestUpdateFrame = false;
        this.canvas.Size = new Size(722, 687);
        this.canvas.TabIndex = 8;
        this.canvas.Text = "d";
        this.canvas.MouseEnter += new EventHandler(this.Canvas_MouseEnter);
        // 
        // ImageViewerPage
        // 
        this.AutoScaleDimensions = new SizeF(7F, 17F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.canvas);
        this.Title = ResourceStrings.K(1220994741);
        this.Name = "ImageViewerPage";
        this.Size = new Size(722, 687);
        this.Controls.SetChildIndex(this.topEdgeBar, 0);
        this.Controls.SetChildIndex(this.bottomEdgeBar, 0);
        this.Controls.SetChildIndex(this.canvas, 0);
        this.ResumeLayout(false);

    }
}

#endregion
