/*
 * Lets outside code listen to events of the inner dataGrid member (column headers, the current
 * cell, data binding, editing, appearance and rows) without reaching the grid directly. Each Add
 * method attaches the given delegate with += and its matching Remove method detaches it with -=.
 * No handler is stored or wrapped here, so the grid alone holds the subscriptions. PaddingChanged
 * works differently: it is an event that hides the inherited one and sends its add and remove
 * accessors to the grid. A caller must pass Remove the same delegate instance it passed to Add.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
    /// <summary>
    /// Detaching only works for a delegate equal to one added earlier, meaning the same method and
    /// target. A separate lambda written the same way is a different delegate, so passing it here
    /// leaves the original handler attached.
    /// </summary>
    public void RemoveColumnHeaderCellChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnHeaderCellChanged -= handler;
    }

    /// <summary>
    /// Handlers run when the grid raises the event, so the sender they receive is whatever dataGrid
    /// passes, not this control. Adding the same delegate twice makes it run twice per click until
    /// it is also removed twice.
    /// </summary>
    public void AddColumnHeaderMouseClick(DataGridViewCellMouseEventHandler handler) {
      dataGrid.ColumnHeaderMouseClick += handler;
    }

    public void RemoveColumnHeaderMouseClick(DataGridViewCellMouseEventHandler handler) {
      dataGrid.ColumnHeaderMouseClick -= handler;
    }

    public void AddColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventHandler handler) {
      dataGrid.ColumnHeaderMouseDoubleClick += handler;
    }

    public void RemoveColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventHandler handler) {
      dataGrid.ColumnHeaderMouseDoubleClick -= handler;
    }

    public void AddColumnHeadersBorderStyleChanged(EventHandler handler) {
      dataGrid.ColumnHeadersBorderStyleChanged += handler;
    }

    public void RemoveColumnHeadersBorderStyleChanged(EventHandler handler) {
      dataGrid.ColumnHeadersBorderStyleChanged -= handler;
    }

    /// <summary>
    /// Reports changes to the grid's header height, not to this control's own size or layout.
    /// </summary>
    public void AddColumnHeadersHeightChanged(EventHandler handler) {
      dataGrid.ColumnHeadersHeightChanged += handler;
    }

    public void RemoveColumnHeadersHeightChanged(EventHandler handler) {
      dataGrid.ColumnHeadersHeightChanged -= handler;
    }

    public void AddColumnHeadersHeightSizeModeChanged(DataGridViewAutoSizeModeEventHandler handler) {
      dataGrid.ColumnHeadersHeightSizeModeChanged += handler;
    }

    public void RemoveColumnHeadersHeightSizeModeChanged(DataGridViewAutoSizeModeEventHandler handler) {
      dataGrid.ColumnHeadersHeightSizeModeChanged -= handler;
    }

    public void AddColumnMinimumWidthChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnMinimumWidthChanged += handler;
    }

    public void RemoveColumnMinimumWidthChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnMinimumWidthChanged -= handler;
    }

    public void AddColumnNameChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnNameChanged += handler;
    }

    public void RemoveColumnNameChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnNameChanged -= handler;
    }

    public void AddColumnRemoved(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnRemoved += handler;
    }

    public void RemoveColumnRemoved(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnRemoved -= handler;
    }

    public void AddColumnSortModeChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnSortModeChanged += handler;
    }

    public void RemoveColumnSortModeChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnSortModeChanged -= handler;
    }

    public void AddColumnStateChanged(DataGridViewColumnStateChangedEventHandler handler) {
      dataGrid.ColumnStateChanged += handler;
    }

    public void RemoveColumnStateChanged(DataGridViewColumnStateChangedEventHandler handler) {
      dataGrid.ColumnStateChanged -= handler;
    }

    public void AddColumnToolTipTextChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnToolTipTextChanged += handler;
    }

    public void RemoveColumnToolTipTextChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnToolTipTextChanged -= handler;
    }

    public void AddColumnWidthChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnWidthChanged += handler;
    }

    public void RemoveColumnWidthChanged(DataGridViewColumnEventHandler handler) {
      dataGrid.ColumnWidthChanged -= handler;
    }

    /// <summary>
    /// Fires when the grid's current cell moves; query the grid's state inside the handler rather
    /// than caching it beforehand.
    /// </summary>
    public void AddCurrentCellChanged(EventHandler handler) {
      dataGrid.CurrentCellChanged += handler;
    }

    public void RemoveCurrentCellChanged(EventHandler handler) {
      dataGrid.CurrentCellChanged -= handler;
    }

    public void AddCurrentCellDirtyStateChanged(EventHandler handler) {
      dataGrid.CurrentCellDirtyStateChanged += handler;
    }

    public void RemoveCurrentCellDirtyStateChanged(EventHandler handler) {
      dataGrid.CurrentCellDirtyStateChanged -= handler;
    }

    /// <summary>
    /// Handlers get a DataGridViewBindingCompleteEventArgs that says what kind of list change
    /// finished the binding.
    /// </summary>
    public void AddDataBindingComplete(DataGridViewBindingCompleteEventHandler handler) {
      dataGrid.DataBindingComplete += handler;
    }

    public void RemoveDataBindingComplete(DataGridViewBindingCompleteEventHandler handler) {
      dataGrid.DataBindingComplete -= handler;
    }

    /// <summary>
    /// Handlers get the exception in the event arguments, along with a ThrowException flag that
    /// decides whether it is rethrown after they return.
    /// </summary>
    public void AddDataError(DataGridViewDataErrorEventHandler handler) {
      dataGrid.DataError += handler;
    }

    public void RemoveDataError(DataGridViewDataErrorEventHandler handler) {
      dataGrid.DataError -= handler;
    }

    public void AddDataMemberChanged(EventHandler handler) {
      dataGrid.DataMemberChanged += handler;
    }

    public void RemoveDataMemberChanged(EventHandler handler) {
      dataGrid.DataMemberChanged -= handler;
    }

    public void AddDataSourceChanged(EventHandler handler) {
      dataGrid.DataSourceChanged += handler;
    }

    public void RemoveDataSourceChanged(EventHandler handler) {
      dataGrid.DataSourceChanged -= handler;
    }

    /// <summary>
    /// DefaultValuesNeeded and NewRowNeeded share the DataGridViewRowEventHandler type, so the
    /// compiler cannot catch a handler meant for one being passed to the other. Choose the method
    /// by name.
    /// </summary>
    public void AddDefaultValuesNeeded(DataGridViewRowEventHandler handler) {
      dataGrid.DefaultValuesNeeded += handler;
    }

    public void RemoveDefaultValuesNeeded(DataGridViewRowEventHandler handler) {
      dataGrid.DefaultValuesNeeded -= handler;
    }

    public void AddEditingControlShowing(DataGridViewEditingControlShowingEventHandler handler) {
      dataGrid.EditingControlShowing += handler;
    }

    public void RemoveEditingControlShowing(DataGridViewEditingControlShowingEventHandler handler) {
      dataGrid.EditingControlShowing -= handler;
    }

    public void AddEditModeChanged(EventHandler handler) {
      dataGrid.EditModeChanged += handler;
    }

    public void RemoveEditModeChanged(EventHandler handler) {
      dataGrid.EditModeChanged -= handler;
    }

    /// <summary>
    /// Subscribes to the grid's FontChanged rather than this control's inherited one; the two can
    /// fire separately, for example when only the grid's font is set.
    /// </summary>
    public void AddFontChanged(EventHandler handler) {
      dataGrid.FontChanged += handler;
    }

    public void RemoveFontChanged(EventHandler handler) {
      dataGrid.FontChanged -= handler;
    }

    public void AddForeColorChanged(EventHandler handler) {
      dataGrid.ForeColorChanged += handler;
    }

    public void RemoveForeColorChanged(EventHandler handler) {
      dataGrid.ForeColorChanged -= handler;
    }

    public void AddGridColorChanged(EventHandler handler) {
      dataGrid.GridColorChanged += handler;
    }

    public void RemoveGridColorChanged(EventHandler handler) {
      dataGrid.GridColorChanged -= handler;
    }

    public void AddMultiSelectChanged(EventHandler handler) {
      dataGrid.MultiSelectChanged += handler;
    }

    public void RemoveMultiSelectChanged(EventHandler handler) {
      dataGrid.MultiSelectChanged -= handler;
    }

    /// <summary>
    /// Shares its delegate type with DefaultValuesNeeded, as noted above, so check which method a
    /// handler is passed to.
    /// </summary>
    public void AddNewRowNeeded(DataGridViewRowEventHandler handler) {
      dataGrid.NewRowNeeded += handler;
    }

    public void RemoveNewRowNeeded(DataGridViewRowEventHandler handler) {
      dataGrid.NewRowNeeded -= handler;
    }

    /// <summary>
    /// These attributes keep the event out of the property grid, designer serialization and
    /// IntelliSense, so only code that names it directly can use it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public new event EventHandler PaddingChanged
    {
        // The new modifier hides the PaddingChanged inherited from UserControl. Code holding a
        // GridEventBridge reference subscribes to the grid's padding changes, while code holding
        // the object as a Control or UserControl still reaches the inherited event.
        add
        {
            dataGrid.PaddingChanged += value;
        }
        // Removal goes to the same grid event as add. If one accessor's target is changed without
        // the other, removed handlers would stay attached.
        remove
        {
            dataGrid.PaddingChanged -= value;
        }
    }

    public void AddReadOnlyChanged(EventHandler handler) {
      dataGrid.ReadOnlyChanged += handler;
    }

    public void RemoveReadOnlyChanged(EventHandler handler) {
      dataGrid.ReadOnlyChanged -= handler;
    }

    /// <summary>
    /// Reports a change to one row's context menu strip; the affected row arrives in the event
    /// arguments.
    /// </summary>
    public void AddRowContextMenuStripChanged(DataGridViewRowEventHandler handler) {
      dataGrid.RowContextMenuStripChanged += handler;
    }

    public void RemoveRowContextMenuStripChanged(DataGridViewRowEventHandler handler) {
      dataGrid.RowContextMenuStripChanged -= handler;
    }
  }
