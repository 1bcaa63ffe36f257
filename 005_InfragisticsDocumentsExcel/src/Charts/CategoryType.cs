namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// How a category axis treats its values.
/// </summary>
public enum CategoryType
{
	Automatic,
	AutomaticScale = Automatic,
	CategoryScale,
	TimeScale,
}
