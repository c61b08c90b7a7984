using System;
using System.Drawing;

/// <summary>
/// Describes an item of the navigation tree.
/// </summary>
/// <remarks>This class implements tree structure which can be used to
/// iterate all child items recursively.</remarks>
public sealed partial class NavItem
{
    #region Event

    /// <summary>
    /// Occurs when child items are added.
    /// </summary>
    private event EventHandler<ItemsEventArgs<NavItem>> ChildrenAdded;

    /// <summary>
    /// Occurs when child items are removed.
    /// </summary>
    private event EventHandler<ItemsEventArgs<NavItem>> ChildrenRemoved;

    /// <summary>
    /// Occurs when any property of this item are Changed.
    /// </summary>
    private event EventHandler PropertyChanged;

    /// <summary>
    /// Occurs when this item is expanded.
    /// </summary>
    private event EventHandler Expanded;

    /// <summary>
    /// Occurs when this item is collapsed.
    /// </summary>
    private event EventHandler Collapsed;

    /// <summary>
    /// Adds a handler that is called when child items are added.
    /// </summary>
    public void SubscribeChildrenAdded(EventHandler<ItemsEventArgs<NavItem>> handler)
    {
        // Each subscription keeps a reference to the handler until it is removed with the matching
        // Unsubscribe method.
        ChildrenAdded += handler;
    }

    /// <summary>
    /// Removes a handler that is called when child items are added.
    /// </summary>
    public void UnsubscribeChildrenAdded(EventHandler<ItemsEventArgs<NavItem>> handler)
    {
        ChildrenAdded -= handler;
    }

    /// <summary>
    /// Adds a handler that is called when child items are removed.
    /// </summary>
    public void SubscribeChildrenRemoved(EventHandler<ItemsEventArgs<NavItem>> handler)
    {
        ChildrenRemoved += handler;
    }

    /// <summary>
    /// Removes a handler that is called when child items are removed.
    /// </summary>
    public void UnsubscribeChildrenRemoved(EventHandler<ItemsEventArgs<NavItem>> handler)
    {
        ChildrenRemoved -= handler;
    }

    /// <summary>
    /// Adds a handler that is called when a property of this item changes.
    /// </summary>
    public void SubscribePropertyChanged(EventHandler handler)
    {
        PropertyChanged += handler;
    }

    /// <summary>
    /// Removes a handler that is called when a property of this item changes.
    /// </summary>
    public void UnsubscribePropertyChanged(EventHandler handler)
    {
        PropertyChanged -= handler;
    }

    /// <summary>
    /// Adds a handler that is called when this item is expanded.
    /// </summary>
    public void SubscribeExpanded(EventHandler handler)
    {
        Expanded += handler;
    }

    /// <summary>
    /// Removes a handler that is called when this item is expanded.
    /// </summary>
    public void UnsubscribeExpanded(EventHandler handler)
    {
        Expanded -= handler;
    }

    /// <summary>
    /// Adds a handler that is called when this item is collapsed.
    /// </summary>
    public void SubscribeCollapsed(EventHandler handler)
    {
        Collapsed += handler;
    }

