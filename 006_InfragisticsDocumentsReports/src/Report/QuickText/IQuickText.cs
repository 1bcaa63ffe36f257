/*
 * A plain text element from AddQuickText(string), with Font, Brush, TextAlignment, Margins,
 * Indent, Interval and KeepSolid; Parent is typed Object.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickText
{
    public interface IQuickText
    {
        Font Font { get; set; }
        Brush Brush { get; set; }
        TextAlignment Alignment { get; set; }
        Margins Margins { get; set; }
        float Indent { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        object Parent { get; }
    }
}
