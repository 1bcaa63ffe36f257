/*
 * A two-way layout used by band headers, footers and dividers; Horizontal is 0 and so the default.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum Layout
    {
        Horizontal,
        Vertical
    }
}
