using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Docking container holding the tab strips of one zone of the workspace.
/// </summary>
[ToolboxItem(false)]
public sealed class DockHost: Panel {
	/// <summary>
	/// Strips are ordered by the integer each one keeps through GetOrder, not by their place
	/// in this list; insert and remove keep those integers contiguous from 0.
	/// </summary>
	private List<TabStrip> tabStrips;
	private Form parentForm;
	private DropIndicator indicator;
	private BoardControl workspace;
	private DockZone zone;

	/// <summary>
	/// Constructor; creates a docking container for the given zone.
	/// </summary>
	/// <param name="workspace">The workspace this container belongs to.</param>
	/// <param name="zone">The zone of this container.</param>
	public DockHost(BoardControl workspace, DockZone zone) {
		tabStrips = new List<TabStrip>();

		SetWorkspace(workspace);
		SetZone(zone);
		
		InitializeLayout();
	}
	
	/// <summary>
	/// Gets the workspace associated with this container.
	/// </summary>
	public BoardControl GetWorkspace() {
		return workspace;
	}

	private void SetWorkspace(BoardControl value) {
		workspace = value;
	}
	
	/// <summary>
	/// Gets the zone associated with this container.
	/// </summary>
	public DockZone GetZone() {
		return zone;
	}

	private void SetZone(DockZone value) {
		zone = value;
	}
	
	/// <summary>
	/// Gets the selected card of the central container.
	/// </summary>
	public Card FindDocument() {
		// Only the central zone holds documents; the first strip in the list supplies the selected
		// tab.
		if(GetZone() != DockZone.Center || tabStrips.Count == 0)
			return null;
		
		return tabStrips[0].GetSelectedTab();
	}

	/// <summary>
	/// Gets a list of all tab strips within this container.
	/// </summary>
	public List<TabStrip> GetStrips() {
		// A copy is returned, so callers cannot change the internal list.
		return tabStrips.ToList();
	}
	
	/// <summary>
	/// Adds a card to the default tab strip.
	/// </summary>
	/// <param name="card">The card to add.</param>
	internal void Add(Card card) {
		AddTo(card, null);
	}
	
	/// <summary>
	/// Adds a card to the end of the specified tab strip.
	/// </summary>
	/// <param name="card">The card to add.</param>
	/// <param name="strip">The tab strip into which the card is added.</param>
	internal void AddTo(Card card, TabStrip strip) {
		if(strip == null) {
			// The central zone reuses its first strip, so documents collect as tabs in one strip
			// instead of creating a new strip for each.
			if(GetZone() == DockZone.Center && tabStrips.Count > 0)
				strip = tabStrips[0];
			else
				strip = CreateTabStrip();
		}
		
		card.Host = this;
		strip.AddTab(card);
		
		// Side zones start hidden; the first added card shows the zone and registers its drop
		// indicator with the workspace.
		if(!Visible) {
			Visible = true;
			
			ShowIndicator();
		}
		
		ArrangeTabStrips();
	}

	/// <summary>
	/// Adds a card in a new tab strip next to the specified tab strip.
	/// </summary>
	/// <param name="card">The card to add.</param>
	/// <param name="strip">The tab strip next to which the card is added.</param>
	/// <param name="position">The position of the new tab strip in relation to the specified tab strip.</param>
	internal void AddRelative(Card card, TabStrip strip, DropPosition position) {
		// An After drop places the new strip just after the target; any other position places it
		// before the target by taking its value.
		int index = strip.GetOrder();
		
		if(position == DropPosition.After) index++;
		
		TabStrip created = InsertTabStrip(index);
		
		card.Host = this;
		created.AddTab(card);
		
		if(!Visible) {
			Visible = true;
			
			ShowIndicator();
		}
		
		ArrangeTabStrips();
	}
	
