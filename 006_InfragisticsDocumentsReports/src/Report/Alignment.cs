/*
 * Seven values in one enum: Left, Center, Right and Justify, then Top, Middle and Bottom, numbered
 * 0 to 6.
 */
namespace Infragistics.Documents.Reports.Report {
    public enum Alignment {
        Left, Center, Right, Justify,
        Top, Middle, Bottom
    }
}
