/*
 * Lets callers attach and detach handlers on the row events of the inner grid held in dataGrid,
 * without exposing the grid itself. Each public method is a one-line forward: Add methods
 * subscribe the given delegate with +=, and Remove methods unsubscribe it with -=. The grid raises
 * each event itself, so handlers receive the grid as sender, not this control. Every method
 * dereferences dataGrid, so that field must be assigned before any of them is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Represents a user control that forwards row events of its inner data grid.
/// </summary>
public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
	/// <summary>
	/// A null handler adds nothing, because delegate combination ignores null. Adding the same
	/// delegate twice means it runs twice per event, and it takes two matching Remove calls to
	/// detach it fully.
	/// </summary>
	public void AddRowContextMenuStripNeededHandler(DataGridViewRowContextMenuStripNeededEventHandler handler)
	{
		dataGrid.RowContextMenuStripNeeded += handler;
	}

	/// <summary>
	/// Removing a delegate that was never added leaves the subscription list unchanged and throws
	/// nothing. When a delegate was added more than once, each call removes only its most recent
	/// occurrence.
	/// </summary>
	public void RemoveRowContextMenuStripNeededHandler(DataGridViewRowContextMenuStripNeededEventHandler handler)
	{
		dataGrid.RowContextMenuStripNeeded -= handler;
	}

	public void AddRowDefaultCellStyleChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowDefaultCellStyleChanged += handler;
	}

	public void RemoveRowDefaultCellStyleChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowDefaultCellStyleChanged -= handler;
	}

	/// <summary>
	/// The handler answers through the QuestionEventArgs it receives, by setting its Response value
	/// rather than by returning anything.
	/// </summary>
	public void AddRowDirtyStateNeededHandler(QuestionEventHandler handler)
	{
		dataGrid.RowDirtyStateNeeded += handler;
	}

	public void RemoveRowDirtyStateNeededHandler(QuestionEventHandler handler)
	{
		dataGrid.RowDirtyStateNeeded -= handler;
	}

	public void AddRowDividerDoubleClickHandler(DataGridViewRowDividerDoubleClickEventHandler handler)
	{
		dataGrid.RowDividerDoubleClick += handler;
	}

	public void RemoveRowDividerDoubleClickHandler(DataGridViewRowDividerDoubleClickEventHandler handler)
	{
		dataGrid.RowDividerDoubleClick -= handler;
	}

	public void AddRowDividerHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowDividerHeightChanged += handler;
	}

	public void RemoveRowDividerHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowDividerHeightChanged -= handler;
	}

	/// <summary>
	/// RowEnter reports through DataGridViewCellEventArgs, so handlers get both a row index and a
	/// column index for the cell whose row gained focus.
	/// </summary>
	public void AddRowEnterHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowEnter += handler;
	}

	public void RemoveRowEnterHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowEnter -= handler;
	}

	public void AddRowErrorTextChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowErrorTextChanged += handler;
	}

	public void RemoveRowErrorTextChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowErrorTextChanged -= handler;
	}

	/// <summary>
	/// A handler sets ErrorText on the event arguments to supply the row's error text on demand,
	/// instead of the text being stored on the row.
	/// </summary>
	public void AddRowErrorTextNeededHandler(DataGridViewRowErrorTextNeededEventHandler handler)
	{
		dataGrid.RowErrorTextNeeded += handler;
	}

	public void RemoveRowErrorTextNeededHandler(DataGridViewRowErrorTextNeededEventHandler handler)
	{
		dataGrid.RowErrorTextNeeded -= handler;
	}

	public void AddRowHeaderCellChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowHeaderCellChanged += handler;
	}

	public void RemoveRowHeaderCellChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowHeaderCellChanged -= handler;
	}

	/// <summary>
	/// Handlers receive DataGridViewCellMouseEventArgs, which carries the row index together with
	/// the mouse button and location of the click.
	/// </summary>
	public void AddRowHeaderMouseClickHandler(DataGridViewCellMouseEventHandler handler)
	{
		dataGrid.RowHeaderMouseClick += handler;
	}

	public void RemoveRowHeaderMouseClickHandler(DataGridViewCellMouseEventHandler handler)
	{
		dataGrid.RowHeaderMouseClick -= handler;
	}

	public void AddRowHeaderMouseDoubleClickHandler(DataGridViewCellMouseEventHandler handler)
	{
		dataGrid.RowHeaderMouseDoubleClick += handler;
	}

	public void RemoveRowHeaderMouseDoubleClickHandler(DataGridViewCellMouseEventHandler handler)
	{
		dataGrid.RowHeaderMouseDoubleClick -= handler;
	}

	public void AddRowHeadersBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.RowHeadersBorderStyleChanged += handler;
	}

	public void RemoveRowHeadersBorderStyleChangedHandler(EventHandler handler)
	{
		dataGrid.RowHeadersBorderStyleChanged -= handler;
	}

	public void AddRowHeadersWidthChangedHandler(EventHandler handler)
	{
		dataGrid.RowHeadersWidthChanged += handler;
	}

	public void RemoveRowHeadersWidthChangedHandler(EventHandler handler)
	{
		dataGrid.RowHeadersWidthChanged -= handler;
	}

	public void AddRowHeadersWidthSizeModeChangedHandler(DataGridViewAutoSizeModeEventHandler handler)
	{
		dataGrid.RowHeadersWidthSizeModeChanged += handler;
	}

	public void RemoveRowHeadersWidthSizeModeChangedHandler(DataGridViewAutoSizeModeEventHandler handler)
	{
		dataGrid.RowHeadersWidthSizeModeChanged -= handler;
	}

	public void AddRowHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowHeightChanged += handler;
	}

	public void RemoveRowHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowHeightChanged -= handler;
	}

	/// <summary>
	/// A handler reports a row's size by setting Height and MinimumHeight on the event arguments,
	/// rather than the grid reading them from the row.
	/// </summary>
	public void AddRowHeightInfoNeededHandler(DataGridViewRowHeightInfoNeededEventHandler handler)
	{
		dataGrid.RowHeightInfoNeeded += handler;
	}

	public void RemoveRowHeightInfoNeededHandler(DataGridViewRowHeightInfoNeededEventHandler handler)
	{
		dataGrid.RowHeightInfoNeeded -= handler;
	}

	/// <summary>
	/// Raised when the user changes a row's height, so a handler can store the new Height and
	/// MinimumHeight it is given.
	/// </summary>
	public void AddRowHeightInfoPushedHandler(DataGridViewRowHeightInfoPushedEventHandler handler)
	{
		dataGrid.RowHeightInfoPushed += handler;
	}

	public void RemoveRowHeightInfoPushedHandler(DataGridViewRowHeightInfoPushedEventHandler handler)
	{
		dataGrid.RowHeightInfoPushed -= handler;
	}

	public void AddRowLeaveHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowLeave += handler;
	}

	public void RemoveRowLeaveHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowLeave -= handler;
	}

	public void AddRowMinimumHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowMinimumHeightChanged += handler;
	}

	public void RemoveRowMinimumHeightChangedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowMinimumHeightChanged -= handler;
	}

	/// <summary>
	/// Runs after the grid has drawn a row, so anything a handler draws through the event's
	/// Graphics appears on top of the default row painting.
	/// </summary>
	public void AddRowPostPaintHandler(DataGridViewRowPostPaintEventHandler handler)
	{
		dataGrid.RowPostPaint += handler;
	}

	public void RemoveRowPostPaintHandler(DataGridViewRowPostPaintEventHandler handler)
	{
		dataGrid.RowPostPaint -= handler;
	}

	/// <summary>
	/// Runs before the grid draws a row; a handler can change PaintParts to limit which parts get
	/// default painting, or set Handled to skip it.
	/// </summary>
	public void AddRowPrePaintHandler(DataGridViewRowPrePaintEventHandler handler)
	{
		dataGrid.RowPrePaint += handler;
	}

	public void RemoveRowPrePaintHandler(DataGridViewRowPrePaintEventHandler handler)
	{
		dataGrid.RowPrePaint -= handler;
	}

	/// <summary>
	/// One event can cover several rows: RowIndex is the first added row and RowCount is how many.
	/// For example, RowIndex 4 with RowCount 3 covers rows 4, 5 and 6.
	/// </summary>
	public void AddRowsAddedHandler(DataGridViewRowsAddedEventHandler handler)
	{
		dataGrid.RowsAdded += handler;
	}

	public void RemoveRowsAddedHandler(DataGridViewRowsAddedEventHandler handler)
	{
		dataGrid.RowsAdded -= handler;
	}

	public void AddRowsDefaultCellStyleChangedHandler(EventHandler handler)
	{
		dataGrid.RowsDefaultCellStyleChanged += handler;
	}

	public void RemoveRowsDefaultCellStyleChangedHandler(EventHandler handler)
	{
		dataGrid.RowsDefaultCellStyleChanged -= handler;
	}

	/// <summary>
	/// Uses the same RowIndex and RowCount pair as RowsAdded, so by the time handlers run, the
	/// reported rows are already gone from the grid.
	/// </summary>
	public void AddRowsRemovedHandler(DataGridViewRowsRemovedEventHandler handler)
	{
		dataGrid.RowsRemoved += handler;
	}

	public void RemoveRowsRemovedHandler(DataGridViewRowsRemovedEventHandler handler)
	{
		dataGrid.RowsRemoved -= handler;
	}

	public void AddRowStateChangedHandler(DataGridViewRowStateChangedEventHandler handler)
	{
		dataGrid.RowStateChanged += handler;
	}

	public void RemoveRowStateChangedHandler(DataGridViewRowStateChangedEventHandler handler)
	{
		dataGrid.RowStateChanged -= handler;
	}

	/// <summary>
	/// Raised when a shared row becomes unshared, so a handler can see which actions turn shared
	/// rows into separate row objects.
	/// </summary>
	public void AddRowUnsharedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowUnshared += handler;
	}

	public void RemoveRowUnsharedHandler(DataGridViewRowEventHandler handler)
	{
		dataGrid.RowUnshared -= handler;
	}

	public void AddRowValidatedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowValidated += handler;
	}

	public void RemoveRowValidatedHandler(DataGridViewCellEventHandler handler)
	{
		dataGrid.RowValidated -= handler;
	}

	/// <summary>
	/// Setting Cancel on the event arguments to true rejects the row's validation and keeps focus
	/// in that row; RowValidated runs only when validation is not cancelled.
	/// </summary>
	public void AddRowValidatingHandler(DataGridViewCellCancelEventHandler handler)
	{
		dataGrid.RowValidating += handler;
	}

	public void RemoveRowValidatingHandler(DataGridViewCellCancelEventHandler handler)
	{
		dataGrid.RowValidating -= handler;
	}
}
