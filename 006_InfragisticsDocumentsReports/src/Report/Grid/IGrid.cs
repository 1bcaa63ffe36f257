/*
 * Declares a grid built from columns and rows: AddColumn returns an IGridColumn and AddRow returns
 * an IGridRow. Cells are then added to rows or to the get-only Header, Footer and Divider. Column
 * and row Parent properties are typed IGrid, and a cell's Parent is an IGridRow, so callers can
 * walk from a cell up to its grid.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public interface IGrid
    {
        IGridHeader Header { get; }
        IGridFooter Footer { get; }
        IGridDivider Divider { get; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        Boolean KeepSolid { get; set; }
        Boolean Stretch { get; set; }
        IGridColumn AddColumn();
        IGridRow AddRow();
        void ApplyPattern(GridPattern pattern);
        Size Measure();
        Object Parent { get; }
    }
}
