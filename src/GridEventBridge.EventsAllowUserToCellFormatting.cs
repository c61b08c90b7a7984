/*
 * Exposes an inner grid, held in the dataGrid field, through this user control by forwarding one
 * property, one cursor getter and a series of Add/Remove method pairs that attach caller delegates
 * straight to the grid's own events. The bridge keeps no state of its own: every read goes to
 * dataGrid and every handler lives in the grid's invocation lists, so dataGrid must refer to a
 * grid before any of these members are called. Handlers attach to whatever object dataGrid refers
 * to at call time, so a Remove call only detaches from that same object. Subscribers pass to
 * Remove the same delegate they passed to Add.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
	/// <summary>
	/// Reads the grid's UserSetCursor on each call rather than caching it, so the result always
	/// reflects the grid's current value; it is the grid's value, not this control's own Cursor
	/// property.
	/// </summary>
	public Cursor GetUserSetCursor()
	{
		return dataGrid.UserSetCursor;
	}

	/// <summary>
	/// DefaultValue(false) only tells the designer and serializer which value to treat as default
	/// and skip when saving; the actual starting value is whatever the grid holds. EditorBrowsable
	/// Advanced can hide the property from code completion.
	/// </summary>
	[DefaultValue(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public bool VirtualMode
	{
		// Both accessors go straight to the grid, so this control and the grid cannot disagree
		// about the mode.
		get
		{
			return dataGrid.VirtualMode;
		}
		set
		{
			dataGrid.VirtualMode = value;
		}
	}

	/// <summary>
	/// Uses += subscription, so adding the same delegate twice makes it run twice per raised event,
	/// and the sender a handler receives is supplied by the grid, not by this control.
	/// </summary>
	public void AddAllowUserToAddRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToAddRowsChanged += handler;
	}

	/// <summary>
	/// Under standard delegate removal each call takes off one matching subscription, so a delegate
	/// added twice needs two Remove calls to stop running.
	/// </summary>
	public void RemoveAllowUserToAddRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToAddRowsChanged -= handler;
	}

	public void AddAllowUserToDeleteRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToDeleteRowsChanged += handler;
	}

	public void RemoveAllowUserToDeleteRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToDeleteRowsChanged -= handler;
	}

	public void AddAllowUserToOrderColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToOrderColumnsChanged += handler;
	}

	public void RemoveAllowUserToOrderColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToOrderColumnsChanged -= handler;
	}

	public void AddAllowUserToResizeColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToResizeColumnsChanged += handler;
	}

	public void RemoveAllowUserToResizeColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToResizeColumnsChanged -= handler;
	}

	public void AddAllowUserToResizeRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToResizeRowsChanged += handler;
	}

	public void RemoveAllowUserToResizeRowsChangedHandler(EventHandler handler)
	{
		dataGrid.AllowUserToResizeRowsChanged -= handler;
	}

	public void AddAutoGenerateColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AutoGenerateColumnsChanged += handler;
	}

	public void RemoveAutoGenerateColumnsChangedHandler(EventHandler handler)
	{
		dataGrid.AutoGenerateColumnsChanged -= handler;
	}

	/// <summary>
	/// These three AutoSize pairs take specialised delegate types whose event args carry details of
	/// the mode change, so callers must supply a handler with the matching signature; a plain
	/// EventHandler will not compile here.
	/// </summary>
	public void AddAutoSizeColumnModeChangedHandler(DataGridViewAutoSizeColumnModeEventHandler handler)
	{
		dataGrid.AutoSizeColumnModeChanged += handler;
	}

	public void RemoveAutoSizeColumnModeChangedHandler(DataGridViewAutoSizeColumnModeEventHandler handler)
	{
		dataGrid.AutoSizeColumnModeChanged -= handler;
	}

	public void AddAutoSizeColumnsModeChangedHandler(DataGridViewAutoSizeColumnsModeEventHandler handler)
	{
		dataGrid.AutoSizeColumnsModeChanged += handler;
	}

	public void RemoveAutoSizeColumnsModeChangedHandler(DataGridViewAutoSizeColumnsModeEventHandler handler)
	{
		dataGrid.AutoSizeColumnsModeChanged -= handler;
	}

	public void AddAutoSizeRowsModeChangedHandler(DataGridViewAutoSizeModeEventHandler handler)
	{
		dataGrid.AutoSizeRowsModeChanged += handler;
	}

	public void RemoveAutoSizeRowsModeChangedHandler(DataGridViewAutoSizeModeEventHandler handler)
	{
		dataGrid.AutoSizeRowsModeChanged -= handler;
	}

	/// <summary>
	/// BackColorChanged and BackgroundColorChanged are separate events on the grid; subscribing
	/// through one pair does not deliver the other.
	/// </summary>
	public void AddBackColorChangedHandler(EventHandler handler)
	{
		dataGrid.BackColorChanged += handler;
	}

	public void RemoveBackColorChangedHandler(EventHandler handler)
	{
		dataGrid.BackColorChanged -= handler;
	}

	public void AddBackgroundColorChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundColorChanged += handler;
	}

	public void RemoveBackgroundColorChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundColorChanged -= handler;
	}

	public void AddBackgroundImageChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundImageChanged += handler;
	}

	public void RemoveBackgroundImageChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundImageChanged -= handler;
	}

	public void AddBackgroundImageLayoutChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundImageLayoutChanged += handler;
	}

	public void RemoveBackgroundImageLayoutChangedHandler(EventHandler handler)
	{
		dataGrid.BackgroundImageLayoutChanged -= handler;
	}

	public void AddBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.BorderStyleChanged += handler;
	}

	public void RemoveBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.BorderStyleChanged -= handler;
	}

	/// <summary>
	/// CancelRowEdit uses QuestionEventHandler, whose args expose a Response flag that handlers can
	/// set for the grid to read after raising the event.
	/// </summary>
	public void AddCancelRowEditHandler(QuestionEventHandler handler)
	{
		dataGrid.CancelRowEdit += handler;
	}

	public void RemoveCancelRowEditHandler(QuestionEventHandler handler)
	{
		dataGrid.CancelRowEdit -= handler;
	}

	/// <summary>
	/// Handlers can set Cancel on the args to stop the edit from starting; with several handlers
	/// sharing one args object, the value left by the last to run is what the grid sees.
	/// </summary>
	public void AddCellBeginEditHandler(DataGridViewCellCancelEventHandler handler)
	{
		dataGrid.CellBeginEdit += handler;
	}

	public void RemoveCellBeginEditHandler(DataGridViewCellCancelEventHandler handler)
	{
		dataGrid.CellBeginEdit -= handler;
	}

	public void AddCellBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.CellBorderStyleChanged += handler;
	}

	public void RemoveCellBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.CellBorderStyleChanged -= handler;
	}

	/// <summary>
	/// CellClick is raised for a click anywhere in the cell, while CellContentClick below is raised
	/// only for clicks on the cell's content.
	/// </summary>
	public void AddCellClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellClick += handler;
	}

	public void RemoveCellClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellClick -= handler;
	}

	public void AddCellContentClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContentClick += handler;
	}

	public void RemoveCellContentClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContentClick -= handler;
	}

	public void AddCellContentDoubleClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContentDoubleClick += handler;
	}

	public void RemoveCellContentDoubleClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContentDoubleClick -= handler;
	}

	public void AddCellContextMenuStripChangedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContextMenuStripChanged += handler;
	}

	public void RemoveCellContextMenuStripChangedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellContextMenuStripChanged -= handler;
	}

	/// <summary>
	/// Handlers supply a menu by setting ContextMenuStrip on the args rather than by returning a
	/// value.
	/// </summary>
	public void AddCellContextMenuStripNeededHandler(DataGridViewCellContextMenuStripNeededEventHandler handler)
	{
		dataGrid.CellContextMenuStripNeeded += handler;
	}

	public void RemoveCellContextMenuStripNeededHandler(DataGridViewCellContextMenuStripNeededEventHandler handler)
	{
		dataGrid.CellContextMenuStripNeeded -= handler;
	}

	public void AddCellDoubleClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellDoubleClick += handler;
	}

	public void RemoveCellDoubleClickHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellDoubleClick -= handler;
	}

	public void AddCellEndEditHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellEndEdit += handler;
	}

	public void RemoveCellEndEditHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellEndEdit -= handler;
	}

	public void AddCellEnterHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellEnter += handler;
	}

	public void RemoveCellEnterHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellEnter -= handler;
	}

	public void AddCellErrorTextChangedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellErrorTextChanged += handler;
	}

	public void RemoveCellErrorTextChangedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.CellErrorTextChanged -= handler;
	}

	/// <summary>
	/// As with the menu event, handlers provide text by setting ErrorText on the args.
	/// </summary>
	public void AddCellErrorTextNeededHandler(DataGridViewCellErrorTextNeededEventHandler handler)
	{
		dataGrid.CellErrorTextNeeded += handler;
	}

	public void RemoveCellErrorTextNeededHandler(DataGridViewCellErrorTextNeededEventHandler handler)
	{
		dataGrid.CellErrorTextNeeded -= handler;
	}

	/// <summary>
	/// Handlers can replace the args Value with a display value and set FormattingApplied to true
	/// to tell the grid no further formatting is needed; this is raised each time a cell is
	/// formatted for display, so handlers should be cheap.
	/// </summary>
	public void AddCellFormattingHandler(DataGridViewCellFormattingEventHandler handler)
	{
		dataGrid.CellFormatting += handler;
	}

	public void RemoveCellFormattingHandler(DataGridViewCellFormattingEventHandler handler)
	{
		dataGrid.CellFormatting -= handler;
	}
}
