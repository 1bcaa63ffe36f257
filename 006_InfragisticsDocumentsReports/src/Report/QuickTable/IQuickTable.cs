/*
 * Declares a quick table: AddColumn takes a float width and returns nothing, and AddRow returns an
 * IQuickTableRow. The get-only Header, Footer and Divider take cells the same way rows do.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    public interface IQuickTable
    {
        IQuickTableHeader Header { get; }
        IQuickTableFooter Footer { get; }
        IQuickTableDivider Divider { get; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        bool KeepSolid { get; set; }
        bool Stretch { get; set; }
        void AddColumn(float width);
        IQuickTableRow AddRow();
        object Parent { get; }
    }
}
