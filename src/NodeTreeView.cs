using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

public sealed class NodeTreeView : CustomPaintControl
{
    #region Events

    /// <summary>
    /// Occurs when the selection has changed
    /// </summary>
    public event EventHandler? SelectionChanged;

    /// <summary>
    /// Occurs when a node was expanded
    /// </summary>
    public event EventHandler? Expanded;

    /// <summary>
    /// Occurs when a node was collapsed
    /// </summary>
    public event EventHandler? Collapsed;

    #endregion

    #region Fields/no properties
    private bool _layoutSuspended;
    private bool _disposed;
    private readonly int _buttonSize = 16;
    private readonly int _iconSize = 16;
    private int _nodeHeight = 20;
    private int _indent = 20;
    private ItemList<NavItem> _nodes = null!;
    private readonly ObservableCollection<NavItem> _selectedNodes;
    private NavItem? _anchorNode;
    private NavItem? _focusNode;
    private Bitmap? _expandGlyph;
    private Bitmap? _expandGlyphHover;
    private Bitmap? _expandGlyphSelectedHover;
    private Bitmap? _collapseGlyph;
    private Bitmap? _collapseGlyphHover;
    private Bitmap? _collapseGlyphSelectedHover;
    private NavItem? _pressedNode;
    private NavItem? _dropTarget;
    private bool _mousePressed;
    private List<NavItem>? _draggedNodes;
    private Point _pressLocation;
    private Font _labelFont;
    private bool _orderNodes;
    private ContextMenuStrip? _contextMenu;
    private bool _sortByOrder;
    private bool _multiSelect;
    private bool _allowDrag;
    private bool _showIcons;
    private bool _roundSelectedNode;
    private int _visibleNodeCount;
    private IComparer<NavItem>? _nodeComparer;

    public bool allowContextMenu;
    #endregion

    #region Constructor
    /// <summary>
    /// Default constructor
    /// </summary>
    public NodeTreeView()
    {
        Nodes = new ItemList<NavItem>();
        _selectedNodes = new ObservableCollection<NavItem>();
        _selectedNodes.CollectionChanged += OnSelectedNodesChanged;

        _labelFont = new Font(ResourceStrings.Get(1220997985), 7.5f, FontStyle.Regular);
        NodeHeight = 20;
        ScrollStep = _nodeHeight;

        // re-init if the app theme is changed
        ThemeProvider.Subscribe(new ThemeProvider.ThemeChangedHandler(OnThemeChanged));

        LoadImages();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value that determines whether nodes should be ordered
    /// </summary>
    [Category("Appearance")]
    [Description("Determines if nodes should be ordered.")]
    [DefaultValue(false)]
    public bool OrderNodes
    {
        get => _orderNodes;
        set
        {
            _orderNodes = value;

            if (OrderNodes)
            {
                OrderNodeCollection();
            }
        }
    }

    /// <summary>
    /// Gets or sets the context menu shown for the nodes
    /// </summary>
    [Category("Behavior")]
    [Description("Gets or sets the current ContextMenu")]
    [DefaultValue(false)]
    public ContextMenuStrip? NodeContextMenu
    {
        get { return _contextMenu; }
        set { _contextMenu = value; }
    }

    /// <summary>
    /// Gets or sets the font that is used to render the tag labels of the nodes
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Font LabelFont
    {
        get { return _labelFont; }
        set { _labelFont = value; }
    }

    /// <summary>
    /// The collection of root nodes that the TreeView is made up from
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ItemList<NavItem> Nodes
    {
        // Replacing the collection first unhooks every node of the old tree, so no node stays
        // subscribed to this control, then hooks the new tree.
        get { return _nodes; }
        set
        {
            // Unhook existing handlers if nodes already exist
            if (_nodes != null)
            {
                _nodes.UnsubscribeItemsAdded(OnRootNodesAdded);
                _nodes.UnsubscribeItemsRemoved(OnRootNodesRemoved);

                foreach (var node in _nodes)
                {
                    RemoveSubTreeNode(node);
                }
            }

            _nodes = value;

            // Add the root nodes
            _nodes.SubscribeItemsAdded(OnRootNodesAdded);
            _nodes.SubscribeItemsRemoved(OnRootNodesRemoved);

            foreach (var node in _nodes)
            {
                AddSubTreeNode(node);
            }

            //update list
            UpdateLayout();
        }
    }

    /// <summary>
    /// The nodes that are currently selected
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ObservableCollection<NavItem> SelectedNodes => _selectedNodes;

    /// <summary>
    /// Gets or sets the height of tree nodes
    /// </summary>
    [Category("Appearance")]
    [Description("Determines the height of tree nodes.")]
    [DefaultValue(20)]
    public int NodeHeight
    {
        get { return _nodeHeight; }
        set
        {
            using (Graphics g = CreateGraphics())
            {
                // The row height is the measured height of a sample string plus 4, but never below
                // the requested value. A 13.6-pixel measurement gives 17, so a request of 20 keeps
                // 20 and a request of 10 becomes 17.
                SizeF size = g.MeasureString(ResourceStrings.Get(1220997360), Font, 500, StringFormat.GenericTypographic);
                _nodeHeight = (int)(size.Height + 4f);
            }

            _nodeHeight = _nodeHeight > value ? _nodeHeight : value;
            // Scrolling moves by exactly one row.
            ScrollStep = _nodeHeight;

            //update list
            UpdateLayout();
        }
    }

    /// <summary>
    /// Gets or sets the amount of horizontal
    /// space given by the parent node
    /// </summary>
    [Category("Appearance")]
    [Description("Determines the amount of horizontal space given by parent node.")]
    [DefaultValue(20)]
    public int Indent
    {
        get { return _indent; }
        set
        {
            _indent = value;

            //update list
            UpdateLayout();
        }
    }

    /// <summary>
    /// Gets or sets a value that determines whether
    /// nodes should be ordered by its order number or not
    /// </summary>
    [Category("Behavior")]
    [Description("Determines whether nodes should be ordered by its order number or not.")]
    [DefaultValue(false)]
    public bool SortByOrder
    {
        get { return _sortByOrder; }
        set { _sortByOrder = value; }
    }

    /// <summary>
    /// Gets or sets a value that determines whether
    /// more than one tree node can be selected at
    /// any one time
    /// </summary>
    [Category("Behavior")]
    [Description("Determines whether multiple tree nodes can be selected at once.")]
    [DefaultValue(false)]
    public bool MultiSelect
    {
        get { return _multiSelect; }
        set { _multiSelect = value; }
    }

    /// <summary>
    /// Gets or sets a value that determines whether nodes can be moved within this tree view
    /// </summary>
    [Category("Behavior")]
    [Description("Determines whether nodes can be moved within this tree view.")]
    [DefaultValue(false)]
    public bool AllowDrag
    {
        get { return _allowDrag; }
        set { _allowDrag = value; }
    }

    /// <summary>
    /// Gets or sets a value that determines whether icons will
    /// be rendered with the tree nodes
    /// </summary>
    [Category("Appearance")]
    [Description("Determines whether icons are rendered with the tree nodes.")]
    [DefaultValue(false)]
    public bool ShowIcons
    {
        get { return _showIcons; }
        set { _showIcons = value; }
    }

    /// <summary>
    /// Gets or sets a value that determines whether a selected
    /// node will be displayed with a rounded rectangle
    /// </summary>
    [Category("Appearance")]
    [Description("Determines whether selected node is displayed with a rounded rectangle.")]
    [DefaultValue(false)]
    public bool RoundSelectedNode
    {
        get { return _roundSelectedNode; }
        set { _roundSelectedNode = value; }
    }

    /// <summary>
    /// Gets the number of nodes laid out in the tree
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int VisibleNodeCount
    {
        get { return _visibleNodeCount; }
        private set { _visibleNodeCount = value; }
    }

    /// <summary>
    /// Gets or sets a comparer object that will be used to sorting the nodes
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IComparer<NavItem>? NodeComparer
    {
        get { return _nodeComparer; }
        set { _nodeComparer = value; }
    }
    #endregion

    #region Methods

    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            DisposeImages();

            // The event fields are cleared so subscribers are no longer referenced by this control
            // after disposal.
            if (SelectionChanged != null)
                SelectionChanged = null;
            if (Expanded != null)
                Expanded = null;
            if (Collapsed != null)
                Collapsed = null;

            if (_nodes != null)
            {
                _nodes.Dispose();
            }

            if (_selectedNodes != null)
            {
                _selectedNodes.CollectionChanged -= OnSelectedNodesChanged;
            }

            _disposed = true;
        }

