/*
 * A horizontal slider control whose integer value stays between MinValue and MaxValue. Painting
 * maps the value to a thumb x position through UpdateThumbPosition. Mouse presses and drags map
 * the pointer x back to a value through UpdateValueFromPosition, the inverse over the same track
 * width. Changes reach a handler chain managed by AddValueChanged and RemoveValueChanged, each
 * call carrying the value and the last recorded mouse state, and the public suppressEvents field
 * silences them. The control's height is pinned to the thumb size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

[ToolboxBitmap(typeof(Button))]
[DefaultEvent("SingelValueChanged")]
public sealed class ValueSlider : Control {
    private int minValue;
    private int currentValue;
    /// <summary>
    /// When true, changes from Value, mouse move, mouse up and the wheel still update the value and
    /// repaint but notify no handler.
    /// </summary>
    public bool suppressEvents;
    private ValueChangedHandler valueChanged;
    /// <summary>
    /// Set by a mouse press and cleared on release. Mouse moves change the value only while it is
    /// set, and wheel changes go unreported during that time.
    /// </summary>
    private bool dragging;
    private Color barColor = Color.FromArgb(128, 255, 128);
    private Color thumbColor = Color.FromArgb(0, 192, 0);
    private bool roundedCorners = true;
    private int thumbSize = 16;
    private int maxValue = 100;
    /// <summary>
    /// Kind of the last pointer event, passed in every ValueChangedEventArgs, so a value set from
    /// code reports whatever state the mouse last left.
    /// </summary>
    private MouseState mouseState = MouseState.Leave;
    /// <summary>
    /// Thumb center in pixels; set from the pointer during presses and drags, and recomputed from
    /// the value on every paint.
    /// </summary>
    private PointF thumbPosition = Point.Empty;
    
    public ValueSlider() {
        DoubleBuffered = true;
        base.CreateControl();
    }

    [Category("外观")]
    [Description("背景条颜色")]
    public Color BarColor {
        get { return this.barColor; }
        set {
            this.barColor = value;
            Invalidate();
        }
    }
    
    [Category("外观")]
    [Description("滑块颜色")]
    public Color ThumbColor {
        get { return this.thumbColor; }
        set {
            this.thumbColor = value;
            Invalidate();
        }
    }
    
    [Category("外观")]
    [Description("是否是圆角\r\n默认：是")]
    public bool RoundedCorners {
        get { return this.roundedCorners; }
        set {
            this.roundedCorners = value;
            Invalidate();
        }
    }
    
    [Category("外观")]
    [Description(" 滑块大小")]
    public int ThumbSize {
        get { return this.thumbSize; }
        set {
            // Kept at least 1; the control's height follows it only at the next bounds change,
            // through SetBoundsCore.
            this.thumbSize = value;
            if (thumbSize < 1) {
                this.thumbSize = 1;
            }
        }
    }
    
    [Category("Data")]
    [Description("最小值<para>范围：大于等于0</para>")]
    public int MinValue {
        get { return this.minValue; }
        set {
            // Kept below MaxValue and at or above 0: with MaxValue 100, setting 150 stores 99 and
            // setting -5 stores 0. The current value isn't re-clamped here; UpdateThumbPosition
            // does that on the next paint, without raising the event.
            this.minValue = value;
            if (this.minValue >= this.maxValue) {
                this.minValue = this.maxValue - 1;
            }
            if (this.minValue < 0) {
                this.minValue = 0;
            }
            
            Invalidate();
        }
    }
    
    [Category("Data")]
    [Description("最大值")]
    public int MaxValue {
        get { return this.maxValue; }
        set {
            // Kept above MinValue: with MinValue 0, setting 0 stores 1. Together with the MinValue
            // rule this keeps MaxValue - MinValue at least 1, so the position math never divides
            // by zero.
            this.maxValue = value;
            if (this.maxValue <= this.minValue) {
                this.maxValue = this.minValue + 1;
            }
            
            Invalidate();
        }
    }

    [Category("Data")]
    [Description("当前值")]
    public int Value {
        get { return this.currentValue; }
        set {
            // Compares the input as clamped, so setting 150 twice with max 100 raises the event
            // only the first time.
            if (this.currentValue == Math.Min(Math.Max(value, this.minValue), this.maxValue)) {
                return;
            }
            this.currentValue = value;
            if (this.currentValue < minValue) {
                this.currentValue = this.minValue;
            }
            if (this.currentValue > this.maxValue) {
                this.currentValue = this.maxValue;
            }

            Invalidate();

            // event
            if (!this.suppressEvents) {
                // The event carries the clamped value, not the raw input.
                this.valueChanged?.Invoke(this, new ValueChangedEventArgs(this.currentValue, this.mouseState));
            }
        }
    }
    
    public void AddValueChanged(ValueChangedHandler handler) {
        // Builds a combined chain from a snapshot and swaps it in only if the field still holds
        // that snapshot; otherwise it retries with the newer chain, so concurrent adds and removes
        // aren't lost.
        ValueChangedHandler current = this.valueChanged;
        ValueChangedHandler previous;
        do {
            previous = current;
            ValueChangedHandler combined = (ValueChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.valueChanged, combined, previous);
        } while (current != previous);
    }
    
    public void RemoveValueChanged(ValueChangedHandler handler) {
        ValueChangedHandler current = this.valueChanged;
        ValueChangedHandler previous;
        do {
            previous = current;
            // Removing a handler that isn't in the chain leaves it unchanged; removing the last
            // one leaves the field null, which the ?.Invoke calls skip.
            ValueChangedHandler remaining = (ValueChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.valueChanged, remaining, previous);
        } while (current != previous);
    }

    private void UpdateThumbPosition() {
        float half = 0f;
        float size = 0f;
        // With rounded corners, half a thumb stays free at each end, so the thumb center runs from
        // thumbSize / 2 to Width - thumbSize / 2; without them it runs from 0 to Width.
        if (this.roundedCorners) {
            size = this.thumbSize;
            half = this.thumbSize / 2f;
        }
        
        if (this.currentValue < this.minValue) {
            this.currentValue = this.minValue;
        }
        if (this.currentValue > maxValue) {
            this.currentValue = this.maxValue;
        }
        
        // With MinValue 0, MaxValue 100, value 50, Width 216, thumbSize 16 and rounded corners: 50
        // / 100 * (216 - 16) + 8 = 108.
        float thumbX = Convert.ToSingle((this.currentValue - this.minValue)) / (this.maxValue - this.minValue) * (base.Width - size) +
                   half;
        this.thumbPosition = new PointF(thumbX, half);
    }
    
    private void UpdateValueFromPosition() {
        float half = 0f;
        float size = 0f;
        if (this.roundedCorners) {
            size = this.thumbSize;
            half = this.thumbSize / 2f;
        }
        
        // With Width 216, thumbSize 16 and rounded corners, x 60 gives (60 - 8) / 200 = 0.26 and a
        // value of 26. Clicks beyond the track ends give fractions below 0 or above 1, which the
        // clamps below bring back into range.
        float fraction = Convert.ToSingle(this.thumbPosition.X - half) / (base.Width - size);
        // Convert.ToInt32 on a float rounds to the nearest value, ties to even, rather than
        // truncating.
        this.currentValue = Convert.ToInt32(fraction * (this.maxValue - this.minValue) + this.minValue);
        if (this.currentValue < this.minValue) {
            this.currentValue = this.minValue;
        }
        if (this.currentValue > this.maxValue) {
            this.currentValue = this.maxValue;
        }
    }
    
    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
        // Ignores the requested height and always uses thumbSize, so layout can't make the control
        // taller or shorter than the thumb.
        base.SetBoundsCore(x, y, width, this.thumbSize, specified);
    }
    
    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        // Recomputes the thumb from the value on each paint, which also clamps the value into
        // range.
        this.UpdateThumbPosition();
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

        // The track pen is half the thumb size by integer division: 16 gives 8, 15 gives 7.
        using (Pen trackPen = new Pen(this.barColor, (float)(thumbSize / 2))) {
            using (Pen thumbPen = new Pen(this.thumbColor, (float)this.thumbSize)) {
                // Both branches use half a thumb as the margin; it insets the track ends and
                // bounds the thumb's drawn x.
                float margin = 0f;
                if (this.roundedCorners) {
                    margin = this.thumbSize / 2f;
                    trackPen.StartCap = LineCap.Round;
                    trackPen.EndCap = LineCap.Round;
                    thumbPen.StartCap = LineCap.Round;
                    thumbPen.EndCap = LineCap.Round;
                } else {
                    margin = this.thumbSize / 2f;
                    trackPen.StartCap = LineCap.Round;
                    trackPen.EndCap = LineCap.Round;
                    thumbPen.StartCap = LineCap.ArrowAnchor;
                    thumbPen.EndCap = LineCap.Flat;
                }

                float x = 0f;
                e.Graphics.DrawLine(trackPen, margin, base.Height / 2f, base.Width - margin, base.Height / 2f);
                x = this.thumbPosition.X;
                // Keeps the whole thumb visible at the ends. Without rounded corners the values
                // map to x 0 through Width, so the thumb stops at the margin near both ends.
                if (x < margin) {
                    x = margin;
                }
                if (x > base.Width - margin) {
                    x = base.Width - margin;
                }
                if (this.roundedCorners) {
                    // A one-pixel line drawn with round caps at thumbSize width paints a dot about
                    // thumbSize across.
                    e.Graphics.DrawLine(thumbPen, x - 1f, base.Height / 2f - 1f, x, base.Height / 2f - 1f);
                } else {
                    // Without rounded corners the thumb is a short vertical stroke from 2 px below
                    // center to 2 px above it, with an arrow cap at its lower start and a flat
                    // upper end.
                    e.Graphics.DrawLine(thumbPen, x, base.Height / 2f + 2, x, base.Height / 2f - 2);
                }
            }
        }
    }
    
    protected override void OnMouseDown(MouseEventArgs e) {
        base.OnMouseDown(e);
        // A press moves the thumb to the pointer and sets the value at once but raises no event;
        // listeners first hear of it on a move or on release.
        this.mouseState = MouseState.Down;
        
        this.thumbPosition = e.Location;
        this.UpdateValueFromPosition();
        this.dragging = true;
        
        Invalidate();
    }
    
    protected override void OnMouseMove(MouseEventArgs e) {
        base.OnMouseMove(e);
        if (!this.dragging) {
            return;
        }
        
        this.mouseState = MouseState.Move;
        
        this.thumbPosition = e.Location;
        this.UpdateValueFromPosition();
        
        Invalidate();
        if (!this.suppressEvents) {
            this.valueChanged?.Invoke(this, new ValueChangedEventArgs(this.currentValue, this.mouseState));
        }
    }
    
    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);
        this.mouseState = MouseState.Up;
        
        this.dragging = false;
        // Recomputes from the last press or move position, not the release point, and notifies
        // even if the value didn't change.
        this.UpdateValueFromPosition();
        Invalidate();
        if (!this.suppressEvents) {
            this.valueChanged?.Invoke(this, new ValueChangedEventArgs(this.currentValue, this.mouseState));
        }
    }
    
    protected override void OnMouseWheel(MouseEventArgs e) {
        base.OnMouseWheel(e);
        this.mouseState = MouseState.Wheel;
        
        // Steps by one per wheel message, whatever the size of the delta. UpdateThumbPosition
        // clamps the result, so wheeling past MaxValue stays at MaxValue yet still notifies.
        if (e.Delta > 0) {
            currentValue += 1;
        } else {
            currentValue -= 1;
        }
        
        this.UpdateThumbPosition();
        Invalidate();
        // Wheel changes during a drag repaint but aren't reported.
        if (dragging || suppressEvents) {
            return;
        }
        
        this.valueChanged?.Invoke(this, new ValueChangedEventArgs(this.currentValue, this.mouseState));
    }
    
    protected override void OnMouseEnter(EventArgs e) {
        base.OnMouseEnter(e);
        // Enter and leave only record the state; no repaint or event follows.
        this.mouseState = MouseState.Enter;
    }
    
    protected override void OnMouseLeave(EventArgs e) {
        base.OnMouseLeave(e);
        this.mouseState = MouseState.Leave;
    }

    public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);
}
