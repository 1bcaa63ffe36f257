/*
 * How cell errors print; PrintOptionsBase defaults to PrintAsDisplayed.
 */
namespace Infragistics.Documents.Excel
{
	public enum PrintErrors
	{
		PrintAsDisplayed = 0,
		DontPrint = 1,
		PrintAsDashes = 2,
		PrintAsNA = 3,
	}
}
