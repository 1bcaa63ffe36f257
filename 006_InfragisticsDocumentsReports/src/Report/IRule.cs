/*
 * Rule element set by a Pen and VerticalMargins instead of the full Margins type.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IRule {
        Pen Pen { get; set; }
        VerticalMargins Margins { get; set; }
    }
}
