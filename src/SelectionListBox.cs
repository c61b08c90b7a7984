/*
 * Owner-drawn list of DisplayState items with single, Ctrl-toggle and Shift-range selection. Rows
 * are a fixed ItemHeight tall and stacked by index; each item's bounds hold a measured text width
 * and a position derived from its index, and the widest right edge plus the row count set
 * ContentSize. Changes arrive through the collection's CollectionChanged and each item's change
 * notification, which remeasure, reposition and resize before repainting. Selection is a list of
 * indices plus an anchor and a focus index, which mouse, keyboard and the public Select methods
 * update before raising the selection handlers and invalidating; PaintContent then draws only the
 * rows near the viewport.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public sealed class SelectionListBox : CustomPaintControl
{
    /// <summary>
    /// Multicast selection-changed delegate, altered only through the compare-and-swap loops below
    /// and invoked with null EventArgs after each selection change.
    /// </summary>
    private EventHandler _selectedIndexChanged;
    /// <summary>
    /// Row height in pixels; it must stay positive because GetRangeInViewport divides by it, and
    /// each row's top is its index times this value.
    /// </summary>
    private int _itemHeight = 20;
    private bool _multiSelect;
    private ObservableCollection<DisplayState> _items;
    /// <summary>
    /// Selected row indices in insertion order, not sorted; SelectRange adds them walking from
    /// start toward end, so the order follows the drag direction.
    /// </summary>
    private List<int> _selectedIndices;
    private readonly int _ICON_HEIGHT = 16;
    private bool _showIcons;
    /// <summary>
    /// Fixed end of a Shift range; -1 means none, in which case the next range starts at its own
    /// end.
    /// </summary>
    private int _anchorIndex = -1;
    /// <summary>
    /// Row that Up and Down move from and that EnsureFocusVisible scrolls to in multi-select mode;
    /// -1 means none.
    /// </summary>
    private int _focusIndex = -1;

    public SelectionListBox()
    {
        // The Items setter hooks the empty collection and sizes the content to 0 by 0; that path
        // never reads _selectedIndices, which is created only afterwards.
        Items = new ObservableCollection<DisplayState>();
        _selectedIndices = new List<int>();
    }

    /// <summary>
    /// Lock-free add: combines the handler with the delegate last read and stores the result only
    /// if the field still holds that delegate; if another thread changed it meanwhile,
    /// CompareExchange returns the newer value and the loop retries from it, so no concurrent add
    /// or remove is lost.
    /// </summary>
    public void AddSelectionChanged(EventHandler handler)
    {
        EventHandler current = _selectedIndexChanged;
        EventHandler comparand;

        do
        {
            comparand = current;

            EventHandler combined = (EventHandler)Delegate.Combine(comparand, handler);

            current = Interlocked.CompareExchange(ref _selectedIndexChanged, combined, comparand);

        } while (current != comparand);
    }

    /// <summary>
    /// Same retry loop as AddSelectionChanged; removing a handler that is not subscribed leaves the
    /// delegate unchanged, and removing the last one leaves the field null.
    /// </summary>
    public void RemoveSelectionChanged(EventHandler handler)
    {
        EventHandler current = _selectedIndexChanged;
        EventHandler comparand;

        do
        {
            comparand = current;

            EventHandler reduced = (EventHandler)Delegate.Remove(comparand, handler);

            current = Interlocked.CompareExchange(ref _selectedIndexChanged, reduced, comparand);

        } while (current != comparand);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ObservableCollection<DisplayState> Items
    {
        get
        {
            return _items;
        }

        // A null value throws at the subscription below. The old collection is unhooked first so
        // it stops driving this control, and the items the new one already holds are hooked.
        set
        {
            if (_items != null)
                _items.CollectionChanged -= Items_CollectionChanged;

            _items = value;
            _items.CollectionChanged += Items_CollectionChanged;
            foreach (DisplayState item in _items)
                item.AddChanged(Item_Changed);

            // Measures and positions every item of the new collection, then resizes the content.
            PopulateAllItems();
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<int> SelectedIndices
    {
        // The live list rather than a copy, so changes made through it raise no selection event
        // and trigger no repaint.
        get { return _selectedIndices; }
    }

    [Category("Appearance")]
    [Description("Determines the height of the individual list view items.")]
    [DefaultValue(20)]
    public int ItemHeight
    {
        get { return _itemHeight; }

        set
        {
            // Row positions, the content height and the visible row range all derive from this
            // value, so every item is repositioned and remeasured.
            _itemHeight = value;

            PopulateAllItems();
        }
    }

    [Category("Behaviour")]
    [Description("Determines whether multiple list view items can be selected at once.")]
    [DefaultValue(false)]
    public bool MultiSelect
    {
        get { return _multiSelect; }

        // Only changes how later clicks, keys and EnsureFocusVisible behave; an existing multi-row
        // selection is kept when it is switched off.
        set { _multiSelect = value; }
    }

    [Category("Appearance")]
    [Description("Determines whether icons are rendered with the list items.")]
    [DefaultValue(false)]
    public bool ShowIcons
    {
        get { return _showIcons; }

        // Read when items are measured and when painting; the setter itself neither remeasures nor
        // repaints.
        set { _showIcons = value; }
    }

    /// <summary>
    /// Widths are measured for new items only, while positions are recomputed from the first
    /// affected index onwards, so an Add at the end touches just that row.
    /// </summary>
    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewItems != null)
        {
            // One Graphics measures the whole batch of new items and is disposed before positions
            // are recalculated.
            using (Graphics graphics = CreateGraphics())
            {
                foreach (DisplayState item in e.NewItems)
                {
                    item.AddChanged(Item_Changed);
                    PopulateRenderableItem(item, graphics);
                }
            }
            // The new items and those after them, which shift down a row, get their bounds
            // recomputed from the start index to the end.
            if (e.NewStartingIndex <= _items.Count - 1)
            {
                for (int i = e.NewStartingIndex; i <= _items.Count - 1; i++)
                {
                    UpdateItemBounds(_items[i], i);
                }
            }
        }

        if (e.OldItems != null)
        {
            foreach (DisplayState item in e.OldItems)
            {
                item.RemoveChanged(Item_Changed);
            }
            // Rows after a removed block move up: removing index 1 from four items leaves three,
            // and rows 1 and 2 get tops of 1 and 2 times ItemHeight. Removing the last row leaves
            // nothing to reposition, since its old index now equals Count.
            if (e.OldStartingIndex <= _items.Count - 1)
            {
                for (int i = e.OldStartingIndex; i <= _items.Count - 1; i++)
                {
                    UpdateItemBounds(_items[i], i);
                }
            }
        }

        // An emptied list, as after Clear or removing the final item, drops the selection;
        // handlers are told only if something had been selected.
        if (_items.Count == 0)
        {
            if (_selectedIndices.Count > 0)
            {
                _selectedIndices.Clear();

                if (_selectedIndexChanged != null)
                {
                    _selectedIndexChanged(this, null);
                }
            }
        }

        // Runs for every kind of change, so a Reset, which carries neither new nor old items,
        // still shrinks the content to fit.
        UpdateCanvasSize();
    }

    /// <summary>
    /// An item reported a change: remeasure its width, then grow or recompute the content width
    /// before repainting. An item no longer in the list (a Reset, such as Clear, names no old
    /// items) is unhooked instead.
    /// </summary>
    private void Item_Changed(object sender, EventArgs e)
    {
        DisplayState item = (DisplayState)sender;
        if (!_items.Contains(item))
        {
            item.RemoveChanged(Item_Changed);
            return;
        }

        // Only the width is remeasured; the row position depends on the index alone, not on
        // content.
        PopulateItem(item);

        RecalcCanvasSize(item);

        Invalidate();
    }

    /// <summary>
    /// Left and right clicks select the row under MouseLocation among the rows near the viewport,
    /// each hit-tested across the wider of content and viewport so a click right of short text
    /// still lands on it. The modifier checks test equality, so Ctrl+Shift, or any modifier without
    /// MultiSelect, falls through to a plain single selection.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);

        if (_items.Count == 0)
            return;

        if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
            return;

        Point mousePosition = MouseLocation;

        List<int> indices = GetRangeInViewport().ToList();
        int firstIndex = indices.Min();
        int lastIndex = indices.Max();

        int itemWidth = Math.Max(ContentSize.Width, Viewport.Width);

        for (int i = firstIndex; i <= lastIndex; i++)
        {
            Rectangle itemBounds = new Rectangle(0, i * ItemHeight, itemWidth, ItemHeight);

            if (itemBounds.Contains(mousePosition))
            {
                if (MultiSelect && ModifierKeys == Keys.Control)
                {
                    ToggleIndex(i);
                }
                else if (MultiSelect && ModifierKeys == Keys.Shift)
                {
                    SelectRange(i);
                }
                else
                {
                    SelectIndex(i);
                }
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (_items.Count == 0)
            return;

        if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up)
            return;

        // Up and Down move the focus index only; with Shift the anchor stays put and the range
        // is rebuilt.
        if (MultiSelect && ModifierKeys == Keys.Shift)
        {
            if (e.KeyCode == Keys.Up)
            {
                if (_focusIndex - 1 >= 0)
                {
                    SelectRange(_focusIndex - 1);   //calls this.Invalidate()
                    EnsureFocusVisible();
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                // With no focus yet the index is -1, so Down reaches row 0 while Up, needing -2,
                // does nothing.
                if (_focusIndex + 1 <= _items.Count - 1)
                {
                    SelectRange(_focusIndex + 1);   //calls this.Invalidate()
                }
            }
        }
        else
        {
            if (e.KeyCode == Keys.Up)
            {
                if (_focusIndex - 1 >= 0)
                {
                    SelectIndex(_focusIndex - 1);   //calls this.Invalidate()
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (_focusIndex + 1 <= _items.Count - 1)
                {
                    SelectIndex(_focusIndex + 1);   //calls this.Invalidate()
                }
            }
        }

        // Runs even when the index did not move, bringing the focus row back into view after it
        // was scrolled away.
        EnsureFocusVisible();
    }

    public int IndexOfItem(DisplayState item)
    {
        return _items.IndexOf(item);
    }

    /// <summary>
    /// Replaces the selection with one row and makes it both anchor and focus, so a following Shift
    /// range starts here; handlers run before anchor and focus are updated.
    /// </summary>
    public void SelectIndex(int index)
    {
        if (index < 0 || index > _items.Count - 1)
            throw new IndexOutOfRangeException("index of " + index + " was out of range.");

        _selectedIndices.Clear();
        _selectedIndices.Add(index);

        if (_selectedIndexChanged != null)
        {
            _selectedIndexChanged(this, null);
        }

        _anchorIndex = index;
        _focusIndex = index;

        Invalidate();
    }

    /// <summary>
    /// Replaces the selection with the given indices in their order, duplicates included, and makes
    /// the last one anchor and focus. An out-of-range index throws after the selection was cleared
    /// and partly refilled, with no event raised; an empty sequence clears the selection, raises
    /// the event, then throws ArgumentOutOfRangeException when the last element is read.
    /// </summary>
    public void SelectIndices(IEnumerable<int> indices)
    {
        _selectedIndices.Clear();
        List<int> indexList = indices.ToList();
        foreach (int index in indexList)
        {
            if (index < 0 || (index > _items.Count - 1))
                throw new IndexOutOfRangeException("index of " + index + " was out of range.");

            _selectedIndices.Add(index);
        }

        if (_selectedIndexChanged != null)
        {
            _selectedIndexChanged(this, null);
        }

        _anchorIndex = indexList[indexList.Count - 1];
        _focusIndex = indexList[indexList.Count - 1];

        Invalidate();
    }

    /// <summary>
    /// Adds an unselected index and makes it anchor and focus, or removes a selected one and moves
    /// anchor or focus off it if they pointed there. The index is not range-checked, and the event
    /// is raised in both cases.
    /// </summary>
    public void ToggleIndex(int index)
    {
        if (_selectedIndices.Contains(index))
        {
            _selectedIndices.Remove(index);
            // Both ends were on the removed row, so they move to the first remaining selected
            // index, or to -1 when nothing is left.
            if (_anchorIndex == index && _focusIndex == index)
            {
                if (_selectedIndices.Count > 0)
                {
                    _anchorIndex = _selectedIndices[0];
                    _focusIndex = _selectedIndices[0];
                }
                else
                {
                    _anchorIndex = -1;
                    _focusIndex = -1;
                }
            }
            // Only the anchor was on the removed row, so it steps one row toward the focus: anchor
            // 5 and focus 8, toggling 5 off, gives anchor 6, whether or not 6 is selected.
            if (_anchorIndex == index)
            {
                if (_focusIndex < index)
                {
                    _anchorIndex = index - 1;
                }
                else if (_focusIndex > index)
                {
                    _anchorIndex = index + 1;
                }
                else
                {
                    _anchorIndex = _focusIndex;
                }
            }
            // Only the focus was on the removed row, so it steps one row toward the anchor: anchor
            // 2 and focus 6, toggling 6 off, gives focus 5.
            if (_focusIndex == index)
            {
                if (_anchorIndex < index)
                {
                    _focusIndex = index - 1;
                }
                else if (_anchorIndex > index)
                {
                    _focusIndex = index + 1;
                }
                else
                {
                    _focusIndex = _anchorIndex;
                }
            }
        }
        else
        {
            _selectedIndices.Add(index);
            _anchorIndex = index;
            _focusIndex = index;
        }

        if (_selectedIndexChanged != null)
        {
            _selectedIndexChanged(this, null);
        }

        Invalidate();
    }

    /// <summary>
    /// Replaces the selection with every index from start to end inclusive in walking order, so (5,
    /// 2) gives 5, 4, 3, 2. Neither end is range-checked, and anchor and focus stay as they were;
    /// the private overload sets them before calling this.
    /// </summary>
    public void SelectRange(int startIndex, int endIndex)
    {
        _selectedIndices.Clear();
        if (startIndex == endIndex)
        {
            _selectedIndices.Add(startIndex);
        }
        if (startIndex < endIndex)
        {
            for (int i = startIndex; i <= endIndex; i++)
            {
                _selectedIndices.Add(i);
            }
        }
        else if (startIndex > endIndex)
        {
            for (int i = startIndex; i >= endIndex; i--)
            {
                _selectedIndices.Add(i);
            }
        }

        if (_selectedIndexChanged != null)
        {
            _selectedIndexChanged(this, null);
        }

        Invalidate();
    }

    /// <summary>
    /// Keyboard and mouse range selection: keeps the anchor and moves only the end. With no anchor
    /// yet, the end becomes the anchor.
    /// </summary>
    private void SelectRange(int endIndex)
    {
        if (_anchorIndex == -1)
            _anchorIndex = endIndex;
        _focusIndex = endIndex;
        SelectRange(_anchorIndex, endIndex);
    }

    /// <summary>
    /// Shares one Graphics to remeasure and reposition every item, then resizes the content; used
    /// when the collection or ItemHeight is replaced.
    /// </summary>
    private void PopulateAllItems()
    {
        using (Graphics graphics = CreateGraphics())
        {
            for (int i = 0; i < _items.Count; i++)
            {
                DisplayState item = _items[i];
                PopulateRenderableItem(item, graphics);
                UpdateItemBounds(item, i);
            }
        }
        UpdateCanvasSize();
    }

    private void PopulateItem(DisplayState item)
    {
        using (Graphics graphics = CreateGraphics())
        {
            PopulateRenderableItem(item, graphics);
        }
    }

    /// <summary>
    /// Sets width only: text width plus 1, plus 24 (16 icon plus 8 gap) when icons are shown.
    /// Position and height come from UpdateItemBounds.
    /// </summary>
    private void PopulateRenderableItem(DisplayState item, Graphics graphics)
    {
        SizeF itemSize = graphics.MeasureString(item.GetCaption(), Font);

        itemSize.Width++;

        if (_showIcons)
        {
            itemSize.Width += (_ICON_HEIGHT + 8);
        }

        // The width is truncated: a measured 57.6 becomes 58.6 after the extra pixel and is stored
        // as 58.
        item.SetBounds(new Rectangle(item.GetBounds().Left, item.GetBounds().Top, (int)itemSize.Width, item.GetBounds().Height));
    }

    /// <summary>
    /// Places the item at x 2 and y index times ItemHeight with the full row height, keeping the
    /// measured width; index 3 with height 20 gives a top of 60.
    /// </summary>
    private void UpdateItemBounds(DisplayState item, int index)
    {
        Rectangle itemBounds = item.GetBounds();
        int xOffset = 2;
        int yOffset = index * ItemHeight;

        item.SetBounds(new Rectangle(xOffset, yOffset, itemBounds.Width, ItemHeight));
    }

    /// <summary>
    /// Content width is the widest right edge plus one, and height is the row count times
    /// ItemHeight: an item at x 2 with width 58 has Right 60 and needs width 61, and an empty list
    /// gives 0 by 0. ContentSize is set and the control repainted only when either value changed.
    /// </summary>
    private void UpdateCanvasSize()
    {
        int longestItemRightOffset = 0;

        foreach (DisplayState item in _items)
        {
            if (item.GetBounds().Right + 1 > longestItemRightOffset)
            {
                longestItemRightOffset = item.GetBounds().Right + 1;
            }
        }

        int width = longestItemRightOffset;
        int height = _items.Count * ItemHeight;

        if (ContentSize.Width != width ||
            ContentSize.Height != height)
        {
            ContentSize = new Size(width, height);

            Invalidate();
        }
    }

    private void RecalcCanvasSize(DisplayState item)
    {
        int itemRight = item.GetBounds().Right + 1;

        // The changed item may have held the widest edge and shrunk, so every item is rescanned
        // unless it now reaches past the content width.
        if (ContentSize.Width >= itemRight)
        {
            UpdateCanvasSize();
            return;
        }

        if (itemRight > ContentSize.Width)
        {
            ContentSize = new Size(itemRight, ContentSize.Height);

            Invalidate();
        }
    }

    /// <summary>
    /// Scrolls by the least amount that shows the target row, the first selected index in
    /// single-select mode and the focus otherwise. Example: ItemHeight 20 and focus 10 give rows
    /// 200 to 220; with a viewport from 0 to 150 it scrolls to 220 minus 150, which is 70, aligning
    /// the row's bottom with the viewport's.
    /// </summary>
    public void EnsureFocusVisible()
    {
        if (_selectedIndices.Count == 0)
            return;

        int itemTop = -1;

        if (!MultiSelect)
        {
            itemTop = _selectedIndices[0] * ItemHeight;
        }
        else
        {
            itemTop = _focusIndex * ItemHeight;
        }

        int itemBottom = itemTop + ItemHeight;

        if (itemTop < Viewport.Top)
        {
            VScrollTo(itemTop);
        }

        if (itemBottom > Viewport.Bottom)
        {
            VScrollTo(itemBottom - Viewport.Height);
        }
    }

    /// <summary>
    /// Returns the visible rows padded by one above and below and clamped to the list, with an
    /// exclusive upper bound. Example: top 45, height 100 and ItemHeight 20 give first 45/20 - 1 =
    /// 1 and last 145/20 + 1 = 8, so rows 1 to 7 when there are at least 8 items.
    /// </summary>
    private IEnumerable<int> GetRangeInViewport()
    {
        int firstIndex = Viewport.Top / ItemHeight - 1;

        if (firstIndex < 0)
        {
            firstIndex = 0;
        }

        int lastIndex = (Viewport.Top + Viewport.Height) / ItemHeight + 1;

        if (lastIndex > _items.Count)
        {
            lastIndex = _items.Count;
        }

        return Enumerable.Range(firstIndex, lastIndex - firstIndex);
    }

    private IEnumerable<DisplayState> GetItemsInViewport()
    {
        // ToList reads the items when this is called rather than when the result is enumerated.
        return GetRangeInViewport().Select(GetItemAt).ToList();
    }

    /// <summary>
    /// Each nearby row gets a background as wide as the larger of content and viewport, alternating
    /// by even and odd index, replaced by the accent colour when selected and focused or grey when
    /// selected without focus, then the optional icon and the caption in the item's own font style.
    /// </summary>
    protected override void PaintContent(Graphics graphics)
    {
        List<int> indices = GetRangeInViewport().ToList();

        if (indices.Count == 0)
            return;

        int firstIndex = indices.Min();
        int lastIndex = indices.Max();

        for (int i = firstIndex; i <= lastIndex; i++)
        {
            int itemWidth = Math.Max(ContentSize.Width, Viewport.Width);
            Rectangle itemBounds = new Rectangle(0, i * ItemHeight, itemWidth, ItemHeight);

            Color itemColor = 
                i % 2 == 0 ? 
                ThemeProvider.Current().GetPalette().MediumBackground(): 
                ThemeProvider.Current().GetPalette().LighterBackground();

            if (_selectedIndices.Count > 0 && _selectedIndices.Contains(i))
            {
                itemColor = Focused ?
                ThemeProvider.Current().GetPalette().AccentSelection(): 
                ThemeProvider.Current().GetPalette().GreySelection();
            }

            using (SolidBrush brush = new SolidBrush(itemColor))
            {
                graphics.FillRectangle(brush, itemBounds);
            }
            if (_showIcons)
            {
                if (_items[i].GetIcon() != null ) 
                {
                    // The icon is drawn at its own size, 5 pixels in and centred on a 16-pixel
                    // height: with ItemHeight 20 its top is the row top plus 10 minus 8, which is
                    // 2.
                    graphics.DrawImageUnscaled(_items[i].GetIcon(), 
                        new Point(itemBounds.Left + 5, itemBounds.Top + itemBounds.Height / 2 - _ICON_HEIGHT / 2));
                } 
            }

            using (SolidBrush brush = new SolidBrush(ThemeProvider.Current().GetPalette().LightText()))
            {
                using StringFormat stringFormat = new StringFormat()
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center
                };

                using Font font = new Font(Font, _items[i].GetStyle());
                // The caption starts 2 pixels in, and when icons are shown 24 pixels further, the
                // same 24 that PopulateRenderableItem adds to the width.
                Rectangle itemRect = new Rectangle(itemBounds.Left + 2, itemBounds.Top, itemBounds.Width, itemBounds.Height);

                if (_showIcons)
                {
                    itemRect.X += (_ICON_HEIGHT + 8);
                }

                graphics.DrawString(_items[i].GetCaption(), font, brush, itemRect, stringFormat);
            }
        }
    }

    private DisplayState GetItemAt(int index)
    {
        return _items[index];
    }
}
