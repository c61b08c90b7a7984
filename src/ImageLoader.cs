/*
 * A single shared object links the main window, a card board, a folder browser, a viewer settings
 * panel and an event dispatcher: most methods forward to the focused viewer page or to the
 * settings panel, and the getters expose the panel's current adjustment values. Initialize must
 * run before anything else, because the forms are only stored there and many methods use them
 * without a null check. The main path is LoadImageFile: it probes the header for dimensions,
 * builds format-specific ImageMagick read settings, waits for any render in progress, decodes and
 * auto-orients the image, gathers metadata and hands the image to the viewer page, reporting
 * progress and timings in the status bar. The shared currentPath field lets a newer load request
 * make an older one give up between stages. Other helpers compress files losslessly, resize images
 * with MagicScaler and format byte counts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ImageGlass.Base;
using ImageGlass.Base.PhotoBox;
using ImageInfo_Sharp;
using ImageMagick;
using ImageMagick.Formats;
using PhotoSauce.MagicScaler;

/// <summary>
/// Wrapper for calling image viewer functions.
/// </summary>
/// <remarks>
/// Never reference to the forms directly but use this instance instead.
/// </remarks>
internal sealed class ImageLoader
{
    /// <summary>
    /// Created once by the static constructor and returned by GetInstance; the private constructor
    /// keeps other code from creating more instances.
    /// </summary>
    private static readonly ImageLoader instance;

    /// <summary>
    /// This field and the four below are set only by Initialize and stay null until then.
    /// </summary>
    private MainForm mainForm;

    private BoardControl boardControl;

    private FolderBrowserForm folderBrowser;

    private ViewerSettingsPanel settingsPanel;

    private IEventDispatcher eventDispatcher;

    public string Caption = string.Empty;

    public Color SelectionColor = Color.White;

    /// <summary>
    /// Path of the most recent LoadImageFile request. Each later stage of a load compares its own
    /// path against it and stops early if they differ.
    /// </summary>
    private string currentPath = string.Empty;

    private ImageLoader()
    {
    }

    static ImageLoader()
    {
        instance = new ImageLoader();
    }

    /// <summary>
    /// Gets the focused image viewer page.
    /// </summary>
    private ImageViewerPage GetViewerPage() => this.boardControl.FocusedCard as ImageViewerPage;

    /// <summary>
    /// Gets the path of the image shown by the viewer.
    /// </summary>
    /// <returns>string</returns>
    public string GetImagePath()
    {
        // GetViewerPage uses an as-cast, so it yields null when the focused card is not an
        // ImageViewerPage; callers then get null instead of an exception.
        var page = this.GetViewerPage();
        if (page == null)
        {
            return null;
        }

        return page.GetImagePath();
    }

    /// <summary>
    /// These getters read the settings panel without a null check and throw NullReferenceException
    /// before Initialize has supplied it, unlike the setters further down, which use the
    /// null-conditional operator.
    /// </summary>
    public PhotoBoxSettings GetSortMode() => this.settingsPanel.SortMode;

    public AutoZoomMode GetAutoZoomMode() => this.settingsPanel.AutoZoom;

    public bool IsWheelFlipped() => this.settingsPanel.IsWheelFlipped();

    public bool IsPerspectiveOn() => this.settingsPanel.IsPerspectiveOn();

    public bool IsProcessedRenderOn() => this.settingsPanel.IsProcessedRenderOn();

    public bool IsTonePreviewOn() => this.settingsPanel.IsTonePreviewOn();

    public bool IsCropSelectionOn() => this.settingsPanel.IsCropSelectionOn();

    public float GetHighlights() => this.settingsPanel.highlights;

    public float GetShadows() => this.settingsPanel.shadows;

    public float GetClarity() => this.settingsPanel.clarity;

    public float GetBlackPoint() => this.settingsPanel.blackPoint;

    public float GetWhitePoint() => this.settingsPanel.whitePoint;

    public float GetContrast() => this.settingsPanel.contrast;

    public float GetGammaAmplitude() => this.settingsPanel.gammaAmplitude;

    public float GetGammaExponent() => this.settingsPanel.gammaExponent;

    public float GetGammaOffset() => this.settingsPanel.gammaOffset;

    public bool StraightenKeepsSize() => this.settingsPanel.StraightenKeepsSize();

    public float GetStraightenAngle() => this.settingsPanel.straightenAngle;

    public float GetHueAngle() => this.settingsPanel.hueAngle;

    public float GetSaturation() => this.settingsPanel.saturation;

    public float GetTemperature() => this.settingsPanel.temperature;

    public float GetTint() => this.settingsPanel.tint;

    public float GetExposure() => this.settingsPanel.exposure;

    public EffectSettings GetPaperSize() => this.settingsPanel.paperSize;

    public float GetPaperDensity() => this.settingsPanel.ReadPaperDensity();

    public bool IsPaperSwapped() => this.settingsPanel.IsPaperSwapped();

    public int GetProcessingRadius() => this.settingsPanel.processingRadius;

    public int GetProcessingStrength() => this.settingsPanel.processingStrength;

    public int GetProcessingMode() => this.settingsPanel.processingMode;

    public float GetPenWidth() => this.settingsPanel.penWidth;

    public Color GetPrimaryColor() => this.settingsPanel.primaryColor;

    public Color GetSecondaryColor() => this.settingsPanel.secondaryColor;

    public Color GetTertiaryColor() => this.settingsPanel.tertiaryColor;

    /// <summary>
    /// Gets the shared <seealso cref="ImageLoader"/> instance.
    /// </summary>
    /// <returns><seealso cref="ImageLoader"/></returns>
    public static ImageLoader GetInstance() => instance;

    /// <summary>
    /// Pass application parameters.
    /// </summary>
    public void Initialize(MainForm mainForm, BoardControl boardControl, FolderBrowserForm folderBrowser, ViewerSettingsPanel settingsPanel, IEventDispatcher eventDispatcher)
    {
        this.mainForm = mainForm;
        this.boardControl = boardControl;
        this.folderBrowser = folderBrowser;
        this.settingsPanel = settingsPanel;
        this.eventDispatcher = eventDispatcher;
    }

    /// <summary>
    /// Handles the viewer shortcut keys.
    /// </summary>
    /// <param name="key">Key pressed</param>
    public void HandleKeyPress(Keys key)
    {
        switch (key)
        {
            case Keys.F6:
                this.settingsPanel.ToggleProcessedRender();
                break;

            case Keys.F7:
                this.settingsPanel.TogglePerspective();
                break;

            // The case matches only this exact key value, so Ctrl+Shift+Z has a different value
            // and falls through, as does every unlisted key.
            case Keys.Control | Keys.Z:
                this.settingsPanel.StepBackStrokes();
                break;

            case Keys.Control | Keys.A:
                this.settingsPanel.StepForwardStrokes();
                break;
        }
    }

    /// <summary>
    /// Shows a status message.
    /// </summary>
    public void ShowMessage(string text)
    {
        // mainForm is used without a null check, so the status helpers require Initialize to have
        // run.
        this.mainForm.SetStatusText(text);
    }

    /// <summary>
    /// Shows a secondary status message.
    /// </summary>
    public void ShowSecondaryMessage(string text)
    {
        this.mainForm.SetSecondaryStatusText(text);
    }

    /// <summary>
    /// Sets the progress value.
    /// </summary>
    public void SetProgress(int value)
    {
        this.mainForm.SetProgress(value);
    }

    public void OpenFolder(string folderPath)
    {
        this.folderBrowser.OpenFolder(folderPath);
    }

    public void RebuildTree()
    {
        this.folderBrowser.RebuildTree();
    }

    /// <summary>
    /// Reveals an existing image file in the folder browser.
    /// </summary>
    /// <param name="imagePath">Path to image</param>
    public void OpenImageFile(string imagePath)
    {
        // A missing path is ignored silently, and nothing is shown to the user.
        if (!File.Exists(imagePath))
        {
            return;
        }

        this.folderBrowser.RevealPath(imagePath);
    }

    /// <summary>
    /// Loads an image from a file path.
    /// </summary>
    /// <returns></returns>
    public bool LoadImageFile(string imagePath)
    {
        // These values come from a quick header probe. If the probe throws or reports an error,
        // width and height stay 0, so the size check below passes and the full decode decides
        // instead.
        float loadTime = 0f;
        int width = 0;
        int height = 0;
        var stopwatch = new Stopwatch();

        // Read the image header to check its dimension
        try
        {
            stopwatch.Restart();
            using (var info = ImageInfoWrapper.ParseFile(imagePath))
            {
                stopwatch.Stop();
                if (info.Error == 0)
                {
                    width = (int)info.Width;
                    height = (int)info.Height;
                    // Ticks are converted to milliseconds: with a Frequency of 10,000,000, 25,000
                    // ticks give 25,000 * 1000 / 10,000,000 = 2.5 ms.
                    loadTime = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;
                }
                else
                {
                    loadTime = 0f;
                }
            }
        }
        catch
        {
            loadTime = 0f;
        }

        // Either side alone can trigger the rejection; for example, 20000 x 100 is refused because
        // its width exceeds 16384. The viewer is cleared and no viewer page is created on this
        // path.
        if (width > 16384 || height > 16384)
        {
            this.GetViewerPage()?.LoadImage(null, null, null);
            this.ShowMessage($"File size is too large to display (>16384). Image load time: {loadTime:0.00} ms");
            this.ShowSecondaryMessage($"DIMENSIONS: {width} x {height} pixels");
            this.SetProgress(0);
            return false;
        }

        // A new viewer page is added only when the focused card is not one already.
        if (this.GetViewerPage() == null)
        {
            var page = new ImageViewerPage();
            page.Title = ResourceStrings.K(1220994440);
            page.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
            this.boardControl.AddCard(page);
        }

        // An empty or null path clears the viewer and resets its title, after a page has been
        // ensured.
        if (string.IsNullOrEmpty(imagePath))
        {
            this.GetViewerPage().LoadImage(null, null, null);
            this.GetViewerPage().Title = ResourceStrings.K(1220994440);
            return false;
        }

        if (!File.Exists(imagePath))
        {
            // Show an error message and stop if the image doesn't exist
            MessageDialog.ShowError("File not found.", "Error", MessageIcon.None);
            this.GetViewerPage()?.LoadImage(null, null, null);
            return false;
        }

        // The path is stored before the blocking wait below. A later call with another path
        // overwrites it, which makes this call return at its next staleness check.
        this.currentPath = imagePath;
        // Path.GetExtension keeps the leading dot and returns an empty string when there is no
        // extension, so the comparisons below include the dot and ignore case.
        string extension = Path.GetExtension(imagePath);
        // These flags ask ImageMagick to align the image's own attributes with its EXIF profile
        // and TIFF properties while reading.
        var readSettings = new MagickReadSettings
        {
            SyncImageWithExifProfile = true,
            SyncImageWithTiffProperties = true
        };
        if (extension.Equals(".heif", StringComparison.OrdinalIgnoreCase))
        {
            readSettings.BackgroundColor = MagickColors.Transparent;
            readSettings.SetDefine("heic:preserve-orientation", "true");
        }
        else if (extension.Equals(".avif", StringComparison.OrdinalIgnoreCase) ||
                 extension.Equals(".hif", StringComparison.OrdinalIgnoreCase))
        {
            readSettings.SetDefines(new HeicReadDefines() { PreserveOrientation = false, DepthImage = true });
        }
        else if (extension.Equals(".jp2", StringComparison.OrdinalIgnoreCase))
        {
            readSettings.SetDefines(new Jp2ReadDefines() { QualityLayers = 100 });
        }
        else if (extension.Equals(".tif", StringComparison.OrdinalIgnoreCase) ||
                 extension.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
        {
            readSettings.SetDefines(new TiffReadDefines
            {
                IgnoreTags = new[] { "photoshop:ICCProfile", "tiff:alpha", "tiff:endian", "tiff:photometric", "iptc",
                    "tiff:timestamp", ResourceStrings.K(1220995716) }
            });
        }

        // The BMP and DNG defines are added for every file whatever its extension; ImageMagick
        // keys defines by format, so each one only affects its own reader.
        readSettings.SetDefines(new BmpReadDefines { IgnoreFileSize = true });
        readSettings.SetDefines(new DngReadDefines
        {
            UseCameraWhiteBalance = true,
            OutputColor = DngOutputColor.SRGB,
            ReadThumbnail = true
        });

        bool loaded = false;
        int waitCount = 0;
        MagickImage? image = null;
        try
        {
            // Wait until the viewer finished rendering
            // Blocks the calling thread in 50 ms steps while the viewer renders. After more than
            // 500 waits, about 25 seconds, the render count is reset on every further pass until
            // IsRendering returns false. The shown counter is waitCount / 4, so it rises once
            // every four waits.
            while (ImageViewerPage.IsRendering())
            {
                this.ShowMessage(ResourceStrings.K(1220995720) + (waitCount / 4));
                Thread.Sleep(50);
                // Reset the rendering state if waiting takes too long
                if (waitCount++ > 500)
                {
                    ImageViewerPage.ResetRenderingCount();
                }
            }

            // Check if the requested image is the current image. If not, exit the function
            if (this.currentPath != imagePath)
            {
                // A superseded request returns true rather than false and leaves the viewer
                // untouched.
                return true;
            }

            // Show loading status
            this.ShowMessage("Reading image...");
            string fileName = Path.GetFileName(imagePath);
            this.ShowSecondaryMessage("Loading: " + fileName);
            // Progress moves through 10, 40 and 50 as the stages finish; every failure path resets
            // it to 0.
            this.SetProgress(10);

            stopwatch.Restart();

            // Read the image with the prepared settings
            image = new MagickImage();
            image.Read(imagePath, readSettings);
            // The byte estimate is width times height times four and is computed in unsigned
            // 64-bit arithmetic. It cannot overflow for 32-bit dimensions; for example, 30000 x
            // 20000 x 4 = 2,400,000,000 exceeds the limit.
            if ((long)((ulong)image.BaseWidth * image.BaseHeight * 4UL) > 2.10453397406E+09)
            {
                this.GetViewerPage()?.LoadImage(null, null, null);
                this.ShowMessage($"File size is too large to load (>2.1GB). Image load time: {loadTime:0.00} ms");
                this.ShowSecondaryMessage($"DIMENSIONS: {image.BaseWidth} x {image.BaseHeight} pixels");
                this.SetProgress(0);
                image?.Dispose();
                return false;
            }

            // AutoOrient rotates the pixels to match the stored orientation, so the width and
            // height read into the metadata below are the displayed ones.
            image.AutoOrient();

            this.SetProgress(40);

            // Second staleness check after the decode, which is the slowest step. The image is
            // disposed on this path, as it never reaches the viewer.
            if (this.currentPath != imagePath)
            {
                image.Dispose();
                return true;
            }

            // Retrieve image metadata
            GetImageDetailInfo(image, false, out var imageDetail);
            // Density is set to 96 x 96 only after the metadata is read, so the details keep the
            // image's own density.
            image.Density = new Density(96, 96);

            // readTime covers decoding, orientation and metadata but not the waiting loop, since
            // the stopwatch was restarted after that loop.
            stopwatch.Stop();
            float readTime = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;
            // The file size is read from disk because the decoded image does not carry it.
            imageDetail.Filesize = new FileInfo(imagePath).Length;
            this.SetProgress(50);

            // Check to see if image dimension is not too large for display
            if (imageDetail.OriWidth > 16384 ||
                imageDetail.OriHeight > 16384)
            {
                this.GetViewerPage()?.LoadImage(null, null, null);
                this.ShowMessage($"File size is too large to display (>16384). Image load time: {loadTime:0.00} ms");
                this.ShowSecondaryMessage($"DIMENSIONS: {imageDetail.OriWidth} x {imageDetail.OriHeight} pixels");
                this.SetProgress(0);
                image?.Dispose();
                return false;
            }

            // Third staleness check, done just before handing the image to the viewer, so a
            // superseded image is disposed instead of displayed.
            if (this.currentPath != imagePath)
            {
                image.Dispose();
                return true;
            }

            this.ShowMessage("Rendering...");

            stopwatch.Restart();

            // Send the image to viewer and render it
            this.NotifyImageLoaded(imagePath, image, imageDetail);
            // Zoom is applied after LoadImage so that it fits the new image rather than the
            // previous one.
            this.ApplyAutoZoom(true);

            // The stopwatch is still running here; reading its elapsed ticks gives the time spent
            // on loading and zooming so far.
            float renderTime = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;
            this.ShowMessage($"Load: {loadTime:0.00} ms, Read: {readTime:0.00} ms, Render: {renderTime:0.00} ms");

            this.GetViewerPage().Title = fileName;
            // Only this path sets loaded, so every failure below returns false.
            loaded = true;
        }
        catch (MagickDelegateErrorException ex)
        {
            // Handle failure to load the image
            this.ShowMessage("Error");
            this.ShowSecondaryMessage(string.Empty);
            this.SetProgress(0);

            // Only the first space-separated word of the message is shown; for example, "foo: bar
            // baz" becomes "foo:".
            MessageDialog.ShowError("Failed to load image:\n" + ex.Message.Split(' ')[0], "Error", MessageIcon.None);

            image?.Dispose();
            this.GetViewerPage()?.LoadImage(null, null, null);
        }
        catch (Exception ex)
        {
            // Handle general exceptions
            this.ShowMessage("Error");
            this.ShowSecondaryMessage(string.Empty);
            this.SetProgress(0);

            MessageDialog.ShowError("Failed to load image: " + ex.Message, "Error", MessageIcon.None);

            image?.Dispose();
            this.GetViewerPage()?.LoadImage(null, null, null);
        }

        return loaded;
    }

    public void ShowEventItems(ItemList<NavItem> items)
    {
        // If no dispatcher was passed to Initialize, the items are dropped without any error.
        this.eventDispatcher?.ShowItems(items);
    }

    /// <summary>
    /// Pass image detail information to the settings panel.
    /// </summary>
    /// <param name="imageDetail"></param>
    public void SetImageDetail(ImageDetailInfo imageDetail)
    {
        this.settingsPanel.ShowImageDetails(imageDetail);
    }

    /// <summary>
    /// Reads format, size, density, color and compression data from the decoded image into a new
    /// ImageDetailInfo, plus color and EXIF profiles when they can be read. When asked, it also
    /// builds a thumbnail, preferring the EXIF one. LoadImageFile passes false, so its path never
    /// builds a thumbnail.
    /// </summary>
    private static void GetImageDetailInfo(MagickImage image, bool generateThumbnail,
        out ImageDetailInfo imageDetail)
    {
        // Unit normalization
        if (image.Density.Units != DensityUnit.PixelsPerInch)
        {
            // Converting the units changes the image itself; for example, 118.11 pixels per
            // centimetre becomes 118.11 * 2.54 = 300 PPI.
            image.Density = image.Density.ChangeUnits(DensityUnit.PixelsPerInch);
        }

        // Gets image information
        imageDetail = new ImageDetailInfo()
        {
            OriFormat = image.Format,
            OriWidth = image.Width,
            OriHeight = image.Height,
            OriDensityX = image.Density.X,
            OriDensityY = image.Density.Y,
            OriDensityUnits = DensityUnit.PixelsPerInch,
            OriHasAlpha = image.HasAlpha,
            OriChannelCount = image.ChannelCount,
            OriColorType = image.ColorType,
            OriColorDepth = image.Depth,
            OriColorSpace = image.ColorSpace,
            OriQuality = image.Quality,
        };

        // Default DPI if missing
        if (imageDetail.OriDensityX == 0)
        {
            // A density of 0 is replaced by 96 on each axis separately.
            imageDetail.OriDensityX = 96;
        }
        if (imageDetail.OriDensityY == 0)
        {
            imageDetail.OriDensityY = 96;
        }

        // Finds compression method
        if (image.Compression != CompressionMethod.Undefined)
        {
            // An Undefined compression is reported as NoCompression.
            imageDetail.OriCompress = image.Compression;
        }
        else
        {
            imageDetail.OriCompress = CompressionMethod.NoCompression;
        }

        // For WebP, the generic compression value is replaced by one derived from quality: 100
        // counts as lossless and any other value as WebP compression.
        if (imageDetail.OriFormat == MagickFormat.WebP)
        {
            // Quality 100 means lossless
            if (image.Quality == 100)
            {
                imageDetail.OriCompress = CompressionMethod.NoCompression;
            }
            else
            {
                imageDetail.OriCompress = CompressionMethod.WebP;
            }
        }

        // Color profile
        try
        {
            // A failure here is swallowed and leaves the profile null; the EXIF read below works
            // the same way.
            imageDetail.OriColorProfile = image.GetColorProfile();
        }
        catch { }

        // EXIF data
        try
        {
            imageDetail.OriExifProfile = image.GetExifProfile();
        }
        catch { }

        // Generate Exif thumbnail (if available)
        if (generateThumbnail && imageDetail.OriExifProfile != null)
        {
            // An embedded thumbnail is kept only when both sides exceed 2 pixels; a 1 x 1
            // thumbnail, for example, is disposed and the image is used instead.
            imageDetail.OriThumbnail = imageDetail.OriExifProfile.CreateThumbnail();

            // Discard Exif thumbnail if it is too small
            if (imageDetail.OriThumbnail != null &&
                imageDetail.OriThumbnail.Width > 2 &&
                imageDetail.OriThumbnail.Height > 2)
            {
                imageDetail.OriThumbnail.AutoOrient();
                imageDetail.hasEmbeddedThumbnail = true;
            }
            else
            {
                imageDetail.OriThumbnail?.Dispose();
                imageDetail.OriThumbnail = null;
            }
        }

        // Generate by ImageMagick (if no Exif thumbnail available)
        if (generateThumbnail && imageDetail.OriThumbnail == null)
        {
            // The clone is scaled to fit within 150 x 150 with its aspect ratio kept, so a 600 x
            // 300 image becomes 150 x 75.
            imageDetail.OriThumbnail = image.Clone();
            imageDetail.OriThumbnail.Quality = 100;
            imageDetail.OriThumbnail.Thumbnail(150, 150);
            imageDetail.OriThumbnail.AutoOrient();
        }
    }

    /// <summary>
    /// Load image to the viewer
    /// </summary>
    /// <param name="imagePath"></param>
    /// <param name="image"></param>
    /// <param name="imageDetail"></param>
    public void NotifyImageLoaded(string imagePath, MagickImage image, ImageDetailInfo imageDetail)
    {
        // When no viewer page is focused, nothing is shown and the image is not touched here.
        this.GetViewerPage()?.LoadImage(imagePath, image, imageDetail);
    }

    /// <summary>
    /// Sets the viewer's zoom to a level of its zoom bar and returns that zoom
    /// </summary>
    /// <param name="zoomLevelIndex"></param>
    /// <returns></returns>
    public float? SetZoomLevel(int zoomLevelIndex)
    {
        // Return null if there is no viewer
        return this.GetViewerPage()?.SetZoomLevelIndex(zoomLevelIndex);
    }

    /// <summary>
    /// Sets the zoom mode from the auto zoom setting.
    /// </summary>
    public void ApplyAutoZoom(bool saveCurrentPosition)
    {
        // Each auto zoom setting picks a viewer zoom mode; any value not listed falls back to
        // ScaleToFill. The saveCurrentPosition argument is not read here.
        switch (this.GetAutoZoomMode())
        {
            case AutoZoomMode.OriginalSize:

                this.SetZoomMode(ZoomMode.ScaleToFill);
                break;
            case AutoZoomMode.ShrinkToClientSize:

                this.SetZoomMode(ZoomMode.ScaleToHeight);
                break;
            case AutoZoomMode.ShrinkAndEnlargeToClientSize:

                this.SetZoomMode(ZoomMode.ScaleToFit);
                break;
            default:

                this.SetZoomMode(ZoomMode.ScaleToFill);
                break;
        }
    }

    /// <summary>
    /// Sets the zoom mode of the viewer
    /// </summary>
    /// <param name="mode"><seealso cref="ZoomMode"/></param>
    public void SetZoomMode(ZoomMode mode)
    {
        this.GetViewerPage()?.SetZoomMode(mode);
    }

    public void SetZoomStatus(int zoomLevelIndex, float? zoom)
    {
        this.settingsPanel?.SetZoomStatus(zoomLevelIndex, zoom);
    }

    public void ApplyViewerSettings()
    {
        this.GetViewerPage()?.ApplyViewerSettings();
    }

    public void CopySelection()
    {
        this.GetViewerPage()?.CopySelectionToClipboard();
    }

    public void SetStrokeAlpha(int alpha)
    {
        this.GetViewerPage()?.SetStrokeAlpha(alpha);
    }

    public void UpdatePenCursor(bool drawing)
    {
        this.GetViewerPage()?.UpdatePenCursor(drawing);
    }

    public void ExecuteCommand(string command)
    {
        this.GetViewerPage()?.ExecuteCommand(command);
    }

    public void SetStepButtonsEnabled(bool canStepBack, bool canStepForward)
    {
        this.settingsPanel?.SetStepButtonsEnabled(canStepBack, canStepForward);
    }

    public void SetPerspectiveCheckEnabled(bool isEnabled)
    {
        this.settingsPanel?.SetPerspectiveCheckEnabled(isEnabled);
    }

    public void SetProcessedRenderEnabled(bool isEnabled)
    {
        this.settingsPanel?.SetProcessedRenderEnabled(isEnabled);
    }

    public void SetTonePreviewEnabled(bool isEnabled)
    {
        this.settingsPanel?.SetTonePreviewEnabled(isEnabled);
    }

    public void SetPerspectiveButtonsEnabled(bool applyEnabled, bool isDistorted)
    {
        this.settingsPanel?.SetPerspectiveButtonsEnabled(applyEnabled, isDistorted);
    }

    public void SetToneButtonsEnabled(bool isEnabled)
    {
        this.settingsPanel?.SetToneButtonsEnabled(isEnabled);
    }

    public void SetPanelsEnabled(bool isEnabled)
    {
        this.settingsPanel?.SetPanelsEnabled(isEnabled);
    }

    public void RenderInBackground(string filePath, bool singleTry)
    {
        this.GetViewerPage()?.RenderImageInBackground(filePath, singleTry);
    }

    public void RefreshStatusText()
    {
        this.mainForm.RefreshStatusText();
    }

    public void SetAutoFit(bool isChecked)
    {
        this.settingsPanel?.SetActiveSafe(isChecked);
    }

    public void SaveImage()
    {
        this.GetViewerPage()?.SaveCurrentImage();
    }

    public void ShowSaveDialog()
    {
        this.GetViewerPage()?.ShowSaveDialog();
    }

    public bool IsSaving()
    {
        // Returns false when no viewer page is focused.
        return this.GetViewerPage() != null ? this.GetViewerPage().IsSaving() : false;
    }

    public void PreviewTone()
    {
        this.GetViewerPage()?.PreviewTone();
    }

    /// <summary>
    /// Applies an effect to the viewer
    /// </summary>
    /// <param name="effectType">EffectType</param>
    public void ApplyEffect(ImageEffects.EffectType effectType)
    {
        this.GetViewerPage()?.ApplyEffect(effectType);
    }

    /// <summary>
    /// Checks if can compress
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public bool IsOptimizable(string file)
    {
        // Null, empty or whitespace names return false without creating an optimizer.
        if (string.IsNullOrWhiteSpace(file))
            return false;

        var imageOptimizer = new ImageOptimizer { OptimalCompression = true };
        return imageOptimizer.IsSupported(file);
    }

    /// <summary>
    /// Compresses the file losslessly and reports the saved size.
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public async Task<(bool Success, string SavedAmount)> OptimizeFileAsync(string file)
    {
        // Reading Length throws FileNotFoundException for a missing file, before the support check
        // runs.
        var fileInfo = new FileInfo(file);
        long originalSize = fileInfo.Length;
        var optimizer = new ImageOptimizer { OptimalCompression = true };

        // An unsupported format returns failure with an empty message, and the file is left
        // untouched.
        if (!optimizer.IsSupported(fileInfo))
        {
            return (false, string.Empty);
        }

        // LosslessCompress rewrites the file in place and runs off the UI thread. An exception
        // becomes success = false, and its text is returned in place of the saving.
        var result = await Task.Run(() =>
        {
            bool success = false;
            string errorMessage = string.Empty;

            try
            {
                // Lossless compression
                success = optimizer.LosslessCompress(fileInfo);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }

            return (success, errorMessage);
        });

        string savedMessage = string.Empty;

        // Calculate saved size
        if (result.success)
        {
            // A saving is reported only when the file shrank; a successful run with no gain
            // returns success with an empty string.
            long newSize = fileInfo.Length;
            if (newSize < originalSize)
            {
                savedMessage = this.FormatFileSize(originalSize - newSize);
            }
        }

        // The second value is the saved size on success and the exception text on failure; that
        // text is empty when LosslessCompress returned false without throwing.
        return (result.success, result.success ? savedMessage : result.errorMessage);
    }

    /// <summary>
    /// Converts to file size format.
    /// </summary>
    public string FormatFileSize(long source)
    {
        // Each step divides by a power of 1024. For example, 1023 gives "1023 B", and 1536 gives
        // 1.5 KiB, shown as "1.50 KiB" with the current culture's decimal separator.
        double KiByte = 1024;
        if (source < KiByte) return source.ToString() + " B";
        if (source < Math.Pow(KiByte, 2)) return (source / KiByte).ToString("0.00") + " KiB";
        if (source < Math.Pow(KiByte, 3)) return (source / Math.Pow(KiByte, 2)).ToString("0.00") + " MiB";
        if (source < Math.Pow(KiByte, 4)) return (source / Math.Pow(KiByte, 3)).ToString("0.00") + " GiB";

        return (source / Math.Pow(KiByte, 4)).ToString("0.00") + " TiB";
    }

    public async Task<ProcessImageResult> ProcessImageAsync(string input, int width, int height, string destinationPath, CropScaleMode resizeMode)
    {
        // The source's color profile and orientation are kept. The resize mode and the target
        // width and height come from the caller, and the turbo hybrid mode is used for scaling.
        var settings = new ProcessImageSettings
        {
            ColorProfileMode = ColorProfileMode.Preserve,
            OrientationMode = OrientationMode.Preserve,
            ResizeMode = resizeMode,
            Width = width,
            Height = height,
            HybridMode = HybridScaleMode.Turbo,
        };

        try
        {
            // Processing runs on a thread-pool thread; any exception reaches the caller through
            // the await and is rethrown unchanged.
            return await Task.Run(() => MagicImageProcessor.ProcessImage(input, destinationPath, settings));
        }
        catch
        {
            throw;
        }
    }

    internal void SetFpsCheck(bool isOn)
    {
        this.GetViewerPage()?.SetFpsCheck(isOn);
    }
}
