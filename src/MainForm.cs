/*
 * Runs the main window of an image viewer. It builds the menus, a board of cards and a status bar,
 * and hands almost every command to the shared object that ImageLoader.GetInstance returns. The
 * constructor wires three side panels and message filters into the board and passes them to
 * ImageLoader.Initialize. Load then opens the desktop folder, and Shown fades the window in,
 * starts a background update check and opens any startup file. The status and progress setters can
 * be called from worker threads and move their work onto the UI thread. Closing takes two passes,
 * joined by closingConfirmed: the first waits, cancels and fades out, and the fade's own Close is
 * let through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MetadataExtractor;
using Microsoft.Win32;
using Directory = System.IO.Directory;

/// <summary>
/// The parameterless constructor creates no controls, so a working window comes only from the
/// constructor that takes a path.
/// </summary>
public sealed class MainForm : FormBase
{
	private WindowsFormsSynchronizationContext syncContext;

	/// <summary>
	/// At a 10 ms interval with steps of 0.05, opacity reaches 1.0 after about 20 ticks, roughly
	/// 200 ms at the nominal rate. The tick handler disposes the timer when it finishes, so the
	/// timer can run only once.
	/// </summary>
	private readonly Timer fadeInTimer = new Timer
	{
		Interval = 10
	};

	/// <summary>
	/// This side panel is added to the board as a card in the constructor and is toggled from the
	/// Window menu. It is also handed to ImageLoader.Initialize.
	/// </summary>
	private readonly FolderBrowserForm folderBrowser;

	private readonly ViewerSettingsPanel viewerSettings;

	private readonly IEventDispatcher eventDispatcher;

	/// <summary>
	/// The first FormClosing pass sets this to true. Every later close request, including the one
	/// FadeOut issues, then returns at once instead of cancelling again.
	/// </summary>
	private bool closingConfirmed;

	/// <summary>
	/// OnShown opens this file after the window appears. Null, empty or whitespace means no file is
	/// opened.
	/// </summary>
	private string startupFilePath = string.Empty;

	/// <summary>
	/// This is passed as ClientGuid so the open-file dialog keeps its remembered state separate
	/// from the folder dialog, which uses the GUID below.
	/// </summary>
	private readonly Guid openFileDialogGuid = new Guid(ResourceStrings.K(1220990612));

	private readonly Guid openFolderDialogGuid = new Guid(ResourceStrings.K(1220990713));

	/// <summary>
	/// This is a re-entrancy guard for ProgressBar_Paint. A paint request that arrives while one is
	/// still drawing is skipped.
	/// </summary>
	private bool isPaintingProgress;

	private IContainer components;

	private RendererMenuStrip mainMenu;

	private BoardControl board;

	private ToolStripMenuItem fileMenu;

	private ToolStripMenuItem editMenu;

	private ToolStripMenuItem imageMenu;

	private ToolStripMenuItem settingsMenu;

	private ToolStripMenuItem windowMenu;

	private ToolStripMenuItem helpMenu;

	private ToolStripMenuItem openFileMenuItem;

	private ToolStripSeparator fileSeparator1;

	private ToolStripMenuItem saveMenuItem;

	private ToolStripMenuItem saveAsMenuItem;

	private ToolStripSeparator fileSeparator3;

	private ToolStripMenuItem exitMenuItem;

	private ToolStripMenuItem editMenuItem1;

	private ToolStripMenuItem editMenuItem2;

	private ToolStripSeparator editSeparator1;

	private ToolStripMenuItem editMenuItem4;

	private ToolStripMenuItem copyMenuItem;

	private ToolStripMenuItem editMenuItem5;

	private ToolStripMenuItem editMenuItem3;

	private ToolStripSeparator editSeparator2;

	private ToolStripMenuItem reservedImageMenuItem;

	private ToolStripSeparator imageSeparator2;

	private ToolStripMenuItem rotate90MenuItem;

	private ToolStripMenuItem rotate90CcwMenuItem;

	private ToolStripMenuItem flipHorizontalMenuItem;

	private ToolStripMenuItem flipVerticalMenuItem;

	private ToolStripSeparator imageSeparator4;

	private ToolStripMenuItem hiddenSettingsMenuItem;

	private ToolStripMenuItem themeMenuItem;

	private StatusBar statusBar;

	private ToolStripStatusLabel statusLabel;

	private ToolStripStatusLabel secondaryStatusLabel;

	private ToolStripProgressBar progressBar;

	private ToolStripMenuItem folderBrowserMenuItem;

	private ToolStripMenuItem viewerSettingsMenuItem;

	private ToolStripMenuItem eventPanelMenuItem;

	private ToolStripMenuItem aboutMenuItem;

	private ToolStripMenuItem openFolderMenuItem;

	private ToolStripMenuItem rebuildTreeMenuItem;

	private ToolStripSeparator fileSeparator2;

	private Label emptyHintLabel;

	private ToolStripMenuItem metadataMenuItem;

	private ToolStripMenuItem updateInfoMenuItem;

	private ToolStripMenuItem imageMenuItem1;

	private ToolStripMenuItem imageMenuItem2;

	private ToolStripMenuItem optimizeMenuItem;

	private ToolStripSeparator imageSeparator1;

	private ToolStripMenuItem grayscaleBt601MenuItem;

	private ToolStripMenuItem invertMenuItem;

	private ToolStripMenuItem fpsCheckMenuItem;

	private ToolStripMenuItem grayscaleBt709MenuItem;

	private ToolStripMenuItem grayscaleBt2100MenuItem;

	private ToolStripMenuItem toolsMenu;

	private ToolStripMenuItem resizeMenuItem;

	private ToolStripSeparator toolsSeparator;

	private ToolStripMenuItem edgeDetectMenuItem;

	private ToolStripMenuItem sharpenMenuItem;

	private ToolStripMenuItem gaussianBlurMenuItem;

	private ToolStripMenuItem directionalBlurMenuItem;

	private ToolStripMenuItem cropMenuItem;

	private ToolStripSeparator imageSeparator3;

	private ToolStripMenuItem cropAndFillMenuItem;

	/// <summary>
	/// This constructor leaves every control field null. Only the other constructor calls
	/// InitializeComponent.
	/// </summary>
	private MainForm()
	{
	}

	public MainForm(string filePath)
	{
		// This call must come first. Every line below uses board, progressBar or the status labels
		// that it creates.
		InitializeComponent();
		startupFilePath = filePath;
		// This replaces the title that InitializeComponent set.
		Text = Program.BuildTag;
		// The window starts fully transparent. StartFadeIn, called from Shown, brings it to full
		// opacity.
		base.Opacity = 0.0;
		DoubleBuffered = true;
		fadeInTimer.Tick += FadeInTimer_Tick;
		progressBar.Alignment = ToolStripItemAlignment.Right;
		secondaryStatusLabel.Alignment = ToolStripItemAlignment.Right;
		// These filters are added for the whole application, so they see the queued messages of
		// every window before those messages are dispatched. Two of the filters are owned by the
		// board.
		Application.AddMessageFilter(new MouseWheelMessageFilter());
		Application.AddMessageFilter(board.CardArranger);
		Application.AddMessageFilter(board.Navigator);
		folderBrowser = new FolderBrowserForm();
		// The width is 280 logical pixels scaled by the DPI factor. For example, at a scale of 1.5
		// it becomes 420 pixels, and the next panel copies that width.
		folderBrowser.Width = (int)(280f * DpiHelper.DpiScaleX);
		eventDispatcher = new IEventDispatcher();
		eventDispatcher.Width = folderBrowser.Width;
		viewerSettings = new ViewerSettingsPanel();
		viewerSettings.Width = viewerSettings.MeasurePanelWidth();
		// These cards are added in this order. The board's CardAdded handler, attached in
		// InitializeComponent, already fires for each one but ignores them because they are not
		// ImageViewerPage cards.
		board.AddCard(folderBrowser);
		board.AddCard(viewerSettings);
		board.AddCard(eventDispatcher);
		ThemeProvider.Subscribe(ApplyTheme);
		// ImageLoader receives the form and all three panels before any other ImageLoader call in
		// this class. SetImageDetail below relies on this.
		ImageLoader.GetInstance().Initialize(this, board, folderBrowser, viewerSettings, eventDispatcher);
		// Reflection calls the protected SetStyle on the inner ProgressBar to turn on UserPaint
		// and double buffering. With that set, the bar is drawn by ProgressBar_Paint, attached
		// next, and not by the native control.
		typeof(Control).GetMethod(nameof(SetStyle), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(progressBar.ProgressBar, new object[2]
		{
			ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint,
			true
		});
		progressBar.ProgressBar.Paint += ProgressBar_Paint;
		// The bar stays hidden until SetProgress receives a value above zero.
		progressBar.Visible = false;
		// ApplyTheme is registered with ThemeProvider.Subscribe above and is also run directly
		// once here.
		ApplyTheme();
		RefreshStatusText();
		ImageLoader.GetInstance().SetImageDetail(null);
	}

	/// <summary>
	/// The base runs first, so menu shortcut keys still fire and its result is returned unchanged.
	/// ImageLoader.HandleKeyPress then receives every key, whether or not the base handled it.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		bool result = base.ProcessCmdKey(ref msg, keyData);
		ImageLoader.GetInstance().HandleKeyPress(keyData);
		return result;
	}

	/// <summary>
	/// The desktop folder is opened on every start, before the window is shown. A startup file is
	/// opened later, in MainForm_Shown.
	/// </summary>
	private void MainForm_Load(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
		SetSecondaryStatusText(ResourceStrings.K(1220990754));
	}

	private void MainForm_Shown(object sender, EventArgs e)
	{
		// The hint is placed here because the form and board sizes are final by the time the
		// window is shown.
		CenterEmptyHint();
		// The panels stay disabled until an ImageViewerPage card is added (see Board_CardAdded).
		ImageLoader.GetInstance().SetPanelsEnabled(false);
		StartFadeIn();
		// The update item starts hidden and auto-fit starts off. Only the continuation below turns
		// both on.
		updateInfoMenuItem.Visible = false;
		ImageLoader.GetInstance().SetAutoFit(false);
		// CheckForUpdates runs on the thread pool, and so does its continuation. That is why the
		// UI changes are wrapped in Invoke.
		Task.Run((Action)UpdateChecker.CheckForUpdates).ContinueWith(delegate
		{
			// A LastUpdateTime in a later year than the one tested, or in the same year but a
			// later month, counts as newer.
			if (UpdateChecker.LastUpdateTime.Year > 2024 || (UpdateChecker.LastUpdateTime.Year == 2024 && UpdateChecker.LastUpdateTime.Month > 8))
			{
				Invoke(delegate
				{
					updateInfoMenuItem.Visible = true;
					ImageLoader.GetInstance().SetAutoFit(true);
				});
			}
		});
		if (!string.IsNullOrWhiteSpace(startupFilePath))
		{
			// OpenImageFile runs synchronously on the UI thread. The wait cursor covers the time
			// it takes.
			Cursor = Cursors.WaitCursor;
			ImageLoader.GetInstance().OpenImageFile(startupFilePath);
			Cursor = Cursors.Default;
		}
	}

	private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (closingConfirmed)
		{
			return;
		}
		// Waits for running effects before closing, polling every 100 ms. The message shows whole
		// seconds (polls / 10), and after more than 150 polls, about 15 seconds, it gives up and
		// closes anyway.
		int polls = 0;
		while (ImageLoader.GetInstance().IsSaving())
		{
			polls++;
			System.Threading.Thread.Sleep(100);
			ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220990727) + polls / 10);
			// DoEvents lets the window process its message queue between sleeps, so the progress
			// text from ShowMessage can appear while the loop blocks.
			Application.DoEvents();
			if (polls > 150)
			{
				ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220990820));
				break;
			}
		}
		closingConfirmed = true;
		// The close is cancelled so the window can animate. FadeOut then calls Close again, and
		// that call passes because closingConfirmed is already true.
		e.Cancel = true;
		FadeOut();
	}

	/// <summary>
	/// Every 30 ms the timer lowers opacity by 0.1, so a full fade takes about ten ticks. The
	/// second test is separate from the first, so the tick that reaches zero also clamps leftover
	/// rounding, stops and disposes the timer, and closes the form.
	/// </summary>
	private void FadeOut()
	{
		Timer timer = new Timer();
		timer.Interval = 30;
		timer.Tick += delegate
		{
			if (base.Opacity > 0.0)
			{
				base.Opacity += -0.1;
			}
			if (!(base.Opacity > 0.0))
			{
				base.Opacity = 0.0;
				timer.Stop();
				timer.Dispose();
				Close();
			}
		};
		timer.Start();
	}

	private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
	{
		this.syncContext?.Dispose();
	}

	/// <summary>
	/// The same pattern as FadeOut runs in reverse. The tick that reaches 1.0 stops the timer, pins
	/// opacity at exactly 1.0 and disposes the timer.
	/// </summary>
	private void FadeInTimer_Tick(object sender, EventArgs e)
	{
		if (base.Opacity < 1.0)
		{
			base.Opacity += 0.05;
		}
		if (!(base.Opacity < 1.0))
		{
			fadeInTimer.Stop();
			base.Opacity = 1.0;
			fadeInTimer.Dispose();
		}
	}

	private void StartFadeIn()
	{
		this.fadeInTimer.Start();
	}

	/// <summary>
	/// The status text is chosen by ImageLoader.IsWheelFlipped. The constructor calls this method,
	/// and so does Board_CardRemoved when no card is left focused.
	/// </summary>
	public void RefreshStatusText()
	{
		if (!ImageLoader.GetInstance().IsWheelFlipped())
		{
			statusLabel.Text = ResourceStrings.K(1220990010);
			return;
		}
		statusLabel.Text = ResourceStrings.K(1220990841);
	}

	private void Board_SelectionChanged(object sender, CardEventArgs e)
	{
		e.GetCard();
	}

	/// <summary>
	/// Only an ImageViewerPage hides the hint and enables the panels. Side-panel cards leave both
	/// unchanged.
	/// </summary>
	private void Board_CardAdded(object sender, CardEventArgs e)
	{
		ImageViewerPage page = e.GetCard() as ImageViewerPage;
		if (page != null)
		{
			emptyHintLabel.Visible = false;
			ImageLoader.GetInstance().SetPanelsEnabled(true);
		}
	}

	/// <summary>
	/// Visibility depends on whether any card is still focused, not on what kind of card was
	/// removed. Closing the last card of any type shows the hint, disables the panels and resets
	/// the status text.
	/// </summary>
	private void Board_CardRemoved(object sender, CardEventArgs e)
	{
		if (board.FocusedCard == null)
		{
			ImageLoader.GetInstance().SetPanelsEnabled(false);
			emptyHintLabel.Visible = true;
			RefreshStatusText();
		}
		else
		{
			emptyHintLabel.Visible = false;
		}
		ImageViewerPage page = e.GetCard() as ImageViewerPage;
		if (page != null)
		{
			// When the removed card is an image page, a full garbage collection is forced.
			GC.Collect();
		}
	}

	private void Board_SizeChanged(object sender, EventArgs e)
	{
		CenterEmptyHint();
	}

	private void CenterEmptyHint()
	{
		// The label is placed 100 pixels left of the form's centre and halfway down the board. For
		// example, a 1384-pixel-wide form with an 822-pixel-high board puts it at (592, 411).
		emptyHintLabel.Location = new System.Drawing.Point(base.Width / 2 - 100, board.Height / 2);
	}

	private void ProgressBar_Paint(object sender, PaintEventArgs e)
	{
		if (isPaintingProgress)
		{
			return;
		}
		isPaintingProgress = true;
		// The fill width is Value as a percentage of the bar's width. For example, a Value of 40
		// on a 200-pixel bar gives 80 pixels. The fill is inset 2 pixels from the top and bottom.
		float fillWidth = (float)progressBar.Value / 100f * (float)progressBar.ProgressBar.Width;
		RectangleF rect = new RectangleF(2f, 2f, fillWidth, progressBar.ProgressBar.Height - 4);
		// The fill uses the bar's ForeColor, which ApplyTheme sets from the palette's success
		// colour. The brush is disposed in the finally block even if drawing throws.
		Brush brush = new SolidBrush(progressBar.ForeColor);
		try
		{
			e.Graphics.FillRectangle(brush, rect);
			ControlPaint.DrawBorder3D(e.Graphics, progressBar.ProgressBar.ClientRectangle, Border3DStyle.SunkenOuter);
		}
		finally
		{
			brush?.Dispose();
		}
		isPaintingProgress = false;
	}

	/// <summary>
	/// Calls made before the handle exists or after disposal are ignored. The value is clamped to 0
	/// through 100: for example, -5 becomes 0, which hides the bar, and 150 becomes 100. Invoke
	/// blocks the caller until the bar is updated, and any exception raised during the update is
	/// discarded.
	/// </summary>
	public void SetProgress(int progress)
	{
		if (!base.IsHandleCreated || base.IsDisposed || !base.Created)
		{
			return;
		}
		if (progress < 0)
		{
			progress = 0;
		}
		if (progress > 100)
		{
			progress = 100;
		}
		try
		{
			Invoke(delegate
			{
				if (!progressBar.IsDisposed)
				{
					if (progress <= 0)
					{
						progressBar.Visible = false;
						progressBar.Value = 0;
					}
					else
					{
						progressBar.Value = progress;
						progressBar.Visible = true;
					}
					// Refresh repaints at once, so the change shows even while the UI thread is
					// busy with synchronous work.
					statusBar.Refresh();
				}
			});
		}
		catch
		{
		}
	}

	/// <summary>
	/// The text is set directly on the UI thread, or through a blocking Invoke from other threads,
	/// such as the task started in WndProc. Calls made before the handle exists or after disposal
	/// are dropped, and exceptions are discarded.
	/// </summary>
	public void SetStatusText(string text)
	{
		if (!base.IsHandleCreated || base.IsDisposed || !base.Created)
		{
			return;
		}
		try
		{
			if (base.InvokeRequired)
			{
				Invoke(delegate
				{
					if (!statusLabel.IsDisposed)
					{
						statusLabel.Text = text;
					}
					statusBar.Refresh();
				});
			}
			else
			{
				if (!statusLabel.IsDisposed)
				{
					statusLabel.Text = text;
				}
				statusBar.Refresh();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// This works like SetStatusText but updates the right-aligned label that the constructor sets
	/// up.
	/// </summary>
	public void SetSecondaryStatusText(string text)
	{
		if (!base.IsHandleCreated || base.IsDisposed || !base.Created)
		{
			return;
		}
		try
		{
			if (base.InvokeRequired)
			{
				Invoke(delegate
				{
					if (!secondaryStatusLabel.IsDisposed)
					{
						secondaryStatusLabel.Text = text;
					}
					statusBar.Refresh();
				});
			}
			else
			{
				if (!secondaryStatusLabel.IsDisposed)
				{
					secondaryStatusLabel.Text = text;
				}
				statusBar.Refresh();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Each colour is read from ThemeProvider's current palette when this runs. Board cards, status
	/// labels and the progress bar are recoloured here. Most menu colours stay as
	/// InitializeComponent fixed them.
	/// </summary>
	private void ApplyTheme()
	{
		folderBrowser.Refresh();
		eventDispatcher.ApplyTheme();
		viewerSettings.ApplyColorScheme();
		emptyHintLabel.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
		emptyHintLabel.ForeColor = ThemeProvider.Current().GetPalette().SuccessColor();
		foreach (Card card in board.GetCards())
		{
			card.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
		}
		statusLabel.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
		secondaryStatusLabel.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
		statusLabel.ForeColor = ThemeProvider.Current().GetPalette().BorderColor();
		secondaryStatusLabel.ForeColor = ThemeProvider.Current().GetPalette().BorderColor();
		progressBar.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
		progressBar.ForeColor = ThemeProvider.Current().GetPalette().SuccessColor();
		Refresh();
	}

	private void OpenFileMenuItem_Click(object sender, EventArgs e)
	{
		// This dialog's ShowDialog returns a nullable bool, so GetValueOrDefault treats null the
		// same as a cancel. The chosen file goes to LoadImageFile, not to OpenImageFile, which the
		// startup and relayed paths use.
		Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
		openFileDialog.Filter = ResourceStrings.K(1220990147);
		openFileDialog.CheckFileExists = true;
		openFileDialog.RestoreDirectory = true;
		openFileDialog.Multiselect = false;
		openFileDialog.ClientGuid = openFileDialogGuid;
		if (openFileDialog.ShowDialog().GetValueOrDefault())
		{
			ImageLoader.GetInstance().LoadImageFile(openFileDialog.FileName);
		}
	}

	private void OpenFolderMenuItem_Click(object sender, EventArgs e)
	{
		// As with the file dialog, only a true result opens the folder. The folder's ClientGuid
		// keeps its remembered state separate from the file dialog's.
		OpenFolderDialog openFolderDialog = new OpenFolderDialog();
		openFolderDialog.Title = ResourceStrings.K(1220990289);
		openFolderDialog.Multiselect = false;
		openFolderDialog.ClientGuid = openFolderDialogGuid;
		if (openFolderDialog.ShowDialog().GetValueOrDefault())
		{
			ImageLoader.GetInstance().OpenFolder(openFolderDialog.FolderName);
		}
	}

	private void RebuildTreeMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().RebuildTree();
	}

	private void SaveMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().SaveImage();
	}

	private void SaveAsMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ShowSaveDialog();
	}

	private void ExitMenuItem_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void CopyMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().CopySelection();
	}

	/// <summary>
	/// The item has CheckOnClick set, so Checked already holds the new state when this runs.
	/// Checked selects DefaultConfigControl; unchecked selects DefaultConfiguration.
	/// </summary>
	private void ThemeMenuItem_Click(object sender, EventArgs e)
	{
		if (themeMenuItem.Checked)
		{
			ThemeProvider.SetCurrent(new DefaultConfigControl());
		}
		else
		{
			ThemeProvider.SetCurrent(new DefaultConfiguration());
		}
		Refresh();
	}

	/// <summary>
	/// This item does not use CheckOnClick, so its check mark is flipped here before the new state
	/// is passed on.
	/// </summary>
	private void FpsCheckMenuItem_Click(object sender, EventArgs e)
	{
		fpsCheckMenuItem.Checked = !fpsCheckMenuItem.Checked;
		ImageLoader.GetInstance().SetFpsCheck(fpsCheckMenuItem.Checked);
	}

	private void FolderBrowserMenuItem_Click(object sender, EventArgs e)
	{
		ToggleCard(folderBrowser);
	}

	private void ViewerSettingsMenuItem_Click(object sender, EventArgs e)
	{
		ToggleCard(viewerSettings);
	}

	private void EventPanelMenuItem_Click(object sender, EventArgs e)
	{
		ToggleCard(eventDispatcher);
	}

	/// <summary>
	/// A card that is on a board is removed from it; otherwise it is added. Each menu item
	/// toggles its panel this way.
	/// </summary>
	private void ToggleCard(BaseForm panel)
	{
		if (panel.Board != null)
		{
			board.RemoveCard(panel);
			return;
		}
		board.AddCard(panel);
	}

	private void UpdateInfoMenuItem_Click(object sender, EventArgs e)
	{
		// UseShellExecute makes the shell open the target with its default handler, not start it
		// as an executable.
		Process.Start(new ProcessStartInfo(ResourceStrings.K(1220990380))
		{
			UseShellExecute = true
		});
	}

	private void AboutMenuItem_Click(object sender, EventArgs e)
	{
		SplashForm splashForm = new SplashForm();
		splashForm.Owner = this;
		splashForm.StartPosition = FormStartPosition.CenterParent;
		// ShowDialog does not dispose the form when it closes, so the form is disposed explicitly
		// after it returns.
		splashForm.ShowDialog();
		splashForm.Dispose();
	}

	private void ReservedImageMenuItem_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Each effect handler from here on only passes its EffectType to ApplyEffect. Which image the
	/// effect acts on is decided inside ImageLoader.
	/// </summary>
	private void CropMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.Crop);
	}

	private void CropAndFillMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.CropAndFill);
	}

	private void FlipHorizontalMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.FlipHorizontal);
	}

	private void FlipVerticalMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.FlipVertical);
	}

	private void Rotate90MenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.Rotate90);
	}

	private void Rotate90CcwMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.Rotate90CCW);
	}

	private void GrayscaleBt601MenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.GrayscaleBT601);
	}

	private void GrayscaleBt709MenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.GrayscaleBT709);
	}

	private void GrayscaleBt2100MenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.GrayscaleBT2100);
	}

	private void InvertMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.Invert);
	}

	private void SharpenMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.Sharpen);
	}

	private void GaussianBlurMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.GaussianBlur);
	}

	private void DirectionalBlurMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.DirectionalBlur);
	}

	private void EdgeDetectMenuItem_Click(object sender, EventArgs e)
	{
		ImageLoader.GetInstance().ApplyEffect(ImageEffects.EffectType.EdgeDetect);
	}

	private void MetadataMenuItem_Click(object sender, EventArgs e)
	{
		SetStatusText(ResourceStrings.K(1220990445));
		SetSecondaryStatusText(string.Empty);
		string imagePath = ImageLoader.GetInstance().GetImagePath();
		// With no current path, or a file that no longer exists, the method returns before the
		// final SetStatusText. The first status text then stays in place.
		if (imagePath == null || !File.Exists(imagePath))
		{
			return;
		}
		try
		{
			// The text lists each metadata directory's name, then one line per tag from the tag's
			// ToString, then a blank line. If no directories come back, the dialog still opens
			// with empty text.
			IEnumerable<MetadataExtractor.Directory> directories = ImageMetadataReader.ReadMetadata(imagePath);
			StringBuilder stringBuilder = new StringBuilder();
			if (directories != null && directories.Any())
			{
				foreach (MetadataExtractor.Directory directory in directories)
				{
					stringBuilder.AppendLine(directory.Name);
					foreach (MetadataExtractor.Tag tag in directory.Tags)
					{
						stringBuilder.AppendLine($"{tag}");
					}
					stringBuilder.AppendLine();
				}
			}
			MetadataForm metadataForm = new MetadataForm();
			metadataForm.Owner = this;
			metadataForm.StartPosition = FormStartPosition.CenterParent;
			metadataForm.SetMetadataText(stringBuilder.ToString());
			metadataForm.ShowDialog();
			metadataForm.Dispose();
		}
		catch (Exception ex)
		{
			// The error dialog shows the whole exception, stack trace included, below the message.
			MessageDialog.ShowError(ResourceStrings.K(1220990456) + Environment.NewLine + ex, ResourceStrings.K(1220994496));
		}
		SetStatusText(string.Empty);
	}

	private async void ResizeMenuItem_Click(object sender, EventArgs e)
	{
		SetStatusText(ResourceStrings.K(1220988995));
		SetSecondaryStatusText(string.Empty);
		string imagePath = ImageLoader.GetInstance().GetImagePath();
		if (imagePath == null || !File.Exists(imagePath))
		{
			MessageDialog.ShowError(ResourceStrings.K(1220989020), ResourceStrings.K(1220994496));
			SetStatusText(ResourceStrings.K(1220989109));
			return;
		}
		int width;
		int height;
		while (true)
		{
			// The prompt repeats until the input parses or the user cancels. An empty reply or a
			// cancel returns without resizing.
			string answer = Microsoft.VisualBasic.Interaction.InputBox(ResourceStrings.K(1220989084) + Environment.NewLine + ResourceStrings.K(1220989143) + Environment.NewLine + ResourceStrings.K(1220989200) + Environment.NewLine + ResourceStrings.K(1220989291) + Environment.NewLine + ResourceStrings.K(1220989278) + Environment.NewLine + ResourceStrings.K(1220989317), ResourceStrings.K(1220989410));
			if (string.IsNullOrEmpty(answer))
			{
				SetStatusText(ResourceStrings.K(1220989427));
				SetSecondaryStatusText(string.Empty);
				return;
			}
			// A fullwidth comma is turned into an ASCII comma before splitting. The input is also
			// trimmed, but the parts are not. Examples: "800,600" gives 800 by 600, "800" gives
			// 800 by 0, ",600" gives 0 by 600, while "abc", "-1,5" and "0,0" show an error and
			// prompt again.
			answer = answer.Replace('，', ',').Trim();
			string[] parts = answer.Split(',');
			if (!int.TryParse(parts[0], out width) && parts[0].Length > 0)
			{
				MessageDialog.ShowError(ResourceStrings.K(1220989384), ResourceStrings.K(1220990519));
				continue;
			}
			height = 0;
			if (parts.Length > 1 && !int.TryParse(parts[1], out height) && parts[1].Length > 0)
			{
				MessageDialog.ShowError(ResourceStrings.K(1220989384), ResourceStrings.K(1220990519));
				continue;
			}
			// The input is accepted only if both numbers are non-negative and at least one is
			// above zero.
			if (width >= 0 && height >= 0 && (width != 0 || height != 0))
			{
				break;
			}
			MessageDialog.ShowError(ResourceStrings.K(1220989384), ResourceStrings.K(1220990519));
		}
		SetStatusText(ResourceStrings.K(1220990468));
		string directoryName = Path.GetDirectoryName(imagePath);
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(imagePath);
		string extension = Path.GetExtension(imagePath);
		// The output goes next to the source file: the file name plus a suffix, then the original
		// extension. For example, C:\pics\a.jpg becomes C:\pics\a followed by the suffix and .jpg.
		string outputName = fileNameWithoutExtension + ResourceStrings.K(1220990569);
		string outputFile = $"{directoryName}{Path.DirectorySeparatorChar}{outputName}{extension}";
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Restart();
		// This stays null when ProcessImageAsync throws, so the elapsed time is reported only on
		// success.
		PhotoSauce.MagicScaler.ProcessImageResult processImageResult = null;
		try
		{
			processImageResult = await ImageLoader.GetInstance().ProcessImageAsync(imagePath, width, height, outputFile, PhotoSauce.MagicScaler.CropScaleMode.Max);
			SetStatusText(ResourceStrings.K(1220990591) + outputFile);
		}
		catch (Exception ex)
		{
			SetStatusText(Path.GetFileName(imagePath) + ResourceStrings.K(1220990554) + ex.Message);
			SetSecondaryStatusText(string.Empty);
		}
		stopwatch.Stop();
		// Raw ticks are converted to milliseconds. For example, 25,000,000 ticks at a frequency of
		// 10,000,000 gives 2500 ms.
		float elapsedMs = (float)stopwatch.ElapsedTicks * 1000f / (float)Stopwatch.Frequency;
		if (processImageResult != null)
		{
			SetSecondaryStatusText(ResourceStrings.K(1220990653) + elapsedMs.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993627));
		}
	}

	/// <summary>
	/// Without an existing file, the method stops after the first status text and shows no error.
	/// Otherwise it awaits OptimizeFileAsync and reports one of three outcomes: success with detail
	/// and elapsed seconds, failure without detail, or failure with detail.
	/// </summary>
	private async void OptimizeMenuItem_Click(object sender, EventArgs e)
	{
		SetStatusText(ResourceStrings.K(1220989826));
		SetSecondaryStatusText(string.Empty);
		string imagePath = ImageLoader.GetInstance().GetImagePath();
		if (imagePath != null && File.Exists(imagePath))
		{
			SetStatusText(ResourceStrings.K(1220989851));
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Restart();
			(bool success, string detail) = await ImageLoader.GetInstance().OptimizeFileAsync(imagePath);
			stopwatch.Stop();
			// This reports seconds, not the milliseconds that ResizeMenuItem_Click reports. For
			// example, 15,000,000 ticks at 10,000,000 per second gives 1.5.
			float elapsedSeconds = (float)stopwatch.ElapsedTicks / (float)Stopwatch.Frequency;
			if (success)
			{
				SetStatusText(ResourceStrings.K(1220989898) + Path.GetFileName(imagePath) + ResourceStrings.K(1220989915) + detail + ResourceStrings.K(1220988986));
				SetSecondaryStatusText(ResourceStrings.K(1220988941) + elapsedSeconds.ToString(ResourceStrings.K(1220993094)) + ResourceStrings.K(1220988952));
			}
			else if (string.IsNullOrEmpty(detail))
			{
				SetStatusText(ResourceStrings.K(1220989898) + Path.GetFileName(imagePath) + ResourceStrings.K(1220989027));
			}
			else
			{
				SetStatusText(ResourceStrings.K(1220989898) + Path.GetFileName(imagePath) + ResourceStrings.K(1220989040) + detail + ResourceStrings.K(1220988986));
			}
		}
	}

	protected override void WndProc(ref Message m)
	{
		// WM_COPYDATA is the message another running copy uses to hand over a file. Only payloads
		// of the form "tag,path", with the expected tag, are acted on; the path is all the text
		// after the first comma.
		if (m.Msg == InstanceRelay.WM_COPYDATA)
		{
			InstanceRelay.GetInstance().Receive(m, out var text);
			// Splitting into at most two parts keeps any commas in the path. For example,
			// "tag,C:\a,b.jpg" yields the path "C:\a,b.jpg".
			string[] parts = text.Split(new char[] { ',' }, 2);
			if (parts.Length > 1 && parts[0] == ResourceStrings.K(1220990419))
			{
				string filePath = parts[1];
				// The file check and the status updates run on a worker task, so the message
				// handler returns at once. The file is opened through Invoke on the UI thread,
				// which blocks the task until OpenImageFile finishes.
				Task.Factory.StartNew(delegate
				{
					if (File.Exists(filePath))
					{
						SetStatusText(ResourceStrings.K(1220989780) + filePath);
						Invoke(delegate
						{
							Cursor = Cursors.WaitCursor;
							ImageLoader.GetInstance().OpenImageFile(filePath);
							Cursor = Cursors.Default;
						});
						SetStatusText(ResourceStrings.K(1220989867) + filePath);
					}
				});
			}
		}
		// Every message, including WM_COPYDATA, still goes to the base handler.
		base.WndProc(ref m);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// This method creates every control, fixes the dark colours, sizes and shortcut keys, and
	/// attaches all handlers, including the board events that the constructor's AddCard calls
	/// already trigger. Several items start hidden. emptyHintLabel is added before board, so it
	/// sits above the filling board in z-order. The constructor then overrides the title and
	/// restyles parts through ApplyTheme.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		mainMenu = new RendererMenuStrip();
		fileMenu = new ToolStripMenuItem();
		openFileMenuItem = new ToolStripMenuItem();
		openFolderMenuItem = new ToolStripMenuItem();
		fileSeparator1 = new ToolStripSeparator();
		rebuildTreeMenuItem = new ToolStripMenuItem();
		fileSeparator2 = new ToolStripSeparator();
		saveMenuItem = new ToolStripMenuItem();
		saveAsMenuItem = new ToolStripMenuItem();
		fileSeparator3 = new ToolStripSeparator();
		exitMenuItem = new ToolStripMenuItem();
		editMenu = new ToolStripMenuItem();
		editMenuItem1 = new ToolStripMenuItem();
		editMenuItem2 = new ToolStripMenuItem();
		editSeparator1 = new ToolStripSeparator();
		editMenuItem3 = new ToolStripMenuItem();
		editSeparator2 = new ToolStripSeparator();
		editMenuItem4 = new ToolStripMenuItem();
		copyMenuItem = new ToolStripMenuItem();
		editMenuItem5 = new ToolStripMenuItem();
		imageMenu = new ToolStripMenuItem();
		imageSeparator1 = new ToolStripSeparator();
		reservedImageMenuItem = new ToolStripMenuItem();
		imageSeparator2 = new ToolStripSeparator();
		cropMenuItem = new ToolStripMenuItem();
		cropAndFillMenuItem = new ToolStripMenuItem();
		imageSeparator3 = new ToolStripSeparator();
		rotate90MenuItem = new ToolStripMenuItem();
		rotate90CcwMenuItem = new ToolStripMenuItem();
		flipHorizontalMenuItem = new ToolStripMenuItem();
		flipVerticalMenuItem = new ToolStripMenuItem();
		imageSeparator4 = new ToolStripSeparator();
		grayscaleBt601MenuItem = new ToolStripMenuItem();
		grayscaleBt709MenuItem = new ToolStripMenuItem();
		grayscaleBt2100MenuItem = new ToolStripMenuItem();
		invertMenuItem = new ToolStripMenuItem();
		sharpenMenuItem = new ToolStripMenuItem();
		gaussianBlurMenuItem = new ToolStripMenuItem();
		directionalBlurMenuItem = new ToolStripMenuItem();
		edgeDetectMenuItem = new ToolStripMenuItem();
		imageMenuItem1 = new ToolStripMenuItem();
		imageMenuItem2 = new ToolStripMenuItem();
		toolsMenu = new ToolStripMenuItem();
		metadataMenuItem = new ToolStripMenuItem();
		toolsSeparator = new ToolStripSeparator();
		resizeMenuItem = new ToolStripMenuItem();
		optimizeMenuItem = new ToolStripMenuItem();
		settingsMenu = new ToolStripMenuItem();
		hiddenSettingsMenuItem = new ToolStripMenuItem();
		themeMenuItem = new ToolStripMenuItem();
		fpsCheckMenuItem = new ToolStripMenuItem();
		windowMenu = new ToolStripMenuItem();
		folderBrowserMenuItem = new ToolStripMenuItem();
		viewerSettingsMenuItem = new ToolStripMenuItem();
		eventPanelMenuItem = new ToolStripMenuItem();
		helpMenu = new ToolStripMenuItem();
		updateInfoMenuItem = new ToolStripMenuItem();
		aboutMenuItem = new ToolStripMenuItem();
		board = new BoardControl();
		statusBar = new StatusBar();
		statusLabel = new ToolStripStatusLabel();
		secondaryStatusLabel = new ToolStripStatusLabel();
		progressBar = new ToolStripProgressBar();
		emptyHintLabel = new Label();
		mainMenu.SuspendLayout();
		statusBar.SuspendLayout();
		base.SuspendLayout();
		mainMenu.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		mainMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		mainMenu.Items.AddRange(new ToolStripItem[7] { fileMenu, editMenu, imageMenu, toolsMenu, settingsMenu, windowMenu, helpMenu });
		mainMenu.Location = new System.Drawing.Point(0, 0);
		mainMenu.Name = ResourceStrings.K(1220991539);
		mainMenu.Padding = new Padding(3, 2, 0, 2);
		mainMenu.Size = new System.Drawing.Size(1384, 25);
		mainMenu.TabIndex = 0;
		mainMenu.Text = ResourceStrings.K(1220991539);
		fileMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		fileMenu.DropDownItems.AddRange(new ToolStripItem[9] { openFileMenuItem, openFolderMenuItem, fileSeparator1, rebuildTreeMenuItem, fileSeparator2, saveMenuItem, saveAsMenuItem, fileSeparator3, exitMenuItem });
		fileMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		fileMenu.Name = ResourceStrings.K(1220991497);
		fileMenu.ShortcutKeyDisplayString = string.Empty;
		fileMenu.Size = new System.Drawing.Size(58, 21);
		fileMenu.Text = ResourceStrings.K(1220991518);
		openFileMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		openFileMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		openFileMenuItem.Name = ResourceStrings.K(1220991595);
		openFileMenuItem.ShortcutKeys = Keys.O | Keys.Control;
		openFileMenuItem.Size = new System.Drawing.Size(190, 22);
		openFileMenuItem.Text = ResourceStrings.K(1220991556);
		openFileMenuItem.Click += OpenFileMenuItem_Click;
		openFolderMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		openFolderMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		openFolderMenuItem.Name = ResourceStrings.K(1220991573);
		openFolderMenuItem.ShortcutKeys = Keys.D | Keys.Control;
		openFolderMenuItem.Size = new System.Drawing.Size(190, 22);
		openFolderMenuItem.Text = ResourceStrings.K(1220991660);
		openFolderMenuItem.Click += OpenFolderMenuItem_Click;
		fileSeparator1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		fileSeparator1.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		fileSeparator1.Margin = new Padding(0, 0, 0, 1);
		fileSeparator1.Name = ResourceStrings.K(1220991677);
		fileSeparator1.Size = new System.Drawing.Size(187, 6);
		rebuildTreeMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		rebuildTreeMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		rebuildTreeMenuItem.Name = ResourceStrings.K(1220991639);
		rebuildTreeMenuItem.ShortcutKeys = Keys.F2;
		rebuildTreeMenuItem.Size = new System.Drawing.Size(190, 22);
		rebuildTreeMenuItem.Text = ResourceStrings.K(1220991725);
		rebuildTreeMenuItem.Click += RebuildTreeMenuItem_Click;
		fileSeparator2.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		fileSeparator2.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		fileSeparator2.Margin = new Padding(0, 0, 0, 1);
		fileSeparator2.Name = ResourceStrings.K(1220991734);
		fileSeparator2.Size = new System.Drawing.Size(187, 6);
		saveMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		saveMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		saveMenuItem.Name = ResourceStrings.K(1220991688);
		saveMenuItem.ShortcutKeys = Keys.S | Keys.Control;
		saveMenuItem.Size = new System.Drawing.Size(190, 22);
		saveMenuItem.Text = ResourceStrings.K(1220991781);
		saveMenuItem.Click += SaveMenuItem_Click;
		saveAsMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		saveAsMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		saveAsMenuItem.Name = ResourceStrings.K(1220991790);
		saveAsMenuItem.ShortcutKeys = Keys.S | Keys.Control | Keys.Shift;
		saveAsMenuItem.Size = new System.Drawing.Size(190, 22);
		saveAsMenuItem.Text = ResourceStrings.K(1220991749);
		saveAsMenuItem.Click += SaveAsMenuItem_Click;
		fileSeparator3.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		fileSeparator3.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		fileSeparator3.Margin = new Padding(0, 0, 0, 1);
		fileSeparator3.Name = ResourceStrings.K(1220991752);
		fileSeparator3.Size = new System.Drawing.Size(187, 6);
		exitMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		exitMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		exitMenuItem.Name = ResourceStrings.K(1220991842);
		exitMenuItem.ShortcutKeys = Keys.Q | Keys.Control;
		exitMenuItem.Size = new System.Drawing.Size(190, 22);
		exitMenuItem.Text = ResourceStrings.K(1220991871);
		exitMenuItem.Click += ExitMenuItem_Click;
		editMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		editMenu.DropDownItems.AddRange(new ToolStripItem[8] { editMenuItem1, editMenuItem2, editSeparator1, editMenuItem3, editSeparator2, editMenuItem4, copyMenuItem, editMenuItem5 });
		editMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenu.Name = ResourceStrings.K(1220991808);
		editMenu.Size = new System.Drawing.Size(59, 21);
		editMenu.Text = ResourceStrings.K(1220991837);
		editMenuItem1.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editMenuItem1.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenuItem1.Name = ResourceStrings.K(1220991918);
		editMenuItem1.Size = new System.Drawing.Size(145, 22);
		editMenuItem1.Text = ResourceStrings.K(1220991931);
		editMenuItem1.Visible = false;
		editMenuItem2.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editMenuItem2.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenuItem2.Name = ResourceStrings.K(1220991884);
		editMenuItem2.Size = new System.Drawing.Size(145, 22);
		editMenuItem2.Text = ResourceStrings.K(1220991897);
		editMenuItem2.Visible = false;
		editSeparator1.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editSeparator1.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editSeparator1.Margin = new Padding(0, 0, 0, 1);
		editSeparator1.Name = ResourceStrings.K(1220991970);
		editSeparator1.Size = new System.Drawing.Size(142, 6);
		editSeparator1.Visible = false;
		editMenuItem3.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editMenuItem3.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenuItem3.Name = ResourceStrings.K(1220991940);
		editMenuItem3.Size = new System.Drawing.Size(145, 22);
		editMenuItem3.Text = ResourceStrings.K(1220991964);
		editMenuItem3.Visible = false;
		editSeparator2.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editSeparator2.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editSeparator2.Margin = new Padding(0, 0, 0, 1);
		editSeparator2.Name = ResourceStrings.K(1220991009);
		editSeparator2.Size = new System.Drawing.Size(142, 6);
		editSeparator2.Visible = false;
		editMenuItem4.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editMenuItem4.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenuItem4.Name = ResourceStrings.K(1220991035);
		editMenuItem4.Size = new System.Drawing.Size(145, 22);
		editMenuItem4.Text = ResourceStrings.K(1220990997);
		editMenuItem4.Visible = false;
		copyMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		copyMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		copyMenuItem.Name = ResourceStrings.K(1220991006);
		copyMenuItem.ShortcutKeys = Keys.C | Keys.Control;
		copyMenuItem.Size = new System.Drawing.Size(145, 22);
		copyMenuItem.Text = ResourceStrings.K(1220991083);
		copyMenuItem.Click += CopyMenuItem_Click;
		editMenuItem5.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		editMenuItem5.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		editMenuItem5.Name = ResourceStrings.K(1220991100);
		editMenuItem5.Size = new System.Drawing.Size(145, 22);
		editMenuItem5.Text = ResourceStrings.K(1220991048);
		editMenuItem5.Visible = false;
		imageMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		imageMenu.DropDownItems.AddRange(new ToolStripItem[21]
		{
			imageSeparator1, reservedImageMenuItem, imageSeparator2, cropMenuItem, cropAndFillMenuItem, imageSeparator3, rotate90MenuItem, rotate90CcwMenuItem, flipHorizontalMenuItem, flipVerticalMenuItem,
			imageSeparator4, grayscaleBt601MenuItem, grayscaleBt709MenuItem, grayscaleBt2100MenuItem, invertMenuItem, sharpenMenuItem, gaussianBlurMenuItem, directionalBlurMenuItem, edgeDetectMenuItem, imageMenuItem1,
			imageMenuItem2
		});
		imageMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageMenu.Name = ResourceStrings.K(1220991069);
		imageMenu.Size = new System.Drawing.Size(68, 21);
		imageMenu.Text = ResourceStrings.K(1220991147);
		imageSeparator1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		imageSeparator1.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageSeparator1.Margin = new Padding(0, 0, 0, 1);
		imageSeparator1.Name = ResourceStrings.K(1220991110);
		imageSeparator1.Size = new System.Drawing.Size(223, 6);
		imageSeparator1.Visible = false;
		reservedImageMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		reservedImageMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		reservedImageMenuItem.Name = ResourceStrings.K(1220991131);
		reservedImageMenuItem.ShortcutKeys = Keys.I | Keys.Control;
		reservedImageMenuItem.Size = new System.Drawing.Size(226, 22);
		reservedImageMenuItem.Text = ResourceStrings.K(1220991222);
		reservedImageMenuItem.Visible = false;
		reservedImageMenuItem.Click += ReservedImageMenuItem_Click;
		imageSeparator2.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		imageSeparator2.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageSeparator2.Margin = new Padding(0, 0, 0, 1);
		imageSeparator2.Name = ResourceStrings.K(1220991175);
		imageSeparator2.Size = new System.Drawing.Size(223, 6);
		cropMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		cropMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		cropMenuItem.Name = ResourceStrings.K(1220991193);
		cropMenuItem.ShortcutKeys = Keys.Y | Keys.Control;
		cropMenuItem.Size = new System.Drawing.Size(226, 22);
		cropMenuItem.Text = ResourceStrings.K(1220991283);
		cropMenuItem.Click += CropMenuItem_Click;
		cropAndFillMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		cropAndFillMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		cropAndFillMenuItem.Name = ResourceStrings.K(1220991232);
		cropAndFillMenuItem.ShortcutKeys = Keys.Y | Keys.Control | Keys.Shift;
		cropAndFillMenuItem.Size = new System.Drawing.Size(226, 22);
		cropAndFillMenuItem.Text = ResourceStrings.K(1220991331);
		cropAndFillMenuItem.Click += CropAndFillMenuItem_Click;
		imageSeparator3.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		imageSeparator3.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageSeparator3.Margin = new Padding(0, 0, 0, 1);
		imageSeparator3.Name = ResourceStrings.K(1220991346);
		imageSeparator3.Size = new System.Drawing.Size(223, 6);
		rotate90MenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		rotate90MenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		rotate90MenuItem.Name = ResourceStrings.K(1220991319);
		rotate90MenuItem.ShortcutKeyDisplayString = ResourceStrings.K(1220991404);
		rotate90MenuItem.ShortcutKeys = Keys.OemQuestion | Keys.Control;
		rotate90MenuItem.Size = new System.Drawing.Size(226, 22);
		rotate90MenuItem.Text = ResourceStrings.K(1220991419);
		rotate90MenuItem.Click += Rotate90MenuItem_Click;
		rotate90CcwMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		rotate90CcwMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		rotate90CcwMenuItem.Name = ResourceStrings.K(1220991380);
		rotate90CcwMenuItem.ShortcutKeyDisplayString = ResourceStrings.K(1220991470);
		rotate90CcwMenuItem.ShortcutKeys = Keys.Oemcomma | Keys.Control;
		rotate90CcwMenuItem.Size = new System.Drawing.Size(226, 22);
		rotate90CcwMenuItem.Text = ResourceStrings.K(1220991429);
		rotate90CcwMenuItem.Click += Rotate90CcwMenuItem_Click;
		flipHorizontalMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		flipHorizontalMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		flipHorizontalMenuItem.Name = ResourceStrings.K(1220991446);
		flipHorizontalMenuItem.Size = new System.Drawing.Size(226, 22);
		flipHorizontalMenuItem.Text = ResourceStrings.K(1220992565);
		flipHorizontalMenuItem.Click += FlipHorizontalMenuItem_Click;
		flipVerticalMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		flipVerticalMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		flipVerticalMenuItem.Name = ResourceStrings.K(1220992570);
		flipVerticalMenuItem.Size = new System.Drawing.Size(226, 22);
		flipVerticalMenuItem.Text = ResourceStrings.K(1220992543);
		flipVerticalMenuItem.Click += FlipVerticalMenuItem_Click;
		imageSeparator4.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		imageSeparator4.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageSeparator4.Margin = new Padding(0, 0, 0, 1);
		imageSeparator4.Name = ResourceStrings.K(1220992620);
		imageSeparator4.Size = new System.Drawing.Size(223, 6);
		imageSeparator4.Visible = false;
		grayscaleBt601MenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		grayscaleBt601MenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		grayscaleBt601MenuItem.Name = ResourceStrings.K(1220992582);
		grayscaleBt601MenuItem.Size = new System.Drawing.Size(226, 22);
		grayscaleBt601MenuItem.Text = ResourceStrings.K(1220992677);
		grayscaleBt601MenuItem.Visible = false;
		grayscaleBt601MenuItem.Click += GrayscaleBt601MenuItem_Click;
		grayscaleBt709MenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		grayscaleBt709MenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		grayscaleBt709MenuItem.Name = ResourceStrings.K(1220992690);
		grayscaleBt709MenuItem.Size = new System.Drawing.Size(226, 22);
		grayscaleBt709MenuItem.Text = ResourceStrings.K(1220992657);
		grayscaleBt709MenuItem.Click += GrayscaleBt709MenuItem_Click;
		grayscaleBt2100MenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		grayscaleBt2100MenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		grayscaleBt2100MenuItem.Name = ResourceStrings.K(1220992750);
		grayscaleBt2100MenuItem.Size = new System.Drawing.Size(226, 22);
		grayscaleBt2100MenuItem.Text = ResourceStrings.K(1220992716);
		grayscaleBt2100MenuItem.Visible = false;
		grayscaleBt2100MenuItem.Click += GrayscaleBt2100MenuItem_Click;
		invertMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		invertMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		invertMenuItem.Name = ResourceStrings.K(1220992807);
		invertMenuItem.Size = new System.Drawing.Size(226, 22);
		invertMenuItem.Text = ResourceStrings.K(1220992818);
		invertMenuItem.Click += InvertMenuItem_Click;
		sharpenMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		sharpenMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		sharpenMenuItem.Name = ResourceStrings.K(1220992775);
		sharpenMenuItem.ShortcutKeys = Keys.R | Keys.Control;
		sharpenMenuItem.Size = new System.Drawing.Size(226, 22);
		sharpenMenuItem.Text = ResourceStrings.K(1220992797);
		sharpenMenuItem.Click += SharpenMenuItem_Click;
		gaussianBlurMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		gaussianBlurMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		gaussianBlurMenuItem.Name = ResourceStrings.K(1220992870);
		gaussianBlurMenuItem.Size = new System.Drawing.Size(226, 22);
		gaussianBlurMenuItem.Text = ResourceStrings.K(1220992891);
		gaussianBlurMenuItem.Click += GaussianBlurMenuItem_Click;
		directionalBlurMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		directionalBlurMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		directionalBlurMenuItem.Name = ResourceStrings.K(1220992840);
		directionalBlurMenuItem.Size = new System.Drawing.Size(226, 22);
		directionalBlurMenuItem.Text = ResourceStrings.K(1220992942);
		directionalBlurMenuItem.Click += DirectionalBlurMenuItem_Click;
		edgeDetectMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		edgeDetectMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		edgeDetectMenuItem.Name = ResourceStrings.K(1220992959);
		edgeDetectMenuItem.Size = new System.Drawing.Size(226, 22);
		edgeDetectMenuItem.Text = ResourceStrings.K(1220992918);
		edgeDetectMenuItem.Click += EdgeDetectMenuItem_Click;
		imageMenuItem1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		imageMenuItem1.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageMenuItem1.Name = ResourceStrings.K(1220992999);
		imageMenuItem1.ShortcutKeys = Keys.E | Keys.Control;
		imageMenuItem1.Size = new System.Drawing.Size(226, 22);
		imageMenuItem1.Text = ResourceStrings.K(1220992967);
		imageMenuItem1.ToolTipText = ResourceStrings.K(1220992976);
		imageMenuItem1.Visible = false;
		imageMenuItem2.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		imageMenuItem2.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		imageMenuItem2.Name = ResourceStrings.K(1220992011);
		imageMenuItem2.ShortcutKeys = Keys.E | Keys.Control | Keys.Shift;
		imageMenuItem2.Size = new System.Drawing.Size(226, 22);
		imageMenuItem2.Text = ResourceStrings.K(1220992117);
		imageMenuItem2.ToolTipText = ResourceStrings.K(1220992070);
		imageMenuItem2.Visible = false;
		toolsMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		toolsMenu.DropDownItems.AddRange(new ToolStripItem[4] { metadataMenuItem, toolsSeparator, resizeMenuItem, optimizeMenuItem });
		toolsMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		toolsMenu.Name = ResourceStrings.K(1220992179);
		toolsMenu.Size = new System.Drawing.Size(71, 21);
		toolsMenu.Text = ResourceStrings.K(1220992142);
		metadataMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		metadataMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		metadataMenuItem.Name = ResourceStrings.K(1220992155);
		metadataMenuItem.ShortcutKeys = Keys.M | Keys.Control;
		metadataMenuItem.Size = new System.Drawing.Size(295, 22);
		metadataMenuItem.Text = ResourceStrings.K(1220992240);
		metadataMenuItem.ToolTipText = ResourceStrings.K(1220992203);
		metadataMenuItem.Click += MetadataMenuItem_Click;
		toolsSeparator.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		toolsSeparator.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		toolsSeparator.Margin = new Padding(0, 0, 0, 1);
		toolsSeparator.Name = ResourceStrings.K(1220992296);
		toolsSeparator.Size = new System.Drawing.Size(292, 6);
		resizeMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		resizeMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		resizeMenuItem.Name = ResourceStrings.K(1220992258);
		resizeMenuItem.ShortcutKeys = Keys.I | Keys.Control | Keys.Shift;
		resizeMenuItem.Size = new System.Drawing.Size(295, 22);
		resizeMenuItem.Text = ResourceStrings.K(1220992352);
		resizeMenuItem.ToolTipText = ResourceStrings.K(1220992321);
		resizeMenuItem.Click += ResizeMenuItem_Click;
		optimizeMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		optimizeMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		optimizeMenuItem.Name = ResourceStrings.K(1220992390);
		optimizeMenuItem.ShortcutKeys = Keys.I | Keys.Control | Keys.Alt;
		optimizeMenuItem.Size = new System.Drawing.Size(295, 22);
		optimizeMenuItem.Text = ResourceStrings.K(1220992485);
		optimizeMenuItem.ToolTipText = ResourceStrings.K(1220992506);
		optimizeMenuItem.Click += OptimizeMenuItem_Click;
		settingsMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		settingsMenu.DropDownItems.AddRange(new ToolStripItem[3] { hiddenSettingsMenuItem, themeMenuItem, fpsCheckMenuItem });
		settingsMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		settingsMenu.Name = ResourceStrings.K(1220985443);
		settingsMenu.Size = new System.Drawing.Size(59, 21);
		settingsMenu.Text = ResourceStrings.K(1220985467);
		hiddenSettingsMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		hiddenSettingsMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		hiddenSettingsMenuItem.Name = ResourceStrings.K(1220985418);
		hiddenSettingsMenuItem.ShortcutKeys = Keys.K | Keys.Control;
		hiddenSettingsMenuItem.Size = new System.Drawing.Size(157, 22);
		hiddenSettingsMenuItem.Text = ResourceStrings.K(1220985531);
		hiddenSettingsMenuItem.Visible = false;
		themeMenuItem.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		themeMenuItem.CheckOnClick = true;
		themeMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		themeMenuItem.Name = ResourceStrings.K(1220985486);
		themeMenuItem.Size = new System.Drawing.Size(157, 22);
		themeMenuItem.Text = ResourceStrings.K(1220985498);
		themeMenuItem.Click += ThemeMenuItem_Click;
		fpsCheckMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		fpsCheckMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		fpsCheckMenuItem.Name = ResourceStrings.K(1220985579);
		fpsCheckMenuItem.Size = new System.Drawing.Size(157, 22);
		fpsCheckMenuItem.Text = ResourceStrings.K(1220985536);
		fpsCheckMenuItem.ToolTipText = ResourceStrings.K(1220985555);
		fpsCheckMenuItem.Click += FpsCheckMenuItem_Click;
		windowMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		windowMenu.DropDownItems.AddRange(new ToolStripItem[3] { folderBrowserMenuItem, viewerSettingsMenuItem, eventPanelMenuItem });
		windowMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		windowMenu.Name = ResourceStrings.K(1220985656);
		windowMenu.Size = new System.Drawing.Size(64, 21);
		windowMenu.Text = ResourceStrings.K(1220985610);
		folderBrowserMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		folderBrowserMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		folderBrowserMenuItem.Name = ResourceStrings.K(1220985701);
		folderBrowserMenuItem.Size = new System.Drawing.Size(148, 22);
		folderBrowserMenuItem.Text = ResourceStrings.K(1220996297);
		folderBrowserMenuItem.Click += FolderBrowserMenuItem_Click;
		viewerSettingsMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		viewerSettingsMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		viewerSettingsMenuItem.Name = ResourceStrings.K(1220985724);
		viewerSettingsMenuItem.Size = new System.Drawing.Size(148, 22);
		viewerSettingsMenuItem.Text = ResourceStrings.K(1220985693);
		viewerSettingsMenuItem.Click += ViewerSettingsMenuItem_Click;
		eventPanelMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		eventPanelMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		eventPanelMenuItem.Name = ResourceStrings.K(1220985772);
		eventPanelMenuItem.Size = new System.Drawing.Size(148, 22);
		eventPanelMenuItem.Text = ResourceStrings.K(1220985728);
		eventPanelMenuItem.Click += EventPanelMenuItem_Click;
		helpMenu.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		helpMenu.DropDownItems.AddRange(new ToolStripItem[2] { updateInfoMenuItem, aboutMenuItem });
		helpMenu.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		helpMenu.Name = ResourceStrings.K(1220985757);
		helpMenu.Size = new System.Drawing.Size(61, 21);
		helpMenu.Text = ResourceStrings.K(1220985826);
		updateInfoMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		updateInfoMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		updateInfoMenuItem.Name = ResourceStrings.K(1220985853);
		updateInfoMenuItem.ShortcutKeys = Keys.U | Keys.Control;
		updateInfoMenuItem.Size = new System.Drawing.Size(170, 22);
		updateInfoMenuItem.Text = ResourceStrings.K(1220985800);
		updateInfoMenuItem.Click += UpdateInfoMenuItem_Click;
		aboutMenuItem.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		aboutMenuItem.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		aboutMenuItem.Name = ResourceStrings.K(1220985817);
		aboutMenuItem.Size = new System.Drawing.Size(170, 22);
		aboutMenuItem.Text = ResourceStrings.K(1220984885);
		aboutMenuItem.Click += AboutMenuItem_Click;
		board.BackColor = System.Drawing.Color.FromArgb(60, 63, 65);
		board.Dock = DockStyle.Fill;
		board.Location = new System.Drawing.Point(0, 25);
		board.Name = ResourceStrings.K(1220984894);
		board.Size = new System.Drawing.Size(1384, 822);
		board.TabIndex = 1;
		board.AddSelectionChanged(Board_SelectionChanged);
		board.AddCardAdded(Board_CardAdded);
		board.AddCardRemoved(Board_CardRemoved);
		board.SizeChanged += Board_SizeChanged;
		statusBar.AutoSize = false;
		statusBar.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		statusBar.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		statusBar.Items.AddRange(new ToolStripItem[3] { statusLabel, secondaryStatusLabel, progressBar });
		((ToolStrip)statusBar).LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
		statusBar.Location = new System.Drawing.Point(0, 847);
		statusBar.Name = ResourceStrings.K(1220984846);
		((ToolStrip)statusBar).Padding = new Padding(0, 5, 0, 3);
		statusBar.Size = new System.Drawing.Size(1384, 34);
		statusBar.SizingGrip = false;
		statusBar.TabIndex = 2;
		statusBar.Text = ResourceStrings.K(1220984846);
		statusLabel.Name = ResourceStrings.K(1220984934);
		statusLabel.Size = new System.Drawing.Size(56, 21);
		statusLabel.Text = ResourceStrings.K(1220984956);
		secondaryStatusLabel.LinkColor = System.Drawing.Color.DodgerBlue;
		secondaryStatusLabel.Name = ResourceStrings.K(1220984909);
		secondaryStatusLabel.Size = new System.Drawing.Size(0, 21);
		progressBar.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
		progressBar.ForeColor = System.Drawing.Color.Gray;
		progressBar.Name = ResourceStrings.K(1220984996);
		progressBar.Size = new System.Drawing.Size(100, 20);
		emptyHintLabel.AutoSize = true;
		emptyHintLabel.Location = new System.Drawing.Point(509, 315);
		emptyHintLabel.Name = ResourceStrings.K(1220985020);
		emptyHintLabel.Size = new System.Drawing.Size(296, 17);
		emptyHintLabel.TabIndex = 3;
		emptyHintLabel.Text = ResourceStrings.K(1220984970);
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 17f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(1384, 881);
		base.Controls.Add(emptyHintLabel);
		base.Controls.Add(board);
		base.Controls.Add(mainMenu);
		base.Controls.Add(statusBar);
		base.Icon = (Icon)componentResourceManager.GetObject(ResourceStrings.K(1220989796));
		base.MainMenuStrip = mainMenu;
		base.Name = ResourceStrings.K(1220985027);
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = ResourceStrings.K(1220985042);
		base.FormClosing += MainForm_FormClosing;
		base.FormClosed += MainForm_FormClosed;
		base.Load += MainForm_Load;
		base.Shown += MainForm_Shown;
		mainMenu.ResumeLayout(performLayout: false);
		mainMenu.PerformLayout();
		statusBar.ResumeLayout(performLayout: false);
		statusBar.PerformLayout();
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
