/*
 * Model objects serialize to a JSON dictionary and expose Clone, which returns an object.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public interface IDashboardModelObject : IJSONSerializable
	{
		object Clone();
	}
}
