/*
 * Enumerates color scale thresholds in order Minimum 0, Midpoint 1, Maximum 2.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting;

public enum ColorScaleCriterionThreshold
{
	Minimum,
	Midpoint,
	Maximum
}
