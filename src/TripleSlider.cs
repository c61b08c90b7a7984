/*
 * Implements a horizontal WinForms slider with left, middle and right handles over an integer
 * range from Minimum to Maximum. The left handle is held between Minimum and the range midpoint,
 * and the right between the midpoint and Maximum. The middle can go anywhere in the range, or,
 * with LimitMiddleRange, only between the outer two, keeping its relative place as they move.
 * Mouse handlers pick a handle by hit-testing, convert pointer X to a value and assign it through
 * the value properties, which clamp, repaint and notify. Listeners sit in one delegate field
 * updated by compare-and-swap and receive all three values plus the last mouse state, unless
 * SuppressEvents is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

#nullable disable

[ToolboxBitmap(typeof (Button))]
[DefaultEvent("TripleValueChanged")]
public sealed partial class TripleSlider : Control
{
  /// <summary>
  /// Middle handle's position as a fraction of the left-to-right span. MiddleValue writes it when
  /// LimitMiddleRange is on, and UpdateMiddleFromRatio reads it so the middle follows an outer
  /// handle.
  /// </summary>
  private float middleRatio;
  /// <summary>
  /// Left, middle and right values at indices 0, 1 and 2, also reached by casting a SliderThumb to
  /// int in HitTest and OnPaint.
  /// </summary>
  private int[] values;
  private bool limitMiddleRange;
  /// <summary>
  /// When true, every change path still clamps and repaints but skips calling listeners.
  /// </summary>
  public bool SuppressEvents;
  /// <summary>
  /// Listener chain, changed only through the compare-and-swap loops in AddValueChangedListener and
  /// RemoveValueChangedListener.
  /// </summary>
  private TripleSlider.TripleValueChangedHandler valueChanged;
  /// <summary>
  /// Set by a mouse-down that hits a handle and cleared on mouse-up; OnMouseMove changes values
  /// only while it is set.
  /// </summary>
  private bool dragging;
  /// <summary>
  /// Kind of the latest mouse event, passed in every notification so listeners can tell a drag step
  /// from the final release.
  /// </summary>
  private MouseState mouseState = MouseState.Leave;
  /// <summary>
  /// Handle picked by the last mouse-down. It stays selected after mouse-up, is drawn highlighted
  /// and is the one the wheel steps.
  /// </summary>
  private TripleSlider.SliderThumb activeThumb = TripleSlider.SliderThumb.None;
  private Color barColor = Color.FromArgb(128 /*0x80*/, byte.MaxValue, 128 /*0x80*/);
  private Color thumbColor = Color.FromArgb(0, 192 /*0xC0*/, 0);
  private bool roundedCorners = true;
  private int thumbSize = 16 /*0x10*/;
  private int minimum = -200;
  private int maximum = 200;

  /// <summary>
  /// Starts with handles at -100, 0 and 100 inside the default -200 to 200 range, with the middle
  /// at half the outer span. Double buffering avoids flicker from the frequent Invalidate calls.
  /// </summary>
  public TripleSlider()
  {
    this.DoubleBuffered = true;
    this.values = new int[3]{ -100, 0, 100 };
    this.middleRatio = 0.5f;
    this.CreateControl();
  }

  [Category("外观")]
  [Description("背景条颜色")]
  public Color BarColor
  {
    get
    {
      return this.barColor;
    }
    set
    {
      this.barColor = value;
      this.Invalidate();
    }
  }

  [Category("外观")]
  [Description("滑块颜色")]
  public Color ThumbColor
  {
    get
    {
      return this.thumbColor;
    }
    set
    {
      this.thumbColor = value;
      this.Invalidate();
    }
  }

  [Category("外观")]
  [Description("是否是圆角\r\n默认：是")]
  public bool RoundedCorners
  {
    get
    {
      return this.roundedCorners;
    }
    set
    {
      this.roundedCorners = value;
      this.Invalidate();
    }
  }

  [Category("外观")]
  [Description(" 滑块大小")]
  public int ThumbSize
  {
    get
    {
      return this.thumbSize;
    }
    set
    {
      // Sizes below 6 are raised to 6. thumbSize must be stored before Height is set, because
      // SetBoundsCore replaces any height with thumbSize.
      this.thumbSize = value;
      if (this.thumbSize < 6)
        this.thumbSize = 6;
      this.Height = this.thumbSize;
      this.Invalidate();
    }
  }

  [Category("Data")]
  [Description("最小值<para>范围：整数</para>")]
  public int Minimum
  {
    get
    {
      return this.minimum;
    }
    set
    {
      // Keeps Minimum strictly below Maximum, so the span that ValueToPoint and PointToValue
      // divide by is never zero; with Maximum 200, setting 300 stores 199. Handle values are left
      // as they are.
      this.minimum = value;
      if (this.minimum >= this.maximum)
        this.minimum = this.maximum - 1;
      this.Invalidate();
    }
  }

  [Category("Data")]
  [Description("最大值")]
  public int Maximum
  {
    get
    {
      return this.maximum;
    }
    set
    {
      // Mirror of Minimum: with Minimum -200, setting -500 stores -199.
      this.maximum = value;
      if (this.maximum <= this.minimum)
        this.maximum = this.minimum + 1;
      this.Invalidate();
    }
  }

  [Category("Data")]
  [Description("左值")]
  public int LeftValue
  {
    get
    {
      return this.values[0];
    }
    set
    {
      // Assigning a value that clamps to the current one returns early, so no repaint or
      // notification happens.
      if (this.values[0] == Math.Min(Math.Max(value, this.minimum), (this.maximum + this.minimum) / 2))
        return;
      this.values[0] = value;
      // Clamps to Minimum and to the range midpoint. Integer division truncates toward zero, so a
      // range of -5 to 2 gives midpoint -1.
      if (this.values[0] < this.minimum)
        this.values[0] = this.minimum;
      if (this.values[0] > (this.maximum + this.minimum) / 2)
        this.values[0] = (this.maximum + this.minimum) / 2;
      // Moves the middle by the stored fraction so it keeps its relative place between the outer
      // handles.
      if (this.LimitMiddleRange)
        this.UpdateMiddleFromRatio();
      this.Invalidate();
      if (this.SuppressEvents)
        return;
      // The handler is copied to a local before the null check, so a concurrent removal cannot
      // leave it null at the call.
      TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
      if (handler == null)
        return;
      handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
    }
  }

  [Category("Data")]
  [Description("中值")]
  public int MiddleValue
  {
    get
    {
      return this.values[1];
    }
    set
    {
      // The comparison uses the same clamp as the code below, so an assignment that ends at the
      // current value returns without repaint or notification.
      if (this.values[1] == (this.LimitMiddleRange ? Math.Min(Math.Max(value, this.values[0]), this.values[2]) : Math.Min(Math.Max(value, this.minimum), this.maximum)))
        return;
      this.values[1] = value;
      if (this.LimitMiddleRange)
      {
        // With LimitMiddleRange, the middle is held between the current outer handles.
        if (this.values[1] < this.values[0])
          this.values[1] = this.values[0];
        if (this.values[1] > this.values[2])
          this.values[1] = this.values[2];
        // Stores the middle's position as a fraction of the outer span for later use by
        // UpdateMiddleFromRatio. For example, left -100, right 100, middle 50 gives 150/200 =
        // 0.75. With no span (both outer handles at the midpoint) the last fraction is kept.
        if (this.values[2] != this.values[0])
          this.middleRatio = (float) (this.values[1] - this.values[0]) / (float) (this.values[2] - this.values[0]);
      }
      else
      {
        // Without the limit, the middle may sit anywhere in Minimum to Maximum, even outside the
        // outer handles, and middleRatio is not updated.
        if (this.values[1] < this.minimum)
          this.values[1] = this.minimum;
        if (this.values[1] > this.maximum)
          this.values[1] = this.maximum;
      }
      this.Invalidate();
      if (this.SuppressEvents)
        return;
      TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
      if (handler == null)
        return;
      handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
    }
  }

  [Category("Data")]
  [Description("右值")]
  public int RightValue
  {
    get
    {
      return this.values[2];
    }
    set
    {
      // Mirror of LeftValue: the value is clamped to between the range midpoint and Maximum, and
      // an assignment that clamps to the current value returns early.
      if (this.values[2] == Math.Max(Math.Min(value, this.maximum), (this.maximum + this.minimum) / 2))
        return;
      this.values[2] = value;
      if (this.values[2] > this.maximum)
        this.values[2] = this.maximum;
      if (this.values[2] < (this.maximum + this.minimum) / 2)
        this.values[2] = (this.maximum + this.minimum) / 2;
      if (this.LimitMiddleRange)
        this.UpdateMiddleFromRatio();
      this.Invalidate();
      if (this.SuppressEvents)
        return;
      TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
      if (handler == null)
        return;
      handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
    }
  }

  [Category("Data")]
  [Description("限制中间滑块运动范围")]
  public bool LimitMiddleRange
  {
    get
    {
      return this.limitMiddleRange;
    }
    // Turning the limit on moves nothing at once. The middle is constrained at its next
    // assignment, and an outer-handle change applies the last stored middleRatio.
    set => this.limitMiddleRange = value;
  }

  /// <summary>
  /// Lock-free add: combine onto a snapshot and try to swap it in. If another thread changed the
  /// field meanwhile, CompareExchange returns that newer chain, and the loop retries with it until
  /// the swap succeeds.
  /// </summary>
  public void AddValueChangedListener(TripleSlider.TripleValueChangedHandler handler)
  {
    TripleSlider.TripleValueChangedHandler current = this.valueChanged;
    TripleSlider.TripleValueChangedHandler previous;
    do
    {
      previous = current;
      TripleSlider.TripleValueChangedHandler combined = (TripleSlider.TripleValueChangedHandler) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<TripleSlider.TripleValueChangedHandler>(ref this.valueChanged, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Same compare-and-swap loop as AddValueChangedListener. Removing a handler that is not in the
  /// chain leaves the chain unchanged.
  /// </summary>
  public void RemoveValueChangedListener(TripleSlider.TripleValueChangedHandler handler)
  {
    TripleSlider.TripleValueChangedHandler current = this.valueChanged;
    TripleSlider.TripleValueChangedHandler previous;
    do
    {
      previous = current;
      TripleSlider.TripleValueChangedHandler removed = (TripleSlider.TripleValueChangedHandler) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<TripleSlider.TripleValueChangedHandler>(ref this.valueChanged, removed, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Writes the array directly, bypassing the property clamps and middleRatio. The middle goes to
  /// the range midpoint, 0 for -200 to 200, and the outer values go to -100 and 100.
  /// </summary>
  public void ResetValues()
  {
    this.values[0] = -100;
    this.values[1] = (this.minimum + this.maximum) / 2;
    this.values[2] = 100;
    this.Invalidate();
    if (this.SuppressEvents)
      return;
    TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
    if (handler == null)
      return;
    handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
  }

  /// <summary>
  /// Recomputes the middle from the current outer handles and middleRatio; the outer-handle setters
  /// call it while LimitMiddleRange is on.
  /// </summary>
  private void UpdateMiddleFromRatio()
  {
    float left = this.values[0];
    // Adding 0.5 and flooring rounds the result, negative ones too. For left -100, right 100 and
    // ratio 0.5: -100 + 200*0.5 + 0.5 = 0.5, which becomes 0.
    this.values[1] = (int) Math.Floor(left + (float) (this.values[2] - this.values[0]) * this.middleRatio + 0.5f);
  }

  /// <summary>
  /// Returns the first handle whose drawn centre lies within 0.6 of a thumb size of the point's X;
  /// Y is ignored. Thumb size 16 gives a 9.6-pixel window on each side. Handles are tried left,
  /// middle, right, so overlapping handles resolve to the earliest.
  /// </summary>
  private TripleSlider.SliderThumb HitTest(PointF point)
  {
    float tolerance = this.thumbSize * 0.6f;
    for (TripleSlider.SliderThumb thumb = TripleSlider.SliderThumb.Left; thumb <= TripleSlider.SliderThumb.Right; ++thumb)
    {
      PointF thumbPoint = this.ValueToPoint(this.values[(int) thumb]);
      if ((double) point.X >= (double) thumbPoint.X - (double) tolerance && (double) point.X <= (double) thumbPoint.X + (double) tolerance)
        return thumb;
    }
    return TripleSlider.SliderThumb.None;
  }

  /// <summary>
  /// Maps a value linearly onto the track, inset by half a thumb at each end so a handle at either
  /// limit stays inside the control. Width 216, thumb 16, range -200 to 200, value 0: 200/400 * 200
  /// + 8 = 108.
  /// </summary>
  private PointF ValueToPoint(int value)
  {
    float size = (float) this.thumbSize;
    float half = (float) this.thumbSize / 2f;
    if (value < this.minimum)
      value = this.minimum;
    if (value > this.maximum)
      value = this.maximum;
    return new PointF((float) (value - this.minimum) / (float) (this.maximum - this.minimum) * ((float) this.Width - size) + half, half);
  }

  /// <summary>
  /// Inverse of ValueToPoint, rounded by Convert.ToInt32 (halves go to the even integer) and
  /// clamped to the range. With the numbers above, X 108 gives (100/200) * 400 - 200 = 0.
  /// </summary>
  private int PointToValue(PointF point)
  {
    float size = (float) this.thumbSize;
    float half = (float) this.thumbSize / 2f;
    int value = Convert.ToInt32(Convert.ToSingle(point.X - half) / ((float) this.Width - size) * (float) (this.maximum - this.minimum) + (float) this.minimum);
    if (value < this.minimum)
      value = this.minimum;
    if (value > this.maximum)
      value = this.maximum;
    return value;
  }

  /// <summary>
  /// Height is always replaced by thumbSize, so layout or the designer cannot change it.
  /// </summary>
  protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
  {
    base.SetBoundsCore(x, y, width, this.thumbSize, specified);
  }

  /// <summary>
  /// Draws the bar as a line half a thumb thick along the vertical centre. Each handle is then a
  /// short stroke a full thumb wide at its value's X, with the middle in orange shades and the
  /// active handle in a lighter colour. The nested try/finally blocks dispose every pen even if
  /// drawing throws.
  /// </summary>
  protected override void OnPaint(PaintEventArgs e)
  {
    base.OnPaint(e);
    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
    Pen barPen = new Pen(this.barColor, (float) (this.thumbSize / 2));
    try
    {
      Pen thumbPen = new Pen(this.thumbColor, (float) this.thumbSize);
      try
      {
        Pen activeThumbPen = new Pen(Color.GreenYellow, (float) this.thumbSize);
        try
        {
          Pen middlePen = new Pen(Color.DarkOrange, (float) this.thumbSize);
          try
          {
            Pen activeMiddlePen = new Pen(Color.Orange, (float) this.thumbSize);
            try
            {
              float margin;
              // Round caps extend each stroke by half the pen width at both ends, so the 4-pixel
              // handle strokes draw as rounded blobs and the bar gets rounded ends.
              if (this.roundedCorners)
              {
                margin = (float) this.thumbSize / 2f;
                barPen.StartCap = barPen.EndCap = thumbPen.StartCap = thumbPen.EndCap = activeThumbPen.StartCap = activeThumbPen.EndCap = middlePen.StartCap = middlePen.EndCap = activeMiddlePen.StartCap = activeMiddlePen.EndCap = LineCap.Round;
              }
              else
              {
                margin = (float) this.thumbSize / 2f;
                barPen.StartCap = barPen.EndCap = LineCap.Round;
                // In this style, handle strokes start flat and end in an arrow-anchor cap, while
                // the bar keeps round ends.
                thumbPen.StartCap = activeThumbPen.StartCap = middlePen.StartCap = activeMiddlePen.StartCap = LineCap.Flat;
                thumbPen.EndCap = activeThumbPen.EndCap = middlePen.EndCap = activeMiddlePen.EndCap = LineCap.ArrowAnchor;
              }
              e.Graphics.DrawLine(barPen, margin, (float) this.Height / 2f, (float) this.Width - margin, (float) this.Height / 2f);
              for (TripleSlider.SliderThumb thumb = TripleSlider.SliderThumb.Left; thumb <= TripleSlider.SliderThumb.Right; ++thumb)
              {
                float x = this.ValueToPoint(this.values[(int) thumb]).X;
                if ((double) x < (double) margin)
                  x = margin;
                if ((double) x > (double) this.Width - (double) margin)
                  x = (float) this.Width - margin;
                if (thumb == TripleSlider.SliderThumb.Middle)
                {
                  // Each stroke runs from 2 pixels below to 2 pixels above the centre line; the
                  // pen width gives its horizontal thickness.
                  if (this.activeThumb == TripleSlider.SliderThumb.Middle)
                    e.Graphics.DrawLine(activeMiddlePen, x, (float) this.Height / 2f + 2f, x, (float) this.Height / 2f - 2f);
                  else
                    e.Graphics.DrawLine(middlePen, x, (float) this.Height / 2f + 2f, x, (float) this.Height / 2f - 2f);
                }
                else if (this.activeThumb == thumb)
                  e.Graphics.DrawLine(activeThumbPen, x, (float) this.Height / 2f + 2f, x, (float) this.Height / 2f - 2f);
                else
                  e.Graphics.DrawLine(thumbPen, x, (float) this.Height / 2f + 2f, x, (float) this.Height / 2f - 2f);
              }
            }
            finally
            {
              activeMiddlePen?.Dispose();
            }
          }
          finally
          {
            middlePen?.Dispose();
          }
        }
        finally
        {
          activeThumbPen?.Dispose();
        }
      }
      finally
      {
        thumbPen?.Dispose();
      }
    }
    finally
    {
      barPen?.Dispose();
    }
  }

  /// <summary>
  /// A press away from every handle selects None and clears the previous highlight. No notification
  /// is sent here.
  /// </summary>
  protected override void OnMouseDown(MouseEventArgs e)
  {
    base.OnMouseDown(e);
    this.mouseState = MouseState.Down;
    this.activeThumb = this.HitTest(e.Location);
    if (this.activeThumb != TripleSlider.SliderThumb.None)
      this.dragging = true;
    this.Invalidate();
  }

  /// <summary>
  /// mouseState becomes Move on every move, even when not dragging.
  /// </summary>
  protected override void OnMouseMove(MouseEventArgs e)
  {
    base.OnMouseMove(e);
    this.mouseState = MouseState.Move;
    if (!this.dragging || this.activeThumb == TripleSlider.SliderThumb.None)
      return;
    // The value goes through the matching property, so its clamping and LimitMiddleRange rules
    // apply.
    int value = this.PointToValue(e.Location);
    switch (this.activeThumb)
    {
      case TripleSlider.SliderThumb.Left:
        this.LeftValue = value;
        break;
      case TripleSlider.SliderThumb.Middle:
        this.MiddleValue = value;
        break;
      case TripleSlider.SliderThumb.Right:
        this.RightValue = value;
        break;
    }
    this.Invalidate();
    if (this.SuppressEvents)
      return;
    TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
    if (handler == null)
      return;
    handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
  }

  /// <summary>
  /// Ends a drag but keeps activeThumb, so the wheel still acts on that handle. Listeners get a
  /// notification carrying the Up state.
  /// </summary>
  protected override void OnMouseUp(MouseEventArgs e)
  {
    base.OnMouseUp(e);
    this.mouseState = MouseState.Up;
    this.dragging = false;
    this.Invalidate();
    if (this.SuppressEvents)
      return;
    TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
    if (handler == null)
      return;
    handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
  }

  /// <summary>
  /// Steps the selected handle by one per wheel event, whatever the size of Delta; with None
  /// selected, the middle moves. The ++ and -- operators read the property and assign through its
  /// setter, so clamping applies.
  /// </summary>
  protected override void OnMouseWheel(MouseEventArgs e)
  {
    base.OnMouseWheel(e);
    this.mouseState = MouseState.Wheel;
    if (e.Delta > 0)
    {
      switch (this.activeThumb)
      {
        case TripleSlider.SliderThumb.Left:
          ++this.LeftValue;
          break;
        case TripleSlider.SliderThumb.None:
        case TripleSlider.SliderThumb.Middle:
          ++this.MiddleValue;
          break;
        case TripleSlider.SliderThumb.Right:
          ++this.RightValue;
          break;
      }
    }
    else
    {
      switch (this.activeThumb)
      {
        case TripleSlider.SliderThumb.Left:
          --this.LeftValue;
          break;
        case TripleSlider.SliderThumb.None:
        case TripleSlider.SliderThumb.Middle:
          --this.MiddleValue;
          break;
        case TripleSlider.SliderThumb.Right:
          --this.RightValue;
          break;
      }
    }
    this.Invalidate();
    if (this.SuppressEvents)
      return;
    TripleSlider.TripleValueChangedHandler handler = this.valueChanged;
    if (handler == null)
      return;
    handler(this, new TripleValueChangedEventArgs(this.values[0], this.values[1], this.values[2], this.mouseState));
  }

  /// <summary>
  /// Enter and leave only record the state for later notifications; they cause no repaint or
  /// notification.
  /// </summary>
  protected override void OnMouseEnter(EventArgs e)
  {
    base.OnMouseEnter(e);
    this.mouseState = MouseState.Enter;
  }

  protected override void OnMouseLeave(EventArgs e)
  {
    base.OnMouseLeave(e);
    this.mouseState = MouseState.Leave;
  }

  /// <summary>
  /// Signature for listeners added through AddValueChangedListener. The args carry the left, middle
  /// and right values and the mouse state at the time of the call.
  /// </summary>
  public delegate void TripleValueChangedHandler(object sender, TripleValueChangedEventArgs e);
}
