/*
 * Event tracker that accepts every registration and records nothing.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.EventTracker
{
	public class SkipEventTrackerService : IEventTrackerService
	{
		public void RegisterEventWithCategory(string category, string action, string label)
		{

		}
	}
}
