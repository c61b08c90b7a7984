/*
 * Drives dragging a card to a new place on a board by filtering application mouse messages.
 * BeginDrag collects the drop areas of the board's non-center zones and turns the filter on. While
 * it is on, each mouse move finds the area under the cursor and shows the preview overlay there,
 * and the left button release moves the card and turns the filter off. The target fields written
 * during moves are the state read when the drop happens.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class DragSelectionFilter : IMessageFilter
{
	private BoardControl _board;

	private Card _card;

	private DropPreviewForm _overlay;

	private bool _active;

	private DockHost _targetHost;

	private TabStrip _targetStrip;

	private DropPosition _position;

	private Dictionary<DockHost, MenuPositioner> _hostPositioners;

	private Dictionary<TabStrip, StripDropAreas> _stripAreas;

	public DragSelectionFilter(BoardControl board)
	{
		_hostPositioners = new Dictionary<DockHost, MenuPositioner>();
		_stripAreas = new Dictionary<TabStrip, StripDropAreas>();
		_board = board;
		_overlay = new DropPreviewForm(ThemeProvider.Current().GetPalette().DarkAccentBackground(), 0.6);
	}

	public bool PreFilterMessage(ref Message m)
	{
		if (!_active)
		{
			return false;
		}
		// Only messages 512 to 518 are handled: the Windows mouse move and the left and right
		// button down, up and double-click messages. All others pass through.
		if (m.Msg != 512 && m.Msg != 513 && m.Msg != 514 && m.Msg != 515 && m.Msg != 516 && m.Msg != 517 && m.Msg != 518)
		{
			return false;
		}
		if (m.Msg == 512)
		{
			UpdateTarget();
			return false;
		}
		if (m.Msg == 514)
		{
			// If the last move found no target, both fields are null, so the card stays where it
			// was and the drag still ends.
			if (_targetHost != null)
			{
				_board.RemoveCard(_card);
				_card.Zone = _targetHost.GetZone();
				_board.AddCard(_card);
			}
			else if (_targetStrip != null)
			{
				_board.RemoveCard(_card);
				if (_position == DropPosition.Center)
				{
					_board.PlaceCard(_card, _targetStrip);
				}
				else if (_position == DropPosition.Before || _position == DropPosition.After)
				{
					_board.PlaceCard(_card, _targetStrip, _position);
				}
			}
			EndDrag();
			return false;
		}
		// Button messages other than the left release are swallowed while dragging, so controls
		// under the cursor get no clicks.
		return true;
	}

	public void BeginDrag(Card card)
	{
		// Areas are rebuilt at each drag start so they reflect the zones and strips as they are
		// now.
		_hostPositioners = new Dictionary<DockHost, MenuPositioner>();
		_stripAreas = new Dictionary<TabStrip, StripDropAreas>();
		foreach (DockHost host in _board.Hosts.Values)
		{
			// The center zone is never a drop target.
			if (host.GetZone() == DockZone.Center)
			{
				continue;
			}
			if (!host.Visible)
			{
				// A hidden zone offers a single drop area for the zone as a whole. A visible zone
				// instead offers one area per strip.
				_hostPositioners.Add(host, new MenuPositioner(_board, host));
				continue;
			}
			foreach (TabStrip strip in host.GetStrips())
			{
				_stripAreas.Add(strip, new StripDropAreas(_board, strip));
			}
		}
		_card = card;
		_active = true;
	}

	private void EndDrag()
	{
		Cursor.Current = Cursors.Default;
		_overlay.Hide();
		_card = null;
		_targetHost = null;
		_targetStrip = null;
		_active = false;
	}

	private void ShowOverlay(Rectangle bounds)
	{
		Cursor.Current = Cursors.SizeAll;
		_overlay.SuspendLayout();
		_overlay.Size = new Size(bounds.Width, bounds.Height);
		_overlay.Location = new Point(bounds.X, bounds.Y);
		_overlay.ResumeLayout();
		// The overlay is shown only when hidden, so later moves just resize and reposition it.
		if (!_overlay.Visible)
		{
			_overlay.Show();
			_overlay.BringToFront();
		}
	}

	private void UpdateTarget()
	{
		Point cursorPosition = Cursor.Position;
		_position = DropPosition.Center;
		_targetHost = null;
		_targetStrip = null;
		// Hidden zones are checked first and take precedence over the strip areas.
		foreach (MenuPositioner positioner in _hostPositioners.Values)
		{
			if (positioner.PrimaryBounds.Contains(cursorPosition))
			{
				_position = DropPosition.Center;
				_targetHost = positioner.Host;
				ShowOverlay(positioner.SecondaryBounds);
				return;
			}
		}
		foreach (StripDropAreas stripAreas in _stripAreas.Values)
		{
			// Before and after areas are offered unless this is the card's own strip and the card
			// is its only tab; the inside area is offered only for other strips.
			bool isOwnStrip = false;
			bool sameHost = false;
			bool hasSiblings = false;
			if (stripAreas.InsideArea().Strip == _card.Strip)
			{
				isOwnStrip = true;
			}
			if (stripAreas.InsideArea().Strip.GetHost() == _card.Host)
			{
				sameHost = true;
			}
			if (_card.Strip.TabCount() > 1)
			{
				hasSiblings = true;
			}
			if (!isOwnStrip || hasSiblings)
			{
				bool skipBefore = false;
				bool skipAfter = false;
				// When the card is alone in a strip of the same zone, areas next to its strip are
				// skipped. With the card's strip at order 2, the before area of the order-3 strip
				// and the after area of the order-1 strip are ignored.
				if (sameHost && !hasSiblings)
				{
					if (stripAreas.BeforeArea().Strip.GetOrder() == _card.Strip.GetOrder() + 1)
					{
						skipBefore = true;
					}
					if (stripAreas.AfterArea().Strip.GetOrder() == _card.Strip.GetOrder() - 1)
					{
						skipAfter = true;
					}
				}
				if (!skipBefore)
				{
					if (stripAreas.BeforeArea().PrimaryBounds.Contains(cursorPosition))
					{
						_position = DropPosition.Before;
						_targetStrip = stripAreas.BeforeArea().Strip;
						ShowOverlay(stripAreas.BeforeArea().SecondaryBounds);
						return;
					}
				}
				if (!skipAfter)
				{
					if (stripAreas.AfterArea().PrimaryBounds.Contains(cursorPosition))
					{
						_position = DropPosition.After;
						_targetStrip = stripAreas.AfterArea().Strip;
						ShowOverlay(stripAreas.AfterArea().SecondaryBounds);
						return;
					}
				}
			}
			if (!isOwnStrip)
			{
				if (stripAreas.InsideArea().PrimaryBounds.Contains(cursorPosition))
				{
					_position = DropPosition.Center;
					_targetStrip = stripAreas.InsideArea().Strip;
					ShowOverlay(stripAreas.InsideArea().SecondaryBounds);
					return;
				}
			}
		}
		// No area is under the cursor, so the preview is hidden and the cursor shows that a drop
		// here does nothing.
		if (_overlay.Visible)
		{
			_overlay.Hide();
		}
		Cursor.Current = Cursors.No;
	}
}
