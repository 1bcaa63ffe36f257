/*
 * Normal is 0 and H1 to H9 follow, so each heading's numeric value equals its level.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum TextHeading
    {
        Normal,
        H1,
        H2,
        H3,
        H4,
        H5,
        H6,
        H7,
        H8,
        H9
    }
}
