namespace Infragistics.ReportPlus.DataLayer;

using Api;
using DashboardModel;
using System;

/// <summary>
/// Request to exctract global filter data 
/// </summary>
public class XmlaDataServiceGlobalFilterDataRequest : XmlaDataServiceBaseRequest
{
	/// <summary>
	/// Global filter spec for which we will load data
	/// </summary>
	public XmlaGlobalFilter GlobalFilter { get; private set; }

    /// <summary>
    /// Global Filter Context used for loading
    /// </summary>
    public GlobalFilterContext GlobalFilterContext 
        => (GlobalFilterContext)base.RequestContext;

    /// <summary>
    /// Search term for instant search of supported hierarchies
    /// </summary>
    public string SearchTerm { get; set; }

    /// <summary>
    /// Unique name of node that should be expanded in search
    /// </summary>
    public string UniqueNameToExpand { get; set; }

    /// <summary>
    /// If set to true, will load all selected values from Filter
    /// </summary>
    public bool ReturnSelectedValues { get; set; }

    /// <summary>
    /// Original GlobalFilterDataRequest, that was constructed
    /// </summary>
    public GlobalFilterDataRequest OriginalRequest { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public XmlaDataServiceGlobalFilterDataRequest(GlobalFilterContext ctx, XmlaGlobalFilter xmlaGlobalFilter, BaseDataSource ds, IXmlaDataProvider provider, RequestCacheSettings cacheConfig, GlobalFilterDataRequest originalRequest) 
		: base(ctx, ds, provider, cacheConfig)
	{
		// The filter spec is the source of both the data source item and the schema version
		// overrides below, so it must be set before either is read.
		GlobalFilter = xmlaGlobalFilter;
		OriginalRequest = originalRequest;
	}

    /// <summary>
    /// Taken from the filter spec rather than the base request, so a null filter spec makes this
    /// getter throw.
    /// </summary>
    public override BaseDataSourceItem DataSourceItem => GlobalFilter.DataSourceItem;

    /// <summary>
    /// Also delegated to the filter spec; caching against a stale schema would follow if this were
    /// read from elsewhere.
    /// </summary>
    public override DateTime? SchemaVersion => GlobalFilter.SchemaVersion;
}
