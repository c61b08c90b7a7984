/// <summary>
/// The payload of a row drag inside GridEventBridge: it only marks the drag as the grid's own; the
/// rows moved are the grid's selected rows.
/// </summary>
public sealed class RowDragData
{
}
