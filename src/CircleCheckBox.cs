/*
 * Draws a check box with a rounded square mark, using colors from the current theme instead of the
 * system rendering. Mouse, focus and keyboard handlers drive one press state (normal, hover,
 * pressed) through SetPressState. OnPaint combines that state with Enabled, Focused and Checked to
 * pick the border, fill, tick and text colors. A space-bar press sets spaceDown, and while it is
 * set the mouse handlers leave the state alone, so pointer movement can't undo a keyboard press.
 * The non-browsable read-only properties either pass through base values or report false, and are
 * kept out of the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CircleCheckBox : CheckBox {
    /// <summary>
    /// Current visual state read by OnPaint; changed only through SetPressState, which repaints on
    /// each real change.
    /// </summary>
    private PressState pressState;
    /// <summary>
    /// True from a space key-down until the matching key-up or a loss of focus; the mouse handlers
    /// return early while it holds.
    /// </summary>
    private bool spaceDown;
    /// <summary>
    /// When true, OnPaint fills with the control's own BackColor instead of the theme's primary
    /// background; set through SetUseBackColor.
    /// </summary>
    private bool useBackColor;
    
    public CircleCheckBox() {
        // UserPaint hands all drawing to OnPaint, double buffering avoids flicker, and
        // ResizeRedraw repaints the whole control on resize because the mark is centered on the
        // height.
        SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer |
                 ControlStyles.SupportsTransparentBackColor |
                 ControlStyles.ResizeRedraw, true);
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Appearance AppearanceStyle {
        get { return base.Appearance; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EllipsisEnabled {
        get { return base.AutoEllipsis; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Image BackImage {
        get { return base.BackgroundImage; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ImageLayout BackImageLayoutMode {
        get { return base.BackgroundImageLayout; }
    }

    /// <summary>
    /// Has the same name as the base member, so through this type it always reads false, whatever
    /// the base setting holds.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool UseCompatibleTextRendering {
        get { return false; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FlatStyle FlatStyleMode {
        get { return base.FlatStyle; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Image DisplayImage {
        get { return base.Image; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ContentAlignment ImageAlignment {
        get { return base.ImageAlign; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int ImageIndexValue {
        get { return base.ImageIndex; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ImageKeyName {
        get { return base.ImageKey; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ImageList ImageListSource {
        get { return base.ImageList; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ContentAlignment TextAlignment {
        get { return base.TextAlign; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TextImageRelation TextImageLayout {
        get { return base.TextImageRelation; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ThreeStateEnabled {
        get { return base.ThreeState; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ReservedFlagB {
        get { return false; }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ReservedFlagG {
        get { return false; }
    }
    
    public bool GetUseBackColor() {
        return this.useBackColor;
    }

    public void SetUseBackColor(bool value) {
        this.useBackColor = value;
    }
    
    /// <summary>
    /// Invalidates only when the state actually changes, so a stream of mouse moves with the same
    /// outcome causes no extra paints.
    /// </summary>
    private void SetPressState(PressState state) {
        if (this.pressState != state) {
            this.pressState = state;
            base.Invalidate();
        }
    }
    
    protected override void OnMouseMove(MouseEventArgs e) {
        base.OnMouseMove(e);
        if (this.spaceDown) {
            return;
        }
        
        // Holding the left button inside the bounds shows pressed, and dragging it outside drops
        // back to hover; with no left button the pointer is simply over the control, which gives
        // hover.
        if (e.Button == MouseButtons.Left) {
            if (base.ClientRectangle.Contains(e.Location)) {
                this.SetPressState(PressState.Pressed);
            } else {
                this.SetPressState(PressState.Hover);
            }
        } else {
            this.SetPressState(PressState.Hover);
        }
    }
    
    protected override void OnMouseDown(MouseEventArgs e) {
        base.OnMouseDown(e);
        
        if (!base.ClientRectangle.Contains(e.Location)) {
            return;
        }
        
        this.SetPressState(PressState.Pressed);
    }
    
    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);
        if (this.spaceDown) {
            return;
        }
        
        // Release always returns to normal, even with the pointer still over the control; the next
        // mouse move restores hover.
        this.SetPressState(PressState.Normal);
    }
    
    protected override void OnMouseLeave(EventArgs e) {
        base.OnMouseLeave(e);
        if (this.spaceDown) {
            return;
        }
        
        this.SetPressState(PressState.Normal);
    }
    
    /// <summary>
    /// If capture is lost while the pointer is outside, this clears a pressed or hover look that
    /// would otherwise stay until the next mouse event reaches the control.
    /// </summary>
    protected override void OnMouseCaptureChanged(EventArgs e) {
        base.OnMouseCaptureChanged(e);
        if (this.spaceDown) {
            return;
        }
        
        Point cursor = base.PointToClient(Cursor.Position);
        if (!base.ClientRectangle.Contains(cursor)) {
            this.SetPressState(PressState.Normal);
        }
    }
    
    protected override void OnGotFocus(EventArgs e) {
        base.OnGotFocus(e);
        // Repaints so that OnPaint can show the focus border color.
        base.Invalidate();
    }
    
    protected override void OnLostFocus(EventArgs e) {
        base.OnLostFocus(e);
        // Clears the keyboard press, since its key-up won't arrive once focus is gone. The pointer
        // position then decides between hover and normal.
        this.spaceDown = false;
        
        Point cursor = base.PointToClient(Cursor.Position);
        if (!base.ClientRectangle.Contains(cursor)) {
            this.SetPressState(PressState.Normal);
        } else {
            this.SetPressState(PressState.Hover);
        }
    }
    
    protected override void OnKeyDown(KeyEventArgs e) {
        base.OnKeyDown(e);
        
        // Only space counts as a press; other keys get the base handling alone.
        if (e.KeyCode == Keys.Space) {
            this.spaceDown = true;
            this.SetPressState(PressState.Pressed);
        }
    }
    
    protected override void OnKeyUp(KeyEventArgs e) {
        base.OnKeyUp(e);
        if (e.KeyCode != Keys.Space) {
            return;
        }
        
        this.spaceDown = false;
        
        // Once the keyboard press ends, the pointer position decides between hover and normal, as
        // in OnLostFocus.
        Point cursor = base.PointToClient(Cursor.Position);
        if (!base.ClientRectangle.Contains(cursor)) {
            this.SetPressState(PressState.Normal);
        } else {
            this.SetPressState(PressState.Hover);
        }
    }
    
    protected override void OnPaint(PaintEventArgs e) {
        Graphics graphics = e.Graphics;
        Rectangle bounds = new Rectangle(0, 0, base.ClientSize.Width, base.ClientSize.Height);
        // Side length of the square mark in pixels; it also sets the text's left offset.
        int size = ThemeProvider.Current().GetMetrics().IconSize();
        
        Color textColor = ThemeProvider.Current().GetPalette().BorderColor();
        Color borderColor = ThemeProvider.Current().GetPalette().BorderColor();
        // When enabled, pressed gives ActiveControl and overrides focus, hover gives the dark
        // accent border, and focus alone also gives the dark accent border. When disabled, the
        // text turns grey and the border uses ActiveControl whatever the state.
        if (base.Enabled) {
            if (this.Focused) {
                borderColor = ThemeProvider.Current().GetPalette().DarkAccentBorder();
            }
            if (this.pressState == PressState.Hover) {
                borderColor = ThemeProvider.Current().GetPalette().DarkAccentBorder();
            } else {
                if (this.pressState == PressState.Pressed) {
                    borderColor = ThemeProvider.Current().GetPalette().ActiveControl();
                }
            }
        } else {
            textColor = ThemeProvider.Current().GetPalette().DarkGreySelection();
            borderColor = ThemeProvider.Current().GetPalette().ActiveControl();
        }
        
        Color background = this.GetUseBackColor() ? this.BackColor : ThemeProvider.Current().GetPalette().PrimaryBackground();
        using (GraphicsScope scope = new GraphicsScope(graphics)) {
            using (SolidBrush backBrush = new SolidBrush(background)) {
                graphics.FillRectangle(backBrush, bounds);
            }

            using (Pen pen = new Pen(borderColor)) {
                // Centers the mark vertically with integer division. For a height of 25 and size
                // 16, (25 - 16) / 2 is 4, the +0.5 makes 4.5, and the cast gives 4.
                Rectangle check = new Rectangle(0, (int)((bounds.Height - size) / 2 + 0.5), size, size);
                // Antialiasing is on only for the rounded outline and is switched off again before
                // the fill, tick image and text.
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using System.Drawing.Drawing2D.GraphicsPath outline = RoundedPaths.Create(check, 5);
                graphics.DrawPath(pen, outline);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                if (base.Checked) {
                    using (SolidBrush fillBrush = new SolidBrush(ThemeProvider.Current().GetPalette().LightAccentBorder())) {
                        using System.Drawing.Drawing2D.GraphicsPath fill = RoundedPaths.Create(new Rectangle(1, bounds.Height / 2 - size / 2 + 1, size - 1, size - 1), 2);
                        // The fill sits one pixel inside the outline: with height 24 and size 16
                        // the outline starts at y 4, and the fill starts at y 5 and is 15 by 15.
                        graphics.FillPath(fillBrush, fill);
                        // The tick covers the full mark size from x 1, at the outline's y (4 for
                        // height 24 and size 16).
                        Rectangle tickBounds = new Rectangle(1, bounds.Height / 2 - size / 2, size, size);
                        // The tick image is chosen by the theme's kind.
                        if (ThemeProvider.Current().Mode == ThemeKind.Light) {
                            // A light theme gets the dark tick and any other mode the light one,
                            // so the tick contrasts with the background.
                            graphics.DrawImage(CheckImages.Dark(), tickBounds);
                        } else {
                            graphics.DrawImage(CheckImages.Light(), tickBounds);
                        }
                    }
                }
            }

            using (SolidBrush textBrush = new SolidBrush(textColor)) {
                using StringFormat format = new StringFormat() {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near
                };
                
                // Text starts four pixels right of the mark (x 20 for size 16); the format centers
                // it vertically and aligns it left.
                Rectangle textBounds = new Rectangle(size + 4, 1, bounds.Width - size, bounds.Height);
                graphics.DrawString(this.Text, this.Font, textBrush, textBounds, format);
            }
        }
    }
}
