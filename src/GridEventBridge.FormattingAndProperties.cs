using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;


public sealed partial class GridEventBridge : UserControl, ISupportInitialize

{

    private void HandleCellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)

    {

        // With no listeners the method leaves early, so no args object is built for each painted
        // cell.
        if (cellFormattingHandler is null)

            return;


        // Casting to uint turns a negative index, such as the -1 used for header cells, into a
        // very large value. One comparison therefore rejects both negative and too-large indices.
        if ((uint)e.RowIndex >= (uint)GetRows().Count)

            return;

        if ((uint)e.ColumnIndex >= (uint)Columns.Count)

            return;


        DataGridViewRow row;

        DataGridViewColumn col;

        // Any failure while looking up the row, the column or the bound item ends formatting for
        // this cell. The grid's own event args are then left untouched.
        try

        {

            row = GetRows()[e.RowIndex];

            col = Columns[e.ColumnIndex];

            // Reading DataBoundItem sits inside the try, so a row whose bound item can't be read
            // is skipped like a missing row.
            object? item = row.DataBoundItem;

        }

        catch

        {

            // Row/Column doesn't exists

            return;
        }


        // Column index comes before row index, matching the DataGridView indexer order.
        CellFormattingArgs args = new(

            e.ColumnIndex,

            e.RowIndex,

            e.Value,

            e.DesiredType,

            e.CellStyle,

            col,

            row);


        cellFormattingHandler?.Invoke(sender, args);

        // The listener's changes to style, value and FormattingApplied are copied back. Without
        // this they would never reach the grid.
        e.CellStyle = args.CellStyle;

        e.Value = args.Value;

        // If a listener sets FormattingApplied to true, the grid uses Value as the final display
        // value and does no further conversion.
        e.FormattingApplied = args.FormattingApplied;
    }

    /// <devdoc>

    ///     Adds a handler that is raised when formatting a cell.

    /// </devdoc>

    public void AddCellFormatting(CellFormattingHandler handler)
    {
        // This is a lock-free add. If another thread replaces the field between the read and the
        // swap, CompareExchange returns that newer value and the loop retries, so no concurrent
        // add or remove is lost.
        CellFormattingHandler? current = cellFormattingHandler;
        CellFormattingHandler? previous;
        do
        {
            previous = current;
            CellFormattingHandler? combined = (CellFormattingHandler?)Delegate.Combine(previous, handler);
            // The swap succeeds only when the field still holds the delegate this pass was built
            // from.
            current = Interlocked.CompareExchange(ref cellFormattingHandler, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <devdoc>

    ///     Removes a handler that is raised when formatting a cell.

    /// </devdoc>

    public void RemoveCellFormatting(CellFormattingHandler handler)
    {
        // This uses the same retry loop as the add. Removing a handler that was never added leaves
        // the list unchanged, and removing the last one sets the field to null.
        CellFormattingHandler? current = cellFormattingHandler;
        CellFormattingHandler? previous;
        do
        {
            previous = current;
            // When the same handler was added more than once, Delegate.Remove takes out only its
            // last occurrence.
            CellFormattingHandler? reduced = (CellFormattingHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref cellFormattingHandler, reduced, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// The <see cref="IList"/> to get the data from
    /// </summary>
    public IList GetRowsList()
    {
        // With no data source bound, the grid's own rows serve as the list.
        if (DataSource is null)

        {

            return GetRows();

        }
        // The cast throws InvalidCastException when DataSource is set to something that does not
        // implement IList.
        return (IList)DataSource;
    }

    /// <summary>
    ///  Total width of all the columns
    /// </summary>
    public int GetTotalColumnWidth()
    {
        int result = 0;

        // Every column is counted, including hidden ones. For example, widths of 100, 80 and a
        // hidden 50 give 230.
        foreach (DataGridViewColumn col in dataGrid.Columns)

        {

            result += col.Width;

        }

        return result;
    }


    /// <summary>
    ///  The background color of the control.
    /// </summary>
    [ReadOnly(true)]
    public Color ControlBackColor
    {
        get
        {
            // This reads the UserControl's own background, not the inner grid's. GridBackColor and
            // GridBackgroundColor cover the grid.
            return base.BackColor;
        }
        set
        {
            base.BackColor = value;
        }
    }
    /// <summary>
    ///  Gets
    ///  or
    ///  sets the scroll bars to be shown in the
    ///  <see cref="DataGridView"/>.
    /// </summary>
    [DefaultValue(ScrollBars.Both)]
    public ScrollBars GridScrollBars
    {
        get
        {
            return gridScrollBars;
        }
        set
        {
            // The scroll bars are laid out again only on a real change, so assigning the same
            // value costs nothing.
            if (gridScrollBars != value)
            {
                gridScrollBars = value;
                LayoutScrollBars();
            }
        }
    }


    /// <summary>
    /// IndexerName sets the name other .NET languages see for this indexer. The column index comes
    /// first, then the row, as in DataGridView.
    /// </summary>
    [IndexerName("T")]
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataGridViewCell this[int columnIndex, int rowIndex] {
        // Both get and set go straight to the inner grid, so its range checks apply.
        get => dataGrid[columnIndex, rowIndex]; set => dataGrid[columnIndex, rowIndex] = value;
    }


    public DataGridViewCell GetCell(string columnName, int rowIndex)

    {

        // The column is looked up by name, not by header text.
        return dataGrid[columnName, rowIndex];

    }

    public void SetCell(string columnName, int rowIndex, DataGridViewCell value)
    {
        dataGrid[columnName, rowIndex] = value;
    }

    /// <devdoc>

    ///      <para>Starts the initialization of the grid.</para>

    /// </devdoc>

    public void BeginInit()
    {

        ((ISupportInitialize)dataGrid).BeginInit();
        // The inner grid enters its init state before the flag is set, so both count as
        // initializing from that point on.
        initializing = true;
    }

    /// <devdoc>

    ///      <para>Ends the initialization of the grid

    ///         and lays out the scroll bars.</para>

    /// </devdoc>

    public void EndInit()
    {

        ((ISupportInitialize)dataGrid).EndInit();
        // The flag is cleared before the scroll bars are laid out, so the layout sees the control
        // as fully initialized.
        initializing = false;
        // Scroll bar layout is done once, after all properties from the init block have been
        // applied.
        LayoutScrollBars();
    }


    /// <devdoc>

    ///     The context menu of the grid.

    /// </devdoc>

    [Category("Behavior")]

    [Description("Gets or sets the current ContextMenu")]

    [DefaultValue(false)]

    public ContextMenuStrip? GridContextMenu

    {

        // Only the stored field changes here; nothing is assigned to the inner grid.
        get => contextMenu;

        set => contextMenu = value;
    }


    /// <devdoc>

    ///     Returns the DataGridView's adjusted top-left corner header cell border style

    /// </devdoc>

    [Browsable(false)]

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

    [EditorBrowsable(EditorBrowsableState.Advanced)]

    public DataGridViewAdvancedBorderStyle TopLeftHeaderBorderStyle => dataGrid.AdjustedTopLeftHeaderBorderStyle;

    /// <devdoc>

    ///     Returns the DataGridView's default AdvancedCellBorderStyle property

    /// </devdoc>

    public DataGridViewAdvancedBorderStyle GetAdvancedCellBorderStyle() => dataGrid.AdvancedCellBorderStyle;

    /// <devdoc>

    ///     Returns the DataGridView's default AdvancedColumnHeadersBorderStyle property

    /// </devdoc>

    public DataGridViewAdvancedBorderStyle GetAdvancedColumnHeadersBorderStyle() => dataGrid.AdvancedColumnHeadersBorderStyle;

    /// <devdoc>

    ///     Returns the DataGridView's default AdvancedRowHeadersBorderStyle property

    /// </devdoc>

    public DataGridViewAdvancedBorderStyle GetAdvancedRowHeadersBorderStyle() => dataGrid.AdvancedRowHeadersBorderStyle;

    /// <summary>
    /// Only the field is stored; nothing in this member passes it to the inner grid.
    /// </summary>
    [DefaultValue(true)]

    public bool PasteEnabled { get => pasteEnabled; set => pasteEnabled = value; }

    /// <summary>
    /// Only the field is stored; BeginRowDrag reads it before it lets selected rows be dragged.
    /// </summary>
    [DefaultValue(true)]

    public bool RowDragEnabled { get => rowDragEnabled; set => rowDragEnabled = value; }

    /// <devdoc>

    ///         Indicates whether the user can add rows to the datagridview or not.

    /// </devdoc>

    [DefaultValue(true)]

    public bool AllowAddingRows

    {

        get => dataGrid.AllowUserToAddRows;

        set => dataGrid.AllowUserToAddRows = value;
    }

    /// <devdoc>

    ///         Indicates whether the user can delete rows from the datagridview or not.

    /// </devdoc>

    [DefaultValue(true)]

    public bool AllowRowDeletion
    { 
        get => dataGrid.AllowUserToDeleteRows; set => dataGrid.AllowUserToDeleteRows = value; 
    }

    /// <devdoc>

    ///     Indicates whether the user can move columns by dragging with the mouse.

    /// </devdoc>

    [DefaultValue(false)]

    public bool AllowColumnReordering { 
        get => dataGrid.AllowUserToOrderColumns; set => dataGrid.AllowUserToOrderColumns = value; 
    }

    /// <devdoc>

    ///     Indicates whether the user can resize columns.

    /// </devdoc>

    [DefaultValue(true)]

    public bool AllowColumnResizing { get => dataGrid.AllowUserToResizeColumns; set => dataGrid.AllowUserToResizeColumns = value; }

    /// <devdoc>

    ///     Indicates whether the user can resize rows.

    /// </devdoc>

    [DefaultValue(false)]

    public bool AllowRowResizing { get => dataGrid.AllowUserToResizeRows; set => dataGrid.AllowUserToResizeRows = value; }


    /// <devdoc>

    ///     Indicates whether the datagridview generates columns automatically or not.

    /// </devdoc>

    [DefaultValue(true)]

    [EditorBrowsable(EditorBrowsableState.Advanced)]

    public bool AutoCreateColumns { get => dataGrid.AutoGenerateColumns; set => dataGrid.AutoGenerateColumns = value; }

    /// <devdoc>

    ///         Retrieves the value of the the isautosizing.

    /// </devdoc>

    public bool GetGridAutoSize()
    {
        return dataGrid.AutoSize;
    }

    /// <devdoc>

    ///         Sets the value of the isautosizing.

    /// </devdoc>

    public void SetGridAutoSize(bool value)
    {
        // This sets AutoSize on the inner grid, not on this control.
        dataGrid.AutoSize = value;
    }

    /// <devdoc>

    ///     Indicates how columns resize themselves automatically.

    /// </devdoc>

    [DefaultValue(DataGridViewAutoSizeColumnsMode.None)]

    public DataGridViewAutoSizeColumnsMode ColumnsAutoSizeMode
    {
        get => dataGrid.AutoSizeColumnsMode;

        set => dataGrid.AutoSizeColumnsMode = value;
    }

    /// <devdoc>

    ///     Indicates how rows resize themselves automatically.

    /// </devdoc>

    [DefaultValue(DataGridViewAutoSizeRowsMode.None)]

    public DataGridViewAutoSizeRowsMode RowsAutoSizeMode
    {
        get => dataGrid.AutoSizeRowsMode;

        set => dataGrid.AutoSizeRowsMode = value;
    }

    /// <devdoc>
    ///    <para>

    ///       Gets or sets

    ///       the background color of the inner grid.

    ///    </para>

    /// </devdoc>

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), ReadOnly(true)]

    public Color GridBackColor
    {
        get => dataGrid.BackColor;

        set => dataGrid.BackColor = value;
    }

    /// <devdoc>

    ///     Indicates what the background color is.

    /// </devdoc>

    [ReadOnly(true)]

    public Color GridBackgroundColor
    {
        get => dataGrid.BackgroundColor;

        set => dataGrid.BackgroundColor = value;
    }

    /// <devdoc>

    /// <para>

    ///      Retrieves the value of the background image.</para>

    /// </devdoc>

    public Image? GetBackgroundImage()
    {
        return dataGrid.BackgroundImage;
    }

    /// <devdoc>

    ///      Sets the value of the background image.

    /// </devdoc>

    public void SetBackgroundImage(Image? value)
    {
        dataGrid.BackgroundImage = value;
    }

    /// <devdoc>

    /// <para>

    ///      Retrieves the value of the background image layout.</para>

    /// </devdoc>

    public ImageLayout GetBackgroundImageLayout()
    {
        return dataGrid.BackgroundImageLayout;
    }

    /// <devdoc>

    ///      Sets the value of the background image layout.

    /// </devdoc>

    public void SetBackgroundImageLayout(ImageLayout value)
    {
        dataGrid.BackgroundImageLayout = value;
    }


    /// <devdoc>

    ///     The border style of the datagridview.

    /// </devdoc>

    [DefaultValue(BorderStyle.None)]

    public BorderStyle GridBorderStyle
    {
        get => dataGrid.BorderStyle;

        set => dataGrid.BorderStyle = value;
    }

    /// <devdoc>

    ///     The border style used to separate cells within the DataGridView.

    /// </devdoc>

    [Browsable(true)]

    [DefaultValue(DataGridViewCellBorderStyle.Single)]

    public DataGridViewCellBorderStyle CellBorderStyle
    {
        get => dataGrid.CellBorderStyle;

        set => dataGrid.CellBorderStyle = value;
    }

    /// <devdoc>

    ///     The mode the DataGridView should use when copying cells to the clipboard.

    /// </devdoc>

    [Browsable(true)]

    [DefaultValue(DataGridViewClipboardCopyMode.EnableWithAutoHeaderText)]

    public DataGridViewClipboardCopyMode ClipboardCopyMode
    {
        get => dataGrid.ClipboardCopyMode;

        set => dataGrid.ClipboardCopyMode = value;
    }

    /// <devdoc>

    ///     The number of columns in the DataGridView.

    /// </devdoc>

    [DefaultValue(0), Browsable(false)]

    [EditorBrowsable(EditorBrowsableState.Advanced)]

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

    public int ColumnCount
    {
        get => dataGrid.ColumnCount;

        // Setting the count adds or removes columns on the inner grid to match.
        set => dataGrid.ColumnCount = value;
    }

    /// <devdoc>

    ///     This property returns how the DataGridView is drawing the column borders (in the column headers).

    /// </devdoc>

    [DefaultValue(DataGridViewHeaderBorderStyle.Single)]

    [Browsable(true)]

    public DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
    {
        get => dataGrid.ColumnHeadersBorderStyle;

        set => dataGrid.ColumnHeadersBorderStyle = value;
    }

    /// <summary>
    /// The header height is read through this method. The ColumnHeadersHeight property below only
    /// sets it.
    /// </summary>
    public int GetColumnHeadersHeight() => dataGrid.ColumnHeadersHeight;

    /// <summary>
    /// The height is write-only here; read it back with GetColumnHeadersHeight.
    /// </summary>
    [Localizable(true)]

    public int ColumnHeadersHeight { set => dataGrid.ColumnHeadersHeight = value; }

    [DefaultValue(DataGridViewColumnHeadersHeightSizeMode.DisableResizing), RefreshProperties(RefreshProperties.All)]

    public DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
    {
        // With DisableResizing, the height set through ColumnHeadersHeight stays fixed. With
        // AutoSize, the grid computes the height itself.
        get => dataGrid.ColumnHeadersHeightSizeMode;

        set => dataGrid.ColumnHeadersHeightSizeMode = value;
    }

    /// <devdoc>

    ///     Indicates whether the column headers are visible or not.

    /// </devdoc>

    [DefaultValue(true)]

    public bool ColumnHeadersVisible
    {
        get => dataGrid.ColumnHeadersVisible;

        set => dataGrid.ColumnHeadersVisible = value;
    }

    /// <devdoc>

    ///

    ///  Returns a collection of columns.

    /// </devdoc>

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false)]

    [Editor(typeof(ColumnCollectionEditor), typeof(UITypeEditor))]

    public DataGridViewColumnCollection Columns
    {
        // The inner grid's own collection is returned, so changes to it change the grid directly.
        get => dataGrid.Columns;
    }

    /// <devdoc>

    /// <para>Indicates the current cell for the DataGridView.</para>

    /// </devdoc>

    [Browsable(false)]

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

    public DataGridViewCell? CurrentCell
    {
        get => dataGrid.CurrentCell;

        // Assigning a cell moves the grid's focus cell to it. Null clears the current cell.
        set => dataGrid.CurrentCell = value;
    }

}
