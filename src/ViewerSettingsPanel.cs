using ImageGlass.Base.PhotoBox;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public sealed class ViewerSettingsPanel : BaseForm
{
	public int spacingX = 20;
	public int spacingY = 10;
	public int themeIndex = 1;
	public bool autoFitEnabled = true;
	public PhotoBoxSettings PanelLayoutMode;

	public float fontSizeValue = 8f;
	public AutoZoomMode ToggleModeIndex;
	public Color textColor = Color.Black;
	public Color backgroundColor = Color.White;
	public Color accentColor = Color.White;


	public float upperRatio;
	public float lowerRatio;
	public float centerOffset;
	public float lineSpacing = 1.25f;
	public float saturationLow;
	public float saturationHigh = 1f;
	public float saturationOffset;
	public float contrastLow = 1f;
	public float contrastOffset = 1f;
	public float contrastHigh;
	public float hueOffset;
	public float hueAngle;
	public float hueRatio = 0.5f;
	public float gammaLow;
	public float gammaOffset;
	public float gammaHigh;
	public float defaultScale = 1f;
	private bool isResetting;
	public EffectSettings backgroundMode;
	private IContainer components;
	private FlowLayoutPanel mainFlowPanel;
	private Panel infoHeaderPanel;
	private AutoHeightLabel infoTitleLabel;
	private ClickableLabel toggleInfoLabel;
	private FlowLayoutPanel checkeredPanel;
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
	private ClickableLabel zoomPresetLabel;
	private FlowLayoutPanel viewControlPanel;
	private AutoHeightLabel viewControlTitleLabel;
	private AutoHeightLabel mosaicLabel;
	private AutoHeightLabel zoomModeLabel;
	private CircleCheckBox uiControlCheckBox;
	private ValueSlider opacitySlider;
	private AutoHeightLabel opacityLabel;
	private AutoHeightLabel opacityResetButton;
	private FlowLayoutPanel backColorPanel;
	private CircleCheckBox backColorCheckBox;
	private FlowLayoutPanel viewControlSpacer;
	private FlowLayoutPanel backColorSpacer;
	private SettingsRadioButton whiteBackRadio;
	private SettingsRadioButton blueBackRadio;
	private SettingsRadioButton redBackRadio;
	private FlowLayoutPanel transparencyPanel;
	private AutoHeightLabel transparencyTitleLabel;
	private CircleCheckBox secondColorCheckBox;
	private ValueSlider transparencyOpacitySlider;
	private AutoHeightLabel gridColorLabel;
	private AutoHeightLabel transparencyOpacityLabel;
	private SettingsRadioButton whiteGridRadio;
	private SettingsRadioButton redGridRadio;
	private SettingsRadioButton blueGridRadio;
	private SettingsRadioButton blackGridRadio;
	private DialogButton resetGridSmallButton;
	private DialogButton resetGridLargeButton;
	private FlowLayoutPanel stretchPanel;
	private CircleCheckBox stretchPreviewCheckBox;
	private AutoHeightLabel stretchApplyButton;
	private AutoHeightLabel stretchResetButton;
	private ToolTip toolTip;
	private FlowLayoutPanel stretchOptionsPanel;
	private AutoHeightLabel scaleTitleLabel;
	private TripleSlider scaleSlider;
	private AutoHeightLabel scaleLabel;
	private AutoHeightLabel horizontalTitleLabel;
	private TripleSlider horizontalSlider;
	private AutoHeightLabel horizontalLabel;
	private AutoHeightLabel verticalTitleLabel;
	private TripleSlider verticalSlider;
	private AutoHeightLabel verticalLabel;
	private AutoHeightLabel angleTitleLabel;
	private CircleCheckBox lockAspectCheckBox;
	private TripleSlider angleSlider;
	private AutoHeightLabel angleLabel;
	private AutoHeightLabel precompressionTitleLabel;
	private TripleSlider precompressionSlider;
	private AutoHeightLabel precompressionLabel;
	private AutoHeightLabel secondaryColorLabel;
	private FocusTextBox secondaryValueTextBox;
	private AutoHeightLabel applyButton;
	private AutoHeightLabel applyAltButton;
	private AutoHeightLabel checkeredResetButton;
	private FlowLayoutPanel pointerPanel;
	private CircleCheckBox pointerPositioningCheckBox;
	private ValueSlider pointerZoomSlider;
	private ClickableLabel profileLinkLabel;
	private ValueSlider panInertiaSlider;
	private AutoHeightLabel pointerZoomLabel;
	private AutoHeightLabel panInertiaLabel;
	private SettingsRadioButton noScaleRadio;
	private SettingsRadioButton smartFitRadio;
	private SettingsRadioButton fillWindowRadio;
	private CircleCheckBox checkeredCheckBox;
	private ClickableLabel sourceLinkLabel;
	private CircleCheckBox transparentCheckBox;
	private SettingsRadioButton optimizedRadio;
	private SettingsRadioButton whiteCheckeredRadio;
	private SettingsRadioButton blackCheckeredRadio;
	public ViewerSettingsPanel()
	{
		this.InitializeComponent();
		this.DoubleBuffered = true;
		// These start disabled to match the optimized radio, which is checked in
		// InitializeComponent.
		this.transparentCheckBox.Enabled = false;
		this.secondaryValueTextBox.Enabled = false;
		this.secondaryColorLabel.Enabled = false;
		this.infoPanel.Visible = false;
	}
	public bool IsUiControlChecked()
	{
		return this.uiControlCheckBox.Checked;
	}
	public bool IsOverlayChecked()
	{
		return this.checkeredCheckBox.Checked;
	}
	public bool CanRespond()
	{
		// Pointer events are acted on only when positioning is checked and no slider reset is
		// running.
		return this.pointerPositioningCheckBox.Checked && !this.isResetting;
	}
	public bool IsPreviewChecked()
	{
		return this.backColorCheckBox.Checked;
	}
	public bool IsCropChecked()
	{
		return this.transparentCheckBox.Checked;
	}
	public bool IsTopmostChecked()
	{
		return this.stretchPreviewCheckBox.Checked;
	}
	public bool IsHighlightChecked()
	{
		return this.lockAspectCheckBox.Checked;
	}
	public float ReadValueBox()
	{
		float result;
		// If the text box does not parse as a float, 96 is returned.
		if (float.TryParse(this.secondaryValueTextBox.Text, out result))
		{
			return result;
		}
		return 96f;
	}
	public void SetValueBox(float value)
	{
		this.secondaryValueTextBox.Text = value.ToString();
	}
	public int MeasureLabelWidth()
	{
		Size size = TextRenderer.MeasureText(this.scaleLabel.Text, this.Font);
		// The width is measured from the label's current text before that text is replaced, so the
		// result matches what was on screen. Example: the slider ends at 183, the text is 96 wide,
		// and at 100% scaling the padding is 30, which gives 309.
		int result = this.scaleSlider.Right + size.Width + (int)(30f * DpiHelper.DpiScaleX);
		this.scaleLabel.Text = ResourceStrings.K(1220987769);
		return result;
	}
	public void SetActiveSafe(bool visible)
	{
		// Invoke needs a window handle. Before the handle exists, or after disposal, the call is
		// skipped, and the catch swallows any race with the form closing.
		if (!base.IsHandleCreated || base.IsDisposed || !base.Created)
		{
			return;
		}
		try
		{
			base.Invoke(new MethodInvoker(delegate
			{
				this.profileLinkLabel.Visible = visible;
				// When the link labels are hidden, the flow break moves onto the check box, so the
				// next control still starts on a new row.
				this.pointerPanel.SetFlowBreak(this.pointerPositioningCheckBox, !visible);
				this.sourceLinkLabel.Visible = visible;
				this.checkeredPanel.SetFlowBreak(this.checkeredCheckBox, !visible);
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
			CreateParams createParams = base.CreateParams;
			// Adds WS_EX_COMPOSITED (0x02000000) to the window style, so Windows paints this form
			// and all its children in one double-buffered pass and the many labels and sliders do
			// not flicker while they redraw.
			createParams.ExStyle |= 33554432;
			return createParams;
		}
	}
	public void ToggleAutoFit()
	{
		this.pointerPositioningCheckBox.Checked = !this.pointerPositioningCheckBox.Checked;
	}
	public void ToggleOverlay()
	{
		this.checkeredCheckBox.Checked = !this.checkeredCheckBox.Checked;
	}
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
		// With a null info, every label gets its bare caption text from above.
		if (info != null)
		{
			sizeText = ResourceStrings.K(1220987742) + info.OriWidth + ResourceStrings.K(1220995344) + info.OriHeight;
			if (info.isJBIG2)
			{
				formatText = ResourceStrings.K(1220986949);
			}
			else
			{
				formatText = ResourceStrings.K(1220986974) + info.OriFormat;
			}
			colorSpaceText = ResourceStrings.K(1220987832) + info.OriColorSpace;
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
				uint num = info.OriChannelCount;
				if (info.OriColorType == ImageMagick.ColorType.Palette || info.OriColorType == ImageMagick.ColorType.PaletteAlpha || info.OriColorType == ImageMagick.ColorType.PaletteBilevelAlpha)
				{
					// For palette colour types, one is taken off the channel count before it is
					// shown. It is unsigned, so a count of 0 would wrap around.
					num -= 1u;
				}
				depthText = ResourceStrings.K(1220987787) + info.OriColorDepth + ResourceStrings.K(1220987214) + num + ResourceStrings.K(1220987219);
			}
			// The X and Y density are both formatted with the same format string.
			densityText = ResourceStrings.K(1220987893) + info.OriDensityX.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220987300) + info.OriDensityY.ToString(ResourceStrings.K(1220993616));
			unitText = ResourceStrings.K(1220987308);
			if (info.OriDensityUnits == ImageMagick.DensityUnit.PixelsPerCentimeter)
			{
				unitText = ResourceStrings.K(1220987269);
				try
				{
					// With pixels per centimetre the division already gives centimetres. Example:
					// 1181 px at 118.11 gives about 10.
					double num2 = info.OriDensityX != 0.0 ? info.OriWidth / info.OriDensityX : 0.0;
					double num3 = info.OriDensityY != 0.0 ? info.OriHeight / info.OriDensityY : 0.0;
					if (num2 != 0.0 && num3 != 0.0)
					{
						printSizeText = ResourceStrings.K(1220987817) + num2.ToString(ResourceStrings.K(1220987282)) + ResourceStrings.K(1220995344) + num3.ToString(ResourceStrings.K(1220987282));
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
			if (info.OriDensityUnits == ImageMagick.DensityUnit.PixelsPerInch)
			{
				unitText = ResourceStrings.K(1220987308);
				try
				{
					double num4 = 0.0;
					double num5 = 0.0;
					// A zero density leaves that side at 0, and a 0 on either side selects the
					// fallback text below.
					if (info.OriDensityX != 0.0)
					{
						// The pixel size divided by pixels per inch gives inches, and multiplying
						// by 2.54 gives centimetres. Example: 3000 px at 300 ppi gives 10 in,
						// which is 25.4.
						num4 = info.OriWidth / info.OriDensityX * 2.54;
					}
					if (info.OriDensityY != 0.0)
					{
						num5 = info.OriHeight / info.OriDensityY * 2.54;
					}
					if (num4 != 0.0 && num5 != 0.0)
					{
						printSizeText = ResourceStrings.K(1220987817) + num4.ToString(ResourceStrings.K(1220987282)) + ResourceStrings.K(1220995344) + num5.ToString(ResourceStrings.K(1220987282));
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
				// A quality of 0 keeps the default text.
				if (info.OriQuality > 0u)
				{
					qualityText = info.OriQuality.ToString();
				}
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
				iccText = ResourceStrings.K(1220986880) + ((ImageMagick.IImageProfile)info.OriColorProfile).Name;
			}
			else
			{
				iccText = ResourceStrings.K(1220988468);
			}
			if (info.OriExifProfile != null)
			{
				exifText = ResourceStrings.K(1220988417);
				foreach (ImageMagick.IExifValue exifValue in info.OriExifProfile.Values)
				{
					string tagName = exifValue.Tag.ToString();
					string valueText = string.Empty;
					// Only three EXIF tags are decoded. Of these, only the first one fills the
					// comment line.
					if (tagName == ResourceStrings.K(1220988446) || tagName == ResourceStrings.K(1220988520) || tagName == ResourceStrings.K(1220988481))
					{
						if (exifValue.IsArray)
						{
							dynamic value = exifValue.GetValue();
							bool isValidString = false;
							try
							{
								StringBuilder stringBuilder = new StringBuilder();
								for (int i = 0; i < value.Length; i++)
								{
									// Keeps only printable ASCII characters (space to tilde) from
									// the array. If none are found, the raw values are listed with
									// commas between them instead.
									char c = (char)value[i];
									if (c >= ' ' && c <= '~')
									{
										stringBuilder.Append(c);
										isValidString = true;
									}
								}
								if (!isValidString)
								{
									stringBuilder.Clear();
									for (int j = 0; j < value.Length; j++)
									{
										stringBuilder.Append(value[j]);
										stringBuilder.Append(',');
									}
									// Removes the trailing comma left by the loop.
									if (stringBuilder.Length > 1)
									{
										stringBuilder.Remove(stringBuilder.Length - 1, 1);
									}
								}
								valueText = stringBuilder.ToString();
								// The value is cut to its first 32 characters so that the table
								// cell stays narrow.
								if (valueText.Length > 32)
								{
									valueText = valueText.Substring(0, 32);
								}
							}
							catch
							{
								// If building the text throws, the first element decides which
								// fallback text is used. For an empty array, that index also
								// throws.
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
		// All fourteen labels are set while layout is suspended, so the table lays itself out only
		// once.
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
		this.opacitySlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.opacitySlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.opacitySlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.pointerZoomSlider.ThumbColor = ThemeProvider.Current().GetPalette().LightestBackground();
		this.pointerZoomSlider.BarColor = ThemeProvider.Current().GetPalette().DarkAccentBackground();
		this.pointerZoomSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.panInertiaSlider.ThumbColor = ThemeProvider.Current().GetPalette().LightestBackground();
		this.panInertiaSlider.BarColor = ThemeProvider.Current().GetPalette().DarkAccentBackground();
		this.panInertiaSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.transparencyOpacitySlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.transparencyOpacitySlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.transparencyOpacitySlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.scaleSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.scaleSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.scaleSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.horizontalSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.horizontalSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.horizontalSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.verticalSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.verticalSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.verticalSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.angleSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.angleSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.angleSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
		this.precompressionSlider.ThumbColor = ThemeProvider.Current().GetPalette().DarkSuccessColor();
		this.precompressionSlider.BarColor = ThemeProvider.Current().GetPalette().LightSuccessColor();
		this.precompressionSlider.BackColor = ThemeProvider.Current().GetPalette().PrimaryBackground();
	}
	public void SetZoomStatus(int value, float? scale)
	{
		ImageLoader.GetInstance().ShowWarning(string.Empty);
		if (value >= 0)
		{
			// The call is marshalled to the UI thread, so it can be made from other threads.
			// Invoke blocks until the delegate has run.
			base.Invoke(new MethodInvoker(delegate
			{
				// suppressEvents keeps this programmatic change from firing OnOpacitySliderChanged
				// and feeding the value back to the loader.
				this.opacitySlider.suppressEvents = true;
				this.opacitySlider.Value = value;
				this.opacitySlider.suppressEvents = false;
				float num = 100f;
				// A null scale gives a text that is only the suffix. Values below 1 use one
				// format, and values of 1 or more use another.
				string text = (scale * num)?.ToString(ResourceStrings.K(1220993094)) + ResourceStrings.K(1220993097);
				if (scale >= 1f)
				{
					text = (scale * num)?.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993097);
				}
				this.opacityLabel.Text = text;
			}));
		}
	}
	private void OnOpacitySliderChanged(object sender, ValueChangedEventArgs e)
	{
		ImageLoader.GetInstance().GetScaleValue(e.Value());
	}
	private void OnZoomModeLabelClick(object sender, EventArgs e)
	{
		// Steps through the zoom modes, wrapping from K back to c. The label text is taken from a
		// comma-separated list indexed by the mode's numeric value, so that list needs an entry
		// for every mode.
		this.ToggleModeIndex += 1;
		if (this.ToggleModeIndex > AutoZoomMode.K)
		{
			this.ToggleModeIndex = AutoZoomMode.c;
		}
		string[] array = ResourceStrings.K(1220988569).Split(new char[]
		{
			','
		});
		// If the list has fewer entries than the enum, indexing throws IndexOutOfRangeException.
		string text = array[(int)this.ToggleModeIndex] ?? string.Empty;
		this.zoomModeLabel.Text = ((text != null) ? text : string.Empty);
		ImageLoader.GetInstance().ShowWarning(ResourceStrings.K(1220988612) + text);
		ImageLoader.GetInstance().ApplyAutoZoom(true);
	}
	private void OnOpacityResetClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SetZoomMode(ZoomMode.LockZoom);
		ImageLoader.GetInstance().SetZoomMode(ZoomMode.ScaleToWidth);
	}
	private void OnPointerZoomChanged(object sender, ValueChangedEventArgs e)
	{
		this.pointerZoomLabel.Text = ResourceStrings.K(1220988631) + e.Value();
		this.spacingX = e.Value();
		if (!this.CanRespond())
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		if (e.State() == MouseState.L)
		{
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
			return;
		}
		ImageLoader.GetInstance().NotifyStatus(string.Empty, true);
	}
	private void OnPanInertiaChanged(object sender, ValueChangedEventArgs e)
	{
		this.panInertiaLabel.Text = ResourceStrings.K(1220988634) + e.Value();
		this.spacingY = e.Value();
		if (!this.CanRespond())
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		if (e.State() == MouseState.L)
		{
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
			return;
		}
		ImageLoader.GetInstance().NotifyStatus(string.Empty, true);
	}
	private void OnTransparencyOpacityChanged(object sender, ValueChangedEventArgs e)
	{
		this.transparencyOpacityLabel.Text = ResourceStrings.K(1220988713) + e.Value();
		// Stores the slider value before the mouse-state check, so it stays current during the
		// state that returns early.
		this.fontSizeValue = (float)e.Value();
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RotateLeft();
		// Rotation 160 is used while the second colour is checked and 255 otherwise.
		// OnSecondColorCheckedChanged uses the same pair.
		if (this.secondColorCheckBox.Checked)
		{
			ImageLoader.GetInstance().SetRotation(160);
		}
		else
		{
			ImageLoader.GetInstance().SetRotation(255);
		}
		ImageLoader.GetInstance().SetFlag(true);
	}
	private void OnSecondColorCheckedChanged(object sender, EventArgs e)
	{
		if (this.secondColorCheckBox.Checked)
		{
			ImageLoader.GetInstance().SetRotation(160);
			return;
		}
		ImageLoader.GetInstance().SetRotation(255);
	}
	private void OnWhiteGridCheckedChanged(object sender, EventArgs e)
	{
		if (this.whiteGridRadio.Checked)
		{
			this.backgroundColor = Color.White;
			ImageLoader.GetInstance().RotateLeft();
			if (this.secondColorCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetRotation(160);
			}
		}
	}
	private void OnRedGridCheckedChanged(object sender, EventArgs e)
	{
		if (this.redGridRadio.Checked)
		{
			this.backgroundColor = Color.Red;
			ImageLoader.GetInstance().RotateLeft();
			if (this.secondColorCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetRotation(160);
			}
		}
	}
	private void OnBlueGridCheckedChanged(object sender, EventArgs e)
	{
		if (this.blueGridRadio.Checked)
		{
			this.backgroundColor = Color.Blue;
			ImageLoader.GetInstance().RotateLeft();
			if (this.secondColorCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetRotation(160);
				return;
			}
		}
	}
	private void OnBlackGridCheckedChanged(object sender, EventArgs e)
	{
		if (this.blackGridRadio.Checked)
		{
			this.backgroundColor = Color.Black;
			ImageLoader.GetInstance().RotateLeft();
			if (this.secondColorCheckBox.Checked)
			{
				ImageLoader.GetInstance().SetRotation(160);
			}
		}
	}
	private void OnResetGridSmallClick(object sender, EventArgs e)
	{
		this.ApplyFitMode();
	}
	private void OnResetGridLargeClick(object sender, EventArgs e)
	{
		this.ApplyCropMode();
	}
	public void ApplyFitMode()
	{
		if (this.resetGridSmallButton.IsToggled())
		{
			ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993856));
		}
	}
	public void ApplyCropMode()
	{
		if (this.resetGridLargeButton.IsToggled())
		{
			ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993875));
		}
	}
	private void OnUiControlCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ClearStatusBar();
	}
	private void OnProfileLinkClick(object sender, EventArgs e)
	{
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
	private void OnZoomPresetClick(object sender, EventArgs e)
	{
		// Cycles PanelLayoutMode from W back to K. The comma-separated list must hold an entry for
		// every value.
		this.PanelLayoutMode += 1;
		if (this.PanelLayoutMode > PhotoBoxSettings.Last)
		{
			this.PanelLayoutMode = PhotoBoxSettings.First;
		}
		string[] array = ResourceStrings.K(1220988803).Split(new char[]
		{
			','
		});
		string text = array[(int)this.PanelLayoutMode] ?? string.Empty;
		if (text.Contains(ResourceStrings.K(1220987910)))
		{
			this.zoomPresetLabel.Text = text + ResourceStrings.K(1220987915);
		}
		else
		{
			this.zoomPresetLabel.Text = text + ResourceStrings.K(1220987932);
		}
		ImageLoader.GetInstance().ClearStatus();
	}
	public void SetCheckedAsync(bool fitChecked, bool cropChecked)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.resetGridSmallButton.SetToggled(fitChecked);
			this.resetGridLargeButton.SetToggled(cropChecked);
		}));
	}
	public void SetEnabledAsync(bool primaryEnabled, bool secondaryEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.applyButton.Enabled = primaryEnabled;
			this.applyAltButton.Enabled = secondaryEnabled;
			this.checkeredResetButton.Enabled = secondaryEnabled;
		}));
	}
	public void SetGroupEnabled(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.stretchResetButton.Enabled = isEnabled;
			this.stretchApplyButton.Enabled = isEnabled;
		}));
	}
	public void SetAutoFitAsync(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.stretchPreviewCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetWidthAsync(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.checkeredCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetZoomAsync(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.pointerPositioningCheckBox.Enabled = isEnabled;
		}));
	}
	public void SetTextAsync(bool isEnabled)
	{
		base.Invoke(new MethodInvoker(delegate
		{
			this.viewControlPanel.Enabled = isEnabled;
			this.transparencyPanel.Enabled = isEnabled;
			this.stretchPanel.Enabled = isEnabled;
			this.pointerPanel.Enabled = isEnabled;
			this.checkeredPanel.Enabled = isEnabled;
		}));
	}
	private void OnPointerPositioningCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
		ImageLoader.GetInstance().ShowWarning(string.Empty);
		if (this.pointerPositioningCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988001));
		}
		else
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988076));
		}
		ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
	}
	private void OnCheckeredCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
		if (this.checkeredCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988091));
			ImageLoader.GetInstance().ShowWarning(string.Empty);
			return;
		}
		ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988168));
		ImageLoader.GetInstance().ShowWarning(string.Empty);
		// Turning the overlay off disables all three apply and reset buttons.
		this.applyButton.Enabled = false;
		this.applyAltButton.Enabled = false;
		this.checkeredResetButton.Enabled = false;
		if (this.pointerPositioningCheckBox.Checked)
		{
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
		}
	}
	private void OnApplyClick(object sender, EventArgs e)
	{
		// The panels are disabled around SetTitle and enabled again afterwards. The button states
		// are set in between.
		this.SetTextAsync(false);
		ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993820));
		this.applyButton.Enabled = false;
		this.applyAltButton.Enabled = true;
		this.checkeredResetButton.Enabled = true;
		this.SetTextAsync(true);
	}
	private void OnApplyAltClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993798));
		this.applyButton.Enabled = true;
		this.applyAltButton.Enabled = false;
		this.checkeredResetButton.Enabled = false;
	}
	private void OnCheckeredResetClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993909));
		this.applyButton.Enabled = false;
		this.applyAltButton.Enabled = false;
		this.checkeredResetButton.Enabled = false;
	}
	private void OnOptimizedCheckedChanged(object sender, EventArgs e)
	{
		// The optimized mode disables the transparency and value inputs. Any other mode enables
		// them again.
		if (this.optimizedRadio.Checked)
		{
			this.transparentCheckBox.Enabled = false;
			this.secondaryValueTextBox.Enabled = false;
			this.secondaryColorLabel.Enabled = false;
			this.backgroundMode = EffectSettings.K;
			ImageLoader.GetInstance().RotateLeft();
			return;
		}
		this.transparentCheckBox.Enabled = true;
		this.secondaryValueTextBox.Enabled = true;
		this.secondaryColorLabel.Enabled = true;
	}
	private void OnWhiteCheckeredCheckedChanged(object sender, EventArgs e)
	{
		if (this.whiteCheckeredRadio.Checked)
		{
			this.backgroundMode = EffectSettings.T;
			ImageLoader.GetInstance().RotateLeft();
		}
	}
	private void OnBlackCheckeredCheckedChanged(object sender, EventArgs e)
	{
		if (this.blackCheckeredRadio.Checked)
		{
			this.backgroundMode = EffectSettings.R;
			ImageLoader.GetInstance().RotateLeft();
		}
	}
	private void OnTransparentCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
	}
	private void OnSecondaryValueTextChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
	}
	private void OnNoScaleCheckedChanged(object sender, EventArgs e)
	{
		if (this.noScaleRadio.Checked)
		{
			this.themeIndex = 0;
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
		}
	}
	private void OnSmartFitCheckedChanged(object sender, EventArgs e)
	{
		if (this.smartFitRadio.Checked)
		{
			this.themeIndex = 1;
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
		}
	}
	private void OnFillWindowCheckedChanged(object sender, EventArgs e)
	{
		if (this.fillWindowRadio.Checked)
		{
			this.themeIndex = 2;
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
		}
	}
	private void OnToggleInfoClick(object sender, EventArgs e)
	{
		// The panel starts hidden (see the constructor), and each click flips it.
		this.infoPanel.Visible = !this.infoPanel.Visible;
		if (this.infoTable.Visible)
		{
			this.toggleInfoLabel.Text = ResourceStrings.K(1220997894);
			return;
		}
		this.toggleInfoLabel.Text = ResourceStrings.K(1220997951);
	}
	private void OnStretchPreviewCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
		ImageLoader.GetInstance().ShowWarning(string.Empty);
		if (this.stretchPreviewCheckBox.Checked)
		{
			ImageLoader.GetInstance().NotifyStatus(string.Empty, false);
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988259));
		}
		else
		{
			ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993755));
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988248));
		}
		// isResetting stays true while the five sliders are reset, so their change handlers still
		// update their labels but return before RefreshView and before enabling the apply and
		// reset buttons. It also makes CanRespond false for that time. Keep the reset calls
		// between these two assignments.
		this.isResetting = true;
		this.scaleSlider.ResetValues();
		// Each slider is enabled only while the stretch preview is checked.
		this.scaleSlider.Enabled = this.stretchPreviewCheckBox.Checked;
		this.horizontalSlider.ResetValues();
		this.horizontalSlider.Enabled = this.stretchPreviewCheckBox.Checked;
		this.verticalSlider.ResetValues();
		this.verticalSlider.Enabled = this.stretchPreviewCheckBox.Checked;
		this.angleSlider.ResetValues();
		this.angleSlider.Enabled = this.stretchPreviewCheckBox.Checked;
		this.precompressionSlider.ResetValues();
		this.precompressionSlider.Enabled = this.stretchPreviewCheckBox.Checked;
		this.isResetting = false;
		this.stretchOptionsPanel.Visible = this.stretchPreviewCheckBox.Checked;
	}
	private void OnScaleChanged(object sender, TripleValueChangedEventArgs e)
	{
		float num = (float)e.LeftValue();
		float num2 = (float)e.RightValue();
		float num3 = (float)e.MiddleValue();
		// With the defaults (left -100, right 100) both lowerRatio and upperRatio start at 0.
		// Moving the left thumb to -50 gives 0.5.
		this.lowerRatio = (num + 100f) / 100f;
		this.upperRatio = (num2 - 100f) / 100f;
		// Where the middle thumb sits between the left and right thumbs, as 0..1. If the left and
		// right values were equal this would divide by zero, so it is only used when
		// LimitMiddleRange is set.
		float num4 = (num3 - num) / (num2 - num);
		if (!this.scaleSlider.LimitMiddleRange)
		{
			// With LimitMiddleRange off, as every slider here is set up, the middle position is
			// measured across the whole Minimum..Maximum range instead. Example: Minimum -200,
			// Maximum 200, middle 0 gives 0.5.
			num4 = (num3 - (float)this.scaleSlider.Minimum) / (float)(this.scaleSlider.Maximum - this.scaleSlider.Minimum);
		}
		// Turns the 0..1 position into -1..1 with 0 at the centre. Example: position 0.75 gives
		// 0.5, shown as 50.
		this.centerOffset = (num4 - 0.5f) * 2f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.scaleLabel.Text = (this.lowerRatio * 100f).ToString(format) + separator + (this.centerOffset * 100f).ToString(format) + separator + (this.upperRatio * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		// A mouse state of e returns before the view is refreshed, so this state updates only the
		// fields and the label.
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnHorizontalChanged(object sender, TripleValueChangedEventArgs e)
	{
		float num = (float)e.LeftValue();
		float num2 = (float)e.RightValue();
		float num3 = (float)e.MiddleValue();
		// The same mapping as the scale slider, divided by 4 more, so the full left range -200..0
		// becomes -0.25..0.25. Example: left -60 gives 0.1.
		this.saturationLow = (num + 100f) / 100f / 4f;
		this.saturationHigh = (num2 - 100f) / 100f / 4f;
		float num4 = (num3 - num) / (num2 - num);
		if (!this.horizontalSlider.LimitMiddleRange)
		{
			num4 = (num3 - (float)this.horizontalSlider.Minimum) / (float)(this.horizontalSlider.Maximum - this.horizontalSlider.Minimum);
		}
		this.saturationOffset = (num4 - 0.5f) * 2f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.horizontalLabel.Text = (this.saturationLow * 100f).ToString(format) + separator + (this.saturationOffset * 100f).ToString(format) + separator + (this.saturationHigh * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnVerticalChanged(object sender, TripleValueChangedEventArgs e)
	{
		float num = (float)e.LeftValue();
		float num2 = (float)e.RightValue();
		float num3 = (float)e.MiddleValue();
		// The left value maps to (left + 100) / 100 and then 1 is added, so the default left of
		// -100 gives contrastLow 1. The label subtracts the 1 again so the default still shows 0.
		this.contrastLow = (num + 100f) / 100f;
		this.contrastLow += 1f;
		this.contrastHigh = (num2 - 100f) / 100f;
		float num4 = (num3 - num) / (num2 - num);
		if (!this.verticalSlider.LimitMiddleRange)
		{
			num4 = (num3 - (float)this.verticalSlider.Minimum) / (float)(this.verticalSlider.Maximum - this.verticalSlider.Minimum);
		}
		// Unlike the other sliders this is the raw position plus 0.5, so the centre gives 1.0 and
		// the range is 0.5..1.5. The label shows (offset - 1) * 2 * 100, which gives -100..100.
		// Example: position 0.75 gives 1.25, shown as 50.
		this.contrastOffset = num4 + 0.5f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.verticalLabel.Text = ((this.contrastLow - 1f) * 100f).ToString(format) + separator + ((this.contrastOffset - 1f) * 2f * 100f).ToString(format) + separator + (this.contrastHigh * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnAngleChanged(object sender, TripleValueChangedEventArgs e)
	{
		float num = (float)e.LeftValue();
		float num2 = (float)e.RightValue();
		float num3 = (float)e.MiddleValue();
		// The left value is mapped to (left + 100) / 100 and then scaled to degrees. Example: left
		// -50 gives 0.5, which is 90.
		this.hueAngle = (num + 100f) / 100f;
		this.hueAngle *= 180f;
		// hueRatio is 1 at the default right value of 100. The label shows (hueRatio - 1) * 100,
		// so the default reads 0.
		this.hueRatio = (num2 - 100f) / 100f;
		this.hueRatio += 1f;
		float num4 = (num3 - num) / (num2 - num);
		if (!this.angleSlider.LimitMiddleRange)
		{
			num4 = (num3 - (float)this.angleSlider.Minimum) / (float)(this.angleSlider.Maximum - this.angleSlider.Minimum);
		}
		// The middle position is spread over -15..15. Example: position 0.6 gives 3.
		this.hueOffset = (num4 - 0.5f) * 2f * 15f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		// An exact zero uses the same format as the other two numbers. Any other offset gets its
		// own format string.
		if (this.hueOffset == 0f)
		{
			this.angleLabel.Text = this.hueAngle.ToString(format) + separator + this.hueOffset.ToString(format) + separator + ((this.hueRatio - 1f) * 100f).ToString(format);
		}
		else
		{
			this.angleLabel.Text = this.hueAngle.ToString(format) + separator + this.hueOffset.ToString(ResourceStrings.K(1220993094)) + separator + ((this.hueRatio - 1f) * 100f).ToString(format);
		}
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnPrecompressionChanged(object sender, TripleValueChangedEventArgs e)
	{
		float num = (float)e.LeftValue();
		float num2 = (float)e.RightValue();
		float num3 = (float)e.MiddleValue();
		this.gammaLow = (num + 100f) / 100f;
		this.gammaHigh = (num2 - 100f) / 100f;
		float num4 = (num3 - num) / (num2 - num);
		if (!this.precompressionSlider.LimitMiddleRange)
		{
			num4 = (num3 - (float)this.precompressionSlider.Minimum) / (float)(this.precompressionSlider.Maximum - this.precompressionSlider.Minimum);
		}
		// Scaled by 4 rather than 2, so the middle position spans -2..2. Example: position 0.75
		// gives 1, shown as 100.
		this.gammaOffset = (num4 - 0.5f) * 4f;
		string format = ResourceStrings.K(1220993616);
		string separator = ResourceStrings.K(1220987300);
		this.precompressionLabel.Text = (this.gammaLow * 100f).ToString(format) + separator + (this.gammaOffset * 100f).ToString(format) + separator + (this.gammaHigh * 100f).ToString(format);
		if (this.isResetting)
		{
			return;
		}
		if (e.State() == MouseState.e)
		{
			return;
		}
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnStretchResetClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993844));
		this.stretchResetButton.Enabled = false;
		this.stretchApplyButton.Enabled = false;
	}
	private void OnStretchApplyClick(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SetTitle(ResourceStrings.K(1220993755));
		this.stretchResetButton.Enabled = false;
		this.stretchApplyButton.Enabled = false;
	}
	private void OnLockAspectCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RefreshView();
		this.stretchResetButton.Enabled = true;
		this.stretchApplyButton.Enabled = true;
	}
	private void OnBackColorCheckedChanged(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RotateLeft();
		if (this.backColorCheckBox.Checked)
		{
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988349));
			return;
		}
		ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220988302));
	}
	private void OnWhiteBackCheckedChanged(object sender, EventArgs e)
	{
		if (this.whiteBackRadio.Checked)
		{
			ImageLoader.GetInstance().BackColor = Color.White;
		}
	}
	private void OnBlueBackCheckedChanged(object sender, EventArgs e)
	{
		if (this.blueBackRadio.Checked)
		{
			ImageLoader.GetInstance().BackColor = Color.Blue;
		}
	}
	private void OnRedBackCheckedChanged(object sender, EventArgs e)
	{
		if (this.redBackRadio.Checked)
		{
			ImageLoader.GetInstance().BackColor = Color.Red;
		}
	}
	protected override void Dispose(bool disposing)
	{
		// components holds the tool tip. The other controls are released through the base Dispose.
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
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
		this.zoomPresetLabel = new ClickableLabel();
		this.viewControlPanel = new FlowLayoutPanel();
		this.viewControlTitleLabel = new AutoHeightLabel();
		this.mosaicLabel = new AutoHeightLabel();
		this.zoomModeLabel = new AutoHeightLabel();
		this.uiControlCheckBox = new CircleCheckBox();
		this.opacitySlider = new ValueSlider();
		this.opacityLabel = new AutoHeightLabel();
		this.opacityResetButton = new AutoHeightLabel();
		this.viewControlSpacer = new FlowLayoutPanel();
		this.backColorPanel = new FlowLayoutPanel();
		this.backColorCheckBox = new CircleCheckBox();
		this.whiteBackRadio = new SettingsRadioButton();
		this.blueBackRadio = new SettingsRadioButton();
		this.redBackRadio = new SettingsRadioButton();
		this.backColorSpacer = new FlowLayoutPanel();
		this.transparencyPanel = new FlowLayoutPanel();
		this.transparencyTitleLabel = new AutoHeightLabel();
		this.secondColorCheckBox = new CircleCheckBox();
		this.transparencyOpacitySlider = new ValueSlider();
		this.transparencyOpacityLabel = new AutoHeightLabel();
		this.gridColorLabel = new AutoHeightLabel();
		this.whiteGridRadio = new SettingsRadioButton();
		this.redGridRadio = new SettingsRadioButton();
		this.blueGridRadio = new SettingsRadioButton();
		this.blackGridRadio = new SettingsRadioButton();
		this.resetGridSmallButton = new DialogButton();
		this.resetGridLargeButton = new DialogButton();
		this.stretchPanel = new FlowLayoutPanel();
		this.stretchPreviewCheckBox = new CircleCheckBox();
		this.stretchApplyButton = new AutoHeightLabel();
		this.stretchResetButton = new AutoHeightLabel();
		this.stretchOptionsPanel = new FlowLayoutPanel();
		this.scaleTitleLabel = new AutoHeightLabel();
		this.scaleSlider = new TripleSlider();
		this.scaleLabel = new AutoHeightLabel();
		this.horizontalTitleLabel = new AutoHeightLabel();
		this.horizontalSlider = new TripleSlider();
		this.horizontalLabel = new AutoHeightLabel();
		this.verticalTitleLabel = new AutoHeightLabel();
		this.verticalSlider = new TripleSlider();
		this.verticalLabel = new AutoHeightLabel();
		this.angleTitleLabel = new AutoHeightLabel();
		this.lockAspectCheckBox = new CircleCheckBox();
		this.angleSlider = new TripleSlider();
		this.angleLabel = new AutoHeightLabel();
		this.precompressionTitleLabel = new AutoHeightLabel();
		this.precompressionSlider = new TripleSlider();
		this.precompressionLabel = new AutoHeightLabel();
		this.pointerPanel = new FlowLayoutPanel();
		this.pointerPositioningCheckBox = new CircleCheckBox();
		this.profileLinkLabel = new ClickableLabel();
		this.pointerZoomSlider = new ValueSlider();
		this.pointerZoomLabel = new AutoHeightLabel();
		this.panInertiaSlider = new ValueSlider();
		this.panInertiaLabel = new AutoHeightLabel();
		this.noScaleRadio = new SettingsRadioButton();
		this.smartFitRadio = new SettingsRadioButton();
		this.fillWindowRadio = new SettingsRadioButton();
		this.checkeredPanel = new FlowLayoutPanel();
		this.checkeredCheckBox = new CircleCheckBox();
		this.sourceLinkLabel = new ClickableLabel();
		this.optimizedRadio = new SettingsRadioButton();
		this.whiteCheckeredRadio = new SettingsRadioButton();
		this.blackCheckeredRadio = new SettingsRadioButton();
		this.transparentCheckBox = new CircleCheckBox();
		this.secondaryColorLabel = new AutoHeightLabel();
		this.secondaryValueTextBox = new FocusTextBox();
		this.applyButton = new AutoHeightLabel();
		this.applyAltButton = new AutoHeightLabel();
		this.checkeredResetButton = new AutoHeightLabel();
		this.toolTip = new ToolTip(this.components);
		this.mainFlowPanel.SuspendLayout();
		this.infoHeaderPanel.SuspendLayout();
		this.infoPanel.SuspendLayout();
		this.infoTable.SuspendLayout();
		this.viewToolPanel.SuspendLayout();
		this.viewControlPanel.SuspendLayout();
		this.backColorPanel.SuspendLayout();
		this.transparencyPanel.SuspendLayout();
		this.stretchPanel.SuspendLayout();
		this.stretchOptionsPanel.SuspendLayout();
		this.pointerPanel.SuspendLayout();
		this.checkeredPanel.SuspendLayout();
		base.SuspendLayout();
		this.mainFlowPanel.Controls.Add(this.infoHeaderPanel);
		this.mainFlowPanel.Controls.Add(this.infoPanel);
		this.mainFlowPanel.Controls.Add(this.viewToolPanel);
		this.mainFlowPanel.Controls.Add(this.viewControlPanel);
		this.mainFlowPanel.Controls.Add(this.backColorPanel);
		this.mainFlowPanel.Controls.Add(this.transparencyPanel);
		this.mainFlowPanel.Controls.Add(this.stretchPanel);
		this.mainFlowPanel.Controls.Add(this.pointerPanel);
		this.mainFlowPanel.Controls.Add(this.checkeredPanel);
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
		this.viewToolPanel.Controls.Add(this.zoomPresetLabel);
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
		this.zoomPresetLabel.SetAutoSize(true);
		this.zoomPresetLabel.BackColor = Color.Transparent;
		this.zoomPresetLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.zoomPresetLabel.ForeColor = Color.FromArgb(79, 115, 251);
		this.zoomPresetLabel.Location = new Point(71, 3);
		this.zoomPresetLabel.Margin = new Padding(0, 3, 0, 3);
		this.zoomPresetLabel.Name = ResourceStrings.K(1220980786);
		this.zoomPresetLabel.Padding = new Padding(1, 0, 1, 0);
		this.zoomPresetLabel.Size = new Size(117, 19);
		this.zoomPresetLabel.TabIndex = 32;
		this.zoomPresetLabel.Text = ResourceStrings.K(1220980755);
		this.zoomPresetLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.zoomPresetLabel, ResourceStrings.K(1220980842));
		this.zoomPresetLabel.Click += this.OnZoomPresetClick;
		this.viewControlPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.viewControlPanel.AutoSize = true;
		this.viewControlPanel.BorderStyle = BorderStyle.FixedSingle;
		this.viewControlPanel.Controls.Add(this.viewControlTitleLabel);
		this.viewControlPanel.Controls.Add(this.mosaicLabel);
		this.viewControlPanel.Controls.Add(this.zoomModeLabel);
		this.viewControlPanel.Controls.Add(this.uiControlCheckBox);
		this.viewControlPanel.Controls.Add(this.opacitySlider);
		this.viewControlPanel.Controls.Add(this.opacityLabel);
		this.viewControlPanel.Controls.Add(this.opacityResetButton);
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
		this.uiControlCheckBox.AutoSize = true;
		this.viewControlPanel.SetFlowBreak(this.uiControlCheckBox, true);
		this.uiControlCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.uiControlCheckBox.Location = new Point(183, 3);
		this.uiControlCheckBox.Name = ResourceStrings.K(1220981092);
		this.uiControlCheckBox.Size = new Size(65, 21);
		this.uiControlCheckBox.TabIndex = 44;
		this.uiControlCheckBox.Text = ResourceStrings.K(1220981111);
		this.toolTip.SetToolTip(this.uiControlCheckBox, ResourceStrings.K(1220981060));
		this.uiControlCheckBox.SetDrawPressed(false);
		this.uiControlCheckBox.CheckedChanged += this.OnUiControlCheckedChanged;
		this.opacitySlider.BackColor = Color.FromArgb(40, 40, 40);
		this.opacitySlider.BarColor = Color.FromArgb(128, 255, 128);
		this.opacitySlider.ThumbSize = 16;
		this.opacitySlider.RoundedCorners = true;
		this.opacitySlider.MaxValue = 35;
		this.opacitySlider.MinValue = 0;
		this.opacitySlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.opacitySlider.Value = 20;
		this.opacitySlider.Location = new Point(3, 27);
		this.opacitySlider.Margin = new Padding(3, 0, 3, 3);
		this.opacitySlider.Name = ResourceStrings.K(1220981159);
		this.opacitySlider.Size = new Size(180, 16);
		this.opacitySlider.TabIndex = 45;
		this.opacitySlider.Text = ResourceStrings.K(1220981168);
		this.toolTip.SetToolTip(this.opacitySlider, ResourceStrings.K(1220981132));
		this.opacitySlider.AddValueChanged(this.OnOpacitySliderChanged);
		this.opacityLabel.SetAutoSize(true);
		this.opacityLabel.BackColor = Color.Transparent;
		this.opacityLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.opacityLabel.Location = new Point(186, 27);
		this.opacityLabel.Margin = new Padding(0);
		this.opacityLabel.Name = ResourceStrings.K(1220981245);
		this.opacityLabel.Size = new Size(40, 17);
		this.opacityLabel.TabIndex = 46;
		this.opacityLabel.Text = ResourceStrings.K(1220981187);
		this.opacityLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.opacityLabel, ResourceStrings.K(1220981204));
		this.opacityResetButton.SetAutoSize(true);
		this.opacityResetButton.BackColor = Color.Transparent;
		this.opacityResetButton.FlatStyle = FlatStyle.Flat;
		this.opacityResetButton.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.opacityResetButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.opacityResetButton.Location = new Point(229, 27);
		this.opacityResetButton.Name = ResourceStrings.K(1220982305);
		this.opacityResetButton.Size = new Size(32, 17);
		this.opacityResetButton.TabIndex = 47;
		this.opacityResetButton.Text = ResourceStrings.K(1220982323);
		this.opacityResetButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.opacityResetButton, ResourceStrings.K(1220982276));
		this.opacityResetButton.Click += this.OnOpacityResetClick;
		this.viewControlSpacer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.viewControlSpacer.AutoSize = true;
		this.viewControlSpacer.BorderStyle = BorderStyle.FixedSingle;
		this.viewControlPanel.SetFlowBreak(this.viewControlSpacer, true);
		this.viewControlSpacer.Location = new Point(267, 30);
		this.viewControlSpacer.Margin = new Padding(3, 3, 3, 0);
		this.viewControlSpacer.Name = ResourceStrings.K(1220989528);
		this.viewControlSpacer.Size = new Size(2, 2);
		this.viewControlSpacer.TabIndex = 48;
		this.backColorPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.backColorPanel.AutoSize = true;
		this.backColorPanel.BorderStyle = BorderStyle.FixedSingle;
		this.backColorPanel.Controls.Add(this.backColorCheckBox);
		this.backColorPanel.Controls.Add(this.whiteBackRadio);
		this.backColorPanel.Controls.Add(this.blueBackRadio);
		this.backColorPanel.Controls.Add(this.redBackRadio);
		this.backColorPanel.Controls.Add(this.backColorSpacer);
		this.mainFlowPanel.SetFlowBreak(this.backColorPanel, true);
		this.backColorPanel.Location = new Point(3, 270);
		this.backColorPanel.Margin = new Padding(3, 3, 3, 0);
		this.backColorPanel.Name = ResourceStrings.K(1220982381);
		this.backColorPanel.Size = new Size(312, 29);
		this.backColorPanel.TabIndex = 50;
		this.backColorCheckBox.AutoSize = true;
		this.backColorCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.backColorCheckBox.Location = new Point(8, 2);
		this.backColorCheckBox.Margin = new Padding(8, 2, 0, 2);
		this.backColorCheckBox.Name = ResourceStrings.K(1220982394);
		this.backColorCheckBox.Size = new Size(84, 23);
		this.backColorCheckBox.TabIndex = 51;
		this.backColorCheckBox.Text = ResourceStrings.K(1220982365);
		this.toolTip.SetToolTip(this.backColorCheckBox, ResourceStrings.K(1220982434));
		this.backColorCheckBox.SetDrawPressed(false);
		this.backColorCheckBox.CheckedChanged += this.OnBackColorCheckedChanged;
		this.whiteBackRadio.SetDrawPressed(false);
		this.whiteBackRadio.AutoSize = true;
		this.whiteBackRadio.Checked = true;
		this.whiteBackRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.whiteBackRadio.Location = new Point(95, 3);
		this.whiteBackRadio.Margin = new Padding(3, 3, 0, 3);
		this.whiteBackRadio.Name = ResourceStrings.K(1220982421);
		this.whiteBackRadio.Size = new Size(38, 21);
		this.whiteBackRadio.TabIndex = 184;
		this.whiteBackRadio.TabStop = true;
		this.whiteBackRadio.Text = ResourceStrings.K(1220982497);
		this.whiteBackRadio.CheckedChanged += this.OnWhiteBackCheckedChanged;
		this.blueBackRadio.SetDrawPressed(false);
		this.blueBackRadio.AutoSize = true;
		this.blueBackRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.blueBackRadio.Location = new Point(136, 3);
		this.blueBackRadio.Margin = new Padding(3, 3, 0, 3);
		this.blueBackRadio.Name = ResourceStrings.K(1220982504);
		this.blueBackRadio.Size = new Size(38, 21);
		this.blueBackRadio.TabIndex = 185;
		this.blueBackRadio.Text = ResourceStrings.K(1220982469);
		this.blueBackRadio.CheckedChanged += this.OnBlueBackCheckedChanged;
		this.redBackRadio.SetDrawPressed(false);
		this.redBackRadio.AutoSize = true;
		this.redBackRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.redBackRadio.Location = new Point(177, 3);
		this.redBackRadio.Margin = new Padding(3, 3, 0, 3);
		this.redBackRadio.Name = ResourceStrings.K(1220982476);
		this.redBackRadio.Size = new Size(38, 21);
		this.redBackRadio.TabIndex = 186;
		this.redBackRadio.Text = ResourceStrings.K(1220982494);
		this.redBackRadio.CheckedChanged += this.OnRedBackCheckedChanged;
		this.backColorSpacer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.backColorSpacer.AutoSize = true;
		this.backColorSpacer.BorderStyle = BorderStyle.FixedSingle;
		this.backColorPanel.SetFlowBreak(this.backColorSpacer, true);
		this.backColorSpacer.Location = new Point(218, 3);
		this.backColorSpacer.Margin = new Padding(3, 3, 3, 0);
		this.backColorSpacer.Name = ResourceStrings.K(1220982561);
		this.backColorSpacer.Size = new Size(2, 2);
		this.backColorSpacer.TabIndex = 48;
		this.transparencyPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.transparencyPanel.AutoSize = true;
		this.transparencyPanel.BorderStyle = BorderStyle.FixedSingle;
		this.transparencyPanel.Controls.Add(this.transparencyTitleLabel);
		this.transparencyPanel.Controls.Add(this.secondColorCheckBox);
		this.transparencyPanel.Controls.Add(this.transparencyOpacitySlider);
		this.transparencyPanel.Controls.Add(this.transparencyOpacityLabel);
		this.transparencyPanel.Controls.Add(this.gridColorLabel);
		this.transparencyPanel.Controls.Add(this.whiteGridRadio);
		this.transparencyPanel.Controls.Add(this.redGridRadio);
		this.transparencyPanel.Controls.Add(this.blueGridRadio);
		this.transparencyPanel.Controls.Add(this.blackGridRadio);
		this.transparencyPanel.Controls.Add(this.resetGridSmallButton);
		this.transparencyPanel.Controls.Add(this.resetGridLargeButton);
		this.mainFlowPanel.SetFlowBreak(this.transparencyPanel, true);
		this.transparencyPanel.Location = new Point(3, 302);
		this.transparencyPanel.Margin = new Padding(3, 3, 3, 0);
		this.transparencyPanel.Name = ResourceStrings.K(1220982590);
		this.transparencyPanel.Size = new Size(312, 98);
		this.transparencyPanel.TabIndex = 80;
		this.transparencyTitleLabel.SetAutoSize(true);
		this.transparencyTitleLabel.BackColor = Color.Transparent;
		this.transparencyTitleLabel.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.transparencyTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.transparencyTitleLabel.Location = new Point(3, 3);
		this.transparencyTitleLabel.Margin = new Padding(3, 3, 3, 0);
		this.transparencyTitleLabel.Name = ResourceStrings.K(1220982545);
		this.transparencyTitleLabel.Size = new Size(170, 19);
		this.transparencyTitleLabel.TabIndex = 81;
		this.transparencyTitleLabel.Text = ResourceStrings.K(1220982627);
		this.transparencyTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.secondColorCheckBox.AutoSize = true;
		this.transparencyPanel.SetFlowBreak(this.secondColorCheckBox, true);
		this.secondColorCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.secondColorCheckBox.Location = new Point(183, 3);
		this.secondColorCheckBox.Margin = new Padding(7, 3, 3, 3);
		this.secondColorCheckBox.Name = ResourceStrings.K(1220982592);
		this.secondColorCheckBox.Size = new Size(63, 21);
		this.secondColorCheckBox.TabIndex = 82;
		this.secondColorCheckBox.Text = ResourceStrings.K(1220982623);
		this.toolTip.SetToolTip(this.secondColorCheckBox, ResourceStrings.K(1220982690));
		this.secondColorCheckBox.SetDrawPressed(false);
		this.secondColorCheckBox.CheckedChanged += this.OnSecondColorCheckedChanged;
		this.transparencyOpacitySlider.BackColor = Color.FromArgb(40, 40, 40);
		this.transparencyOpacitySlider.BarColor = Color.FromArgb(128, 255, 128);
		this.transparencyOpacitySlider.ThumbSize = 16;
		this.transparencyOpacitySlider.RoundedCorners = false;
		this.transparencyOpacitySlider.MaxValue = 400;
		this.transparencyOpacitySlider.MinValue = 1;
		this.transparencyOpacitySlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.transparencyOpacitySlider.Value = 12;
		this.transparencyOpacitySlider.Location = new Point(3, 27);
		this.transparencyOpacitySlider.Margin = new Padding(3, 0, 3, 3);
		this.transparencyOpacitySlider.Name = ResourceStrings.K(1220982715);
		this.transparencyOpacitySlider.Size = new Size(180, 16);
		this.transparencyOpacitySlider.TabIndex = 83;
		this.transparencyOpacitySlider.Text = ResourceStrings.K(1220982674);
		this.toolTip.SetToolTip(this.transparencyOpacitySlider, ResourceStrings.K(1220981132));
		this.transparencyOpacitySlider.AddValueChanged(this.OnTransparencyOpacityChanged);
		this.transparencyOpacityLabel.SetAutoSize(true);
		this.transparencyOpacityLabel.BackColor = Color.Transparent;
		this.transparencyPanel.SetFlowBreak(this.transparencyOpacityLabel, true);
		this.transparencyOpacityLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.transparencyOpacityLabel.Location = new Point(189, 27);
		this.transparencyOpacityLabel.Margin = new Padding(3, 0, 0, 3);
		this.transparencyOpacityLabel.Name = ResourceStrings.K(1220982765);
		this.transparencyOpacityLabel.Size = new Size(58, 17);
		this.transparencyOpacityLabel.TabIndex = 84;
		this.transparencyOpacityLabel.Text = ResourceStrings.K(1220982777);
		this.transparencyOpacityLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.gridColorLabel.SetAutoSize(true);
		this.gridColorLabel.BackColor = Color.Transparent;
		this.gridColorLabel.Font = new Font(ResourceStrings.K(1220999579), 9f);
		this.gridColorLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.gridColorLabel.Location = new Point(0, 47);
		this.gridColorLabel.Margin = new Padding(0, 0, 3, 3);
		this.gridColorLabel.Name = ResourceStrings.K(1220982728);
		this.gridColorLabel.Size = new Size(68, 17);
		this.gridColorLabel.TabIndex = 85;
		this.gridColorLabel.Text = ResourceStrings.K(1220981797);
		this.gridColorLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.whiteGridRadio.SetDrawPressed(false);
		this.whiteGridRadio.AutoSize = true;
		this.whiteGridRadio.Checked = true;
		this.whiteGridRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.whiteGridRadio.Location = new Point(74, 47);
		this.whiteGridRadio.Margin = new Padding(3, 0, 0, 3);
		this.whiteGridRadio.Name = ResourceStrings.K(1220981817);
		this.whiteGridRadio.Size = new Size(35, 16);
		this.whiteGridRadio.TabIndex = 86;
		this.whiteGridRadio.TabStop = true;
		this.whiteGridRadio.Text = ResourceStrings.K(1220982497);
		this.whiteGridRadio.CheckedChanged += this.OnWhiteGridCheckedChanged;
		this.redGridRadio.SetDrawPressed(false);
		this.redGridRadio.AutoSize = true;
		this.redGridRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.redGridRadio.Location = new Point(112, 47);
		this.redGridRadio.Margin = new Padding(3, 0, 0, 3);
		this.redGridRadio.Name = ResourceStrings.K(1220981780);
		this.redGridRadio.Size = new Size(35, 16);
		this.redGridRadio.TabIndex = 87;
		this.redGridRadio.Text = ResourceStrings.K(1220982494);
		this.redGridRadio.CheckedChanged += this.OnRedGridCheckedChanged;
		this.blueGridRadio.SetDrawPressed(false);
		this.blueGridRadio.AutoSize = true;
		this.blueGridRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.blueGridRadio.Location = new Point(150, 47);
		this.blueGridRadio.Margin = new Padding(3, 0, 0, 3);
		this.blueGridRadio.Name = ResourceStrings.K(1220981857);
		this.blueGridRadio.Size = new Size(35, 16);
		this.blueGridRadio.TabIndex = 88;
		this.blueGridRadio.Text = ResourceStrings.K(1220982469);
		this.blueGridRadio.CheckedChanged += this.OnBlueGridCheckedChanged;
		this.blackGridRadio.SetDrawPressed(false);
		this.blackGridRadio.AutoSize = true;
		this.transparencyPanel.SetFlowBreak(this.blackGridRadio, true);
		this.blackGridRadio.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.blackGridRadio.Location = new Point(188, 47);
		this.blackGridRadio.Margin = new Padding(3, 0, 0, 3);
		this.blackGridRadio.Name = ResourceStrings.K(1220981885);
		this.blackGridRadio.Size = new Size(35, 16);
		this.blackGridRadio.TabIndex = 89;
		this.blackGridRadio.Text = ResourceStrings.K(1220981832);
		this.blackGridRadio.CheckedChanged += this.OnBlackGridCheckedChanged;
		this.resetGridSmallButton.AutoSize = true;
		this.resetGridSmallButton.BackColor = Color.Transparent;
		this.resetGridSmallButton.Style = ButtonStyle.K;
		this.resetGridSmallButton.SetToggled(false);
		this.resetGridSmallButton.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.resetGridSmallButton.Location = new Point(3, 67);
		this.resetGridSmallButton.Margin = new Padding(3, 0, 3, 0);
		this.resetGridSmallButton.Name = ResourceStrings.K(1220981843);
		this.resetGridSmallButton.CornerRadius = 16;
		this.resetGridSmallButton.Size = new Size(108, 29);
		this.resetGridSmallButton.TabIndex = 90;
		this.resetGridSmallButton.SetText(ResourceStrings.K(1220981935));
		this.resetGridSmallButton.Click += this.OnResetGridSmallClick;
		this.resetGridLargeButton.AutoSize = true;
		this.resetGridLargeButton.BackColor = Color.Transparent;
		this.resetGridLargeButton.Style = ButtonStyle.K;
		this.resetGridLargeButton.SetToggled(false);
		this.resetGridLargeButton.Font = new Font(ResourceStrings.K(1220981812), 9f);
		this.resetGridLargeButton.Location = new Point(117, 67);
		this.resetGridLargeButton.Margin = new Padding(3, 0, 3, 0);
		this.resetGridLargeButton.Name = ResourceStrings.K(1220981890);
		this.resetGridLargeButton.CornerRadius = 16;
		this.resetGridLargeButton.Size = new Size(109, 29);
		this.resetGridLargeButton.TabIndex = 91;
		this.resetGridLargeButton.SetText(ResourceStrings.K(1220981918));
		this.resetGridLargeButton.Click += this.OnResetGridLargeClick;
		this.stretchPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.stretchPanel.AutoSize = true;
		this.stretchPanel.BorderStyle = BorderStyle.FixedSingle;
		this.stretchPanel.Controls.Add(this.stretchPreviewCheckBox);
		this.stretchPanel.Controls.Add(this.stretchApplyButton);
		this.stretchPanel.Controls.Add(this.stretchResetButton);
		this.stretchPanel.Controls.Add(this.stretchOptionsPanel);
		this.mainFlowPanel.SetFlowBreak(this.stretchPanel, true);
		this.stretchPanel.Location = new Point(3, 403);
		this.stretchPanel.Margin = new Padding(3, 3, 3, 0);
		this.stretchPanel.Name = ResourceStrings.K(1220982013);
		this.stretchPanel.Size = new Size(312, 239);
		this.stretchPanel.TabIndex = 100;
		this.stretchPreviewCheckBox.AutoSize = true;
		this.stretchPreviewCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.stretchPreviewCheckBox.Location = new Point(8, 2);
		this.stretchPreviewCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.stretchPreviewCheckBox.Name = ResourceStrings.K(1220981969);
		this.stretchPreviewCheckBox.Size = new Size(112, 23);
		this.stretchPreviewCheckBox.TabIndex = 101;
		this.stretchPreviewCheckBox.Text = ResourceStrings.K(1220982063);
		this.stretchPreviewCheckBox.SetDrawPressed(false);
		this.stretchPreviewCheckBox.CheckedChanged += this.OnStretchPreviewCheckedChanged;
		this.stretchApplyButton.SetAutoSize(true);
		this.stretchApplyButton.BackColor = Color.Transparent;
		this.stretchApplyButton.Enabled = false;
		this.stretchApplyButton.FlatStyle = FlatStyle.Flat;
		this.stretchApplyButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.stretchApplyButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.stretchApplyButton.Location = new Point(183, 3);
		this.stretchApplyButton.Margin = new Padding(60, 3, 3, 3);
		this.stretchApplyButton.Name = ResourceStrings.K(1220982072);
		this.stretchApplyButton.Size = new Size(21, 19);
		this.stretchApplyButton.TabIndex = 108;
		this.stretchApplyButton.Text = ResourceStrings.K(1220982038);
		this.stretchApplyButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.stretchApplyButton, ResourceStrings.K(1220982041));
		this.stretchApplyButton.Click += this.OnStretchApplyClick;
		this.stretchResetButton.SetAutoSize(true);
		this.stretchResetButton.BackColor = Color.Transparent;
		this.stretchResetButton.Enabled = false;
		this.stretchResetButton.FlatStyle = FlatStyle.Flat;
		this.stretchResetButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.stretchResetButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.stretchResetButton.Location = new Point(213, 3);
		this.stretchResetButton.Margin = new Padding(6, 3, 3, 3);
		this.stretchResetButton.Name = ResourceStrings.K(1220982122);
		this.stretchResetButton.Size = new Size(29, 19);
		this.stretchResetButton.TabIndex = 106;
		this.stretchResetButton.Text = ResourceStrings.K(1220982081);
		this.stretchResetButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.stretchResetButton, ResourceStrings.K(1220982088));
		this.stretchResetButton.Click += this.OnStretchResetClick;
		this.stretchOptionsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.stretchOptionsPanel.Controls.Add(this.scaleTitleLabel);
		this.stretchOptionsPanel.Controls.Add(this.scaleSlider);
		this.stretchOptionsPanel.Controls.Add(this.scaleLabel);
		this.stretchOptionsPanel.Controls.Add(this.horizontalTitleLabel);
		this.stretchOptionsPanel.Controls.Add(this.horizontalSlider);
		this.stretchOptionsPanel.Controls.Add(this.horizontalLabel);
		this.stretchOptionsPanel.Controls.Add(this.verticalTitleLabel);
		this.stretchOptionsPanel.Controls.Add(this.verticalSlider);
		this.stretchOptionsPanel.Controls.Add(this.verticalLabel);
		this.stretchOptionsPanel.Controls.Add(this.angleTitleLabel);
		this.stretchOptionsPanel.Controls.Add(this.lockAspectCheckBox);
		this.stretchOptionsPanel.Controls.Add(this.angleSlider);
		this.stretchOptionsPanel.Controls.Add(this.angleLabel);
		this.stretchOptionsPanel.Controls.Add(this.precompressionTitleLabel);
		this.stretchOptionsPanel.Controls.Add(this.precompressionSlider);
		this.stretchOptionsPanel.Controls.Add(this.precompressionLabel);
		this.stretchOptionsPanel.Location = new Point(3, 27);
		this.stretchOptionsPanel.Margin = new Padding(3, 0, 3, 3);
		this.stretchOptionsPanel.Name = ResourceStrings.K(1220982187);
		this.stretchOptionsPanel.Size = new Size(304, 207);
		this.stretchOptionsPanel.TabIndex = 123;
		this.stretchOptionsPanel.Visible = false;
		this.scaleTitleLabel.SetAutoSize(true);
		this.scaleTitleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.scaleTitleLabel, true);
		this.scaleTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.scaleTitleLabel.Location = new Point(6, 0);
		this.scaleTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.scaleTitleLabel.Name = ResourceStrings.K(1220982154);
		this.scaleTitleLabel.Size = new Size(102, 17);
		this.scaleTitleLabel.TabIndex = 117;
		this.scaleTitleLabel.Text = ResourceStrings.K(1220982255);
		this.scaleTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.scaleSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.scaleSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.scaleSlider.ThumbSize = 16;
		this.scaleSlider.RoundedCorners = false;
		this.scaleSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.scaleSlider.LeftValue = -100;
		this.scaleSlider.LimitMiddleRange = false;
		this.scaleSlider.Location = new Point(3, 20);
		this.scaleSlider.MiddleValue = 0;
		this.scaleSlider.Margin = new Padding(3, 0, 3, 0);
		this.scaleSlider.Name = ResourceStrings.K(1220982214);
		this.scaleSlider.RightValue = 100;
		this.scaleSlider.Size = new Size(180, 16);
		this.scaleSlider.TabIndex = 102;
		this.scaleSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.scaleSlider, ResourceStrings.K(1220983356));
		this.scaleSlider.Maximum = 200;
		this.scaleSlider.Minimum = -200;
		this.scaleSlider.AddValueChangedListener(this.OnScaleChanged);
		this.scaleLabel.SetAutoSize(true);
		this.scaleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.scaleLabel, true);
		this.scaleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.scaleLabel.Location = new Point(186, 20);
		this.scaleLabel.Margin = new Padding(0, 0, 6, 3);
		this.scaleLabel.Name = ResourceStrings.K(1220983365);
		this.scaleLabel.Size = new Size(96, 17);
		this.scaleLabel.TabIndex = 105;
		this.scaleLabel.Text = ResourceStrings.K(1220983461);
		this.scaleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.scaleLabel, ResourceStrings.K(1220982255));
		this.horizontalTitleLabel.SetAutoSize(true);
		this.horizontalTitleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.horizontalTitleLabel, true);
		this.horizontalTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.horizontalTitleLabel.Location = new Point(6, 40);
		this.horizontalTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.horizontalTitleLabel.Name = ResourceStrings.K(1220983472);
		this.horizontalTitleLabel.Size = new Size(150, 17);
		this.horizontalTitleLabel.TabIndex = 118;
		this.horizontalTitleLabel.Text = ResourceStrings.K(1220983441);
		this.horizontalTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.horizontalTitleLabel, ResourceStrings.K(1220983441));
		this.horizontalSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.horizontalSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.horizontalSlider.ThumbSize = 16;
		this.horizontalSlider.RoundedCorners = false;
		this.horizontalSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.horizontalSlider.LeftValue = -100;
		this.horizontalSlider.LimitMiddleRange = false;
		this.horizontalSlider.Location = new Point(3, 60);
		this.horizontalSlider.MiddleValue = 0;
		this.horizontalSlider.Margin = new Padding(3, 0, 3, 0);
		this.horizontalSlider.Name = ResourceStrings.K(1220983536);
		this.horizontalSlider.RightValue = 100;
		this.horizontalSlider.Size = new Size(180, 16);
		this.horizontalSlider.TabIndex = 109;
		this.horizontalSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.horizontalSlider, ResourceStrings.K(1220983516));
		this.horizontalSlider.Maximum = 200;
		this.horizontalSlider.Minimum = -200;
		this.horizontalSlider.AddValueChangedListener(this.OnHorizontalChanged);
		this.horizontalLabel.SetAutoSize(true);
		this.horizontalLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.horizontalLabel, true);
		this.horizontalLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.horizontalLabel.Location = new Point(186, 60);
		this.horizontalLabel.Margin = new Padding(0, 0, 6, 3);
		this.horizontalLabel.Name = ResourceStrings.K(1220983583);
		this.horizontalLabel.Size = new Size(39, 17);
		this.horizontalLabel.TabIndex = 110;
		this.horizontalLabel.Text = ResourceStrings.K(1220987769);
		this.horizontalLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.horizontalLabel, ResourceStrings.K(1220983441));
		this.verticalTitleLabel.SetAutoSize(true);
		this.verticalTitleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.verticalTitleLabel, true);
		this.verticalTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.verticalTitleLabel.Location = new Point(6, 80);
		this.verticalTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.verticalTitleLabel.Name = ResourceStrings.K(1220983675);
		this.verticalTitleLabel.Size = new Size(126, 17);
		this.verticalTitleLabel.TabIndex = 119;
		this.verticalTitleLabel.Text = ResourceStrings.K(1220983624);
		this.verticalTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.verticalTitleLabel, ResourceStrings.K(1220983727));
		this.verticalSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.verticalSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.verticalSlider.ThumbSize = 16;
		this.verticalSlider.RoundedCorners = false;
		this.verticalSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.verticalSlider.LeftValue = -100;
		this.verticalSlider.LimitMiddleRange = false;
		this.verticalSlider.Location = new Point(3, 100);
		this.verticalSlider.MiddleValue = 0;
		this.verticalSlider.Margin = new Padding(3, 0, 3, 0);
		this.verticalSlider.Name = ResourceStrings.K(1220983688);
		this.verticalSlider.RightValue = 100;
		this.verticalSlider.Size = new Size(180, 16);
		this.verticalSlider.TabIndex = 115;
		this.verticalSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.verticalSlider, ResourceStrings.K(1220983780));
		this.verticalSlider.Maximum = 200;
		this.verticalSlider.Minimum = -200;
		this.verticalSlider.AddValueChangedListener(this.OnVerticalChanged);
		this.verticalLabel.SetAutoSize(true);
		this.verticalLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.verticalLabel, true);
		this.verticalLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.verticalLabel.Location = new Point(186, 100);
		this.verticalLabel.Margin = new Padding(0, 0, 6, 3);
		this.verticalLabel.Name = ResourceStrings.K(1220983775);
		this.verticalLabel.Size = new Size(39, 17);
		this.verticalLabel.TabIndex = 116;
		this.verticalLabel.Text = ResourceStrings.K(1220987769);
		this.verticalLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.verticalLabel, ResourceStrings.K(1220983727));
		this.angleTitleLabel.BackColor = Color.Transparent;
		this.angleTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.angleTitleLabel.Location = new Point(6, 120);
		this.angleTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.angleTitleLabel.Name = ResourceStrings.K(1220982827);
		this.angleTitleLabel.Size = new Size(114, 17);
		this.angleTitleLabel.TabIndex = 120;
		this.angleTitleLabel.Text = ResourceStrings.K(1220982794);
		this.angleTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.angleTitleLabel, ResourceStrings.K(1220982794));
		this.lockAspectCheckBox.AutoSize = true;
		this.lockAspectCheckBox.Checked = true;
		this.lockAspectCheckBox.CheckState = CheckState.Checked;
		this.stretchOptionsPanel.SetFlowBreak(this.lockAspectCheckBox, true);
		this.lockAspectCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.lockAspectCheckBox.Location = new Point(142, 120);
		this.lockAspectCheckBox.Margin = new Padding(16, 0, 3, 3);
		this.lockAspectCheckBox.Name = ResourceStrings.K(1220982895);
		this.lockAspectCheckBox.Size = new Size(87, 21);
		this.lockAspectCheckBox.TabIndex = 122;
		this.lockAspectCheckBox.Text = ResourceStrings.K(1220982853);
		this.toolTip.SetToolTip(this.lockAspectCheckBox, ResourceStrings.K(1220982690));
		this.lockAspectCheckBox.SetDrawPressed(false);
		this.lockAspectCheckBox.CheckedChanged += this.OnLockAspectCheckedChanged;
		this.angleSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.angleSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.angleSlider.ThumbSize = 16;
		this.angleSlider.RoundedCorners = false;
		this.angleSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.angleSlider.LeftValue = -100;
		this.angleSlider.LimitMiddleRange = false;
		this.angleSlider.Location = new Point(3, 144);
		this.angleSlider.MiddleValue = 0;
		this.angleSlider.Margin = new Padding(3, 0, 3, 0);
		this.angleSlider.Name = ResourceStrings.K(1220982868);
		this.angleSlider.RightValue = 100;
		this.angleSlider.Size = new Size(180, 16);
		this.angleSlider.TabIndex = 111;
		this.angleSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.angleSlider, ResourceStrings.K(1220982962));
		this.angleSlider.Maximum = 200;
		this.angleSlider.Minimum = -200;
		this.angleSlider.AddValueChangedListener(this.OnAngleChanged);
		this.angleLabel.SetAutoSize(true);
		this.angleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.angleLabel, true);
		this.angleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.angleLabel.Location = new Point(186, 144);
		this.angleLabel.Margin = new Padding(0, 0, 6, 3);
		this.angleLabel.Name = ResourceStrings.K(1220982981);
		this.angleLabel.Size = new Size(39, 17);
		this.angleLabel.TabIndex = 112;
		this.angleLabel.Text = ResourceStrings.K(1220987769);
		this.angleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.angleLabel, ResourceStrings.K(1220983075));
		this.precompressionTitleLabel.SetAutoSize(true);
		this.precompressionTitleLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.precompressionTitleLabel, true);
		this.precompressionTitleLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.precompressionTitleLabel.Location = new Point(6, 164);
		this.precompressionTitleLabel.Margin = new Padding(6, 0, 6, 3);
		this.precompressionTitleLabel.Name = ResourceStrings.K(1220983068);
		this.precompressionTitleLabel.Size = new Size(102, 17);
		this.precompressionTitleLabel.TabIndex = 121;
		this.precompressionTitleLabel.Text = ResourceStrings.K(1220983167);
		this.precompressionTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.precompressionTitleLabel, ResourceStrings.K(1220983167));
		this.precompressionSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.precompressionSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.precompressionSlider.ThumbSize = 16;
		this.precompressionSlider.RoundedCorners = false;
		this.precompressionSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.precompressionSlider.LeftValue = -100;
		this.precompressionSlider.LimitMiddleRange = false;
		this.precompressionSlider.Location = new Point(3, 184);
		this.precompressionSlider.MiddleValue = 0;
		this.precompressionSlider.Margin = new Padding(3, 0, 3, 0);
		this.precompressionSlider.Name = ResourceStrings.K(1220983126);
		this.precompressionSlider.RightValue = 100;
		this.precompressionSlider.Size = new Size(180, 16);
		this.precompressionSlider.TabIndex = 113;
		this.precompressionSlider.Text = ResourceStrings.K(1220983334);
		this.toolTip.SetToolTip(this.precompressionSlider, ResourceStrings.K(1220983228));
		this.precompressionSlider.Maximum = 200;
		this.precompressionSlider.Minimum = -200;
		this.precompressionSlider.AddValueChangedListener(this.OnPrecompressionChanged);
		this.precompressionLabel.SetAutoSize(true);
		this.precompressionLabel.BackColor = Color.Transparent;
		this.stretchOptionsPanel.SetFlowBreak(this.precompressionLabel, true);
		this.precompressionLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.precompressionLabel.Location = new Point(186, 184);
		this.precompressionLabel.Margin = new Padding(0, 0, 6, 3);
		this.precompressionLabel.Name = ResourceStrings.K(1220983237);
		this.precompressionLabel.Size = new Size(39, 17);
		this.precompressionLabel.TabIndex = 114;
		this.precompressionLabel.Text = ResourceStrings.K(1220987769);
		this.precompressionLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.precompressionLabel, ResourceStrings.K(1220983167));
		this.pointerPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.pointerPanel.AutoSize = true;
		this.pointerPanel.BorderStyle = BorderStyle.FixedSingle;
		this.pointerPanel.Controls.Add(this.pointerPositioningCheckBox);
		this.pointerPanel.Controls.Add(this.profileLinkLabel);
		this.pointerPanel.Controls.Add(this.pointerZoomSlider);
		this.pointerPanel.Controls.Add(this.pointerZoomLabel);
		this.pointerPanel.Controls.Add(this.panInertiaSlider);
		this.pointerPanel.Controls.Add(this.panInertiaLabel);
		this.pointerPanel.Controls.Add(this.noScaleRadio);
		this.pointerPanel.Controls.Add(this.smartFitRadio);
		this.pointerPanel.Controls.Add(this.fillWindowRadio);
		this.mainFlowPanel.SetFlowBreak(this.pointerPanel, true);
		this.pointerPanel.Location = new Point(3, 645);
		this.pointerPanel.Margin = new Padding(3, 3, 3, 0);
		this.pointerPanel.Name = ResourceStrings.K(1220984355);
		this.pointerPanel.Size = new Size(312, 90);
		this.pointerPanel.TabIndex = 150;
		this.pointerPositioningCheckBox.AutoSize = true;
		this.pointerPositioningCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.pointerPositioningCheckBox.Location = new Point(8, 2);
		this.pointerPositioningCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.pointerPositioningCheckBox.Name = ResourceStrings.K(1220984325);
		this.pointerPositioningCheckBox.Size = new Size(112, 23);
		this.pointerPositioningCheckBox.TabIndex = 151;
		this.pointerPositioningCheckBox.Text = ResourceStrings.K(1220984337);
		this.toolTip.SetToolTip(this.pointerPositioningCheckBox, ResourceStrings.K(1220984418));
		this.pointerPositioningCheckBox.SetDrawPressed(false);
		this.pointerPositioningCheckBox.CheckedChanged += this.OnPointerPositioningCheckedChanged;
		this.profileLinkLabel.BackColor = Color.Transparent;
		this.pointerPanel.SetFlowBreak(this.profileLinkLabel, true);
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
		this.pointerZoomSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.pointerZoomSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.pointerZoomSlider.ThumbSize = 16;
		this.pointerZoomSlider.RoundedCorners = true;
		this.pointerZoomSlider.MaxValue = 600;
		this.pointerZoomSlider.MinValue = 1;
		this.pointerZoomSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.pointerZoomSlider.Value = 20;
		this.pointerZoomSlider.Location = new Point(3, 27);
		this.pointerZoomSlider.Margin = new Padding(3, 0, 3, 3);
		this.pointerZoomSlider.Name = ResourceStrings.K(1220984519);
		this.pointerZoomSlider.Size = new Size(180, 16);
		this.pointerZoomSlider.TabIndex = 152;
		this.pointerZoomSlider.Text = ResourceStrings.K(1220984519);
		this.toolTip.SetToolTip(this.pointerZoomSlider, ResourceStrings.K(1220981132));
		this.pointerZoomSlider.AddValueChanged(this.OnPointerZoomChanged);
		this.pointerZoomLabel.SetAutoSize(true);
		this.pointerZoomLabel.BackColor = Color.Transparent;
		this.pointerPanel.SetFlowBreak(this.pointerZoomLabel, true);
		this.pointerZoomLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.pointerZoomLabel.Location = new Point(186, 27);
		this.pointerZoomLabel.Margin = new Padding(0, 0, 6, 3);
		this.pointerZoomLabel.Name = ResourceStrings.K(1220984543);
		this.pointerZoomLabel.Size = new Size(58, 17);
		this.pointerZoomLabel.TabIndex = 153;
		this.pointerZoomLabel.Text = ResourceStrings.K(1220984616);
		this.pointerZoomLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.panInertiaSlider.BackColor = Color.FromArgb(40, 40, 40);
		this.panInertiaSlider.BarColor = Color.FromArgb(128, 255, 128);
		this.panInertiaSlider.ThumbSize = 16;
		this.panInertiaSlider.RoundedCorners = true;
		this.panInertiaSlider.MaxValue = 200;
		this.panInertiaSlider.MinValue = 1;
		this.panInertiaSlider.ThumbColor = Color.FromArgb(0, 192, 0);
		this.panInertiaSlider.Value = 10;
		this.panInertiaSlider.Location = new Point(3, 47);
		this.panInertiaSlider.Margin = new Padding(3, 0, 3, 3);
		this.panInertiaSlider.Name = ResourceStrings.K(1220984635);
		this.panInertiaSlider.Size = new Size(180, 16);
		this.panInertiaSlider.TabIndex = 154;
		this.panInertiaSlider.Text = ResourceStrings.K(1220984635);
		this.toolTip.SetToolTip(this.panInertiaSlider, ResourceStrings.K(1220981132));
		this.panInertiaSlider.AddValueChanged(this.OnPanInertiaChanged);
		this.panInertiaLabel.SetAutoSize(true);
		this.panInertiaLabel.BackColor = Color.Transparent;
		this.pointerPanel.SetFlowBreak(this.panInertiaLabel, true);
		this.panInertiaLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.panInertiaLabel.Location = new Point(186, 47);
		this.panInertiaLabel.Margin = new Padding(0, 0, 6, 3);
		this.panInertiaLabel.Name = ResourceStrings.K(1220984599);
		this.panInertiaLabel.Size = new Size(58, 17);
		this.panInertiaLabel.TabIndex = 155;
		this.panInertiaLabel.Text = ResourceStrings.K(1220984676);
		this.panInertiaLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.noScaleRadio.SetDrawPressed(false);
		this.noScaleRadio.AutoSize = true;
		this.noScaleRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.noScaleRadio.Location = new Point(3, 67);
		this.noScaleRadio.Margin = new Padding(3, 0, 0, 0);
		this.noScaleRadio.Name = ResourceStrings.K(1220984695);
		this.noScaleRadio.Size = new Size(62, 21);
		this.noScaleRadio.TabIndex = 156;
		this.noScaleRadio.Text = ResourceStrings.K(1220984649);
		this.noScaleRadio.CheckedChanged += this.OnNoScaleCheckedChanged;
		this.smartFitRadio.SetDrawPressed(false);
		this.smartFitRadio.AutoSize = true;
		this.smartFitRadio.Checked = true;
		this.smartFitRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.smartFitRadio.Location = new Point(68, 67);
		this.smartFitRadio.Margin = new Padding(3, 0, 3, 0);
		this.smartFitRadio.Name = ResourceStrings.K(1220984668);
		this.smartFitRadio.Size = new Size(74, 21);
		this.smartFitRadio.TabIndex = 157;
		this.smartFitRadio.TabStop = true;
		this.smartFitRadio.Text = ResourceStrings.K(1220984756);
		this.smartFitRadio.CheckedChanged += this.OnSmartFitCheckedChanged;
		this.fillWindowRadio.SetDrawPressed(false);
		this.fillWindowRadio.AutoSize = true;
		this.fillWindowRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.fillWindowRadio.Location = new Point(148, 67);
		this.fillWindowRadio.Margin = new Padding(3, 0, 0, 0);
		this.fillWindowRadio.Name = ResourceStrings.K(1220984709);
		this.fillWindowRadio.Size = new Size(74, 21);
		this.fillWindowRadio.TabIndex = 158;
		this.fillWindowRadio.Text = ResourceStrings.K(1220984733);
		this.fillWindowRadio.CheckedChanged += this.OnFillWindowCheckedChanged;
		this.checkeredPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.checkeredPanel.AutoSize = true;
		this.checkeredPanel.BorderStyle = BorderStyle.FixedSingle;
		this.checkeredPanel.Controls.Add(this.checkeredCheckBox);
		this.checkeredPanel.Controls.Add(this.sourceLinkLabel);
		this.checkeredPanel.Controls.Add(this.optimizedRadio);
		this.checkeredPanel.Controls.Add(this.whiteCheckeredRadio);
		this.checkeredPanel.Controls.Add(this.blackCheckeredRadio);
		this.checkeredPanel.Controls.Add(this.transparentCheckBox);
		this.checkeredPanel.Controls.Add(this.secondaryColorLabel);
		this.checkeredPanel.Controls.Add(this.secondaryValueTextBox);
		this.checkeredPanel.Controls.Add(this.applyButton);
		this.checkeredPanel.Controls.Add(this.applyAltButton);
		this.checkeredPanel.Controls.Add(this.checkeredResetButton);
		this.mainFlowPanel.SetFlowBreak(this.checkeredPanel, true);
		this.checkeredPanel.Location = new Point(3, 738);
		this.checkeredPanel.Margin = new Padding(3, 3, 3, 0);
		this.checkeredPanel.Name = ResourceStrings.K(1220984802);
		this.checkeredPanel.Size = new Size(312, 102);
		this.checkeredPanel.TabIndex = 180;
		this.checkeredCheckBox.AutoSize = true;
		this.checkeredCheckBox.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold);
		this.checkeredCheckBox.Location = new Point(8, 2);
		this.checkeredCheckBox.Margin = new Padding(8, 2, 3, 2);
		this.checkeredCheckBox.Name = ResourceStrings.K(1220984771);
		this.checkeredCheckBox.Size = new Size(112, 23);
		this.checkeredCheckBox.TabIndex = 181;
		this.checkeredCheckBox.Text = ResourceStrings.K(1220984794);
		this.checkeredCheckBox.SetDrawPressed(false);
		this.checkeredCheckBox.CheckedChanged += this.OnCheckeredCheckedChanged;
		this.sourceLinkLabel.BackColor = Color.Transparent;
		this.checkeredPanel.SetFlowBreak(this.sourceLinkLabel, true);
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
		this.optimizedRadio.SetDrawPressed(false);
		this.optimizedRadio.AutoSize = true;
		this.optimizedRadio.Checked = true;
		this.optimizedRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.optimizedRadio.Location = new Point(3, 27);
		this.optimizedRadio.Margin = new Padding(3, 0, 0, 3);
		this.optimizedRadio.Name = ResourceStrings.K(1220983892);
		this.optimizedRadio.Size = new Size(74, 21);
		this.optimizedRadio.TabIndex = 182;
		this.optimizedRadio.TabStop = true;
		this.optimizedRadio.Text = ResourceStrings.K(1220983982);
		this.optimizedRadio.CheckedChanged += this.OnOptimizedCheckedChanged;
		this.whiteCheckeredRadio.SetDrawPressed(false);
		this.whiteCheckeredRadio.AutoSize = true;
		this.whiteCheckeredRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.whiteCheckeredRadio.Location = new Point(80, 27);
		this.whiteCheckeredRadio.Margin = new Padding(3, 0, 0, 3);
		this.whiteCheckeredRadio.Name = ResourceStrings.K(1220983999);
		this.whiteCheckeredRadio.Size = new Size(42, 21);
		this.whiteCheckeredRadio.TabIndex = 183;
		this.whiteCheckeredRadio.Text = ResourceStrings.K(1220983939);
		this.whiteCheckeredRadio.CheckedChanged += this.OnWhiteCheckeredCheckedChanged;
		this.blackCheckeredRadio.SetDrawPressed(false);
		this.blackCheckeredRadio.AutoSize = true;
		this.blackCheckeredRadio.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.blackCheckeredRadio.Location = new Point(125, 27);
		this.blackCheckeredRadio.Margin = new Padding(3, 0, 0, 3);
		this.blackCheckeredRadio.Name = ResourceStrings.K(1220983946);
		this.blackCheckeredRadio.Size = new Size(41, 21);
		this.blackCheckeredRadio.TabIndex = 184;
		this.blackCheckeredRadio.Text = ResourceStrings.K(1220983966);
		this.blackCheckeredRadio.CheckedChanged += this.OnBlackCheckeredCheckedChanged;
		this.transparentCheckBox.AutoSize = true;
		this.checkeredPanel.SetFlowBreak(this.transparentCheckBox, true);
		this.transparentCheckBox.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Bold);
		this.transparentCheckBox.Location = new Point(169, 27);
		this.transparentCheckBox.Margin = new Padding(3, 0, 0, 3);
		this.transparentCheckBox.Name = ResourceStrings.K(1220984033);
		this.transparentCheckBox.Size = new Size(51, 21);
		this.transparentCheckBox.TabIndex = 185;
		this.transparentCheckBox.Text = ResourceStrings.K(1220984050);
		this.transparentCheckBox.SetDrawPressed(false);
		this.transparentCheckBox.CheckedChanged += this.OnTransparentCheckedChanged;
		this.secondaryColorLabel.SetAutoSize(true);
		this.secondaryColorLabel.BackColor = Color.Transparent;
		this.secondaryColorLabel.Font = new Font(ResourceStrings.K(1220999579), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
		this.secondaryColorLabel.ForeColor = Color.FromArgb(220, 220, 220);
		this.secondaryColorLabel.Location = new Point(3, 54);
		this.secondaryColorLabel.Margin = new Padding(3, 3, 0, 3);
		this.secondaryColorLabel.Name = ResourceStrings.K(1220984007);
		this.secondaryColorLabel.Size = new Size(151, 17);
		this.secondaryColorLabel.TabIndex = 186;
		this.secondaryColorLabel.Text = ResourceStrings.K(1220984017);
		this.secondaryColorLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.secondaryColorLabel, ResourceStrings.K(1220984114));
		this.secondaryValueTextBox.BorderStyle = BorderStyle.FixedSingle;
		this.checkeredPanel.SetFlowBreak(this.secondaryValueTextBox, true);
		this.secondaryValueTextBox.Location = new Point(157, 51);
		this.secondaryValueTextBox.Margin = new Padding(3, 0, 3, 0);
		this.secondaryValueTextBox.Name = ResourceStrings.K(1220984079);
		this.secondaryValueTextBox.Size = new Size(51, 23);
		this.secondaryValueTextBox.TabIndex = 187;
		this.secondaryValueTextBox.Text = ResourceStrings.K(1220984089);
		this.secondaryValueTextBox.TextChanged += this.OnSecondaryValueTextChanged;
		this.applyButton.SetAutoSize(true);
		this.applyButton.BackColor = Color.Transparent;
		this.applyButton.Enabled = false;
		this.applyButton.FlatStyle = FlatStyle.Flat;
		this.applyButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
		this.applyButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.applyButton.Location = new Point(8, 77);
		this.applyButton.Margin = new Padding(8, 3, 3, 3);
		this.applyButton.Name = ResourceStrings.K(1220993820);
		this.applyButton.Size = new Size(37, 19);
		this.applyButton.TabIndex = 190;
		this.applyButton.Text = ResourceStrings.K(1220984163);
		this.applyButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.applyButton, ResourceStrings.K(1220984180));
		this.applyButton.Click += this.OnApplyClick;
		this.applyAltButton.SetAutoSize(true);
		this.applyAltButton.BackColor = Color.Transparent;
		this.applyAltButton.Enabled = false;
		this.applyAltButton.FlatStyle = FlatStyle.Flat;
		this.applyAltButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f);
		this.applyAltButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.applyAltButton.Location = new Point(56, 77);
		this.applyAltButton.Margin = new Padding(8, 3, 3, 3);
		this.applyAltButton.Name = ResourceStrings.K(1220993798);
		this.applyAltButton.Size = new Size(20, 20);
		this.applyAltButton.TabIndex = 191;
		this.applyAltButton.Text = ResourceStrings.K(1220982038);
		this.applyAltButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.applyAltButton, ResourceStrings.K(1220984131));
		this.applyAltButton.Click += this.OnApplyAltClick;
		this.checkeredResetButton.SetAutoSize(true);
		this.checkeredResetButton.BackColor = Color.Transparent;
		this.checkeredResetButton.Enabled = false;
		this.checkeredResetButton.FlatStyle = FlatStyle.Flat;
		this.checkeredResetButton.Font = new Font(ResourceStrings.K(1220999579), 10.5f);
		this.checkeredResetButton.ForeColor = Color.FromArgb(220, 220, 220);
		this.checkeredResetButton.Location = new Point(87, 77);
		this.checkeredResetButton.Margin = new Padding(8, 3, 3, 3);
		this.checkeredResetButton.Name = ResourceStrings.K(1220993909);
		this.checkeredResetButton.Size = new Size(28, 20);
		this.checkeredResetButton.TabIndex = 192;
		this.checkeredResetButton.Text = ResourceStrings.K(1220982081);
		this.checkeredResetButton.TextAlign = ContentAlignment.MiddleLeft;
		this.toolTip.SetToolTip(this.checkeredResetButton, ResourceStrings.K(1220984156));
		this.checkeredResetButton.Click += this.OnCheckeredResetClick;
		base.AutoScaleDimensions = new SizeF(7f, 17f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.mainFlowPanel);
		base.l = DockZone.W;
		base.s = ResourceStrings.K(1220985693);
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
		this.backColorPanel.ResumeLayout(false);
		this.backColorPanel.PerformLayout();
		this.transparencyPanel.ResumeLayout(false);
		this.transparencyPanel.PerformLayout();
		this.stretchPanel.ResumeLayout(false);
		this.stretchPanel.PerformLayout();
		this.stretchOptionsPanel.ResumeLayout(false);
		this.stretchOptionsPanel.PerformLayout();
		this.pointerPanel.ResumeLayout(false);
		this.pointerPanel.PerformLayout();
		this.checkeredPanel.ResumeLayout(false);
		this.checkeredPanel.PerformLayout();
		base.ResumeLayout(false);
	}
}
