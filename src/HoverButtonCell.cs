/*
 * Button cell for a DataGridView that can be disabled per cell or per column and that tracks which
 * row the mouse is over. Enabled resolves a per-cell value before the column setting, the mouse
 * enter and leave handlers record the hovered row and repaint the affected cells, and key and
 * mouse presses are passed to the base button only while Enabled is true.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

public sealed class HoverButtonCell : DataGridViewButtonCell
{
    /// <summary>
    /// Row the mouse last entered in this cell's column; reset to null when the mouse leaves.
    /// </summary>
    private int? hoveredRowIndex;
    /// <summary>
    /// Null means no per-cell value, so Enabled inherits from the owning column.
    /// </summary>
    private bool? enabled;
    /// <summary>
    /// Looked up once for the type, by reflection on a non-public instance property of
    /// DataGridViewButtonCell, and then read for each cell by GetButtonState.
    /// </summary>
    private static readonly PropertyInfo ButtonStateProperty = typeof(DataGridViewButtonCell).GetProperty(ResourceStrings.K(1220997773), BindingFlags.Instance | BindingFlags.NonPublic)!;
    private static readonly Padding ButtonPadding = new(1, 1, 2, 2);
    private static readonly StringFormat TextFormat = new()
    {
        LineAlignment = StringAlignment.Center,
        Alignment = StringAlignment.Center,
        Trimming = StringTrimming.EllipsisCharacter
    };

    public ButtonState GetButtonState() => (ButtonState)ButtonStateProperty.GetValue(this, null)!;

    [DefaultValue(false)]
    public bool Enabled
    {
        // When unset, this falls back to the column's ButtonsEnabled. It falls back to true
        // when the column is not a CustomButtonColumn.
        get => enabled ?? ((OwningColumn as CustomButtonColumn)?.ButtonsEnabled ?? true);
        set
        {
            // Compared against the effective value, so assigning the value already inherited
            // leaves enabled null and the cell keeps following later changes to the column.
            if (value == Enabled)
            {
                return;
            }

            enabled = value;
            var grid = DataGridView;
            // The cell repaints only when it is attached to a grid.
            if (grid != null)
            {
                grid.InvalidateCell(this);
            }
        }
    }

    protected override void OnMouseEnter(int rowIndex)
    {
        base.OnMouseEnter(rowIndex);
        // Kept so that the row hovered before can be repainted and lose its hover look.
        var previous = hoveredRowIndex;

        hoveredRowIndex = rowIndex;
        if (previous != null)
        {
            DataGridView.InvalidateCell(base.ColumnIndex, previous.Value);
            DataGridView.InvalidateCell(base.ColumnIndex, rowIndex);
        }

        DataGridView.InvalidateCell(base.ColumnIndex, rowIndex);
    }

    protected override void OnMouseLeave(int rowIndex)
    {
        base.OnMouseLeave(rowIndex);
        hoveredRowIndex = null;
        DataGridView.InvalidateCell(base.ColumnIndex, rowIndex);
    }

    /// <summary>
    /// Key and mouse presses reach the base button only while Enabled. Otherwise they are
    /// ignored.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
    {
        if (this.Enabled)
        {
            base.OnKeyDown(e, rowIndex);
        }
    }

    protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
    {
        if (this.Enabled)
        {
            base.OnMouseDown(e);
        }
    }
}
