using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
    public void AddCellLeave(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellLeave += handler;
    }
    public void RemoveCellLeave(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellLeave -= handler;
    }
    public void AddCellMouseClick(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseClick += handler;
    }
    public void RemoveCellMouseClick(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseClick -= handler;
    }
    public void AddCellMouseDoubleClick(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseDoubleClick += handler;
    }
    public void RemoveCellMouseDoubleClick(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseDoubleClick -= handler;
    }
    public void AddCellMouseDown(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseDown += handler;
    }
    public void RemoveCellMouseDown(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseDown -= handler;
    }
    public void AddCellMouseEnter(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellMouseEnter += handler;
    }
    public void RemoveCellMouseEnter(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellMouseEnter -= handler;
    }
    public void AddCellMouseLeave(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellMouseLeave += handler;
    }
    public void RemoveCellMouseLeave(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellMouseLeave -= handler;
    }
    public void AddCellMouseMove(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseMove += handler;
    }
    public void RemoveCellMouseMove(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseMove -= handler;
    }
    public void AddCellMouseUp(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseUp += handler;
    }
    public void RemoveCellMouseUp(DataGridViewCellMouseEventHandler handler)
    {
        this.dataGrid.CellMouseUp -= handler;
    }
    public void AddCellPainting(DataGridViewCellPaintingEventHandler handler)
    {
        this.dataGrid.CellPainting += handler;
    }
    public void RemoveCellPainting(DataGridViewCellPaintingEventHandler handler)
    {
        this.dataGrid.CellPainting -= handler;
    }
    public void AddCellParsing(DataGridViewCellParsingEventHandler handler)
    {
        this.dataGrid.CellParsing += handler;
    }
    public void RemoveCellParsing(DataGridViewCellParsingEventHandler handler)
    {
        this.dataGrid.CellParsing -= handler;
    }
    public void AddCellStateChanged(DataGridViewCellStateChangedEventHandler handler)
    {
        this.dataGrid.CellStateChanged += handler;
    }
    public void RemoveCellStateChanged(DataGridViewCellStateChangedEventHandler handler)
    {
        this.dataGrid.CellStateChanged -= handler;
    }
    public void AddCellStyleChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellStyleChanged += handler;
    }
    public void RemoveCellStyleChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellStyleChanged -= handler;
    }
    public void AddCellStyleContentChanged(DataGridViewCellStyleContentChangedEventHandler handler)
    {
        this.dataGrid.CellStyleContentChanged += handler;
    }
    public void RemoveCellStyleContentChanged(DataGridViewCellStyleContentChangedEventHandler handler)
    {
        this.dataGrid.CellStyleContentChanged -= handler;
    }
    public void AddCellToolTipTextChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellToolTipTextChanged += handler;
    }
    public void RemoveCellToolTipTextChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellToolTipTextChanged -= handler;
    }
    public void AddCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventHandler handler)
    {
        this.dataGrid.CellToolTipTextNeeded += handler;
    }
    public void RemoveCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventHandler handler)
    {
        this.dataGrid.CellToolTipTextNeeded -= handler;
    }
    public void AddCellValidated(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellValidated += handler;
    }
    public void RemoveCellValidated(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellValidated -= handler;
    }
    public void AddCellValidating(DataGridViewCellValidatingEventHandler handler)
    {
        this.dataGrid.CellValidating += handler;
    }
    public void RemoveCellValidating(DataGridViewCellValidatingEventHandler handler)
    {
        this.dataGrid.CellValidating -= handler;
    }
    public void AddCellValueChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellValueChanged += handler;
    }
    public void RemoveCellValueChanged(DataGridViewCellEventHandler handler)
    {
        this.dataGrid.CellValueChanged -= handler;
    }
    public void AddCellValueNeeded(DataGridViewCellValueEventHandler handler)
    {
        this.dataGrid.CellValueNeeded += handler;
    }
    public void RemoveCellValueNeeded(DataGridViewCellValueEventHandler handler)
    {
        this.dataGrid.CellValueNeeded -= handler;
    }
    public void AddCellValuePushed(DataGridViewCellValueEventHandler handler)
    {
        this.dataGrid.CellValuePushed += handler;
    }
    public void RemoveCellValuePushed(DataGridViewCellValueEventHandler handler)
    {
        this.dataGrid.CellValuePushed -= handler;
    }
    public void AddColumnAdded(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnAdded += handler;
    }
    public void RemoveColumnAdded(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnAdded -= handler;
    }
    public void AddColumnContextMenuStripChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnContextMenuStripChanged += handler;
    }
    public void RemoveColumnContextMenuStripChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnContextMenuStripChanged -= handler;
    }
    public void AddColumnDataPropertyNameChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDataPropertyNameChanged += handler;
    }
    public void RemoveColumnDataPropertyNameChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDataPropertyNameChanged -= handler;
    }
    public void AddColumnDefaultCellStyleChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDefaultCellStyleChanged += handler;
    }
    public void RemoveColumnDefaultCellStyleChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDefaultCellStyleChanged -= handler;
    }
    public void AddColumnDisplayIndexChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDisplayIndexChanged += handler;
    }
    public void RemoveColumnDisplayIndexChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDisplayIndexChanged -= handler;
    }
    public void AddColumnDividerDoubleClick(DataGridViewColumnDividerDoubleClickEventHandler handler)
    {
        this.dataGrid.ColumnDividerDoubleClick += handler;
    }
    public void RemoveColumnDividerDoubleClick(DataGridViewColumnDividerDoubleClickEventHandler handler)
    {
        this.dataGrid.ColumnDividerDoubleClick -= handler;
    }
    public void AddColumnDividerWidthChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDividerWidthChanged += handler;
    }
    public void RemoveColumnDividerWidthChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnDividerWidthChanged -= handler;
    }
    public void AddColumnHeaderCellChanged(DataGridViewColumnEventHandler handler)
    {
        this.dataGrid.ColumnHeaderCellChanged += handler;
    }
}
