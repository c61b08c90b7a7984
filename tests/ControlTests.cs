/*
 * Drives each control without a real mouse. Send calls the control's protected On... handler by
 * reflection, or a raw window message is handed to its WindowTarget, and each test then compares
 * the values its handlers recorded, in order, with an expected list. The coordinates are worked
 * from each control's width and thumb size, so changing a control's metrics changes these numbers.
 * Only the check box, tag panel and wheel filter tests show a form, where painting or window
 * handles are needed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// The small controls: check box, sliders, scroll bar, tag panel, drop panel and the wheel filter.
public class ControlTests
{
    // Hands an input event to a control's own handler, as its window would.
    private static void Send(Control control, string handler, EventArgs e)
    {
        // The method is looked up by its exact argument type (MouseEventArgs, KeyEventArgs,
        // DragEventArgs), and invoking it on the control runs the control's override.
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }

    /// <summary>
    /// Left button, one click, at row 8, with an optional wheel delta.
    /// </summary>
    private static MouseEventArgs Mouse(int x, int delta = 0) => new MouseEventArgs(MouseButtons.Left, 1, x, 8, delta);

    [Fact]
    public void CheckBoxTogglesFromMouseAndSpaceAndPaintsItsTickBox()
    {
        using (var form = new Form())
        {
            var box = new CircleCheckBox { Size = new Size(100, 24), Text = "check" };
            form.Controls.Add(box);
            form.Show();
            int changes = 0;
            box.CheckedChanged += (s, e) => changes++;
            foreach (var (msg, button) in new[] { (0x0201, 1), (0x0202, 0) })
            {
                // 0x0201 and 0x0202 are the Win32 left button down and up messages; wParam 1 marks
                // the left button, and lParam packs client x 5 in the low word and y 12 in the
                // high word.
                var message = Message.Create(box.Handle, msg, (IntPtr)button, (IntPtr)((12 << 16) | 5));
                box.WindowTarget.OnMessage(ref message);
            }
            Assert.True(box.Checked);
            Send(box, "OnKeyDown", new KeyEventArgs(Keys.Space));
            Send(box, "OnKeyUp", new KeyEventArgs(Keys.Space));
            Assert.False(box.Checked);
            box.Checked = true;
            // One change each for the click, the space key and the setter.
            Assert.Equal(3, changes);
            // A checked box is filled with the theme's check colour inside its tick box.
            using (var image = new Bitmap(100, 24))
            {
                box.DrawToBitmap(image, new Rectangle(0, 0, 100, 24));
                int size = ThemeProvider.Current().GetMetrics().IconSize();
                // Half the icon size is inside the tick box, while one pixel past it plus one is
                // outside.
                Assert.Equal(ThemeProvider.Current().GetPalette().LightAccentBorder().ToArgb(), image.GetPixel(size / 2, 12).ToArgb());
                Assert.NotEqual(ThemeProvider.Current().GetPalette().LightAccentBorder().ToArgb(), image.GetPixel(size + 2, 12).ToArgb());
            }
        }
    }

    [Fact]
    public void ValueSliderFollowsTheMouseAndTheWheel()
    {
        var slider = new ValueSlider { Width = 200, MinValue = 0, MaxValue = 100 };
        var heard = new List<(int, MouseState)>();
        slider.AddValueChanged((s, e) => heard.Add((e.Value(), e.State())));
        // Width 200 and thumb 16: x 100 is the middle, x 146 three quarters.
        Send(slider, "OnMouseDown", Mouse(100));
        // The press sets the value, (100 - 8) / 184 = 0.5 of the range, but raises no event: the
        // recorded list starts at the move.
        Assert.Equal(50, slider.Value);
        Send(slider, "OnMouseMove", Mouse(146));
        Send(slider, "OnMouseUp", Mouse(146));
        Send(slider, "OnMouseWheel", Mouse(146, 120));
        Send(slider, "OnMouseWheel", Mouse(146, -120));
        Send(slider, "OnMouseWheel", Mouse(146, -120));
        // x 146 gives (146 - 8) / 184 = 0.75, so 75; each wheel notch of 120 moves the value by
        // one.
        Assert.Equal(new[] { (75, MouseState.Move), (75, MouseState.Up), (76, MouseState.Wheel), (75, MouseState.Wheel), (74, MouseState.Wheel) }, heard);
        // With suppressEvents set, the setter raises nothing, so the count stays at five.
        slider.suppressEvents = true;
        slider.Value = 10;
        Assert.Equal(5, heard.Count);
    }

    [Fact]
    public void TripleSliderMovesTheGrabbedHandleAndRaisesFromTheSetterAndAgainFromMoveAndWheel()
    {
        var slider = new TripleSlider { Width = 416 };
        var heard = new List<(int, int, int, MouseState)>();
        slider.AddValueChangedListener((s, e) => heard.Add((e.LeftValue(), e.MiddleValue(), e.RightValue(), e.State())));
        // The wheel with no handle grabbed moves the middle one.
        Send(slider, "OnMouseWheel", Mouse(0, 120));
        // Width 416, thumb 16, -200..200: the left handle (-100) sits at x 108; x 58 is -150.
        Send(slider, "OnMouseDown", Mouse(108));
        Send(slider, "OnMouseMove", Mouse(58));
        // A drag that leaves the value as it is raises once, from the move alone.
        Send(slider, "OnMouseMove", Mouse(58));
        Send(slider, "OnMouseUp", Mouse(58));
        Send(slider, "OnMouseWheel", Mouse(58, -120));
        // The left handle stops at the middle of the range.
        slider.LeftValue = 50;
        // One wheel notch moves the middle from 0 to 1 and is recorded twice, once from the setter
        // and once from the wheel.
        var wheel = (-100, 1, 100, MouseState.Wheel);
        var move = (-150, 1, 100, MouseState.Move);
        var back = (-151, 1, 100, MouseState.Wheel);
        // The first move to -150 raises twice and the repeated move once; the setter's clamp to 0
        // is recorded with the state last seen, Wheel.
        Assert.Equal(new[] { wheel, wheel, move, move, move, (-150, 1, 100, MouseState.Up), back, back, (0, 1, 100, MouseState.Wheel) }, heard);
    }

    // A limited middle set while both outer handles sit at the midpoint stays between them after.
    [Fact]
    public void TripleSliderKeepsALimitedMiddleBetweenTheHandlesAfterTheyMeet()
    {
        // Object initializers run in order, so both outer handles are at 100 before the middle is
        // set to 150 with the limit turned on.
        var slider = new TripleSlider { Minimum = 0, LeftValue = 100, RightValue = 100, MiddleValue = 150, LimitMiddleRange = true };
        slider.MiddleValue = 120;
        slider.LeftValue = 50;
        Assert.InRange(slider.MiddleValue, 50, 100);
    }

    [Fact]
    public void ScrollBarRaisesItsValueWithinTheRange()
    {
        var bar = new ScrollBar { Direction = ScrollDirection.Vertical, Size = new Size(15, 100) };
        bar.Minimum = 0;
        bar.Maximum = 100;
        bar.PageSize = 20;
        var heard = new List<int>();
        bar.AddScrolled((s, e) => heard.Add(e.Index()));
        bar.Value = 30;
        bar.ScrollBy(-5);
        // 500 is clamped to Maximum minus PageSize, 100 - 20 = 80.
        bar.Value = 500;
        // The thumb (20 of 100 px) sits at the bottom: a click above it pages up by n.
        Send(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 7, 10, 0));
        // Dragging the thumb (now at 60..80) from 70 to the top scrolls to the minimum.
        Send(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 7, 70, 0));
        // The drag moves the thumb 100 pixels above its top, far past the top of the range, so the
        // value stops at the minimum, 0.
        Send(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 7, -30, 0));
        // 30 and 25 come from the setter and ScrollBy, 80 from the clamp, 60 from paging up by the
        // page size 20, and 0 from the drag.
        Assert.Equal(new[] { 30, 25, 80, 60, 0 }, heard);
        bar.SetActive(false);
        Assert.False(bar.IsActive());
    }

    [Fact]
    public void TagPanelChecksUnchecksAndRemovesTags()
    {
        using (var form = new Form { Size = new Size(400, 300) })
        {
            var panel = new TagFlowPanel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            var tags = new[] { "first", "second", "third" }.Select(text => { var tag = new ItemAppearance(); tag.Text(text); tag.FillColor(Color.SteelBlue); return tag; }).ToList();
            panel.Tags.AddRange(tags);
            var checkedLists = new List<string>();
            var removed = new List<ItemAppearance>();
            panel.AddCheckChanged((item, list) => checkedLists.Add(string.Join(",", list.Select(t => t.Text()))));
            panel.AddTagRemoved(item => removed.Add(item));
            form.Show();
            panel.Refresh();
            // The point 8 pixels in from a tag's top left corner is taken as inside the tag.
            Point Centre(ItemAppearance tag) => new Point(tag.Bounds().X + 8, tag.Bounds().Y + 8);
            Send(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Centre(tags[0]).X, Centre(tags[0]).Y, 0));
            Send(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Centre(tags[1]).X, Centre(tags[1]).Y, 0));
            Send(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Centre(tags[0]).X, Centre(tags[0]).Y, 0));
            panel.SetSelectionMode(SelectionKind.Single);
            Send(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Centre(tags[2]).X, Centre(tags[2]).Y, 0));
            // In multiple selection a second click on first unchecks it; after switching to single
            // selection, clicking third leaves only third checked.
            Assert.Equal(new[] { "first", "first,second", "second", "third" }, checkedLists);
            // With removal shown, a hovered tag shows a close icon; a click on it removes the tag.
            panel.SetRemovalShown(true);
            Send(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, Centre(tags[1]).X, Centre(tags[1]).Y, 0));
            panel.Refresh();
            var close = tags[1].CloseBounds();
            Send(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, close.X + 2, close.Y + 2, 0));
            // Only the removed tag is reported, and the others keep their order in Tags.
            Assert.Equal(new[] { tags[1] }, removed);
            Assert.Equal(new[] { tags[0], tags[2] }, panel.Tags);
        }
    }

    [Fact]
    public void TagPainterLeavesOutTagsThatCrossTheRightEdge()
    {
        var item = new CellTemplate(new ItemPainter());
        item.Palette.AddColorSet("t", Color.Red, Color.Red);
        item.AddLabel("t", "abcd", "c");
        item.AddLabel("t", "abcd", "c");
        using (var image = new Bitmap(200, 20))
        using (var g = Graphics.FromImage(image))
        {
            g.Clear(Color.White);
            // The first chip fits the 60 px; the second, after it, would cross the right edge.
            TagPainter.DrawTags(g, new Rectangle(0, 0, 60, 18), item);
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(15, 9).ToArgb());
            // Every pixel of row 9 from x 60 to the image's right edge stays white, so the second
            // chip is left out entirely rather than clipped.
            Assert.All(Enumerable.Range(60, 140), x => Assert.Equal(Color.White.ToArgb(), image.GetPixel(x, 9).ToArgb()));
        }
    }

    [Fact]
    public void MenusAndToolStripPaintInTheThemeMenuColour()
    {
        foreach (ToolStrip strip in new ToolStrip[] { new RendererMenuStrip(), new StyledToolStrip(), new ThemedContextMenu() })
        {
            strip.Items.Add("item");
            strip.Size = new Size(120, 28);
            using (var image = new Bitmap(120, 28))
            {
                strip.DrawToBitmap(image, new Rectangle(0, 0, 120, 28));
                // x 100 lies to the right of the single item, so the pixel shows the strip's own
                // background.
                Assert.Equal(ThemeProvider.Current().GetPalette().MenuBackground().ToArgb(), image.GetPixel(100, 14).ToArgb());
            }
            strip.Dispose();
        }
    }

    [Fact]
    public void DropPanelPassesOnOnlyFilesWithItsExtensions()
    {
        var panel = new FileDropPanel();
        panel.SetExtensions(new List<string> { ".jpg", ".png" });
        List<string> dropped = null;
        panel.AddFilesDroppedHandler(files => dropped = files);
        var data = new DataObject(DataFormats.FileDrop, new[] { "/a/one.JPG", "/a/two.txt", "/a/three.png" });
        Send(panel, "OnDragDrop", new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy));
        // Extensions match regardless of case (.JPG passes for .jpg), and the kept files stay in
        // their dropped order.
        Assert.Equal(new[] { "/a/one.JPG", "/a/three.png" }, dropped);
    }

    [Fact]
    public void WheelFilterHandsWheelInputToTheControlUnderTheCursor()
    {
        using (var form = new Form { Size = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) })
        {
            var focused = new TextBox { Location = new Point(10, 10) };
            var under = new Panel { Location = new Point(200, 100), Size = new Size(100, 100) };
            form.Controls.Add(focused);
            form.Controls.Add(under);
            form.Show();
            Application.DoEvents();
            int delta = 0;
            under.MouseWheel += (s, e) => delta += e.Delta;
            var screen = under.PointToScreen(new Point(50, 50));
            // NativeWindowApi.WindowFromPoint reads Cursor.Position rather than the message's
            // point, so the cursor is moved onto the panel.
            Cursor.Position = screen;
            // 0x020A is the Win32 mouse wheel message: the high word of wParam is the delta of
            // 120, and lParam packs the screen point as y in the high word and x in the low word;
            // it is aimed at the text box, not at the panel under the cursor.
            var message = Message.Create(focused.Handle, 0x020A, (IntPtr)(120 << 16), (IntPtr)((screen.Y << 16) | screen.X));
            // True means the filter took the message and handed it on, and the panel's MouseWheel
            // handler saw the delta once.
            Assert.True(new MouseWheelMessageFilter().PreFilterMessage(ref message));
            Assert.Equal(120, delta);
            // A wheel message already aimed at the control under the cursor passes on as it is.
            message.HWnd = under.Handle;
            Assert.False(new MouseWheelMessageFilter().PreFilterMessage(ref message));
        }
    }
}
