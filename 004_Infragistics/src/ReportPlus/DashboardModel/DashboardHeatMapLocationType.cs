/*
 * Heat map locations: latitude and longitude in one field, at zero, or two.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardHeatMapLocationType
	{
		LatitudeLongitudeSingleField = 0,
		LatitudeLongitudeFields
	}
}
