/*
 * The quick table cell returned by AddCell(string), with font, brush, indent and interval settings
 * plus decoration properties and a ColSpan; it has no Add methods, so nested content cannot be
 * added to it.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    public interface ITextCell
    {
        Font Font { get; set; }
        Brush Brush { get; set; }
        ContentAlignment Alignment { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        int ColSpan { get; set; }
        float Indent { get; set; }
        float Interval { get; set; }
        IQuickTableRow Parent { get; }
    }
}
