/*
 * Holds one shared static string made of full-width and Japanese Unicode characters.
 */
namespace Infragistics.Documents.Excel
{
    internal static class UnicodeStrings
    {
        public static string MSPGothicJPName = "ＭＳ Ｐゴシック";
    }
}
