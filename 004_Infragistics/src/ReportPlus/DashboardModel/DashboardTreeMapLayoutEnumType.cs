namespace Infragistics.ReportPlus.DashboardModel
{
    // Note: order impacts validation in DashboardWidgetTreeMap
	public enum DashboardTreeMapLayoutEnumType
	{
		/// <summary>
		/// Squarified 0, SliceAndDice 1, Strip 2; moving a member changes these numbers.
		/// </summary>
		Squarified = 0,
		SliceAndDice,
		Strip
	}
}
