/*
 * Records an event described by category, action and label strings.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IEventTrackerService {
        void RegisterEventWithCategory(string category, string action, string label);
    }
}
