/*
 * Enumerates two quartile methods; InclusiveMedian is 0 and therefore the default value.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum QuartileCalculation
{
	InclusiveMedian,
	ExclusiveMedian
}
