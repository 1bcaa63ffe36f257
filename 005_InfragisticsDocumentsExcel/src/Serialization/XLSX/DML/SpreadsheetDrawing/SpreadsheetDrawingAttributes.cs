/*
 * Spreadsheet drawing attribute names as string constants whose values repeat their identifiers,
 * giving other code one shared spelling.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing
{
	
	/// <summary>
/// Attribute constants for SpreadsheetDrawing
/// </summary>
internal class SpreadsheetDrawingAttributes
{
	internal const string editAs = "editAs";

	/// <summary>
	/// Values keep exact casing, as XML names are case-sensitive.
	/// </summary>
	internal const string fLocksText = "fLocksText";

	internal const string fLocksWithSheet = "fLocksWithSheet";

	internal const string fPrintsWithSheet = "fPrintsWithSheet";

	internal const string fPublished = "fPublished";

	internal const string macro = "macro";

	internal const string textlink = "textlink";



}
}
