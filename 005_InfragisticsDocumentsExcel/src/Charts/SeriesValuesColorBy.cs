/*
 * Enumerates two ways of coloring series values; NumericalValue is the zero default.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum SeriesValuesColorBy
{
	NumericalValue,
	SecondaryCategory
}
