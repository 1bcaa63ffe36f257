/*
 * Marks series values as numeric (0) or string (1), visible only inside this assembly.
 */
namespace Infragistics.Documents.Excel.Charts;

internal enum SeriesValuesType
{
	Numeric,
	String
}
