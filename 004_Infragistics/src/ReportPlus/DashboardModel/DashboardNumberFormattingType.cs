/*
 * Number formatting kinds: none at zero, then number, percent and currency.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardNumberFormattingType
	{
		None = 0,
		Number,
		Percent,
		Currency
	}
}
