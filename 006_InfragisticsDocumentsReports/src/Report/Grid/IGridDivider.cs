/*
 * A grid divider reached through IGrid.Divider; it holds an Inner flag, a height and
 * VerticalMargins, and AddCell fills it with IGridCell entries.
 */
using System;
using Infragistics.Documents.Reports.Report.Grid;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridDivider
    {
        Boolean Inner { get; set; }
        Height Height { get; set; }
        VerticalMargins Margins { get; set; }
        IGridCell AddCell();
    }
}
