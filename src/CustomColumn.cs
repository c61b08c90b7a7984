/*
 * A grid column whose only addition is storing a CellTemplate through a get and set pair.
 */
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public sealed class CustomColumn : DataGridViewColumn
{
    private CellTemplate _cellTemplate;

    public CellTemplate GetCellTemplate()
    {
        return this._cellTemplate;
    }

    public void SetCellTemplate(CellTemplate cellTemplate)
    {
        this._cellTemplate = cellTemplate;
    }
}
