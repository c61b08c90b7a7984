using System.Windows.Forms;

/// <summary>
/// Listener of GridEventBridge's formatting hook (AddCellFormatting / RemoveCellFormatting).
/// </summary>
public delegate void CellFormattingHandler(object? sender, CellFormattingArgs e);

/// <summary>
/// The grid's formatting arguments with the cell's column and row. GridEventBridge copies
/// CellStyle, Value and FormattingApplied back to the grid after the listeners ran.
/// </summary>
public sealed class CellFormattingArgs : DataGridViewCellFormattingEventArgs
{
    public CellFormattingArgs(int columnIndex, int rowIndex, object value, Type desiredType, DataGridViewCellStyle cellStyle, DataGridViewColumn column, DataGridViewRow row)
        : base(columnIndex, rowIndex, value, desiredType, cellStyle)
    {
        Column = column;
        Row = row;
    }

    public DataGridViewColumn Column { get; }

    public DataGridViewRow Row { get; }
}
