using System.Runtime.InteropServices;
using DirectN;

/// <summary>
/// The base of the canvas's drawing tools. It keeps the undo position over the tool's strokes
/// and steps it back (StepBack, Ctrl+Z) and forth (StepForward, Ctrl+A), the pen (width, stroke
/// colour and cursor colour, set by SetPen), the button held during a stroke, the change event
/// and the cursor icon handle.
/// </summary>
internal abstract class CanvasRenderer
{
    [DllImport("user32.dll")]
    private static extern int DestroyIcon(IntPtr handle);

    private EventHandler? changed;

    private Cursor? cursor;

    private float penWidth = 8f;

    protected int undoPosition;

    protected IntPtr cursorIcon;

    protected MouseButtons heldButtons = MouseButtons.None;

    protected Color strokeColor = Color.White;

    protected Color cursorColor = Color.Black;

    /// <summary>
    /// True when a step back is possible: some strokes are shown.
    /// </summary>
    public bool CanStepBack => undoPosition > 0;

    /// <summary>
    /// True when a step forward is possible; the tool knows its strokes.
    /// </summary>
    public virtual bool HasMoreStrokes => false;

    public void AddChangedHandler(EventHandler handler)
    {
        changed += handler;
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        changed -= handler;
    }

    protected void RaiseChanged()
    {
        changed?.Invoke(this, EventArgs.Empty);
    }

    protected float GetPenWidth()
    {
        return penWidth;
    }

    /// <summary>
    /// Sets the pen: its width, the cursor colour (primary) and the stroke colour (secondary, whose
    /// alpha the canvas changes). The tertiary colour is not used by the pen.
    /// </summary>
    public void SetPen(float width, Color primary, Color secondary, Color tertiary)
    {
        penWidth = width;
        cursorColor = primary;
        strokeColor = secondary;
    }

    public virtual void ResetStrokes()
    {
        heldButtons = MouseButtons.None;
    }

    public virtual void Release()
    {
        heldButtons = MouseButtons.None;
    }

    public virtual void Deactivate()
    {
        heldButtons = MouseButtons.None;
    }

    public virtual void Cancel()
    {
        heldButtons = MouseButtons.None;
    }

    /// <summary>
    /// One step back: the last shown stroke is hidden.
    /// </summary>
    public virtual void StepBack()
    {
        if (undoPosition > 0)
        {
            undoPosition--;
            RaiseChanged();
        }
    }

    /// <summary>
    /// One step forward: the next hidden stroke is shown again.
    /// </summary>
    public virtual void StepForward()
    {
        if (HasMoreStrokes)
        {
            undoPosition++;
            RaiseChanged();
        }
    }

    public abstract void DrawStrokesD2D(D2Phap.D2DGraphics graphics, RectangleF source, RectangleF destination, float scale);

    public abstract void DrawWithPreview(IComObject<ID2D1RenderTarget> renderTarget, IComObject<ID2D1Factory1> factory, RectangleF source, RectangleF destination, float scale);

    public abstract void DrawStrokesToTarget(IComObject<ID2D1RenderTarget> renderTarget, IComObject<ID2D1Factory1> factory, RectangleF source, RectangleF destination, float scale);

    public virtual void BeginStroke(RectangleF source, RectangleF destination, float scale, PointF location, Keys modifiers, MouseButtons buttons)
    {
        heldButtons = buttons;
    }

    public virtual void ExtendStroke(RectangleF source, RectangleF destination, float scale, PointF location, Keys modifiers, MouseButtons buttons)
    {
    }

    public virtual void EndStroke(PointF location, Keys modifiers, MouseButtons buttons, float scale)
    {
        heldButtons = MouseButtons.None;
    }

    /// <summary>
    /// The cursor set through SetCursor, if any; null lets the tool build its own.
    /// </summary>
    public virtual Cursor CreateCursor(double scale)
    {
        return cursor;
    }

    public virtual void ClearCursor()
    {
        SetCursor(null);
    }

    protected void SetCursor(Cursor? value)
    {
        cursor = value;
    }

    /// <summary>
    /// Destroys a cursor icon handle made by Bitmap.GetHicon.
    /// </summary>
    public static void DestroyCursorIcon(IntPtr handle)
    {
        DestroyIcon(handle);
    }

    /// <summary>
    /// Strokes the geometry with the brush, or with a brush of the colour when none is given.
    /// </summary>
    protected static void DrawGeometry(IComObject<ID2D1RenderTarget> target, IComObject<ID2D1PathGeometry> geometry, Color color, IComObject<ID2D1SolidColorBrush>? brush, float width, IComObject<ID2D1StrokeStyle> strokeStyle)
    {
        using var own = brush is null ? target.CreateSolidColorBrush(D2Phap.DXHelper.FromColor(color)) : null;
        target.DrawGeometry(geometry, brush ?? own, width, strokeStyle);
    }

    /// <summary>
    /// Fills the ellipse in the box with the fill colour and outlines it with the stroke colour.
    /// </summary>
    protected static void DrawEllipse(IComObject<ID2D1RenderTarget> target, float x, float y, float width, float height, Color fill, Color stroke, float strokeWidth)
    {
        var ellipse = new D2D1_ELLIPSE(new D2D_POINT_2F(x + width / 2, y + height / 2), width / 2, height / 2);
        using (var brush = target.CreateSolidColorBrush(D2Phap.DXHelper.FromColor(fill)))
            target.FillEllipse(ellipse, brush);
        using (var brush = target.CreateSolidColorBrush(D2Phap.DXHelper.FromColor(stroke)))
            target.DrawEllipse(ellipse, brush, strokeWidth);
    }
}
