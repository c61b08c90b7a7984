/*
 * Scrollable viewport control with a vertical and a horizontal scroll bar along its right and
 * bottom edges, reporting which part of a larger content area is shown. Resizing or setting
 * ContentSize runs UpdateLayout, which sizes the bars, decides which ones are needed and
 * recomputes VisibleArea, while scrolling recomputes VisibleArea alone. Each VisibleArea change
 * raises the viewport handlers and invalidates the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

[ToolboxItem(false)]
public sealed class ScrollableView: Card {
    private EventHandler? viewportChanged;
    private EventHandler? contentSizeChanged;
    protected readonly ScrollBar VerticalScrollBar;
    protected readonly ScrollBar HorizontalScrollBar;
    private Size viewportSize;
    private Size contentSize;
    private Rectangle visibleArea;

    public ScrollableView() {
        BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
        base.DefaultZone = DockZone.Bottom;
        VerticalScrollBar = new ScrollBar { Direction = ScrollDirection.Vertical };
        HorizontalScrollBar = new ScrollBar { Direction = ScrollDirection.Horizontal };
        // Both bars start with a zero range, so they stay inactive until a content size is set.
        foreach (ScrollBar bar in new[] { VerticalScrollBar, HorizontalScrollBar }) {
            bar.BackColor = ThemeProvider.Current().GetPalette().LightText();
            bar.Minimum = 0;
            bar.Maximum = 0;
            bar.AddScrolled(new EventHandler<IndexEventArgs>((sender, e) => UpdateVisibleArea()));
            Controls.Add(bar);
        }
        SizeChanged += (sender, e) => UpdateLayout();
    }

    /// <summary>
    /// Retries the compare-and-swap until no other thread has replaced the handler list between the
    /// read and the write, so concurrent subscriptions are not lost.
    /// </summary>
    public void AddViewportChanged(EventHandler handler) {
        EventHandler? original, current = viewportChanged;
        do {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref viewportChanged, combined, original);
        } while (current != original);
    }

    public void RemoveViewportChanged(EventHandler handler) {
        EventHandler? original, current = viewportChanged;
        do {
            original = current;
            EventHandler reduced = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref viewportChanged, reduced, original);
        } while (current != original);
    }

    public void AddContentSizeChanged(EventHandler handler) {
        EventHandler? original, current = contentSizeChanged;
        do {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref contentSizeChanged, combined, original);
        } while (current != original);
    }

    public void RemoveContentSizeChanged(EventHandler handler) {
        EventHandler? original, current = contentSizeChanged;
        do {
            original = current;
            EventHandler reduced = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref contentSizeChanged, reduced, original);
        } while (current != original);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size ContentSize {
        get => contentSize;
        // Layout runs before the handlers fire, so they already see the new ranges and
        // VisibleArea. Outside design mode, the viewport handlers fire first. Handlers receive
        // null as their event args.
        set {
            contentSize = value;
            UpdateLayout();
            var handler = contentSizeChanged;
            handler?.Invoke(this, null!);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Rectangle VisibleArea {
        get => visibleArea;
        // Raises the handlers on every assignment, even when the rectangle is unchanged.
        private set {
            visibleArea = value;
            var handler = viewportChanged;
            handler?.Invoke(this, null!);
        }
    }

    private void UpdateLayout() {
        Size size;
        if (VerticalScrollBar.Maximum != (size = ContentSize).Height) {
            VerticalScrollBar.Maximum = size.Height;
        }
        if (HorizontalScrollBar.Maximum != (size = ContentSize).Width) {
            HorizontalScrollBar.Maximum = size.Width;
        }
        int barThickness = ThemeProvider.Current().GetMetrics().ScrollbarWidth();
        // Bars first span the full client edge; they are shortened further down once it is known
        // whether both are shown, so that they do not overlap in the corner.
        VerticalScrollBar.Location = new Point(base.ClientSize.Width - barThickness, 0);
        VerticalScrollBar.Size = new Size(barThickness, base.ClientSize.Height);
        HorizontalScrollBar.Location = new Point(0, base.ClientSize.Height - barThickness);
        HorizontalScrollBar.Size = new Size(base.ClientSize.Width, barThickness);
        if (base.DesignMode) {
            return;
        }
             
        // Two passes are needed because showing one bar shrinks the viewport and can make the
        // other necessary. Example with 10-pixel bars, a 100x100 client, content of 95x120 and
        // neither bar active at first: pass one gives a 100x100 viewport, so only the vertical bar
        // turns on; pass two gives a 90x100 viewport, and since 90 < 95 the horizontal bar turns
        // on too.
        UpdateViewportSize();
        UpdateScrollBarState();
        UpdateViewportSize();
        UpdateScrollBarState();
        if (VerticalScrollBar.IsActive()) {
            HorizontalScrollBar.Width -= barThickness;
        }
        if (HorizontalScrollBar.IsActive()) {
            VerticalScrollBar.Height -= barThickness;
        }
        VerticalScrollBar.PageSize = viewportSize.Height;
        HorizontalScrollBar.PageSize = viewportSize.Width;
        UpdateVisibleArea();
    }

    private void UpdateScrollBarState() {
        Size size;
        // A bar is enabled and shown only while the content is larger than the viewport along its
        // axis; equal sizes need no scrolling.
        VerticalScrollBar.Enabled = viewportSize.Height < (size = ContentSize).Height;
        HorizontalScrollBar.Enabled = viewportSize.Width < size.Width;
        VerticalScrollBar.SetActive(VerticalScrollBar.Enabled);
        HorizontalScrollBar.SetActive(HorizontalScrollBar.Enabled);
    }

    private void UpdateViewportSize() {
        Size size;
        int barThickness = ThemeProvider.Current().GetMetrics().ScrollbarWidth();
        viewportSize = new Size((size = base.ClientSize).Width, size.Height);
        if (VerticalScrollBar.IsActive()) {
            viewportSize.Width -= barThickness;
        }
        if (HorizontalScrollBar.IsActive()) {
            viewportSize.Height -= barThickness;
        }
    }

    private void UpdateVisibleArea() {
        // The scroll values give the top-left corner in content coordinates, and each active bar's
        // thickness is taken off the size. Example: a 200x150 client with only the vertical bar
        // active, 10 pixels wide and at value 40, gives the rectangle (0, 40, 190, 150).
        int x = 0, y = 0;
        int width = base.ClientSize.Width;
        int height = base.ClientSize.Height;
        if (HorizontalScrollBar.IsActive()) {
            x = HorizontalScrollBar.Value;
            height -= HorizontalScrollBar.Height;
        }
        if (VerticalScrollBar.IsActive()) {
            y = VerticalScrollBar.Value;
            width -= VerticalScrollBar.Width;
        }
        VisibleArea = new Rectangle(x, y, width, height);
        Invalidate();
    }
}