    /// <summary>
    /// Removes a handler that is called when this item is collapsed.
    /// </summary>
    public void UnsubscribeCollapsed(EventHandler handler)
    {
        Collapsed -= handler;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Item text
    /// </summary>
    private string title;

    /// <summary>
    /// Enabled state
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Tree view hosting this item
    /// </summary>
    private NodeTreeView host;

    /// <summary>
    /// Parent item
    /// </summary>
    private NavItem parent;

    /// <summary>
    /// Child items
    /// </summary>
    private ItemList<NavItem> children;

    /// <summary>
    /// Expanded state
    /// </summary>
    private bool expanded;

    /// <summary>
    /// Group of this item
    /// </summary>
    public NavItem.ItemGroup Group;

    /// <summary>
    /// These layout fields are written by the hosting view through the internal setters and are not
    /// validated here.
    /// </summary>
    private Color color;
    private int level;
    private Rectangle glyphBounds;
    private Rectangle iconBounds;
    private Rectangle titleBounds;
    private Rectangle labelsBounds;
    private CellTemplate layout;
    private ItemPainter painter;
    private Rectangle rowBounds;
    private bool glyphHovered;
    private Bitmap icon;
    private Bitmap hoverIcon;
    private bool alternateRow;
    private object tag;
    private object data;
    /// <summary>
    /// The previous and next links and the index are only stored here. Nothing in this class keeps
    /// them consistent with the order of the children.
    /// </summary>
    private NavItem previousItem;
    private NavItem nextItem;
    private int index;

    #endregion // Properties

    /// <summary>
    /// Initializes an instance.
    /// </summary>
    public NavItem()
    {
        // The text colour is read from the theme that is current when the item is built. Later
        // theme changes do not update existing items.
        color = ThemeProvider.Current().GetPalette().LightText();
        // SetChildren hooks the list's add and remove events, so the constructor must run it
        // before any child is added.
        SetChildren(new ItemList<NavItem>());
        SetLayout(new CellTemplate(null));
        SetPainter(new ItemPainter());
    }

    /// <summary>
    /// Initializes an instance.
    /// </summary>
    /// <param name="text">Text</param>
    public NavItem(string text)
        : this()
    {
        // The default constructor has already run, so the layout and painter created here replace
        // the ones it made.
        SetTitle(text);
        SetLayout(new CellTemplate(null));
        SetPainter(new ItemPainter());
    }

    /// <summary>
    /// Gets text of this item.
    /// </summary>
    public string GetTitle()
    {
        return title;
    }

    /// <summary>
    /// Sets text of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetTitle(string value)
    {
        // When the title is unchanged, the method returns at once, which skips both the sibling
        // sort and the PropertyChanged event.
        if (title == value) return;

        title = value;
        // The title is the only property whose setter raises PropertyChanged. Other setters, such
        // as color, icon, selection and enabled state, change silently.
        OnPropertyChanged();
    }

    /// <summary>
    /// Gets the color of this item.
    /// </summary>
    public Color GetColor()
    {
        return color;
    }

    /// <summary>
    /// Sets the color of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetColor(Color value)
    {
        color = value;
    }

    /// <summary>
    /// Gets the level of this item.
    /// </summary>
    public int GetLevel()
    {
        return level;
    }

    /// <summary>
    /// Sets the level of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetLevel(int value)
    {
        level = value;
    }

    /// <summary>
    /// Gets the bounds of the expand glyph.
    /// </summary>
    internal Rectangle GetGlyphBounds()
    {
        return glyphBounds;
    }

    /// <summary>
    /// Sets the bounds of the expand glyph.
    /// </summary>
    internal void SetGlyphBounds(Rectangle value)
    {
        glyphBounds = value;
    }

    /// <summary>
    /// Gets the bounds of the icon.
    /// </summary>
    internal Rectangle GetIconBounds()
    {
        return iconBounds;
    }

    /// <summary>
    /// Sets the bounds of the icon.
    /// </summary>
    internal void SetIconBounds(Rectangle value)
    {
        iconBounds = value;
    }

    /// <summary>
    /// Gets the bounds of the title.
    /// </summary>
    internal Rectangle GetTitleBounds()
    {
        return titleBounds;
    }

    /// <summary>
    /// Sets the bounds of the title.
    /// </summary>
    internal void SetTitleBounds(Rectangle value)
    {
        titleBounds = value;
    }

    /// <summary>
    /// Gets the bounds of the tag labels.
    /// </summary>
    internal Rectangle GetLabelsBounds()
    {
        return labelsBounds;
    }

    /// <summary>
    /// Sets the bounds of the tag labels.
    /// </summary>
    internal void SetLabelsBounds(Rectangle value)
    {
        labelsBounds = value;
    }

    /// <summary>
    /// Gets the layout of this item.
    /// </summary>
    public CellTemplate GetLayout()
    {
        return layout;
    }

    /// <summary>
    /// Sets the layout of this item.
    /// </summary>
    public void SetLayout(CellTemplate value)
    {
        layout = value;
    }

    /// <summary>
    /// Gets the painter of this item.
    /// </summary>
    public ItemPainter GetPainter()
    {
        return painter;
    }

    /// <summary>
    /// Sets the painter of this item.
    /// </summary>
    public void SetPainter(ItemPainter value)
    {
        painter = value;
    }

    /// <summary>
    /// Gets the bounds of the row.
    /// </summary>
    internal Rectangle GetRowBounds()
    {
        return rowBounds;
    }

    /// <summary>
    /// Sets the bounds of the row.
    /// </summary>
    internal void SetRowBounds(Rectangle value)
    {
        rowBounds = value;
    }

    /// <summary>
    /// Gets a value indicating that the mouse is over the expand glyph.
    /// </summary>
    internal bool IsGlyphHovered()
    {
        return glyphHovered;
    }

    /// <summary>
    /// Sets a value indicating that the mouse is over the expand glyph.
    /// </summary>
    internal void SetGlyphHovered(bool value)
    {
        glyphHovered = value;
    }

    /// <summary>
    /// Gets the icon of this item.
    /// </summary>
    public Bitmap GetIcon()
    {
        return icon;
    }

    /// <summary>
    /// Sets the icon of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetIcon(Bitmap value)
    {
        icon = value;
    }

    /// <summary>
    /// Gets the icon shown when the mouse is over this item.
    /// </summary>
    public Bitmap GetHoverIcon()
    {
        return hoverIcon;
    }

    /// <summary>
    /// Sets the icon shown when the mouse is over this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetHoverIcon(Bitmap value)
    {
        hoverIcon = value;
    }

    /// <summary>
    /// Gets a value indicating that this item is expanded.
    /// </summary>
    public bool GetExpanded()
    {
        return expanded;
    }

    /// <summary>
    /// Sets a value indicating that this item is expanded.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetExpanded(bool value)
    {
        if (expanded == value) return;
        // do not expand if there are no children
        if (value && GetChildren().Count == 0) return;

        // The state is stored before the event is raised, so handlers that read GetExpanded
        // already see the new value. Both events pass null as their EventArgs.
        expanded = value;

        // Raise event
        if (expanded)
            Expanded?.Invoke(this, null);
        else
            Collapsed?.Invoke(this, null);
    }

    /// <summary>
    /// Gets list of child items
    /// </summary>
    public ItemList<NavItem> GetChildren()
    {
        return children;
    }

    /// <summary>
    /// Sets list of child items
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetChildren(ItemList<NavItem> value)
    {
        // The old list is unhooked first so it can no longer re-parent items or raise events on
        // this item. The check is needed only for the first call from the constructor, when no
        // list exists yet.
        if (children != null)
        {
            children.ItemsAdded -= OnChildrenAdded;
            children.ItemsRemoved -= OnChildrenRemoved;
        }

        children = value;
        // A null value fails here after the field has already been replaced, so callers must
        // always pass a list.
        children.ItemsAdded += OnChildrenAdded;
        children.ItemsRemoved += OnChildrenRemoved;
    }

    /// <summary>
    /// Gets a value indicating that this item is enabled.
    /// </summary>
    public bool GetEnabled()
    {
        return enabled;
    }

    /// <summary>
    /// Sets a value indicating that this item is enabled.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Gets the tree view hosting this item
    /// </summary>
    public NodeTreeView GetHost()
    {
        return host;
    }

    /// <summary>
    /// Sets the tree view hosting this item and all its children
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetHost(NodeTreeView value)
    {
        // Returning when the host is unchanged also ends the recursion below: a subtree that
        // already points at this host is not walked again.
        if (host == value) return;

        host = value;
        // The host is pushed down to every descendant so that sorting and comparer lookups in
        // OnPropertyChanged and OnChildrenAdded work at any depth.
        foreach (var item in GetChildren())
            item.SetHost(host);
    }

    /// <summary>
    /// Gets parent item
    /// </summary>
    public NavItem GetParent()
    {
        return parent;
    }

    /// <summary>
    /// Sets parent item
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetParent(NavItem value)
    {
        parent = value;
    }

    /// <summary>
    /// Gets a value indicating that this item's row is an alternate (odd) row.
    /// </summary>
    public bool IsAlternateRow()
    {
        return alternateRow;
    }

    /// <summary>
    /// Sets a value indicating that this item's row is an alternate (odd) row.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetAlternateRow(bool value)
    {
        alternateRow = value;
    }

    /// <summary>
    /// Gets the tag of this item.
    /// </summary>
    public object GetTag()
    {
        return tag;
    }

    /// <summary>
    /// Sets the tag of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetTag(object value)
    {
        tag = value;
    }

    /// <summary>
    /// Gets data of this item.
    /// </summary>
    /// <remarks>This data won't be displayed on the tree</remarks>
    public object GetData()
    {
        return data;
    }

    /// <summary>
    /// Sets data of this item.
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetData(object value)
    {
        data = value;
    }

    /// <summary>
    /// Full path to this item, including parent item(s)
    /// </summary>
    public string GetPath()
    {
        // The path is built from this item outward. Each loop wraps the text gathered so far with
        // the next ancestor's title and a separator, both from ResourceStrings, until the root is
        // reached. A root item returns only its own title.
        var currentParent = GetParent();
        var fullpath = GetTitle();
        while (currentParent != null)
        {
            fullpath = string.Format(ResourceStrings.Get(1220997272), currentParent.GetTitle(), ResourceStrings.Get(1220997352), fullpath);
            currentParent = currentParent.GetParent();
        }
        return fullpath;
    }

    /// <summary>
    /// Gets the previous item
    /// </summary>
    public NavItem GetPreviousItem()
    {
        return previousItem;
    }

    /// <summary>
    /// Sets the previous item
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetPreviousItem(NavItem value)
    {
        previousItem = value;
    }

    /// <summary>
    /// Gets the next item
    /// </summary>
    public NavItem GetNextItem()
    {
        return nextItem;
    }

    /// <summary>
    /// Sets the next item
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetNextItem(NavItem value)
    {
        nextItem = value;
    }

    /// <summary>
    /// Gets index of this item at its parent items
    /// </summary>
    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// Sets index of this item at its parent items
    /// </summary>
    /// <param name="value">Value to set</param>
    public void SetIndex(int value)
    {
        index = value;
    }

    /// <summary>
    /// Checks whether the given item is a parent of this item at any level.
    /// </summary>
    public bool HasAncestor(NavItem item)
    {
        // The search starts at the parent, so an item is never its own ancestor. A null argument
        // returns false.
        for (var currentParent = GetParent(); currentParent != null; currentParent = currentParent.GetParent())
        {
            if (currentParent == item)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Adds this item to the child items of its parent, or to the root items of the host.
    /// </summary>
    public void AttachToParent()
    {
        // An item with no parent needs a host, because it is added to the host's root Nodes.
        // Adding it raises the list events, which set the parent and host.
        if (GetParent() != null)
            GetParent().GetChildren().Add(this);
        else
            GetHost().Nodes.Add(this);
    }

    /// <summary>
    /// Expands all parent items of this item.
    /// </summary>
    public void ExpandAncestors()
    {
        // Ancestors are expanded from the nearest outward. A parent set through OnChildrenAdded
        // holds this item in its children, so its expand request is not refused for being empty.
        for (var currentParent = GetParent(); currentParent != null; currentParent = currentParent.GetParent())
            currentParent.SetExpanded(true);
    }

    #region Private methods

    /// <summary>
    /// Sorts the sibling items if the host is sortable and
    /// triggers <see cref="PropertyChanged"/> event
    /// </summary>
    private void OnPropertyChanged()
    {
        // Changing a title can change an item's place among its siblings, so the list that holds
        // this item is sorted again. Nothing is sorted unless the item is hosted and the host has
        // a comparer. Root items have no parent, so the host's Nodes are sorted instead.
        if (GetHost() != null && GetHost().NodeComparer != null)
        {
            if (GetParent() != null)
                GetParent().GetChildren().Sort(GetHost().NodeComparer);
            else
                GetHost().Nodes.Sort(GetHost().NodeComparer);
        }

        // The event is raised after the sort, so handlers see the new order.
        PropertyChanged?.Invoke(this, null);
    }

    /// <summary>
    /// Attaches added child items and immediately invokes sort if the host is sortable.
    /// </summary>
    private void OnChildrenAdded(object sender, ItemsEventArgs<NavItem> e)
    {
        // Parent and host are set before sorting and before the event, so the comparer and the
        // subscribers both see fully attached items.
        foreach (var item in e.Items)
        {
            item.SetParent(this);
            item.SetHost(GetHost());
        }

        // The whole child list is sorted again each time items are added, so the order always
        // follows the host comparer, whatever index they were added at.
        if (GetHost() != null && GetHost().NodeComparer != null)
            GetChildren().Sort(GetHost().NodeComparer);

        // Trigger event
        ChildrenAdded?.Invoke(this, e);
    }

    /// <summary>
    /// Forwards the removal of child items.
    /// </summary>
    private void OnChildrenRemoved(object sender, ItemsEventArgs<NavItem> e)
    {
        // Removed items keep their parent and host references. Only the event is forwarded here.
        ChildrenRemoved?.Invoke(this, e);
    }

    #endregion // Private methods
}
