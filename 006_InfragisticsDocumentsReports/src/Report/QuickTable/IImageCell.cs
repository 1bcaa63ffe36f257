/*
 * Declares the quick table cell returned by AddCell(Image). It has alignment and decoration
 * settings and a ColSpan, but no Add methods, so nested content cannot be added to it.
 * Transparency is set either through TransparentColor as a Color or through SetTransparentColor
 * with a string, and Alpha is a float.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    public interface IImageCell
    {
        ContentAlignment Alignment { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        int ColSpan { get; set; }
        Color TransparentColor { get; set; }
        float Alpha { get; set; }
        void SetTransparentColor(string value);
        IQuickTableRow Parent { get; }
    }
}
