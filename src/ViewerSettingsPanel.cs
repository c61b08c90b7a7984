/*
 * A dockable settings panel whose controls feed values to the image viewer. Event handlers copy
 * slider, radio and checkbox states into public fields, then call the ImageLoader singleton to
 * apply settings, re-render, preview tone or run a named command. Other code reads those fields
 * and the Is… getters, and pushes state back through ShowImageDetails, SetZoomStatus and the Set…
 * methods, most of which marshal onto the UI thread with Invoke. InitializeComponent must run
 * before any control is touched; it sets starting values before it attaches handlers, so those
 * values raise no events at startup. The private isResetting flag is shared by the tone-preview
 * toggle and the five tone slider handlers, so resetting the sliders does not trigger previews.
 */
using ImageGlass.Base.PhotoBox;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public sealed class ViewerSettingsPanel : BaseForm
{
	/// <summary>
	/// Starts at 20, the same as radiusSlider's initial Value; OnRadiusChanged overwrites it on
	/// every slider event, including Move.
	/// </summary>
	public int processingRadius = 20;
	/// <summary>
	/// Starts at 10, the same as strengthSlider's initial Value; OnStrengthChanged overwrites it on
	/// every slider event.
	/// </summary>
	public int processingStrength = 10;
	/// <summary>
	/// 0, 1 or 2, set by the lightness, color and color-with-alpha radios; the default 1 matches
	/// colorRadio, which InitializeComponent checks.
	/// </summary>
	public int processingMode = 1;
	public bool autoFitEnabled = true;
	/// <summary>
	/// Advanced one step per click by OnSortModeClick, wrapping from Last to First; its integer
	/// value indexes the comma-separated name list.
	/// </summary>
	public PhotoBoxSettings SortMode;

	/// <summary>
	/// Replaced by OnPenWidthChanged with the slider value on every slider event, Move included,
	/// even though the loader is only told on other states.
	/// </summary>
	public float penWidth = 8f;
	/// <summary>
	/// Cycled by OnZoomModeLabelClick from OriginalSize up to ShrinkAndEnlargeToClientSize and
	/// back.
	/// </summary>
	public AutoZoomMode AutoZoom;
	public Color primaryColor = Color.Black;
	/// <summary>
	/// The pen color, set by whichever of the four pen radios becomes checked.
	/// </summary>
	public Color secondaryColor = Color.White;
	public Color tertiaryColor = Color.White;


	/// <summary>
	/// The tone fields below are written only by the five TripleSlider handlers. The sliders get
	/// their starting positions before their listeners are attached, so these initializers hold
	/// until the first slider event.
	/// </summary>
	public float highlights;
	public float shadows;
	public float clarity;
	public float lineSpacing = 1.25f;
	public float blackPoint;
	public float whitePoint = 1f;
	public float contrast;
	public float gammaAmplitude = 1f;
	public float gammaExponent = 1f;
	public float gammaOffset;
	public float straightenAngle;
	public float hueAngle;
	public float saturation = 0.5f;
	public float tint;
	public float exposure;
	public float temperature;
	public float defaultScale = 1f;
	/// <summary>
	/// True only while OnTonePreviewCheckedChanged resets the five tone sliders; read by
	/// IsProcessedRenderOn and by each tone handler.
	/// </summary>
	private bool isResetting;
	/// <summary>
	/// Set by the measured-size, A4 and letter radios, each of which calls ApplyViewerSettings
	/// after storing it.
	/// </summary>
	public EffectSettings paperSize;
	/// <summary>
	/// Owns toolTip and is disposed in Dispose.
	/// </summary>
	private IContainer components;
	private FlowLayoutPanel mainFlowPanel;
	private Panel infoHeaderPanel;
	private AutoHeightLabel infoTitleLabel;
	private ClickableLabel toggleInfoLabel;
	private FlowLayoutPanel perspectivePanel;
	/// <summary>
	/// Hidden by the constructor and flipped by OnToggleInfoClick; ShowImageDetails fills its
	/// labels whether or not it is visible.
	/// </summary>
	private Panel infoPanel;
	private TableLayoutPanel infoTable;
	private AutoHeightLabel formatLabel;
	private AutoHeightLabel sizeLabel;
	private AutoHeightLabel fileSizeLabel;
	private AutoHeightLabel commentLabel;
	private AutoHeightLabel exifLabel;
	private AutoHeightLabel channelDepthLabel;
	private AutoHeightLabel colorSpaceLabel;
	private AutoHeightLabel colorTypeLabel;
	private AutoHeightLabel densityUnitLabel;
	private AutoHeightLabel densityLabel;
	private AutoHeightLabel printSizeLabel;
	private AutoHeightLabel compressionLabel;
	private AutoHeightLabel iccLabel;
	private AutoHeightLabel alphaLabel;
	private FlowLayoutPanel viewToolPanel;
	private AutoHeightLabel viewToolTitleLabel;
	private ClickableLabel sortModeLabel;
	private FlowLayoutPanel viewControlPanel;
	private AutoHeightLabel viewControlTitleLabel;
	private AutoHeightLabel mosaicLabel;
	private AutoHeightLabel zoomModeLabel;
	private CircleCheckBox flipWheelCheckBox;
	/// <summary>
	/// Range 0..35 with a starting Value of 20; the value is a zoom level index, not a percentage.
	/// </summary>
	private ValueSlider zoomSlider;
	private AutoHeightLabel zoomLabel;
	private AutoHeightLabel zoomResetButton;
	private FlowLayoutPanel cropSelectionPanel;
	private CircleCheckBox cropSelectionCheckBox;
	private FlowLayoutPanel viewControlSpacer;
	private FlowLayoutPanel cropSelectionSpacer;
	private SettingsRadioButton whiteSelectionRadio;
	private SettingsRadioButton blueSelectionRadio;
	private SettingsRadioButton redSelectionRadio;
	private FlowLayoutPanel penPanel;
	private AutoHeightLabel penTitleLabel;
	private CircleCheckBox translucentPenCheckBox;
	/// <summary>
	/// Range 1..400 with a starting Value of 12.
	/// </summary>
	private ValueSlider penWidthSlider;
	private AutoHeightLabel penColorLabel;
	private AutoHeightLabel penWidthLabel;
	private SettingsRadioButton whitePenRadio;
	private SettingsRadioButton redPenRadio;
	private SettingsRadioButton bluePenRadio;
	private SettingsRadioButton blackPenRadio;
	/// <summary>
	/// Its toggled state, set through SetStepButtonsEnabled, gates StepBackStrokes.
	/// </summary>
	private DialogButton stepBackButton;
	private DialogButton stepForwardButton;
	private FlowLayoutPanel tonePanel;
	private CircleCheckBox tonePreviewCheckBox;
	private AutoHeightLabel toneDiscardButton;
	private AutoHeightLabel toneCommitButton;
	private ToolTip toolTip;
	private FlowLayoutPanel toneOptionsPanel;
	private AutoHeightLabel highlightsShadowsTitleLabel;
	/// <summary>
	/// Each of the five TripleSliders spans -200..200, starts at left -100, middle 0, right 100,
	/// and has LimitMiddleRange false.
	/// </summary>
	private TripleSlider highlightsShadowsSlider;
	private AutoHeightLabel highlightsShadowsLabel;
	private AutoHeightLabel brightnessContrastTitleLabel;
	private TripleSlider brightnessContrastSlider;
	private AutoHeightLabel brightnessContrastLabel;
	private AutoHeightLabel gammaTitleLabel;
	private TripleSlider gammaSlider;
	private AutoHeightLabel gammaLabel;
	private AutoHeightLabel hueSaturationTitleLabel;
	private CircleCheckBox keepSizeCheckBox;
	private TripleSlider hueSaturationSlider;
	private AutoHeightLabel hueSaturationLabel;
	private AutoHeightLabel temperatureTintTitleLabel;
	private TripleSlider temperatureTintSlider;
	private AutoHeightLabel temperatureTintLabel;
	private AutoHeightLabel paperDensityLabel;
	/// <summary>
	/// Parsed by ReadPaperDensity; each edit raises OnPaperDensityTextChanged.
	/// </summary>
	private FocusTextBox paperDensityTextBox;
	private AutoHeightLabel perspectiveApplyButton;
	private AutoHeightLabel perspectiveDiscardButton;
	private AutoHeightLabel perspectiveCommitButton;
	private FlowLayoutPanel processingPanel;
	private CircleCheckBox processedRenderCheckBox;
	/// <summary>
	/// Range 1..600; strengthSlider below has range 1..200.
	/// </summary>
	private ValueSlider radiusSlider;
	private ClickableLabel profileLinkLabel;
	private ValueSlider strengthSlider;
	private AutoHeightLabel radiusLabel;
	private AutoHeightLabel strengthLabel;
	private SettingsRadioButton lightnessRadio;
	private SettingsRadioButton colorRadio;
	private SettingsRadioButton colorAlphaRadio;
	private CircleCheckBox perspectiveCheckBox;
	private ClickableLabel sourceLinkLabel;
	private CircleCheckBox swapPaperCheckBox;
	private SettingsRadioButton measuredSizeRadio;
	private SettingsRadioButton a4Radio;
	private SettingsRadioButton letterRadio;
	/// <summary>
	/// Every control is created inside InitializeComponent, so the statements after it would throw
	/// a NullReferenceException if they ran first.
	/// </summary>
	public ViewerSettingsPanel()
	{
		this.InitializeComponent();
		this.DoubleBuffered = true;
		// These start disabled to match the measured size radio, which is checked in
		// InitializeComponent.
		this.swapPaperCheckBox.Enabled = false;
		this.paperDensityTextBox.Enabled = false;
		this.paperDensityLabel.Enabled = false;
		// toggleInfoLabel starts with the same text that OnToggleInfoClick sets for the hidden
		// state, so label and panel agree from the start.
		this.infoPanel.Visible = false;
	}
	/// <summary>
	/// These getters read the live check state; no field mirrors it, so the control is the only
	/// source of truth.
	/// </summary>
	public bool IsWheelFlipped()
	{
		return this.flipWheelCheckBox.Checked;
	}
	public bool IsPerspectiveOn()
	{
		return this.perspectiveCheckBox.Checked;
	}
	public bool IsProcessedRenderOn()
	{
		// The processed render is on only when its box is checked and no slider reset is
		// running.
		return this.processedRenderCheckBox.Checked && !this.isResetting;
	}
	public bool IsCropSelectionOn()
	{
		return this.cropSelectionCheckBox.Checked;
	}
	public bool IsPaperSwapped()
	{
		return this.swapPaperCheckBox.Checked;
	}
	public bool IsTonePreviewOn()
	{
		return this.tonePreviewCheckBox.Checked;
	}
	public bool StraightenKeepsSize()
	{
		return this.keepSizeCheckBox.Checked;
	}
	/// <summary>
	/// Parses with the current culture. Empty or non-numeric text, such as a half-typed "-",
	/// returns 96; "300" returns 300. Zero and negative numbers are returned unchanged.
	/// </summary>
	public float ReadPaperDensity()
	{
		float result;
		if (float.TryParse(this.paperDensityTextBox.Text, out result))
		{
			return result;
		}
		return 96f;
	}
	public void SetPaperDensity(float value)
	{
		// Formats with the current culture, so ReadPaperDensity parses it back on the same
		// machine. Setting Text raises TextChanged, which calls ApplyViewerSettings.
		this.paperDensityTextBox.Text = value.ToString();
	}
	/// <summary>
	/// Returns the slider's right edge plus the width of the label's current text plus a 30-pixel
	/// gap scaled for DPI. Example: Right 183, text width 96, scale 1.0 gives 309.
	/// </summary>
	public int MeasurePanelWidth()
	{
		Size size = TextRenderer.MeasureText(this.highlightsShadowsLabel.Text, this.Font);
		int result = this.highlightsShadowsSlider.Right + size.Width + (int)(30f * DpiHelper.DpiScaleX);
		// The label text is replaced only after it has been measured, so the width reflects
		// whatever the label held before the call, and the label keeps the new text until a tone
		// handler writes it again.
		this.highlightsShadowsLabel.Text = ResourceStrings.K(1220987769);
		return result;
	}
	/// <summary>
	/// Returns without doing anything if the handle does not exist yet or the form is disposed. Any
	/// exception from Invoke is swallowed, so this can be called during startup or shutdown.
	/// </summary>
	public void SetActiveSafe(bool visible)
	{
		if (!base.IsHandleCreated || base.IsDisposed || !base.Created)
		{
			return;
		}
		try
		{
			base.Invoke(new MethodInvoker(delegate
			{
				this.profileLinkLabel.Visible = visible;
				// When the links are hidden, a flow break after each checkbox keeps the next row
				// from moving up into the gap; when they are shown, the break is removed so each
				// link sits beside its checkbox.
				this.processingPanel.SetFlowBreak(this.processedRenderCheckBox, !visible);
				this.sourceLinkLabel.Visible = visible;
				this.perspectivePanel.SetFlowBreak(this.perspectiveCheckBox, !visible);
			}));
		}
		catch
		{
		}
	}
	protected override CreateParams CreateParams
	{
		get
		{
			// Adds one extended window style bit to the base class's styles. CreateParams is read
			// when the window handle is created, so this takes effect at creation time only.
			CreateParams createParams = base.CreateParams;
			createParams.ExStyle |= 33554432;
			return createParams;
		}
	}
	public void ToggleProcessedRender()
	{
		// Setting Checked raises CheckedChanged, so this runs OnProcessedRenderCheckedChanged just
		// like a click; TogglePerspective below does the same for its checkbox.
		this.processedRenderCheckBox.Checked = !this.processedRenderCheckBox.Checked;
	}
	public void TogglePerspective()
	{
		this.perspectiveCheckBox.Checked = !this.perspectiveCheckBox.Checked;
	}
	/// <summary>
	/// Each of the fourteen texts starts as its bare prefix, so a null info resets every label to
	/// prefix only. The labels are assigned directly without Invoke, unlike the Set… methods, so
	/// the caller must already be on the UI thread.
	/// </summary>
	public void ShowImageDetails(ImageGlass.Base.ImageDetailInfo info)
	{
		string formatText = ResourceStrings.K(1220987725);
		string sizeText = ResourceStrings.K(1220987742);
		string printSizeText = ResourceStrings.K(1220987817);
		string colorSpaceText = ResourceStrings.K(1220987832);
		string depthText = ResourceStrings.K(1220987787);
		string colorTypeText = ResourceStrings.K(1220987802);
		string densityText = ResourceStrings.K(1220987893);
		string unitText = ResourceStrings.K(1220987898);
		string alphaText = ResourceStrings.K(1220987863);
		string compressionText = ResourceStrings.K(1220986918);
		string fileSizeText = ResourceStrings.K(1220986929);
		string iccText = ResourceStrings.K(1220986880);
		string exifText = ResourceStrings.K(1220986899);
		string commentText = ResourceStrings.K(1220986990);
		if (info != null)
		{
			// The size text is the prefix, the width, a separator and the height.
			sizeText = ResourceStrings.K(1220987742) + info.OriWidth + ResourceStrings.K(1220995344) + info.OriHeight;
			// JBIG2 images get fixed texts for format, depth and compression instead of values
			// read from info.
			if (info.isJBIG2)
			{
				formatText = ResourceStrings.K(1220986949);
			}
			else
			{
				formatText = ResourceStrings.K(1220986974) + info.OriFormat;
			}
			colorSpaceText = ResourceStrings.K(1220987832) + info.OriColorSpace;
			// Known color types map to fixed texts; any other value falls back to the enum's own
			// name.
			switch (info.OriColorType)
			{
			case ImageMagick.ColorType.TrueColor:
				colorTypeText = ResourceStrings.K(1220987049);
				break;
			case ImageMagick.ColorType.TrueColorAlpha:
				colorTypeText = ResourceStrings.K(1220987058);
				break;
			case ImageMagick.ColorType.Grayscale:
				colorTypeText = ResourceStrings.K(1220987011);
				break;
			case ImageMagick.ColorType.GrayscaleAlpha:
				colorTypeText = ResourceStrings.K(1220987028);
				break;
			case ImageMagick.ColorType.Bilevel:
				colorTypeText = ResourceStrings.K(1220987109);
				break;
			case ImageMagick.ColorType.ColorSeparation:
				colorTypeText = ResourceStrings.K(1220987118);
				break;
			case ImageMagick.ColorType.ColorSeparationAlpha:
				colorTypeText = ResourceStrings.K(1220987123);
				break;
			case ImageMagick.ColorType.Palette:
				colorTypeText = ResourceStrings.K(1220987072);
				break;
			case ImageMagick.ColorType.PaletteAlpha:
				colorTypeText = ResourceStrings.K(1220987095);
				break;
			case ImageMagick.ColorType.PaletteBilevelAlpha:
				colorTypeText = ResourceStrings.K(1220987174);
				break;
			case ImageMagick.ColorType.Optimize:
				colorTypeText = ResourceStrings.K(1220987191);
				break;
			case ImageMagick.ColorType.Undefined:
				colorTypeText = ResourceStrings.K(1220987192);
				break;
			default:
				colorTypeText = info.OriColorType.ToString();
				break;
			}
			colorTypeText = ResourceStrings.K(1220987802) + colorTypeText;
			if (info.OriHasAlpha)
			{
				alphaText = ResourceStrings.K(1220987149);
			}
			else
			{
				alphaText = ResourceStrings.K(1220987166);
			}
			if (info.isJBIG2)
			{
				depthText = ResourceStrings.K(1220987243);
			}
			else
			{
				uint channelCount = info.OriChannelCount;
				// For the three palette types one channel is subtracted from the count shown, so a
				// palette image reporting 2 channels shows 1.
				if (info.OriColorType == ImageMagick.ColorType.Palette || info.OriColorType == ImageMagick.ColorType.PaletteAlpha || info.OriColorType == ImageMagick.ColorType.PaletteBilevelAlpha)
				{
					channelCount -= 1u;
				}
				depthText = ResourceStrings.K(1220987787) + info.OriColorDepth + ResourceStrings.K(1220987214) + channelCount + ResourceStrings.K(1220987219);
			}
			// Both density axes use the same number format and are joined by the same separator
			// used elsewhere in this method.
			densityText = ResourceStrings.K(1220987893) + info.OriDensityX.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220987300) + info.OriDensityY.ToString(ResourceStrings.K(1220993616));
			// The unit text starts as the same text the per-inch branch sets, so every unit other
			// than per-centimeter shows it. The print size keeps its bare prefix unless one of the
			// two branches below fills it in.
			unitText = ResourceStrings.K(1220987308);
			if (info.OriDensityUnits == ImageMagick.DensityUnit.PixelsPerCentimeter)
			{
				unitText = ResourceStrings.K(1220987269);
				try
				{
					// Print size in centimetres is pixels divided by pixels per centimetre, e.g.
					// 1000 px at 40 gives 25. A zero density gives 0 on that axis, which selects
					// the fallback text below.
					double printWidth = info.OriDensityX != 0.0 ? info.OriWidth / info.OriDensityX : 0.0;
					double printHeight = info.OriDensityY != 0.0 ? info.OriHeight / info.OriDensityY : 0.0;
					if (printWidth != 0.0 && printHeight != 0.0)
					{
						printSizeText = ResourceStrings.K(1220987817) + printWidth.ToString(ResourceStrings.K(1220987282)) + ResourceStrings.K(1220995344) + printHeight.ToString(ResourceStrings.K(1220987282));
					}
					else
					{
						printSizeText = ResourceStrings.K(1220987365);
					}
				}
				catch
				{
				}
			}
			// Pixels per inch divided into pixels gives inches, and multiplying by 2.54 turns them
			// into centimetres: 3000 px at 300 ppi gives 10 in, shown as 25.4. Both branches
			// therefore show centimetres.
			if (info.OriDensityUnits == ImageMagick.DensityUnit.PixelsPerInch)
			{
				unitText = ResourceStrings.K(1220987308);
				try
				{
					double printWidth = 0.0;
					double printHeight = 0.0;
					if (info.OriDensityX != 0.0)
					{
						printWidth = info.OriWidth / info.OriDensityX * 2.54;
					}
					if (info.OriDensityY != 0.0)
					{
						printHeight = info.OriHeight / info.OriDensityY * 2.54;
					}
					if (printWidth != 0.0 && printHeight != 0.0)
					{
						printSizeText = ResourceStrings.K(1220987817) + printWidth.ToString(ResourceStrings.K(1220987282)) + ResourceStrings.K(1220995344) + printHeight.ToString(ResourceStrings.K(1220987282));
					}
					else
					{
						printSizeText = ResourceStrings.K(1220987365);
					}
				}
				catch
				{
				}
			}
			if (info.isJBIG2)
			{
				compressionText = ResourceStrings.K(1220987390);
			}
			else
			{
				string qualityText = ResourceStrings.K(1220987347);
				// A quality of 0 keeps the default quality text; any positive value is shown as
				// its number.
				if (info.OriQuality > 0u)
				{
					qualityText = info.OriQuality.ToString();
				}
				// Uncompressed images get a single text with no quality; all others show the
				// method name, a separator and the quality.
				if (info.OriCompress == ImageMagick.CompressionMethod.NoCompression)
				{
					compressionText = ResourceStrings.K(1220987355);
				}
				else
				{
					compressionText = ResourceStrings.K(1220986918) + info.OriCompress + ResourceStrings.K(1220987300) + qualityText;
				}
			}
			fileSizeText = ResourceStrings.K(1220986929) + ImageLoader.GetInstance().FormatFileSize(info.Filesize);
			if (info.OriColorProfile != null)
			{
				iccText = ResourceStrings.K(1220986880) + info.OriColorProfile.Name;
			}
			else
			{
				iccText = ResourceStrings.K(1220988468);
			}
			// Only three tag names are examined. Of those, only the first sets commentText; when
			// the tag appears more than once, the last one wins.
			if (info.OriExifProfile != null)
			{
				exifText = ResourceStrings.K(1220988417);
				foreach (ImageMagick.IExifValue exifValue in info.OriExifProfile.Values)
				{
					string tagName = exifValue.Tag.ToString();
					string valueText = string.Empty;
					if (tagName == ResourceStrings.K(1220988446) || tagName == ResourceStrings.K(1220988520) || tagName == ResourceStrings.K(1220988481))
					{
						if (exifValue.IsArray)
						{
							// The value is dynamic, so its Length and indexing are resolved at run
							// time and any mismatch throws into the catch below.
							dynamic value = exifValue.GetValue();
							bool isValidString = false;
							try
							{
								StringBuilder stringBuilder = new StringBuilder();
								for (int i = 0; i < value.Length; i++)
								{
									char c = (char)value[i];
									// Only printable ASCII, space through tilde, is kept: [72,
									// 105, 0] becomes "Hi".
									if (c >= ' ' && c <= '~')
									{
										stringBuilder.Append(c);
										isValidString = true;
									}
								}
								// When no element is printable, the raw elements are joined with
								// commas instead and the trailing comma is dropped, so [0, 1, 2]
								// becomes "0,1,2". An empty array leaves an empty string.
								if (!isValidString)
								{
									stringBuilder.Clear();
									for (int j = 0; j < value.Length; j++)
									{
										stringBuilder.Append(value[j]);
										stringBuilder.Append(',');
									}
									if (stringBuilder.Length > 1)
									{
										stringBuilder.Remove(stringBuilder.Length - 1, 1);
									}
								}
								valueText = stringBuilder.ToString();
								// The result is cut to 32 characters so a long tag cannot widen
								// the info table.
								if (valueText.Length > 32)
								{
									valueText = valueText.Substring(0, 32);
								}
							}
							catch
							{
								// On failure, a Rational first element selects one fixed text and
								// anything else selects another.
								if (value[0] is ImageMagick.Rational)
								{
									valueText = ResourceStrings.K(1220987300);
								}
								else
								{
									valueText = ResourceStrings.K(1220988584);
								}
							}
						}
						else
						{
							valueText = exifValue.ToString();
						}
						if (tagName == ResourceStrings.K(1220988446))
						{
							commentText = ResourceStrings.K(1220986990) + valueText;
						}
					}
				}
			}
			else
			{
				exifText = ResourceStrings.K(1220988544);
			}
		}
		// The fourteen assignments run between SuspendLayout and ResumeLayout, so the table lays
		// out once rather than once per label.
		base.SuspendLayout();
		this.formatLabel.Text = formatText;
		this.sizeLabel.Text = sizeText;
		this.printSizeLabel.Text = printSizeText;
		this.densityLabel.Text = densityText;
		this.densityUnitLabel.Text = unitText;
		this.channelDepthLabel.Text = depthText;
		this.colorSpaceLabel.Text = colorSpaceText;
		this.colorTypeLabel.Text = colorTypeText;
		this.compressionLabel.Text = compressionText;
		this.alphaLabel.Text = alphaText;
		this.fileSizeLabel.Text = fileSizeText;
		this.iccLabel.Text = iccText;
		this.exifLabel.Text = exifText;
		this.commentLabel.Text = commentText;
		base.ResumeLayout();
	}
	public void ApplyColorScheme()
	{
		// ThemeProvider.Current().GetPalette() is read again on each line, so every line uses
		// whatever theme is current at that moment. Zoom, pen width and the five tone sliders take
		// success colors; radius and strength take background colors.
		this.zoomSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.zoomSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.zoomSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.radiusSlider.ThumbColor = ThemeProvider.Current().GetPalette().LightestBackground();
		this.radiusSlider.BarColor = ThemeProvider.Current().GetPalette().DarkAccentBackground();
		this.radiusSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.strengthSlider.ThumbColor = ThemeProvider.Current().GetPalette().LightestBackground();
		this.strengthSlider.BarColor = ThemeProvider.Current().GetPalette().DarkAccentBackground();
		this.strengthSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.penWidthSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.penWidthSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.penWidthSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.highlightsShadowsSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.highlightsShadowsSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.highlightsShadowsSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.brightnessContrastSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.brightnessContrastSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.brightnessContrastSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.gammaSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.gammaSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.gammaSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.hueSaturationSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.hueSaturationSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.hueSaturationSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.temperatureTintSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.temperatureTintSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.temperatureTintSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
	}
	public void SetZoomStatus(int zoomLevelIndex, float? scale)
	{
		// The secondary message is cleared on the calling thread before the index check, so a
		// negative index clears it but leaves the slider and label unchanged.
		ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
		if (zoomLevelIndex >= 0)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				// suppressEvents keeps this programmatic change from firing OnZoomSliderChanged
				// and feeding the value back to the loader.
				this.zoomSlider.suppressEvents = true;
				// This index is in the same units that OnZoomSliderChanged passes to SetZoomLevel,
				// so slider and loader agree after the update.
				this.zoomSlider.Value = zoomLevelIndex;
				this.zoomSlider.suppressEvents = false;
				float percent = 100f;
				// Scales below 1 use one number format and 1 or above use another; e.g. 0.5
				// becomes 50 in the first format. A null scale yields only the suffix, because the
				// null product concatenates as empty and fails the >= test.
				string text = (scale * percent)?.ToString(ResourceStrings.K(1220993094)) + ResourceStrings.K(1220993097);
				if (scale >= 1f)
				{
					text = (scale * percent)?.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993097);
				}
				this.zoomLabel.Text = text;
			}));
		}
	}
	private void OnZoomSliderChanged(object sender, ValueChangedEventArgs e)
	{
		// Fires only for user changes, because SetZoomStatus suppresses events while it sets the
		// value.
		ImageLoader.GetInstance().SetZoomLevel(e.Value());
	}
	private void OnZoomModeLabelClick(object sender, EventArgs e)
	{
		// Steps through the zoom modes, wrapping from the last back to the first. The label text
		// is taken from a comma-separated list indexed by the mode's numeric value, so that list
		// needs an entry for every mode.
		this.AutoZoom += 1;
		if (this.AutoZoom > AutoZoomMode.ShrinkAndEnlargeToClientSize)
		{
			this.AutoZoom = AutoZoomMode.OriginalSize;
		}
		string[] modeNames = ResourceStrings.K(1220988569).Split(new char[]
		{
			','
		});
		// With fewer names than modes, this index throws IndexOutOfRangeException.
		string text = modeNames[(int)this.AutoZoom] ?? string.Empty;
		this.zoomModeLabel.Text = ((text != null) ? text : string.Empty);
		ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220988612) + text);
		// The label and message are updated before the auto zoom runs.
		ImageLoader.GetInstance().ApplyAutoZoom(true);
	}
	private void OnZoomResetClick(object sender, EventArgs e)
	{
		// The two modes are set in this order, so ScaleToWidth is the last mode the loader
		// receives.
		ImageLoader.GetInstance().SetZoomMode(ZoomMode.LockZoom);
		ImageLoader.GetInstance().SetZoomMode(ZoomMode.ScaleToWidth);
	}
	private void OnRadiusChanged(object sender, ValueChangedEventArgs e)
	{
		// Label and field update on every event, including Move, so the number tracks the drag
		// even when nothing is rendered.
		this.radiusLabel.Text = ResourceStrings.K(1220988631) + e.Value();
		this.processingRadius = e.Value();
		// Nothing is rendered unless the processed render box is checked and no tone reset is
		// running.
		if (!this.IsProcessedRenderOn())
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		// Mouse up renders with false as the second argument; any other non-Move state, such as a
		// click, renders with true. OnStrengthChanged follows the same pattern.
		if (e.State() == MouseState.Up)
		{
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
			return;
		}
		ImageLoader.GetInstance().RenderInBackground(string.Empty, true);
	}
	private void OnStrengthChanged(object sender, ValueChangedEventArgs e)
	{
		this.strengthLabel.Text = ResourceStrings.K(1220988634) + e.Value();
		this.processingStrength = e.Value();
		if (!this.IsProcessedRenderOn())
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		if (e.State() == MouseState.Up)
		{
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
			return;
		}
		ImageLoader.GetInstance().RenderInBackground(string.Empty, true);
	}
	private void OnPenWidthChanged(object sender, ValueChangedEventArgs e)
	{
		this.penWidthLabel.Text = ResourceStrings.K(1220988713) + e.Value();
		this.penWidth = e.Value();
		// A drag updates only the label and field; the loader hears of the width only when the
		// state is not Move.
		if (e.State() == MouseState.Move)
		{
			return;
		}
		ImageLoader.GetInstance().ApplyViewerSettings();
		// Alpha 160 is used while the translucent pen is checked and 255 otherwise.
		// OnTranslucentPenCheckedChanged uses the same pair.
		if (this.translucentPenCheckBox.Checked)
		{
			ImageLoader.GetInstance().SetStrokeAlpha(160);
		}
		else
		{
			ImageLoader.GetInstance().SetStrokeAlpha(255);
		}
		// Runs after both the settings and the stroke alpha have been set, so the cursor is built
		// from the new width and alpha.
		ImageLoader.GetInstance().UpdatePenCursor(true);
	}
	private void OnTranslucentPenCheckedChanged(object sender, EventArgs e)
	{
		if (this.translucentPenCheckBox.Checked)
		{
			ImageLoader.GetInstance().SetStrokeAlpha(160);
			return;
		}
		ImageLoader.GetInstance().SetStrokeAlpha(255);
	}
	private void OnWhitePenCheckedChanged(object sender, EventArgs e)
	{
		// The radio raises this on both check and uncheck, so the Checked test makes only the
		// newly chosen color act. Alpha is reapplied only when translucent is on; the other three
		// pen handlers work the same way.
		if (this.whitePenRadio.Checked)
		{
			this.secondaryColor = Color.White;
			ImageLoader.GetInstance().ApplyViewerSettings();
			if (this.translucentPenCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetStrokeAlpha(160);
			}
		}
	}
	private void OnRedPenCheckedChanged(object sender, EventArgs e)
	{
		if (this.redPenRadio.Checked)
		{
			this.secondaryColor = Color.Red;
			ImageLoader.GetInstance().ApplyViewerSettings();
			if (this.translucentPenCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetStrokeAlpha(160);
			}
		}
	}
	private void OnBluePenCheckedChanged(object sender, EventArgs e)
	{
		if (this.bluePenRadio.Checked)
		{
			this.secondaryColor = Color.Blue;
			ImageLoader.GetInstance().ApplyViewerSettings();
			if (this.translucentPenCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetStrokeAlpha(160);
				return;
			}
		}
	}
	private void OnBlackPenCheckedChanged(object sender, EventArgs e)
	{
		if (this.blackPenRadio.Checked)
		{
			this.secondaryColor = Color.Black;
			ImageLoader.GetInstance().ApplyViewerSettings();
			if (this.translucentPenCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetStrokeAlpha(160);
			}
		}
	}
	private void OnStepBackClick(object sender, EventArgs e)
	{
		this.StepBackStrokes();
	}
	private void OnStepForwardClick(object sender, EventArgs e)
	{
		this.StepForwardStrokes();
	}
	public void StepBackStrokes()
	{
		// Runs the command only while the button is toggled, which SetStepButtonsEnabled controls;
		// StepForwardStrokes below is gated the same way.
		if (this.stepBackButton.IsToggled())
		{
			ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993856));
		}
	}
	public void StepForwardStrokes()
	{
		if (this.stepForwardButton.IsToggled())
		{
			ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993875));
		}
	}
	private void OnFlipWheelCheckedChanged(object sender, EventArgs e)
	{
		// No field stores the flip; IsWheelFlipped reads the checkbox whenever asked.
		ImageLoader.GetInstance().RefreshStatusText();
	}
	private void OnProfileLinkClick(object sender, EventArgs e)
	{
		// UseShellExecute lets the shell open the target by association rather than start it as an
		// executable; the source link below does the same.
		Process.Start(new ProcessStartInfo(ResourceStrings.K(1220988732))
		{
			UseShellExecute = true
		});
	}
	private void OnSourceLinkClick(object sender, EventArgs e)
	{
		Process.Start(new ProcessStartInfo(ResourceStrings.K(1220988786))
		{
			UseShellExecute = true
		});
	}
	private void OnSortModeClick(object sender, EventArgs e)
	{
		// Cycles SortMode from Last back to First. The comma-separated list must hold an entry for
		// every value.
		this.SortMode += 1;
		if (this.SortMode > PhotoBoxSettings.Last)
		{
			this.SortMode = PhotoBoxSettings.First;
		}
		string[] modeNames = ResourceStrings.K(1220988803).Split(new char[]
		{
			','
		});
		string text = modeNames[(int)this.SortMode] ?? string.Empty;
		// The suffix depends on whether the chosen name contains a given substring.
		if (text.Contains(ResourceStrings.K(1220987910)))
		{
			this.sortModeLabel.Text = text + ResourceStrings.K(1220987915);
		}
		else
		{
			this.sortModeLabel.Text = text + ResourceStrings.K(1220987932);
		}
		// The tree is rebuilt only after SortMode and the label have been updated.
		ImageLoader.GetInstance().RebuildTree();
	}
	public void SetStepButtonsEnabled(bool canStepBack, bool canStepForward)
	{
		// Control.Invoke throws if the window handle does not exist yet, so unlike SetActiveSafe
		// this and the other Set… methods below need a created form.
		base.Invoke(new MethodInvoker(delegate
		{
			this.stepBackButton.SetToggled(canStepBack);
			this.stepForwardButton.SetToggled(canStepForward);
		}));
	}
	public void SetPerspectiveButtonsEnabled(bool applyEnabled, bool isDistorted)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			// applyEnabled drives only the apply button; isDistorted drives both discard and
			// commit.
			this.perspectiveApplyButton.Enabled = applyEnabled;
			this.perspectiveDiscardButton.Enabled = isDistorted;
			this.perspectiveCommitButton.Enabled = isDistorted;
		}));
	}
	public void SetToneButtonsEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.toneCommitButton.Enabled = isEnabled;
			this.toneDiscardButton.Enabled = isEnabled;
		}));
	}
	public void SetTonePreviewEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.tonePreviewCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetPerspectiveCheckEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.perspectiveCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetProcessedRenderEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.processedRenderCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetPanelsEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			// Only these five panels are affected; the info, sort and crop selection panels stay
			// enabled.
			this.viewControlPanel.Enabled = isEnabled;
			this.penPanel.Enabled = isEnabled;
			this.tonePanel.Enabled = isEnabled;
			this.processingPanel.Enabled = isEnabled;
			this.perspectivePanel.Enabled = isEnabled;
		}));
	}
	private void OnProcessedRenderCheckedChanged(object sender, EventArgs e)
	{
		// Settings are applied before the message is shown and before the re-render, so the render
		// sees the new checkbox state.
		ImageLoader.GetInstance().ApplyViewerSettings();
		ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
		if (this.processedRenderCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988001));
		}
		else
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988076));
		}
		ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
	}
	private void OnPerspectiveCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyViewerSettings();
		if (this.perspectiveCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988091));
			ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
			return;
		}
		ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988168));
		ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
		// Turning the perspective off disables all three apply and reset buttons.
		this.perspectiveApplyButton.Enabled = false;
		this.perspectiveDiscardButton.Enabled = false;
		this.perspectiveCommitButton.Enabled = false;
		// When the perspective is turned off, a re-render happens only while processed render is
		// checked.
		if (this.processedRenderCheckBox.Checked)
		{
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
		}
	}
	private void OnPerspectiveApplyClick(object sender, EventArgs e)
	{
		// The panels are disabled around ExecuteCommand and enabled again afterwards. The button states
		// are set in between.
		this.SetPanelsEnabled(false);
		ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993820));
		// After apply, the buttons stand at apply off, discard on, commit on; discard resets them
		// to on, off, off, and commit to all off.
		this.perspectiveApplyButton.Enabled = false;
		this.perspectiveDiscardButton.Enabled = true;
		this.perspectiveCommitButton.Enabled = true;
		this.SetPanelsEnabled(true);
	}
	private void OnPerspectiveDiscardClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993798));
		this.perspectiveApplyButton.Enabled = true;
		this.perspectiveDiscardButton.Enabled = false;
		this.perspectiveCommitButton.Enabled = false;
	}
	private void OnPerspectiveCommitClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993909));
		this.perspectiveApplyButton.Enabled = false;
		this.perspectiveDiscardButton.Enabled = false;
		this.perspectiveCommitButton.Enabled = false;
	}
	private void OnMeasuredSizeCheckedChanged(object sender, EventArgs e)
	{
		// The measured size mode disables the paper swap and density inputs. Any other mode enables
		// them again.
		if (this.measuredSizeRadio.Checked)
		{
			this.swapPaperCheckBox.Enabled = false;
			this.paperDensityTextBox.Enabled = false;
			this.paperDensityLabel.Enabled = false;
			this.paperSize = EffectSettings.MeasuredSize;
			ImageLoader.GetInstance().ApplyViewerSettings();
			return;
		}
		// This handler also runs when the radio becomes unchecked, so picking A4 or letter enables
		// the inputs here while that radio's own handler stores paperSize.
		this.swapPaperCheckBox.Enabled = true;
		this.paperDensityTextBox.Enabled = true;
		this.paperDensityLabel.Enabled = true;
	}
	private void OnA4CheckedChanged(object sender, EventArgs e)
	{
		if (this.a4Radio.Checked)
		{
			this.paperSize = EffectSettings.A4;
			ImageLoader.GetInstance().ApplyViewerSettings();
		}
	}
	private void OnLetterCheckedChanged(object sender, EventArgs e)
	{
		if (this.letterRadio.Checked)
		{
			this.paperSize = EffectSettings.Letter;
			ImageLoader.GetInstance().ApplyViewerSettings();
		}
	}
	private void OnSwapPaperCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyViewerSettings();
	}
	private void OnPaperDensityTextChanged(object sender, EventArgs e)
	{
		// This runs on every keystroke, so partial text such as an empty box reaches
		// ApplyViewerSettings, where ReadPaperDensity turns it into 96.
		ImageLoader.GetInstance().ApplyViewerSettings();
	}
	private void OnLightnessCheckedChanged(object sender, EventArgs e)
	{
		if (this.lightnessRadio.Checked)
		{
			// The mode is rendered whether or not the processed render box is checked.
			this.processingMode = 0;
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
		}
	}
	private void OnColorCheckedChanged(object sender, EventArgs e)
	{
		if (this.colorRadio.Checked)
		{
			this.processingMode = 1;
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
		}
	}
	private void OnColorAlphaCheckedChanged(object sender, EventArgs e)
	{
		if (this.colorAlphaRadio.Checked)
		{
			this.processingMode = 2;
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
		}
	}
	private void OnToggleInfoClick(object sender, EventArgs e)
	{
		this.infoPanel.Visible = !this.infoPanel.Visible;
		// infoTable is inside infoPanel, and a child reports Visible as false while its parent is
		// hidden, so this test reflects the new panel state.
		if (this.infoTable.Visible)
		{
			this.toggleInfoLabel.Text = ResourceStrings.K(1220997894);
			return;
		}
		this.toggleInfoLabel.Text = ResourceStrings.K(1220997951);
	}
	private void OnTonePreviewCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyViewerSettings();
		ImageLoader.GetInstance().ShowSecondaryMessage(string.Empty);
		if (this.tonePreviewCheckBox.Checked)
		{
			// Turning on renders in the background; turning off runs the same command as
			// OnToneDiscardClick. The commit and discard buttons are left as they are either way.
			ImageLoader.GetInstance().RenderInBackground(string.Empty, false);
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988259));
		}
		else
		{
			ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993755));
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988248));
		}
		// isResetting stays true while the five sliders are reset, so their change handlers still
		// update their labels but return before PreviewTone and before enabling the apply and
		// reset buttons. It also makes IsProcessedRenderOn false for that time. Keep the reset calls
		// between these two assignments.
		this.isResetting = true;
		this.highlightsShadowsSlider.ResetValues();
		// Each slider is enabled only while the tone preview is checked.
		this.highlightsShadowsSlider.Enabled = this.tonePreviewCheckBox.Checked;
		this.brightnessContrastSlider.ResetValues();
		this.brightnessContrastSlider.Enabled = this.tonePreviewCheckBox.Checked;
		this.gammaSlider.ResetValues();
		this.gammaSlider.Enabled = this.tonePreviewCheckBox.Checked;
		this.hueSaturationSlider.ResetValues();
		this.hueSaturationSlider.Enabled = this.tonePreviewCheckBox.Checked;
		this.temperatureTintSlider.ResetValues();
		this.temperatureTintSlider.Enabled = this.tonePreviewCheckBox.Checked;
		this.isResetting = false;
		// The options panel is shown or hidden only after the resets, so the sliders are already
		// at their defaults when it appears.
		this.toneOptionsPanel.Visible = this.tonePreviewCheckBox.Checked;
	}
	private void OnHighlightsShadowsChanged(object sender, TripleValueChangedEventArgs e)
	{
		float left = e.LeftValue();
		float right = e.RightValue();
		float middle = e.MiddleValue();
		// With the defaults (left -100, right 100) both shadows and highlights start at 0.
		// Moving the left thumb to -50 gives 0.5.
		this.shadows = (left + 100f) / 100f;
		// Right 100 gives 0 and right 200 gives 1; shadows run from -1 at left -200 to 1 at left
		// 0.
		this.highlights = (right - 100f) / 100f;
		// All five sliders have LimitMiddleRange false, so the middle position is taken over the
		// full -200..200 range instead: middle 0 gives 0.5 and clarity 0, middle 100 gives 0.75
		// and clarity 0.5.
		float middleFraction = (middle - left) / (right - left);
		if (!this.highlightsShadowsSlider.LimitMiddleRange)
		{
			middleFraction = (middle - this.highlightsShadowsSlider.Minimum) / (this.highlightsShadowsSlider.Maximum - this.highlightsShadowsSlider.Minimum);
		}
		this.clarity = (middleFraction - 0.5f) * 2f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		// The label shows each value times 100 in the order left, middle, right.
		this.highlightsShadowsLabel.Text = (this.shadows * 100f).ToString(format) + separator + (this.clarity * 100f).ToString(format) + separator + (this.highlights * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		// A mouse state of Move returns before the view is refreshed, so this state updates only the
		// fields and the label.
		if (e.State() == MouseState.Move)
		{
			return;
		}
		// The commit and discard buttons are enabled only after a preview has been produced.
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnBrightnessContrastChanged(object sender, TripleValueChangedEventArgs e)
	{
		float left = e.LeftValue();
		float right = e.RightValue();
		float middle = e.MiddleValue();
		// The same mapping as the highlights and shadows slider, divided by 4 more, so the full left range -200..0
		// becomes -0.25..0.25. Example: left -60 gives 0.1.
		this.blackPoint = (left + 100f) / 100f / 4f;
		this.whitePoint = (right - 100f) / 100f / 4f;
		float middleFraction = (middle - left) / (right - left);
		if (!this.brightnessContrastSlider.LimitMiddleRange)
		{
			middleFraction = (middle - this.brightnessContrastSlider.Minimum) / (this.brightnessContrastSlider.Maximum - this.brightnessContrastSlider.Minimum);
		}
		// Same middle mapping as clarity: -1 at the far left, 1 at the far right.
		this.contrast = (middleFraction - 0.5f) * 2f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.brightnessContrastLabel.Text = (this.blackPoint * 100f).ToString(format) + separator + (this.contrast * 100f).ToString(format) + separator + (this.whitePoint * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnGammaChanged(object sender, TripleValueChangedEventArgs e)
	{
		float left = e.LeftValue();
		float right = e.RightValue();
		float middle = e.MiddleValue();
		// The left value maps to (left + 100) / 100 and then 1 is added, so the default left of
		// -100 gives gammaAmplitude 1. The label subtracts the 1 again so the default still shows 0.
		this.gammaAmplitude = (left + 100f) / 100f;
		this.gammaAmplitude += 1f;
		// Right 200 gives an offset of 1 and the default right of 100 gives 0.
		this.gammaOffset = (right - 100f) / 100f;
		float middleFraction = (middle - left) / (right - left);
		if (!this.gammaSlider.LimitMiddleRange)
		{
			middleFraction = (middle - this.gammaSlider.Minimum) / (this.gammaSlider.Maximum - this.gammaSlider.Minimum);
		}
		// Unlike the other sliders this is the raw position plus 0.5, so the centre gives 1.0 and
		// the range is 0.5..1.5. The label shows (exponent - 1) * 2 * 100, which gives -100..100.
		// Example: position 0.75 gives 1.25, shown as 50.
		this.gammaExponent = middleFraction + 0.5f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.gammaLabel.Text = ((this.gammaAmplitude - 1f) * 100f).ToString(format) + separator + ((this.gammaExponent - 1f) * 2f * 100f).ToString(format) + separator + (this.gammaOffset * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnHueSaturationChanged(object sender, TripleValueChangedEventArgs e)
	{
		float left = e.LeftValue();
		float right = e.RightValue();
		float middle = e.MiddleValue();
		this.hueAngle = (left + 100f) / 100f;
		// The hue angle spans -180 at left -200 to 180 at left 0; the default left of -100 gives
		// 0.
		this.hueAngle *= 180f;
		// saturation is 1 at the default right value of 100. The label shows (saturation - 1) * 100,
		// so the default reads 0.
		this.saturation = (right - 100f) / 100f;
		this.saturation += 1f;
		float middleFraction = (middle - left) / (right - left);
		if (!this.hueSaturationSlider.LimitMiddleRange)
		{
			middleFraction = (middle - this.hueSaturationSlider.Minimum) / (this.hueSaturationSlider.Maximum - this.hueSaturationSlider.Minimum);
		}
		// The straighten angle spans -15 to 15 degrees; middle 100 gives a position of 0.75 and so
		// 7.5 degrees.
		this.straightenAngle = (middleFraction - 0.5f) * 2f * 15f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		// An exact zero uses the same format as the other two numbers. Any other angle gets its
		// own format string.
		if (this.straightenAngle == 0f)
		{
			this.hueSaturationLabel.Text = this.hueAngle.ToString(format) + separator + this.straightenAngle.ToString(format) + separator + ((this.saturation - 1f) * 100f).ToString(format);
		}
		else
		{
			this.hueSaturationLabel.Text = this.hueAngle.ToString(format) + separator + this.straightenAngle.ToString(ResourceStrings.K(1220993094)) + separator + ((this.saturation - 1f) * 100f).ToString(format);
		}
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnTemperatureTintChanged(object sender, TripleValueChangedEventArgs e)
	{
		float left = e.LeftValue();
		float right = e.RightValue();
		float middle = e.MiddleValue();
		this.tint = (left + 100f) / 100f;
		this.temperature = (right - 100f) / 100f;
		float middleFraction = (middle - left) / (right - left);
		if (!this.temperatureTintSlider.LimitMiddleRange)
		{
			middleFraction = (middle - this.temperatureTintSlider.Minimum) / (this.temperatureTintSlider.Maximum - this.temperatureTintSlider.Minimum);
		}
		// Exposure spans -2 to 2; middle 100 gives position 0.75, exposure 1, shown as 100.
		this.exposure = (middleFraction - 0.5f) * 4f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.temperatureTintLabel.Text = (this.tint * 100f).ToString(format) + separator + (this.exposure * 100f).ToString(format) + separator + (this.temperature * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.Move)
		{
			return;
		}
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnToneCommitClick(object sender, EventArgs e)
	{
		// The buttons are disabled after the command runs, so a second commit needs a new slider
		// change first; discard below works the same way.
		ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993844));
		this.toneCommitButton.Enabled = false;
		this.toneDiscardButton.Enabled = false;
	}
	private void OnToneDiscardClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ExecuteCommand(ResourceStrings.K(1220993755));
		this.toneCommitButton.Enabled = false;
		this.toneDiscardButton.Enabled = false;
	}
	private void OnKeepSizeCheckedChanged(object sender, EventArgs e)
	{
		// This checkbox sits inside toneOptionsPanel, which is visible only while tone preview is
		// checked, so it can only be clicked during a preview.
		ImageLoader.GetInstance().PreviewTone();
		this.toneCommitButton.Enabled = true;
		this.toneDiscardButton.Enabled = true;
	}
	private void OnCropSelectionCheckedChanged(object sender, EventArgs e)
	{
		// Settings are applied before the message, so the loader already knows the new state when
		// the message appears.
		ImageLoader.GetInstance().ApplyViewerSettings();
		if (this.cropSelectionCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988349));
			return;
		}
		ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988302));
	}
	private void OnWhiteSelectionCheckedChanged(object sender, EventArgs e)
	{
		if (this.whiteSelectionRadio.Checked)
		{
			// The selection color is set on the loader directly, with no ApplyViewerSettings call;
			// the blue and red handlers do the same.
			ImageLoader.GetInstance().SelectionColor = Color.White;
		}
	}
	private void OnBlueSelectionCheckedChanged(object sender, EventArgs e)
	{
		if (this.blueSelectionRadio.Checked)
		{
			ImageLoader.GetInstance().SelectionColor = Color.Blue;
		}
	}
	private void OnRedSelectionCheckedChanged(object sender, EventArgs e)
	{
		if (this.redSelectionRadio.Checked)
		{
			ImageLoader.GetInstance().SelectionColor = Color.Red;
		}
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			// components holds the tooltip; the child controls are disposed by the base class
			// through its Controls collection.
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Initial Checked and Value settings come before each handler is attached, so
	/// measuredSizeRadio, keepSizeCheckBox, the default radios and the slider starting values raise
	/// no events. That is why the constructor disables the paper inputs itself and why the tone
	/// fields keep their initializers. Layout is suspended on every panel before the controls are
	/// added and resumed at the end.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		this.mainFlowPanel = new FlowLayoutPanel();
		this.infoHeaderPanel = new Panel();
		this.infoTitleLabel = new AutoHeightLabel();
		this.toggleInfoLabel = new ClickableLabel();
		this.infoPanel = new Panel();
		this.infoTable = new TableLayoutPanel();
		this.formatLabel = new AutoHeightLabel();
		this.sizeLabel = new AutoHeightLabel();
		this.fileSizeLabel = new AutoHeightLabel();
		this.commentLabel = new AutoHeightLabel();
		this.exifLabel = new AutoHeightLabel();
		this.channelDepthLabel = new AutoHeightLabel();
		this.colorSpaceLabel = new AutoHeightLabel();
		this.colorTypeLabel = new AutoHeightLabel();
		this.densityUnitLabel = new AutoHeightLabel();
		this.densityLabel = new AutoHeightLabel();
		this.printSizeLabel = new AutoHeightLabel();
		this.compressionLabel = new AutoHeightLabel();
		this.iccLabel = new AutoHeightLabel();
		this.alphaLabel = new AutoHeightLabel();
		this.viewToolPanel = new FlowLayoutPanel();
		this.viewToolTitleLabel = new AutoHeightLabel();
		this.sortModeLabel = new ClickableLabel();
		this.viewControlPanel = new FlowLayoutPanel();
		this.viewControlTitleLabel = new AutoHeightLabel();
		this.mosaicLabel = new AutoHeightLabel();
		this.zoomModeLabel = new AutoHeightLabel();
		this.flipWheelCheckBox = new CircleCheckBox();
		this.zoomSlider = new ValueSlider();
		this.zoomLabel = new AutoHeightLabel();
		this.zoomResetButton = new AutoHeightLabel();
		this.viewControlSpacer = new FlowLayoutPanel();
		this.cropSelectionPanel = new FlowLayoutPanel();
		this.cropSelectionCheckBox = new CircleCheckBox();
		this.whiteSelectionRadio = new SettingsRadioButton();
		this.blueSelectionRadio = new SettingsRadioButton();
		this.redSelectionRadio = new SettingsRadioButton();
		this.cropSelectionSpacer = new FlowLayoutPanel();
		this.penPanel = new FlowLayoutPanel();
		this.penTitleLabel = new AutoHeightLabel();
		this.translucentPenCheckBox = new CircleCheckBox();
		this.penWidthSlider = new ValueSlider();
		this.penWidthLabel = new AutoHeightLabel();
		this.penColorLabel = new AutoHeightLabel();
		this.whitePenRadio = new SettingsRadioButton();
		this.redPenRadio = new SettingsRadioButton();
		this.bluePenRadio = new SettingsRadioButton();
		this.blackPenRadio = new SettingsRadioButton();
		this.stepBackButton = new DialogButton();
		this.stepForwardButton = new DialogButton();
		this.tonePanel = new FlowLayoutPanel();
		this.tonePreviewCheckBox = new CircleCheckBox();
		this.toneDiscardButton = new AutoHeightLabel();
		this.toneCommitButton = new AutoHeightLabel();
		this.toneOptionsPanel = new FlowLayoutPanel();
		this.highlightsShadowsTitleLabel = new AutoHeightLabel();
		this.highlightsShadowsSlider = new TripleSlider();
		this.highlightsShadowsLabel = new AutoHeightLabel();
		this.brightnessContrastTitleLabel = new AutoHeightLabel();
		this.brightnessContrastSlider = new TripleSlider();
		this.brightnessContrastLabel = new AutoHeightLabel();
		this.gammaTitleLabel = new AutoHeightLabel();
		this.gammaSlider = new TripleSlider();
		this.gammaLabel = new AutoHeightLabel();
		this.hueSaturationTitleLabel = new AutoHeightLabel();
		this.keepSizeCheckBox = new CircleCheckBox();
		this.hueSaturationSlider = new TripleSlider();
		this.hueSaturationLabel = new AutoHeightLabel();
		this.temperatureTintTitleLabel = new AutoHeightLabel();
		this.temperatureTintSlider = new TripleSlider();
		this.temperatureTintLabel = new AutoHeightLabel();
		this.processingPanel = new FlowLayoutPanel();
		this.processedRenderCheckBox = new CircleCheckBox();
		this.profileLinkLabel = new ClickableLabel();
		this.radiusSlider = new ValueSlider();
		this.radiusLabel = new AutoHeightLabel();
		this.strengthSlider = new ValueSlider();
		this.strengthLabel = new AutoHeightLabel();
		this.lightnessRadio = new SettingsRadioButton();
		this.colorRadio = new SettingsRadioButton();
		this.colorAlphaRadio = new SettingsRadioButton();
		this.perspectivePanel = new FlowLayoutPanel();
		this.perspectiveCheckBox = new CircleCheckBox();
		this.sourceLinkLabel = new ClickableLabel();
		this.measuredSizeRadio = new SettingsRadioButton();
		this.a4Radio = new SettingsRadioButton();
		this.letterRadio = new SettingsRadioButton();
		this.swapPaperCheckBox = new CircleCheckBox();
		this.paperDensityLabel = new AutoHeightLabel();
		this.paperDensityTextBox = new FocusTextBox();
		this.perspectiveApplyButton = new AutoHeightLabel();
		this.perspectiveDiscardButton = new AutoHeightLabel();
		this.perspectiveCommitButton = new AutoHeightLabel();
		this.toolTip = new ToolTip(this.components);
		this.mainFlowPanel.SuspendLayout();
		this.infoHeaderPanel.SuspendLayout();
		this.infoPanel.SuspendLayout();
		this.infoTable.SuspendLayout();
		this.viewToolPanel.SuspendLayout();
		this.viewControlPanel.SuspendLayout();
		this.cropSelectionPanel.SuspendLayout();
		this.penPanel.SuspendLayout();
		this.tonePanel.SuspendLayout();
		this.toneOptionsPanel.SuspendLayout();
		this.processingPanel.SuspendLayout();
		this.perspectivePanel.SuspendLayout();
		base.SuspendLayout();
		this.mainFlowPanel.Controls.Add(this.infoHeaderPanel);
		this.mainFlowPanel.Controls.Add(this.infoPanel);
		this.mainFlowPanel.Controls.Add(this.viewToolPanel);
		this.mainFlowPanel.Controls.Add(this.viewControlPanel);
		this.mainFlowPanel.Controls.Add(this.cropSelectionPanel);
		this.mainFlowPanel.Controls.Add(this.penPanel);
		this.mainFlowPanel.Controls.Add(this.tonePanel);
		this.mainFlowPanel.Controls.Add(this.processingPanel);
		this.mainFlowPanel.Controls.Add(this.perspectivePanel);
		this.mainFlowPanel.Dock = DockStyle.Fill;
		this.mainFlowPanel.FlowDirection = FlowDirection.TopDown;
		this.mainFlowPanel.Location = new Point(0, 23);
		this.mainFlowPanel.Name = ResourceStrings.K(1220988315);
		this.mainFlowPanel.Size = new Size(324, 837);
		this.mainFlowPanel.TabIndex = 2;
		this.mainFlowPanel.WrapContents = false;
		this.infoHeaderPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.infoHeaderPanel.AutoSize = true;
		this.infoHeaderPanel.BorderStyle = BorderStyle.FixedSingle;
		this.infoHeaderPanel.Controls.Add(this.infoTitleLabel);
		this.infoHeaderPanel.Controls.Add(this.toggleInfoLabel);
		this.mainFlowPanel.SetFlowBreak(this.infoHeaderPanel, true);
		this.infoHeaderPanel.Location = new Point(3, 3);
		this.infoHeaderPanel.Margin = new Padding(3, 3, 3, 0);
		this.infoHeaderPanel.Name = ResourceStrings.K(1220988412);
		this.infoHeaderPanel.Size = new Size(312, 24);
		this.infoHeaderPanel.TabIndex = 24;
		this.infoTitleLabel.SetAutoSize(true);
		this.infoTitleLabel.BackColor = Color.Transparent;
		this.infoTitleLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.infoTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.infoTitleLabel.Location = new Point(3, 0);
		this.infoTitleLabel.Margin = new Padding(3);
		this.infoTitleLabel.Name = ResourceStrings.K(1220988375);
		this.infoTitleLabel.Size = new Size(65, 19);
		this.infoTitleLabel.TabIndex = 2;
		this.infoTitleLabel.Text = ResourceStrings.K(1220981281);
		this.infoTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toggleInfoLabel.SetAutoSize(true);
		this.toggleInfoLabel.BackColor = Color.Transparent;
		this.toggleInfoLabel.Dock = DockStyle.Right;
		this.toggleInfoLabel.Font = new Font(ResourceStrings.K(1220999579), 13.125f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.toggleInfoLabel.ForeColor = Color.FromArgb(79, 115, 251);
		this.toggleInfoLabel.Location = new Point(280, 0);
		this.toggleInfoLabel.Margin = new Padding(3);
		this.toggleInfoLabel.Name = ResourceStrings.K(1220981302);
		this.toggleInfoLabel.Size = new Size(30, 25);
		this.toggleInfoLabel.TabIndex = 5;
		this.toggleInfoLabel.Text = ResourceStrings.K(1220997951);
		this.toggleInfoLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.toggleInfoLabel, ResourceStrings.K(1220981263));
		this.toggleInfoLabel.Click += this.OnToggleInfoClick;
		this.infoPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.infoPanel.BorderStyle = BorderStyle.FixedSingle;
		this.infoPanel.Controls.Add(this.infoTable);
		this.mainFlowPanel.SetFlowBreak(this.infoPanel, true);
		this.infoPanel.Location = new Point(3, 30);
		this.infoPanel.Name = ResourceStrings.K(1220981350);
		this.infoPanel.Size = new Size(312, 153);
		this.infoPanel.TabIndex = 101;
		this.infoTable.AutoSize = true;
		this.infoTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.infoTable.ColumnCount = 2;
		this.infoTable.ColumnStyles.Add(new ColumnStyle());
		this.infoTable.ColumnStyles.Add(new ColumnStyle());
		this.infoTable.Controls.Add(this.formatLabel, 0, 0);
		this.infoTable.Controls.Add(this.sizeLabel, 0, 1);
		this.infoTable.Controls.Add(this.fileSizeLabel, 1, 0);
		this.infoTable.Controls.Add(this.commentLabel, 1, 6);
		this.infoTable.Controls.Add(this.exifLabel, 1, 5);
		this.infoTable.Controls.Add(this.channelDepthLabel, 0, 4);
		this.infoTable.Controls.Add(this.colorSpaceLabel, 0, 5);
		this.infoTable.Controls.Add(this.colorTypeLabel, 0, 6);
		this.infoTable.Controls.Add(this.densityUnitLabel, 1, 2);
		this.infoTable.Controls.Add(this.densityLabel, 1, 1);
		this.infoTable.Controls.Add(this.printSizeLabel, 0, 2);
		this.infoTable.Controls.Add(this.compressionLabel, 1, 7);
		this.infoTable.Controls.Add(this.iccLabel, 0, 7);
		this.infoTable.Controls.Add(this.alphaLabel, 1, 4);
		this.infoTable.Dock = DockStyle.Fill;
		this.infoTable.Location = new Point(0, 0);
		this.infoTable.Margin = new Padding(2);
		this.infoTable.Name = ResourceStrings.K(1220981373);
		this.infoTable.RowCount = 11;
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.RowStyles.Add(new RowStyle());
		this.infoTable.Size = new Size(310, 151);
		this.infoTable.TabIndex = 0;
		this.formatLabel.SetAutoSize(true);
		this.formatLabel.BackColor = Color.Transparent;
		this.formatLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.formatLabel.Location = new Point(2, 2);
		this.formatLabel.Margin = new Padding(2);
		this.formatLabel.Name = ResourceStrings.K(1220981341);
		this.formatLabel.Padding = new Padding(1, 0, 1, 0);
		this.formatLabel.Size = new Size(70, 17);
		this.formatLabel.TabIndex = 10;
		this.formatLabel.Text = ResourceStrings.K(1220986974);
		this.formatLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.sizeLabel.SetAutoSize(true);
		this.sizeLabel.BackColor = Color.Transparent;
		this.sizeLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.sizeLabel.Location = new Point(2, 23);
		this.sizeLabel.Margin = new Padding(2);
		this.sizeLabel.Name = ResourceStrings.K(1220981416);
		this.sizeLabel.Padding = new Padding(1, 0, 1, 0);
		this.sizeLabel.Size = new Size(70, 17);
		this.sizeLabel.TabIndex = 11;
		this.sizeLabel.Text = ResourceStrings.K(1220987742);
		this.sizeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.fileSizeLabel.SetAutoSize(true);
		this.fileSizeLabel.BackColor = Color.Transparent;
		this.fileSizeLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.fileSizeLabel.Location = new Point(76, 2);
		this.fileSizeLabel.Margin = new Padding(2);
		this.fileSizeLabel.Name = ResourceStrings.K(1220981381);
		this.fileSizeLabel.Padding = new Padding(1, 0, 1, 0);
		this.fileSizeLabel.Size = new Size(70, 17);
		this.fileSizeLabel.TabIndex = 20;
		this.fileSizeLabel.Text = ResourceStrings.K(1220986929);
		this.fileSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.commentLabel.SetAutoSize(true);
		this.commentLabel.BackColor = Color.Transparent;
		this.commentLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.commentLabel.Location = new Point(76, 109);
		this.commentLabel.Margin = new Padding(2);
		this.commentLabel.Name = ResourceStrings.K(1220981394);
		this.commentLabel.Padding = new Padding(1, 0, 1, 0);
		this.commentLabel.Size = new Size(66, 17);
		this.commentLabel.TabIndex = 25;
		this.commentLabel.Text = ResourceStrings.K(1220986990);
		this.commentLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.exifLabel.SetAutoSize(true);
		this.exifLabel.BackColor = Color.Transparent;
		this.exifLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.exifLabel.Location = new Point(76, 88);
		this.exifLabel.Margin = new Padding(2);
		this.exifLabel.Name = ResourceStrings.K(1220981493);
		this.exifLabel.Padding = new Padding(1, 0, 1, 0);
		this.exifLabel.Size = new Size(66, 17);
		this.exifLabel.TabIndex = 24;
		this.exifLabel.Text = ResourceStrings.K(1220986899);
		this.exifLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.channelDepthLabel.SetAutoSize(true);
		this.channelDepthLabel.BackColor = Color.Transparent;
		this.channelDepthLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.channelDepthLabel.Location = new Point(2, 67);
		this.channelDepthLabel.Margin = new Padding(2);
		this.channelDepthLabel.Name = ResourceStrings.K(1220981446);
		this.channelDepthLabel.Padding = new Padding(1, 0, 1, 0);
		this.channelDepthLabel.Size = new Size(70, 17);
		this.channelDepthLabel.TabIndex = 13;
		this.channelDepthLabel.Text = ResourceStrings.K(1220987787);
		this.channelDepthLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.colorSpaceLabel.SetAutoSize(true);
		this.colorSpaceLabel.BackColor = Color.Transparent;
		this.colorSpaceLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.colorSpaceLabel.Location = new Point(2, 88);
		this.colorSpaceLabel.Margin = new Padding(2);
		this.colorSpaceLabel.Name = ResourceStrings.K(1220981464);
		this.colorSpaceLabel.Padding = new Padding(1, 0, 1, 0);
		this.colorSpaceLabel.Size = new Size(70, 17);
		this.colorSpaceLabel.TabIndex = 14;
		this.colorSpaceLabel.Text = ResourceStrings.K(1220987832);
		this.colorSpaceLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.colorTypeLabel.SetAutoSize(true);
		this.colorTypeLabel.BackColor = Color.Transparent;
		this.colorTypeLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.colorTypeLabel.Location = new Point(2, 109);
		this.colorTypeLabel.Margin = new Padding(2);
		this.colorTypeLabel.Name = ResourceStrings.K(1220981555);
		this.colorTypeLabel.Padding = new Padding(1, 0, 1, 0);
		this.colorTypeLabel.Size = new Size(70, 17);
		this.colorTypeLabel.TabIndex = 15;
		this.colorTypeLabel.Text = ResourceStrings.K(1220987802);
		this.colorTypeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.densityUnitLabel.SetAutoSize(true);
		this.densityUnitLabel.BackColor = Color.Transparent;
		this.densityUnitLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.densityUnitLabel.Location = new Point(77, 45);
		this.densityUnitLabel.Margin = new Padding(3);
		this.densityUnitLabel.Name = ResourceStrings.K(1220981515);
		this.densityUnitLabel.Padding = new Padding(1, 0, 1, 0);
		this.densityUnitLabel.Size = new Size(82, 17);
		this.densityUnitLabel.TabIndex = 22;
		this.densityUnitLabel.Text = ResourceStrings.K(1220987898);
		this.densityUnitLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.densityLabel.SetAutoSize(true);
		this.densityLabel.BackColor = Color.Transparent;
		this.densityLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.densityLabel.Location = new Point(76, 23);
		this.densityLabel.Margin = new Padding(2);
		this.densityLabel.Name = ResourceStrings.K(1220981530);
		this.densityLabel.Padding = new Padding(1, 0, 1, 0);
		this.densityLabel.Size = new Size(82, 17);
		this.densityLabel.TabIndex = 21;
		this.densityLabel.Text = ResourceStrings.K(1220981620);
		this.printSizeLabel.SetAutoSize(true);
		this.printSizeLabel.BackColor = Color.Transparent;
		this.printSizeLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.printSizeLabel.Location = new Point(2, 44);
		this.printSizeLabel.Margin = new Padding(2);
		this.printSizeLabel.Name = ResourceStrings.K(1220981569);
		this.printSizeLabel.Padding = new Padding(1, 0, 1, 0);
		this.printSizeLabel.Size = new Size(70, 17);
		this.printSizeLabel.TabIndex = 12;
		this.printSizeLabel.Text = ResourceStrings.K(1220987817);
		this.printSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.compressionLabel.SetAutoSize(true);
		this.compressionLabel.BackColor = Color.Transparent;
		this.compressionLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.compressionLabel.Location = new Point(76, 130);
		this.compressionLabel.Margin = new Padding(2);
		this.compressionLabel.Name = ResourceStrings.K(1220981599);
		this.compressionLabel.Padding = new Padding(1, 0, 1, 0);
		this.compressionLabel.Size = new Size(106, 17);
		this.compressionLabel.TabIndex = 26;
		this.compressionLabel.Text = ResourceStrings.K(1220981681);
		this.compressionLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.iccLabel.SetAutoSize(true);
		this.iccLabel.BackColor = Color.Transparent;
		this.iccLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.iccLabel.Location = new Point(2, 130);
		this.iccLabel.Margin = new Padding(2);
		this.iccLabel.Name = ResourceStrings.K(1220981646);
		this.iccLabel.Padding = new Padding(1, 0, 1, 0);
		this.iccLabel.Size = new Size(70, 17);
		this.iccLabel.TabIndex = 16;
		this.iccLabel.Text = ResourceStrings.K(1220986880);
		this.iccLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.alphaLabel.SetAutoSize(true);
		this.alphaLabel.BackColor = Color.Transparent;
		this.alphaLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.alphaLabel.Location = new Point(76, 67);
		this.alphaLabel.Margin = new Padding(2);
		this.alphaLabel.Name = ResourceStrings.K(1220981732);
		this.alphaLabel.Padding = new Padding(1, 0, 1, 0);
		this.alphaLabel.Size = new Size(70, 17);
		this.alphaLabel.TabIndex = 23;
		this.alphaLabel.Text = ResourceStrings.K(1220987863);
		this.alphaLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.viewToolPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.viewToolPanel.AutoSize = true;
		this.viewToolPanel.BorderStyle = BorderStyle.FixedSingle;
		this.viewToolPanel.Controls.Add(this.viewToolTitleLabel);
		this.viewToolPanel.Controls.Add(this.sortModeLabel);
		this.mainFlowPanel.SetFlowBreak(this.viewToolPanel, true);
		this.viewToolPanel.Location = new Point(3, 189);
		this.viewToolPanel.Margin = new Padding(3, 3, 3, 0);
		this.viewToolPanel.Name = ResourceStrings.K(1220981757);
		this.viewToolPanel.Size = new Size(312, 27);
		this.viewToolPanel.TabIndex = 30;
		this.viewToolTitleLabel.SetAutoSize(true);
		this.viewToolTitleLabel.BackColor = Color.Transparent;
		this.viewToolTitleLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.viewToolTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.viewToolTitleLabel.Location = new Point(3, 3);
		this.viewToolTitleLabel.Margin = new Padding(3);
		this.viewToolTitleLabel.Name = ResourceStrings.K(1220981715);
		this.viewToolTitleLabel.Size = new Size(65, 19);
		this.viewToolTitleLabel.TabIndex = 31;
		this.viewToolTitleLabel.Text = ResourceStrings.K(1220980781);
		this.viewToolTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.sortModeLabel.SetAutoSize(true);
		this.sortModeLabel.BackColor = Color.Transparent;
		this.sortModeLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.sortModeLabel.ForeColor = Color.FromArgb(79, 115, 251);
		this.sortModeLabel.Location = new Point(71, 3);
		this.sortModeLabel.Margin = new Padding(0, 3, 0, 3);
		this.sortModeLabel.Name = ResourceStrings.K(1220980786);
		this.sortModeLabel.Padding = new Padding(1, 0, 1, 0);
		this.sortModeLabel.Size = new Size(117, 19);
		this.sortModeLabel.TabIndex = 32;
		this.sortModeLabel.Text = ResourceStrings.K(1220980755);
		this.sortModeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.sortModeLabel, ResourceStrings.K(1220980842));
		this.sortModeLabel.Click += this.OnSortModeClick;
		this.viewControlPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.viewControlPanel.AutoSize = true;
		this.viewControlPanel.BorderStyle = BorderStyle.FixedSingle;
		this.viewControlPanel.Controls.Add(this.viewControlTitleLabel);
		this.viewControlPanel.Controls.Add(this.mosaicLabel);
		this.viewControlPanel.Controls.Add(this.zoomModeLabel);
		this.viewControlPanel.Controls.Add(this.flipWheelCheckBox);
		this.viewControlPanel.Controls.Add(this.zoomSlider);
		this.viewControlPanel.Controls.Add(this.zoomLabel);
		this.viewControlPanel.Controls.Add(this.zoomResetButton);
		this.viewControlPanel.Controls.Add(this.viewControlSpacer);
		this.mainFlowPanel.SetFlowBreak(this.viewControlPanel, true);
		this.viewControlPanel.Location = new Point(3, 219);
		this.viewControlPanel.Margin = new Padding(3, 3, 3, 0);
		this.viewControlPanel.Name = ResourceStrings.K(1220980903);
		this.viewControlPanel.Size = new Size(312, 48);
		this.viewControlPanel.TabIndex = 40;
		this.viewControlTitleLabel.SetAutoSize(true);
		this.viewControlTitleLabel.BackColor = Color.Transparent;
		this.viewControlTitleLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.viewControlTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.viewControlTitleLabel.Location = new Point(3, 3);
		this.viewControlTitleLabel.Margin = new Padding(3, 3, 3, 0);
		this.viewControlTitleLabel.Name = ResourceStrings.K(1220980921);
		this.viewControlTitleLabel.Size = new Size(65, 19);
		this.viewControlTitleLabel.TabIndex = 41;
		this.viewControlTitleLabel.Text = ResourceStrings.K(1220980875);
		this.viewControlTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.mosaicLabel.SetAutoSize(true);
		this.mosaicLabel.BackColor = Color.Transparent;
		this.mosaicLabel.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.mosaicLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.mosaicLabel.Location = new Point(74, 5);
		this.mosaicLabel.Margin = new Padding(3, 5, 0, 3);
		this.mosaicLabel.Name = ResourceStrings.K(1220980888);
		this.mosaicLabel.Size = new Size(35, 17);
		this.mosaicLabel.TabIndex = 42;
		this.mosaicLabel.Text = ResourceStrings.K(1220980970);
		this.mosaicLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.mosaicLabel, ResourceStrings.K(1220980985));
		this.zoomModeLabel.SetAutoSize(true);
		this.zoomModeLabel.BackColor = Color.Transparent;
		this.zoomModeLabel.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.zoomModeLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.zoomModeLabel.Location = new Point(109, 5);
		this.zoomModeLabel.Margin = new Padding(0, 5, 3, 3);
		this.zoomModeLabel.Name = ResourceStrings.K(1220980958);
		this.zoomModeLabel.Size = new Size(68, 17);
		this.zoomModeLabel.TabIndex = 43;
		this.zoomModeLabel.Text = ResourceStrings.K(1220981032);
		this.zoomModeLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.zoomModeLabel, ResourceStrings.K(1220981051));
		this.zoomModeLabel.Click += this.OnZoomModeLabelClick;
		this.flipWheelCheckBox.AutoSize = true;
		this.viewControlPanel.SetFlowBreak(this.flipWheelCheckBox, true);
		this.flipWheelCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.flipWheelCheckBox.Location = new Point(183, 3);
		this.flipWheelCheckBox.Name = ResourceStrings.K(1220981092);
		this.flipWheelCheckBox.Size = new Size(65, 21);
		this.flipWheelCheckBox.TabIndex = 44;
		this.flipWheelCheckBox.Text = ResourceStrings.K(1220981111);
		this.toolTip.SetToolTip(this.flipWheelCheckBox, ResourceStrings.K(1220981060));
		this.flipWheelCheckBox.SetUseBackColor(false);
		this.flipWheelCheckBox.CheckedChanged += this.OnFlipWheelCheckedChanged;
		this.zoomSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.zoomSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.zoomSlider.ThumbSize = 16;
		this.zoomSlider.RoundedCorners = true;
		this.zoomSlider.MaxValue = 35;
		this.zoomSlider.MinValue = 0;
		this.zoomSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.zoomSlider.Value = 20;
		this.zoomSlider.Location = new Point(3, 27);
		this.zoomSlider.Margin = new Padding(3, 0, 3, 3);
		this.zoomSlider.Name = ResourceStrings.K(1220981159);
		this.zoomSlider.Size = new Size(180, 16);
		this.zoomSlider.TabIndex = 45;
		this.zoomSlider.Text = ResourceStrings.K(1220981168);
		this.toolTip.SetToolTip(this.zoomSlider, ResourceStrings.K(1220981132));
		this.zoomSlider.AddValueChanged(this.OnZoomSliderChanged);
		this.zoomLabel.SetAutoSize(true);
		this.zoomLabel.BackColor = Color.Transparent;
		this.zoomLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.zoomLabel.Location = new Point(186, 27);
		this.zoomLabel.Margin = new Padding(0);
		this.zoomLabel.Name = ResourceStrings.K(1220981245);
		this.zoomLabel.Size = new Size(40, 17);
		this.zoomLabel.TabIndex = 46;
		this.zoomLabel.Text = ResourceStrings.K(1220981187);
		this.zoomLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.zoomLabel, ResourceStrings.K(1220981204));
		this.zoomResetButton.SetAutoSize(true);
		this.zoomResetButton.BackColor = Color.Transparent;
		this.zoomResetButton.FlatStyle = FlatStyle.Flat;
		this.zoomResetButton.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.zoomResetButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.zoomResetButton.Location = new Point(229, 27);
		this.zoomResetButton.Name = ResourceStrings.K(1220982305);
		this.zoomResetButton.Size = new Size(32, 17);
		this.zoomResetButton.TabIndex = 47;
		this.zoomResetButton.Text = ResourceStrings.K(1220982323);
		this.zoomResetButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.zoomResetButton, ResourceStrings.K(1220982276));
		this.zoomResetButton.Click += this.OnZoomResetClick;
		this.viewControlSpacer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.viewControlSpacer.AutoSize = true;
		this.viewControlSpacer.BorderStyle = BorderStyle.FixedSingle;
		this.viewControlPanel.SetFlowBreak(this.viewControlSpacer, true);
		this.viewControlSpacer.Location = new Point(267, 30);
		this.viewControlSpacer.Margin = new Padding(3, 3, 3, 0);
		this.viewControlSpacer.Name = ResourceStrings.K(1220989528);
		this.viewControlSpacer.Size = new Size(2, 2);
		this.viewControlSpacer.TabIndex = 48;
		this.cropSelectionPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.cropSelectionPanel.AutoSize = true;
		this.cropSelectionPanel.BorderStyle = BorderStyle.FixedSingle;
		this.cropSelectionPanel.Controls.Add(this.cropSelectionCheckBox);
		this.cropSelectionPanel.Controls.Add(this.whiteSelectionRadio);
		this.cropSelectionPanel.Controls.Add(this.blueSelectionRadio);
		this.cropSelectionPanel.Controls.Add(this.redSelectionRadio);
		this.cropSelectionPanel.Controls.Add(this.cropSelectionSpacer);
		this.mainFlowPanel.SetFlowBreak(this.cropSelectionPanel, true);
		this.cropSelectionPanel.Location = new Point(3, 270);
		this.cropSelectionPanel.Margin = new Padding(3, 3, 3, 0);
		this.cropSelectionPanel.Name = ResourceStrings.K(1220982381);
		this.cropSelectionPanel.Size = new Size(312, 29);
		this.cropSelectionPanel.TabIndex = 50;
		this.cropSelectionCheckBox.AutoSize = true;
		this.cropSelectionCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.cropSelectionCheckBox.Location = new Point(8, 2);
		this.cropSelectionCheckBox.Margin = new Padding(8, 2, 0, 2);
		this.cropSelectionCheckBox.Name = ResourceStrings.K(1220982394);
		this.cropSelectionCheckBox.Size = new Size(84, 23);
		this.cropSelectionCheckBox.TabIndex = 51;
		this.cropSelectionCheckBox.Text = ResourceStrings.K(1220982365);
		this.toolTip.SetToolTip(this.cropSelectionCheckBox, ResourceStrings.K(1220982434));
		this.cropSelectionCheckBox.SetUseBackColor(false);
		this.cropSelectionCheckBox.CheckedChanged += this.OnCropSelectionCheckedChanged;
		this.whiteSelectionRadio.SetUseBackColor(false);
		this.whiteSelectionRadio.AutoSize = true;
		this.whiteSelectionRadio.Checked = true;
		this.whiteSelectionRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.whiteSelectionRadio.Location = new Point(95, 3);
		this.whiteSelectionRadio.Margin = new Padding(3, 3, 0, 3);
		this.whiteSelectionRadio.Name = ResourceStrings.K(1220982421);
		this.whiteSelectionRadio.Size = new Size(38, 21);
		this.whiteSelectionRadio.TabIndex = 184;
		this.whiteSelectionRadio.TabStop = true;
		this.whiteSelectionRadio.Text = ResourceStrings.K(1220982497);
		this.whiteSelectionRadio.CheckedChanged += this.OnWhiteSelectionCheckedChanged;
		this.blueSelectionRadio.SetUseBackColor(false);
		this.blueSelectionRadio.AutoSize = true;
		this.blueSelectionRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.blueSelectionRadio.Location = new Point(136, 3);
		this.blueSelectionRadio.Margin = new Padding(3, 3, 0, 3);
		this.blueSelectionRadio.Name = ResourceStrings.K(1220982504);
		this.blueSelectionRadio.Size = new Size(38, 21);
		this.blueSelectionRadio.TabIndex = 185;
		this.blueSelectionRadio.Text = ResourceStrings.K(1220982469);
		this.blueSelectionRadio.CheckedChanged += this.OnBlueSelectionCheckedChanged;
		this.redSelectionRadio.SetUseBackColor(false);
		this.redSelectionRadio.AutoSize = true;
		this.redSelectionRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.redSelectionRadio.Location = new Point(177, 3);
		this.redSelectionRadio.Margin = new Padding(3, 3, 0, 3);
		this.redSelectionRadio.Name = ResourceStrings.K(1220982476);
		this.redSelectionRadio.Size = new Size(38, 21);
		this.redSelectionRadio.TabIndex = 186;
		this.redSelectionRadio.Text = ResourceStrings.K(1220982494);
		this.redSelectionRadio.CheckedChanged += this.OnRedSelectionCheckedChanged;
		this.cropSelectionSpacer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.cropSelectionSpacer.AutoSize = true;
		this.cropSelectionSpacer.BorderStyle = BorderStyle.FixedSingle;
		this.cropSelectionPanel.SetFlowBreak(this.cropSelectionSpacer, true);
		this.cropSelectionSpacer.Location = new Point(218, 3);
		this.cropSelectionSpacer.Margin = new Padding(3, 3, 3, 0);
		this.cropSelectionSpacer.Name = ResourceStrings.K(1220982561);
		this.cropSelectionSpacer.Size = new Size(2, 2);
		this.cropSelectionSpacer.TabIndex = 48;
		this.penPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.penPanel.AutoSize = true;
		this.penPanel.BorderStyle = BorderStyle.FixedSingle;
		this.penPanel.Controls.Add(this.penTitleLabel);
		this.penPanel.Controls.Add(this.translucentPenCheckBox);
		this.penPanel.Controls.Add(this.penWidthSlider);
		this.penPanel.Controls.Add(this.penWidthLabel);
		this.penPanel.Controls.Add(this.penColorLabel);
		this.penPanel.Controls.Add(this.whitePenRadio);
		this.penPanel.Controls.Add(this.redPenRadio);
		this.penPanel.Controls.Add(this.bluePenRadio);
		this.penPanel.Controls.Add(this.blackPenRadio);
		this.penPanel.Controls.Add(this.stepBackButton);
		this.penPanel.Controls.Add(this.stepForwardButton);
		this.mainFlowPanel.SetFlowBreak(this.penPanel, true);
		this.penPanel.Location = new Point(3, 302);
		this.penPanel.Margin = new Padding(3, 3, 3, 0);
		this.penPanel.Name = ResourceStrings.K(1220982590);
		this.penPanel.Size = new Size(312, 98);
		this.penPanel.TabIndex = 80;
		this.penTitleLabel.SetAutoSize(true);
		this.penTitleLabel.BackColor = Color.Transparent;
		this.penTitleLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.penTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.penTitleLabel.Location = new Point(3, 3);
		this.penTitleLabel.Margin = new Padding(3, 3, 3, 0);
		this.penTitleLabel.Name = ResourceStrings.K(1220982545);
		this.penTitleLabel.Size = new Size(170, 19);
		this.penTitleLabel.TabIndex = 81;
		this.penTitleLabel.Text = ResourceStrings.K(1220982627);
		this.penTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.translucentPenCheckBox.AutoSize = true;
		this.penPanel.SetFlowBreak(this.translucentPenCheckBox, true);
		this.translucentPenCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.translucentPenCheckBox.Location = new Point(183, 3);
		this.translucentPenCheckBox.Margin = new Padding(7, 3, 3, 3);
		this.translucentPenCheckBox.Name = ResourceStrings.K(1220982592);
		this.translucentPenCheckBox.Size = new Size(63, 21);
		this.translucentPenCheckBox.TabIndex = 82;
		this.translucentPenCheckBox.Text = ResourceStrings.K(1220982623);
		this.toolTip.SetToolTip(this.translucentPenCheckBox, ResourceStrings.K(1220982690));
		this.translucentPenCheckBox.SetUseBackColor(false);
		this.translucentPenCheckBox.CheckedChanged += this.OnTranslucentPenCheckedChanged;
		this.penWidthSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.penWidthSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.penWidthSlider.ThumbSize = 16;
		this.penWidthSlider.RoundedCorners = false;
		this.penWidthSlider.MaxValue = 400;
		this.penWidthSlider.MinValue = 1;
		this.penWidthSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.penWidthSlider.Value = 12;
		this.penWidthSlider.Location = new Point(3, 27);
		this.penWidthSlider.Margin = new Padding(3, 0, 3, 3);
		this.penWidthSlider.Name = ResourceStrings.K(1220982715);
		this.penWidthSlider.Size = new Size(180, 16);
		this.penWidthSlider.TabIndex = 83;
		this.penWidthSlider.Text = ResourceStrings.K(1220982674);
		this.toolTip.SetToolTip(this.penWidthSlider, ResourceStrings.K(1220981132));
		this.penWidthSlider.AddValueChanged(this.OnPenWidthChanged);
		this.penWidthLabel.SetAutoSize(true);
		this.penWidthLabel.BackColor = Color.Transparent;
		this.penPanel.SetFlowBreak(this.penWidthLabel, true);
		this.penWidthLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.penWidthLabel.Location = new Point(189, 27);
		this.penWidthLabel.Margin = new Padding(3, 0, 0, 3);
		this.penWidthLabel.Name = ResourceStrings.K(1220982765);
		this.penWidthLabel.Size = new Size(58, 17);
		this.penWidthLabel.TabIndex = 84;
		this.penWidthLabel.Text = ResourceStrings.K(1220982777);
		this.penWidthLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.penColorLabel.SetAutoSize(true);
		this.penColorLabel.BackColor = Color.Transparent;
		this.penColorLabel.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.penColorLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.penColorLabel.Location = new Point(0, 47);
		this.penColorLabel.Margin = new Padding(0, 0, 3, 3);
		this.penColorLabel.Name = ResourceStrings.K(1220982728);
		this.penColorLabel.Size = new Size(68, 17);
		this.penColorLabel.TabIndex = 85;
		this.penColorLabel.Text = ResourceStrings.K(1220981797);
		this.penColorLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.whitePenRadio.SetUseBackColor(false);
		this.whitePenRadio.AutoSize = true;
		this.whitePenRadio.Checked = true;
		this.whitePenRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.whitePenRadio.Location = new Point(74, 47);
		this.whitePenRadio.Margin = new Padding(3, 0, 0, 3);
		this.whitePenRadio.Name = ResourceStrings.K(1220981817);
		this.whitePenRadio.Size = new Size(35, 16);
		this.whitePenRadio.TabIndex = 86;
		this.whitePenRadio.TabStop = true;
		this.whitePenRadio.Text = ResourceStrings.K(1220982497);
		this.whitePenRadio.CheckedChanged += this.OnWhitePenCheckedChanged;
		this.redPenRadio.SetUseBackColor(false);
		this.redPenRadio.AutoSize = true;
		this.redPenRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.redPenRadio.Location = new Point(112, 47);
		this.redPenRadio.Margin = new Padding(3, 0, 0, 3);
		this.redPenRadio.Name = ResourceStrings.K(1220981780);
		this.redPenRadio.Size = new Size(35, 16);
		this.redPenRadio.TabIndex = 87;
		this.redPenRadio.Text = ResourceStrings.K(1220982494);
		this.redPenRadio.CheckedChanged += this.OnRedPenCheckedChanged;
		this.bluePenRadio.SetUseBackColor(false);
		this.bluePenRadio.AutoSize = true;
		this.bluePenRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.bluePenRadio.Location = new Point(150, 47);
		this.bluePenRadio.Margin = new Padding(3, 0, 0, 3);
		this.bluePenRadio.Name = ResourceStrings.K(1220981857);
		this.bluePenRadio.Size = new Size(35, 16);
		this.bluePenRadio.TabIndex = 88;
		this.bluePenRadio.Text = ResourceStrings.K(1220982469);
		this.bluePenRadio.CheckedChanged += this.OnBluePenCheckedChanged;
		this.blackPenRadio.SetUseBackColor(false);
		this.blackPenRadio.AutoSize = true;
		this.penPanel.SetFlowBreak(this.blackPenRadio, true);
		this.blackPenRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.blackPenRadio.Location = new Point(188, 47);
		this.blackPenRadio.Margin = new Padding(3, 0, 0, 3);
		this.blackPenRadio.Name = ResourceStrings.K(1220981885);
		this.blackPenRadio.Size = new Size(35, 16);
		this.blackPenRadio.TabIndex = 89;
		this.blackPenRadio.Text = ResourceStrings.K(1220981832);
		this.blackPenRadio.CheckedChanged += this.OnBlackPenCheckedChanged;
		this.stepBackButton.AutoSize = true;
		this.stepBackButton.BackColor = Color.Transparent;
		this.stepBackButton.Style = ButtonStyle.K;
		this.stepBackButton.SetToggled(false);
		this.stepBackButton.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.stepBackButton.Location = new Point(3, 67);
		this.stepBackButton.Margin = new Padding(3, 0, 3, 0);
		this.stepBackButton.Name = ResourceStrings.K(1220981843);
		this.stepBackButton.CornerRadius = 16;
		this.stepBackButton.Size = new Size(108, 29);
		this.stepBackButton.TabIndex = 90;
		this.stepBackButton.SetText(ResourceStrings.K(1220981935));
		this.stepBackButton.Click += this.OnStepBackClick;
		this.stepForwardButton.AutoSize = true;
		this.stepForwardButton.BackColor = Color.Transparent;
		this.stepForwardButton.Style = ButtonStyle.K;
		this.stepForwardButton.SetToggled(false);
		this.stepForwardButton.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.stepForwardButton.Location = new Point(117, 67);
		this.stepForwardButton.Margin = new Padding(3, 0, 3, 0);
		this.stepForwardButton.Name = ResourceStrings.K(1220981890);
		this.stepForwardButton.CornerRadius = 16;
		this.stepForwardButton.Size = new Size(109, 29);
		this.stepForwardButton.TabIndex = 91;
		this.stepForwardButton.SetText(ResourceStrings.K(1220981918));
		this.stepForwardButton.Click += this.OnStepForwardClick;
		this.tonePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.tonePanel.AutoSize = true;
		this.tonePanel.BorderStyle = BorderStyle.FixedSingle;
		this.tonePanel.Controls.Add(this.tonePreviewCheckBox);
		this.tonePanel.Controls.Add(this.toneDiscardButton);
		this.tonePanel.Controls.Add(this.toneCommitButton);
		this.tonePanel.Controls.Add(this.toneOptionsPanel);
		this.mainFlowPanel.SetFlowBreak(this.tonePanel, true);
		this.tonePanel.Location = new Point(3, 403);
		this.tonePanel.Margin = new Padding(3, 3, 3, 0);
		this.tonePanel.Name = ResourceStrings.K(1220982013);
		this.tonePanel.Size = new Size(312, 239);
		this.tonePanel.TabIndex = 100;
		this.tonePreviewCheckBox.AutoSize = true;
		this.tonePreviewCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.tonePreviewCheckBox.Location = new Point(8, 2);
		this.tonePreviewCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.tonePreviewCheckBox.Name = ResourceStrings.K(1220981969);
		this.tonePreviewCheckBox.Size = new Size(112, 23);
		this.tonePreviewCheckBox.TabIndex = 101;
		this.tonePreviewCheckBox.Text = ResourceStrings.K(1220982063);
		this.tonePreviewCheckBox.SetUseBackColor(false);
		this.tonePreviewCheckBox.CheckedChanged += this.OnTonePreviewCheckedChanged;
		this.toneDiscardButton.SetAutoSize(true);
		this.toneDiscardButton.BackColor = Color.Transparent;
		this.toneDiscardButton.Enabled = false;
		this.toneDiscardButton.FlatStyle = FlatStyle.Flat;
		this.toneDiscardButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.toneDiscardButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.toneDiscardButton.Location = new Point(183, 3);
		this.toneDiscardButton.Margin = new Padding(60, 3, 3, 3);
		this.toneDiscardButton.Name = ResourceStrings.K(1220982072);
		this.toneDiscardButton.Size = new Size(21, 19);
		this.toneDiscardButton.TabIndex = 108;
		this.toneDiscardButton.Text = ResourceStrings.K(1220982038);
		this.toneDiscardButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.toneDiscardButton, ResourceStrings.K(1220982041));
		this.toneDiscardButton.Click += this.OnToneDiscardClick;
		this.toneCommitButton.SetAutoSize(true);
		this.toneCommitButton.BackColor = Color.Transparent;
		this.toneCommitButton.Enabled = false;
		this.toneCommitButton.FlatStyle = FlatStyle.Flat;
		this.toneCommitButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.toneCommitButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.toneCommitButton.Location = new Point(213, 3);
		this.toneCommitButton.Margin = new Padding(6, 3, 3, 3);
		this.toneCommitButton.Name = ResourceStrings.K(1220982122);
		this.toneCommitButton.Size = new Size(29, 19);
		this.toneCommitButton.TabIndex = 106;
		this.toneCommitButton.Text = ResourceStrings.K(1220982081);
		this.toneCommitButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.toneCommitButton, ResourceStrings.K(1220982088));
		this.toneCommitButton.Click += this.OnToneCommitClick;
		this.toneOptionsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.toneOptionsPanel.Controls.Add(this.highlightsShadowsTitleLabel);
		this.toneOptionsPanel.Controls.Add(this.highlightsShadowsSlider);
		this.toneOptionsPanel.Controls.Add(this.highlightsShadowsLabel);
		this.toneOptionsPanel.Controls.Add(this.brightnessContrastTitleLabel);
		this.toneOptionsPanel.Controls.Add(this.brightnessContrastSlider);
		this.toneOptionsPanel.Controls.Add(this.brightnessContrastLabel);
		this.toneOptionsPanel.Controls.Add(this.gammaTitleLabel);
		this.toneOptionsPanel.Controls.Add(this.gammaSlider);
		this.toneOptionsPanel.Controls.Add(this.gammaLabel);
		this.toneOptionsPanel.Controls.Add(this.hueSaturationTitleLabel);
		this.toneOptionsPanel.Controls.Add(this.keepSizeCheckBox);
		this.toneOptionsPanel.Controls.Add(this.hueSaturationSlider);
		this.toneOptionsPanel.Controls.Add(this.hueSaturationLabel);
		this.toneOptionsPanel.Controls.Add(this.temperatureTintTitleLabel);
		this.toneOptionsPanel.Controls.Add(this.temperatureTintSlider);
		this.toneOptionsPanel.Controls.Add(this.temperatureTintLabel);
		this.toneOptionsPanel.Location = new Point(3, 27);
		this.toneOptionsPanel.Margin = new Padding(3, 0, 3, 3);
		this.toneOptionsPanel.Name = ResourceStrings.K(1220982187);
		this.toneOptionsPanel.Size = new Size(304, 207);
		this.toneOptionsPanel.TabIndex = 123;
		this.toneOptionsPanel.Visible = false;
		this.highlightsShadowsTitleLabel.SetAutoSize(true);
		this.highlightsShadowsTitleLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.highlightsShadowsTitleLabel, true);
		this.highlightsShadowsTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.highlightsShadowsTitleLabel.Location = new Point(6, 0);
		this.highlightsShadowsTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.highlightsShadowsTitleLabel.Name = ResourceStrings.K(1220982154);
		this.highlightsShadowsTitleLabel.Size = new Size(102, 17);
		this.highlightsShadowsTitleLabel.TabIndex = 117;
		this.highlightsShadowsTitleLabel.Text = ResourceStrings.K(1220982255);
		this.highlightsShadowsTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.highlightsShadowsSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.highlightsShadowsSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.highlightsShadowsSlider.ThumbSize = 16;
		this.highlightsShadowsSlider.RoundedCorners = false;
		this.highlightsShadowsSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.highlightsShadowsSlider.LeftValue = -100;
		this.highlightsShadowsSlider.LimitMiddleRange = false;
		this.highlightsShadowsSlider.Location = new Point(3, 20);
		this.highlightsShadowsSlider.MiddleValue = 0;
		this.highlightsShadowsSlider.Margin = new Padding(3, 0, 3, 0);
		this.highlightsShadowsSlider.Name = ResourceStrings.K(1220982214);
		this.highlightsShadowsSlider.RightValue = 100;
		this.highlightsShadowsSlider.Size = new Size(180, 16);
		this.highlightsShadowsSlider.TabIndex = 102;
		this.highlightsShadowsSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.highlightsShadowsSlider, ResourceStrings.K(1220983356));
		this.highlightsShadowsSlider.Maximum = 200;
		this.highlightsShadowsSlider.Minimum = -200;
		this.highlightsShadowsSlider.AddValueChangedListener(this.OnHighlightsShadowsChanged);
		this.highlightsShadowsLabel.SetAutoSize(true);
		this.highlightsShadowsLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.highlightsShadowsLabel, true);
		this.highlightsShadowsLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.highlightsShadowsLabel.Location = new Point(186, 20);
		this.highlightsShadowsLabel.Margin = new Padding(0, 0, 6, 3);
		this.highlightsShadowsLabel.Name = ResourceStrings.K(1220983365);
		this.highlightsShadowsLabel.Size = new Size(96, 17);
		this.highlightsShadowsLabel.TabIndex = 105;
		this.highlightsShadowsLabel.Text = ResourceStrings.K(1220983461);
		this.highlightsShadowsLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.highlightsShadowsLabel, ResourceStrings.K(1220982255));
		this.brightnessContrastTitleLabel.SetAutoSize(true);
		this.brightnessContrastTitleLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.brightnessContrastTitleLabel, true);
		this.brightnessContrastTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.brightnessContrastTitleLabel.Location = new Point(6, 40);
		this.brightnessContrastTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.brightnessContrastTitleLabel.Name = ResourceStrings.K(1220983472);
		this.brightnessContrastTitleLabel.Size = new Size(150, 17);
		this.brightnessContrastTitleLabel.TabIndex = 118;
		this.brightnessContrastTitleLabel.Text = ResourceStrings.K(1220983441);
		this.brightnessContrastTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.brightnessContrastTitleLabel, ResourceStrings.K(1220983441));
		this.brightnessContrastSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.brightnessContrastSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.brightnessContrastSlider.ThumbSize = 16;
		this.brightnessContrastSlider.RoundedCorners = false;
		this.brightnessContrastSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.brightnessContrastSlider.LeftValue = -100;
		this.brightnessContrastSlider.LimitMiddleRange = false;
		this.brightnessContrastSlider.Location = new Point(3, 60);
		this.brightnessContrastSlider.MiddleValue = 0;
		this.brightnessContrastSlider.Margin = new Padding(3, 0, 3, 0);
		this.brightnessContrastSlider.Name = ResourceStrings.K(1220983536);
		this.brightnessContrastSlider.RightValue = 100;
		this.brightnessContrastSlider.Size = new Size(180, 16);
		this.brightnessContrastSlider.TabIndex = 109;
		this.brightnessContrastSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.brightnessContrastSlider, ResourceStrings.K(1220983516));
		this.brightnessContrastSlider.Maximum = 200;
		this.brightnessContrastSlider.Minimum = -200;
		this.brightnessContrastSlider.AddValueChangedListener(this.OnBrightnessContrastChanged);
		this.brightnessContrastLabel.SetAutoSize(true);
		this.brightnessContrastLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.brightnessContrastLabel, true);
		this.brightnessContrastLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.brightnessContrastLabel.Location = new Point(186, 60);
		this.brightnessContrastLabel.Margin = new Padding(0, 0, 6, 3);
		this.brightnessContrastLabel.Name = ResourceStrings.K(1220983583);
		this.brightnessContrastLabel.Size = new Size(39, 17);
		this.brightnessContrastLabel.TabIndex = 110;
		this.brightnessContrastLabel.Text = ResourceStrings.K(1220987769);
		this.brightnessContrastLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.brightnessContrastLabel, ResourceStrings.K(1220983441));
		this.gammaTitleLabel.SetAutoSize(true);
		this.gammaTitleLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.gammaTitleLabel, true);
		this.gammaTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.gammaTitleLabel.Location = new Point(6, 80);
		this.gammaTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.gammaTitleLabel.Name = ResourceStrings.K(1220983675);
		this.gammaTitleLabel.Size = new Size(126, 17);
		this.gammaTitleLabel.TabIndex = 119;
		this.gammaTitleLabel.Text = ResourceStrings.K(1220983624);
		this.gammaTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.gammaTitleLabel, ResourceStrings.K(1220983727));
		this.gammaSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.gammaSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.gammaSlider.ThumbSize = 16;
		this.gammaSlider.RoundedCorners = false;
		this.gammaSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.gammaSlider.LeftValue = -100;
		this.gammaSlider.LimitMiddleRange = false;
		this.gammaSlider.Location = new Point(3, 100);
		this.gammaSlider.MiddleValue = 0;
		this.gammaSlider.Margin = new Padding(3, 0, 3, 0);
		this.gammaSlider.Name = ResourceStrings.K(1220983688);
		this.gammaSlider.RightValue = 100;
		this.gammaSlider.Size = new Size(180, 16);
		this.gammaSlider.TabIndex = 115;
		this.gammaSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.gammaSlider, ResourceStrings.K(1220983780));
		this.gammaSlider.Maximum = 200;
		this.gammaSlider.Minimum = -200;
		this.gammaSlider.AddValueChangedListener(this.OnGammaChanged);
		this.gammaLabel.SetAutoSize(true);
		this.gammaLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.gammaLabel, true);
		this.gammaLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.gammaLabel.Location = new Point(186, 100);
		this.gammaLabel.Margin = new Padding(0, 0, 6, 3);
		this.gammaLabel.Name = ResourceStrings.K(1220983775);
		this.gammaLabel.Size = new Size(39, 17);
		this.gammaLabel.TabIndex = 116;
		this.gammaLabel.Text = ResourceStrings.K(1220987769);
		this.gammaLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.gammaLabel, ResourceStrings.K(1220983727));
		this.hueSaturationTitleLabel.BackColor = Color.Transparent;
		this.hueSaturationTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.hueSaturationTitleLabel.Location = new Point(6, 120);
		this.hueSaturationTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.hueSaturationTitleLabel.Name = ResourceStrings.K(1220982827);
		this.hueSaturationTitleLabel.Size = new Size(114, 17);
		this.hueSaturationTitleLabel.TabIndex = 120;
		this.hueSaturationTitleLabel.Text = ResourceStrings.K(1220982794);
		this.hueSaturationTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.hueSaturationTitleLabel, ResourceStrings.K(1220982794));
		this.keepSizeCheckBox.AutoSize = true;
		this.keepSizeCheckBox.Checked = true;
		this.keepSizeCheckBox.CheckState = CheckState.Checked;
		this.toneOptionsPanel.SetFlowBreak(this.keepSizeCheckBox, true);
		this.keepSizeCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.keepSizeCheckBox.Location = new Point(142, 120);
		this.keepSizeCheckBox.Margin = new Padding(16, 0, 3, 3);
		this.keepSizeCheckBox.Name = ResourceStrings.K(1220982895);
		this.keepSizeCheckBox.Size = new Size(87, 21);
		this.keepSizeCheckBox.TabIndex = 122;
		this.keepSizeCheckBox.Text = ResourceStrings.K(1220982853);
		this.toolTip.SetToolTip(this.keepSizeCheckBox, ResourceStrings.K(1220982690));
		this.keepSizeCheckBox.SetUseBackColor(false);
		this.keepSizeCheckBox.CheckedChanged += this.OnKeepSizeCheckedChanged;
		this.hueSaturationSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.hueSaturationSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.hueSaturationSlider.ThumbSize = 16;
		this.hueSaturationSlider.RoundedCorners = false;
		this.hueSaturationSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.hueSaturationSlider.LeftValue = -100;
		this.hueSaturationSlider.LimitMiddleRange = false;
		this.hueSaturationSlider.Location = new Point(3, 144);
		this.hueSaturationSlider.MiddleValue = 0;
		this.hueSaturationSlider.Margin = new Padding(3, 0, 3, 0);
		this.hueSaturationSlider.Name = ResourceStrings.K(1220982868);
		this.hueSaturationSlider.RightValue = 100;
		this.hueSaturationSlider.Size = new Size(180, 16);
		this.hueSaturationSlider.TabIndex = 111;
		this.hueSaturationSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.hueSaturationSlider, ResourceStrings.K(1220982962));
		this.hueSaturationSlider.Maximum = 200;
		this.hueSaturationSlider.Minimum = -200;
		this.hueSaturationSlider.AddValueChangedListener(this.OnHueSaturationChanged);
		this.hueSaturationLabel.SetAutoSize(true);
		this.hueSaturationLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.hueSaturationLabel, true);
		this.hueSaturationLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.hueSaturationLabel.Location = new Point(186, 144);
		this.hueSaturationLabel.Margin = new Padding(0, 0, 6, 3);
		this.hueSaturationLabel.Name = ResourceStrings.K(1220982981);
		this.hueSaturationLabel.Size = new Size(39, 17);
		this.hueSaturationLabel.TabIndex = 112;
		this.hueSaturationLabel.Text = ResourceStrings.K(1220987769);
		this.hueSaturationLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.hueSaturationLabel, ResourceStrings.K(1220983075));
		this.temperatureTintTitleLabel.SetAutoSize(true);
		this.temperatureTintTitleLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.temperatureTintTitleLabel, true);
		this.temperatureTintTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.temperatureTintTitleLabel.Location = new Point(6, 164);
		this.temperatureTintTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.temperatureTintTitleLabel.Name = ResourceStrings.K(1220983068);
		this.temperatureTintTitleLabel.Size = new Size(102, 17);
		this.temperatureTintTitleLabel.TabIndex = 121;
		this.temperatureTintTitleLabel.Text = ResourceStrings.K(1220983167);
		this.temperatureTintTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.temperatureTintTitleLabel, ResourceStrings.K(1220983167));
		this.temperatureTintSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.temperatureTintSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.temperatureTintSlider.ThumbSize = 16;
		this.temperatureTintSlider.RoundedCorners = false;
		this.temperatureTintSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.temperatureTintSlider.LeftValue = -100;
		this.temperatureTintSlider.LimitMiddleRange = false;
		this.temperatureTintSlider.Location = new Point(3, 184);
		this.temperatureTintSlider.MiddleValue = 0;
		this.temperatureTintSlider.Margin = new Padding(3, 0, 3, 0);
		this.temperatureTintSlider.Name = ResourceStrings.K(1220983126);
		this.temperatureTintSlider.RightValue = 100;
		this.temperatureTintSlider.Size = new Size(180, 16);
		this.temperatureTintSlider.TabIndex = 113;
		this.temperatureTintSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.temperatureTintSlider, ResourceStrings.K(1220983228));
		this.temperatureTintSlider.Maximum = 200;
		this.temperatureTintSlider.Minimum = -200;
		this.temperatureTintSlider.AddValueChangedListener(this.OnTemperatureTintChanged);
		this.temperatureTintLabel.SetAutoSize(true);
		this.temperatureTintLabel.BackColor = Color.Transparent;
		this.toneOptionsPanel.SetFlowBreak(this.temperatureTintLabel, true);
		this.temperatureTintLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.temperatureTintLabel.Location = new Point(186, 184);
		this.temperatureTintLabel.Margin = new Padding(0, 0, 6, 3);
		this.temperatureTintLabel.Name = ResourceStrings.K(1220983237);
		this.temperatureTintLabel.Size = new Size(39, 17);
		this.temperatureTintLabel.TabIndex = 114;
		this.temperatureTintLabel.Text = ResourceStrings.K(1220987769);
		this.temperatureTintLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.temperatureTintLabel, ResourceStrings.K(1220983167));
		this.processingPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.processingPanel.AutoSize = true;
		this.processingPanel.BorderStyle = BorderStyle.FixedSingle;
		this.processingPanel.Controls.Add(this.processedRenderCheckBox);
		this.processingPanel.Controls.Add(this.profileLinkLabel);
		this.processingPanel.Controls.Add(this.radiusSlider);
		this.processingPanel.Controls.Add(this.radiusLabel);
		this.processingPanel.Controls.Add(this.strengthSlider);
		this.processingPanel.Controls.Add(this.strengthLabel);
		this.processingPanel.Controls.Add(this.lightnessRadio);
		this.processingPanel.Controls.Add(this.colorRadio);
		this.processingPanel.Controls.Add(this.colorAlphaRadio);
		this.mainFlowPanel.SetFlowBreak(this.processingPanel, true);
		this.processingPanel.Location = new Point(3, 645);
		this.processingPanel.Margin = new Padding(3, 3, 3, 0);
		this.processingPanel.Name = ResourceStrings.K(1220984355);
		this.processingPanel.Size = new Size(312, 90);
		this.processingPanel.TabIndex = 150;
		this.processedRenderCheckBox.AutoSize = true;
		this.processedRenderCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.processedRenderCheckBox.Location = new Point(8, 2);
		this.processedRenderCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.processedRenderCheckBox.Name = ResourceStrings.K(1220984325);
		this.processedRenderCheckBox.Size = new Size(112, 23);
		this.processedRenderCheckBox.TabIndex = 151;
		this.processedRenderCheckBox.Text = ResourceStrings.K(1220984337);
		this.toolTip.SetToolTip(this.processedRenderCheckBox, ResourceStrings.K(1220984418));
		this.processedRenderCheckBox.SetUseBackColor(false);
		this.processedRenderCheckBox.CheckedChanged += this.OnProcessedRenderCheckedChanged;
		this.profileLinkLabel.BackColor = Color.Transparent;
		this.processingPanel.SetFlowBreak(this.profileLinkLabel, true);
		this.profileLinkLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.profileLinkLabel.ForeColor = Color.FromArgb(79, 115, 251);
		this.profileLinkLabel.Location = new Point(126, 4);
		this.profileLinkLabel.Margin = new Padding(3, 4, 3, 0);
		this.profileLinkLabel.Name = ResourceStrings.K(1220984489);
		this.profileLinkLabel.Size = new Size(105, 19);
		this.profileLinkLabel.TabIndex = 159;
		this.profileLinkLabel.Text = ResourceStrings.K(1220984505);
		this.profileLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.profileLinkLabel, ResourceStrings.K(1220984464));
		this.profileLinkLabel.Click += this.OnProfileLinkClick;
		this.radiusSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.radiusSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.radiusSlider.ThumbSize = 16;
		this.radiusSlider.RoundedCorners = true;
		this.radiusSlider.MaxValue = 600;
		this.radiusSlider.MinValue = 1;
		this.radiusSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.radiusSlider.Value = 20;
		this.radiusSlider.Location = new Point(3, 27);
		this.radiusSlider.Margin = new Padding(3, 0, 3, 3);
		this.radiusSlider.Name = ResourceStrings.K(1220984519);
		this.radiusSlider.Size = new Size(180, 16);
		this.radiusSlider.TabIndex = 152;
		this.radiusSlider.Text = ResourceStrings.K(1220984519);
		this.toolTip.SetToolTip(this.radiusSlider, ResourceStrings.K(1220981132));
		this.radiusSlider.AddValueChanged(this.OnRadiusChanged);
		this.radiusLabel.SetAutoSize(true);
		this.radiusLabel.BackColor = Color.Transparent;
		this.processingPanel.SetFlowBreak(this.radiusLabel, true);
		this.radiusLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.radiusLabel.Location = new Point(186, 27);
		this.radiusLabel.Margin = new Padding(0, 0, 6, 3);
		this.radiusLabel.Name = ResourceStrings.K(1220984543);
		this.radiusLabel.Size = new Size(58, 17);
		this.radiusLabel.TabIndex = 153;
		this.radiusLabel.Text = ResourceStrings.K(1220984616);
		this.radiusLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.strengthSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.strengthSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.strengthSlider.ThumbSize = 16;
		this.strengthSlider.RoundedCorners = true;
		this.strengthSlider.MaxValue = 200;
		this.strengthSlider.MinValue = 1;
		this.strengthSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.strengthSlider.Value = 10;
		this.strengthSlider.Location = new Point(3, 47);
		this.strengthSlider.Margin = new Padding(3, 0, 3, 3);
		this.strengthSlider.Name = ResourceStrings.K(1220984635);
		this.strengthSlider.Size = new Size(180, 16);
		this.strengthSlider.TabIndex = 154;
		this.strengthSlider.Text = ResourceStrings.K(1220984635);
		this.toolTip.SetToolTip(this.strengthSlider, ResourceStrings.K(1220981132));
		this.strengthSlider.AddValueChanged(this.OnStrengthChanged);
		this.strengthLabel.SetAutoSize(true);
		this.strengthLabel.BackColor = Color.Transparent;
		this.processingPanel.SetFlowBreak(this.strengthLabel, true);
		this.strengthLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.strengthLabel.Location = new Point(186, 47);
		this.strengthLabel.Margin = new Padding(0, 0, 6, 3);
		this.strengthLabel.Name = ResourceStrings.K(1220984599);
		this.strengthLabel.Size = new Size(58, 17);
		this.strengthLabel.TabIndex = 155;
		this.strengthLabel.Text = ResourceStrings.K(1220984676);
		this.strengthLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.lightnessRadio.SetUseBackColor(false);
		this.lightnessRadio.AutoSize = true;
		this.lightnessRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.lightnessRadio.Location = new Point(3, 67);
		this.lightnessRadio.Margin = new Padding(3, 0, 0, 0);
		this.lightnessRadio.Name = ResourceStrings.K(1220984695);
		this.lightnessRadio.Size = new Size(62, 21);
		this.lightnessRadio.TabIndex = 156;
		this.lightnessRadio.Text = ResourceStrings.K(1220984649);
		this.lightnessRadio.CheckedChanged += this.OnLightnessCheckedChanged;
		this.colorRadio.SetUseBackColor(false);
		this.colorRadio.AutoSize = true;
		this.colorRadio.Checked = true;
		this.colorRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.colorRadio.Location = new Point(68, 67);
		this.colorRadio.Margin = new Padding(3, 0, 3, 0);
		this.colorRadio.Name = ResourceStrings.K(1220984668);
		this.colorRadio.Size = new Size(74, 21);
		this.colorRadio.TabIndex = 157;
		this.colorRadio.TabStop = true;
		this.colorRadio.Text = ResourceStrings.K(1220984756);
		this.colorRadio.CheckedChanged += this.OnColorCheckedChanged;
		this.colorAlphaRadio.SetUseBackColor(false);
		this.colorAlphaRadio.AutoSize = true;
		this.colorAlphaRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.colorAlphaRadio.Location = new Point(148, 67);
		this.colorAlphaRadio.Margin = new Padding(3, 0, 0, 0);
		this.colorAlphaRadio.Name = ResourceStrings.K(1220984709);
		this.colorAlphaRadio.Size = new Size(74, 21);
		this.colorAlphaRadio.TabIndex = 158;
		this.colorAlphaRadio.Text = ResourceStrings.K(1220984733);
		this.colorAlphaRadio.CheckedChanged += this.OnColorAlphaCheckedChanged;
		this.perspectivePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.perspectivePanel.AutoSize = true;
		this.perspectivePanel.BorderStyle = BorderStyle.FixedSingle;
		this.perspectivePanel.Controls.Add(this.perspectiveCheckBox);
		this.perspectivePanel.Controls.Add(this.sourceLinkLabel);
		this.perspectivePanel.Controls.Add(this.measuredSizeRadio);
		this.perspectivePanel.Controls.Add(this.a4Radio);
		this.perspectivePanel.Controls.Add(this.letterRadio);
		this.perspectivePanel.Controls.Add(this.swapPaperCheckBox);
		this.perspectivePanel.Controls.Add(this.paperDensityLabel);
		this.perspectivePanel.Controls.Add(this.paperDensityTextBox);
		this.perspectivePanel.Controls.Add(this.perspectiveApplyButton);
		this.perspectivePanel.Controls.Add(this.perspectiveDiscardButton);
		this.perspectivePanel.Controls.Add(this.perspectiveCommitButton);
		this.mainFlowPanel.SetFlowBreak(this.perspectivePanel, true);
		this.perspectivePanel.Location = new Point(3, 738);
		this.perspectivePanel.Margin = new Padding(3, 3, 3, 0);
		this.perspectivePanel.Name = ResourceStrings.K(1220984802);
		this.perspectivePanel.Size = new Size(312, 102);
		this.perspectivePanel.TabIndex = 180;
		this.perspectiveCheckBox.AutoSize = true;
		this.perspectiveCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.perspectiveCheckBox.Location = new Point(8, 2);
		this.perspectiveCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.perspectiveCheckBox.Name = ResourceStrings.K(1220984771);
		this.perspectiveCheckBox.Size = new Size(112, 23);
		this.perspectiveCheckBox.TabIndex = 181;
		this.perspectiveCheckBox.Text = ResourceStrings.K(1220984794);
		this.perspectiveCheckBox.SetUseBackColor(false);
		this.perspectiveCheckBox.CheckedChanged += this.OnPerspectiveCheckedChanged;
		this.sourceLinkLabel.BackColor = Color.Transparent;
		this.perspectivePanel.SetFlowBreak(this.sourceLinkLabel, true);
		this.sourceLinkLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.sourceLinkLabel.ForeColor = Color.FromArgb(79, 115, 251);
		this.sourceLinkLabel.Location = new Point(126, 4);
		this.sourceLinkLabel.Margin = new Padding(3, 4, 3, 0);
		this.sourceLinkLabel.Name = ResourceStrings.K(1220983863);
		this.sourceLinkLabel.Size = new Size(105, 19);
		this.sourceLinkLabel.TabIndex = 190;
		this.sourceLinkLabel.Text = ResourceStrings.K(1220983810);
		this.sourceLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.sourceLinkLabel, ResourceStrings.K(1220983909));
		this.sourceLinkLabel.Click += this.OnSourceLinkClick;
		this.measuredSizeRadio.SetUseBackColor(false);
		this.measuredSizeRadio.AutoSize = true;
		this.measuredSizeRadio.Checked = true;
		this.measuredSizeRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.measuredSizeRadio.Location = new Point(3, 27);
		this.measuredSizeRadio.Margin = new Padding(3, 0, 0, 3);
		this.measuredSizeRadio.Name = ResourceStrings.K(1220983892);
		this.measuredSizeRadio.Size = new Size(74, 21);
		this.measuredSizeRadio.TabIndex = 182;
		this.measuredSizeRadio.TabStop = true;
		this.measuredSizeRadio.Text = ResourceStrings.K(1220983982);
		this.measuredSizeRadio.CheckedChanged += this.OnMeasuredSizeCheckedChanged;
		this.a4Radio.SetUseBackColor(false);
		this.a4Radio.AutoSize = true;
		this.a4Radio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.a4Radio.Location = new Point(80, 27);
		this.a4Radio.Margin = new Padding(3, 0, 0, 3);
		this.a4Radio.Name = ResourceStrings.K(1220983999);
		this.a4Radio.Size = new Size(42, 21);
		this.a4Radio.TabIndex = 183;
		this.a4Radio.Text = ResourceStrings.K(1220983939);
		this.a4Radio.CheckedChanged += this.OnA4CheckedChanged;
		this.letterRadio.SetUseBackColor(false);
		this.letterRadio.AutoSize = true;
		this.letterRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.letterRadio.Location = new Point(125, 27);
		this.letterRadio.Margin = new Padding(3, 0, 0, 3);
		this.letterRadio.Name = ResourceStrings.K(1220983946);
		this.letterRadio.Size = new Size(41, 21);
		this.letterRadio.TabIndex = 184;
		this.letterRadio.Text = ResourceStrings.K(1220983966);
		this.letterRadio.CheckedChanged += this.OnLetterCheckedChanged;
		this.swapPaperCheckBox.AutoSize = true;
		this.perspectivePanel.SetFlowBreak(this.swapPaperCheckBox, true);
		this.swapPaperCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.swapPaperCheckBox.Location = new Point(169, 27);
		this.swapPaperCheckBox.Margin = new Padding(3, 0, 0, 3);
		this.swapPaperCheckBox.Name = ResourceStrings.K(1220984033);
		this.swapPaperCheckBox.Size = new Size(51, 21);
		this.swapPaperCheckBox.TabIndex = 185;
		this.swapPaperCheckBox.Text = ResourceStrings.K(1220984050);
		this.swapPaperCheckBox.SetUseBackColor(false);
		this.swapPaperCheckBox.CheckedChanged += this.OnSwapPaperCheckedChanged;
		this.paperDensityLabel.SetAutoSize(true);
		this.paperDensityLabel.BackColor = Color.Transparent;
		this.paperDensityLabel.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.paperDensityLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.paperDensityLabel.Location = new Point(3, 54);
		this.paperDensityLabel.Margin = new Padding(3, 3, 0, 3);
		this.paperDensityLabel.Name = ResourceStrings.K(1220984007);
		this.paperDensityLabel.Size = new Size(151, 17);
		this.paperDensityLabel.TabIndex = 186;
		this.paperDensityLabel.Text = ResourceStrings.K(1220984017);
		this.paperDensityLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.paperDensityLabel, ResourceStrings.K(1220984114));
		this.paperDensityTextBox.BorderStyle = BorderStyle.FixedSingle;
		this.perspectivePanel.SetFlowBreak(this.paperDensityTextBox, true);
		this.paperDensityTextBox.Location = new Point(157, 51);
		this.paperDensityTextBox.Margin = new Padding(3, 0, 3, 0);
		this.paperDensityTextBox.Name = ResourceStrings.K(1220984079);
		this.paperDensityTextBox.Size = new Size(51, 23);
		this.paperDensityTextBox.TabIndex = 187;
		this.paperDensityTextBox.Text = ResourceStrings.K(1220984089);
		this.paperDensityTextBox.TextChanged += this.OnPaperDensityTextChanged;
		this.perspectiveApplyButton.SetAutoSize(true);
		this.perspectiveApplyButton.BackColor = Color.Transparent;
		this.perspectiveApplyButton.Enabled = false;
		this.perspectiveApplyButton.FlatStyle = FlatStyle.Flat;
		this.perspectiveApplyButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.perspectiveApplyButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.perspectiveApplyButton.Location = new Point(8, 77);
		this.perspectiveApplyButton.Margin = new Padding(8, 3, 3, 3);
		this.perspectiveApplyButton.Name = ResourceStrings.K(1220993820);
		this.perspectiveApplyButton.Size = new Size(37, 19);
		this.perspectiveApplyButton.TabIndex = 190;
		this.perspectiveApplyButton.Text = ResourceStrings.K(1220984163);
		this.perspectiveApplyButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.perspectiveApplyButton, ResourceStrings.K(1220984180));
		this.perspectiveApplyButton.Click += this.OnPerspectiveApplyClick;
		this.perspectiveDiscardButton.SetAutoSize(true);
		this.perspectiveDiscardButton.BackColor = Color.Transparent;
		this.perspectiveDiscardButton.Enabled = false;
		this.perspectiveDiscardButton.FlatStyle = FlatStyle.Flat;
		this.perspectiveDiscardButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f);
		this.perspectiveDiscardButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.perspectiveDiscardButton.Location = new Point(56, 77);
		this.perspectiveDiscardButton.Margin = new Padding(8, 3, 3, 3);
		this.perspectiveDiscardButton.Name = ResourceStrings.K(1220993798);
		this.perspectiveDiscardButton.Size = new Size(20, 20);
		this.perspectiveDiscardButton.TabIndex = 191;
		this.perspectiveDiscardButton.Text = ResourceStrings.K(1220982038);
		this.perspectiveDiscardButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.perspectiveDiscardButton, ResourceStrings.K(1220984131));
		this.perspectiveDiscardButton.Click += this.OnPerspectiveDiscardClick;
		this.perspectiveCommitButton.SetAutoSize(true);
		this.perspectiveCommitButton.BackColor = Color.Transparent;
		this.perspectiveCommitButton.Enabled = false;
		this.perspectiveCommitButton.FlatStyle = FlatStyle.Flat;
		this.perspectiveCommitButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f);
		this.perspectiveCommitButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.perspectiveCommitButton.Location = new Point(87, 77);
		this.perspectiveCommitButton.Margin = new Padding(8, 3, 3, 3);
		this.perspectiveCommitButton.Name = ResourceStrings.K(1220993909);
		this.perspectiveCommitButton.Size = new Size(28, 20);
		this.perspectiveCommitButton.TabIndex = 192;
		this.perspectiveCommitButton.Text = ResourceStrings.K(1220982081);
		this.perspectiveCommitButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.perspectiveCommitButton, ResourceStrings.K(1220984156));
		this.perspectiveCommitButton.Click += this.OnPerspectiveCommitClick;
		base.AutoScaleDimensions = new SizeF(7f, 17f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.mainFlowPanel);
		base.DefaultZone = DockZone.Right;
		base.Title = ResourceStrings.K(1220985693);
		base.Name = ResourceStrings.K(1220984243);
		base.Size = new Size(324, 860);
		base.Controls.SetChildIndex(this.mainFlowPanel, 0);
		this.mainFlowPanel.ResumeLayout(false);
		this.mainFlowPanel.PerformLayout();
		this.infoHeaderPanel.ResumeLayout(false);
		this.infoHeaderPanel.PerformLayout();
		this.infoPanel.ResumeLayout(false);
		this.infoPanel.PerformLayout();
		this.infoTable.ResumeLayout(false);
		this.infoTable.PerformLayout();
		this.viewToolPanel.ResumeLayout(false);
		this.viewToolPanel.PerformLayout();
		this.viewControlPanel.ResumeLayout(false);
		this.viewControlPanel.PerformLayout();
		this.cropSelectionPanel.ResumeLayout(false);
		this.cropSelectionPanel.PerformLayout();
		this.penPanel.ResumeLayout(false);
		this.penPanel.PerformLayout();
		this.tonePanel.ResumeLayout(false);
		this.tonePanel.PerformLayout();
		this.toneOptionsPanel.ResumeLayout(false);
		this.toneOptionsPanel.PerformLayout();
		this.processingPanel.ResumeLayout(false);
		this.processingPanel.PerformLayout();
		this.perspectivePanel.ResumeLayout(false);
		this.perspectivePanel.PerformLayout();
		base.ResumeLayout(false);
	}
}
