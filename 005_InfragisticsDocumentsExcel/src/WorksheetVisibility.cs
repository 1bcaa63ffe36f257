/*
 * Names a worksheet's visibility states: shown, hidden, and strongly hidden.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetVisibility
	{
		Visible = 0,
		Hidden = 1,
		StrongHidden = 2,
	}
}
