/*
 * Exposes the inner grid control held in dataGrid through the user control's own surface, so
 * callers and the Windows Forms designer can reach the grid's state without touching the grid
 * itself. Each member reads or writes the matching grid member directly: nothing is cached and no
 * state is kept here, so the grid is the single source of truth. Read-only state is offered as Get
 * methods, and configurable settings are offered as properties. The attributes on those properties
 * only steer the Properties window and designer code generation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
    public Point GetCurrentCellAddress()
    {
        return dataGrid.CurrentCellAddress;
    }

    public DataGridViewRow GetCurrentRow()
    {
        return dataGrid.CurrentRow;
    }

    /// <summary>
    /// The DefaultValue tells the designer to leave DataMember out of the generated code while it
    /// is empty. The Editor attribute, given by assembly-qualified name, shows the drop-down list
    /// of members of the current DataSource.
    /// </summary>
    [DefaultValue("")]
    [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    public string DataMember
    {
        get
        {
            return dataGrid.DataMember;
        }
        set
        {
            dataGrid.DataMember = value;
        }
    }

    /// <summary>
    /// AttributeProvider(typeof(IListSource)) lets the designer offer list sources as bindable data
    /// sources. Repaint refreshes the Properties window after a change, so DataMember's list
    /// follows the new source.
    /// </summary>
    [AttributeProvider(typeof(IListSource))]
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public object DataSource
    {
        get
        {
            return dataGrid.DataSource;
        }
        set
        {
            // The value goes straight to the grid, so setting this also rebinds the grid's rows
            // and columns at once.
            dataGrid.DataSource = value;
        }
    }

    public Rectangle GetDisplayRectangle()
    {
        return dataGrid.DisplayRectangle;
    }

    public Control GetEditingControl()
    {
        return dataGrid.EditingControl;
    }

    public Panel GetEditingPanel()
    {
        return dataGrid.EditingPanel;
    }

    /// <summary>
    /// A DefaultValue only tells the designer which value it may omit from generated code; it never
    /// sets the grid's value at run time.
    /// </summary>
    [DefaultValue(DataGridViewEditMode.EditOnKeystrokeOrF2)]
    public DataGridViewEditMode EditMode
    {
        get
        {
            return dataGrid.EditMode;
        }
        set
        {
            dataGrid.EditMode = value;
        }
    }

    [DefaultValue(false)]
    public bool EnableHeadersVisualStyles
    {
        get
        {
            return dataGrid.EnableHeadersVisualStyles;
        }
        set
        {
            dataGrid.EnableHeadersVisualStyles = value;
        }
    }

    /// <summary>
    /// Browsable(false) hides this scroll position from the Properties window, and Hidden keeps it
    /// out of generated code, because it only means something once rows are loaded at run time.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataGridViewCell FirstDisplayedCell
    {
        get
        {
            return dataGrid.FirstDisplayedCell;
        }
        set
        {
            dataGrid.FirstDisplayedCell = value;
        }
    }

    /// <summary>
    /// Advanced hides the property from default IntelliSense listings. It has only a getter because
    /// the hidden width is a result of horizontal scrolling.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public int FirstDisplayedScrollingColumnHiddenWidth
    {
        get
        {
            return dataGrid.FirstDisplayedScrollingColumnHiddenWidth;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int FirstDisplayedScrollingColumnIndex
    {
        get
        {
            return dataGrid.FirstDisplayedScrollingColumnIndex;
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
            return dataGrid.FirstDisplayedScrollingRowIndex;
        }
        set
        {
            dataGrid.FirstDisplayedScrollingRowIndex = value;
        }
    }

    /// <summary>
    /// The font, fore color, padding and text below act on the inner grid only. They are kept apart
    /// from the user control's own Font, ForeColor, Padding and Text, which the base class still
    /// handles.
    /// </summary>
    public Font GetGridFont()
    {
        return dataGrid.Font;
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
            return dataGrid.ForeColor;
        }
        set
        {
            dataGrid.ForeColor = value;
        }
    }

    /// <summary>
    /// ReadOnly(true) greys out the value in the Properties window, but code can still assign it
    /// through the setter.
    /// </summary>
    [ReadOnly(true)]
    public Color GridColor
    {
        get
        {
            return dataGrid.GridColor;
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
            return dataGrid.HorizontalScrollingOffset;
        }
        set
        {
            dataGrid.HorizontalScrollingOffset = value;
        }
    }

    /// <summary>
    /// Dirty and edit-mode flags are queried live on each call. Read them after the grid has
    /// finished its own event handling to get the current edit state.
    /// </summary>
    public bool IsCurrentCellDirty()
    {
        return dataGrid.IsCurrentCellDirty;
    }

    public bool IsCurrentCellInEditMode()
    {
        return dataGrid.IsCurrentCellInEditMode;
    }

    public bool IsCurrentRowDirty()
    {
        return dataGrid.IsCurrentRowDirty;
    }

    [DefaultValue(true)]
    public bool MultiSelect
    {
        get
        {
            return dataGrid.MultiSelect;
        }
        set
        {
            dataGrid.MultiSelect = value;
        }
    }

    /// <summary>
    /// The value comes straight from the grid, which reports -1 here when it shows no row for new
    /// entries.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int NewRowIndex
    {
        get
        {
            return dataGrid.NewRowIndex;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Padding GridPadding
    {
        get
        {
            return dataGrid.Padding;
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
            return dataGrid.ReadOnly;
        }
        set
        {
            dataGrid.ReadOnly = value;
        }
    }

    /// <summary>
    /// Setting RowCount adds or removes rows in the grid. The grid refuses such a change while it
    /// is bound to a DataSource, so this is only for unbound use.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public int RowCount
    {
        get
        {
            return dataGrid.RowCount;
        }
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
            return dataGrid.RowHeadersBorderStyle;
        }
        set
        {
            dataGrid.RowHeadersBorderStyle = value;
        }
    }

    [DefaultValue(false)]
    public bool RowHeadersVisible
    {
        get
        {
            return dataGrid.RowHeadersVisible;
        }
        set
        {
            dataGrid.RowHeadersVisible = value;
        }
    }

    /// <summary>
    /// The width is read through this method, while RowHeadersWidth below only has a setter. Both
    /// reach the same grid value.
    /// </summary>
    public int GetRowHeadersWidth()
    {
        return dataGrid.RowHeadersWidth;
    }

    /// <summary>
    /// Localizable(true) lets a localized form keep a different header width in its resources for
    /// each culture.
    /// </summary>
    [Localizable(true)]
    public int RowHeadersWidth
    {
        set
        {
            dataGrid.RowHeadersWidth = value;
        }
    }

    /// <summary>
    /// RefreshProperties.All makes the Properties window re-read every property after a change,
    /// since the size mode can affect how the header width may be set.
    /// </summary>
    [DefaultValue(DataGridViewRowHeadersWidthSizeMode.EnableResizing)]
    [RefreshProperties(RefreshProperties.All)]
    public DataGridViewRowHeadersWidthSizeMode RowHeadersWidthSizeMode
    {
        get
        {
            return dataGrid.RowHeadersWidthSizeMode;
        }
        set
        {
            dataGrid.RowHeadersWidthSizeMode = value;
        }
    }

    /// <summary>
    /// Returns the grid's own row collection, so adding or removing through it changes the grid
    /// directly.
    /// </summary>
    public DataGridViewRowCollection GetRows()
    {
        return dataGrid.Rows;
    }

    /// <summary>
    /// Content serialization makes the designer write the template's settings instead of assigning
    /// a new row object, so new rows pick up the template's height and style.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DataGridViewRow RowTemplate
    {
        get
        {
            return dataGrid.RowTemplate;
        }
        set
        {
            dataGrid.RowTemplate = value;
        }
    }

    /// <summary>
    /// The three selection collections come from the grid on each call and match the current
    /// SelectionMode, such as whole rows under FullRowSelect.
    /// </summary>
    public DataGridViewSelectedCellCollection GetSelectedCells()
    {
        return dataGrid.SelectedCells;
    }

    public DataGridViewSelectedColumnCollection GetSelectedColumns()
    {
        return dataGrid.SelectedColumns;
    }

    public DataGridViewSelectedRowCollection GetSelectedRows()
    {
        return dataGrid.SelectedRows;
    }

    /// <summary>
    /// A DefaultValue of FullRowSelect means the designer omits SelectionMode from generated code
    /// only when it is FullRowSelect.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(DataGridViewSelectionMode.FullRowSelect)]
    public DataGridViewSelectionMode SelectionMode
    {
        get
        {
            return dataGrid.SelectionMode;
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
            return dataGrid.ShowCellErrors;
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
            return dataGrid.ShowCellToolTips;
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
            return dataGrid.ShowEditingIcon;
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
            return dataGrid.ShowRowErrors;
        }
        set
        {
            dataGrid.ShowRowErrors = value;
        }
    }

    /// <summary>
    /// Both sort getters report the grid's last sort; before any sort, the column is null and the
    /// order is SortOrder.None.
    /// </summary>
    public DataGridViewColumn GetSortedColumn()
    {
        return dataGrid.SortedColumn;
    }

    public SortOrder GetSortOrder()
    {
        return dataGrid.SortOrder;
    }

    /// <summary>
    /// When true, the Tab key moves focus to the next control instead of to the next cell.
    /// </summary>
    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool StandardTab
    {
        get
        {
            return dataGrid.StandardTab;
        }
        set
        {
            dataGrid.StandardTab = value;
        }
    }

    /// <summary>
    /// Text is kept out of data binding, the Properties window and IntelliSense. It is reachable
    /// only by name and forwards to the grid's Text.
    /// </summary>
    [Bindable(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string GridText
    {
        get
        {
            return dataGrid.Text;
        }
        set
        {
            dataGrid.Text = value;
        }
    }

    /// <summary>
    /// The header cell is swapped in whole, and the grid then uses the assigned cell for the corner
    /// above the row headers.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataGridViewHeaderCell TopLeftHeaderCell
    {
        get
        {
            return dataGrid.TopLeftHeaderCell;
        }
        set
        {
            dataGrid.TopLeftHeaderCell = value;
        }
    }
}
