/*
 * A grid column from IGrid.AddColumn; it carries only a Width and HorizontalMargins, and Parent
 * returns the IGrid.
 */
using Infragistics.Documents.Reports.Report.Grid;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridColumn
    {
        Width Width { get; set; }
        HorizontalMargins Margins { get; set; }
        IGrid Parent { get; }
    }
}
