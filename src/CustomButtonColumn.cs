/*
 * Configures a DataGridView button column: its cells come from a HoverButtonCell template, are
 * drawn flat and show the column text by default. A ButtonsEnabled flag is stored on the column,
 * and changing it repaints the column.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

public sealed class CustomButtonColumn : DataGridViewButtonColumn
{
    private bool buttonsEnabled = true;

    public CustomButtonColumn()
    {
        // New cells added to this column are built from this template.
        CellTemplate = new HoverButtonCell();
        UseColumnTextForButtonValue = true;
        base.FlatStyle = FlatStyle.Flat;
    }

    [AllowNull]
    public sealed override DataGridViewCell CellTemplate
    {
        get
        {
            return base.CellTemplate;
        }
        set
        {
            base.CellTemplate = value;
        }
    }

    [DefaultValue(FlatStyle.Flat)]
    public FlatStyle DefaultFlatStyle
    {
        get
        {
            // Always reports Flat, even if the FlatStyle property is changed later.
            return FlatStyle.Flat;
        }
    }

    [DefaultValue(true)]
    public bool ColumnTextAsButtonValue
    {
        get
        {
            return UseColumnTextForButtonValue;
        }
        set
        {
            UseColumnTextForButtonValue = value;
        }
    }

    [DefaultValue(true)]
    public bool ButtonsEnabled
    {
        get
        {
            return buttonsEnabled;
        }
        set
        {
            // An unchanged value returns early, so no repaint is requested.
            if (value == buttonsEnabled)
            {
                return;
            }
            buttonsEnabled = value;
            // DataGridView is null until the column is added to a grid, so there is nothing to
            // repaint before then.
            DataGridView?.InvalidateColumn(base.Index);
        }
    }
}
