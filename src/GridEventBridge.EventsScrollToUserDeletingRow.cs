using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

/// <summary>
/// DataGridView 的包装类
/// </summary>
public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
    /// <summary>
    /// 在发生滚动条滚动事件时发生
    /// </summary>
    /// <param name="value"></param>
    public void AddScrollHandler(ScrollEventHandler value)
    {
        // The grid raises the event, so handlers get the inner grid as sender, not this wrapper.
        // Each Add pairs with its Remove. Adding the same delegate twice makes it fire twice.
        dataGrid.Scroll += value;
    }

    /// <summary>
    /// 在发生滚动条滚动事件时发生
    /// </summary>
    /// <param name="value"></param>
    public void RemoveScrollHandler(ScrollEventHandler value)
    {
        // Removing a delegate that was never added does nothing and does not throw.
        dataGrid.Scroll -= value;
    }

    /// <summary>
    /// 在修改当前所选单元格、行或列时在 DataGridView 中发生。
    /// </summary>
    /// <param name="value"></param>
    public void AddSelectionChangedHandler(EventHandler value)
    {
        dataGrid.SelectionChanged += value;
    }

    /// <summary>
    /// 在修改当前所选单元格、行或列时在 DataGridView 中发生。
    /// </summary>
    /// <param name="value"></param>
    public void RemoveSelectionChangedHandler(EventHandler value)
    {
        dataGrid.SelectionChanged -= value;
    }

    /// <summary>
    /// 在用户启动程序控制的排序时发生
    /// </summary>
    /// <param name="value"></param>
    public void AddSortCompareHandler(DataGridViewSortCompareEventHandler value)
    {
        // SortCompare is raised only for sorts the grid does itself on unbound data. It is not
        // raised for a bound DataSource or for SortWithComparer.
        dataGrid.SortCompare += value;
    }

    /// <summary>
    /// 在用户启动程序控制的排序时发生
    /// </summary>
    /// <param name="value"></param>
    public void RemoveSortCompareHandler(DataGridViewSortCompareEventHandler value)
    {
        dataGrid.SortCompare -= value;
    }

    /// <summary>
    /// 在对 DataGridView 控件进行排序后发生
    /// </summary>
    /// <param name="value"></param>
    public void AddSortedHandler(EventHandler value)
    {
        dataGrid.Sorted += value;
    }

    /// <summary>
    /// 在对 DataGridView 控件进行排序后发生
    /// </summary>
    /// <param name="value"></param>
    public void RemoveSortedHandler(EventHandler value)
    {
        dataGrid.Sorted -= value;
    }

    /// <summary>
    /// 默认的 DataGridViewCellStyle 已更改时发生
    /// </summary>
    /// <param name="value"></param>
    public void AddStyleChangedHandler(EventHandler value)
    {
        dataGrid.StyleChanged += value;
    }

    /// <summary>
    /// 默认的 DataGridViewCellStyle 已更改时发生
    /// </summary>
    /// <param name="value"></param>
    public void RemoveStyleChangedHandler(EventHandler value)
    {
        dataGrid.StyleChanged -= value;
    }

    /// <summary>
    /// Occurs when the value of the Text property of the DataGridView control changes.
    /// </summary>
    /// <param name="value"></param>
    public void AddTextChangedHandler(EventHandler value)
    {
        dataGrid.TextChanged += value;
    }

    /// <summary>
    /// Occurs when the value of the Text property of the DataGridView control changes.
    /// </summary>
    /// <param name="value"></param>
    public void RemoveTextChangedHandler(EventHandler value)
    {
        dataGrid.TextChanged -= value;
    }

    /// <summary>
    /// 当用户手动添加行且向行添加新的数据时发生，或在设置 System.Windows.Forms.DataGridViewCellCollection.Item(System.Int32)
    /// 属性时发生。
    /// </summary>
    /// <param name="value"></param>
    public void AddUserAddedRowHandler(DataGridViewRowEventHandler value)
    {
        dataGrid.UserAddedRow += value;
    }

    /// <summary>
    /// 当用户手动添加行且向行添加新的数据时发生，或在设置 System.Windows.Forms.DataGridViewCellCollection.Item(System.Int32)
    /// 属性时发生。
    /// </summary>
    /// <param name="value"></param>
    public void RemoveUserAddedRowHandler(DataGridViewRowEventHandler value)
    {
        dataGrid.UserAddedRow -= value;
    }

    /// <summary>
    /// 当用户手动或通过调用 Rows 属性的 Remove 方法来移除行时发生。
    /// </summary>
    /// <param name="value"></param>
    public void AddUserDeletedRowHandler(DataGridViewRowEventHandler value)
    {
        dataGrid.UserDeletedRow += value;
    }

    /// <summary>
    /// 当用户手动或通过调用 Rows 属性的 Remove 方法来移除行时发生。
    /// </summary>
    /// <param name="value"></param>
    public void RemoveUserDeletedRowHandler(DataGridViewRowEventHandler value)
    {
        dataGrid.UserDeletedRow -= value;
    }

    /// <summary>
    /// 当用户要删除某行但该行尚未提交且尚未被删除时发生。
    /// </summary>
    /// <param name="value"></param>
    public void AddUserDeletingRowHandler(DataGridViewRowCancelEventHandler value)
    {
        dataGrid.UserDeletingRow += value;
    }

    /// <summary>
    /// 当用户要删除某行但该行尚未提交且尚未被删除时发生。
    /// </summary>
    /// <param name="value"></param>
    public void RemoveUserDeletingRowHandler(DataGridViewRowCancelEventHandler value)
    {
        dataGrid.UserDeletingRow -= value;
    }

    /// <summary>
    /// 为列边框构造具有正确绘制方向的 DataGridViewAdvancedBorderStyle。
    /// </summary>
    /// <param name="input"></param>
    /// <param name="placeholder"></param>
    /// <param name="isFirstDisplayedColumn"></param>
    /// <param name="isLastVisibleColumn"></param>
    /// <returns></returns>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public DataGridViewAdvancedBorderStyle AdjustColumnHeaderBorderStyle(
        DataGridViewAdvancedBorderStyle input, DataGridViewAdvancedBorderStyle placeholder, 
        bool isFirstDisplayedColumn, bool isLastVisibleColumn)
    {
        // Both style objects come from the grid's painting code. The returned one is what should
        // be used for drawing.
        return dataGrid.AdjustColumnHeaderBorderStyle(input, placeholder, isFirstDisplayedColumn, isLastVisibleColumn);
    }

    /// <summary>
    /// 检查 DataGridView 控件中的所有单元格是否都已选中。
    /// </summary>
    /// <param name="includeHeaderCells"></param>
    /// <returns></returns>
    public bool AreAllCellsSelected(bool includeHeaderCells)
    {
        return dataGrid.AreAllCellsSelected(includeHeaderCells);
    }

    /// <summary>
    /// 自动调整单列的宽度。
    /// </summary>
    /// <param name="columnIndex"></param>
    public void AutoResizeColumn(int columnIndex)
    {
        dataGrid.AutoResizeColumn(columnIndex);
    }

    /// <summary>
    /// 按指定模式自动调整单列的宽度。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="autoSizeColumnMode"></param>
    public void AutoResizeColumnWithMode(int columnIndex, DataGridViewAutoSizeColumnMode autoSizeColumnMode)
    {
        // The grid does not accept a mode of NotSet, None or Fill here, because they do not
        // describe a content-based size.
        dataGrid.AutoResizeColumn(columnIndex, autoSizeColumnMode);
    }

    /// <summary>
    /// 根据标题文本自动调整列标题的高度。
    /// </summary>
    public void FitColumnHeadersHeight()
    {
        dataGrid.AutoResizeColumnHeadersHeight();
    }

    /// <summary>
    /// 调整列标题的高度以适应所指定列的内容。
    /// </summary>
    /// <param name="columnIndex"></param>
    public void AutoResizeColumnHeadersHeight(int columnIndex)
    {
        dataGrid.AutoResizeColumnHeadersHeight(columnIndex);
    }

    /// <summary>
    /// 自动调整所有列的宽度。
    /// </summary>
    public void AutoResizeAllColumns()
    {
        dataGrid.AutoResizeColumns();
    }

    /// <summary>
    /// 根据列的内容和标题自动调整列的宽度。
    /// </summary>
    /// <param name="autoSizeColumnsMode"></param>
    public void AutoResizeColumnsByMode(DataGridViewAutoSizeColumnsMode autoSizeColumnsMode)
    {
        // This is a one-time resize. It does not change the grid's AutoSizeColumnsMode property,
        // so later edits do not resize again.
        dataGrid.AutoResizeColumns(autoSizeColumnsMode);
    }

    /// <summary>
    /// 自动调整某行的高度。
    /// </summary>
    /// <param name="rowIndex"></param>
    public void AutoResizeRow(int rowIndex)
    {
        dataGrid.AutoResizeRow(rowIndex);
    }

    /// <summary>
    /// 自动调整某行的高度。
    /// </summary>
    /// <param name="rowIndex"></param>
    /// <param name="autoSizeRowMode"></param>
    public void AutoResizeRowWithMode(int rowIndex, DataGridViewAutoSizeRowMode autoSizeRowMode)
    {
        dataGrid.AutoResizeRow(rowIndex, autoSizeRowMode);
    }

    /// <summary>
    /// 根据文本自动调整行标题列的宽度。
    /// </summary>
    /// <param name="autoSizeRowsHeaderMode"></param>
    public void AutoResizeRowHeadersWidthByMode(DataGridViewRowHeadersWidthSizeMode autoSizeRowsHeaderMode)
    {
        dataGrid.AutoResizeRowHeadersWidth(autoSizeRowsHeaderMode);
    }

    /// <summary>
    /// 自动调整指定行的宽度以适应行标题单元格内的文本。
    /// </summary>
    /// <param name="rowIndex"></param>
    /// <param name="autoSizeRowsHeaderMode"></param>
    public void AutoResizeRowHeadersWidthWithMode(int rowIndex, DataGridViewRowHeadersWidthSizeMode autoSizeRowsHeaderMode)
    {
        dataGrid.AutoResizeRowHeadersWidth(rowIndex, autoSizeRowsHeaderMode);
    }

    /// <summary>
    /// 根据行中的内容自动调整行的高度。
    /// </summary>
    public void AutoResizeAllRows()
    {
        dataGrid.AutoResizeRows();
    }

    /// <summary>
    /// 根据行标题或行中的单元格内容自动调整行的高度。
    /// </summary>
    /// <param name="autoSizeRowsMode"></param>
    public void AutoResizeRowsByMode(DataGridViewAutoSizeRowsMode autoSizeRowsMode)
    {
        // This is a one-time resize. Later changes to the content do not resize the rows again.
        dataGrid.AutoResizeRows(autoSizeRowsMode);
    }

    /// <summary>
    /// 进入单元格编辑模式。
    /// </summary>
    /// <param name="selectAll"></param>
    /// <returns></returns>
    public bool BeginEditing(bool selectAll)
    {
        // This returns false when no edit can start, for example when there is no current cell or
        // the cell is read-only.
        return dataGrid.BeginEdit(selectAll);
    }

    /// <summary>
    /// 取消对当前所选单元格的编辑。
    /// </summary>
    /// <returns></returns>
    public bool CancelEditing()
    {
        // Pending changes in the editing control are thrown away and the cell shows its stored
        // value again.
        return dataGrid.CancelEdit();
    }

    /// <summary>
    /// 清除 DataGridView 控件中当前选择范围内的所有所选单元格。
    /// </summary>
    public void ClearSelection()
    {
        dataGrid.ClearSelection();
    }

    /// <summary>
    /// 将当前单元格中的更改提交到数据缓存。
    /// </summary>
    /// <param name="context"></param>
    public bool CommitEditing(DataGridViewDataErrorContexts context)
    {
        // The cell stays in edit mode after this, unlike EndEditing. A false return means the
        // value did not pass the grid's checks.
        return dataGrid.CommitEdit(context);
    }

    /// <summary>
    /// 网格中的可见列数。
    /// </summary>
    /// <param name="includePartialColumns"></param>
    /// <returns></returns>
    public int GetDisplayedColumnCount(bool includePartialColumns)
    {
        // With false, a column cut off at the right edge is not counted. A count of 0 is possible
        // when even the first column does not fit.
        return dataGrid.DisplayedColumnCount(includePartialColumns);
    }

    /// <summary>
    /// 网格中的可见行数。
    /// </summary>
    /// <param name="includePartialRows"></param>
    /// <returns></returns>
    public int GetDisplayedRowCount(bool includePartialRows)
    {
        // With false, a row only partly in view is not counted.
        return dataGrid.DisplayedRowCount(includePartialRows);
    }

    /// <summary>
    /// 提交当前所选单元格中的任何没有提交的修改。
    /// </summary>
    /// <returns></returns>
    public bool EndEditing()
    {
        // This commits and leaves edit mode. It returns false if the value could not be committed,
        // and then the cell stays in edit mode.
        return dataGrid.EndEdit();
    }

    /// <summary>
    /// 提交当前所选单元格中的任何没有提交的修改
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public bool EndEditingWithContext(DataGridViewDataErrorContexts context)
    {
        return dataGrid.EndEdit(context);
    }

    /// <summary>
    /// 计算基于指定交互状态的单元格数。
    /// </summary>
    /// <param name="includeFilter"></param>
    /// <returns></returns>
    public int GetCellCount(DataGridViewElementStates includeFilter)
    {
        // The filter is a flags value. Cells must match every state that is set.
        return dataGrid.GetCellCount(includeFilter);
    }

    /// <summary>
    /// 获取表示单元格显示区域的矩形。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="rowIndex"></param>
    /// <param name="cutOverflow"></param>
    /// <returns></returns>
    public Rectangle GetCellDisplayRectangle(int columnIndex, int rowIndex, bool cutOverflow)
    {
        return dataGrid.GetCellDisplayRectangle(columnIndex, rowIndex, cutOverflow);
    }

    /// <summary>
    /// 检索包含 DataGridView 的当前选择内容的 DataObject。
    /// </summary>
    /// <returns></returns>
    public DataObject GetClipboardContent()
    {
        // This can be null when nothing is selected or the grid's clipboard copy mode is disabled.
        // Check before placing it on the clipboard.
        return dataGrid.GetClipboardContent();
    }

    /// <summary>
    /// 获取表示列显示区域的矩形。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="cutOverflow"></param>
    /// <returns></returns>
    public Rectangle GetColumnDisplayRectangle(int columnIndex, bool cutOverflow)
    {
        return dataGrid.GetColumnDisplayRectangle(columnIndex, cutOverflow);
    }

    /// <summary>
    /// 获取表示行显示区域的矩形。
    /// </summary>
    /// <param name="rowIndex"></param>
    /// <param name="cutOverflow"></param>
    /// <returns></returns>
    public Rectangle GetRowDisplayRectangle(int rowIndex, bool cutOverflow)
    {
        return dataGrid.GetRowDisplayRectangle(rowIndex, cutOverflow);
    }

    /// <summary>
    /// 返回有关给定 X 和 Y 坐标处的信息。
    /// </summary>
    /// <param name="xCoord"></param>
    /// <param name="yCoord"></param>
    /// <returns></returns>
    public DataGridView.HitTestInfo HitTestAt(int xCoord, int yCoord)
    {
        // The coordinates are in the inner grid's client space, not the wrapper's.
        return dataGrid.HitTest(xCoord, yCoord);
    }

    /// <summary>
    /// 返回有关给定点处的信息。
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public DataGridView.HitTestInfo HitTestPoint(Point pt)
    {
        // The point must be in the inner grid's client coordinates. A point taken from this
        // wrapper's mouse events can be off by the grid's location within the wrapper.
        return dataGrid.HitTest(pt.X, pt.Y);
    }

    /// <summary>
    /// 使指定单元格无效并强制重绘。
    /// </summary>
    /// <param name="cell"></param>
    public void InvalidateCellObject(DataGridViewCell cell)
    {
        dataGrid.InvalidateCell(cell);
    }

    /// <summary>
    /// 使指定位置的单元格无效并强制重绘。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="rowIndex"></param>
    public void InvalidateCellAt(int columnIndex, int rowIndex)
    {
        // An index of -1 stands for a header cell. This only queues a repaint and does not redraw
        // at once.
        dataGrid.InvalidateCell(columnIndex, rowIndex);
    }

    /// <summary>
    /// 使指定列无效并强制重绘。
    /// </summary>
    /// <param name="columnIndex"></param>
    public void InvalidateColumn(int columnIndex)
    {
        dataGrid.InvalidateColumn(columnIndex);
    }

    /// <summary>
    /// 使指定行无效并强制重绘。
    /// </summary>
    /// <param name="rowIndex"></param>
    public void InvalidateRow(int rowIndex)
    {
        dataGrid.InvalidateRow(rowIndex);
    }

    /// <summary>
    /// 表示控件上的值已经发生更改。
    /// </summary>
    /// <param name="valueChanged"></param>
    public void NotifyCurrentCellDirty(bool valueChanged)
    {
        // This tells the grid that a custom editing control changed the cell, so the value is
        // committed on the next EndEditing.
        dataGrid.NotifyCurrentCellDirty(valueChanged);
    }

    /// <summary>
    /// 刷新所选单元格的编辑内容。
    /// </summary>
    /// <returns></returns>
    public bool RefreshEditing()
    {
        return dataGrid.RefreshEdit();
    }

    /// <summary>
    /// 重置控件上的当前文本。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void ResetText()
    {
        // This resets the text of the inner grid only. The wrapper's own Text is left as it was.
        dataGrid.ResetText();//虽然 EditorBrowsableState.Never 无法阻止编译器构建访问此成员的应用程序代码，但它可以避免在 Visual Basic 的 IntelliSense 窗口和 Visual Basic 对象浏览器中显示成员的情况。
    }

    /// <summary>
    /// 选择控件中的所有单元格。
    /// </summary>
    public void SelectAllCells()
    {
        dataGrid.SelectAll();
    }

    /// <summary>
    /// 使用自定义的比较器根据单元格或列的内容对 System.Windows.Forms.DataGridView
    /// 控件的内容排序。
    /// </summary>
    /// <param name="comparer"></param>
    public void SortWithComparer(IComparer comparer)
    {
        // The grid rejects a custom comparer while it is bound through DataSource. This only works
        // for unbound rows.
        dataGrid.Sort(comparer);
    }

    /// <summary>
    /// 使用列名称及方向对 System.Windows.Forms.DataGridView 控件排序。此方法执行不受限制的排序操作，包括启用
    /// System.Windows.Forms.DataGridViewColumn.SortMode 属性设置为 System.Windows.Forms.DataGridViewColumn.Programmatic
    /// 的列。
    /// </summary>
    /// <param name="dataGridViewColumn"></param>
    /// <param name="direction"></param>
    public void SortByColumn(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
    {
        // The column must belong to the inner grid.
        dataGrid.Sort(dataGridViewColumn, direction);
    }

    /// <summary>
    /// 使更改单元格的错误文本生效。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="rowIndex"></param>
    public void UpdateCellErrorText(int columnIndex, int rowIndex)
    {
        // This does not set the text. It makes the grid fetch the cell's error text again and
        // redraw it.
        dataGrid.UpdateCellErrorText(columnIndex, rowIndex);
    }

    /// <summary>
    /// 导致更改单元格的值生效。
    /// </summary>
    /// <param name="columnIndex"></param>
    /// <param name="rowIndex"></param>
    public void UpdateCellValue(int columnIndex, int rowIndex)
    {
        // This does not set a value. It makes the grid read the cell's value again and redraw it,
        // for example after the bound data changed outside the grid.
        dataGrid.UpdateCellValue(columnIndex, rowIndex);
    }

    /// <summary>
    /// 使更改指定行的错误文本生效。
    /// </summary>
    /// <param name="rowIndex"></param>
    public void UpdateRowErrorText(int rowIndex)
    {
        dataGrid.UpdateRowErrorText(rowIndex);
    }

    /// <summary>
    /// 使更改指定行范围的错误文本生效。
    /// </summary>
    /// <param name="rowIndexStart"></param>
    /// <param name="rowIndexEnd"></param>
    public void UpdateRowErrorTextRange(int rowIndexStart, int rowIndexEnd)
    {
        // The range includes both ends. Updating rows 2 to 4 refreshes three rows. An end lower
        // than the start is rejected by the grid.
        dataGrid.UpdateRowErrorText(rowIndexStart, rowIndexEnd);
    }
}
