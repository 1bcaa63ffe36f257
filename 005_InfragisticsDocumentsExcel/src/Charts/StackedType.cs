namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// How the series of a chart type are stacked.
/// </summary>
internal enum StackedType
{
	NotApplicable,
	Normal,
	Stacked,
	Stacked100,
}
