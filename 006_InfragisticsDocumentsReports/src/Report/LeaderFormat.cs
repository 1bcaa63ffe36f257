/*
 * Four leader styles; Dots is 0 and so the default value.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum LeaderFormat
    {
        Dots,
        Dashes,
        Lines,
        Spaces
    }
}
