/*
 * Keeps two themed context menus for a dock zone: a card menu whose entries are ordered by each
 * tagged Card's MemberIndex, and a four-entry action menu. Callers add or remove card entries
 * through AddItem and RemoveItem, and each change rebuilds the card menu from the menuItems list.
 * The action menu is built lazily on the first ShowMenu call and reused after that. The bounds,
 * flags, indexes and active item are plain values that callers set and read through the Get/Set
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

sealed class ContextMenuHost
{
    /// <summary>
    /// Set once by the constructor through the private SetOwner, so the owner cannot change after
    /// construction.
    /// </summary>
    private DockZone owner;
    private Rectangle contentBounds;
    private Rectangle toolBounds;
    private Rectangle previewBounds;
    private bool visible;
    private bool enabled;
    private bool locked;
    private int lastIndex;
    private int offset;
    private bool dirty;
    private ItemLayoutInfo activeItem;
    private Dictionary<Card, ItemLayoutInfo> itemLayouts = new Dictionary<Card, ItemLayoutInfo>();
    /// <summary>
    /// Holds the card entries in insertion order; itemsMenu only ever gets a reordered copy of this
    /// list from RebuildMenu.
    /// </summary>
    private List<ToolStripMenuItem> menuItems = new List<ToolStripMenuItem>();
    private ThemedContextMenu itemsMenu = new ThemedContextMenu();
    /// <summary>
    /// Counting these entries tells EnsureMenuItems whether the action menu has already been built.
    /// </summary>
    private List<ToolStripMenuItem> actionItems = new List<ToolStripMenuItem>();
    private ThemedContextMenu actionMenu = new ThemedContextMenu();

    public ContextMenuHost(DockZone owner)
    {
        SetOwner(owner);
    }

    public DockZone GetOwner()
    {
        return owner;
    }

    private void SetOwner(DockZone value)
    {
        owner = value;
    }

    public Rectangle GetContentBounds()
    {
        return contentBounds;
    }

    public void SetContentBounds(Rectangle value)
    {
        contentBounds = value;
    }

    public Rectangle GetToolBounds()
    {
        return toolBounds;
    }

    public void SetToolBounds(Rectangle value)
    {
        toolBounds = value;
    }

    public Rectangle GetPreviewBounds()
    {
        return previewBounds;
    }

    public void SetPreviewBounds(Rectangle value)
    {
        previewBounds = value;
    }

    public bool GetVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public int GetLastIndex()
    {
        return lastIndex;
    }

    public void SetLastIndex(int value)
    {
        lastIndex = value;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public bool GetDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public ItemLayoutInfo GetActiveItem()
    {
        return activeItem;
    }

    public void SetActiveItem(ItemLayoutInfo value)
    {
        activeItem = value;
    }

    public void ShowMenu(Control control, Point location)
    {
        // Builds the action entries the first time only, so they exist before the menu is shown.
        EnsureMenuItems();
        actionMenu.Show(control, location);
    }

    public void ShowMenuAdjusted(Control control, Point location)
    {
        // Shifts the menu left by its own width less 25 pixels. For example, with location.X = 500
        // and a menu 200 wide, it opens at x = 325.
        location.X = location.X - itemsMenu.Bounds.Width + 25;
        itemsMenu.Show(control, location);
    }

    /// <summary>
    /// Every add or remove rebuilds the whole card menu, so its order always follows the cards'
    /// MemberIndex values.
    /// </summary>
    public void AddItem(ToolStripMenuItem item)
    {
        menuItems.Add(item);
        RebuildMenu();
    }

    public void RemoveItem(ToolStripMenuItem item)
    {
        menuItems.Remove(item);
        RebuildMenu();
    }

    /// <summary>
    /// Entries whose Tag is not a Card are skipped. If several entries carry the same card, the
    /// loop keeps the last one, and it returns null when none match.
    /// </summary>
    public ToolStripMenuItem FindItem(Card card)
    {
        ToolStripMenuItem result = null;
        foreach (ToolStripMenuItem item in menuItems)
        {
            Card tagCard = item.Tag as Card;
            if (tagCard == null)
                continue;

            if (tagCard == card)
                result = item;
        }

        return result;
    }

    /// <summary>
    /// Lists items in ascending Card.MemberIndex, one pass per possible row. Only indexes from 0 to
    /// Count - 1 are reached, and items with the same index keep their list order. The cost is Count squared.
    /// </summary>
    public void RebuildMenu()
    {
        // Clearing first keeps the rebuilt menu from holding both the old and the new order.
        itemsMenu.Items.Clear();

        int order = 0;
        List<ToolStripMenuItem> ordered = new List<ToolStripMenuItem>();
        // For example, three entries with MemberIndex 2, 0 and 1 are picked up on passes 0, 1 and
        // 2 as the second, third and first entry. An entry with MemberIndex 3 or -1 would never
        // match a pass.
        for (int i = 0; i < menuItems.Count; i++)
        {
            foreach (ToolStripMenuItem item in menuItems)
            {
                // The cast assumes every item in menuItems is tagged with a Card. A different tag
                // type throws here, and a null tag throws when MemberIndex is read.
                if (((Card)item.Tag).MemberIndex == order)
                    ordered.Add(item);
            }
            order++;
        }

        // Only the entries collected above reach the menu, so an entry whose index is out of range
        // stays in menuItems but is not shown.
        foreach (ToolStripMenuItem item in ordered)
            itemsMenu.Items.Add(item);
    }

    private void EnsureMenuItems()
    {
        // Runs only while actionItems is empty, so later calls do not add the four entries again.
        if (actionItems.Count == 0)
        {
            ToolStripMenuItem firstItem = new ToolStripMenuItem(ResourceStrings.K(1220998943));
            firstItem.Tag = ResourceStrings.K(1220999035);
            firstItem.Image = CloseIcons.Dark();
            firstItem.Click += OnMenuItemClick;

            ToolStripMenuItem secondItem = new ToolStripMenuItem(ResourceStrings.K(1220998994));
            secondItem.Tag = ResourceStrings.K(1220999097);
            secondItem.Image = CloseIcons.Light();
            secondItem.Click += OnMenuItemClick;

            ToolStripMenuItem thirdItem = new ToolStripMenuItem(ResourceStrings.K(1220999059));
            thirdItem.Tag = ResourceStrings.K(1220999152);
            thirdItem.Click += OnMenuItemClick;

            ToolStripMenuItem fourthItem = new ToolStripMenuItem(ResourceStrings.K(1220999118));
            fourthItem.Tag = ResourceStrings.K(1220998188);
            fourthItem.Click += OnMenuItemClick;

            // Each entry goes into both actionItems, which guards against rebuilding, and
            // actionMenu, which displays it.
            actionItems.Add(firstItem);
            actionItems.Add(secondItem);
            actionItems.Add(thirdItem);
            actionItems.Add(fourthItem);

            actionMenu.Items.Add(firstItem);
            actionMenu.Items.Add(secondItem);
            actionMenu.Items.Add(thirdItem);
            actionMenu.Items.Add(fourthItem);
        }
    }

    private void OnMenuItemClick(object sender, EventArgs e)
    {
        object tag = (sender as ToolStripMenuItem).Tag;
    }
}
