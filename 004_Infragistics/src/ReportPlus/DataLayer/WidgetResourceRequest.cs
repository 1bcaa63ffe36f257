namespace Infragistics.ReportPlus.DataLayer;

using Api;
using DashboardModel;
using System;
using System.Collections.Generic;

/// <summary>
/// Request object that encapsulates parameters needed to launch an async operation for extracting and preparing data for a search widget.
/// </summary>
public class WidgetResourceRequest : IJSONDeserializable, IDataLayerDataSourceRequest, IJSONSerializable
{
	/// <summary>
	/// Searchable widget that we want to serve resources for.
	/// </summary>
	public Widget Widget {get; private set; }
	
	/// <summary>
	/// Widget resource context, containing information for DataSource and parameters.
	/// </summary>
	public ResourceContext Context { get; private set; }

	/// <summary>
	/// Request cache settings 
	/// </summary>
	public RequestCacheSettings CacheSettings { get; set; }

	/// <summary>
	/// Widget id
	/// </summary>
	public string WidgetId => Widget.Id;

	/// <summary>
	/// WidgetResourceRequest constructor
	/// </summary>
	/// <param name="w">Widget for which we want to load resources</param>
	/// <param name="ctx">Context containing information required to load data</param>
	public WidgetResourceRequest(Widget w, ResourceContext ctx)
	{
		Widget = w;
		Context = ctx;
		CreateCacheSettings();
	}

	/// <summary>
	/// A positive expiration accepts cached data no older than that many minutes; zero, negative or
	/// no data spec skips the cache. Example: Expiration 30 accepts entries from the last 30
	/// minutes.
	/// </summary>
	private void CreateCacheSettings()
	{
		// Widget must be set before this runs, since the settings are derived from its data spec.
		if (Widget.DataSpec != null && Widget.DataSpec.Expiration > 0)
		{
			CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(-Widget.DataSpec.Expiration));
		}
		else
		{
			CacheSettings = RequestCacheSettings.CreateSkipCacheSettings();
		}
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="json">Serialized representation of the full request</param>
	public WidgetResourceRequest(Dictionary<string, object> json)
	{
		const string CONTEXT_FIELD = "Context";
		// The serialized form keeps data sources under "dataSources"; they are moved under
		// "Context" so the context can be built from it.
		DTOUtil.Move(json, "dataSources", CONTEXT_FIELD, true);
		Context = new ResourceContext((Dictionary<string, object>)json[CONTEXT_FIELD]);
		Widget = (Widget)BaseWidget.FromJson((Dictionary<string, object>)json["selectedWidget"]);
		// Cache settings are created before the refresh check so that refresh can override them.
		CreateCacheSettings();

		if (JsonUtility.LoadBool(json, "refresh"))
		{
			// A refresh asks for data no older than now, which effectively forces a reload.
			CacheSettings.NotOlderThan = DateTime.Now;
		}
	}

	/// <summary>
	/// Converts the object to a Dictionary representation.
	/// </summary>
	/// <returns>The object as a Dictionary</returns>
	public Dictionary<string, object> ToJson()
	{
		// Only the data sources of the context are written, so other context values such as the
		// user time zone are not serialized.
		Dictionary<string, object> json = new()
		{
			["dataSources"] =  Context.ToJson()["DataSources"],
			["selectedWidget"] = Widget.ToJson()
		};

		return json;
	}

	/// <summary>
	/// Gets the request context
	/// </summary>
	/// <returns>base request context</returns>
	public BaseRequestContext GetBaseRequestContext()
	{
		return Context;
	}

	/// <summary>
	/// Used to get the datasource for this resource
	/// </summary>
	/// <returns>The data source</returns>
	public BaseDataSource GetResourceOrMainDataSource()
	{
		// Resolves the data source from the widget's data spec item, so a widget without a data
		// spec throws here.
		return DashboardModelUtils.GetResourceOrMainDataSource(Widget.DataSpec.DataSourceItem, Context.DataSources);
	}

	/// <summary>
	/// Convenience method used to create a valid resource request
	/// </summary>
	/// <param name="dashboardModel">Dashboard model containing datasources</param>
	/// <param name="widget">Widget for which we want to create a valid request</param>
	/// <param name="timezone">User environment timezone</param>
	/// <returns>Fully populated WidgetResourceRequest</returns>
	public static WidgetResourceRequest Create(DashboardModel dashboardModel, Widget widget, string timezone)
	{
		ResourceContext ctx = new();
		// Data sources are copied into a new context list so later changes to the dashboard list
		// don't affect the request.
		for (int i = 0; i < dashboardModel.DataSources.Count; i++)
		{
			ctx.DataSources.Add(dashboardModel.DataSources[i]);
		}
		
		// The time zone is applied after the constructor, so cache settings don't depend on it.
		WidgetResourceRequest request = new(widget, ctx)
		{
			Context = {
				UserTimeZone = timezone
			}
		};

		return request;
	}
}
