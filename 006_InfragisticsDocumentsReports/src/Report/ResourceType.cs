/*
 * Internal resource kinds: Font (0), Image and Metafile.
 */
namespace Infragistics.Documents.Reports.Report
{
    internal enum ResourceType
    {
        Font,
        Image,
        Metafile
    }
}
