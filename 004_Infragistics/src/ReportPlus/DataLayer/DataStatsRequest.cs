namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;
using Engine;

/// <summary>
/// Encapsulates parameters that initiate an async operation to extract and prepare stats about the specified datasource and datasourceitem used in various requests throughout the data service.
/// </summary>
public class DataStatsRequest(RequestContext ctx, BaseDataSource ds, BaseDataSourceItem dsItem)
{
	/// <summary>
	/// Request context containing datasource and that we want stats about.
	/// </summary>
	public RequestContext Context { get; private set; } = ctx;

    /// <summary>
    /// Datasource that we want stats about.
    /// </summary>
    public BaseDataSource DataSource { get; private set; } = ds;

    /// <summary>
    /// Datasource item that we want stats about.
    /// </summary>
    public BaseDataSourceItem DataSourceItem { get; private set; } = dsItem;

    /// <summary>
    /// Request cache settings.
    /// </summary>
    public RequestCacheSettings CacheSettings { get; private set; } = RequestCacheSettings.CreateSkipCacheSettings();

    /// <summary>
    /// Widget id.
    /// </summary>
    public string WidgetId { get; private set; } = NativeDataLayerUtility.NewUuid();
}
