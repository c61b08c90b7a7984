using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

// The board: cards join, leave and get selected with the events MainForm hears; a tab dragged
// with the real mouse docks in the zone or beside the strip under it; a saved layout comes back.
public class BoardTests
{
    private static (Form, BoardControl) ShowBoard()
    {
        var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(1000, 700) };
        var board = new BoardControl { Dock = DockStyle.Fill };
        form.Controls.Add(board);
        form.Show();
        Pump();
        return (form, board);
    }

    private static Card NewCard(string name, DockZone zone) => new Card { Name = name, Title = name, DefaultZone = zone };

    private static void Pump(int ms = 150)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms)
            Application.DoEvents();
    }

    private static void Mouse(params string[] args)
    {
        using (var p = Process.Start(new ProcessStartInfo("xdotool", string.Join(" ", args)) { UseShellExecute = false }))
            p.WaitForExit();
        Pump();
    }

    private static Point TabPoint(Card card) => card.Strip.PointToScreen(new Point(12, 12));

    private static void DragTab(Card card, Point to)
    {
        Point from = TabPoint(card);
        Mouse("mousemove", from.X + "", from.Y + "");
        Mouse("mousedown", "1");
        Mouse("mousemove", from.X + 15 + "", from.Y + 15 + "");
        Mouse("mousemove", to.X + "", to.Y + "");
        Mouse("mousemove", to.X + 1 + "", to.Y + 1 + "");
        Mouse("mouseup", "1");
    }

    private static string[] Strips(BoardControl board, DockZone zone) =>
        board.Hosts[zone].GetStrips().OrderBy(s => s.GetOrder())
            .Select(s => string.Join(",", s.GetTabsInOrder().Select(c => c.MemberName)) + ":" + s.GetSelectedTab().MemberName).ToArray();

    [Fact]
    public void CardsAddedPlacedRemovedAndSelectedRaiseEventsAndLandInTheirHosts()
    {
        var (form, board) = ShowBoard();
        var events = new List<string>();
        board.AddCardAdded((o, e) => events.Add("+" + e.GetCard().Name));
        board.AddCardRemoved((o, e) => events.Add("-" + e.GetCard().Name));
        board.AddSelectionChanged((o, e) => events.Add("*" + e.GetCard().Name));

        Card doc = NewCard("doc", DockZone.Center), panel = NewCard("panel", DockZone.Right), side = NewCard("side", DockZone.Left);
        board.AddCard(doc);
        board.AddCard(panel);
        Assert.Equal(new[] { "+doc", "*doc", "+panel", "*panel" }, events);
        Assert.Same(board.Hosts[DockZone.Center], doc.Host);
        Assert.Same(doc, board.FocusedCard);
        Assert.Equal(new[] { doc }, board.GetCards());
        Assert.True(board.Hosts[DockZone.Right].Visible);
        Assert.Same(board, panel.Board);

        // Placed into the panel's strip the card takes the strip's zone, not its own default.
        events.Clear();
        board.PlaceCard(side, panel.Strip);
        Assert.Equal(new[] { "+side", "*side" }, events);
        Assert.Same(panel.Strip, side.Strip);
        Assert.Equal(DockZone.Right, side.Zone);
        Assert.Same(side, board.SelectedCard);

        // Beside the strip: Before and After give a new strip on that side of it.
        Card before = NewCard("before", DockZone.Left), after = NewCard("after", DockZone.Left);
        board.PlaceCard(after, panel.Strip, DropPosition.After);
        board.PlaceCard(before, panel.Strip, DropPosition.Before);
        Assert.Equal(new[] { "before:before", "panel,side:side", "after:after" }, Strips(board, DockZone.Right));

        // A card with the CustomID of one on the board replaces it at its tab place.
        panel.CustomID = "p";
        var again = new Card { Name = "again", CustomID = "p", DefaultZone = DockZone.Right };
        events.Clear();
        board.PlaceCard(again, side.Strip);
        Assert.Equal(new[] { "-panel", "+again", "*again" }, events);
        Assert.Equal(new[] { "again", "side" }, side.Strip.GetTabsInOrder().Select(c => c.Name));
        Assert.Null(panel.Board);

        // Removing the selected card hands the selection to its tab neighbour; the last card of
        // a side zone hides the zone.
        events.Clear();
        board.RemoveCard(again);
        Assert.Equal(new[] { "*side", "-again" }, events);
        Assert.Null(again.Host);
        Assert.Equal(DockZone.None, again.Zone);
        foreach (var card in new[] { side, before, after })
            board.RemoveCard(card);
        Assert.False(board.Hosts[DockZone.Right].Visible);
        Assert.Empty(board.DropIndicators);
        board.RemoveCard(doc);
        Assert.Null(board.FocusedCard);
        Assert.True(board.Hosts[DockZone.Center].Visible);
        form.Dispose();
    }

    [Fact]
    public void DraggingATabDocksTheCardInTheZoneOrBesideTheStripUnderTheMouse()
    {
        var (form, board) = ShowBoard();
        Application.AddMessageFilter(board.CardArranger);
        try
        {
            Card doc = NewCard("doc", DockZone.Center), one = NewCard("one", DockZone.Right), two = NewCard("two", DockZone.Right);
            foreach (var card in new[] { doc, one, two })
                board.AddCard(card);
            Pump();

            // A click on a tab selects its card.
            Point tab = TabPoint(one);
            Mouse("mousemove", tab.X + "", tab.Y + "");
            Mouse("click", "1");
            Assert.Same(one, board.SelectedCard);

            // Onto the hidden left zone's band at the board's left edge.
            DragTab(one, board.PointToScreen(new Point(100, 300)));
            Assert.Same(board.Hosts[DockZone.Left], one.Host);
            Assert.True(board.Hosts[DockZone.Left].Visible);

            // A drag released before the mouse moves on leaves the card where it was.
            Point at = TabPoint(two);
            Mouse("mousemove", at.X + "", at.Y + "");
            Mouse("mousedown", "1");
            Mouse("mousemove", at.X + 15 + "", at.Y + 15 + "");
            Mouse("mouseup", "1");
            Assert.Same(board.Hosts[DockZone.Right], two.Host);

            // Onto the trailing quarter of that strip: a new strip after it.
            Pump();
            Point end = one.Strip.PointToScreen(new Point(one.Strip.Width / 2, one.Strip.Height - 10));
            DragTab(two, end);
            Assert.Equal(new[] { "one:one", "two:two" }, Strips(board, DockZone.Left));
            Assert.False(board.Hosts[DockZone.Right].Visible);

            // Onto the whole of the first strip: the card joins it.
            Pump();
            DragTab(two, one.Strip.PointToScreen(new Point(one.Strip.Width / 2, one.Strip.Height / 2)));
            Assert.Equal(new[] { "one,two:two" }, Strips(board, DockZone.Left));
            Assert.Same(two, board.SelectedCard);
        }
        finally
        {
            Application.RemoveMessageFilter(board.CardArranger);
            form.Dispose();
        }
    }

    [Fact]
    public void BuildLayoutThenApplyLayoutRestoresTheArrangement()
    {
        var (form, board) = ShowBoard();
        Card a = NewCard("a", DockZone.Center), b = NewCard("b", DockZone.Center), l1 = NewCard("l1", DockZone.Left),
            l2 = NewCard("l2", DockZone.Left), l3 = NewCard("l3", DockZone.Left), bt = NewCard("bt", DockZone.Bottom);
        foreach (var card in new[] { a, b, l1, bt })
            board.AddCard(card);
        board.PlaceCard(l2, l1.Strip);
        board.PlaceCard(l3, l1.Strip, DropPosition.Before);
        a.Select();
        l1.Select();
        board.Hosts[DockZone.Left].Width = 260;
        board.Hosts[DockZone.Bottom].Height = 180;
        var zones = new[] { DockZone.Center, DockZone.Left, DockZone.Right, DockZone.Bottom };
        var saved = zones.Select(z => Strips(board, z)).ToArray();

        ItemHolder layout = board.BuildLayout();
        var (form2, board2) = ShowBoard();
        board2.ApplyLayout(layout, name => NewCard(name, DockZone.Center));
        Pump();

        Assert.Equal(saved, zones.Select(z => Strips(board2, z)).ToArray());
        Assert.Equal(new[] { "a,b:a" }, saved[0]);
        Assert.Equal(260, board2.Hosts[DockZone.Left].Width);
        Assert.Equal(180, board2.Hosts[DockZone.Bottom].Height);
        form.Dispose();
        form2.Dispose();
    }
}

// A scrollable card: its bars apply when the content outgrows it and scrolling moves the view.
public class ScrollableViewTests
{
    [Fact]
    public void BarsApplyOnlyWhenContentOutgrowsTheViewAndScrollingMovesIt()
    {
        var view = new ScrollableView { Size = new Size(200, 100) };
        var seen = new List<Rectangle>();
        view.AddViewportChanged((o, e) => seen.Add(view.VisibleArea));
        view.ContentSize = new Size(150, 80);
        Assert.Equal(new Rectangle(0, 0, 200, 100), view.VisibleArea);

        view.ContentSize = new Size(150, 400);
        int bar = ThemeProvider.Current().GetMetrics().ScrollbarWidth();
        Assert.Equal(new Rectangle(0, 0, 200 - bar, 100), view.VisibleArea);
        var vertical = view.Controls.OfType<ScrollBar>().First(b => b.Direction == ScrollDirection.Vertical);
        vertical.Value = 50;
        Assert.Equal(new Rectangle(0, 50, 200 - bar, 100), seen.Last());
    }
}
