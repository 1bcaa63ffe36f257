/*
 * Callback contract for learning which named property of a backing store changed.
 */
namespace Infragistics;

public interface ActivityTrackingPropertyDelegate
{
    void PropertyUpdated(ActivityTrackingBackingStore obj, string propertyName);
}
