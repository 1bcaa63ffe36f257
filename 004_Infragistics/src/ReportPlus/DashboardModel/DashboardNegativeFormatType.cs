/*
 * Negative number styles; with no explicit values, Empty is zero.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardNegativeFormatType
	{
		Empty,
		MinusSign,
		Parenthesis
	}
}