	/// <summary>
	/// Removes the specified card.
	/// </summary>
	/// <param name="card">The card to remove.</param>
	internal void Remove(Card card) {
		card.Host = null;
		
		TabStrip strip = card.Strip;
		strip.RemoveTab(card);
		
		card.Zone = DockZone.None;
		
		if(strip.TabCount() == 0) {
			RemoveTabStrip(strip);
		}
		
		// The central zone stays visible even when it is empty; side zones hide once their last
		// strip is gone.
		if(tabStrips.Count == 0 && GetZone() != DockZone.Center) {
			Visible = false;
			
			HideIndicator();
		}
		
		ArrangeTabStrips();
	}
	/// <summary>
	/// Gets a list of all cards in all tab strips within this container.
	/// </summary>
	public List<Card> GetCards() {
		return tabStrips.SelectMany(strip => strip.GetTabsInOrder()).ToList();
	}
	
	private TabStrip CreateTabStrip() {
		// The new strip gets one more than the highest existing value, so it is placed after every
		// other strip; with no strips it gets 0.
		int index = 0;
		
		if(tabStrips.Count >= 1) {
			index = -1;
			
			foreach(TabStrip strip in tabStrips) {
				if(strip.GetOrder() >= index)
					index = strip.GetOrder() + 1;
			}
		}
		
		TabStrip created = new TabStrip(GetWorkspace(), this, index);
		
		tabStrips.Add(created);
		Controls.Add(created);
		
		return created;
	}
	
	private TabStrip InsertTabStrip(int index) {
		// Every strip at or after the target value moves up by one to open a gap, so the new strip
		// can take that value without a duplicate.
		foreach(TabStrip strip in tabStrips) {
			if(strip.GetOrder() >= index) {
				strip.SetOrder(strip.GetOrder() + 1);
			}
		}
		
		TabStrip created = new TabStrip(GetWorkspace(), this, index);
		
		tabStrips.Add(created);
		Controls.Add(created);
		
		return created;
	}
	
	private void RemoveTabStrip(TabStrip removed) {
		int index = removed.GetOrder();
		
		tabStrips.Remove(removed);
		Controls.Remove(removed);
		
		// Strips after the removed one close the gap, keeping the values contiguous.
		foreach(TabStrip strip in tabStrips) {
			if(strip.GetOrder() > index) {
				strip.SetOrder(strip.GetOrder() - 1);
			}
		}
	}
	
	private void ArrangeTabStrips() {
		DockStyle dock;
		
		switch(GetZone()) {
			case DockZone.Center:
				dock = DockStyle.Fill;
			break;
			case DockZone.Left:
			case DockZone.Right:
				dock = DockStyle.Top;
			break;
			case DockZone.Bottom:
				dock = DockStyle.Left;
			break;
			
			default:
				dock = DockStyle.Fill;
			break;
		}
		
		// A single strip fills the whole container whatever the zone, and no resizing is needed.
		if(tabStrips.Count == 1) {
			tabStrips[0].Dock = DockStyle.Fill;
			return;
		}
		
		if(tabStrips.Count > 1) {
			var last = tabStrips.OrderByDescending(strip => strip.GetOrder()).First();
			
			// Each strip is sent to the back in descending order, so the strip with the lowest
			// value ends up at the front of the z-order and is docked first, at the top or left
			// edge; the highest-valued strip is docked last and takes the remaining space with
			// Fill.
			foreach(TabStrip strip in tabStrips.OrderByDescending(item => item.GetOrder())) {
				strip.SendToBack();
				
				if(strip.GetOrder() == last.GetOrder()) {
					strip.Dock = DockStyle.Fill;
				} else {
					strip.Dock = dock;
				}
			}
			
			ResizeTabStrips();
		}
	}
	
	private void ResizeTabStrips() {
		if(tabStrips.Count <= 1)
			return;
		
		var size = new System.Drawing.Size(0, 0);
		switch(GetZone()) {
			// The central zone, and any other zone, stacks its strips with Fill, so there is no
			// size to set.
			default:
				return;
			case DockZone.Left:
			case DockZone.Right:
				// Each strip gets an equal share of the height, e.g. 600 pixels across 3 strips
				// gives 200 each; integer division drops the remainder, which the Fill strip
				// absorbs.
				size = new System.Drawing.Size(ClientRectangle.Width, ClientRectangle.Height / tabStrips.Count);
			break;
			case DockZone.Bottom:
				// The Bottom zone lays strips side by side, so the width is split instead, e.g.
				// 900 across 2 gives 450 each.
				size = new System.Drawing.Size(ClientRectangle.Width / tabStrips.Count, ClientRectangle.Height);
			break;
		}
		
		foreach(TabStrip strip in tabStrips) {
			strip.Size = size;
		}
	}
	
