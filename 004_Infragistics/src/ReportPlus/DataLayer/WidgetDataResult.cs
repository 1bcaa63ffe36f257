namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;

/// <summary>
/// Abstract container for the result of a widget data request.
/// </summary>
public class WidgetDataResult
{
	/// <summary>
	/// The loaded <see cref="Widget" />.
	/// </summary>
	public Widget Widget { get; set; }

	/// <summary>
	/// The loaded data
	/// </summary>
	public IDataTableResult Result { get; set; }
}
