/*
 * Hosts a DataGridView whose own scrollbars are switched off, and drives it from two themed custom
 * scroll bars that are sized and shown by LayoutScrollBars. The grid's events are routed to
 * handlers here. They keep the bars and the grid's scroll position in step, paste tab-separated
 * clipboard text, move the selected rows by drag and drop through the row list, and recolour
 * headers and selection from the current theme palette. The drop position is shared by the drag
 * handlers and the paint handler through dropInsertIndex. LayoutScrollBars reruns whenever the
 * control is resized.
 */
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using D2Phap;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
	private readonly DataGridView dataGrid;
	private readonly ScrollBar verticalScrollBar;
	private readonly ScrollBar horizontalScrollBar;
	/// <summary>
	/// While set, LayoutScrollBars does nothing.
	/// </summary>
	private bool initializing;
	/// <summary>
	/// Decides which custom bars LayoutScrollBars may show; a bar is shown only when its flag is
	/// set and the content overflows.
	/// </summary>
	private ScrollBars gridScrollBars = ScrollBars.Both;
	/// <summary>
	/// Insertion position for a row drag: -1 means none, and 0 to row count means before that row,
	/// with row count meaning after the last row.
	/// </summary>
	private int dropInsertIndex = -1;
	private ContextMenuStrip contextMenu;
	/// <summary>
	/// These shared styles read the theme palette once, at type initialisation; the focus handlers
	/// later swap in freshly built styles instead.
	/// </summary>
	private static readonly DataGridViewCellStyle normalCellStyle;
	private static readonly DataGridViewCellStyle alternatingCellStyle;
	private static readonly DataGridViewCellStyle selectedCellStyle;
	private static readonly DataGridViewCellStyle selectedAlternatingCellStyle;
	private static readonly DataGridViewCellStyle headerCellStyle;
	private static readonly PropertyInfo doubleBufferProperty;
	private static readonly Brush hatchBrush;

	/// <summary>
	/// Re-entry guard for LayoutScrollBars while it is applying bounds.
	/// </summary>
	private bool isLayingOut;
	private CellFormattingHandler cellFormattingHandler;
	private bool pasteEnabled = true;
	private bool rowDragEnabled = true;

	public GridEventBridge()
	{
		dataGrid = new DataGridView();
		// HandleCellFormatting is subscribed before ApplySelectionForeColor. Handlers run in
		// subscription order, so the contrast colour set later is the one that remains.
		dataGrid.CellFormatting += HandleCellFormatting;
		dataGrid.CellValueChanged += SyncRowToBindingList;
		dataGrid.MouseWheel += OnGridMouseWheel;
		dataGrid.KeyDown += PasteClipboardText;
		dataGrid.MouseMove += BeginRowDrag;
		dataGrid.DragEnter += OnDragEnterRows;
		dataGrid.DragOver += OnDragOverRows;
		dataGrid.DragLeave += ClearDropIndex;
		dataGrid.DragDrop += OnDropRows;
		dataGrid.Paint += PaintDropIndicator;
		dataGrid.GotFocus += ApplySelectedStyles;
		dataGrid.LostFocus += ApplyNormalStyles;
		dataGrid.MouseDown += ShowContextMenuOnRightClick;
		dataGrid.RowsAdded += OnRowsAdded;
		dataGrid.RowsRemoved += OnRowsRemoved;
		dataGrid.ColumnStateChanged += OnColumnStateChanged;
		dataGrid.ColumnWidthChanged += OnColumnWidthChanged;
		dataGrid.ColumnAdded += OnColumnAdded;
		dataGrid.ColumnRemoved += OnColumnRemoved;
		dataGrid.Click += RelayClick;
		dataGrid.DoubleClick += RelayDoubleClick;
		dataGrid.Scroll += OnGridScroll;
		verticalScrollBar = new ScrollBar { Direction = ScrollDirection.Vertical };
		verticalScrollBar.BackColor = ThemeProvider.Current().GetPalette().LightText();
		verticalScrollBar.Minimum = 0;
		verticalScrollBar.Maximum = 0;
		verticalScrollBar.AddScrolled(new EventHandler<IndexEventArgs>(OnVerticalBarScroll));
		horizontalScrollBar = new ScrollBar { Direction = ScrollDirection.Horizontal };
		horizontalScrollBar.BackColor = ThemeProvider.Current().GetPalette().LightText();
		horizontalScrollBar.Minimum = 0;
		horizontalScrollBar.Maximum = 0;
		horizontalScrollBar.AddScrolled(new EventHandler<IndexEventArgs>(OnHorizontalBarScroll));
		this.Name = $"ag{DateAndTime.TimeOfDay.Hour}{DateAndTime.TimeOfDay.Minute}{DateAndTime.TimeOfDay.Second}";

		this.ControlBackColor = ThemeProvider.Current().GetPalette().GreyHighlight();
		dataGrid.Name = $"seldG{DateAndTime.TimeOfDay.Hour}{DateAndTime.TimeOfDay.Minute}{DateAndTime.TimeOfDay.Second}";
		dataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
		dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dataGrid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
		dataGrid.RowHeadersVisible = false;
		dataGrid.AllowUserToResizeRows = false;
		dataGrid.BorderStyle = BorderStyle.None;
		dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		// The grid's native scrollbars are disabled; scrolling goes through verticalScrollBar and
		// horizontalScrollBar instead.
		dataGrid.ScrollBars = ScrollBars.None;
		dataGrid.EnableHeadersVisualStyles = false;
		dataGrid.AllowDrop = true;
		// DoubleBuffered is non-public on DataGridView, so it is set through the reflected
		// property.
		doubleBufferProperty.SetValue(dataGrid, true, null);
		dataGrid.BackgroundColor = ThemeProvider.Current().GetPalette().ControlBackground();
		dataGrid.BackColor = dataGrid.BackgroundColor;
		dataGrid.GridColor = ThemeProvider.Current().GetPalette().GreySelection();
		dataGrid.DefaultCellStyle = normalCellStyle;
		dataGrid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
		dataGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
		dataGrid.RowHeadersDefaultCellStyle = headerCellStyle;
		dataGrid.CellPainting += PaintColumnHeader;
		dataGrid.CellFormatting += ApplySelectionForeColor;
		LayoutScrollBars();

		Controls.Add(dataGrid);
		Controls.Add(verticalScrollBar);
		Controls.Add(horizontalScrollBar);

		ThemeProvider.Subscribe(new ThemeProvider.ThemeChangedHandler(OnThemeChanged));
	}
	/// <summary>
	/// Builds the shared styles and the drop-indicator brush once for all instances.
	/// </summary>
	static GridEventBridge()
	{
		normalCellStyle = CreateCellStyle(false, false, false);
		alternatingCellStyle = CreateCellStyle(false, true, false);
		selectedCellStyle = CreateCellStyle(true, false, false);
		selectedAlternatingCellStyle = CreateCellStyle(true, true, false);
		headerCellStyle = CreateCellStyle(true, true, true);
		doubleBufferProperty = typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
		hatchBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, Color.Transparent, Color.LightGray);
	}

	/// <summary>
	/// The header flag takes priority for the back colour, then alternating. Only the selected flag
	/// changes the selection back colour: accent when selected, hover colour otherwise. Each call
	/// reads the palette afresh.
	/// </summary>
	private static DataGridViewCellStyle CreateCellStyle(bool selected, bool alternating, bool header)
	{
		DataGridViewCellStyle style = new DataGridViewCellStyle();
		style.BackColor = header ? ThemeProvider.Current().GetPalette().LightText() : alternating ? ThemeProvider.Current().GetPalette().ControlBackground() : ThemeProvider.Current().GetPalette().LighterBackground();
		style.ForeColor = ThemeProvider.Current().GetPalette().BorderColor();
		style.SelectionBackColor = selected ? ThemeProvider.Current().GetPalette().LightAccentBorder() : ThemeProvider.Current().GetPalette().HoverBackground();
		style.SelectionForeColor = ThemeProvider.Current().GetPalette().BorderColor();
		return style;
	}

	private int GetScrollBarThickness()
	{
		return ThemeProvider.Current().GetMetrics().ScrollbarWidth();
	}

	/// <summary>
	/// Replaces the style's selection fore colour with one that contrasts with the selection back
	/// colour, so selected text stays readable whatever the theme.
	/// </summary>
	private void ApplySelectionForeColor(object sender, DataGridViewCellFormattingEventArgs e)
	{
		e.CellStyle.SelectionForeColor = ColorContrast.GetContrastHtmlColor(e.CellStyle.SelectionBackColor);
	}

	private void PaintColumnHeader(object sender, DataGridViewCellPaintingEventArgs e)
	{
		// Row -1 is the header row, and column -1 is the top-left corner cell, which is left to
		// default painting.
		if (e.ColumnIndex > -1 && e.RowIndex == -1)
		{
			DataGridView dataGridView = (DataGridView)sender;

			using (SolidBrush sldBrush = new SolidBrush(GridBackColor))
			{
				e.PaintBackground(e.CellBounds, false);

				// The current cell's column gets the contrast colour. With no current cell, column
				// 0 is treated as current.
				var textColor = (e.ColumnIndex == (dataGridView.CurrentCell?.ColumnIndex ?? 0))
							  ? ColorContrast.GetContrastHtmlColor(e.CellStyle.SelectionBackColor)
							  : e.CellStyle.ForeColor;
				System.Windows.Forms.TextRenderer.DrawText(e.Graphics, $"{e.FormattedValue}", e.CellStyle.Font, e.CellBounds, textColor, TextFormatFlags.VerticalCenter);

				if (dataGridView.SortedColumn is not null
					&& dataGridView.SortedColumn.Index == e.ColumnIndex)
				{
					var sortArrow = dataGridView.SortOrder == SortOrder.Ascending ? "▲" : "▼";
					System.Windows.Forms.TextRenderer.DrawText(e.Graphics, sortArrow, e.CellStyle.Font, e.CellBounds, textColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
				}

				// Marks the cell as painted so the grid does not draw its default header over
				// this.
				e.Handled = true;
			}
		}
	}

	/// <summary>
	/// The point is given in screen coordinates and converted to this control's client coordinates
	/// before hit testing. On a hit the whole row is selected, the hit cell becomes current and the
	/// grid takes focus; the method returns false when no row is hit.
	/// </summary>
	public bool SelectHitCell(Point screenPoint)
	{
		screenPoint = PointToClient(screenPoint);

		var hitInfo = HitTestAt(screenPoint.X, screenPoint.Y);
		if (hitInfo is not null && hitInfo.RowIndex != -1)
		{
			dataGrid.ClearSelection();
			dataGrid.Rows[hitInfo.RowIndex].Selected = true;
			dataGrid.CurrentCell = dataGrid.Rows[hitInfo.RowIndex].Cells[hitInfo.ColumnIndex];
			dataGrid.Select();
			return true;
		}
		return false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			dataGrid?.Dispose();
			horizontalScrollBar?.Dispose();
			verticalScrollBar?.Dispose();
		}
		base.Dispose(disposing);
	}

	private void SyncRowToBindingList(object sender, DataGridViewCellEventArgs e)
	{
		// Negative row indexes are header changes and are ignored.
		if (DataSource is IBindingList hostCollection && e.RowIndex >= 0)
		{
			// Tells host to raise a ListChangedEvent of type ItemChanged.
			object row = hostCollection[e.RowIndex];
			if (row is not INotifyPropertyChanged)
				hostCollection[e.RowIndex] = row;
		}
	}

	private void OnGridMouseWheel(object sender, MouseEventArgs e)
	{
		// Each wheel event moves one step, whatever the size of Delta. A positive Delta (wheel up)
		// scrolls up.
		verticalScrollBar.ScrollBy((e.Delta >= 0) ? -1 : 1);
	}

	/// <summary>
	/// Pastes from the top-left selected cell, counting columns in visible display order. For
	/// example, with the selection starting at row 2 and the second visible column, "a\tb\nc"
	/// writes a and b into row 2 and c into row 3. Rows and columns beyond the grid are dropped,
	/// and read-only or button cells are skipped.
	/// </summary>
	private void PasteClipboardText(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.V && e.Modifiers == Keys.Control && PasteEnabled)
		{
			if (Clipboard.GetDataObject()?.GetData(DataFormats.UnicodeText) is not string rawText)
				return;

			var clipboardColumns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
			var startColumnIndex = int.MaxValue;
			var startRowIndex = int.MaxValue;
			foreach (DataGridViewCell cell in GetSelectedCells())
			{
				startColumnIndex = Math.Min(startColumnIndex, clipboardColumns.IndexOf(cell.OwningColumn));
				startRowIndex = Math.Min(startRowIndex, cell.RowIndex);
			}
			// No selected cells means there is no paste origin.
			if (startColumnIndex == int.MaxValue || startRowIndex == int.MaxValue)
				return;

			// Empty lines are removed, so blank clipboard lines do not advance the target row.
			var lines = rawText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (var r = 0; r < lines.GetLength(0); r++)
			{
				if (startRowIndex + r >= GetRows().Count)
					break;

				var row = GetRows()[startRowIndex + r];
				var values = lines[r].Split(new string[] { "\t" }, StringSplitOptions.None);
				for (var c = 0; c < values.GetLength(0); c++)
				{
					if (startColumnIndex + c >= clipboardColumns.Count)
						break;

					var targetCell = row.Cells[clipboardColumns[startColumnIndex + c].Name];
					if (!targetCell.ReadOnly && (targetCell.OwningColumn is not DataGridViewButtonColumn))
					{
						targetCell.Value = values[c];
						targetCell.Selected = true;
					}
				}
			}
		}
	}

	private int GetDropIndex()
	{
		return dropInsertIndex;
	}

	/// <summary>
	/// The grid is repainted only when the index actually changes, so repeated DragOver events at
	/// the same spot cost nothing.
	/// </summary>
	private void SetDropIndex(int index)
	{
		if (index == GetDropIndex())
			return;

		dropInsertIndex = index;
		dataGrid.Invalidate();
	}

	/// <summary>
	/// The index is clamped to an existing row so a rectangle can be read. An index at or past the
	/// row count returns the bottom of the last row; for example, with 5 rows, index 5 reads row 4
	/// and returns its Bottom.
	/// </summary>
	private int GetRowTop(int rowIndex)
	{
		Rectangle rowBounds = GetCellDisplayRectangle(0, Math.Max(0, Math.Min(GetRows().Count - 1, rowIndex)), false);
		if (rowIndex >= GetRows().Count)
			return rowBounds.Bottom;

		return rowBounds.Y;
	}

	private void BeginRowDrag(object sender, MouseEventArgs e)
	{
		// A drag starts only with the plain left button outside edit mode, and only from a cell
		// that is already selected.
		if (RowDragEnabled && !IsCurrentCellInEditMode() && e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None)
		{
			var hitInfo = HitTestPoint(e.Location);
			switch (hitInfo.Type)
			{
				case DataGridViewHitTestType.Cell:
				case DataGridViewHitTestType.RowHeader:
					if (GetRows()[hitInfo.RowIndex].Cells[hitInfo.ColumnIndex].Selected)
						DoDragDrop(new RowDragData(), DragDropEffects.Move);
					break;
			}
		}
	}

	private void OnDragEnterRows(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.All;
	}

	private void OnDragOverRows(object sender, DragEventArgs e)
	{
		// Foreign drag data clears the indicator, so only row drags show a drop position.
		if (e.Data.GetData(typeof(RowDragData)) is null)
		{
			SetDropIndex(-1);
			return;
		}
		var mousePoint = PointToClient(new Point(e.X, e.Y));

		var hitInfo = HitTestPoint(mousePoint);
		switch (hitInfo.Type)
		{
			case DataGridViewHitTestType.Cell:
			case DataGridViewHitTestType.RowHeader:
				SetDropIndex(hitInfo.RowIndex);
				break;
			// Hovering over the empty area below the rows targets the end of the list.
			case DataGridViewHitTestType.None:
				SetDropIndex(GetRows().Count);
				break;
			default:
				SetDropIndex(-1);
				break;
		}
	}

	private void ClearDropIndex(object sender, EventArgs e)
	{
		SetDropIndex(-1);
	}

	/// <summary>
	/// Unselected items before the drop index and unselected items from it onwards are removed,
	/// which leaves only the selected items. The leading items are then reinserted in front and the
	/// trailing items appended. For example, A,B,C,D,E with B and D selected and a drop index of 4
	/// gives A,C,B,D,E. Row indexes are mapped to items before any removal, so the list is read by
	/// original position.
	/// </summary>
	private void OnDropRows(object sender, DragEventArgs e)
	{
		if (e.Data.GetData(typeof(RowDragData)) is not RowDragData || GetDropIndex() < 0)
			return;

		var rowItems = GetRowsList();
		object[] leadingItems = GetRows().Cast<DataGridViewRow>()
			.Where(r => r.Index < GetDropIndex()).Except(GetSelectedRows().Cast<DataGridViewRow>()).Select(r => rowItems[r.Index]).ToArray();
		object[] trailingItems = GetRows().Cast<DataGridViewRow>()
			.Where(r => r.Index >= GetDropIndex()).Except(GetSelectedRows().Cast<DataGridViewRow>()).Select(r => rowItems[r.Index]).ToArray();
		foreach (object item in leadingItems)
		{
			rowItems.Remove(item);
		}
		foreach (object item in trailingItems)
		{
			rowItems.Remove(item);
		}
		for (int i = 0, loopTo = leadingItems.GetLength(0) - 1; i <= loopTo; i++)
		{
			rowItems.Insert(i, leadingItems[i]);
		}
		for (int i = 0, loopTo1 = trailingItems.GetLength(0) - 1; i <= loopTo1; i++)
		{
			rowItems.Add(trailingItems[i]);
		}
		SetDropIndex(-1);
	}

	private void PaintDropIndicator(object sender, PaintEventArgs e)
	{
		OnPaint(e);
		// Index -1 means no indicator; the row count is allowed, meaning the end of the list.
		if (GetDropIndex() < 0 || GetDropIndex() > GetRows().Count)
			return;
		var rowPosY = GetRowTop(GetDropIndex());

		// Draws a 2-pixel band centred on the row boundary, inset 3 pixels at each side.
		e.Graphics.FillRectangle(hatchBrush, 3, rowPosY - 1, Width - 6, 2);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		LayoutScrollBars();
	}

	/// <summary>
	/// Without focus, selected rows use the hover colour; ApplySelectedStyles switches them to the
	/// accent colour on focus.
	/// </summary>
	private void ApplyNormalStyles(object sender, EventArgs e)
	{
		dataGrid.DefaultCellStyle = GridEventBridge.CreateCellStyle(false, false, false);
		dataGrid.AlternatingRowsDefaultCellStyle = GridEventBridge.CreateCellStyle(false, true, false);
	}

	private void ApplySelectedStyles(object sender, EventArgs e)
	{
		dataGrid.DefaultCellStyle = GridEventBridge.CreateCellStyle(true, false, false);
		dataGrid.AlternatingRowsDefaultCellStyle = GridEventBridge.CreateCellStyle(true, true, false);
	}

	private void ShowContextMenuOnRightClick(object sender, MouseEventArgs e)
	{
		// Nothing is shown when there is no current row, even on a right click.
		if (GetCurrentRow() is null)
			return;
		if (ContextMenuStrip is not null && e.Button == MouseButtons.Right)
			ContextMenuStrip.Show(Cursor.Position);
	}

	private void OnHorizontalBarScroll(object sender, IndexEventArgs e)
	{
		// The bar index is clamped to 0 through total column width minus 1 before it becomes the
		// grid's pixel offset.
		dataGrid.HorizontalScrollingOffset = Math.Max(0, Math.Min(Math.Max(GetTotalColumnWidth() - 1, 0), e.Index()));
	}

	private void OnVerticalBarScroll(object sender, IndexEventArgs e)
	{
		// With no rows there is no valid first displayed row to set, so the call is skipped.
		// Otherwise the index is clamped to the last row.
		if (dataGrid.Rows.Count > 0)
			dataGrid.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(Math.Max(dataGrid.Rows.Count - 1, 0), e.Index()));
	}

	/// <summary>
	/// Copies the grid's own scroll position back to the bars, for example after keyboard
	/// navigation. Values that already match are not reassigned.
	/// </summary>
	private void OnGridScroll(object sender, ScrollEventArgs e)
	{
		if (horizontalScrollBar.Value != dataGrid.HorizontalScrollingOffset)
			horizontalScrollBar.Value = dataGrid.HorizontalScrollingOffset;

		if (verticalScrollBar.Value != dataGrid.FirstDisplayedScrollingRowIndex)
			verticalScrollBar.Value = dataGrid.FirstDisplayedScrollingRowIndex;
	}

	/// <summary>
	/// Counts rows that fit completely below the column header. Frozen visible rows at the top are
	/// counted first, then visible rows from firstRow onwards. A row that reaches or passes the
	/// bottom edge is not counted. For example, height 100, header 20 and 25-pixel rows leave 80,
	/// 55, 30 and 5 pixels, then -20, giving 3. A negative firstRow skips nothing.
	/// </summary>
	public int CountVisibleRowsFitting(int firstRow, int height)
	{
		int h = height - dataGrid.ColumnHeadersHeight;
		if (h <= 0)
			return 0;
		int count = 0;
		foreach (DataGridViewRow row in dataGrid.Rows)
		{
			if ((row.State & DataGridViewElementStates.Visible) == DataGridViewElementStates.Visible)
			{
				if ((row.State & DataGridViewElementStates.Frozen) == DataGridViewElementStates.Frozen)
				{
					h -= row.Height;
					if (h <= 0)
						return count;
					count += 1;
				}
				else
					break;
			}
		}
		foreach (DataGridViewRow row in dataGrid.Rows.Cast<DataGridViewRow>().Skip(firstRow))
		{
			if ((row.State & DataGridViewElementStates.Visible) == DataGridViewElementStates.Visible)
			{
				h -= row.Height;
				if (h <= 0)
					return count;
				count += 1;
			}
		}
		return count;
	}

	private void LayoutScrollBars()
	{
		if (initializing || isLayingOut)
			return;

		try
		{
			isLayingOut = true;
			var clientSize = base.ClientSize;

			// The second pass repeats the work after the first pass has applied the grid bounds,
			// so values read back from the grid reflect that resize.
			for (int pass = 0; pass < 2; pass++)
			{
				var gridBounds = new Rectangle(1, 1, clientSize.Width - 2, clientSize.Height - 2);
				var horizontalBarBounds = new Rectangle(1, clientSize.Height - GetScrollBarThickness() - 1, clientSize.Width - 2, GetScrollBarThickness());
				var verticalBarBounds = new Rectangle(clientSize.Width - GetScrollBarThickness() - 1, 1, GetScrollBarThickness(), clientSize.Height - 2);

				// The row total is padded by one, so the bar also appears when the rows fit
				// exactly. For example, 10 rows with 6 fitting give totalRows 11, PageSize 7 and
				// Maximum max(8, 11) = 11.
				int totalRows = dataGrid.Rows.Count + 1;
				// Rows are counted as if the horizontal bar were present, whether or not it ends
				// up shown.
				var currentRows = CountVisibleRowsFitting(dataGrid.FirstDisplayedScrollingRowIndex, clientSize.Height - GetScrollBarThickness());
				var verticalBarShown = (gridScrollBars & ScrollBars.Vertical) == ScrollBars.Vertical && currentRows < totalRows;
				if (verticalBarShown)
				{
					verticalScrollBar.PageSize = currentRows + 1;
					verticalScrollBar.Maximum = Math.Max(currentRows + 2, totalRows);
					gridBounds.Width -= GetScrollBarThickness();
					horizontalBarBounds.Width -= GetScrollBarThickness();
				}

				int totalWidth = GetTotalColumnWidth();
				int currentWidth = gridBounds.Width;
				// The width test uses the grid width after any space is taken by the vertical bar.
				// For example, 300 available against 500 total gives PageSize 300 and Maximum 500.
				var horizontalBarShown = (gridScrollBars & ScrollBars.Horizontal) == ScrollBars.Horizontal && currentWidth < totalWidth;
				if (horizontalBarShown)
				{
					horizontalScrollBar.PageSize = currentWidth;
					horizontalScrollBar.Maximum = Math.Max(currentWidth + 1, totalWidth);
					gridBounds.Height -= GetScrollBarThickness();
					verticalBarBounds.Height -= GetScrollBarThickness();
				}

				dataGrid.Bounds = gridBounds;
				if (verticalBarShown)
					verticalScrollBar.Bounds = verticalBarBounds;
				// Each bar is activated or deactivated on every pass, but it is moved only while
				// shown, so a hidden bar keeps its last bounds.
				verticalScrollBar.SetActive(verticalBarShown);

				if (horizontalBarShown)
					horizontalScrollBar.Bounds = horizontalBarBounds;
				horizontalScrollBar.SetActive(horizontalBarShown);
			}
		}
		finally
		{
			// Cleared in finally so an exception during layout does not block every later layout.
			isLayingOut = false;
		}
	}

}
