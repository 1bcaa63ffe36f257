/*
 * Three values, Left, Center and Right, with implicit values 0, 1 and 2.
 */
namespace Infragistics.Documents.Reports.Report {
    public enum AlphabetAlignment {
        Left,
        Center,
        Right,
    }
}