	private void InitializeLayout() {
		// A padding of one pixel on the inner edge leaves room for the border line that OnPaint
		// draws on that side.
		MinimumSize = new System.Drawing.Size(50, 50);
		
		switch(GetZone()) {
			default:
			case DockZone.Center:
				Dock = DockStyle.Fill;
				Padding = new Padding(0, 1, 0, 0);
			break;
			case DockZone.Left:
				Dock = DockStyle.Left;
				Padding = new Padding(0, 0, 1, 0);
				Visible = false;
			break;
			case DockZone.Right:
				Dock = DockStyle.Right;
				Padding = new Padding(1, 0, 0, 0);
				Visible = false;
			break;
			case DockZone.Bottom:
				Dock = DockStyle.Bottom;
				Padding = new Padding(0, 0, 0, 0);
				Visible = false;
			break;
		}
	}
	
	private void ShowIndicator() {
		// Any earlier indicator is taken out of the workspace first, so repeated showing leaves
		// only one indicator registered.
		if(indicator != null && GetWorkspace().DropIndicators.Contains(indicator))
			GetWorkspace().DropIndicators.Remove(indicator);
		
		switch(GetZone()) {
			// The central zone has no indicator.
			default:
				return;
			case DockZone.Left:
				indicator = new DropIndicator(GetWorkspace(), this, IndicatorSide.Horizontal);
			break;
			case DockZone.Right:
				indicator = new DropIndicator(GetWorkspace(), this, IndicatorSide.Vertical);
			break;
			case DockZone.Bottom:
				indicator = new DropIndicator(GetWorkspace(), this, IndicatorSide.None);
			break;
		}
		
		GetWorkspace().DropIndicators.Add(indicator);
	}
	
	private void HideIndicator() {
		if(GetWorkspace().DropIndicators.Contains(indicator))
			GetWorkspace().DropIndicators.Remove(indicator);
	}
	
	protected override void OnCreateControl() {
		base.OnCreateControl();
		
		parentForm = FindForm();
		// The form is looked up here because it is only reachable once the control has been
		// created.
		parentForm.ResizeEnd += OnFormResizeEnd;
	}
	
	protected override void OnResize(EventArgs e) {
		base.OnResize(e);
		ResizeTabStrips();
	}
	
	private void OnFormResizeEnd(object sender, EventArgs e) {
		if(indicator != null)
			indicator.UpdateBounds();
	}
	
	protected override void OnLayout(LayoutEventArgs e) {
		base.OnLayout(e);
		
		if(indicator != null)
			indicator.UpdateBounds();
	}
	
	/// <summary>
	/// Forces all tab strips within this container to redraw.
	/// </summary>
	public void RefreshAll() {
		Invalidate();
		
		foreach(TabStrip strip in tabStrips) {
			strip.InvalidateAll();
		}
	}
	
	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
		var g = e.Graphics;
		if (!Visible) return;

		using (var brush = new System.Drawing.SolidBrush(ThemeProvider.Current().GetPalette().ControlBackground()))
		{
			g.FillRectangle(brush, ClientRectangle);
		}
		using (var pen = new System.Drawing.Pen(ThemeProvider.Current().GetPalette().BorderColor()))
		{
			if (GetZone() == DockZone.Center)
			{
				g.DrawLine(pen, ClientRectangle.Left, 0, ClientRectangle.Right, 0);
			}

			if (GetZone() == DockZone.Right)
			{
				g.DrawLine(pen, ClientRectangle.Left, 0, ClientRectangle.Left, ClientRectangle.Height);
			}

			if (GetZone() == DockZone.Left)
			{
				// Right minus one keeps the line inside the client area, since Right lies just
				// past the last pixel column.
				g.DrawLine(pen, ClientRectangle.Right - 1, 0, ClientRectangle.Right - 1, ClientRectangle.Height);
			}
		}
	}
}
