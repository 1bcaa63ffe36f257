/*
 * Internal unit kinds for quick text: Word (0), Space and EOL.
 */
namespace Infragistics.Documents.Reports.Report.QuickText
{
    internal enum UnitType
    {
        Word,
        Space,
        EOL
    }
}
