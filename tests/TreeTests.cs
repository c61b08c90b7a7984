/*
 * Drives NodeTreeView and SelectionListBox with real pointer and key input sent through the
 * external xdotool process, then checks expansion, selection, drag moves, sorting and path lookup,
 * plus list remeasuring and TagPainter's output. Input tests put their control in one shared form
 * through Show, and every xdotool call is followed by Pump so the message loop dispatches the
 * resulting events before any assertion runs. Tree builds a fresh fixture each time and stores its
 * nodes in fields that the assertions compare against. The tests that send no input never show the
 * form.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;

// The tree and the list driven the way a user drives them: the real pointer and keys (xdotool)
// under Xvfb. Rows are NodeHeight (20) high; a root's expand glyph sits at x 3..19.
public class TreeTests : IDisposable
{
    /// <summary>
    /// The manual start position at the screen origin keeps the form where it was placed. Clicks
    /// still convert client points with PointToScreen. Disposing the form also disposes whatever
    /// control Show added to it.
    /// </summary>
    private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(300, 300) };

    /// <summary>
    /// Each Tree call fills these fields, so they only refer to nodes of the most recently built
    /// tree.
    /// </summary>
    private NavItem a = null!, a1 = null!, a2 = null!, b = null!, b1 = null!;

    public void Dispose() => form.Dispose();

    private static void Pump()
    {
        // Events from the X server arrive asynchronously, so a single DoEvents could run before
        // they land. This loop keeps dispatching for about 150 ms, sleeping 5 ms between passes.
        for (var until = DateTime.Now.AddMilliseconds(150); DateTime.Now < until; Thread.Sleep(5))
            Application.DoEvents();
    }

    private static void RunXdotool(string args)
    {
        // Waiting for exit ensures xdotool has sent all of its events before Pump starts
        // dispatching them.
        using (var p = Process.Start("xdotool", args)) p.WaitForExit();
        Pump();
    }

    private static void PressKeys(string keys) => RunXdotool("key " + keys);

    private static void Click(Control c, int x, int y, string? modifier = null)
    {
        // The modifier goes down in a call of its own: Windows Forms must see it before the click.
        var p = c.PointToScreen(new Point(x, y));
        if (modifier != null) RunXdotool("keydown " + modifier);
        // One xdotool call moves the pointer to p, then presses and releases the left button
        // there.
        RunXdotool($"mousemove {p.X} {p.Y} click 1");
        if (modifier != null) RunXdotool("keyup " + modifier);
    }

    /// <summary>
    /// Gives the vertical centre of row i. For example, row 2 gives 2 * 20 + 10 = 50, the middle of
    /// the row spanning 40..60.
    /// </summary>
    private static int RowY(int i) => i * 20 + 10;

    private T Show<T>(T control) where T : Control
    {
        // Fill docking makes the control cover the form's client area, so client coordinates from
        // RowY fall inside it.
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Pump();
        // Focus is taken only after the form is shown and pumped, so xdotool key presses reach
        // this control.
        control.Focus();
        Pump();
        return control;
    }

    // A (a1, a2) and B (b1), added in reverse order and sorted by title.
    private NodeTreeView Tree(bool multiSelect)
    {
        // Titles are compared ordinally, so "A" sorts before "B" and "a1" before "a2".
        var tree = new NodeTreeView { MultiSelect = multiSelect, NodeComparer = Comparer<NavItem>.Create((x, y) => string.CompareOrdinal(x.GetTitle(), y.GetTitle())) };
        a = new NavItem("A"); a2 = new NavItem("a2"); a1 = new NavItem("a1");
        b = new NavItem("B"); b1 = new NavItem("b1");
        a.GetChildren().Add(a2); a.GetChildren().Add(a1); b.GetChildren().Add(b1);
        tree.Nodes.Add(b); tree.Nodes.Add(a);
        // B was added first, so the roots are only in A, B order after SortNodes.
        tree.SortNodes();
        return tree;
    }

    /// <summary>
    /// Both sides are ordered by title, so the check ignores the order in which nodes were
    /// selected.
    /// </summary>
    private static void AssertSelected(NodeTreeView tree, params NavItem[] nodes) =>
        Assert.Equal(nodes.OrderBy(n => n.GetTitle()), tree.SelectedNodes.OrderBy(n => n.GetTitle()));

    [Fact]
    public void GlyphClickExpandsAndCollapsesAndRowClickSelects()
    {
        var tree = Show(Tree(false));
        var changes = 0;
        tree.SelectionChanged += (s, e) => changes++;

        // x 10 lies inside the expand glyph, so this click toggles A. Once A is expanded, the
        // visible rows are A, a1, a2 and B, which makes 4.
        Click(tree, 10, RowY(0));
        Assert.True(a.GetExpanded());
        Assert.Equal(4, tree.VisibleNodeCount);

        // x 100 is past the glyph, on the row itself, so the click selects row 2, which is a2.
        Click(tree, 100, RowY(2));
        AssertSelected(tree, a2);
        Assert.True(changes > 0);

        // An unselected title is painted in its own colour, not in the row's background.
        using (var bitmap = new Bitmap(tree.Width, tree.Height))
        {
            tree.DrawToBitmap(bitmap, new Rectangle(Point.Empty, tree.Size));
            var title = a1.GetTitleBounds();
            var back = ThemeProvider.Current().GetPalette().ControlBackground().ToArgb();
            // At least one pixel inside a1's title bounds must differ from the palette's
            // ControlBackground.
            Assert.Contains(Enumerable.Range(title.Left, title.Width).SelectMany(x => Enumerable.Range(title.Top, title.Height).Select(y => bitmap.GetPixel(x, y).ToArgb())), c => c != back);
        }

        Click(tree, 10, RowY(0));
        Assert.False(a.GetExpanded());
        Assert.Equal(2, tree.VisibleNodeCount);
    }

    [Fact]
    public void CtrlClickTogglesAndShiftClickSelectsTheRange()
    {
        var tree = Show(Tree(true));
        a.SetExpanded(true); // rows: A, a1, a2, B

        // Trace: the click selects a1 and the ctrl-click adds B. Ctrl-clicking a1 again removes
        // it, leaving only B. Shift-clicking a1 then selects the range from B up to a1.
        Click(tree, 100, RowY(1));
        Click(tree, 100, RowY(3), "ctrl");
        AssertSelected(tree, a1, b);
        Click(tree, 100, RowY(1), "ctrl");
        AssertSelected(tree, b);
        Click(tree, 100, RowY(1), "shift");
        AssertSelected(tree, a1, a2, b);
    }

    [Fact]
    public void ArrowKeysMoveExpandCollapseAndExtend()
    {
        var tree = Show(Tree(true));
        // At x 100 the click selects A. The first Right expands A, and the second moves to its
        // first child, a1.
        Click(tree, 100, RowY(0));
        PressKeys("Right");
        Assert.True(a.GetExpanded());
        PressKeys("Right");
        AssertSelected(tree, a1);
        // Down moves to a2, and shift+Down extends the selection to B.
        PressKeys("Down shift+Down");
        AssertSelected(tree, a2, b);
        PressKeys("Up");
        AssertSelected(tree, a2);
        // Left on a child selects its parent. Left on the expanded parent then collapses it.
        PressKeys("Left");
        AssertSelected(tree, a);
        PressKeys("Left");
        Assert.False(a.GetExpanded());

        // B is the last row once collapsed: Down stays on it rather than following the old link
        // into its hidden child.
        PressKeys("Down Right Left Down");
        Assert.False(b.GetExpanded());
        AssertSelected(tree, b);
    }

    [Fact]
    public void DraggingANodeOntoAnotherMovesItUnderIt()
    {
        var tree = Show(Tree(false));
        tree.AllowDrag = true;
        a.SetExpanded(true); // rows: A, a1, a2, B

        // The button goes down on a2. Moving to 5 px above B's row centre, which is still inside
        // B's row (60..80), starts the drag before the release on B.
        var from = tree.PointToScreen(new Point(100, RowY(2)));
        var to = tree.PointToScreen(new Point(100, RowY(3)));
        RunXdotool($"mousemove {from.X} {from.Y} mousedown 1");
        RunXdotool($"mousemove {to.X} {to.Y - 5}");
        RunXdotool($"mousemove {to.X} {to.Y} mouseup 1");

        Assert.Same(b, a2.GetParent());
        // a2 joins B's children in sorted order, ahead of b1.
        Assert.Equal(new[] { a2, b1 }, b.GetChildren());
        Assert.True(b.GetExpanded());
        AssertSelected(tree, a2);
    }

    [Fact]
    public void AClickThenAMoveWithNoButtonDragsNothing()
    {
        var tree = Show(Tree(false));
        tree.AllowDrag = true;
        a.SetExpanded(true); // rows: A, a1, a2, B

        Click(tree, 100, RowY(2));
        var to = tree.PointToScreen(new Point(100, RowY(3)));
        // The button was already released by Click, so this move must not start a drag. The next
        // click simply selects B.
        RunXdotool($"mousemove {to.X} {to.Y - 5}");
        Click(tree, 100, RowY(3));

        Assert.Same(a, a2.GetParent());
        AssertSelected(tree, b);
    }

    [Fact]
    public void DraggingANodeWithItsSelectedChildKeepsEachSelectedOnce()
    {
        var tree = Show(Tree(true));
        tree.AllowDrag = true;
        a.SetExpanded(true); // rows: A, a1, a2, B
        Click(tree, 100, RowY(0));
        // A and its child a1 are both selected before A is dragged onto B.
        Click(tree, 100, RowY(1), "ctrl");

        var from = tree.PointToScreen(new Point(100, RowY(0)));
        var to = tree.PointToScreen(new Point(100, RowY(3)));
        RunXdotool($"mousemove {from.X} {from.Y} mousedown 1");
        RunXdotool($"mousemove {to.X} {to.Y - 5}");
        RunXdotool($"mousemove {to.X} {to.Y} mouseup 1");

        Assert.Same(b, a.GetParent());
        AssertSelected(tree, a, a1);
    }

    [Fact]
    public void NodesStaySortedAndAreFoundByPath()
    {
        // The tree is never shown, so sorting and lookup work without a window.
        var tree = Tree(false);
        Assert.Equal(new[] { a, b }, tree.Nodes);
        Assert.Equal(new[] { a1, a2 }, a.GetChildren());

        // Hosted nodes keep their siblings in the tree's order when added or renamed.
        var a0 = new NavItem("a0");
        a.GetChildren().Add(a0);
        Assert.Equal(new[] { a0, a1, a2 }, a.GetChildren());
        // Renaming re-sorts the siblings: "a0" sorted first, and "a9" moves after "a2".
        a0.SetTitle("a9");
        Assert.Equal(new[] { a1, a2, a0 }, a.GetChildren());

        Assert.Same(b, tree.FindByPath("B"));
        Assert.Null(tree.FindByPath("C"));
        Assert.Equal(b1.GetPath(), tree.FindByPath(b1.GetPath())!.GetPath());
    }

    [Fact]
    public void RemovedRootsLeaveTheSelectionAndTheTree()
    {
        var tree = Tree(false);
        var expanded = 0;
        tree.Expanded += (s, e) => expanded++;
        tree.SelectNode(a);

        // Once A is removed, expanding it no longer raises the tree's Expanded event, so only B's
        // expansion is counted, giving 1.
        tree.Nodes.RemoveItem(a);
        Assert.Empty(tree.SelectedNodes);
        a.SetExpanded(true);
        b.SetExpanded(true);
        Assert.Equal(1, expanded);
        Assert.Null(tree.FindByPath("A"));
    }

    [Fact]
    public void ListSelectsByClickCtrlShiftAndKeys()
    {
        var list = Show(new SelectionListBox { MultiSelect = true });
        foreach (var caption in new[] { "zero", "one", "two", "three", "four" })
            list.Items.Add(new DisplayState(caption));

        // With nothing selected there is no anchor: Shift selects from the clicked row alone.
        Click(list, 30, RowY(2));
        // The click selects row 2, and the ctrl-click deselects it, leaving nothing selected.
        Click(list, 30, RowY(2), "ctrl");
        Click(list, 30, RowY(3), "shift");
        Assert.Equal(new[] { 3 }, list.SelectedIndices);
        Click(list, 30, RowY(1));
        Assert.Equal(new[] { 1 }, list.SelectedIndices);
        Click(list, 30, RowY(3), "ctrl");
        Assert.Equal(new[] { 1, 3 }, list.SelectedIndices);
        // The ctrl-click on row 3 is the anchor, so the shift-click replaces the selection with
        // rows 3..4.
        Click(list, 30, RowY(4), "shift");
        Assert.Equal(new[] { 3, 4 }, list.SelectedIndices);
        PressKeys("Up");
        Assert.Equal(new[] { 3 }, list.SelectedIndices);
        // Each shift+Up extends the selection upward from 3, and SelectedIndices lists rows in the
        // order they were added: 3, 2, 1.
        PressKeys("shift+Up shift+Up");
        Assert.Equal(new[] { 3, 2, 1 }, list.SelectedIndices);
    }

    [Fact]
    public void ListRemeasuresTheItemsItHoldsAndNoOthers()
    {
        var items = new ObservableCollection<DisplayState> { new DisplayState("one") };
        using var list = new SelectionListBox { Items = items };
        var item = items[0];
        var width = list.ContentSize.Width;

        // While the list holds the item, a longer caption widens ContentSize.
        item.SetCaption("a much longer caption");
        Assert.True(list.ContentSize.Width > width);

        items.Clear();
        // After Clear, the detached item's caption changes no longer reach the list, and an empty
        // list measures width 0.
        item.SetCaption("a caption longer still than the one before");
        Assert.Equal(0, list.ContentSize.Width);
    }

    [Fact]
    public void TagPainterDrawsOnlyTheVisibleLabels()
    {
        var palette = new ItemPainter();
        palette.AddColorSet("red", Color.FromArgb(200, 0, 0), Color.White);
        palette.AddColorSet("green", Color.FromArgb(0, 200, 0), Color.White);
        palette.AddColorSet("blue", Color.FromArgb(0, 0, 200), Color.White);
        var template = new CellTemplate(palette);
        template.AddLabel("red", "RED", "red");
        // This label has empty text, so its green fill must not be drawn.
        template.AddLabel("green", "", "green");
        template.AddLabel("blue", "BLUE", "blue");

        using var bitmap = new Bitmap(400, 30);
        using (var g = Graphics.FromImage(bitmap))
            TagPainter.DrawTags(g, new Rectangle(0, 0, 400, 30), template);
        // Every pixel of the bitmap is collected so exact fill colours can be searched for.
        var colours = Enumerable.Range(0, 400).SelectMany(x => Enumerable.Range(0, 30).Select(y => bitmap.GetPixel(x, y))).ToList();

        Assert.Contains(Color.FromArgb(200, 0, 0), colours);
        Assert.Contains(Color.FromArgb(0, 0, 200), colours);
        Assert.DoesNotContain(Color.FromArgb(0, 200, 0), colours);
    }
}
