/*
 * Gap element whose only setting is its Height.
 */
namespace Infragistics.Documents.Reports.Report {
    public interface IGap {
        Height Height { get; set; }
    }
}
