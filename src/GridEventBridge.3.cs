using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
    /// <summary>
    /// Each member forwards straight to the inner grid and keeps no state of its own, so a value
    /// read back is always the grid's current one. The DefaultValue attributes only tell the
    /// designer which values it may skip when saving a form. They never set anything on the grid.
    /// </summary>
    public Point GetCurrentCellAddress()
    {
        // X is the column index and Y is the row index. Both are -1 when there is no current cell.
        Point result = dataGrid.CurrentCellAddress;
        return result;
    }

    public DataGridViewRow GetCurrentRow()
    {
        // The result is null when the grid has no current row, for example when it is empty.
        DataGridViewRow currentRow = dataGrid.CurrentRow;
        return currentRow;
    }

    [DefaultValue("")]
    [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    public string DataMember
    {
        get
        {
            string result = dataGrid.DataMember;
            return result;
        }
        set
        {
            dataGrid.DataMember = value;
        }
    }

    [AttributeProvider(typeof(IListSource))]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public object DataSource
    {
        get
        {
            object dataSource = dataGrid.DataSource;
            return dataSource;
        }
        set
        {
            // DataSource and DataMember may be set in either order. The grid rebinds whenever
            // either changes, and it rebuilds its columns when columns are generated
            // automatically.
            dataGrid.DataSource = value;
        }
    }

    public Rectangle GetDisplayRectangle()
    {
        Rectangle displayRectangle = dataGrid.DisplayRectangle;
        return displayRectangle;
    }

    public Control GetEditingControl()
    {
        // The result is null unless a cell is being edited.
        Control editingControl = dataGrid.EditingControl;
        return editingControl;
    }

    public Panel GetEditingPanel()
    {
        Panel editingPanel = dataGrid.EditingPanel;
        return editingPanel;
    }

    [DefaultValue(DataGridViewEditMode.EditOnKeystrokeOrF2)]
    public DataGridViewEditMode EditMode
    {
        get
        {
            DataGridViewEditMode editMode = dataGrid.EditMode;
            return editMode;
        }
        set
        {
            dataGrid.EditMode = value;
        }
    }

    /// <summary>
    /// DefaultValue(false) differs from the grid's own default of true. The designer leaves out a
    /// false value, so the grid keeps whatever value it was built with.
    /// </summary>
    [DefaultValue(false)]
    public bool EnableHeadersVisualStyles
    {
        get
        {
            bool enableHeadersVisualStyles = dataGrid.EnableHeadersVisualStyles;
            return enableHeadersVisualStyles;
        }
        set
        {
            dataGrid.EnableHeadersVisualStyles = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataGridViewCell FirstDisplayedCell
    {
        get
        {
            DataGridViewCell firstDisplayedCell = dataGrid.FirstDisplayedCell;
            return firstDisplayedCell;
        }
        set
        {
            // The cell must belong to this grid and be visible, otherwise the grid throws.
            dataGrid.FirstDisplayedCell = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public int FirstDisplayedScrollingColumnHiddenWidth
    {
        get
        {
            // This is the width, in pixels, of the first scrolling column's part that is scrolled
            // out of view on the left.
            int firstDisplayedScrollingColumnHiddenWidth = dataGrid.FirstDisplayedScrollingColumnHiddenWidth;
            return firstDisplayedScrollingColumnHiddenWidth;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstDisplayedScrollingColumnIndex
    {
        get
        {
            // As with the row index, the value is -1 when no column is displayed, and the same
            // checks apply when it is set.
            int firstDisplayedScrollingColumnIndex = dataGrid.FirstDisplayedScrollingColumnIndex;
            return firstDisplayedScrollingColumnIndex;
        }
        set
        {
            dataGrid.FirstDisplayedScrollingColumnIndex = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstDisplayedScrollingRowIndex
    {
        get
        {
            // The value is -1 when no row is scrolled into view. Setting an index that is out of
            // range, or that points to a hidden or frozen row, throws.
            int firstDisplayedScrollingRowIndex = dataGrid.FirstDisplayedScrollingRowIndex;
            return firstDisplayedScrollingRowIndex;
        }
        set
        {
            dataGrid.FirstDisplayedScrollingRowIndex = value;
        }
    }

    public Font GetFont()
    {
        Font font = dataGrid.Font;
        return font;
    }

    public void ApplyGridFont(Font font)
    {
        dataGrid.Font = font;
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Color GridForeColor
    {
        get
        {
            Color foreColor = dataGrid.ForeColor;
            return foreColor;
        }
        set
        {
            dataGrid.ForeColor = value;
        }
    }

    /// <summary>
    /// ReadOnly(true) only locks the value in the property grid. Code can still set the colour
    /// through this setter.
    /// </summary>
    [ReadOnly(true)]
    public Color GridColor
    {
        get
        {
            Color gridColor = dataGrid.GridColor;
            return gridColor;
        }
        set
        {
            dataGrid.GridColor = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int HorizontalScrollingOffset
    {
        get
        {
            int horizontalScrollingOffset = dataGrid.HorizontalScrollingOffset;
            return horizontalScrollingOffset;
        }
        set
        {
            // The offset is in pixels. The grid rejects negative values.
            dataGrid.HorizontalScrollingOffset = value;
        }
    }

    public bool IsCurrentCellDirty()
    {
        // The cell counts as dirty while an uncommitted edit is pending. Committing or cancelling
        // the edit clears it.
        bool isCurrentCellDirty = dataGrid.IsCurrentCellDirty;
        return isCurrentCellDirty;
    }

    public bool IsCurrentCellInEditMode()
    {
        bool isCurrentCellInEditMode = dataGrid.IsCurrentCellInEditMode;
        return isCurrentCellInEditMode;
    }

    public bool IsCurrentRowDirty()
    {
        bool isCurrentRowDirty = dataGrid.IsCurrentRowDirty;
        return isCurrentRowDirty;
    }

    [DefaultValue(true)]
    public bool MultiSelect
    {
        get
        {
            bool multiSelect = dataGrid.MultiSelect;
            return multiSelect;
        }
        set
        {
            dataGrid.MultiSelect = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int NewRowIndex
    {
        get
        {
            // The value is -1 when the grid shows no new row for adding entries.
            int newRowIndex = dataGrid.NewRowIndex;
            return newRowIndex;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Padding GridPadding
    {
        get
        {
            Padding padding = dataGrid.Padding;
            return padding;
        }
        set
        {
            dataGrid.Padding = value;
        }
    }

    [Browsable(true)]
    [DefaultValue(false)]
    public bool ReadOnly
    {
        get
        {
            bool readOnly = dataGrid.ReadOnly;
            return readOnly;
        }
        set
        {
            dataGrid.ReadOnly = value;
        }
    }

    [Browsable(false)]
    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public int RowCount
    {
        get
        {
            int rowCount = dataGrid.RowCount;
            return rowCount;
        }
        // The grid throws InvalidOperationException when it is data-bound, and it throws
        // ArgumentOutOfRangeException for a negative count. The count includes the new row when
        // users can add rows.
        set
        {
            dataGrid.RowCount = value;
        }
    }

    [Browsable(true)]
    [DefaultValue(DataGridViewHeaderBorderStyle.Single)]
    public DataGridViewHeaderBorderStyle RowHeadersBorderStyle
    {
        get
        {
            DataGridViewHeaderBorderStyle rowHeadersBorderStyle = dataGrid.RowHeadersBorderStyle;
            return rowHeadersBorderStyle;
        }
        set
        {
            dataGrid.RowHeadersBorderStyle = value;
        }
    }

    /// <summary>
    /// The declared default of false differs from the grid's own default of true. As with
    /// EnableHeadersVisualStyles, the designer omits false when it saves the form.
    /// </summary>
    [DefaultValue(false)]
    public bool RowHeadersVisible
    {
        get
        {
            bool rowHeadersVisible = dataGrid.RowHeadersVisible;
            return rowHeadersVisible;
        }
        set
        {
            dataGrid.RowHeadersVisible = value;
        }
    }

    public int GetRowHeadersWidth()
    {
        int rowHeadersWidth = dataGrid.RowHeadersWidth;
        return rowHeadersWidth;
    }

    /// <summary>
    /// This property has no getter; forms read the width through GetRowHeadersWidth. Because of
    /// Localizable(true), the designer may store the width in the form's resources instead of in
    /// code.
    /// </summary>
    [Localizable(true)]
    public int RowHeadersWidth
    {
        set
        {
            dataGrid.RowHeadersWidth = value;
        }
    }

    [DefaultValue(DataGridViewRowHeadersWidthSizeMode.EnableResizing)]
    [RefreshProperties(RefreshProperties.All)]
    public DataGridViewRowHeadersWidthSizeMode RowHeadersWidthSizeMode
    {
        get
        {
            DataGridViewRowHeadersWidthSizeMode rowHeadersWidthSizeMode = dataGrid.RowHeadersWidthSizeMode;
            return rowHeadersWidthSizeMode;
        }
        set
        {
            dataGrid.RowHeadersWidthSizeMode = value;
        }
    }

    public DataGridViewRowCollection GetRows()
    {
        DataGridViewRowCollection rows = dataGrid.Rows;
        return rows;
    }

    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DataGridViewRow RowTemplate
    {
        get
        {
            DataGridViewRow rowTemplate = dataGrid.RowTemplate;
            return rowTemplate;
        }
        set
        {
            dataGrid.RowTemplate = value;
        }
    }

    public DataGridViewSelectedCellCollection GetSelectedCells()
    {
        DataGridViewSelectedCellCollection selectedCells = dataGrid.SelectedCells;
        return selectedCells;
    }

    public DataGridViewSelectedColumnCollection GetSelectedColumns()
    {
        DataGridViewSelectedColumnCollection selectedColumns = dataGrid.SelectedColumns;
        return selectedColumns;
    }

    public DataGridViewSelectedRowCollection GetSelectedRows()
    {
        DataGridViewSelectedRowCollection selectedRows = dataGrid.SelectedRows;
        return selectedRows;
    }

    /// <summary>
    /// FullRowSelect is declared as the default, while the grid itself starts with RowHeaderSelect.
    /// Setting column-based modes throws if any column is still automatically sortable.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(DataGridViewSelectionMode.FullRowSelect)]
    public DataGridViewSelectionMode SelectionMode
    {
        get
        {
            DataGridViewSelectionMode selectionMode = dataGrid.SelectionMode;
            return selectionMode;
        }
        set
        {
            dataGrid.SelectionMode = value;
        }
    }

    [DefaultValue(true)]
    public bool ShowCellErrors
    {
        get
        {
            bool showCellErrors = dataGrid.ShowCellErrors;
            return showCellErrors;
        }
        set
        {
            dataGrid.ShowCellErrors = value;
        }
    }

    [DefaultValue(true)]
    public bool ShowCellToolTips
    {
        get
        {
            bool showCellToolTips = dataGrid.ShowCellToolTips;
            return showCellToolTips;
        }
        set
        {
            dataGrid.ShowCellToolTips = value;
        }
    }

    [DefaultValue(true)]
    public bool ShowEditingIcon
    {
        get
        {
            bool showEditingIcon = dataGrid.ShowEditingIcon;
            return showEditingIcon;
        }
        set
        {
            dataGrid.ShowEditingIcon = value;
        }
    }

    [DefaultValue(true)]
    public bool ShowRowErrors
    {
        get
        {
            bool showRowErrors = dataGrid.ShowRowErrors;
            return showRowErrors;
        }
        set
        {
            dataGrid.ShowRowErrors = value;
        }
    }

    public DataGridViewColumn GetSortedColumn()
    {
        // The result is null when the grid is not sorted, and GetSortOrder then returns None.
        DataGridViewColumn sortedColumn = dataGrid.SortedColumn;
        return sortedColumn;
    }

    public SortOrder GetSortOrder()
    {
        SortOrder sortOrder = dataGrid.SortOrder;
        return sortOrder;
    }

    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool StandardTab
    {
        get
        {
            bool standardTab = dataGrid.StandardTab;
            return standardTab;
        }
        set
        {
            // When this is true, Tab moves focus out of the grid instead of to the next cell.
            dataGrid.StandardTab = value;
        }
    }

    [Bindable(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string GridText
    {
        get
        {
            // The grid does not display this text. It is exposed only so a form can read it back.
            string text = dataGrid.Text;
            return text;
        }
        set
        {
            dataGrid.Text = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataGridViewHeaderCell TopLeftHeaderCell
    {
        get
        {
            DataGridViewHeaderCell topLeftHeaderCell = dataGrid.TopLeftHeaderCell;
            return topLeftHeaderCell;
        }
        set
        {
            dataGrid.TopLeftHeaderCell = value;
        }
    }
}
