/*
 * A grid row returned by IGrid.AddRow; AddCell fills it, KeepSolid and KeepWithNext are read/write
 * flags, and Parent returns the owning IGrid.
 */
using System;
using Infragistics.Documents.Reports.Report.Grid;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridRow
    {
        Height Height { get; set; }
        VerticalMargins Margins { get; set; }
        Boolean KeepSolid { get; set; }
        Boolean KeepWithNext { get; set; }
        IGridCell AddCell();
        IGrid Parent { get; }
    }
}