        base.Dispose(disposing);
    }

    private void OnThemeChanged()
    {
        LoadImages();
    }

    // Root nodes added
    private void OnRootNodesAdded(object? sender, ItemsEventArgs<NavItem> e)
    {
        foreach (var node in e.Items)
        {
            node.SetHost(this);
            node.SetEnabled(true);
            AddSubTreeNode(node);
        }

        if (NodeComparer != null)
        {
            Nodes.Sort(NodeComparer);
        }

        if (OrderNodes)
        {
            OrderNodeCollection();
        }

        UpdateLayout();
    }

    // Root nodes removed
    private void OnRootNodesRemoved(object? sender, ItemsEventArgs<NavItem> e)
    {
        foreach (var node in e.Items)
        {
            SelectedNodes.Remove(node);
            RemoveSubTreeNode(node);
        }

        if (OrderNodes)
        {
            OrderNodeCollection();
        }

        UpdateLayout();
    }

    // Child nodes added
    private void OnChildNodesAdded(object? sender, ItemsEventArgs<NavItem> e)
    {
        foreach (var node in e.Items)
        {
            AddSubTreeNode(node);
        }
        UpdateLayout();
    }

    // Child nodes removed
    private void OnChildNodesRemoved(object? sender, ItemsEventArgs<NavItem> e)
    {
        foreach (var node in e.Items)
        {
            if (SelectedNodes.Contains(node))
            {
                SelectedNodes.Remove(node);
            }

            RemoveSubTreeNode(node);
        }
        UpdateLayout();
    }

    /// <summary>
    /// Fires when the collection of selected nodes has changed
    /// </summary>
    private void OnSelectedNodesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (SelectionChanged != null)
        {
            SelectionChanged(this, null!);
        }
    }

    private void OnNodeChanged(object? sender, EventArgs e)
    {
        UpdateLayout();
    }

    private void OnNodeExpanded(object? sender, EventArgs e)
    {
        UpdateLayout();

        if (Expanded != null)
        {
            Expanded(sender, null!);
        }
    }

    private void OnNodeCollapsed(object? sender, EventArgs e)
    {
        UpdateLayout();

        if (Collapsed != null)
        {
            Collapsed(sender, null!);
        }
    }

    private void OnLayoutChanged()
    {
        UpdateLayout();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // Any pointer movement at all after a press on a node starts a drag; there is no
        // threshold.
        if (_mousePressed && MouseLocation != _pressLocation)
        {
            BeginDrag();

            UpdateDragCursor();

            return;
        }

        if (IsDragging && _dropTarget != null)
        {
            if (!GetNodeRectangle(_dropTarget).Contains(MouseLocation))
            {
                _dropTarget = null;

                Invalidate();
            }
        }

        HoverNodes();

        if (IsDragging)
        {
            UpdateDragCursor();
        }

        base.OnMouseMove(e);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        HoverNodes();

        base.OnMouseWheel(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (ContextMenuStrip != null)
        {
            // Force ContextMenuStrip to close
            ContextMenuStrip.Close();
        }

        Focus();

        // If the control could not take focus, base handling is skipped and the press is ignored.
        if (ContainsFocus == false)
        {
            return;
        }

        if (e.Button == MouseButtons.Left || (e.Button == MouseButtons.Right && allowContextMenu))
        {
            foreach (var node in Nodes)
            {
                ClickNodes(node, MouseLocation, e.Button);
            }
        }

        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (IsDragging) { EndDrag(); }

        if (_mousePressed)
        {
            if (_pressedNode != null)
            {
                // Only a release at the exact press point narrows the selection to the pressed
                // node. Any movement has already turned the press into a drag.
                if (MouseLocation == _pressLocation && SelectedNodes.Count > 1)
                {
                    SelectNode(_pressedNode);
                }
            }

            _mousePressed = false;
        }

        // Show the ContextMenuStrip on right click
        if (e.Button == MouseButtons.Right && ContextMenuStrip != null)
        {
            ContextMenuStrip.Show(this, e.X, e.Y);
        }

        base.OnMouseUp(e);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        // A Ctrl double-click is ignored, so two quick Ctrl+clicks just toggle selection twice and
        // leave expansion alone.
        if (Control.ModifierKeys == Keys.Control)
        {
            return;
        }

        if (e.Button == MouseButtons.Left)
        {
            foreach (var node in Nodes)
            {
                DoubleClickNodes(node, MouseLocation);
            }
        }

        base.OnMouseDoubleClick(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        foreach (var node in Nodes)
        {
            HideNodeHover(node);
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (IsDragging)
        {
            return;
        }

        if (Nodes.Count == 0)
        {
            return;
        }

        // Don't allow other keys except Up, Down, Left, Right
        if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
        {
            return;
        }

        // Select the first Node if no selected node is found
        if (_focusNode == null)
        {
            if (Nodes.Count > 0)
            {
                SelectNode(Nodes[0]);
            }
            return;
        }

        if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
        {
            // Shift+arrow extends from the anchor when MultiSelect is on. A plain arrow replaces
            // the selection.
            if (MultiSelect && Control.ModifierKeys == Keys.Shift)
            {
                if (e.KeyCode == Keys.Up)
                {
                    if (_focusNode.GetPreviousItem() != null)
                    {
                        ExtendSelection(_focusNode.GetPreviousItem());
                        ScrollToSelection();
                    }
                }
                else if (e.KeyCode == Keys.Down && _focusNode.GetNextItem() != null)
                {
                    ExtendSelection(_focusNode.GetNextItem());
                    ScrollToSelection();
                }
            }
            else
            {   // Navigate up and down
                if (e.KeyCode == Keys.Up)  // Up
                {
                    if (_focusNode.GetPreviousItem() != null)
                    {
                        SelectNode(_focusNode.GetPreviousItem());
                        ScrollToSelection();
                    }
                }
                else if (e.KeyCode == Keys.Down && _focusNode.GetNextItem() != null)  // Down
                {
                    SelectNode(_focusNode.GetNextItem());
                    ScrollToSelection();
                }
            }
        }

        // Navigate left and right amongst parents and children
        if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
        {
            if (e.KeyCode == Keys.Left)  // Left
            {
                // Left first collapses an open node with children, and only a second press moves
                // to the parent.
                if (_focusNode.GetExpanded() && _focusNode.GetChildren().Count > 0)
                {
                    // Close first before move to node parent
                    _focusNode.SetExpanded(false);
                    return;
                }

                if (_focusNode.GetParent() != null)
                {
                    SelectNode(_focusNode.GetParent());
                    ScrollToSelection();
                    return;
                }
            }
            // Right
            else if (e.KeyCode == Keys.Right)
            {
                // Right first expands the node, and only a second press moves to its first child.
                if (!_focusNode.GetExpanded())
                {
                    _focusNode.SetExpanded(true);
                    return;
                }

                if (_focusNode.GetChildren().Count > 0)
                {
                    SelectNode(_focusNode.GetChildren()[0]);
                    ScrollToSelection();
                }
            }
        }
    }

    protected override void WndProc(ref Message m)
    {
        // show the context menu on WM_CONTEXTMENU event
        if (m.Msg == 0x007B)
        {
            // For WM_CONTEXTMENU, LParam holds the screen x in its low word and y in its high
            // word. Both words are 0xFFFF when the menu key or Shift+F10 raised the message rather
            // than the mouse.
            var x = (uint)m.LParam & 0xFFFF;
            var y = ((uint)m.LParam & 0xFFFF0000) >> 16;

            // opened from the keyboard
            if (x == 0xFFFF && y == 0xFFFF)
            {
                foreach (var node in Nodes)
                {
                    ClickNodes(node, MouseLocation, MouseButtons.Right);
                }

                if (SelectedNodes.Count > 0)
                {
                    NodeContextMenu?.Show(this, new Point(2, 2));
                }
            }
        }

        base.WndProc(ref m);
    }

    public override void Refresh()
    {
        UpdateLayout();
        base.Refresh();
    }

    /// <summary>
    /// Hooks a node and all its child nodes into the tree events
    /// </summary>
    /// <param name="node">The node to add to the treeview</param>
    private void AddSubTreeNode(NavItem node)
    {
        // Hook into the nodes collection so that updates are trapped
        node.GetChildren().SubscribeItemsAdded(OnChildNodesAdded);
        node.GetChildren().SubscribeItemsRemoved(OnChildNodesRemoved);

        // Hook in all the events so that we can raise them ourselves
        node.SubscribePropertyChanged(OnNodeChanged);
        node.SubscribeExpanded(OnNodeExpanded);
        node.SubscribeCollapsed(OnNodeCollapsed);
        // Delegates compare equal by target and method, so the new delegate created in
        // RemoveSubTreeNode removes this one.
        node.GetLayout().AddCallback(new CellTemplate.Callback(OnLayoutChanged));

        foreach (var child in node.GetChildren())
        {
            // Hooks the whole subtree, because nodes that already have children raise no add
            // events for them.
            AddSubTreeNode(child);
        }
    }

    /// <summary>
    /// Unhooks a node and all its child nodes from the tree events
    /// </summary>
    /// <param name="node">The node to remove from the treeview</param>
    private void RemoveSubTreeNode(NavItem node)
    {
        node.GetChildren().UnsubscribeItemsAdded(OnChildNodesAdded);
        node.GetChildren().UnsubscribeItemsRemoved(OnChildNodesRemoved);

        // Unhook from all the events
        node.UnsubscribePropertyChanged(OnNodeChanged);
        node.UnsubscribeExpanded(OnNodeExpanded);
        node.UnsubscribeCollapsed(OnNodeCollapsed);
        node.GetLayout().RemoveCallback(new CellTemplate.Callback(OnLayoutChanged));

        foreach (var child in node.GetChildren())
        {
            RemoveSubTreeNode(child);
        }
    }

    /// <summary>
    /// Rebuilds the root collection ordered by level, linking each node to its neighbours
    /// </summary>
    private void OrderNodeCollection()
    {
        // Nodes at level 0 or below go last, and the others are ordered by level ahead of them.
        // Each node is then linked to its neighbours in this flat order.
        var rootNodes = Nodes.Where(node => node.GetLevel() <= 0);
        var orderedNodes = Nodes.Except(rootNodes).OrderBy(node => node.GetLevel());

        var list = new ItemList<NavItem>();
        list.AddRange(orderedNodes.ToList());
        list.AddRange(rootNodes);

        foreach (var node in list)
        {
            if (list.IndexOf(node) != 0)
            {
                node.SetPreviousItem(list[list.IndexOf(node) - 1]);
            }
            else
            {
                node.SetPreviousItem(null);
            }

            if (list.IndexOf(node) != list.Count - 1)
            {
                node.SetNextItem(list[list.IndexOf(node) + 1]);
            }
            else
            {
                node.SetNextItem(null);
            }
        }

        // Assigning through the property rehooks every node and lays the tree out again.
        Nodes = list;
    }

    /// <summary>
    /// Suspends the layout of the nodes
    /// </summary>
    public void BeginUpdate()
    {
        _layoutSuspended = true;
    }

    /// <summary>
    /// Resumes the layout of the nodes
    /// </summary>
    public void EndUpdate()
    {
        _layoutSuspended = false;
        UpdateLayout();
    }

    /// <summary>
    /// Computes the position of every visible node
    /// </summary>
    internal void UpdateLayout()
    {
        // Layout is frozen during a drag so rows don't shift under the cursor while drop targets
        // are hit-tested. It is also frozen between BeginUpdate and EndUpdate, so batch changes
        // cost a single layout.
        if (IsDragging || _layoutSuspended)
        {
            return;
        }

        if (!Nodes.Any())
        {
            return;
        }

        int top = 0;
        bool alternate = false;
        int index = 0;
        NavItem? previous = null;

        // The width restarts at zero and only grows in ArrangeNode, so it ends up as the widest
        // row. The height is set afterwards from the running top.
        ContentSize = new Size(0, 0);

        for (int i = 0; i <= Nodes.Count - 1; i++)
        {
            var node = Nodes[i];
            LayoutNode(node, ref previous, 0, ref top, ref alternate, ref index);
        }

        ContentSize = new Size(ContentSize.Width, top);
        VisibleNodeCount = index;
        Invalidate();
    }

    /// <summary>
    /// Depth-first walk that gives every visible row its bounds, its row index and its
    /// previous/next links. Children of a collapsed node are skipped, so GetNextItem and
    /// GetPreviousItem step through visible rows only, and the indexes compared in SelectRange and
    /// ToggleIntoCurrentSelection follow screen order.
    /// </summary>
    private void LayoutNode(NavItem node, ref NavItem? previous, int left, ref int top, ref bool alternate, ref int index)
    {
        ArrangeNode(node, top, left);
        top = top + NodeHeight;

        // The flag alternates on every visible row, whatever the depth, so consecutive rows always
        // get opposite values.
        node.SetAlternateRow(alternate);
        alternate = !alternate;

        node.SetIndex(index);
        index = index + 1;

        node.SetPreviousItem(previous);
        node.SetNextItem(null);
        if (previous != null)
        {
            previous.SetNextItem(node);
        }
        previous = node;

        if (node.GetExpanded())
        {
            foreach (var child in node.GetChildren())
            {
                LayoutNode(child, ref previous, left + Indent, ref top, ref alternate, ref index);
            }
        }
    }

    private void ArrangeNode(NavItem node, int top, int left)
    {
        // The 16-pixel glyph and icon are centred vertically in the row. With NodeHeight 20 both
        // start 2 pixels below the row top.
        int buttonTop = top + NodeHeight / 2 - _buttonSize / 2;
        node.SetGlyphBounds(new Rectangle(left + 3, buttonTop, _buttonSize, _buttonSize));

        int iconTop = top + NodeHeight / 2 - _iconSize / 2;

        if (ShowIcons)
        {
            node.SetIconBounds(new Rectangle(node.GetGlyphBounds().Right + 2, iconTop, _iconSize, _iconSize));
        }
        else
        {
            node.SetIconBounds(new Rectangle(node.GetGlyphBounds().Right, iconTop, 0, 0));
        }

        using (Graphics g = CreateGraphics())
        {
            SizeF textSize = g.MeasureString(node.GetTitle(), Font);
            // The title starts 2 pixels after the icon, or straight after the glyph when icons are
            // hidden.
            node.SetTitleBounds(new Rectangle(node.GetIconBounds().Right + 2, top, (int)textSize.Width + 1, NodeHeight));

            int labelsWidth = 0;
            int labelHeight = 0;
            var format = StringFormat.GenericTypographic;

            foreach (NodeLabel label in node.GetLayout().GetLabels())
            {
                SizeF labelSize = g.MeasureString(label.GetText(), _labelFont, 0, format);
                labelsWidth += (int)labelSize.Width;
                labelHeight = (int)labelSize.Height;
            }

            // The label area starts 9 pixels after the title and is the summed label text width
            // plus 12. Its height comes from the last label measured, or 3 when there are no
            // labels.
            node.SetLabelsBounds(new Rectangle(node.GetTitleBounds().Right + 9, top + 3, labelsWidth + 12, labelHeight + 3));
        }

        // Row bounds span the whole row content, from the indent to the end of the labels.
        // GetNodeRectangle and rendering take their top from it.
        node.SetRowBounds(new Rectangle(left, top, node.GetLabelsBounds().Right - left, NodeHeight));

        if (ContentSize.Width < node.GetLabelsBounds().Right + 2)
        {
            ContentSize = new Size(node.GetLabelsBounds().Right + 2, ContentSize.Height);
        }
    }

    private void LoadImages()
    {
        // The previous glyphs are disposed before recolouring, because this runs again on every
        // theme change.
        DisposeImages();

        _expandGlyph = BitmapHelpers.Recolor(ImageResources.GetExpand(), ThemeProvider.Current().GetPalette().LightText());
        _expandGlyphHover = BitmapHelpers.Recolor(ImageResources.GetExpand(), ThemeProvider.Current().GetPalette().AccentHighlight());
        _expandGlyphSelectedHover = BitmapHelpers.Recolor(ImageResources.GetExpandSelectedHover(), ThemeProvider.Current().GetPalette().LightText());
        _collapseGlyph = BitmapHelpers.Recolor(ImageResources.GetCollapse(), ThemeProvider.Current().GetPalette().LightText());
        _collapseGlyphHover = BitmapHelpers.Recolor(ImageResources.GetCollapse(), ThemeProvider.Current().GetPalette().AccentHighlight());
        _collapseGlyphSelectedHover = BitmapHelpers.Recolor(ImageResources.GetCollapseSelectedHover(), ThemeProvider.Current().GetPalette().LightText());
    }

    private void DisposeImages()
    {
        if (_expandGlyph != null)
        {
            _expandGlyph.Dispose();
        }

        if (_expandGlyphHover != null)
        {
            _expandGlyphHover.Dispose();
        }

        if (_expandGlyphSelectedHover != null)
        {
            _expandGlyphSelectedHover.Dispose();
        }

        if (_collapseGlyph != null)
        {
            _collapseGlyph.Dispose();
        }

        if (_collapseGlyphHover != null)
        {
            _collapseGlyphHover.Dispose();
        }

        if (_collapseGlyphSelectedHover != null)
        {
            _collapseGlyphSelectedHover.Dispose();
        }
    }

    /// <summary>
    /// Hover all nodes on mouse hover
    /// </summary>
    private void HoverNodes()
    {
        if (!ClientRectangle.Contains(PointToClient(Control.MousePosition)))
        {
            if (IsDragging && _dropTarget != null)
            {
                _dropTarget = null;
                Invalidate();
            }
            return;
        }

        foreach (var node in Nodes)
        {
            HoverNodes(node, MouseLocation);
        }
    }

    /// <summary>
    /// Disable hover on a node and its children
    /// </summary>
    /// <param name="node">The parent node</param>
    private void HideNodeHover(NavItem node)
    {
        node.SetGlyphHovered(false);

        foreach (var child in node.GetChildren())
        {
            HideNodeHover(child);
        }
        Invalidate();
    }

    /// <summary>
    /// Hover a node and its children on mouse hover
    /// </summary>
    /// <param name="node">The parent node</param>
    /// <param name="p">The location of mouse</param>
    private void HoverNodes(NavItem node, Point p)
    {
        if (IsDragging)
        {
            Rectangle nodeRect = GetNodeRectangle(node);

            if (nodeRect.Contains(MouseLocation))
            {
                // To prevent drag n drop over a dragged node
                var target = _draggedNodes!.Contains(node) ? null : node;

                if (_dropTarget != target)
                {
                    _dropTarget = target;
                    Invalidate();
                }
            }
        }
        else
        {
            // Only the expand glyph counts for hover. The flag stored through SetGlyphHovered is
            // read back in RenderNode to pick the hover glyph.
            bool hovering = node.GetGlyphBounds().Contains(p);

            if (node.IsGlyphHovered() != hovering)
            {
                node.SetGlyphHovered(hovering);
                Invalidate();
            }
        }

        foreach (var child in node.GetChildren())
        {
            HoverNodes(child, p);
        }
    }

    /// <summary>
    /// Performs the selection of a node
    /// </summary>
    /// <param name="node">The node that is part of the chain</param>
    /// <param name="p">The position on the tree-view</param>
    /// <param name="button">Which mouse button was clicked</param>
    private void ClickNodes(NavItem node, Point p, MouseButtons button)
    {
        Rectangle nodeRect = GetNodeRectangle(node);

        if (nodeRect.Contains(p))
        {
            // A click on the glyph only toggles expansion. A click anywhere else in the row deals
            // with selection.
            if (node.GetGlyphBounds().Contains(p))
            {
                if (button == MouseButtons.Left)
                {
                    node.SetExpanded(!node.GetExpanded());
                }
            }
            else
            {
                if (button == MouseButtons.Left)
                {
                    // Shift is pressed
                    if (MultiSelect && Control.ModifierKeys == Keys.Shift)
                    {
                        ExtendSelection(node);
                        return;
                    }
                    // Ctrl is pressed
                    if (MultiSelect && Control.ModifierKeys == Keys.Control)
                    {
                        ToggleIntoCurrentSelection(node);
                        return;
                    }
                    // Pressing an already selected node keeps the whole multi-selection, so it can
                    // be dragged as a group. The press is recorded so that a release without
                    // movement narrows the selection to this node in OnMouseUp.
                    if (!SelectedNodes.Contains(node))
                    {
                        SelectNode(node);
                    }

                    _pressLocation = MouseLocation;
                    _mousePressed = true;
                    _pressedNode = node;
                    return;
                }

                if (button == MouseButtons.Right)
                {
                    // Right-click with Shift or Ctrl leaves the selection untouched, so the
                    // context menu acts on the existing multi-selection.
                    if (MultiSelect && Control.ModifierKeys == Keys.Shift)
                    {
                        return;
                    }
                    if (MultiSelect && Control.ModifierKeys == Keys.Control)
                    {
                        return;
                    }
                    if (!SelectedNodes.Contains(node))
                    {
                        SelectNode(node);
                    }
                    return;
                }
            }
        }

        if (node.GetExpanded())
        {
            foreach (var child in node.GetChildren())
            {
                ClickNodes(child, p, button);
            }
        }
    }

    /// <summary>
    /// Toggles the expansion of a double clicked node
    /// </summary>
    /// <param name="node">The node that is part of the chain</param>
    /// <param name="p">The position on the treeview</param>
    private void DoubleClickNodes(NavItem node, Point p)
    {
        Rectangle nodeRect = GetNodeRectangle(node);

        if (nodeRect.Contains(p))
        {
            // A double-click on the glyph is left to the single-click toggle, so the node isn't
            // toggled twice.
            if (!node.GetGlyphBounds().Contains(p))
            {
                node.SetExpanded(!node.GetExpanded());
            }
            return;
        }

        if (node.GetExpanded())
        {
            foreach (var child in node.GetChildren())
            {
                DoubleClickNodes(child, p);
            }
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Selects a single node on the treeview
    /// </summary>
    /// <param name="node">The node to select</param>
    public void SelectNode(NavItem? node)
    {
        // The selection is cleared first, so passing null just deselects everything and leaves
        // anchor and focus as they were.
        _selectedNodes.Clear();
        if (node == null)
        {
            return;
        }
        _selectedNodes.Add(node);
        _anchorNode = node;
        _focusNode = node;
        Invalidate();
    }

    /// <summary>
    /// Selects a node based on a point on the screen
    /// </summary>
    /// <param name="p">A point in screen coordinates</param>
    public void SelectNode(Point p)
    {
        // Clears the selection, then right-click hit tests the point converted from screen to
        // client coordinates. That selects the row under it, if any.
        _selectedNodes.Clear();
        p = PointToClient(p);

        foreach (var node in Nodes)
        {
            ClickNodes(node, p, MouseButtons.Right);
        }

        Invalidate();
    }

    /// <summary>
    /// Selects a range of nodes, that is each node between two nodes
    /// </summary>
    /// <param name="nodeOne">The first node to select</param>
    /// <param name="nodeTwo">The second node to select</param>
    public void SelectRange(NavItem nodeOne, NavItem nodeTwo)
    {
        List<NavItem> nodeRange = new();

        if (nodeOne == nodeTwo)
        {
            nodeRange.Add(nodeOne);
        }

        // Walks the previous/next links from nodeOne until nodeTwo is reached, both ends included.
        // The links follow visible rows, so both nodes must have been laid out.
        if (nodeOne.GetIndex() < nodeTwo.GetIndex())
        {
            var curNode = nodeOne;
            nodeRange.Add(curNode);

            while (curNode != nodeTwo && curNode != null)
            {
                curNode = curNode.GetNextItem();
                nodeRange.Add(curNode!);
            }
        }
        else if (nodeOne.GetIndex() > nodeTwo.GetIndex())
        {
            var curNode = nodeOne;
            nodeRange.Add(curNode);

            while (curNode != nodeTwo && curNode != null)
            {
                curNode = curNode.GetPreviousItem();
                nodeRange.Add(curNode!);
            }
        }

        // The anchor is left alone here so that repeated Shift+click or Shift+arrow keeps
        // extending from the same starting node.
        SelectNodes(nodeRange, false);
    }

    /// <summary>
    /// Selects a list of nodes
    /// </summary>
    /// <param name="nodes">The nodes to select</param>
    /// <param name="updateAnchor">Whether the last node becomes the anchor of the selection</param>
    public void SelectNodes(List<NavItem> nodes, bool updateAnchor)
    {
        _selectedNodes.Clear();
        foreach (var node in nodes)
        {
            _selectedNodes.Add(node);
        }
        // The anchor and focus move to the last node only when asked and only when the list is not
        // empty.
        if (updateAnchor && _selectedNodes.Count > 0)
        {
            _anchorNode = _selectedNodes[_selectedNodes.Count - 1];
            _focusNode = _selectedNodes[_selectedNodes.Count - 1];
        }
        Invalidate();
    }

    /// <summary>
    /// Extends the selection from the anchor node to the given node
    /// </summary>
    /// <param name="node">The node to extend the selection to</param>
    private void ExtendSelection(NavItem node)
    {
        // With no anchor yet, the clicked node becomes the anchor, so the range is that node
        // alone.
        _anchorNode ??= node;
        _focusNode = node;
        SelectRange(_anchorNode, _focusNode);
    }

    /// <summary>
    /// Toggles a node into or out of the current selection
    /// </summary>
    /// <param name="node">The node to toggle</param>
    public void ToggleIntoCurrentSelection(NavItem node)
    {
        if (_selectedNodes.Contains(node))
        {
            _selectedNodes.Remove(node);

            // When the removed node was both anchor and focus, the first remaining selected node
            // takes both roles, or both become null once nothing is selected.
            if (_anchorNode == node && _focusNode == node)
            {
                if (_selectedNodes.Count > 0)
                {
                    _anchorNode = _selectedNodes[0];
                    _focusNode = _selectedNodes[0];
                }
                else
                {
                    _anchorNode = null;
                    _focusNode = null;
                }
            }

            // When only the anchor was removed, it moves one row toward the focus, keeping the
            // range end on the same side. For example, with anchor at index 5 and focus at 2, the
            // new anchor is the row at index 4.
            if (_anchorNode == node)
            {
                if (_focusNode!.GetIndex() < node.GetIndex())
                {
                    _anchorNode = node.GetPreviousItem();
                }
                else if (_focusNode.GetIndex() > node.GetIndex())
                {
                    _anchorNode = node.GetNextItem();
                }
                else
                {
                    _anchorNode = _focusNode;
                }
            }

            if (_focusNode == node)
            {
                if (_anchorNode!.GetIndex() < node.GetIndex())
                {
                    _focusNode = node.GetPreviousItem();
                }
                else if (_anchorNode.GetIndex() > node.GetIndex())
                {
                    _focusNode = node.GetNextItem();
                }
                else
                {
                    _focusNode = _anchorNode;
                }
            }
        }
        else
        {
            _selectedNodes.Add(node);
            _anchorNode = node;
            _focusNode = node;
        }
        Invalidate();
    }

    /// <summary>
    /// Computes the row rectangle of a node
    /// </summary>
    /// <returns>The rectangle that covers the row of the node</returns>
    public Rectangle GetNodeRectangle(NavItem node)
    {
        if (node.GetParent() != null && !node.GetParent().GetExpanded())
        {
            // A node whose parent is collapsed gets a rectangle that contains no point, so hit
            // tests ignore it.
            return new Rectangle(-1, -1, -1, -1);
        }

        // The row rectangle is at least as wide as the view, so the highlight fills the row even
        // when content is narrower.
        int width = Math.Max(ContentSize.Width, Viewport.Width);
        return new Rectangle(0, node.GetRowBounds().Top, width, NodeHeight);
    }

    /// <summary>
    /// Scrolling to show the selected node
    /// </summary>
    public void ScrollToSelection()
    {
        // Does nothing without a selection. With MultiSelect on, the focus node decides the scroll
        // instead of the first selected node.
        if (SelectedNodes.Count == 0)
        {
            return;
        }

        for (int i = 0; i < SelectedNodes.Count; i++)
        {
            SelectedNodes[i].ExpandAncestors();
        }

        int topY;

        if (!MultiSelect)
        {
            topY = SelectedNodes[0].GetRowBounds().Top;
        }
        else
        {
            topY = _focusNode!.GetRowBounds().Top;
        }

        // A row below the view is scrolled so that its bottom lines up with the view bottom. With
        // topY 300, NodeHeight 20 and a view 200 high, the scroll goes to 120.
        int bottomY = topY + NodeHeight;

        if (topY < Viewport.Top)
        {
            VScrollTo(topY);
        }

        if (bottomY > Viewport.Bottom)
        {
            VScrollTo(bottomY - Viewport.Height);
        }
    }

    /// <summary>
    /// Sorts all nodes based on the specified comparer
    /// </summary>
    public void SortNodes()
    {
        // Without a comparer nothing is sorted. Roots are sorted first, then every level below
        // them.
        if (NodeComparer == null)
        {
            return;
        }

        Nodes.Sort(NodeComparer);

        foreach (var node in Nodes)
        {
            SortNodes(node);
        }
    }

    /// <summary>
    /// Sorts the children of a node based on the specified comparer
    /// </summary>
    private void SortNodes(NavItem node)
    {
        node.GetChildren().Sort(NodeComparer!);

        foreach (var child in node.GetChildren())
        {
            SortNodes(child);
        }
    }

    /// <summary>
    /// Returns the first node with the specified path
    /// </summary>
    /// <param name="path">The path of the node to look for</param>
    /// <returns>The matching node</returns>
    public NavItem? FindByPath(string path)
    {
        foreach (var node in Nodes)
        {
            var found = FindByPath(node, path, true);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    private NavItem? FindByPath(NavItem node, string path, bool recurse)
    {
        // Returns the first match in depth-first order, checking a node before its children.
        if (node.GetPath() == path)
        {
            return node;
        }

        foreach (var child in node.GetChildren())
        {
            if (child.GetPath() == path)
            {
                return child;
            }

            if (recurse)
            {
                var found = FindByPath(child, path, true);
                if (found != null)
                {
                    return found;
                }
            }
        }

        return null;
    }
    #endregion

    #region Drag and drop

    /// <summary>
    /// Starts dragging the selected nodes
    /// </summary>
    protected override void BeginDrag()
    {
        if (!AllowDrag)
        {
            _mousePressed = false;
            return;
        }

        _draggedNodes = new List<NavItem>();
        foreach (var node in SelectedNodes)
        {
            _draggedNodes.Add(node);
        }

        // Remove any descendants of selected nodes
        foreach (var node in _draggedNodes.ToList())
        {
            // A node with any dragged ancestor is dropped here. Moving the ancestor carries its
            // descendants along, so moving the descendant as well would detach it from that
            // subtree.
            if (_draggedNodes.Any(node.HasAncestor))
            {
                _draggedNodes.Remove(node);
            }
        }

        _mousePressed = false;
        Cursor = Cursors.SizeAll;
        base.BeginDrag();
    }

    private void UpdateDragCursor()
    {
        if (!AllowDrag)
        {
            return;
        }

        var destination = _dropTarget;
        if (destination == null)
        {
            if (Cursor != Cursors.No)
            {
                Cursor = Cursors.No;
            }

            return;
        }

        if (IsDropOnParent(destination))
        {
            destination = destination.GetParent();
        }

        // The check runs silently here because it repeats on every mouse move. Only the check on
        // drop shows the error dialog.
        if (!CanMoveNodes(_draggedNodes!, destination, false))
        {
            if (Cursor != Cursors.No)
            {
                Cursor = Cursors.No;
            }

            return;
        }

        if (Cursor != Cursors.SizeAll)
        {
            Cursor = Cursors.SizeAll;
        }
    }

    /// <summary>
    /// Moves the dragged nodes under the drop target
    /// </summary>
    private void EndDrag()
    {
        if (!AllowDrag)
        {
            return;
        }

        var destination = _dropTarget;
        if (destination == null)
        {
            CancelDrag();
            return;
        }

        if (IsDropOnParent(destination))
        {
            destination = destination.GetParent();
        }

        // Check all of the nodes can be moved
        if (CanMoveNodes(_draggedNodes!, destination, true))
        {
            // The selection is copied first because taking a child out of its parent raises
            // OnChildNodesRemoved, which drops it from SelectedNodes. The copy is added back once
            // the move is done.
            var currentSelection = SelectedNodes.ToList();

            OnNodesMoving(_draggedNodes!, destination);

            foreach (var node in _draggedNodes!)
            {
                // remove node from its parent
                if (node.GetParent() == null)
                {
                    Nodes.RemoveItem(node);
                }
                else
                {
                    node.GetParent().GetChildren().RemoveItem(node);
                }

                // add node to the destination node
                destination.GetChildren().Add(node);
            }

            // The destination's children are re-sorted after the move, and the destination is
            // expanded so the moved nodes are visible.
            if (NodeComparer != null)
            {
                destination.GetChildren().Sort(NodeComparer);
            }

            // make destination expanded
            destination.SetExpanded(true);

            OnNodesMoved(_draggedNodes!);

            // Re-select the nodes that the move took out of the selection
            foreach (var node in currentSelection.Where(n => !_selectedNodes.Contains(n)))
            {
                _selectedNodes.Add(node);
            }
        }

        CancelDrag();
        UpdateLayout();
    }

    /// <summary>
    /// Escape from dragging mode
    /// </summary>
    protected override void CancelDrag()
    {
        _draggedNodes = null;
        _dropTarget = null;
        Cursor = Cursors.Default;
        Invalidate();

        base.CancelDrag();
    }

    /// <summary>
    /// Determines whether a drop on the node goes to its parent instead
    /// </summary>
    protected bool IsDropOnParent(NavItem node)
    {
        return false;
    }

    /// <summary>
    /// Determines whether the nodes can be moved under the destination
    /// </summary>
    /// <param name="nodes">The nodes being moved</param>
    /// <param name="destination">Where the user is trying to drop the nodes</param>
    /// <param name="verbose">Whether to display error messages</param>
    /// <returns>Boolean whether it's legal to move</returns>
    protected bool CanMoveNodes(List<NavItem> nodes, NavItem? destination, bool verbose)
    {
        if (destination == null)
        {
            return false;
        }

        // A move is refused if any node is the destination itself, already sits directly under it,
        // or is one of its ancestors. The last case would make a node its own descendant.
        foreach (var node in nodes)
        {
            // Check if destination is in itself
            if (node == destination)
            {
                if (verbose)
                {
                    MessageDialog.ShowError(ResourceStrings.Get(1220997370) + node.GetTitle() + ResourceStrings.Get(1220997335), Application.ProductName, MessageIcon.None);
                }
                return false;
            }

            // Check if it's been moved to the same parent
            if (node.GetParent() != null && node.GetParent() == destination)
            {
                if (verbose)
                {
                    MessageDialog.ShowError(ResourceStrings.Get(1220997370) + node.GetTitle() + ResourceStrings.Get(1220997335), Application.ProductName, MessageIcon.None);
                }
                return false;
            }

            // Check that we aren't trying to move the node to one of its children
            for (var parent = destination.GetParent(); parent != null; parent = parent.GetParent())
            {
                if (node == parent)
                {
                    if (verbose)
                    {
                        MessageDialog.ShowError(ResourceStrings.Get(1220997370) + node.GetTitle() + ResourceStrings.Get(1220997398), Application.ProductName, MessageIcon.None);
                    }
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Performed before the nodes are moved
    /// </summary>
    protected void OnNodesMoving(List<NavItem> nodes, NavItem destination)
    {
    }

    /// <summary>
    /// Performed after the nodes are moved
    /// </summary>
    protected void OnNodesMoved(List<NavItem> nodes)
    {
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Render the surface
    /// </summary>
    /// <param name="g"></param>
    protected override void PaintContent(Graphics g)
    {
        var bgBrush = new SolidBrush(ThemeProvider.Current().GetPalette().ControlBackground());

        try
        {
            g.FillRectangle(bgBrush, ClientRectangle);
        }
        finally
        {
            bgBrush.Dispose();
        }

        foreach (var node in Nodes)
        {
            RenderNode(node, g);
        }
    }

    /// <summary>
    /// Individually draws the nodes
    /// </summary>
    /// <param name="node"></param>
    /// <param name="g"></param>
    private void RenderNode(NavItem node, Graphics g)
    {
        Rectangle nodeRect = GetNodeRectangle(node);
        var nodeBackgroundColor = ThemeProvider.Current().GetPalette().ControlBackground();

        // Selected node background color
        if (SelectedNodes.Count > 0)
        {
            if (SelectedNodes.Contains(node))
            {
                // Drop-target rows use the same colours as selected rows, and both change with
                // control focus.
                nodeBackgroundColor = Focused ?
                    ThemeProvider.Current().GetPalette().AccentSelection() :
                    ThemeProvider.Current().GetPalette().GreySelection();
            }
        }

        // Drop target background color
        if (IsDragging && _dropTarget == node)
        {
            nodeBackgroundColor = Focused ?
                ThemeProvider.Current().GetPalette().AccentSelection() :
                ThemeProvider.Current().GetPalette().GreySelection();
        }

        var nodeBackgroundColorBrush = new SolidBrush(nodeBackgroundColor);

        try
        {
            if (RoundSelectedNode)
            {
                using var roundedPath = RoundedPaths.Create(nodeRect, 8);
                g.FillPath(nodeBackgroundColorBrush, roundedPath);
            }
            else
            {
                g.FillRectangle(nodeBackgroundColorBrush, nodeRect);
            }
        }
        finally
        {
            nodeBackgroundColorBrush.Dispose();
        }

        if (node.GetChildren().Count > 0)
        {
            var location = node.GetGlyphBounds().Location;
            var pt = new Point(location.X - 1, location.Y - 1);

            var expanded = node.GetExpanded();
            var hovering = node.IsGlyphHovered();
            var selected = SelectedNodes.Contains(node);

            // Expanded nodes show the collapse glyph, which is replaced by a hover variant while
            // the pointer is over it. Collapsed nodes show the expand glyph or its hover variant.
            var img = _collapseGlyph;

            if (expanded && hovering)
            {
                img = selected ? _collapseGlyphSelectedHover : _collapseGlyphHover;
            }
            else if (!expanded)
            {
                img = hovering ? (selected ? _expandGlyphSelectedHover : _expandGlyphHover) : _expandGlyph;
            }

            g.DrawImageUnscaled(img!, pt);
        }

        // Render icon
        if (ShowIcons && node.GetIcon() != null)
        {
            if (node.GetExpanded() && node.GetHoverIcon() != null)
            {
                g.DrawImageUnscaled(node.GetHoverIcon(), node.GetIconBounds().Location);
            }
            else
            {
                g.DrawImageUnscaled(node.GetIcon(), node.GetIconBounds().Location);
            }
        }

        using var sf = new StringFormat
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center,
        };

        // Render the text
        if (node.Group != NavItem.ItemGroup.NONE)
        {
            var color = ThemeProvider.Current().GetPalette().DisabledText();

            if (node.Group == NavItem.ItemGroup.ERROR)
            {
                color = Color.OrangeRed;
            }

            if (node.Group == NavItem.ItemGroup.SUCCESS)
            {
                color = Color.SpringGreen;
            }

            var titleTextBrush = new SolidBrush(color);

            try
            {
                g.DrawString(node.GetTitle(), Font, titleTextBrush, node.GetTitleBounds(), sf);
            }
            finally
            {
                titleTextBrush.Dispose();
            }
        }
        else
        {
            var titleTextBrush = new SolidBrush(node.GetColor());

            try
            {
                var titleTextBrushHover = new SolidBrush(ColorContrast.GetContrastHtmlColor(ThemeProvider.Current().GetPalette().AccentSelection()));

                try
                {
                    // Selected or drop-target titles use a colour contrasting with the focused
                    // selection colour, but only while the control has focus.
                    if (((SelectedNodes.Count > 0 && SelectedNodes.Contains(node)) ||
                        (IsDragging && _dropTarget == node)) && Focused)
                    {
                        g.DrawString(node.GetTitle(), Font, titleTextBrushHover, node.GetTitleBounds(), sf);
                    }
                    else
                    {
                        g.DrawString(node.GetTitle(), Font, titleTextBrush, node.GetTitleBounds(), sf);
                    }
                }
                finally
                {
                    titleTextBrushHover.Dispose();
                }
            }
            finally
            {
                titleTextBrush.Dispose();
            }
        }

        var posX = 0;

        foreach (var label in node.GetLayout().GetLabels())
        {
            if (!label.IsVisible() || string.IsNullOrEmpty(label.GetText()))
            {
                continue;
            }

            // Tag colours come from the painter's colour set whose name matches the label
            // category. When no set matches, fixed resource colours are used.
            var colorFill = node.GetPainter().GetColorSets()
                .FirstOrDefault(o => o.GetName() == label.GetCategory())?.GetPrimaryColor() ??
                ColorTranslator.FromHtml(ResourceStrings.Get(1220997458));

            var colorBorder = node.GetPainter().GetColorSets()
                .FirstOrDefault(o => o.GetName() == label.GetCategory())?.GetSecondaryColor() ??
                ColorTranslator.FromHtml(ResourceStrings.Get(1220997458));

            var colorText = node.GetPainter().GetColorSets()
                .FirstOrDefault(o => o.GetName() == label.GetCategory())?.GetTertiaryColor() ??
                ColorTranslator.FromHtml(ResourceStrings.Get(1220997536));

            using var penBorder = new Pen(ThemeProvider.Current().GetPalette().BorderColor());
            using var tagFillBrush = new SolidBrush(colorFill);
            using var tagTextBrush = new SolidBrush(colorText);
            using var scope = new GraphicsScope(g);

            var tagX = posX != 0 ? posX : node.GetLabelsBounds().X;
            var tagY = node.GetLabelsBounds().Y;
            var format = StringFormat.GenericTypographic;

            var size = g.MeasureString(label.GetText(), _labelFont, 0, format);
            using var path = TagPath(size, tagX, tagY);

            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.HighQuality;

            if (label.UsesGradient())
            {
                using var gradientBrush = new PathGradientBrush(path)
                {
                    CenterPoint = new PointF(tagX + 3, tagY),
                    CenterColor = colorFill,
                    SurroundColors = new[] { colorBorder },
                };

                g.FillPath(gradientBrush, path);
            }
            else
            {
                g.FillPath(tagFillBrush, path);
            }

            g.DrawPath(penBorder, path);

            g.DrawString(label.GetText(), _labelFont, tagTextBrush, tagX + 4, tagY);

            // Runs after drawing so the next tag starts past this one.
            posX = posX == 0 ? node.GetLabelsBounds().X + 15 + (int)size.Width + 7 : posX + 15 + (int)size.Width + 7;
        }

        RenderNodes(node, g);
    }

    /// <summary>
    /// Builds an eight-sided tag outline with 3-pixel cut corners around the text. It is
    /// textSize.Width + 12 wide and textSize.Height + 3 tall, starting at (x, y).
    /// </summary>
    private GraphicsPath TagPath(SizeF textSize, int x, int y)
    {
        var path = new GraphicsPath();

        path.AddLine(x + 3, y, x + textSize.Width + 9, y);
        path.AddLine(x + textSize.Width + 12, y + 3, x + textSize.Width + 12, y + textSize.Height);
        path.AddLine(x + textSize.Width + 9, y + textSize.Height + 3, x + 3, y + textSize.Height + 3);
        path.AddLine(x, y + textSize.Height, x, y + 3);

        path.CloseFigure();

        return path;
    }

    /// <summary>
    /// Render the visible child nodes
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="g"></param>
    private void RenderNodes(NavItem parent, Graphics g)
    {
        if (parent.GetExpanded())
        {
            foreach (var node in parent.GetChildren())
            {
                if (node.GetExpanded())
                {
                    RenderNodes(node, g);
                }

                // Rows starting above the view are skipped. The loop stops at the first child that
                // starts below the bottom edge, since later siblings lie further down.
                var belowTop = Viewport.Top <= node.GetRowBounds().Y;
                var aboveBottom = node.GetRowBounds().Y < Viewport.Top + Viewport.Height;
                var pastBottom = node.GetRowBounds().Y > Viewport.Top + Viewport.Height;

                if (belowTop & aboveBottom)
                {
                    RenderNode(node, g);
                }

                if (pastBottom)
                {
                    return;
                }
            }
        }
    }
    #endregion
}
