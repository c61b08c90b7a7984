using System.Windows.Forms;
using System.Drawing;


/// <summary>
/// Holds the screen-space rectangles that preview where a dragged panel will land, computed either
/// against a DockHost or against a TabStrip.
/// </summary>
internal sealed class MenuPositioner
{
    internal BoardControl Anchor { get; private set; }

    internal Rectangle PrimaryBounds { get; private set; }

    internal Rectangle SecondaryBounds { get; private set; }

    internal DockHost Layout { get; private set; }

    internal TabStrip Target { get; private set; }

    internal DropPosition Mode { get; private set; }

    /// <summary>
    /// Splitter mode: Target stays null, so Reposition always takes the DockHost branch and Mode is
    /// fixed to PreviousSibling.
    /// </summary>
    internal MenuPositioner(BoardControl control, DockHost splitter)
    {
        this.Anchor = control;
        this.Layout = splitter;
        this.Mode = DropPosition.PreviousSibling;

        this.Reposition();
    }

    /// <summary>
    /// Strip mode: Layout stays null, so the preview is computed from the strip and the requested
    /// drop position.
    /// </summary>
    internal MenuPositioner(BoardControl control, TabStrip align, DropPosition defaultOrder)
    {
        this.Anchor = control;
        this.Target = align;
        this.Mode = defaultOrder;

        this.Reposition();
    }


    /// <summary>
    /// Layout wins over Target when both are set; with neither set the bounds keep their previous
    /// values, which start as empty rectangles.
    /// </summary>
    internal void Reposition()
    {
        if (this.Layout != null)
            this.UpdateSplitterLayout();
        else if (this.Target != null)
            this.UpdateAlignLayout();

    }

    /// <summary>
    /// A zone other than Left, Right or Bottom leaves both bounds unchanged from the last call.
    /// </summary>
    private void UpdateSplitterLayout()
    {
        switch (this.Layout.GetZone())
        {
            case DockZone.Left:
                {
                    Rectangle temp;
                    temp = new Rectangle();
                    temp.X = this.Anchor.PointToScreen(Point.Empty).X;
                    temp.Y = this.Anchor.PointToScreen(Point.Empty).Y;
                    // Side previews have a fixed width of 250 pixels and take the full height of
                    // the board.
                    temp.Width = 250;
                    temp.Height = this.Anchor.Height;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;

                    break;
                }
            case DockZone.Right:
                {
                    Rectangle temp;
                    temp = new Rectangle();
                    // Right-aligned inside the board, e.g. a board at screen x 100 that is 800
                    // wide gives x 650.
                    temp.X = this.Anchor.PointToScreen(Point.Empty).X + this.Anchor.Width - 250;
                    temp.Y = this.Anchor.PointToScreen(Point.Empty).Y;
                    temp.Width = 250;
                    temp.Height = this.Anchor.Height;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;

                    break;
                }
            case DockZone.Bottom:
                {
                    Rectangle temp;
                    Point pt = this.Anchor.PointToScreen(Point.Empty);
                    int offsetLeft = pt.X;
                    int width = this.Anchor.Width;

                    // The bottom preview spans only the space between visible side lanes, e.g.
                    // 1000 wide with a 200 left lane and a 150 right lane gives x + 200 and width
                    // 650.
                    if (this.Anchor.Lanes[DockZone.Left].Visible)
                    {
                        offsetLeft = offsetLeft + this.Anchor.Lanes[DockZone.Left].Width;
                        width = width - this.Anchor.Lanes[DockZone.Left].Width;
                    }
                    if (this.Anchor.Lanes[DockZone.Right].Visible)
                    {
                        width = width - this.Anchor.Lanes[DockZone.Right].Width;
                    }

                    temp = new Rectangle();
                    temp.X = offsetLeft;
                    pt = this.Anchor.PointToScreen(Point.Empty);
                    // Fixed 150 pixel strip along the bottom edge of the board.
                    temp.Y = pt.Y + this.Anchor.Height - 150;
                    temp.Width = width;
                    temp.Height = 150;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;

                    break;
                }
        }


    }

    private void UpdateAlignLayout()
    {
        // Primary and secondary bounds are always set to the same rectangle here.
        switch (this.Mode)
        {
            // Dropping before the sibling previews the whole strip.
            case DropPosition.PreviousSibling:
                {
                    Rectangle temp;
                    temp = new Rectangle();
                    temp.X = this.Target.PointToScreen(Point.Empty).X;
                    temp.Y = this.Target.PointToScreen(Point.Empty).Y;
                    temp.Width = this.Target.Width;
                    temp.Height = this.Target.Height;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;
                    break;
                }
            case DropPosition.NextSibling:
                {
                    Rectangle temp;
                    int width = this.Target.Width;
                    int height = this.Target.Height;

                    DockZone edge = this.Target.GetAlignment();
                    switch (edge)
                    {
                        case DockZone.Left:
                        case DockZone.Right:
                            {
                                // Integer division, so a strip 101 high gives a preview 25 high
                                // anchored at its top edge.
                                height = this.Target.Height / 4;
                                break;
                            }
                        case DockZone.Bottom:
                            {
                                width = this.Target.Width / 4;
                                break;
                            }
                    }

                    temp = new Rectangle();
                    temp.X = this.Target.PointToScreen(Point.Empty).X;
                    temp.Y = this.Target.PointToScreen(Point.Empty).Y;
                    temp.Width = width;
                    temp.Height = height;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;
                    break;
                }
            // Same quarter size as NextSibling, but pushed to the far end of the strip: the bottom
            // for side strips, the right for bottom strips.
            case DropPosition.Inside:
                {
                    Rectangle temp;
                    int x = this.Target.PointToScreen(Point.Empty).X;
                    int y = this.Target.PointToScreen(Point.Empty).Y;
                    int width = this.Target.Width;
                    int height = this.Target.Height;

                    DockZone edge = this.Target.GetAlignment();
                    switch (edge)
                    {
                        case DockZone.Left:
                        case DockZone.Right:
                            {
                                height = this.Target.Height / 4;
                                // A strip 200 high at screen y 40 gives height 50 and y 190.
                                y = this.Target.PointToScreen(Point.Empty).Y + this.Target.Height - height;
                                break;
                            }
                        case DockZone.Bottom:
                            {
                                width = this.Target.Width / 4;
                                x = this.Target.PointToScreen(Point.Empty).X + this.Target.Width - width;
                                break;
                            }
                    }

                    temp = new Rectangle();
                    temp.X = x;
                    temp.Y = y;
                    temp.Width = width;
                    temp.Height = height;

                    this.PrimaryBounds = temp;
                    this.SecondaryBounds = temp;
                    break;
                }
        }

    }

}
