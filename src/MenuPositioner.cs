/*
 * Works out the screen rectangle to preview for a dock drop, in one of two modes chosen by the
 * constructor: a docking zone on the board (Host) or a position on a tab strip (Strip). Each
 * constructor stores its inputs and calls Reposition at once, so the bounds are ready on return.
 * Reposition can be called again to recompute after the board or strip has moved or resized. In
 * every branch shown, PrimaryBounds and SecondaryBounds get the same rectangle, and all
 * coordinates are in screen space via PointToScreen.
 */
using System.Windows.Forms;
using System.Drawing;


internal sealed class MenuPositioner
{
    /// <summary>
    /// In host mode, supplies the screen origin and size of the preview, and its Hosts give the
    /// side-zone widths that the bottom preview excludes.
    /// </summary>
    internal BoardControl Board { get; private set; }

    /// <summary>
    /// Screen-space preview rectangle; stays an empty rectangle until a branch of Reposition
    /// assigns it.
    /// </summary>
    internal Rectangle PrimaryBounds { get; private set; }

    internal Rectangle SecondaryBounds { get; private set; }

    internal DockHost Host { get; private set; }

    internal TabStrip Strip { get; private set; }

    /// <summary>
    /// In strip mode, picks the Center, Before or After layout; other values leave the bounds
    /// unchanged.
    /// </summary>
    internal DropPosition Position { get; private set; }

    /// <summary>
    /// Host mode: Strip stays null, so Reposition always takes the DockHost branch and Position
    /// is fixed to Center.
    /// </summary>
    internal MenuPositioner(BoardControl board, DockHost host)
    {
        this.Board = board;
        this.Host = host;
        this.Position = DropPosition.Center;

        // Computing here means callers can read the bounds straight after construction.
        this.Reposition();
    }

    /// <summary>
    /// Strip mode: Host stays null, so the preview is computed from the strip and the requested
    /// drop position.
    /// </summary>
    internal MenuPositioner(BoardControl board, TabStrip strip, DropPosition position)
    {
        this.Board = board;
        this.Strip = strip;
        this.Position = position;

        this.Reposition();
    }


    /// <summary>
    /// Host wins over Strip when both are set; with neither set the bounds keep their previous
    /// values, which start as empty rectangles.
    /// </summary>
    internal void Reposition()
    {
        if (this.Host != null)
            this.UpdateHostBounds();
        else if (this.Strip != null)
            this.UpdateStripBounds();

    }

    /// <summary>
    /// Any zone other than Left, Right or Bottom matches no case, so the previous bounds are kept.
    /// </summary>
    private void UpdateHostBounds()
    {
        switch (this.Host.GetZone())
        {
            case DockZone.Left:
                {
                    Rectangle preview;
                    preview = new Rectangle();
                    preview.X = this.Board.PointToScreen(Point.Empty).X;
                    preview.Y = this.Board.PointToScreen(Point.Empty).Y;
                    // Side previews have a fixed width of 250 and the full board height, whatever
                    // the real width of the host in that zone.
                    preview.Width = 250;
                    preview.Height = this.Board.Height;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;

                    break;
                }
            case DockZone.Right:
                {
                    Rectangle preview;
                    preview = new Rectangle();
                    // Aligns the right edge with the board's right edge, e.g. a board at screen x
                    // 100 and 1000 wide gives x 850.
                    preview.X = this.Board.PointToScreen(Point.Empty).X + this.Board.Width - 250;
                    preview.Y = this.Board.PointToScreen(Point.Empty).Y;
                    preview.Width = 250;
                    preview.Height = this.Board.Height;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;

                    break;
                }
            case DockZone.Bottom:
                {
                    Rectangle preview;
                    Point pt = this.Board.PointToScreen(Point.Empty);
                    int offsetLeft = pt.X;
                    int width = this.Board.Width;

                    // The bottom preview spans only the space between visible side zones, e.g.
                    // 1000 wide with a 200 left zone and a 150 right zone gives x + 200 and width
                    // 650.
                    if (this.Board.Hosts[DockZone.Left].Visible)
                    {
                        offsetLeft = offsetLeft + this.Board.Hosts[DockZone.Left].Width;
                        width = width - this.Board.Hosts[DockZone.Left].Width;
                    }
                    if (this.Board.Hosts[DockZone.Right].Visible)
                    {
                        width = width - this.Board.Hosts[DockZone.Right].Width;
                    }

                    preview = new Rectangle();
                    preview.X = offsetLeft;
                    pt = this.Board.PointToScreen(Point.Empty);
                    // A fixed 150-high band along the board's bottom edge, e.g. screen y 50 and
                    // height 600 gives y 500.
                    preview.Y = pt.Y + this.Board.Height - 150;
                    preview.Width = width;
                    preview.Height = 150;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;

                    break;
                }
        }


    }

