/*
 * Five image positions; Top is 0 and therefore the default value.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum ImageAlignment
    {
        Top,
        Middle,
        Bottom,
        Left,
        Right
    }
}
