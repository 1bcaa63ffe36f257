namespace Infragistics.ReportPlus.DataLayer;

using System.Collections.Generic;

/// <summary>
/// Provides environment information for resource request.
/// </summary>
public class ResourceContext : DashboardContext
{
	/// <summary>
	/// Empty ResourceContext constructor.
	/// </summary>
	public ResourceContext() : base()
	{
	}

	/// <summary>
	/// Constructor with JSON parameter.
	/// </summary>
	/// <param name="json">JSON representation of ResourceContext.</param>
	public ResourceContext(Dictionary<string, object> json) : base(json)
	{
	}
}