    /// <summary>
    /// Sizes are taken from the strip itself, not from the board, so the preview follows the strip
    /// wherever it is docked.
    /// </summary>
    private void UpdateStripBounds()
    {
        switch (this.Position)
        {
            // Dropping into the strip previews the whole strip.
            case DropPosition.Center:
                {
                    Rectangle preview;
                    preview = new Rectangle();
                    preview.X = this.Strip.PointToScreen(Point.Empty).X;
                    preview.Y = this.Strip.PointToScreen(Point.Empty).Y;
                    preview.Width = this.Strip.Width;
                    preview.Height = this.Strip.Height;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;
                    break;
                }
            case DropPosition.Before:
                {
                    Rectangle preview;
                    // Starts at full strip size; the zone check below shrinks only one dimension,
                    // and a zone other than Left, Right or Bottom keeps the whole strip, as in
                    // Center.
                    int width = this.Strip.Width;
                    int height = this.Strip.Height;

                    DockZone edge = this.Strip.GetZone();
                    switch (edge)
                    {
                        case DockZone.Left:
                        case DockZone.Right:
                            {
                                // Side strips stack vertically, so the quarter is taken from the
                                // height; integer division truncates, e.g. 401 gives 100.
                                height = this.Strip.Height / 4;
                                break;
                            }
                        case DockZone.Bottom:
                            {
                                // Bottom strips run horizontally, so the quarter is taken from the
                                // width instead.
                                width = this.Strip.Width / 4;
                                break;
                            }
                    }

                    // Before is anchored at the strip's top-left corner, so the quarter sits at
                    // its start.
                    preview = new Rectangle();
                    preview.X = this.Strip.PointToScreen(Point.Empty).X;
                    preview.Y = this.Strip.PointToScreen(Point.Empty).Y;
                    preview.Width = width;
                    preview.Height = height;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;
                    break;
                }
            // Same quarter size as Before, but pushed to the far end of the strip: the bottom
            // for side strips, the right for bottom strips.
            case DropPosition.After:
                {
                    Rectangle preview;
                    int x = this.Strip.PointToScreen(Point.Empty).X;
                    int y = this.Strip.PointToScreen(Point.Empty).Y;
                    int width = this.Strip.Width;
                    int height = this.Strip.Height;

                    DockZone edge = this.Strip.GetZone();
                    switch (edge)
                    {
                        case DockZone.Left:
                        case DockZone.Right:
                            {
                                height = this.Strip.Height / 4;
                                // E.g. a strip at screen y 200 and 400 high gives height 100 and y
                                // 500, ending at 600, the strip's own bottom edge.
                                y = this.Strip.PointToScreen(Point.Empty).Y + this.Strip.Height - height;
                                break;
                            }
                        case DockZone.Bottom:
                            {
                                width = this.Strip.Width / 4;
                                // E.g. a strip at screen x 0 and 800 wide gives width 200 and x
                                // 600, ending at the strip's right edge.
                                x = this.Strip.PointToScreen(Point.Empty).X + this.Strip.Width - width;
                                break;
                            }
                    }

                    preview = new Rectangle();
                    preview.X = x;
                    preview.Y = y;
                    preview.Width = width;
                    preview.Height = height;

                    this.PrimaryBounds = preview;
                    this.SecondaryBounds = preview;
                    break;
                }
        }

    }

}
