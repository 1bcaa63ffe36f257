/*
 * Map location sources: geocoding at zero, or latitude and longitude in one or two fields.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardMapLocationType
    {
        Geocoding = 0,
        LatitudeLongitudeSingleField,
        LatitudeLongitudeFields
    }
}
