/*
 * These tests place a GridEventBridge bound to a BindingList of Row items on a shown form, then
 * drive its inner DataGridView by calling the grid's protected On... handlers through Raise. They
 * cover binding and the bridge's own scroll bars, clipboard paste, row drag and drop, the two
 * formatting hooks, theme colours and the hover button cell. Show builds the fixture. Messages are
 * pumped after each step so layout and painting can settle before the asserts.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

// GridEventBridge as the event panel uses it: bound to a list, on a shown form. Input reaches the
// inner grid through its own On... methods, as Windows Forms delivers it.
public class GridTests
{
    /// <summary>
    /// The tests find the bound columns as Name at index 0 and Note at index 1, and Cells["Name"]
    /// finds the first. Both properties start empty, so any Note that nothing pastes into reads "".
    /// </summary>
    public class Row { public string Name { get; set; } = ""; public string Note { get; set; } = ""; }

    /// <summary>
    /// With AllowAddingRows false there is no new-row line, so Rows.Count equals the list length.
    /// Showing the form and pumping messages creates the handles and lays out the grid before the
    /// inner DataGridView is looked up. Single() needs exactly one DataGridView child.
    /// </summary>
    static (Form, GridEventBridge, DataGridView, BindingList<Row>) Show(int rows)
    {
        var form = new Form { ClientSize = new Size(300, 150) };
        var grid = new GridEventBridge { Dock = DockStyle.Fill, AllowAddingRows = false };
        form.Controls.Add(grid);
        var list = new BindingList<Row>(Enumerable.Range(0, rows).Select(i => new Row { Name = "r" + i }).ToList());
        grid.DataSource = list;
        form.Show();
        Application.DoEvents();
        return (form, grid, grid.Controls.OfType<DataGridView>().Single(), list);
    }

    static void Raise(Control c, string method, EventArgs e)
    {
        // GetMethod matches by name and by the exact runtime type of e, so a MouseEventArgs
        // selects OnMouseWheel(MouseEventArgs). If nothing matches, GetMethod returns null and the
        // Invoke call throws. DoEvents then lets queued work run before the caller asserts.
        c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        Application.DoEvents();
    }

    [Fact]
    public void ShowsBoundRowsAndScrollsWithItsOwnBars()
    {
        var (form, grid, inner, _) = Show(20);
        using (form)
        {
            // This is the bridge's own vertical bar among its child controls. The assert on
            // inner.ScrollBars below shows that the inner grid's bars are switched off.
            var bar = grid.Controls.OfType<ScrollBar>().First(b => b.Direction == ScrollDirection.Vertical);
            Assert.Equal(20, inner.Rows.Count);
            Assert.Equal("r0", inner.Rows[0].Cells["Name"].FormattedValue);
            Assert.True(bar.Visible);
            Assert.Equal(ScrollBars.None, inner.ScrollBars);
            // A delta of -120 is one wheel notch downward, which should move the first shown row
            // from 0 to 1. The bridge's bar has to follow.
            Raise(inner, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
            Assert.Equal(1, inner.FirstDisplayedScrollingRowIndex);
            Assert.Equal(1, bar.Value);
            // Moving the panel's own bar scrolls the rows, not only the stored index.
            bar.Value = 10;
            Application.DoEvents();
            // A hit test two pixels below the column headers lands on the top visible row. Getting
            // 10 there shows that the rows really moved.
            Assert.Equal(10, inner.HitTest(5, inner.ColumnHeadersHeight + 2).RowIndex);
            // Columns that fit inside the border but not beside the vertical bar need the other bar.
            inner.Columns[1].Width = 297 - inner.Columns[0].Width;
            Assert.True(grid.Controls.OfType<ScrollBar>().First(b => b.Direction == ScrollDirection.Horizontal).IsActive());
        }
    }

    [Fact]
    public void CtrlVPastesTabSeparatedTextIntoTheSelectedCells()
    {
        var (form, grid, inner, list) = Show(3);
        using (form)
        {
            // The clipboard holds two lines of two tab-separated fields. Row 0 stays "r0" and the
            // list still has three rows, so the trailing line break adds no third line.
            Clipboard.SetText("a\tb\r\nc\td\r\n");
            // The current cell (row 1, column 0) is the anchor: "a" and "b" go into row 1's Name
            // and Note, and "c" and "d" go into row 2.
            inner.CurrentCell = inner.Rows[1].Cells[0];
            Raise(inner, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
            Assert.Equal(new[] { "r0", "a", "c" }, list.Select(r => r.Name));
            Assert.Equal(new[] { "", "b", "d" }, list.Select(r => r.Note));
        }
    }

    [Fact]
    public void DraggedRowMovesToTheDropPlace()
    {
        var (form, grid, inner, list) = Show(5);
        using (form)
        {
            inner.CurrentCell = inner.Rows[0].Cells[0];
            // DragEventArgs carries screen coordinates. So a point 5 pixels inside row 3's first
            // cell is converted with PointToScreen.
            var cell = inner.GetCellDisplayRectangle(0, 3, false);
            var at = inner.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
            // The payload is a RowDragData. The row being moved is the current one, row 0, set
            // just above.
            var data = new DataObject(new RowDragData());
            Raise(inner, "OnDragOver", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            Raise(inner, "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            // Trace: taking r0 out leaves r1 r2 r3 r4, with r3 now at index 2. Putting r0 back at
            // index 2 gives r1 r2 r0 r3 r4, so the dragged row ends up just before the row it was
            // dropped on.
            Assert.Equal(new[] { "r1", "r2", "r0", "r3", "r4" }, list.Select(r => r.Name));
        }
    }

    [Fact]
    public void FormattingHookChangesValueAndStyle()
    {
        var (form, grid, inner, _) = Show(2);
        using (form)
        {
            // The first hook changes only the Name column: it wraps the value in angle brackets,
            // turns the text red and marks the formatting as applied.
            grid.AddCellFormatting((s, e) =>
            {
                if (e.Column.Name != "Name") return;
                e.Value = "<" + e.Value + ">";
                e.CellStyle.ForeColor = Color.Red;
                e.FormattingApplied = true;
            });
            DataGridViewCellFormattingEventArgs seen = null;
            // The second handler keeps the event arguments for row 1, column 0. Reading
            // FormattedValue on the next line raises formatting, which fills seen. The test
            // expects the red set by the first hook to show in what the second handler received.
            grid.AddCellFormattingHandler((s, e) => seen = e.RowIndex == 1 && e.ColumnIndex == 0 ? e : seen);
            Assert.Equal("<r1>", inner.Rows[1].Cells[0].FormattedValue);
            Assert.Equal(Color.Red, seen.CellStyle.ForeColor);
        }
    }

    [Fact]
    public void ThemeSwitchRecoloursTheGrid()
    {
        var (form, grid, inner, _) = Show(2);
        // The current theme is process-wide state read through a static call. It is saved here and
        // restored in the finally block so later tests start from it.
        var first = ThemeProvider.Current();
        using (form)
            try
            {
                // The test picks whichever of the two themes is not current, so the switch always
                // changes the colours.
                var next = first is DefaultConfiguration ? (ThemeBase)new DefaultConfigControl() : new DefaultConfiguration();
                ThemeProvider.SetCurrent(next);
                var p = next.GetPalette();
                Assert.Equal(p.GreySelection(), inner.GridColor);
                Assert.Equal(p.ControlBackground(), inner.BackgroundColor);
                Assert.Equal(p.LighterBackground(), inner.DefaultCellStyle.BackColor);
                Assert.Equal(p.LightText(), inner.ColumnHeadersDefaultCellStyle.BackColor);
                Assert.Equal(p.LightText(), grid.Controls.OfType<ScrollBar>().First().BackColor);
            }
            finally { ThemeProvider.SetCurrent(first); }
    }

    [Fact]
    public void HoverButtonCellLetsAPressThroughOnlyWhileEnabled()
    {
        var (form, grid, inner, _) = Show(2);
        using (form)
        {
            grid.Columns.Add(new CustomButtonColumn { Name = "Go", Text = "Go" });
            var cell = (HoverButtonCell)inner.Rows[0].Cells["Go"];
            // This reads the private button_state field of DataGridViewButtonCell. The test
            // expects the value 3 only after a press on an enabled cell.
            var pressed = typeof(DataGridViewButtonCell).GetField("button_state", BindingFlags.NonPublic | BindingFlags.Instance);
            var r = inner.GetCellDisplayRectangle(cell.ColumnIndex, 0, false);
            // This is a left press 5 pixels inside the cell's display rectangle, in the inner
            // grid's client coordinates.
            var down = new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0);
            cell.Enabled = false;
            Raise(inner, "OnMouseDown", down);
            Assert.NotEqual(3, (int)pressed.GetValue(cell));
            cell.Enabled = true;
            Raise(inner, "OnMouseDown", down);
            Assert.Equal(3, (int)pressed.GetValue(cell));
        }
    }
}
