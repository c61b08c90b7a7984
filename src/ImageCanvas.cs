/*
 * A Direct2D canvas control that keeps a source bitmap and three derived bitmaps (distorted,
 * processed, tone preview), and in OnRender hands one of them to the base class to draw. The user
 * can drag a crop rectangle, place and drag four perspective points, or draw strokes with the
 * right button through a renderer. Effects and tone changes work the same way: the current source
 * is drawn into an offscreen render target, the copy goes to ImageEffects, and the result becomes
 * the new source while the derived bitmaps are released. Many bitmap operations spin in 10 ms
 * sleeps until isLoading and isProcessing are both false, then set one of these flags while they
 * work; several of them marshal work onto the UI thread with Invoke. The perspective points feed
 * TryBuildMatrix, whose control points RenderDistortedImage passes to ImageMagick; the result
 * comes back through ApplyDistortedBitmap, and CommitPendingBitmap later promotes it to source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using D2Phap;
using DirectN;
using ImageGlass.Base;
using ImageGlass.Viewer;
using ImageMagick;

/// <summary>
/// The base class draws whatever _imageD2D refers to, so this class points _imageD2D at one of its
/// own bitmaps before each render and after each effect.
/// </summary>
public sealed class ImageCanvas : DXCanvas
{
	/// <summary>
	/// Handle of a point in a four point selection.
	/// </summary>
	private enum PointHandle
	{
		/// <summary>
		/// None marks that no handle is hit or dragged. The other four values double as indices 0
		/// to 3 into the point lists, because FindPointHandle and MovePerspectivePoint cast them to
		/// int.
		/// </summary>
		None = -1,
		TopLeft = 0,
		TopRight = 1,
		BottomRight = 2,
		BottomLeft = 3
	}

	/// <summary>
	/// The image as loaded, or as last changed by an effect, by an applied tone or by a committed
	/// distortion. The other bitmaps derive from it and are released whenever it changes.
	/// </summary>
	private IComObject<ID2D1Bitmap1> m_sourceBitmap;

	/// <summary>
	/// Result of the perspective distortion. In OnRender it is shown ahead of the tone preview and
	/// the source until CommitPendingBitmap promotes it or DisposeBitmaps drops it.
	/// </summary>
	private IComObject<ID2D1Bitmap1> m_distortedBitmap;

	/// <summary>
	/// Bitmap handed in through ApplyProcessedBitmap. It has the highest display priority in
	/// OnRender and in GetBitmapOnUiThread.
	/// </summary>
	private IComObject<ID2D1Bitmap1> m_processedBitmap;

	/// <summary>
	/// Tone chain output built while previewing without applying. RenderCachedBitmap reads it in
	/// preference to the source.
	/// </summary>
	private IComObject<ID2D1Bitmap1> m_tonePreviewBitmap;

	/// <summary>
	/// Last pointer position in image coordinates. It drives the guide lines, the moving corner of
	/// a one-point crop and the open edge of an unfinished perspective outline.
	/// </summary>
	private PointF m_mouseImagePos;

	/// <summary>
	/// Button pressed in OnMouseDown, reset on mouse up. OnMouseMove extends strokes while it is
	/// Right and drags perspective points while it is Left.
	/// </summary>
	private MouseButtons _mouseDownButton;

	internal CanvasRenderer renderer;

	/// <summary>
	/// When set, GetPerspectiveSize swaps paper width and height.
	/// </summary>
	internal bool swapAxes;

	/// <summary>
	/// Busy flag set while bitmaps are read back on the UI thread; waiters poll it together with
	/// isProcessing.
	/// </summary>
	internal bool isLoading;

	/// <summary>
	/// Busy flag set while bitmaps are created or replaced; it is cleared in finally blocks so an
	/// exception does not leave waiters spinning.
	/// </summary>
	internal bool isProcessing;

	private bool _processedRender;

	private bool _tonePreview;

	private bool _perspectiveActive;

	/// <summary>
	/// True while a distorted result stands. It blocks picking and drawing of perspective points.
	/// </summary>
	internal bool isDistorted;

	/// <summary>
	/// GDI+ copy built lazily by GetCachedBitmap; every DisposeBitmaps call drops it.
	/// </summary>
	private Bitmap _bitmap;

	/// <summary>
	/// Guide lines in DrawSelectionLayer are drawn only while this is true.
	/// </summary>
	private bool _hasMouseEntered;

	private string m_inputImageFullname = string.Empty;

	/// <summary>
	/// FPS overlay state: the last mouse location, plus up to 60 queued (color, spread) pairs drawn
	/// as random ellipses around it.
	/// </summary>
	private PointF perfLocation = new PointF(0, 0);
	private const int perfMaxCount = 60;
	private Queue<(Color, int)> perfPoints = new Queue<(Color, int)>();

	#region Draw design
	/// <summary>
	/// Index of the perspective point being dragged, or None.
	/// </summary>
	private PointHandle _pointDrag = PointHandle.None;
	/// <summary>
	/// Four points of the perspective selection
	/// </summary>
	private readonly List<PointF> perspectivePoints = new List<PointF>();
	/// <summary>
	/// Handle of the crop rectangle hit on mouse down; None makes the press start a new rectangle.
	/// </summary>
	private PointHandle _cropDrag = PointHandle.None;
	/// <summary>
	/// Four points of the crop rectangle
	/// </summary>
	private readonly List<PointF> _selectionPoints = new List<PointF>();

	/// <summary>
	/// A non-empty value makes DrawMessageBox draw its box; an empty value hides it.
	/// </summary>
	internal string messageText = string.Empty;
	/// <summary>
	/// If either side is below 10, GetPerspectiveSize keeps the measured edge lengths instead of
	/// this size.
	/// </summary>
	internal SizeF paperSize = new SizeF(0, 0);

	internal float paperDensity = 150;
	/// <summary>
	/// Handle size in screen pixels. FindPointHandle divides it by the zoom to get a hit box in
	/// image units.
	/// </summary>
	private int _handleSize = 8;
	private float _strokeWidth = 3f;
	private float _selectionStrokeWidth = 1f;
	private float _penWidth = 8f;
	private Color _primaryColor = Color.Black;
	private Color _secondaryColor = Color.White;
	private Color _tertiaryColor = Color.White;

	/// <summary>
	/// Scales both stroke widths by the DPI factor once, then creates a FreehandTool renderer and
	/// subscribes to its changes, so each stroke change redraws the canvas and refreshes the step
	/// buttons.
	/// </summary>
	public ImageCanvas()
	{
		isProcessing = false;
		isLoading = false;
		// If ScaleX returns 1.5, the 3 px default stroke becomes 4.5 px.
		SetStrokeWidth(GetStrokeWidth() * DpiScaler.ScaleX());
		SetSelectionStrokeWidth(GetSelectionStrokeWidth() * DpiScaler.ScaleX());
		renderer = new FreehandTool();
		renderer.SetPen(GetPenWidth(), GetPrimaryColor(), GetSecondaryColor(), GetTertiaryColor());
		renderer.AddChangedHandler(new EventHandler(Renderer_Changed));
		_mouseDownButton = MouseButtons.None;
		_pointDrag = PointHandle.None;
		// Selection mode is on from the start, and it takes precedence over perspective mode in
		// the mouse handlers and in OnRender.
		EnableSelection = true;
		OriginScaleX = DpiScaler.ScaleX();
	}

	/// <summary>
	/// Test <b>perspectivePoints</b> has fewer than 4 items.
	/// </summary>
	/// <returns></returns>
	private bool IsPerspectiveIncomplete()
	{
		// Perspective mode collects exactly four points. OnMouseUp stops adding once four exist,
		// and fewer than four means the user is still placing them.
		return perspectivePoints.Count < 4;
	}
	/// <summary>
	/// Test <b>_selectionPoints</b> has more than 2 items. (_selectionPoints.Count > 2)
	/// </summary>
	/// <returns></returns>
	private bool IsCropRectangleComplete()
	{
		// A rectangle that has just been started holds one point; OnMouseUp adds the other three
		// corners together, so any count above 2 means all four exist.
		return _selectionPoints.Count > 2;
	}

	#region Private Properties
	internal int GetHandleSize()
	{
		return _handleSize;
	}
	internal void SetHandleSize(int value)
	{
		_handleSize = value;
	}
	internal float GetStrokeWidth()
	{
		return _strokeWidth;
	}
	internal void SetStrokeWidth(float value)
	{
		_strokeWidth = value;
	}
	internal float GetSelectionStrokeWidth()
	{
		return _selectionStrokeWidth;
	}
	internal void SetSelectionStrokeWidth(float value)
	{
		_selectionStrokeWidth = value;
	}
	internal float GetPenWidth()
	{
		return _penWidth;
	}
	internal void SetPenWidth(float value)
	{
		_penWidth = value;
	}
	internal Color GetPrimaryColor()
	{
		return _primaryColor;
	}
	internal void SetPrimaryColor(Color value)
	{
		_primaryColor = value;
	}
	internal Color GetSecondaryColor()
	{
		return _secondaryColor;
	}
	internal void SetSecondaryColor(Color value)
	{
		_secondaryColor = value;
	}
	internal Color GetTertiaryColor()
	{
		return _tertiaryColor;
	}
	internal void SetTertiaryColor(Color value)
	{
		_tertiaryColor = value;
	}
	#endregion
	#endregion

	#region Properties
	/// <summary>
	/// Besides being part of the render state, this switches the message box fill colour to light
	/// blue in DrawMessageBox.
	/// </summary>
	internal bool IsProcessedRender()
	{
		return _processedRender;
	}

	internal void SetProcessedRender(bool value)
	{
		if (_processedRender != value)
		{
			// Only the processed bitmap is dropped when the processed render state changes; the redraw
			// happens only when it is turned off.
			DisposeBitmaps(source: false, distorted: false, processed: true, tonePreview: false);
			_processedRender = value;
			if (!_processedRender)
				Invalidate();
		}
	}

	internal bool IsTonePreview()
	{
		return _tonePreview;
	}

	/// <summary>
	/// A change drops the distorted, processed and tone preview bitmaps, so the next
	/// ApplyToneIfPreviewed rebuilds the preview from the plain source.
	/// </summary>
	internal void SetTonePreview(bool value)
	{
		if (_tonePreview != value)
		{
			DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);
			_tonePreview = value;
		}
		// The loader is told the tone preview state on every call, even when the value is unchanged.
		ImageLoader.GetInstance().SetToneButtonsEnabled(_tonePreview);
		// Turning the preview off redraws so the source shows again. Turning it on does not
		// redraw, because the preview bitmap is only built later by ApplyToneIfPreviewed.
		if (!_tonePreview)
			Invalidate();
	}

	/// <summary>
	/// Gets the perspective point mode.
	/// </summary>
	internal bool IsPerspectiveActive()
	{
		return _perspectiveActive;
	}

	/// <summary>
	/// Sets the perspective point mode.
	/// </summary>
	internal void SetPerspectiveActive(bool value)
	{
		// Switching modes either way discards a pending distorted result together with the
		// processed and tone preview bitmaps.
		if (_perspectiveActive != value)
		{
			DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);
			_perspectiveActive = value;
		}
		// Turning the perspective points off always clears them, even when they were already off.
		if (!_perspectiveActive)
			ClearPerspectivePoints();
	}
	#endregion

	/// <summary>
	/// Gets the cached <seealso cref="Bitmap" /> of the displayed image, rendering it when needed.
	/// </summary>
	internal Bitmap GetCachedBitmap()
	{
		// A null cache, or one whose pixel format reads Undefined or DontCare, is rebuilt from the
		// Direct2D side. The result can still be null when there is no source.
		if (_bitmap is null || _bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined || _bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.DontCare)
			_bitmap = RenderCachedBitmap();

		return _bitmap;
	}

	/// <summary>
	/// Reports the source size only, even while a distorted or processed bitmap of another size is
	/// on screen; with no source it returns 0 by 0.
	/// </summary>
	internal D2D_SIZE_F GetBitmapSize()
	{
		if (m_sourceBitmap is null)
			return new D2D_SIZE_F(0, 0);

		return m_sourceBitmap.GetSize();
	}

	/// <summary>
	/// Waits until no load or processing is running, detaches the renderer, lets the base dispose,
	/// and then releases all four Direct2D bitmaps.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		while (isLoading || isProcessing)
			Thread.Sleep(10);

		renderer?.Release();
		renderer.RemoveChangedHandler(new EventHandler(Renderer_Changed));
		base.Dispose(disposing);

		if (m_sourceBitmap is not null)
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_sourceBitmap);

		if (m_processedBitmap is not null)
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_processedBitmap);

		if (m_distortedBitmap is not null)
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_distortedBitmap);

		if (m_tonePreviewBitmap is not null)
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_tonePreviewBitmap);
	}

	/// <summary>
	/// Clears all crop selection points
	/// </summary>
	public void ClearCropPoints()
	{
		_selectionPoints.Clear();
	}

	/// <summary>
	/// Raised by the renderer whenever its strokes change. It redraws and enables the step buttons
	/// from CanStepBack and HasMoreStrokes.
	/// </summary>
	private void Renderer_Changed(object sender, EventArgs e)
	{
		Invalidate();
		ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);
	}

	/// <summary>
	/// Only the secondary colour's alpha changes, but SetPen takes all four values, so the whole
	/// pen is sent again.
	/// </summary>
	internal void SetStrokeAlpha(int alpha)
	{
		SetSecondaryColor(GetSecondaryColor().WithAlpha(alpha));
		renderer.SetPen(GetPenWidth(), GetPrimaryColor(), GetSecondaryColor(), GetTertiaryColor());
	}

	/// <summary>
	/// The renderer builds the drawing cursor for the current zoom, so the cursor size follows the
	/// zoom level.
	/// </summary>
	internal void UpdateCursor(bool drawing)
	{
		if (drawing)
			Cursor = renderer.CreateCursor(ZoomFactor);
		else
			Cursor = Cursors.Default;
	}

	/// <summary>
	/// Stores the four values first, because SetPen reads them back through the getters.
	/// </summary>
	internal void SetRendererStyle(float penWidth, Color primaryColor, Color secondaryColor, Color tertiaryColor)
	{
		SetPenWidth(penWidth);
		SetPrimaryColor(primaryColor);
		SetSecondaryColor(secondaryColor);
		SetTertiaryColor(tertiaryColor);
		renderer.SetPen(GetPenWidth(), GetPrimaryColor(), GetSecondaryColor(), GetTertiaryColor());
	}

	internal void StepBackStrokes()
	{
		renderer?.StepBack();
	}

	internal void StepForwardStrokes()
	{
		renderer?.StepForward();
	}

	/// <summary>
	/// Loads the <b>input image</b> and copies it to
	/// <seealso cref="ID2D1Bitmap1" />
	/// </summary>
	public override void SetSourceImage(ImageGlass.Base.Photoing.Codecs.IgImgData data)
	{
		// Strokes made on the previous image are deactivated before the image changes, and the
		// step buttons follow the renderer's new state.
		renderer?.Deactivate();
		ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);
		// Waits for running work, because the bitmaps that work may be using are released next.
		while (isLoading || isProcessing)
			Thread.Sleep(10);
		try
		{
			isProcessing = true;
			// The source bitmap and the derived bitmaps are released; the source is replaced below.
			DisposeBitmaps(source: true, distorted: true, processed: true, tonePreview: true);

			// The full name is kept so ApplyProcessedBitmap can drop results that belong to an
			// earlier image.
			if (data is null)
				m_inputImageFullname = string.Empty;
			else
				m_inputImageFullname = data.ImageFullname;

			// The base loads the data into _imageD2D, and the copy below is taken from there.
			base.SetSourceImage(data);

			// With null data all bitmaps stay released and the canvas shows no image; the finally
			// block still clears isProcessing.
			if (data is null)
				return;

			// The copy is a render target so effects can draw into it; BGRA premultiplied at 96
			// DPI matches the bitmaps made in RenderTargetToBitmap.
			var bitmapProps = new D2D1_BITMAP_PROPERTIES1()
			{
				bitmapOptions = D2D1_BITMAP_OPTIONS.D2D1_BITMAP_OPTIONS_TARGET,
				pixelFormat = new D2D1_PIXEL_FORMAT()
				{
					alphaMode = D2D1_ALPHA_MODE.D2D1_ALPHA_MODE_PREMULTIPLIED,
					format = DXGI_FORMAT.DXGI_FORMAT_B8G8R8A8_UNORM
				},
				dpiX = 96,
				dpiY = 96
			};

			var size = _imageD2D.GetSize().ToD2D_SIZE_U();

			// A target-capable bitmap of the loaded size, so later effects can render it into
			// compatible targets independently of _imageD2D.
			m_sourceBitmap = ID2D1DeviceContextExtensions.CreateBitmap<ID2D1Bitmap1>(Device, size, bitmapProps);

			m_sourceBitmap.CopyFromBitmap(_imageD2D);
		}
		finally
		{
			isProcessing = false;
		}
	}

	/// <summary>
	/// Draws the tone preview if it exists, otherwise the source, into a compatible render target,
	/// and reads it back as a GDI+ Bitmap without unpremultiplying. Returns null when there is no
	/// source.
	/// </summary>
	private Bitmap RenderCachedBitmap()
	{
		if (m_sourceBitmap is null || m_sourceBitmap.IsDisposed)
			return null;

		while (isLoading || isProcessing)
			Thread.Sleep(10);

		Bitmap result = null;
		// Invoke blocks until the delegate has finished on the UI thread, so result is set by the
		// time it is returned.
		Invoke(new MethodInvoker(() =>
		{
			try
			{
				// Marks a readback in progress so other waiters hold off until the render target
				// is disposed.
				isLoading = true;
				var source = m_sourceBitmap;
				if (m_tonePreviewBitmap is not null && !m_tonePreviewBitmap.IsDisposed)
					source = m_tonePreviewBitmap;

				var size = source.GetSize();
				var target = RenderTarget.CreateCompatibleRenderTarget(size);
				try
				{
					target.BeginDraw();
					target.DrawBitmap(source);
					target.EndDraw();
					result = RenderTargetToBitmap(Device, target, false);
				}
				finally
				{
					if (target is not null)
						target.Dispose();
				}
			}
			finally
			{
				isLoading = false;
			}
		}));

		return result;
	}

	/// <summary>
	/// Disposes the selected Direct2D bitmaps and the cached <seealso cref="Bitmap" />
	/// </summary>
	internal void DisposeBitmaps(bool source, bool distorted, bool processed, bool tonePreview)
	{
		if (source && m_sourceBitmap is not null && !m_sourceBitmap.IsDisposed)
		{
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_sourceBitmap);
			m_sourceBitmap = null;
		}

		if (processed && m_processedBitmap is not null && !m_processedBitmap.IsDisposed)
		{
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_processedBitmap);
			m_processedBitmap = null;
		}

		if (distorted && m_distortedBitmap is not null && !m_distortedBitmap.IsDisposed)
		{
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_distortedBitmap);
			m_distortedBitmap = null;
			// Releasing the distorted bitmap also ends the distorted state, which re-enables
			// perspective editing.
			isDistorted = false;
		}

		if (tonePreview && m_tonePreviewBitmap is not null && !m_tonePreviewBitmap.IsDisposed)
		{
			D2Phap.DXHelper.DisposeD2D1Bitmap(ref m_tonePreviewBitmap);
			m_tonePreviewBitmap = null;
		}

		// A cache with an Undefined pixel format is not disposed again, but the reference is still
		// cleared, so GetCachedBitmap rebuilds it.
		if (_bitmap is not null && _bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Undefined)
			_bitmap.Dispose();

		_bitmap = null;
	}

	/// <summary>
	/// Loads the processed image to <seealso cref="m_processedBitmap"/>
	/// </summary>
	/// <param name="path">Image full path</param>
	/// <param name="img">Image to load</param>
	internal void ApplyProcessedBitmap(string path, Bitmap img)
	{
		// A non-empty path that differs from the current image marks a stale result, which is
		// ignored. A null or empty path skips this check.
		if (!string.IsNullOrEmpty(path) && path != m_inputImageFullname)
			return;

		while (isLoading || isProcessing)
			Thread.Sleep(10);

		// A null or unusable image clears the processed bitmap and redraws, so OnRender falls back
		// to the next bitmap in its order.
		if (img is null || img.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
		{
			m_processedBitmap = null;
			Invoke(new MethodInvoker(() => Invalidate()));
			return;
		}

		Invoke(new MethodInvoker(() =>
		{
			// Checked again because another image may be loaded between the first check and the
			// moment the UI thread runs this delegate.
			if (!string.IsNullOrEmpty(path) && path != m_inputImageFullname)
				return;

			try
			{
				isProcessing = true;
				// The WIC source is released at the end of the block, and img is disposed once
				// converted, so the caller must not use img afterwards.
				using var source = BHelper.ToWicBitmapSource(img);
				m_processedBitmap = D2Phap.DXHelper.ToD2D1Bitmap(Device, source);
				img.Dispose();
				Invalidate();
			}
			finally
			{
				isProcessing = false;
			}
		}));
	}

	/// <summary>
	/// Loads the distorted image to <see cref="m_distortedBitmap"/>
	/// </summary>
	/// <param name="img">Image to load</param>
	internal void ApplyDistortedBitmap(Bitmap img)
	{
		while (isLoading || isProcessing)
			Thread.Sleep(10);

		// A null or unusable image clears the distorted state without a redraw.
		if (img is null || img.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
		{
			m_distortedBitmap = null;
			isDistorted = false;
			return;
		}

		Invoke(new MethodInvoker(() =>
		{
			try
			{
				// On the UI thread, strokes are deactivated and the derived bitmaps dropped before
				// the new distorted bitmap is created.
				renderer?.Deactivate();
				ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);
				isProcessing = true;
				DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);
				var source = BHelper.ToWicBitmapSource(img);
				try
				{
					m_distortedBitmap = D2Phap.DXHelper.ToD2D1Bitmap(Device, source);
					img.Dispose();
					var size = m_distortedBitmap.GetSize();
					// The base is given the distorted size, which can differ from the source
					// because the output size comes from the perspective width and height.
					SourceWidth = size.width;
					SourceHeight = size.height;
					Invalidate();
				}
				finally
				{
					if (source is not null)
						source.Dispose();
				}
			}
			finally
			{
				isProcessing = false;
			}
		}));
	}

	/// <summary>
	/// Disposes the derived bitmaps and redraws the source image
	/// </summary>
	internal void ClearBitmapsAndRedraw()
	{
		// Only the source is kept, so the next render shows the image without distortion, tone
		// preview or processed overlay.
		DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);
		Invalidate();
	}

	internal void ApplyToneToSource()
	{
		// Bakes the tone into the source, but only when the tone preview is on.
		ApplyToneIfPreviewed(true);
	}

	/// <summary>
	/// With applyToSource false, only m_tonePreviewBitmap is rebuilt and the source stays
	/// untouched.
	/// </summary>
	internal void ApplyToneIfPreviewed(bool applyToSource)
	{
		// Nothing happens unless the tone preview is on.
		if (!_tonePreview)
			return;

		while (isLoading || isProcessing)
			Thread.Sleep(10);

		ApplyTone(applyToSource);
	}

	/// <summary>
	/// Applies the selected <seealso cref="ImageEffects.EffectType" /> to the bitmap.
	/// </summary>
	internal void ApplyEffect(ImageEffects.EffectType effectType)
	{
		while (isLoading || isProcessing)
			Thread.Sleep(10);

		// Only the listed effect types reach ApplyEffectToSource; any other value returns without
		// doing anything.
		switch (effectType)
		{
			case ImageEffects.EffectType.FlipHorizontal:
			case ImageEffects.EffectType.FlipVertical:
			case ImageEffects.EffectType.Rotate90:
			case ImageEffects.EffectType.Rotate90CCW:
			case ImageEffects.EffectType.Crop:
			case ImageEffects.EffectType.Invert:
			case ImageEffects.EffectType.GrayscaleBT601:
			case ImageEffects.EffectType.GrayscaleBT709:
			case ImageEffects.EffectType.GrayscaleBT2100:
			case ImageEffects.EffectType.Sharpen:
			case ImageEffects.EffectType.GaussianBlur:
			case ImageEffects.EffectType.DirectionalBlur:
			case ImageEffects.EffectType.EdgeDetect:
			case ImageEffects.EffectType.CropAndFill:
				{
					ApplyEffectToSource(effectType);
					break;
				}
		}
	}

	/// <summary>
	/// Applies the tone chain to the source bitmap or to the preview bitmap.
	/// </summary>
	private void ApplyTone(bool applyToSource)
	{
		// With no source this returns without redrawing.
		if (m_sourceBitmap is null || m_sourceBitmap.IsDisposed)
			return;

		try
		{
			isProcessing = true;
			// Old derived bitmaps are dropped first, so the tone works on the plain source and no
			// stale preview outranks the new result.
			DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);

			var stopwatch = new Stopwatch();

			stopwatch.Restart();

			var size = m_sourceBitmap.GetSize();
			// The source is drawn into a compatible target, and GetBitmap of that target becomes
			// the input to the tone chain.
			var renderRoot = RenderTarget.CreateCompatibleRenderTarget(size);
			try
			{
				renderRoot.BeginDraw();
				renderRoot.DrawBitmap(m_sourceBitmap);
				renderRoot.EndDraw();

				var bitmap = renderRoot.GetBitmap();
				try
				{
					renderRoot.Dispose();
					if (applyToSource)
					{
						// The old source, drawn into the target above, is released once replaced.
						var previous = m_sourceBitmap;
						// The new source is also assigned to _imageD2D so the base draws it, and
						// the old source is released once it is no longer referenced.
						m_sourceBitmap = ImageEffects.ApplyToneChain(Device, bitmap);
						_imageD2D = m_sourceBitmap;
						previous.Dispose();
					}
					else
						m_tonePreviewBitmap = ImageEffects.ApplyToneChain(Device, bitmap);

					stopwatch.Stop();

					// Converts ticks to milliseconds: for example, 2,500,000 ticks at a frequency
					// of 10,000,000 give 250 ms.
					float executionTime = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;
					ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220995193));
					ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220995146) + executionTime.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993627));

					if (applyToSource)
						size = m_sourceBitmap.GetSize();
					else
						size = m_tonePreviewBitmap.GetSize();

					// The base is given the result's size, taken from whichever bitmap was just
					// built.
					SourceWidth = size.width;
					SourceHeight = size.height;
				}
				finally
				{
					if (bitmap is not null)
						bitmap.Dispose();
				}
			}
			finally
			{
				if (renderRoot is not null)
					renderRoot.Dispose();
			}
		}
		finally
		{
			isProcessing = false;
		}

		Invalidate();
	}


	/// <summary>
	/// Applies the selected <seealso cref="ImageEffects.EffectType" /> to the source bitmap.
	/// </summary>
	private void ApplyEffectToSource(ImageEffects.EffectType effectType)
	{
		IComObject<ID2D1BitmapRenderTarget> renderRoot;
		D2D_SIZE_F size;
		IComObject<ID2D1Bitmap1> previous;
		Stopwatch stopwatch;

		// With no source this returns without redrawing.
		if (m_sourceBitmap is null || m_sourceBitmap.IsDisposed)
			return;

		try
		{
			isProcessing = true;
			// The current source is kept as previous, both to draw from and to release after a new
			// source replaces it.
			previous = m_sourceBitmap;
			stopwatch = new Stopwatch();

			stopwatch.Restart();

			size = previous.GetSize();

			// The source is drawn into an offscreen target, and that target's bitmap is what each
			// ImageEffects call receives.
			renderRoot = RenderTarget.CreateCompatibleRenderTarget(size);

			try
			{
				renderRoot.BeginDraw();

				renderRoot.DrawBitmap(previous);

				renderRoot.EndDraw();
				var bitmap = renderRoot.GetBitmap();
				try
				{
					// Derived bitmaps are dropped before the effect, so its result is not hidden
					// behind an older distorted, processed or preview bitmap.
					DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);

					// This range covers each enum value declared from FlipHorizontal to
					// Rotate90CCW. After such a change, strokes are deactivated, as they are after
					// edge detection.
					if (effectType >= ImageEffects.EffectType.FlipHorizontal && effectType <= ImageEffects.EffectType.Rotate90CCW)
					{
						m_sourceBitmap = ImageEffects.ApplyOrientation(Device, bitmap, effectType);

						renderer?.Deactivate();
						ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);
					}

					if (effectType == ImageEffects.EffectType.Crop || effectType == ImageEffects.EffectType.CropAndFill)
					{
						// Without a complete rectangle nothing is cropped; the early return still
						// runs every finally, so isProcessing is reset, and the released derived
						// bitmaps are redrawn away.
						if (_selectionPoints.Count < 4)
						{
							Invalidate();
							return;
						}

						// Points 0 and 2 are opposite corners. Min and Max order them, so any drag
						// direction works: a drag from (300,200) to (100,50) crops left 100, top
						// 50, right 300, bottom 200.
						var p1 = _selectionPoints[0];
						var x1 = p1.X;
						var y1 = p1.Y;
						var p2 = _selectionPoints[2];
						var x2 = p2.X;
						var y2 = p2.Y;
						if (effectType == ImageEffects.EffectType.Crop)
							m_sourceBitmap = ImageEffects.ApplyCrop(Device, bitmap, Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
						else
							m_sourceBitmap = ImageEffects.ApplyCropAndFill(Device, bitmap, Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));

						// The selection is cleared, so the old rectangle is neither drawn over the
						// cropped image nor used by CopyToClipboard.
						_selectionPoints.Clear();
					}

					if (effectType == ImageEffects.EffectType.Invert)
						m_sourceBitmap = ImageEffects.ApplyInvert(Device, bitmap);

					if (effectType == ImageEffects.EffectType.GrayscaleBT601 || effectType == ImageEffects.EffectType.GrayscaleBT709 || effectType == ImageEffects.EffectType.GrayscaleBT2100)
						m_sourceBitmap = ImageEffects.ApplyGrayscale(Device, bitmap, effectType);

					if (effectType == ImageEffects.EffectType.Sharpen)
						m_sourceBitmap = ImageEffects.ApplySharpen(Device, bitmap);

					if (effectType == ImageEffects.EffectType.GaussianBlur)
						m_sourceBitmap = ImageEffects.ApplyGaussianBlur(Device, bitmap);

					if (effectType == ImageEffects.EffectType.DirectionalBlur)
						m_sourceBitmap = ImageEffects.ApplyDirectionalBlur(Device, bitmap);

					if (effectType == ImageEffects.EffectType.EdgeDetect)
					{
						m_sourceBitmap = ImageEffects.ApplyEdgeDetect(Device, bitmap);
						renderer?.Deactivate();
						ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);
					}

					stopwatch.Stop();

					float executionTime = stopwatch.ElapsedTicks * 1000f / Stopwatch.Frequency;
					ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220995193));
					ImageLoader.GetInstance().ShowSecondaryMessage(ResourceStrings.K(1220995146) + executionTime.ToString(ResourceStrings.K(1220993616)) + ResourceStrings.K(1220993627));

					// The old source, drawn into the target above, is released once replaced.
					_imageD2D = m_sourceBitmap;
					previous.Dispose();

					// The base is given the new source size; a crop or a 90 degree rotation
					// changes it.
					size = m_sourceBitmap.GetSize();
					SourceWidth = size.width;
					SourceHeight = size.height;
				}
				finally
				{
					if (bitmap is not null) bitmap.Dispose();
				}
			}
			finally
			{
				if (renderRoot is not null) renderRoot.Dispose();
			}
		}
		finally
		{
			isProcessing = false;
		}

		Invalidate();
	}
	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		// Guide lines are drawn only while the pointer is over the control.
		_hasMouseEntered = true;
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		_hasMouseEntered = false;
		// Redraws so that guide lines from the last mouse position disappear.
		Invalidate();
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		switch (keyData)
		{
			// Escape clears the perspective points in every mode, and the key still goes on to the
			// base.
			case Keys.Escape:
				ClearPerspectivePoints();
				break;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		// Without an image, or before the base is ready, the press is ignored and not even passed
		// to the base.
		if (Source == ImageGlass.Viewer.ImageSource.Null)
			return;
		if (!IsReady)
			return;
		base.OnMouseDown(e);

		_mouseDownButton = e.Button;
		// The left button edits the selection or the perspective points; the right button starts a
		// renderer stroke.
		if (e.Button == MouseButtons.Left)
		{
			Cursor = Cursors.Default;
			var imgMousePos = PointToImage(e.Location);

			// Selection mode
			if (EnableSelection)
			{
				// A press on a corner of a complete rectangle sets _cropDrag. Anywhere else the
				// old rectangle is discarded and a new one starts with the press point as its only
				// point.
				_cropDrag = FindPointHandle(_selectionPoints, imgMousePos);
				if (_cropDrag == PointHandle.None)
				{
					_selectionPoints.Clear();
					_selectionPoints.Add(imgMousePos);
					m_mouseImagePos = PointToImage(e.Location);

					return;
				}
			}
			// Perspective point mode
			else if (IsPerspectiveActive())
			{
				// No handle can be picked while a distortion result stands.
				if (isDistorted)
					return;

				// fewer than 4 selection points?
				if (IsPerspectiveIncomplete())
					return;

				// Points are added on mouse up. A press only picks the handle to drag, and only
				// once all four points exist.
				_pointDrag = FindPointHandle(perspectivePoints, imgMousePos);
				return;
			}
		}
		else if (e.Button == MouseButtons.Right && renderer is not null)
		{
			// The stroke starts with the screen location, both mapping rectangles and the zoom,
			// and the cursor is sized for the current zoom.
			Cursor = renderer.CreateCursor(ZoomFactor);
			renderer?.BeginStroke(ImageSourceBounds, ImageDestBounds, ZoomFactor, e.Location, Control.ModifierKeys, Control.MouseButtons);
		}
	}
	protected override void OnMouseUp(MouseEventArgs e)
	{
		if (Source == ImageGlass.Viewer.ImageSource.Null)
		{
			return;
		}
		if (!IsReady)
		{
			return;
		}
		base.OnMouseUp(e);
		// Cleared so that later moves neither extend a stroke nor drag a point.
		_mouseDownButton = MouseButtons.None;

		if (e.Button == MouseButtons.Left)
		{
			Cursor = Cursors.Default;
			var imgMousePos = PointToImage(e.Location);
			if (EnableSelection)
			{
				// A one-point selection becomes four corners: start, (release X, start Y),
				// release, (start X, release Y). A press at (10,20) and a release at (110,70) give
				// (10,20),(110,20),(110,70),(10,70). A release on a complete rectangle adds
				// nothing.
				if (!IsCropRectangleComplete())
				{
					var point = new PointF(imgMousePos.X, _selectionPoints[0].Y);
					_selectionPoints.Add(point);
					_selectionPoints.Add(imgMousePos);

					point = new PointF(_selectionPoints[0].X, imgMousePos.Y);
					_selectionPoints.Add(point);
				}

				_pointDrag = PointHandle.None;
			}
			else if (IsPerspectiveActive())
			{
				if (isDistorted)
				{
					return;
				}
				// already 4 selection points?
				if (!IsPerspectiveIncomplete())
				{
					return;
				}
				// Each left release adds one point until four exist, and the perspective buttons
				// are then told whether the set is complete.
				perspectivePoints.Add(imgMousePos);
				ImageLoader.GetInstance().SetPerspectiveButtonsEnabled(!IsPerspectiveIncomplete(), isDistorted);
				_pointDrag = PointHandle.None;
			}
			Invalidate();
			return;
		}

		if (e.Button == MouseButtons.Right)
		{
			// Releasing the right button ends the stroke at the release location.
			renderer?.EndStroke(e.Location, Control.ModifierKeys, Control.MouseButtons, ZoomFactor);
		}
	}
	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (Source == ImageGlass.Viewer.ImageSource.Null)
		{
			return;
		}
		if (!IsReady)
		{
			return;
		}

		if (CheckFPS)
		{
			// The queue holds at most 60 entries; the oldest is dropped first. Each move adds a
			// colour with alpha 30 to 219 and a spread of 10 to 299.
			if (perfPoints.Count >= perfMaxCount)
			{
				perfPoints.Dequeue();
			}

			var rand = new Random();
			var a = rand.Next(30, 220);
			var r = rand.Next(256);
			var g = rand.Next(256);
			var b = rand.Next(256);
			var color = Color.FromArgb(a, r, g, b);
			var spread = rand.Next(10, 300);

			perfPoints.Enqueue((color, spread));
			perfLocation = e.Location;
			Invalidate();
		}

		// While the right button is held, each move only extends the stroke.
		if (_mouseDownButton == MouseButtons.Right)
		{
			renderer.ExtendStroke(ImageSourceBounds, ImageDestBounds, ZoomFactor, e.Location, Control.ModifierKeys, Control.MouseButtons);
			return;
		}

		// With neither selection mode nor an editable perspective, the base handles the move and
		// nothing else happens here.
		if (!IsPerspectiveActive() || isDistorted)
		{
			if (!EnableSelection)
			{
				base.OnMouseMove(e);
				return;
			}
		}

		m_mouseImagePos = PointToImage(e.Location);
		// The && binds first, so the condition reads (perspective on and incomplete) or selection
		// mode; in either case the canvas redraws to follow the pointer and nothing is dragged.
		if (IsPerspectiveActive() && IsPerspectiveIncomplete() || EnableSelection)
		{
			Invalidate();
			return;
		}
		if (_mouseDownButton == MouseButtons.Left)
		{
			// MovePerspectivePoint returns false when no handle was grabbed at mouse down, and
			// then no redraw happens.
			if (MovePerspectivePoint(_pointDrag, m_mouseImagePos))
				Invalidate();
		}
		else if (IsPerspectiveActive() && !isDistorted)
		{
			// Hovering over a placed point shows a cross cursor; the default cursor shows
			// elsewhere.
			if (FindPointHandle(perspectivePoints, m_mouseImagePos) == PointHandle.None)
			{
				Cursor = Cursors.Default;
			}
			else
			{
				Cursor = Cursors.Cross;
			}
		}
	}

	internal void UpdateCursorOnUi()
	{
		// Runs RefreshCursor on the UI thread and blocks until it has finished, so callers on
		// other threads can use it.
		Invoke(new MethodInvoker(RefreshCursor));
	}
	/// <summary>
	/// Promotes a pending distorted result to the new source; it does nothing when there is none.
	/// </summary>
	internal void CommitPendingBitmap()
	{
		while (isLoading || isProcessing)
			Thread.Sleep(10);

		if (m_distortedBitmap is null || m_distortedBitmap.IsDisposed)
			return;

		try
		{
			renderer?.Deactivate();
			ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);

			isProcessing = true;
			// Clears the points, which also resets isDistorted and the perspective buttons.
			ClearPerspectivePoints();

			// The old source is released, but the distorted bitmap is not (distorted: false). Its
			// reference moves to the source field and the distorted field is nulled, so a later
			// DisposeBitmaps call cannot release the new source.
			DisposeBitmaps(source: true, distorted: false, processed: true, tonePreview: true);
			m_sourceBitmap = m_distortedBitmap;
			m_distortedBitmap = null;
		}
		finally
		{
			isProcessing = false;
		}

		// The base is given the promoted bitmap's size.
		var size = m_sourceBitmap.GetSize();
		SourceWidth = size.width;
		SourceHeight = size.height;
	}

	/// <summary>
	/// Disposes the derived bitmaps and refreshes the source size.
	/// </summary>
	/// <param name="clearPoints">
	/// If true, clears the <see cref="perspectivePoints" />
	/// </param>
	/// <param name="discardChanges">
	/// If true, disposes the derived bitmaps and updates the source size
	/// </param>
	internal void RefreshBitmap(bool clearPoints, bool discardChanges)
	{
		// With no source nothing happens, not even clearing points.
		if (m_sourceBitmap is null || m_sourceBitmap.IsDisposed)
			return;

		while (isLoading || isProcessing)
		{
			Thread.Sleep(10);
		}

		if (clearPoints)
		{
			ClearPerspectivePoints();
		}

		if (discardChanges)
		{
			try
			{
				renderer?.Deactivate();
				ImageLoader.GetInstance().SetStepButtonsEnabled(renderer.CanStepBack, renderer.HasMoreStrokes);

				isProcessing = true;

				DisposeBitmaps(source: false, distorted: true, processed: true, tonePreview: true);
			}
			finally
			{
				isProcessing = false;
			}
			// Resets the base to the source size, since a distorted result of another size may
			// have just been dropped.
			var size = m_sourceBitmap.GetSize();
			SourceWidth = size.width;
			SourceHeight = size.height;
		}
	}

	private void ClearPerspectivePoints()
	{
		perspectivePoints.Clear();
		isDistorted = false;

		// Passes false as the first flag here, because perspectivePoints was just emptied.
		ImageLoader.GetInstance().SetPerspectiveButtonsEnabled(!IsPerspectiveIncomplete(), isDistorted);
		// Reset so that a drag in progress stops with the cleared points.
		_mouseDownButton = MouseButtons.None;
		Invalidate();
	}

	/// <summary>
	/// Builds the perspective matrix from <see cref="perspectivePoints"/>
	/// </summary>
	/// <returns></returns>
	internal bool TryBuildMatrix(out float width, out float height, out double[] points)
	{
		// The outputs are zeroed first, so a false return leaves zero sizes and an empty array.
		width = 0;
		height = 0;
		points = Array.Empty<double>();

		// fewer than 4 selection points?
		if (IsPerspectiveIncomplete())
			return false;

		GetPerspectiveSize(out width, out height);

		// Four source/destination pairs in the sx,sy,dx,dy order that ImageMagick's perspective
		// distortion takes. Point 0 maps to (0,0), point 3 to (0,height), point 2 to
		// (width,height) and point 1 to (width,0); the slots left unset hold 0. With width 400 and
		// height 300 the array is x0,y0,0,0, x3,y3,0,300, x2,y2,400,300, x1,y1,400,0.
		var results = new double[16];
		results[0] = perspectivePoints[0].X;
		results[1] = perspectivePoints[0].Y;

		results[4] = perspectivePoints[3].X;
		results[5] = perspectivePoints[3].Y;
		results[7] = height;

		results[8] = perspectivePoints[2].X;
		results[9] = perspectivePoints[2].Y;

		results[10] = width;
		results[11] = height;

		results[12] = perspectivePoints[1].X;
		results[13] = perspectivePoints[1].Y;
		results[14] = width;

		points = results;
		return true;
	}

	/// <summary>
	/// Applies the perspective distortion to the image
	/// </summary>
	/// <returns></returns>
	internal bool RenderDistortedImage(double[] results, int width, int height)
	{
		// Works on the GDI+ copy, which is the tone preview when one exists and the source
		// otherwise.
		using (var cachedBitmap = GetCachedBitmap())
		{
			int imgWidth = cachedBitmap.Width;
			int imgHeight = cachedBitmap.Height;

			// The side is the largest of the image width and height and the output width and
			// height. For an 800x600 image with a 1000x500 output, the square is 1000x1000, with
			// the image at its top left and the rest transparent.
			int maxSize = imgWidth;
			if (maxSize < imgHeight)
				maxSize = imgHeight;

			if (maxSize < width)
				maxSize = width;
			if (maxSize < height)
				maxSize = height;

			var resizedBitmap = new Bitmap(maxSize, maxSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			try
			{
				using (var resizedBitmapGraph = Graphics.FromImage(resizedBitmap))
				{
					resizedBitmapGraph.DrawImage(cachedBitmap, new Rectangle(0, 0, cachedBitmap.Width, cachedBitmap.Height),
						0, 0, cachedBitmap.Width, cachedBitmap.Height, GraphicsUnit.Pixel);
				}

				var bitmapStream = new MemoryStream();
				try
				{
					// Encoded as BMP in memory so MagickImage can read it from the rewound stream.
					resizedBitmap.Save(bitmapStream, System.Drawing.Imaging.ImageFormat.Bmp);
					bitmapStream.Position = 0;

					Bitmap distorted = null;
					var success = false;
					try
					{
						var memoryStream = new MemoryStream();
						try
						{
							using (var img = new MagickImage(bitmapStream))
							{
								// Transparent virtual pixels make areas mapped from outside the
								// image come out transparent, not edge-coloured.
								img.Interpolate = PixelInterpolateMethod.Mesh;
								img.VirtualPixelMethod = VirtualPixelMethod.Transparent;
								img.FilterType = FilterType.Robidoux;

								img.Distort(DistortMethod.Perspective, results);
								// Keeps width by height, the output rectangle that the control
								// points map onto, which starts at the origin.
								img.Crop((uint)width, (uint)height);

								// Written as BMP into a stream, from which the GDI+ Bitmap is
								// built after rewinding.
								img.Write(memoryStream, MagickFormat.Bmp3);
							}
							memoryStream.Position = 0;
							distorted = new Bitmap(memoryStream);
							// isDistorted is set before ApplyDistortedBitmap because that method
							// resets it to false only when the bitmap is null or has no pixel
							// format.
							isDistorted = true;
							// Returns true once the distorted bitmap has been handed over; an
							// exception clears isDistorted and is rethrown instead.
							ApplyDistortedBitmap(distorted);
							success = true;
						}
						finally
						{
							memoryStream.Dispose();
						}
					}
					catch
					{
						// No distorted result stands; the error goes on to the caller.
						isDistorted = false;
						throw;
					}
					GC.Collect();
					return success;
				}
				finally
				{
					bitmapStream.Dispose();
				}
			}
			finally
			{
				resizedBitmap.Dispose();
			}
		}
	}

	private PointHandle FindPointHandle(List<PointF> pointList, PointF pt)
	{
		// Lists with fewer than four points have no handles.
		if (pointList.Count <= 3)
		{
			return PointHandle.None;
		}
		// Half the hit box side in image units: a handle size of 8 at zoom 2 gives ±2 image pixels
		// around each point. Points are tested from 0 to 3, and the first hit wins.
		var cropBoundingBoxThickness = GetHandleSize() / 2f / ZoomFactor;
		for (var i = PointHandle.TopLeft; i <= PointHandle.BottomLeft; i = i + 1)
		{
			var p = pointList[(int)i];
			if (pt.X >= p.X - cropBoundingBoxThickness &&
				pt.X <= p.X + cropBoundingBoxThickness &&
				pt.Y >= p.Y - cropBoundingBoxThickness &&
				pt.Y <= p.Y + cropBoundingBoxThickness)
			{
				return i;
			}
		}
		return PointHandle.None;
	}
	/// <summary>
	/// Moves the grabbed point to ptDest and returns true, or false when no handle is grabbed.
	/// </summary>
	private bool MovePerspectivePoint(PointHandle pointIndex, PointF ptDest)
	{
		if (pointIndex == PointHandle.None)
		{
			return false;
		}
		var diffX = 0.0F;
		var diffY = 0.0F;
		// Always indexes perspectivePoints, even though FindPointHandle is also used for the crop
		// rectangle.
		var p = perspectivePoints[(int)pointIndex];
		diffX = ptDest.X - p.X;
		diffY = ptDest.Y - p.Y;
		// Control alone locks vertical movement and Shift alone locks horizontal movement; the
		// tests use equality, so with both keys held neither lock applies. Moving (100,100) toward
		// (130,140) with Control held gives (130,100).
		if (Control.ModifierKeys == Keys.Control)
		{
			diffY = 0;
		}
		if (Control.ModifierKeys == Keys.Shift)
		{
			diffX = 0;
		}
		perspectivePoints[(int)pointIndex] = new PointF(p.X + diffX, p.Y + diffY);
		return true;
	}

	private void GetPerspectiveSize(out float width, out float height)
	{
		// Measures the edges 0→1 (top), 1→2 (right), 2→3 (bottom) and 3→0 (left).
		var p = perspectivePoints[0];
		var x0 = p.X;
		p = perspectivePoints[0];
		var y0 = p.Y;
		p = perspectivePoints[1];
		var x1 = p.X;
		p = perspectivePoints[1];
		var y1 = p.Y;
		var x10 = Math.Abs(x1 - x0);
		var y10 = Math.Abs(y1 - y0);
		var d1 = Math.Sqrt(x10 * x10 + y10 * y10);

		p = perspectivePoints[1];
		x0 = p.X;
		p = perspectivePoints[1];
		y0 = p.Y;
		p = perspectivePoints[2];
		x1 = p.X;
		p = perspectivePoints[2];
		y1 = p.Y;
		var x21 = Math.Abs(x1 - x0);
		y10 = Math.Abs(y1 - y0);
		var d2 = Math.Sqrt(x21 * x21 + y10 * y10);

		p = perspectivePoints[2];
		x0 = p.X;
		p = perspectivePoints[2];
		y0 = p.Y;
		p = perspectivePoints[3];
		x1 = p.X;
		p = perspectivePoints[3];
		y1 = p.Y;
		var x32 = Math.Abs(x1 - x0);
		y10 = Math.Abs(y1 - y0);
		var d3 = Math.Sqrt(x32 * x32 + y10 * y10);

		p = perspectivePoints[3];
		x0 = p.X;
		p = perspectivePoints[3];
		y0 = p.Y;
		p = perspectivePoints[0];
		x1 = p.X;
		p = perspectivePoints[0];
		y1 = p.Y;
		var x13 = Math.Abs(x1 - x0);
		y10 = Math.Abs(y1 - y0);
		var d4 = Math.Sqrt(x13 * x13 + y10 * y10);

		// Takes the longer of top and bottom as the width and the longer of left and right as the
		// height. Points (0,0),(400,30),(390,300),(10,290) give top 401.1 and bottom 380.1, so
		// width 401.1, and right 270.2 and left 290.2, so height 290.2.
		width = (float)(d1 > d3 ? d1 : d3);
		height = (float)(d4 > d2 ? d4 : d2);

		// A paper size below 10 in either side keeps the measured edge lengths; otherwise the
		// paper size replaces them, with the sides exchanged when swapAxes is set.
		if (paperSize.Width < 10f || paperSize.Height < 10f)
		{
			return;
		}
		else if (!swapAxes)
		{
			width = paperSize.Width;
			height = paperSize.Height;
		}
		else
		{
			width = paperSize.Height;
			height = paperSize.Width;
		}
	}

	private PointF GetPointFromSourceToDest(PointF p)
	{
		// Maps image coordinates to screen coordinates: with source X 50, zoom 2 and destination X
		// 10, image X 60 becomes (60−50)×2+10 = 30.
		float x0 = (p.X - this.ImageSourceBounds.X) * this.ZoomFactor + this.ImageDestBounds.X;
		float y0 = (p.Y - this.ImageSourceBounds.Y) * this.ZoomFactor + this.ImageDestBounds.Y;
		return new PointF(x0, y0);
	}

	/// <summary>
	/// Gets the preview image with the drawn strokes.
	/// </summary>
	internal Bitmap GetBitmapOnUiThread()
	{
		// With no source this returns null without waiting.
		if (m_sourceBitmap is null)
			return null;

		while (isLoading || isProcessing)
			Thread.Sleep(10);

		Bitmap result = null;
		Invoke(new MethodInvoker(() =>
		{
			try
			{
				isLoading = true;
				// Takes processed over distorted over source. A tone preview is not chosen here,
				// unlike in OnRender.
				var source = m_sourceBitmap;
				if (m_processedBitmap is not null)
					source = m_processedBitmap;
				else if (m_distortedBitmap is not null)
					source = m_distortedBitmap;

				var size = source.GetSize();
				var target = RenderTarget.CreateCompatibleRenderTarget(size);
				try
				{
					target.BeginDraw();
					target.DrawBitmap(source);
					var bounds = new RectangleF(0, 0, size.width, size.height);
					// Equal source and destination bounds at zoom 1 make the strokes land at image
					// pixel positions.
					renderer?.DrawStrokesToTarget(target, Direct2DFactory, bounds, bounds, 1f);
					target.EndDraw();
					result = RenderTargetToBitmap(Device, target, false);
				}
				finally
				{
					if (target is not null)
						target.Dispose();
				}
			}
			finally
			{
				isLoading = false;
			}
		}));
		return result;
	}

	/// <summary> Copies the content of a render target to a <see cref="Bitmap"/></summary>
	private Bitmap RenderTargetToBitmap(IComObject<ID2D1DeviceContext6> device, IComObject<ID2D1RenderTarget> renderTarget, bool unpremultiply)
	{
		// A CPU-readable bitmap that cannot be drawn, used only to copy the target into and map
		// for reading.
		var bitmapProps = new D2D1_BITMAP_PROPERTIES1()
		{
			bitmapOptions = D2D1_BITMAP_OPTIONS.D2D1_BITMAP_OPTIONS_CANNOT_DRAW | D2D1_BITMAP_OPTIONS.D2D1_BITMAP_OPTIONS_CPU_READ,
			pixelFormat = new D2D1_PIXEL_FORMAT()
			{
				alphaMode = D2D1_ALPHA_MODE.D2D1_ALPHA_MODE_PREMULTIPLIED,
				format = DXGI_FORMAT.DXGI_FORMAT_B8G8R8A8_UNORM
			},
			dpiX = 96f,
			dpiY = 96f
		};

		var renderTargetSize = renderTarget.GetSize().ToD2D_SIZE_U();
		var bitmap = ID2D1DeviceContextExtensions.CreateBitmap<ID2D1Bitmap1>(device, renderTargetSize, bitmapProps);

		try
		{
			bitmap.CopyFromRenderTarget(renderTarget);
			var mappedRect = bitmap.Map(D2D1_MAP_OPTIONS.D2D1_MAP_OPTIONS_READ);
			var pitch = mappedRect.pitch;
			// The buffer holds height × pitch bytes. Pitch can exceed width × 4, so PixelsToBitmap
			// copies one row at a time.
			var bufferSize = (int)(renderTargetSize.height * pitch);
			var pixels = new byte[bufferSize];
			Marshal.Copy(mappedRect.bits, pixels, 0, bufferSize);
			bitmap.Unmap();

			if (unpremultiply)
			{
				// Divides each colour channel by alpha for pixels that are not fully opaque: alpha
				// 128 turns a premultiplied blue of 64 into 64 ÷ 0.502 = 127.
				for (int i = 0, loopTo = pixels.Length - 1; i <= loopTo; i += 4)
				{
					if (pixels[i + 3] != 255)
					{
						var alpha = pixels[i + 3] / 255f;
						pixels[i + 2] = (byte)(pixels[i + 2] / (alpha));
						pixels[i + 1] = (byte)(pixels[i + 1] / (alpha));
						pixels[i] = (byte)(pixels[i] / (alpha));
					}
				}
			}

			return PixelsToBitmap(pixels, pitch, renderTargetSize.width, renderTargetSize.height);
		}
		finally
		{
			if (bitmap is not null) bitmap.Dispose();
		}
	}

	/// <summary>
	/// Gets <seealso cref="Bitmap" /> from the displayed image
	/// </summary>
	/// <returns>
	/// <seealso cref="Bitmap" /> if succeeded or <b>null</b> if failed.
	/// </returns>
	private Bitmap GetImageBitmap()
	{
		// No image
		if (_imageD2D is null)
			return null;

		// Only a Direct2D source is converted; any other source kind, or no image, gives null.
		if (Source == ImageGlass.Viewer.ImageSource.Direct2D)
		{
			return ToBitmap(_imageD2D);
		}

		return null;
	}

	private Bitmap ToBitmap(IComObject<ID2D1Bitmap> bitmap)
	{
		int i;
		var pixels = ImageGlass.Base.ID2D1Bitmap1Extensions.GetD2DImageBytes(bitmap, this.Device, out uint width, out uint height, out uint pitch);

		// Unpremultiplies every pixel, including opaque ones, where dividing by 1 leaves the value
		// unchanged.
		for (i = 0; i < pixels.Length; i += 4)
		{
			float alpha = (pixels[i + 3]) / 255f;
			pixels[i + 2] = (byte)(pixels[i + 2] / (alpha));
			pixels[i + 1] = (byte)(pixels[i + 1] / (alpha));
			pixels[i] = (byte)(pixels[i] / (alpha));
		}

		// A 32bppRgb target, so GDI+ ignores the alpha byte of the copied rows.
		var bmp = new Bitmap((int)width, (int)height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
		var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
		System.Drawing.Imaging.BitmapData? data = null;
		try
		{
			data = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
			int stride = data.Stride;
			System.IntPtr ptr = data.Scan0;
			for (i = 0; i < bmp.Height; i++)
			{
				// Row i starts at i × pitch in the source and one stride further for each row in
				// the destination. Only width × 4 bytes are copied, so any padding in the source
				// is skipped.
				Marshal.Copy(pixels, (int)(i * pitch), ptr, bmp.Width * 4);
				ptr += stride;
			}
		}
		finally
		{
			if (data is not null)
			{
				bmp.UnlockBits(data);
			}
		}

		return bmp;
	}

	private Bitmap PixelsToBitmap(byte[] pixels, uint pitch, uint w, uint h)
	{
		// Same row-by-row copy as ToBitmap, but into 32bppArgb so the alpha bytes are kept.
		var bmp = new Bitmap((int)w, (int)h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
		System.Drawing.Imaging.BitmapData? data = null;
		try
		{
			data = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
			var stride = data.Stride;
			var ptr = data.Scan0;
			for (int i = 0, loopTo = bmp.Height - 1; i <= loopTo; i++)
			{
				Marshal.Copy(pixels, (int)(i * pitch), ptr, bmp.Width * 4);
				ptr += stride;
			}
		}
		finally
		{
			if (data is not null)
			{
				bmp.UnlockBits(data);
			}
		}
		return bmp;
	}

	/// <summary>
	/// Copies the selected area of the displayed image to the clipboard as bitmap, PNG and DIB,
	/// so it can be pasted in most applications.
	/// </summary>
	internal void CopyToClipboard()
	{
		// The WIC source is released when the method ends, through using.
		using var img = ImageGlass.Base.ID2D1Bitmap1Extensions.ToWicBitmapSource(_imageD2D, Device);

		// Nothing is copied without an image and a complete four-point rectangle.
		if (img is null || _selectionPoints.Count < 4)
			return;
		// Points 0 and 2 are opposite corners of the crop rectangle, in either order.
		var pointStart = _selectionPoints[0];
		var x = pointStart.X;
		var y = pointStart.Y;
		var pointEnd = _selectionPoints[2];
		var x2 = pointEnd.X;
		var x2minusX = x2 - x;

		var y2 = pointEnd.Y;
		var y2minusY = y2 - y;
		// Normalised so any drag direction works: (300,200) to (100,50) gives x 100, y 50, width
		// 200, height 150.
		var rectangle = new RectangleF(Math.Min(x, x2), Math.Min(y, y2), Math.Abs(x2minusX), Math.Abs(y2minusY));
		using var cropped = BHelper.CropImage(img, rectangle);
		// bitmap stays undisposed: the clipboard keeps it and hands it out again when it is pasted.
		var bitmap = BHelper.ToGdiPlusBitmap(cropped);

		// One data object carries the bitmap, a PNG stream and a DIB stream, and each pasting
		// program picks the format it reads.
		var dataObj = new DataObject();

		dataObj.SetData(DataFormats.Bitmap, true, bitmap);

		var byteStream = new MemoryStream();
		try
		{
			bitmap.Save(byteStream, System.Drawing.Imaging.ImageFormat.Png);
			// The PNG stream is registered under a format name taken from the resource table.
			dataObj.SetData(ResourceStrings.K(1220995233), false, byteStream);

			var dibStream = new MemoryStream();
			try
			{
				var dibData = ConvertImageToArrayDIB(bitmap);
				dibStream.Write(dibData, 0, dibData.Length);
				dataObj.SetData(DataFormats.Dib, false, dibStream);

				try
				{
					Clipboard.Clear();
					// With copy set to true, the data stays on the clipboard after the application
					// exits.
					Clipboard.SetDataObject(dataObj, true);
					ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220995243));
				}
				catch (ExternalException ex)
				{
					ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220995214) + ex.Message);
				}
				catch (Exception ex)
				{
					ImageLoader.GetInstance().ShowMessage(ResourceStrings.K(1220995301) + ex.Message);
				}
			}
			finally
			{
				dibStream.Dispose();
			}
		}
		finally
		{
			byteStream.Dispose();
		}
	}

	/// <summary>
	/// Builds a packed DIB: a 40-byte info header, three 4-byte colour masks, then the 32-bit
	/// pixels.
	/// </summary>
	private static byte[] ConvertImageToArrayDIB(Image image)
	{
		const int headerSize = 40;
		var imageWidth = image.Width;
		var imageHeight = image.Height;
		byte[] buffer;

		//Convert to bitmap representation
		Bitmap bitmap = new(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		try
		{
			using (var g = Graphics.FromImage(bitmap))
			{
				g.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			}

			//Rotate upside down because bitmaps are stored upside down in DIB array
			bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);

			//Get pixel information
			buffer = GetImageBits(bitmap, out _);
		}
		finally
		{
			bitmap.Dispose();
		}

		//Set info header
		var bytes = new byte[headerSize + 12 + buffer.Length];
		// Header fields in order: header size, width, height, 1 plane, 32 bits per pixel,
		// compression 3 (bit fields) and image size. The remaining header bytes stay zero.
		SetIntegerAt(bytes, 0, 4, true, (uint)headerSize);
		SetIntegerAt(bytes, 4, 4, true, (uint)imageWidth);
		SetIntegerAt(bytes, 8, 4, true, (uint)imageHeight);
		SetIntegerAt(bytes, 12, 2, true, 1);
		SetIntegerAt(bytes, 14, 2, true, 32);
		SetIntegerAt(bytes, 16, 4, true, 3);
		SetIntegerAt(bytes, 20, 4, true, (uint)buffer.Length);
		// Red, green and blue masks for the BGRA byte order of 32bppArgb pixels.
		SetIntegerAt(bytes, headerSize + 0, 4, true, 0xff_0000);
		SetIntegerAt(bytes, headerSize + 4, 4, true, 0xff00);
		SetIntegerAt(bytes, headerSize + 8, 4, true, 0xff);

		//Copy in the image
		Array.Copy(buffer, 0, bytes, headerSize + 12, buffer.Length);
		return bytes;
	}

	private static byte[] GetImageBits(Bitmap image, out int stride)
	{
		// Copies stride × height bytes from the locked bits and returns the stride through the out
		// parameter; the bits are unlocked before returning.
		var bits = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, image.PixelFormat);
		stride = bits.Stride;
		var buffer = new byte[stride * image.Height];

		Marshal.Copy(bits.Scan0, buffer, 0, buffer.Length);

		image.UnlockBits(bits);

		return buffer;
	}

	/// <summary>
	/// Writes the low size bytes of value. Little endian puts byte i at index+i, and big endian
	/// reverses the order: 0x0102 with size 2 little endian gives 02 01. A range that runs past the
	/// buffer throws before anything is written.
	/// </summary>
	private static void SetIntegerAt(byte[] buffer, int index, int size, bool littleEndian, uint value)
	{
		var end = size - 1;
		if (buffer.Length < index + size)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.K(1220995270), ResourceStrings.K(1220995275) + size.ToString() + ResourceStrings.K(1220995389) + index.ToString() + ResourceStrings.K(1220997196));
		}

		var i = 0;
		while (i < size)
		{
			var position = index + (littleEndian ? i : end - i);
			buffer[position] = (byte)(value >> (8 * i));
			i++;
		}

	}

	/// <summary>
	/// Picks the bitmap to display, draws it together with the renderer strokes,
	/// the selection layers and the message box.
	/// </summary>
	protected override void OnRender(D2Phap.IGraphics g)
	{
		// Only the Direct2D graphics path draws anything; other graphics kinds skip the base
		// render as well.
		if (g is not D2Phap.D2DGraphics)
		{
			return;
		}
		// processed render
		if (m_processedBitmap is not null && !m_processedBitmap.IsDisposed)
		{
			// Display priority is processed, then distorted, then tone preview, then source; the
			// chosen bitmap becomes _imageD2D for the base render.
			_imageD2D = m_processedBitmap;
		}
		// result img after last filter
		else if (m_distortedBitmap is not null && !m_distortedBitmap.IsDisposed)
		{
			_imageD2D = m_distortedBitmap;
		}
		// preview img
		else if (m_tonePreviewBitmap is not null && !m_tonePreviewBitmap.IsDisposed)
		{
			_imageD2D = m_tonePreviewBitmap;
		}
		// source img loaded from file
		else
		{
			_imageD2D = m_sourceBitmap;
		}
		// The base draws whichever bitmap was just assigned; when it is null or disposed, nothing
		// else is drawn on top.
		base.OnRender(g);

		if (_imageD2D is null || _imageD2D.IsDisposed)
			return;

		if (renderer is not null)
		{
			var bounds = this.ImageDestBounds;

			var clip = new D2D_RECT_F(bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height);
			// Clipped to the image's screen rectangle, so strokes outside the image are not shown.
			RenderTarget.PushAxisAlignedClip(clip, D2D1_ANTIALIAS_MODE.D2D1_ANTIALIAS_MODE_PER_PRIMITIVE);

			this.renderer.DrawWithPreview(RenderTarget, this.Direct2DFactory,
				this.ImageSourceBounds, this.ImageDestBounds, this.ZoomFactor);

			RenderTarget.PopAxisAlignedClip();
		}

		// Each queued entry is drawn as an ellipse with random size, offset, angle and stroke
		// width. The transform is reset to identity after each one, so later drawing is
		// unaffected.
		if (CheckFPS)
		{
			Random rand = new Random();
			var target = RenderTarget;

			foreach (var point in perfPoints)
			{
				var color = point.Item1;
				var spread = point.Item2;

				var w = spread * (rand.NextFloat() * 2 - 1);
				var h = spread * (rand.NextFloat() * 2 - 1);
				var r = rand.Next(2, 16);
				var x = rand.Next(-spread, spread);
				var y = rand.Next(-spread, spread);

				var m1 = D2D_MATRIX_3X2_F.Rotation(rand.Next(-45, 45), perfLocation.X + w / 2, perfLocation.Y + h / 2);
				var m2 = D2D_MATRIX_3X2_F.Translation(x, y);

				var com = target.Object;
				var m3 = m1 * m2;
				com.SetTransform(ref m3);

				g.DrawEllipse(new RectangleF(perfLocation.X, perfLocation.Y, w, h), color, null, r);

				com = target.Object;
				m3 = D2D_MATRIX_3X2_F.Identity();
				com.SetTransform(ref m3);

			}

		}

		// The selection layer takes precedence; perspective points are drawn only outside
		// selection mode and without a distorted result.
		if (EnableSelection)
			DrawSelectionLayer(g);
		else if (IsPerspectiveActive() && !isDistorted)
			DrawPerspectiveLayer(g);

		DrawMessageBox(g);

		// With the FPS check on, each frame requests the next one, so rendering repeats
		// continuously.
		if (CheckFPS)
		{
			Invalidate();
		}
	}

	/// <summary>
	/// Draws the crop rectangle, the mouse guide lines and the size of the selection
	/// </summary>
	protected override void DrawSelectionLayer(D2Phap.IGraphics g)
	{
		var col = ImageLoader.GetInstance().SelectionColor.WithAlpha(200);

		// Guide lines follow the pointer only when there is no selection or a complete one. With 1
		// to 3 points the rubber band is drawn instead.
		if (_selectionPoints.Count == 0 || _selectionPoints.Count >= 4)
		{
			var selection = ImageSourceBounds;

			if (selection.Contains(m_mouseImagePos))
			{
				if (_hasMouseEntered)
				{
					var mousePoint = ImageToPoint(m_mouseImagePos);

					var lineV1 = new PointF(mousePoint.X, 0);
					var lineV2 = new PointF(mousePoint.X, DrawingArea.Bottom);

					var lineH1 = new PointF(0, mousePoint.Y);
					var lineH2 = new PointF(DrawingArea.Right, mousePoint.Y);

					// Draw the vertical and horizontal mouse guide lines
					g.DrawLine(lineV1, lineV2, col, GetSelectionStrokeWidth());
					g.DrawLine(lineH1, lineH2, col, GetSelectionStrokeWidth());
				}
			}

			if (_selectionPoints.Count == 0)
				return;
		}

		var cropBackgroundBrushColor = D2Phap.DXHelper.FromColor(col);
		using var cropBackgroundBrush = ID2D1DeviceContextExtensions.CreateSolidColorBrush(Device, cropBackgroundBrushColor);

		var cropMaskStrokeProps = new D2D1_STROKE_STYLE_PROPERTIES()
		{
			startCap = D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
			endCap = D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
			dashCap = D2D1_CAP_STYLE.D2D1_CAP_STYLE_ROUND,
			lineJoin = D2D1_LINE_JOIN.D2D1_LINE_JOIN_MITER,
			miterLimit = 1.0f,
			dashStyle = D2D1_DASH_STYLE.D2D1_DASH_STYLE_DASH_DOT,
			dashOffset = 10.0f
		};

		using var cropMaskStroke = Direct2DFactory.CreateStrokeStyle(cropMaskStrokeProps);

		// A one-point selection is drawn as a rectangle from the start point to the current
		// pointer position.
		if (_selectionPoints.Count == 1)
		{
			var mousePos1 = ImageToPoint(_selectionPoints[0]);
			var mousePos2 = ImageToPoint(new PointF(m_mouseImagePos.X, _selectionPoints[0].Y));
			var mousePos3 = ImageToPoint(m_mouseImagePos);
			var mousePos4 = ImageToPoint(new PointF(_selectionPoints[0].X, m_mouseImagePos.Y));

			// 1______________2
			// |              |
			// |              |
			// 4______________3

			D2D_POINT_2F topLeft;
			D2D_POINT_2F topRight;
			D2D_POINT_2F bottomRight;
			D2D_POINT_2F bottomLeft;
			topLeft = new D2D_POINT_2F(mousePos1.X, mousePos1.Y);
			topRight = new D2D_POINT_2F(mousePos2.X, mousePos2.Y);
			bottomRight = new D2D_POINT_2F(mousePos3.X, mousePos3.Y);
			bottomLeft = new D2D_POINT_2F(mousePos4.X, mousePos4.Y);

			// crop with dashed lines
			ID2D1DeviceContextExtensions.DrawLine(Device, topLeft, topRight, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, topRight, bottomRight, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, bottomRight, bottomLeft, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, bottomLeft, topLeft, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
		}
		else
		{
			var mousePos1 = ImageToPoint(_selectionPoints[0]);
			var mousePos2 = ImageToPoint(_selectionPoints[1]);
			var mousePos3 = ImageToPoint(_selectionPoints[2]);
			var mousePos4 = ImageToPoint(_selectionPoints[3]);

			D2D_POINT_2F topLeft;
			D2D_POINT_2F topRight;
			D2D_POINT_2F bottomRight;
			D2D_POINT_2F bottomLeft;
			topLeft = new D2D_POINT_2F(mousePos1.X, mousePos1.Y);// left top
			topRight = new D2D_POINT_2F(mousePos2.X, mousePos2.Y);// right top
			bottomRight = new D2D_POINT_2F(mousePos3.X, mousePos3.Y);// right bottom
			bottomLeft = new D2D_POINT_2F(mousePos4.X, mousePos4.Y);// left bottom

			// crop with dashed lines
			ID2D1DeviceContextExtensions.DrawLine(Device, topLeft, topRight, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, topRight, bottomRight, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, bottomRight, bottomLeft, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
			ID2D1DeviceContextExtensions.DrawLine(Device, bottomLeft, topLeft, cropBackgroundBrush, GetSelectionStrokeWidth(), cropMaskStroke);
		}

		// Box with the width and height of the selection
		if (_selectionPoints.Count >= 1)
		{
			var x1 = _selectionPoints[0].X;
			var y1 = _selectionPoints[0].Y;
			var x2 = m_mouseImagePos.X;
			var y2 = m_mouseImagePos.Y;

			// Once the rectangle is complete, the label measures it up to corner 2 instead of the
			// pointer.
			if (_selectionPoints.Count >= 4)
			{
				x2 = _selectionPoints[2].X;
				y2 = _selectionPoints[2].Y;
			}

			// A start of (10,20) and a pointer at (110,70) give 100 by 50, formatted with the
			// number format from the resource table.
			var selectionWidth = Math.Abs(x2 - x1);
			var selectionHeight = Math.Abs(y2 - y1);

			var numberFormat = ResourceStrings.K(1220993616);
			var message = selectionWidth.ToString(numberFormat) + ResourceStrings.K(1220995344) + selectionHeight.ToString(numberFormat);

			var textSize = g.MeasureText(message, Font.Name, 14f, float.MaxValue, float.MaxValue, DeviceDpi, false, false);
			var textPadding = new Padding(6, 6, 6, 6);

			var centerX = (x1 + x2) / 2;
			var centerY = (y1 + y2) / 2;
			// The screen text size is divided by the zoom to centre the label in image units at
			// the selection midpoint, then converted to screen. An 80 px wide text at zoom 2
			// around centre X 60 starts at image X 40.
			var textPos = new PointF(centerX - textSize.Width / ZoomFactor / 2, centerY - textSize.Height / ZoomFactor / 2);
			textPos = ImageToPoint(textPos);

			var textBounds = new RectangleF(
				textPos.X - textPadding.Left,
				textPos.Y - textPadding.Top,
				textSize.Width + textPadding.Horizontal,
				textSize.Height + textPadding.Vertical);

			g.DrawRectangle(textBounds, textSize.Height / 5, col.WithAlpha(200), col.WithAlpha(80), 1f);
			g.DrawText(message, Font.Name, 14f, textPos.X, textPos.Y, Color.White, DeviceDpi, StringAlignment.Near, StringAlignment.Near, false, false);
		}
	}

	/// <summary>
	/// Draws the heading and the message text in a box at the center of the control
	/// </summary>
	private void DrawMessageBox(D2Phap.IGraphics g)
	{
		// Without messageText no box is drawn, even when a heading is set.
		if (string.IsNullOrEmpty(messageText))
		{
			return;
		}

		var hasHeading = !string.IsNullOrEmpty(TextHeading);
		var hasMessage = !string.IsNullOrEmpty(messageText);

		if (!hasHeading && !hasMessage)
		{
			return;
		}

		const int ArrowStrokeHeight = 20;
		var margin = this.Padding;

		// The 20 px gap separates heading and message only when both are shown.
		var gap = hasHeading && hasMessage ? ArrowStrokeHeight : 0;
		// The available area is the control minus its padding, offset by half the padding on each
		// side and never negative.
		var rectArea = new RectangleF(margin.Horizontal / 2, margin.Vertical / 2, Math.Max(0, Width - margin.Horizontal), Math.Max(0, Height - margin.Vertical));
		var headingSize = new SizeF(0, 0);
		var messageSize = new SizeF(0, 0);
		var headingFontSize = Font.Size * 1.5f;
		var pointFontSize = Font.Size * 1.1f;
		var multiline = true;

		if (hasHeading)
			headingSize = g.MeasureText(this.TextHeading, this.Font.Name, headingFontSize, rectArea.Width, rectArea.Height, DeviceDpi, multiline, false);

		if (hasMessage)
			messageSize = g.MeasureText(this.messageText, this.Font.Name, pointFontSize, rectArea.Width, rectArea.Height, DeviceDpi, multiline, false);

		var contentX = rectArea.X + rectArea.Width / 2;
		var contentY = rectArea.Y + rectArea.Height / 2;

		var rectLabelBackground = new RectangleF
		{
			X = contentX - headingSize.Width / 2,
			Y = contentY - (headingSize.Height + messageSize.Height) / 2 - gap / 2,
			Width = headingSize.Width + margin.Horizontal - rectArea.X * 2 + 1,
			Height = headingSize.Height + margin.Vertical / 2 - rectArea.Y
		};

		var rectPointBackground = new RectangleF
		{
			X = contentX - messageSize.Width / 2,
			Y = contentY - (headingSize.Height + messageSize.Height) / 2 + headingSize.Height + gap / 2,
			Width = messageSize.Width + margin.Horizontal - rectArea.X * 2 + 1,
			Height = messageSize.Height + margin.Vertical / 2 - rectArea.Y
		};

		// The fill is a black-or-white contrast to the fore colour at alpha 60, or light blue
		// while the processed render is on.
		var fillColor = this.ForeColor.InvertBlackOrWhite(60);
		if (IsProcessedRender())
			fillColor = Color.LightBlue;

		// The background encloses both text rectangles with 10 px extra on each side, plus the
		// gap.
		var rectArrowBackground = new RectangleF
		{
			X = Math.Min(rectPointBackground.X, rectLabelBackground.X) - ArrowStrokeHeight / 2,
			Y = Math.Min(rectPointBackground.Y, rectLabelBackground.Y) - ArrowStrokeHeight / 2,
			Width = Math.Max(rectPointBackground.Width, rectLabelBackground.Width) + ArrowStrokeHeight,
			Height = rectPointBackground.Height + rectLabelBackground.Height + ArrowStrokeHeight + gap
		};
		g.DrawRectangle(rectArrowBackground, MessageBorderRadius, fillColor, fillColor, 1f);

		if (hasHeading)
		{
			var messageColor = this.AccentColor;
			g.DrawText(this.TextHeading, this.Font.Name, headingFontSize, rectLabelBackground, messageColor, DeviceDpi, StringAlignment.Center, StringAlignment.Near, multiline, false);
		}

		if (hasMessage)
		{
			var messageColor = this.ForeColor.WithAlpha(230);
			g.DrawText(this.messageText, this.Font.Name, pointFontSize, rectPointBackground, messageColor, DeviceDpi, StringAlignment.Center, StringAlignment.Near, multiline, false);
		}
	}

	/// <summary>
	/// Draws the points and lines of the perspective selection.
	/// </summary>
	private void DrawPerspectiveLayer(D2Phap.IGraphics g)
	{
		// With no points there is nothing to draw.
		var count = perspectivePoints.Count;
		if (count == 0)
		{
			return;
		}

		var handleSize = GetHandleSize();
		// With one point, a line runs from it to the pointer and a handle is drawn at the point.
		if (count == 1)
		{
			var mousePos1 = ImageToPoint(perspectivePoints[0]);
			var mousePos2 = ImageToPoint(m_mouseImagePos);
			g.DrawLine(mousePos1, mousePos2, Color.Blue.WithAlpha(200), GetStrokeWidth());

			var ellipse = new RectangleF(new PointF(mousePos1.X - handleSize / 2, mousePos1.Y - handleSize / 2), new SizeF(handleSize, handleSize));
			g.DrawEllipse(ellipse, Color.White.WithAlpha(50), Color.Black.WithAlpha(200), handleSize);
			g.DrawEllipse(ellipse, AccentColor.WithAlpha(255), Color.White.WithAlpha(200), handleSize / 2);
			return;
		}

		PointF mousePos3;
		PointF mousePos4;
		RectangleF pointEllipse;
		// Draws an edge between each pair of consecutive points, with a handle at the start of
		// each edge.
		for (var i = 0; i < count - 1; i++)
		{
			mousePos3 = ImageToPoint(perspectivePoints[i]);
			mousePos4 = ImageToPoint(perspectivePoints[i + 1]);
			g.DrawLine(mousePos3, mousePos4, Color.Blue.WithAlpha(200), GetStrokeWidth());

			pointEllipse = new RectangleF(new PointF(mousePos3.X - handleSize / 2, mousePos3.Y - handleSize / 2), new SizeF(handleSize, handleSize));
			g.DrawEllipse(pointEllipse, Color.White.WithAlpha(50), Color.Black.WithAlpha(200), handleSize);
			g.DrawEllipse(pointEllipse, AccentColor.WithAlpha(255), Color.White.WithAlpha(200), handleSize / 2);
		}

		// While incomplete, an open edge runs from the last point to the pointer and that last
		// point gets its handle.
		if (count < 4)
		{
			mousePos3 = ImageToPoint(perspectivePoints[count - 1]);
			mousePos4 = ImageToPoint(m_mouseImagePos);
			g.DrawLine(mousePos3, mousePos4, Color.Blue.WithAlpha(200), GetStrokeWidth());

			pointEllipse = new RectangleF(new PointF(mousePos3.X - handleSize / 2, mousePos3.Y - handleSize / 2), new SizeF(handleSize, handleSize));
			g.DrawEllipse(pointEllipse, Color.White.WithAlpha(50), Color.Black.WithAlpha(200), handleSize);
			g.DrawEllipse(pointEllipse, AccentColor.WithAlpha(255), Color.White.WithAlpha(200), handleSize / 2);
			return;
		}

		// closing line from the last point back to the first one
		var lastPoint = ImageToPoint(perspectivePoints[3]);
		var firstPoint = ImageToPoint(perspectivePoints[0]);
		g.DrawLine(lastPoint, firstPoint, Color.Blue.WithAlpha(200), GetStrokeWidth());

		var ellipseLast = new RectangleF(new PointF(lastPoint.X - handleSize / 2, lastPoint.Y - handleSize / 2), new SizeF(handleSize, handleSize));
		g.DrawEllipse(ellipseLast, Color.White.WithAlpha(50), Color.Black.WithAlpha(200), handleSize);
		g.DrawEllipse(ellipseLast, AccentColor.WithAlpha(255), Color.White.WithAlpha(200), handleSize / 2);

		GetPerspectiveSize(out var destWidth, out var destHeight);

		var numberFormat = ResourceStrings.K(1220993616);
		string message = ResourceStrings.K(1220995354) + destWidth.ToString(numberFormat) + ResourceStrings.K(1220995344) + destHeight.ToString(numberFormat);

		var textSize = g.MeasureText(message, Font.Name, 14f, float.MaxValue, float.MaxValue, DeviceDpi, false, false);
		var textPadding = new Padding(6, 6, 6, 6);

		var centerX = (perspectivePoints[0].X + perspectivePoints[1].X + perspectivePoints[3].X + perspectivePoints[2].X) / 4f;
		var centerY = (perspectivePoints[0].Y + perspectivePoints[1].Y + perspectivePoints[3].Y + perspectivePoints[2].Y) / 4f;

		// The label centre is the average of the four points, with Y scaled by 0.85 so it sits
		// above that centre: a centre Y of 400 places it around 340.
		var textPos = new PointF(centerX - textSize.Width / ZoomFactor / 2, centerY * 0.85f - textSize.Height / ZoomFactor / 2);
		textPos = ImageToPoint(textPos);

		var textBounds = new RectangleF(textPos.X - textPadding.Left, textPos.Y - textPadding.Top, textSize.Width + textPadding.Horizontal, textSize.Height + textPadding.Vertical);
		g.DrawRectangle(textBounds, textSize.Height / 5, AccentColor.WithAlpha(100), AccentColor.WithAlpha(200), 1f);

		g.DrawText(message, Font.Name, 14f, textPos.X, textPos.Y, Color.White, DeviceDpi, StringAlignment.Near, StringAlignment.Near, false, false);
	}

	private void RefreshCursor()
	{
		// Only a cursor that is not the default, such as the drawing cursor, is rebuilt for the
		// current zoom.
		if (Cursor != Cursors.Default && renderer is not null)
		{
			Cursor = renderer.CreateCursor(ZoomFactor);
		}
	}
}
