/*
 * Object display choices: show all, placeholders only, or hide all.
 */
namespace Infragistics.Documents.Excel
{
	public enum ObjectDisplayStyle
	{
		ShowAll = 0,
		ShowPlaceholders = 1,
		HideAll = 2,
	}
}
