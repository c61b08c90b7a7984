/// <summary>
/// A control whose content can be larger than itself: it keeps a content size and a scroll
/// position, shows scroll bars as needed, and reports the view and the mouse in content
/// coordinates.
/// </summary>
public abstract class ControlCore : Control
{
    private readonly VScrollBar vScrollBar = new VScrollBar { Visible = false, TabStop = false };
    private readonly HScrollBar hScrollBar = new HScrollBar { Visible = false, TabStop = false };
    private Size contentSize;
    private Point scroll;
    private int scrollStep = 1;

    protected ControlCore()
    {
        SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                 ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        vScrollBar.ValueChanged += (sender, e) => VScrollTo(vScrollBar.Value);
        hScrollBar.ValueChanged += (sender, e) => HScrollTo(hScrollBar.Value);
        Controls.Add(vScrollBar);
        Controls.Add(hScrollBar);
    }

    /// <summary>
    /// The most pixels the view scrolls per mouse move while a drag is held past its top or bottom.
    /// </summary>
    public int MaxDragScrollStep { get; set; } = 20;

    public int ScrollStep
    {
        get => scrollStep;
        set
        {
            scrollStep = Math.Max(1, value);
            vScrollBar.SmallChange = scrollStep;
            hScrollBar.SmallChange = scrollStep;
        }
    }

    public Size ContentSize
    {
        get => contentSize;
        set
        {
            if (contentSize == value) return;
            contentSize = value;
            UpdateScrollBars();
        }
    }

    /// <summary>
    /// The visible part of the content, in content coordinates.
    /// </summary>
    public Rectangle Viewport => new Rectangle(scroll, ViewSize);

    /// <summary>
    /// The mouse pointer in content coordinates.
    /// </summary>
    public Point MouseLocation
    {
        get
        {
            var p = PointToClient(MousePosition);
            p.Offset(scroll);
            return p;
        }
    }

    public bool IsDragging { get; private set; }

    private Size ViewSize => new Size(
        ClientSize.Width - (vScrollBar.Visible ? vScrollBar.Width : 0),
        ClientSize.Height - (hScrollBar.Visible ? hScrollBar.Height : 0));

    public void VScrollTo(int y)
    {
        y = Math.Max(0, Math.Min(y, contentSize.Height - ViewSize.Height));
        if (y == scroll.Y) return;
        scroll.Y = y;
        if (vScrollBar.Visible) vScrollBar.Value = y;
        Invalidate();
    }

    public void HScrollTo(int x)
    {
        x = Math.Max(0, Math.Min(x, contentSize.Width - ViewSize.Width));
        if (x == scroll.X) return;
        scroll.X = x;
        if (hScrollBar.Visible) hScrollBar.Value = x;
        Invalidate();
    }

    protected virtual void BeginDrag()
    {
        IsDragging = true;
        Capture = true;
    }

    protected virtual void CancelDrag()
    {
        IsDragging = false;
        Capture = false;
    }

    protected override bool IsInputKey(Keys keyData)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Up:
            case Keys.Down:
            case Keys.Left:
            case Keys.Right:
                return true;
        }
        return base.IsInputKey(keyData);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        VScrollTo(scroll.Y - e.Delta / 120 * ScrollStep * 3);
        base.OnMouseWheel(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (IsDragging)
        {
            if (e.Y < 0)
                VScrollTo(scroll.Y - Math.Min(MaxDragScrollStep, -e.Y));
            else if (e.Y > ViewSize.Height)
                VScrollTo(scroll.Y + Math.Min(MaxDragScrollStep, e.Y - ViewSize.Height));
        }
        base.OnMouseMove(e);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        UpdateScrollBars();
    }

    private void UpdateScrollBars()
    {
        var client = ClientSize;
        int barWidth = SystemInformation.VerticalScrollBarWidth, barHeight = SystemInformation.HorizontalScrollBarHeight;
        bool vertical = contentSize.Height > client.Height;
        bool horizontal = contentSize.Width > client.Width - (vertical ? barWidth : 0);
        vertical = vertical || (horizontal && contentSize.Height > client.Height - barHeight);
        int width = Math.Max(0, client.Width - (vertical ? barWidth : 0));
        int height = Math.Max(0, client.Height - (horizontal ? barHeight : 0));

        scroll = new Point(
            horizontal ? Math.Max(0, Math.Min(scroll.X, contentSize.Width - width)) : 0,
            vertical ? Math.Max(0, Math.Min(scroll.Y, contentSize.Height - height)) : 0);

        SetBar(vScrollBar, vertical, new Rectangle(width, 0, barWidth, height), contentSize.Height, height, scroll.Y);
        SetBar(hScrollBar, horizontal, new Rectangle(0, height, width, barHeight), contentSize.Width, width, scroll.X);
        Invalidate();
    }

    private static void SetBar(System.Windows.Forms.ScrollBar bar, bool visible, Rectangle bounds, int content, int view, int value)
    {
        if (visible)
        {
            bar.Bounds = bounds;
            bar.Maximum = Math.Max(0, content - 1);
            bar.LargeChange = Math.Max(1, view);
            bar.Value = value;
        }
        bar.Visible = visible;
    }
}

/// <summary>
/// A ControlCore that paints its content through PaintContent, in content coordinates, over the
/// theme's background.
/// </summary>
public abstract class CustomPaintControl : ControlCore
{
    protected abstract void PaintContent(Graphics g);

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        using var brush = new SolidBrush(ThemeProvider.Current().GetPalette().ControlBackground());
        e.Graphics.FillRectangle(brush, ClientRectangle);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        using (new GraphicsScope(e.Graphics))
        {
            var view = Viewport;
            e.Graphics.SetClip(new Rectangle(Point.Empty, view.Size));
            e.Graphics.TranslateTransform(-view.X, -view.Y);
            PaintContent(e.Graphics);
        }
        base.OnPaint(e);
    }
}
