/*
 * Three output formats, PDF, XPS and PlainText, with implicit values 0, 1 and 2.
 */
namespace Infragistics.Documents.Reports.Report {
    public enum FileFormat {
        PDF,
        XPS,
        PlainText,
    }
}
