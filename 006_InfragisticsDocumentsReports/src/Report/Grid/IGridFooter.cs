/*
 * A grid footer reached through IGrid.Footer, shaped like the divider but with a Repeat flag in
 * place of Inner.
 */
using System;
using Infragistics.Documents.Reports.Report.Grid;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGridFooter
    {
        Boolean Repeat { get; set; }
        Height Height { get; set; }
        VerticalMargins Margins { get; set; }
        IGridCell AddCell();
    }
}
