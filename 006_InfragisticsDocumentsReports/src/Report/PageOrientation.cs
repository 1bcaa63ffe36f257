/*
 * Two page orientations; Portrait is 0 and so the default value.
 */
namespace Infragistics.Documents.Reports.Report
{
    public enum PageOrientation
    {
        Portrait,
        Landscape
    }
}
