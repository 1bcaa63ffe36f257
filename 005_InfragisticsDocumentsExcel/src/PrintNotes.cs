/*
 * Where cell notes print; PrintOptionsBase defaults to DontPrint.
 */
namespace Infragistics.Documents.Excel
{
	public enum PrintNotes
	{
		DontPrint = 0,
		PrintAsDisplayed = 1,
		PrintAtEndOfSheet = 2,
	}
}
