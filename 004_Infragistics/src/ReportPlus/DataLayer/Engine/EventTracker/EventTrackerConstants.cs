/*
 * Category and action strings used when registering data layer tracking events.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.EventTracker
{
	public class EventTrackerConstants
	{
		public static string CategoryDataLayer = "DataLayer";
		public static string ActionProviderAccessed = "Provider Accessed";
	}
}
