/*
 * Three page ranges, All, Even and Odd; All is 0 and so the default.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum MasterRange
    {
        All,
        Even,
        Odd
    }
}
