namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// The horizontal alignment of the text of a title.
/// </summary>
public enum HorizontalTitleAlignment
{
	Left,
	Center,
	Right,
	Justify,
	Distributed,
}
