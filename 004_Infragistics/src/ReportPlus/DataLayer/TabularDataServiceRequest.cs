using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Request for data from a tabular database - to be run against a context which contains connectivity information.
    /// </summary>
    internal class InternalAdHocTabularDataServiceRequest : TabularDataServiceRequest
    {
        /// <summary>
        /// The widget request is passed as null, so WidgetRequest starts unset on this request
        /// type.
        /// </summary>
        public InternalAdHocTabularDataServiceRequest(RequestContext ctx, string widgetIdentifier, BaseDataSource ds, TabularDataSpec spec,
            ITableDataProvider provider, RequestCacheSettings cacheConfig, List<Field> bindingFieldList) : base(ctx, widgetIdentifier, ds, spec, provider, cacheConfig, bindingFieldList, null)
        { 
        }

        /// <summary>
        /// Copy constructor for a clone. We assume for now that we only want to change IsDatasetPreferred to false.
        /// </summary>
        public InternalAdHocTabularDataServiceRequest(TabularDataServiceRequest other,
            TabularDataSpec newDataSpec) : base(other, newDataSpec)
        {
            // The clone copies every setting from other, then turns dataset output off, so this
            // request always expects an IDataTable-style result.
            IsDatasetPreferred = false;
        }
    }

    /// <summary>
    /// Request for data from a tabular database - to be run against a context which contains connectivity information.
    /// </summary>
    public class TabularDataServiceRequest
    {
        /// <summary>
        /// Context for this particular request.
        /// </summary>
        public RequestContext RequestContext { get; private set; }

        /// <summary>
        /// Datasource definition.
        /// </summary>
        public BaseDataSource DataSource { get; private set; }

        /// <summary>
        /// Definition of the data being requested.
        /// </summary>
        public TabularDataSpec DataSpec { get; private set; }

        /// <summary>
        /// Provides access to the first level - to data tables within a source.
        /// </summary>
        public ITableDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Additional information on whether the request can be cached.
        /// </summary>
        public RequestCacheSettings CacheSettings { get; set; }

        /// <summary>
        /// The Id of the corresponding widget from the requester.
        /// </summary>
        public string WidgetId { get; private set; }

        /// <summary>
        /// A list of the fields bound to the widget.
        /// </summary>
        public List<Field> BindingFields { get; private set; }

        /// <summary>
        /// Whether the special formatting of bound fields is skipped.
        /// </summary>
        public bool IgnoreMkFormatting { get; set; }

        /// <summary>
        /// True when the DataLayer *may* return TransformDataset instead of IDataTable, not guaranteed.
        /// 
        /// NOTE: Do not set to true without guidance/consideration of possible cases
        /// </summary>
        public bool IsDatasetPreferred { get; set; } = false;

        /// <summary>
        /// Request that we query the non aggregate data and to do the necessary aggregation within memory (no SQL group by)
        /// </summary>
        public bool AggregateInMemory { get; set; } = false;


        /// <summary>
        /// Some widget types don't need all the rows for their aggregation. For example a scatter chart where only high level clusters are shown
        /// This can limit the amount of data that needs to be sent to the client
        /// </summary>
        public int? MaxRows { get; set; } = null;

        /// <summary>
        /// Some widgets aggregate most of the data (scatter plot on smaller levels, measure on individual levels). Limit the cells that will be sent to the client.
        /// </summary>
        public int? MaxCells { get; set; } = null;

        /// <summary>
        /// Original request for the widget data. Serves as a reference back to all the settings that we need to update our database.
        /// </summary>
        public WidgetDataRequest WidgetRequest { get; set; }

        /// <summary>
        /// Original request for the global filter data.
        /// </summary>
        public GlobalFilterDataRequest GlobalFilterDataRequest { get; set; }

        /// <summary>
        /// Request for data from a tabular database - to be run against a context which contains connectivity information.
        /// </summary>
        /// <param name="ctx">Context in which data should be pulled.</param>
        /// <param name="ds">Datasource to which our provider applies.</param>
        /// <param name="spec">Specification of the data being pulled.</param>
        /// <param name="provider">Object or provider of the ability to get datasource detail; a table, associations between tables, enumeration of columns, etc.</param>
        /// <param name="widgetIdentifier">Identifier of the individual widget that originated the request.</param>
        public TabularDataServiceRequest(RequestContext ctx, string widgetIdentifier, BaseDataSource ds, TabularDataSpec spec, ITableDataProvider provider, RequestCacheSettings cacheConfig, List<Field> bindingFieldList, WidgetDataRequest widgetRequest)
        {
            // MaxRows, MaxCells and AggregateInMemory are left at their defaults: no limit and no
            // in-memory aggregation.
            RequestContext = ctx;
            DataSource = ds;
            DataSpec = spec;
            DataProvider = provider;
            CacheSettings = cacheConfig;
            WidgetId = widgetIdentifier;
            BindingFields = bindingFieldList;
            // New requests skip the special formatting by default; callers have to turn it back on
            // when they need it.
            IgnoreMkFormatting = true;
            IsDatasetPreferred = false;
            WidgetRequest = widgetRequest;
        }

        /// <summary>
        /// Copy constructor for a clone with a new data spec.
        /// </summary>
        public TabularDataServiceRequest(TabularDataServiceRequest other, TabularDataSpec newDataSpec)
        {
            // This is a shallow copy. BindingFields, CacheSettings and the requests are shared
            // with other, so a change to one of those lists or objects is seen by both requests.
            RequestContext = other.RequestContext;
            DataSource = other.DataSource;
            DataSpec = newDataSpec;
            DataProvider = other.DataProvider;
            CacheSettings = other.CacheSettings;
            WidgetId = other.WidgetId;
            BindingFields = other.BindingFields;
            IgnoreMkFormatting = other.IgnoreMkFormatting;
            IsDatasetPreferred = other.IsDatasetPreferred;
            MaxRows = other.MaxRows;
            MaxCells = other.MaxCells;
            WidgetRequest = other.WidgetRequest;
            // GlobalFilterDataRequest is copied too, so a clone of a global filter request is
            // still routed to the agent as a global filter request.
            GlobalFilterDataRequest = other.GlobalFilterDataRequest;
            AggregateInMemory = other.AggregateInMemory;
        }
    }

    /// <summary>
    /// Result from a TabularDataServiceRequest.
    /// </summary>
    public class TabularDataServiceResponse
    {
        /// <summary>
        /// The DataTableResult is the architectural go-forward mechanism for returning data from the service.
        /// </summary>
        public IDataTableResult DataTableResult { get; private set; }

        /// <summary>
        /// If this.IsDatasetPreferred = true, getting the result back as a standard dataset may be more efficient or more expressive.
        /// That is what this retains if IsDatasetPreferred is true and the result is a dataset.
        /// </summary>
        public TransformDataset TransformDatasetResult { get; private set; }

        /// <summary>
        /// Exactly one of DataTableResult and TransformDatasetResult is set when result matches a
        /// known type; widgetId and maxCells are used only when result is a plain IDataTable.
        /// </summary>
        public TabularDataServiceResponse(string widgetId, object result, int? maxCells)
        {
            // Order matters: IDataset is tested first, so an object that is both an IDataset and a
            // table is kept as a dataset. If result matches none of the types, or is null, both
            // results stay null and callers must check for that.
            if (result is IDataset)
            {
                // A raw dataset is wrapped with a null field list; only this branch builds a
                // TransformDataset rather than passing one through.
                TransformDatasetResult = new TransformDataset((IDataset)result, (List<Field>)null);
            }
            else if (result is IDataTableResult)
            {
                DataTableResult = (IDataTableResult)result;
            }
            else if (result is IDataTable)
            {
                // A bare table is wrapped here with maxCells, so the cell limit applies only on
                // this branch; an IDataTableResult passed in is kept as it is and keeps whatever
                // limit it already had.
                DataTableResult = new DataTableResult(widgetId, (IDataTable)result, maxCells);
            }
            else if (result is TransformDataset)
            {
                TransformDatasetResult = (TransformDataset)result;
            }
        }
    }

    /// <summary>
    /// Specialization of the tabular data service that takes a request for specific field information rather than for table data.
    /// </summary>
    public class TabularDataServiceFieldDataRequest : TabularDataServiceRequest
    {
        /// <summary>
        /// Constructor that enforces particular field information in contrast to data in the request.
        /// </summary>
        /// <param name="ctx">Context containing access info.</param>
        /// <param name="widgetIdentifier">Widget id of the request.</param>
        /// <param name="ds">Datasource object.</param>
        /// <param name="spec">Tabular data being requested.</param>
        /// <param name="provider">Provider object.</param>
        /// <param name="cacheConfig">Cache settings.</param>
        /// <param name="bindingFieldList">List of fields that are bound to the chart and presumably their associated dropdowns.</param>
        /// <param name="widgetDataRequest">The original data request of the widget</param>
        public TabularDataServiceFieldDataRequest(RequestContext ctx, string widgetIdentifier, BaseDataSource ds, TabularDataSpec spec, ITableDataProvider provider, RequestCacheSettings cacheConfig, List<Field> bindingFieldList, WidgetDataRequest widgetDataRequest) : base(ctx, widgetIdentifier, ds, spec, provider, cacheConfig, bindingFieldList, null)
        {
            // A field request is assumed to be for a quick filter; callers set IsQuickFilter to
            // false for a timeline. The widget request is kept as OriginalRequest, while the base
            // WidgetRequest stays null.
            IsQuickFilter = true;
            OriginalRequest = widgetDataRequest;
        }

        /// <summary>
        /// The name of the field for which we wish to retrieve data.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        ///  The search term used to filter field members
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        ///  Specifies whether these values are meant for a quick filter or a timeline
        /// </summary>
        public bool IsQuickFilter { get; set; }

        /// <summary>
        /// The widget data request that the quick filter or timeline is associated with.
        /// </summary>
        public WidgetDataRequest OriginalRequest { get; set; }
    }

    /// <summary>
    /// A class to hold a request for a global filter
    /// </summary>
    public class TabularDataServiceGlobalFilterRequest
    {
        /// <summary>
        /// Context for this particular request.
        /// </summary>
        public RequestContext RequestContext { get; private set; }

        /// <summary>
        /// Datasource definition of the filter
        /// </summary>
        public BaseDataSource DataSource { get; private set; }


        /// <summary>
        /// Definition of the filter being requested.
        /// </summary>
        public TabularGlobalFilter GlobalFilter { get; private set; }

        /// <summary>
        /// List of other global filters in the dashboard.
        /// </summary>
        public List<GlobalFilter> GlobalFilters { get; set; }


        /// <summary>
        /// Provides access to the first level - to data tables within a source.
        /// </summary>
        public ITableDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Additional information on whether the request can be cached.
        /// </summary>
        public RequestCacheSettings CacheSettings { get; private set; }

        /// <summary>
        /// Optional search term to filter on the possible list of values for the filter
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        /// If we are only interested in the values of certain fields, the field names are in this list
        /// </summary>
        public List<string> RequiredFields { get; set; }

        /// <summary>
        /// ExpansionPath is the path of nodes for hierarchical global filters that must be expanded.
        /// If it is null, this is not a request for a hierarchical global filter, otherwise it is the 
        /// path of nodes that we must expand.  
        /// 
        /// The first element of the list is the selected value of the first expanded filter, the second
        /// element is the selected value of the filter within that, etc.  So if we expand the [2004]
        /// node, our expansion path will be [Time.[CY 2004]].  If we then expand [Calendar].[Q1],
        /// our expansion path will be [Time.[CY 2004], Time.CalendarQuarter.[Q1].
        /// </summary>
        public List<GlobalFilterValue> ExpansionPath { get; set; }

        /// <summary>
        /// This variable indicates that what we need is the selected values of different group-by
        /// levels of the dataset.  So if we have an aggregate dataset object grouped by Time.Year and Time.CalendarQuarters,
        /// this will give all of the years and quater values.  If there is a selection of 2008 in the Year filter, but the dataset
        /// only contains information from 2004 and 2005, we will still return 2008 since we want the *selected* values.  
        /// </summary>
        public Boolean ReturnSelectedValues { get; set; } = false;

        /// <summary>
        /// Original (agent) request for the global filter data.
        /// </summary>
        public GlobalFilterDataRequest OriginalRequest { get; set; }

        /// <summary>
        /// Constructor for the TabularDataServiceGlobalFilterRequest.
        /// </summary>
        /// <param name="ctx">Request context</param>
        /// <param name="ds">The datasource from whence we extract the data</param>
        /// <param name="gf">The tabular global filter we want to get data for</param>
        /// <param name="provider">Provider of access to the data tables within the source</param>
        /// <param name="cacheConfig">Cache settings of the request</param>
        /// <param name="oReq">Original (agent) request for the global filter data</param>
        public TabularDataServiceGlobalFilterRequest(RequestContext ctx, BaseDataSource ds, TabularGlobalFilter gf, ITableDataProvider provider, RequestCacheSettings cacheConfig, GlobalFilterDataRequest oReq)
        {
            // GlobalFilters, SearchTerm, RequiredFields and ExpansionPath are not set here and
            // stay null until a caller assigns them.
            RequestContext = ctx;
            DataSource = ds;
            GlobalFilter = gf;
            DataProvider = provider;
            CacheSettings = cacheConfig;
            OriginalRequest = oReq;
        }

        /// <summary>
        /// This method creates a new TabularDataServiceRequest that can be sent to the
        /// DataLayer to get the list of values that could be displayed in the dropdown
        /// that will be used to select the values associated with a GlobalFilter. The original
        /// global filter data request is passed along with it.
        /// </summary>
        /// <returns>A new TabularDataServiceRequest</returns>
        public TabularDataServiceRequest GetDataRequest()
        {
            // A global filter has no widget, so the filter Id takes the widget id's place. The
            // binding fields and widget request are null, so consumers of the returned request
            // must cope with BindingFields being null.
            return new TabularDataServiceRequest(RequestContext, GlobalFilter.Id, DataSource, GlobalFilter.DataSpec, DataProvider, CacheSettings, null, null)
            {
                GlobalFilterDataRequest = OriginalRequest
            };
        }
    }


    /// <summary>
    /// Forwards tabular requests to a remote on-premises agent and wraps what comes back as value,
    /// global filter value or table results.
    /// </summary>
    public class RemoteAgentDataTransformation : IDatasetTransformation
    {
        public string TransformationName
        {
            get { return "RemoteAgentDataTransformation"; }
        }

        /// <summary>
        /// The incoming dataset is not used; every branch forwards the original request to the
        /// on-premises agent and passes the agent's answer to handler.
        /// </summary>
        public TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset tdataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The order of the checks decides which agent call is made. Field requests are routed
            // first because they are also TabularDataServiceRequests.
            if (request is TabularDataServiceFieldDataRequest)
            {
                var dataRequest = (TabularDataServiceFieldDataRequest)request;

                // The agent is sent the original widget request stored by the field request
                // constructor, not the tabular request itself; FieldName and SearchTerm are not
                // sent separately here.
                var fdReq = dataRequest.OriginalRequest;

                // The agent's response is assumed to be a Dictionary<string, object>; any other
                // type makes the cast inside the callback throw.
                return context.OnPremService.SendRequest(context, AgentRequest.GetFieldData, fdReq,
                    new ObjectBlock(response => handler(new ValuesResult((Dictionary<string, object>)response))), errorHandler);
            }

            // This runs only after the field request check, so a field request that also carries a
            // GlobalFilterDataRequest still goes out as GetFieldData.
            if (request.GlobalFilterDataRequest != null)
            {
                return context.OnPremService.SendRequest(context, AgentRequest.GetGlobalFilter, request.GlobalFilterDataRequest,
                    new ObjectBlock(response => handler(new GlobalFilterValuesResult((Dictionary<string, object>)response))), errorHandler);
            }

            // This is the fallback when the request is neither a field request nor a global filter
            // request. WidgetRequest is sent as is, even if it is null, and the agent's answer is
            // cast to a dictionary, so any other response type throws inside the callback.
            return context.OnPremService.SendRequest(context, AgentRequest.GetDataForWidget, request.WidgetRequest, new ObjectBlock(resultJson => handler(new DataTableResult((IReadOnlyDictionary<string, object>)(Dictionary<string, object>)resultJson))), errorHandler);
        }
    }
}
