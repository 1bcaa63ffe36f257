/*
 * Thirteen paper choices; Default is 0 and Auto is 1, then named sizes follow, ending with A3 at
 * 12.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public enum PaperSize
    {
        Default,
        Auto,
        Letter,
        Legal,
        Tabloid,
        Ledger,
        Statement,
        Executive,
        Folio,
        Quarto,
        A5,
        A4,
        A3
    }
}
