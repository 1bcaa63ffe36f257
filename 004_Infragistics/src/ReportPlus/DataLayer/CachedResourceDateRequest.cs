namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;
using System.Collections.Generic;

/// <summary>
/// Encapsulates parameters required to extract the resource date from our cache.
/// </summary>
public class CachedResourceDateRequest : IJSONDeserializable
{
	/// <summary>
	/// Request context containing all information needed to get the resource date.
	/// </summary>
	public ResourceInfoRequestContext Context { get; set; }

	/// <summary>
	/// Datasource that the resource is to be loaded from.
	/// </summary>
	public BaseDataSource DataSource { get; set; }

	/// <summary>
	/// Datasource item that the resource is to be loaded from.
	/// </summary>
	public BaseDataSourceItem DataSourceItem { get; set; }

	/// <summary>
	/// Constructor with parameters.
	/// </summary>
	/// <param name="ds">Datasource that the resource is to be loaded from.</param>
	/// <param name="dsItem">Datasource item that the resource is to be loaded from.</param>
	public CachedResourceDateRequest(BaseDataSource ds, BaseDataSourceItem dsItem)
	{
		// A fresh empty context is always created; it is never read from or written to JSON.
		Context = new();
		DataSource = ds;
		DataSourceItem = dsItem;
	}

	/// <summary>
	/// Constructor with JSON parameters.
	/// </summary>
	/// <param name="json">JSON representation of cached resource request.</param>
	public CachedResourceDateRequest(Dictionary<string, object> json)
	{
		// Both keys are required; a missing key throws KeyNotFoundException.
		DataSource = BaseDataSource.FromJson((Dictionary<string, object>)json["dataSource"]);
		DataSourceItem = BaseDataSourceItem.FromJson((Dictionary<string, object>)json["dataSourceItem"]);
		Context = new();
	}

	/// <summary>
	/// Serializes the item that called this method into JSON.
	/// </summary>
	/// <returns>JSON representation.</returns>
	public Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = new()
		{
			["dataSource"] = DataSource.ToJson(),
			["dataSourceItem"] = DataSourceItem.ToJson()
		};
		// The context is not part of the serialized form, matching the JSON constructor.
		return json;
	}
}
