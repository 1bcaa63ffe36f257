/*
 * Serves dashboard data requests: widget data, quick-filter values, global-filter values,
 * resources, data statistics and metadata roots. For each request it picks a tabular or XMLA path
 * based on the data spec type and hands the work to shared tabular, XMLA, visualization,
 * post-transformation and resource services built in the constructor. Widget data passes through
 * ApplyDataModel (SDK calculated fields and measures), DigestibleRequest (blending or server-side
 * aggregation rewrite), PreProcessDataSpec (XMLA specs rewritten as tabular for pretender
 * providers) and GetWidgetDataInternalForSpec, in that order. Each public entry point returns a
 * TaskHandle at once and reports through success and error callbacks. Internal tasks are attached
 * to that handle as they start, and the callbacks check its cancellation flag.
 */
using Antlr4.Runtime.Sharpen;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Per-request data travels only through arguments and closures; the five readonly fields hold
    /// services shared by every call made on one instance.
    /// </summary>
    public class DataLayerService : IDataLayerService
    {
        /// <summary>
        /// Tabular engine used for preloading, widget data, quick-filter field data and
        /// global-filter data; protected so subclasses can reach the same instance.
        /// </summary>
        protected readonly ITabularDataService tabularService;
        /// <summary>
        /// Shared XMLA engine for cube specs, also handed to the visualization service;
        /// ClearServiceCache clears its cache, and GetXmlaService returns it when the provider is
        /// not a pretender.
        /// </summary>
        protected readonly IXmlaDataService xmlaService;
        private readonly VisualizationDataService visualizationDataService;
        /// <summary>
        /// Applies a widget's post-transformations to a finished table, used only on the datatable
        /// path of GetWidgetDataInternal.
        /// </summary>
        private readonly PostTransformationService postTransformationService;
        /// <summary>
        /// Loads raw widget resources for LoadResource.
        /// </summary>
        private readonly ResourceManager resourceManager;

        public DataLayerService()
        {
            tabularService = NativeDataLayerUtility.CreateTabularDataService();
            xmlaService = NativeDataLayerUtility.CreateXmlaDataService();
            postTransformationService = new PostTransformationService();
            visualizationDataService = new VisualizationDataService(this, xmlaService);
            resourceManager = new ResourceManager();
        }

        /// <summary>
        /// True only when the caller is not itself running as a remote agent and the request's
        /// resource or main data source is an agent source; a null request is treated as local.
        /// </summary>
        public static bool IsRemoteAgentRequest(IDataLayerContext context, IDataLayerDataSourceRequest request)
        {
            if (request == null)
            {
                return false;
            }
            // Prefers the resource data source when the request has one, so a resource routed
            // through an agent is detected even if the main source is not.
            BaseDataSource ds = request.GetResourceOrMainDataSource();
            return !context.IsRemoteAgent && ds != null && ds.IsRemoteAgent();
        }

        /// <summary>
        /// Providers implementing IXmlaDataServicePretender supply their own XMLA-style adapter;
        /// all other providers share the single xmlaService field. The provider is looked up twice
        /// with the same key, so both lookups are expected to return the same object.
        /// </summary>
        protected IXmlaDimensionsAndMeasures GetXmlaService(BaseDataSource ds, IDataLayerContext context)
        {
            if (context.GetDataProvider(ds.Provider) is IXmlaDataServicePretender)
            {
                return ((IXmlaDataServicePretender)context.GetDataProvider(ds.Provider)).XmlaDataServiceAdapter();
            }
            else
                return this.xmlaService;
        }

        #region WidgetData

        /**
        * Gets a cached resource's date from download cache
        *
        * @param context
        * @param request
        * @param handler
        * @param errorHandler
        */
        public void GetCachedResourceDate(IDataLayerContext context, CachedResourceDateRequest request,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            new TaskHandle();

            // All work runs on the context's task executor, so the handler is never called on the
            // calling thread before this method returns.
            context.TaskExecutor.ExecuteAsync(
                    delegate
                    {
                        // Only resource-based items have a download-cache entry; for a wrapping
                        // item, the key is built from its ResourceItem rather than from the outer
                        // item.
                        if (DashboardModelUtils.IsDsItemResourceBased(request.DataSourceItem))
                        {
                            BaseDataSourceItem dsItem = request.DataSourceItem.ResourceItem == null ?
                                request.DataSourceItem : request.DataSourceItem.ResourceItem;
                            CacheKeyGenerator.GetDownloadCacheKey(context, request.Context,
                                    request.DataSource, dsItem,
                                    delegate(string cacheKey)
                                    {
                                        context.Cache.DownloadCache.GetCachedResourceDate(cacheKey, handler, errorHandler);
                                    },
                                    errorHandler);
                        }
                        else
                        {
                            // Items that are not resource based report a null date instead of an
                            // error.
                            handler(null);
                        }
                    },
                    errorHandler);
        }

        /// <summary>
        /// Warms the tabular service for tabular widgets without fetching results. Unlike
        /// GetWidgetData, it skips the data model, blending, quick filters and binding parameters,
        /// and any other spec type completes at once.
        /// </summary>
        public TaskHandle PreLoadWidgetData(IDataLayerContext context, WidgetDataRequest request,
           DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var task = new TaskHandle();

            if (request.Widget.DataSpec is TabularDataSpec)
            {
                // Binding fields are passed as null here. A null request means GetTabularRequest
                // has already sent an error to errorHandler, so only the empty handle is returned.
                var tabularRequest = GetTabularRequest(context, request, (TabularDataSpec)request.Widget.DataSpec, null, errorHandler);
                if (tabularRequest == null)
                {
                    return task;
                }

                tabularRequest.AggregateInMemory = request.AggregateInMemory;
                tabularRequest.MaxRows = request.MaxRows;
                tabularRequest.MaxCells = request.MaxCells;
                // Grid visualizations (and a missing visualization) ignore formatting, per
                // VisualizationSupportsMk.
                tabularRequest.IgnoreMkFormatting = !VisualizationSupportsMk(request.Widget.VisualizationSettings);

                task.InternalTask = tabularService.PreLoadData(context, tabularRequest, handler, errorHandler);
            }
            else
            {
                // Non-tabular specs have nothing to preload, so success is reported synchronously.
                handler.Invoke();
            }

            return task;
        }

        public TaskHandle GetWidgetData(IDataLayerContext context, WidgetDataRequest request,
                DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetWidgetDataInternal(context, request, handler, null, errorHandler);
        }

        public TaskHandle GetWidgetDataset(IDataLayerContext context, WidgetDataRequest request, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetWidgetDataInternal(context, request, null, handler, errorHandler);
        }

        /// <summary>
        /// Shared body of GetWidgetData and GetWidgetDataset; exactly one of the two success
        /// handlers is expected to be non-null. It wraps the caller's handlers with cancellation
        /// checks, timing, logging and post-transformations. It then chains ApplyDataModel,
        /// DigestibleRequest, PreProcessDataSpec and GetWidgetDataInternalForSpec, attaching each
        /// returned handle to the outer task.
        /// </summary>
        private TaskHandle GetWidgetDataInternal(IDataLayerContext context, WidgetDataRequest originalRequest,
                DataLayerWidgetSuccessBlock handlerDatatableOrig, DataLayerTransformDatasetSuccessBlock handlerDatasetOrig,
                DataLayerErrorBlock errorHandlerOrig)
        {
            var task = new TaskHandle();

            // optimize for visualization data reqquests
            if (originalRequest.Widget.VisualizationDataSpec != null)
            {
                // if there are any binding parameters just delegate to VisualizationDataService 
                if (originalRequest.Widget.VisualizationDataSpec.GetAllColumns().Count > 0 || originalRequest.Widget.DataSpec is ResourceDataSpec)
                {
                    // The visualization service only produces tables, so a dataset caller gets a
                    // handler that converts the table with ConvertTableToDataset. The wrappers,
                    // timing and post-transformations built below are not applied on this
                    // shortcut.
                    DataLayerWidgetSuccessBlock visHandler = handlerDatatableOrig;
                    if (visHandler == null && handlerDatasetOrig != null)
                    {
                        visHandler = delegate (IDataTableResult visResult)
                        {
                            ConvertTableToDataset(context, originalRequest.Context, visResult.Table, handlerDatasetOrig, errorHandlerOrig);
                        };
                    }
                    // Returned directly: this path does not use the local task, so cancellation
                    // goes through the visualization service's own handle.
                    return visualizationDataService.GetWidgetData(context, originalRequest, visHandler, errorHandlerOrig);
                }
            }

            long startTime = NativeDataLayerUtility.GetCurrentTime();

            _logger.Debug("Calling GetWidgetData for widget {}", originalRequest.Widget.Title);

            // Errors arriving after the task is cancelled are logged and swallowed, so the
            // caller's error handler never fires for a request it has abandoned.
            DataLayerErrorBlock errorHandler = (ReportPlusError e) =>
            {
                if (task.IsCancelled)
                {
                    _logger.Info("Error in cancelled task, getting data for widget {}. Error: {}", originalRequest.Widget.Title, e);
                    return;
                }
                _logger.Info("Error getting data for widget {}. Error: {}", originalRequest.Widget.Title, e);
                errorHandlerOrig.Invoke(e);
            };

            DataLayerWidgetSuccessBlock handlerDatatable;
            if (handlerDatatableOrig != null)
            {
                // Drops results for cancelled tasks, records total elapsed time, and applies
                // post-transformations before passing the table to the caller.
                handlerDatatable = delegate (IDataTableResult result)
                {
                    if (task.IsCancelled)
                    {
                        _logger.Info("Got data for cancelled task, widget {} datatable with Execution Info: {}", originalRequest.Widget.Title, originalRequest.Context.ExecutionInfo);
                        return;
                    }
                    // Elapsed milliseconds from startTime; LogMoreDataIfNeeded reads this value
                    // right after, so the assignment must come first.
                    originalRequest.Context.ExecutionInfo.TotalTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                    _logger.Debug("Got widget {} datatable with Execution Info: {}", originalRequest.Widget.Title, originalRequest.Context.ExecutionInfo);

                    LogMoreDataIfNeeded(originalRequest);

                    List<PostTransformation> postTransformations = originalRequest.Widget.PostTransformations;
                    if (postTransformations != null && postTransformations.Count > 0)
                    {
                        // The transformed table is rewrapped with the original WidgetId and
                        // MaxCells so the caller sees the same result identity.
                        GetPostProcessedTable(context, postTransformations, originalRequest.Widget.VisualizationSettings, result.Table, originalRequest.Context,
                                                    delegate (IDataTable newTable)
                                                    {
                                                        var t = new DataTableResult(result.WidgetId, newTable, result.MaxCells);
                                                        handlerDatatableOrig(t);
                                                    },
                                                    errorHandler);
                    }
                    else
                    {
                        handlerDatatableOrig(result);
                    }
                };
            }
            else
                handlerDatatable = null;

            DataLayerTransformDatasetSuccessBlock handlerDataset;
            if (handlerDatasetOrig != null)
            {
                // The dataset path does the same timing and logging but does not apply
                // post-transformations.
                handlerDataset = delegate (object result)
                {
                    if (task.IsCancelled)
                    {
                        _logger.Info("Got data for cancelled task, widget {} dataset with Execution Info: {}", originalRequest.Widget.Title, originalRequest.Context.ExecutionInfo);
                        return;
                    }
                    originalRequest.Context.ExecutionInfo.TotalTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                    _logger.Debug("Got widget {} dataset with Execution Info: {}", originalRequest.Widget.Title, originalRequest.Context.ExecutionInfo);

                    LogMoreDataIfNeeded(originalRequest);

                    handlerDatasetOrig(result);
                };
            }
            else
                handlerDataset = null;

            // Non-tabular specs reach the callback as null and keep the original request. A
            // tabular spec always comes back non-null (even with no data model provider), so the
            // widget is cloned for every tabular request before later steps change it.
            ApplyDataModel(context, originalRequest.Context, originalRequest.Widget.DataSpec as TabularDataSpec, delegate (TabularDataSpec augmentedTDS)
            {
                var request = originalRequest;
                if (augmentedTDS != null)
                {
                    var newWidget = (Widget)originalRequest.Widget.Clone();
                    newWidget.DataSpec = augmentedTDS;
                    request = originalRequest.CopyWithWidget(newWidget);
                }

                // A null result means blending or server-side rewriting was not possible, and
                // processing stops here without a success callback.
                request = DigestibleRequest(context, request, errorHandler);
                if (request == null)
                {
                    return;
                }

                NativeDataLayerUtility.Assert(request.Widget != null, "Widget is required");
                NativeDataLayerUtility.Assert(request.Context != null, "WidgetContext is required");

                // Filled by PreProcessDataSpec with result-column renames (new name to original
                // name, or a null marker for phantom rows) and read back when the table arrives.
                var preProcessContext = new CPDictionary();
                task.AddInternalTask(PreProcessDataSpec(context, request, true, preProcessContext, delegate (bool wasPreprocessed)
                {
                    IDataLayerUserContext userContext = originalRequest.Context.UserContext;
                    TaskHandle handle;
                    if (wasPreprocessed)
                    {
                        // Only the datatable handler is wrapped to apply the rename view; dataset
                        // results from a preprocessed spec are passed through unchanged.
                        DataLayerWidgetSuccessBlock wrappedHandlerDatatable = null;
                        if (handlerDatatable != null)
                        {
                            wrappedHandlerDatatable = delegate (IDataTableResult result)
                            {
                                handlerDatatable(ApplyPreProcessContext(context, result, preProcessContext));
                            };
                        }
                        handle = GetWidgetDataInternalForSpec(context, userContext, request, wrappedHandlerDatatable, handlerDataset, errorHandler);
                    }
                    else
                    {
                        handle = GetWidgetDataInternalForSpec(context, userContext, request, handlerDatatable, handlerDataset, errorHandler);
                    }
                    // Added inside the preprocessing callback because the data request only exists
                    // once preprocessing finishes, which may be asynchronous.
                    task.AddInternalTask(handle);
                }, errorHandler));
            }, errorHandler);

            return task;
        }

        /// <summary>
        /// With no renames, the original result is returned as is. Otherwise the table is wrapped
        /// in a DataTableView that applies the preProcessContext map, keeping WidgetId and
        /// MaxCells.
        /// </summary>
        private static IDataTableResult ApplyPreProcessContext(IDataLayerContext dataLayerContext, IDataTableResult dataTableResult, CPDictionary preProcessContext)
        {
            if (preProcessContext.Count == 0)
            {
                return dataTableResult;
            }
            return new DataTableResult(dataTableResult.WidgetId, new DataTableView(dataLayerContext, dataTableResult.Table, preProcessContext),
                    dataTableResult.MaxCells);
        }

        /// <summary>
        /// Executes the final request for a spec that is either tabular or XMLA. Any spec that is
        /// not tabular is cast to XmlaDataSpec, so other spec types must be filtered out earlier.
        /// </summary>
        TaskHandle GetWidgetDataInternalForSpec(IDataLayerContext context, IDataLayerUserContext userContext, WidgetDataRequest request,
                DataLayerWidgetSuccessBlock handlerDatatable, DataLayerTransformDatasetSuccessBlock handlerDataset, DataLayerErrorBlock errorHandler)
        {
            DataSpec dataSpec = request.Widget.DataSpec;
            NativeDataLayerUtility.Assert(dataSpec != null, "Widget.DataSpec is required");

            Widget widget = request.Widget;
            WidgetContext widgetContext = request.Context;
            var task = new TaskHandle();
            if (dataSpec is TabularDataSpec)
            {
                // Works on a new TabularDataSpec built from the widget's spec, because the
                // grand-total fix and quick-filter context below change spec and field properties.
                TabularDataSpec tabularSpec = new TabularDataSpec((TabularDataSpec)dataSpec);
                FixTabularSpecForVisualization(tabularSpec, widget.VisualizationSettings);
                ApplyQuickFiltersContext(widgetContext.QuickFiltersContext, tabularSpec);

                // Binding fields are read from the request before ApplyBindingParameters changes
                // the data source item, and both come before the request is built so it carries
                // them.
                var fields = BindingSupport.GetBindingFields(request);
                BindingSupport.ApplyBindingParameters(context, request, tabularSpec.DataSourceItem);
                var tabularRequest = GetTabularRequest(context, request, tabularSpec, fields, errorHandler);
                if (tabularRequest == null)
                {
                    return task;
                }

                tabularRequest.AggregateInMemory = request.AggregateInMemory;
                tabularRequest.MaxRows = request.MaxRows;
                tabularRequest.MaxCells = request.MaxCells;
                // Tells the tabular service a dataset is wanted when only a dataset handler
                // exists; the service may still return only a table, which is handled below.
                tabularRequest.IsDatasetPreferred = handlerDataset != null;
                tabularRequest.IgnoreMkFormatting = !VisualizationSupportsMk(widget.VisualizationSettings);

                task.InternalTask = tabularService.GetData(context, tabularRequest,
                    delegate (TabularDataServiceResponse tabularServiceResponse)
                    {
                        // Results for a task cancelled during the query are dropped without
                        // calling either handler.
                        if (task.IsCancelled)
                        {
                            return;
                        }

                        if (handlerDatatable != null)
                        {
                            handlerDatatable(tabularServiceResponse.DataTableResult);
                        }
                        else
                        {
                            // A dataset caller receiving only a table gets it converted in memory;
                            // otherwise the service's dataset result is passed on, even if it is
                            // null.
                            if (tabularServiceResponse.TransformDatasetResult == null && tabularServiceResponse.DataTableResult != null)
                            {
                                ConvertTableToDataset(context, request.Context, tabularServiceResponse.DataTableResult.Table, handlerDataset, errorHandler);
                            }
                            else
                            {
                                handlerDataset(tabularServiceResponse.TransformDatasetResult);
                            }
                        }
                    }, delegate (ReportPlusError error)
                    {
                        _logger.Info("Error getting data from tabular service: {}", error);
                        errorHandler(error);
                    });
            }
            else
            { // must be XmlDataSpec
                // Copied for the same reason as the tabular spec: the grand-total flag and the
                // filter list are changed below.
                XmlaDataSpec xmlaSpec = new XmlaDataSpec((XmlaDataSpec)dataSpec);
                FixXmlaSpecForVisualization(xmlaSpec, widget.VisualizationSettings);

                var dsItem = xmlaSpec.DataSourceItem;
                NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
                // Data source and provider errors are reported through errorHandler and return the
                // empty handle, so the caller gets a handle that never runs a query.
                var dataSource = DashboardModelUtils.GetDataSource(dsItem, widgetContext);
                if (dataSource == null)
                {
                    errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                    return task;
                }

                string providerKey = dataSource.Provider;
                // Recorded in ExecutionInfo before the query so the timing logs in the wrapped
                // handlers can name the provider.
                request.Context.ExecutionInfo.Provider = providerKey;

                var provider = context.GetDataProvider(providerKey);
                if (provider == null)
                {
                    errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                    return task;
                }
                NativeDataLayerUtility.Assert(provider is IXmlaDataProvider, "Provider is expected to be a xmla provider: " + providerKey);
                // XMLA requests never involve a resource provider, so the analytics id is just the
                // friendly provider id.
                context.EventTracker.RegisterEventWithCategory(Engine.EventTracker.EventTrackerConstants.CategoryDataLayer, Engine.EventTracker.EventTrackerConstants.ActionProviderAccessed, GetProviderIdForAnalytics(providerKey, (string)null));

                var xmlaProvider = (IXmlaDataProvider)provider;

                // Data filters must be merged into Filters before GetXmlaRequest copies the spec
                // into the request.
                SetDataFiltersAsFilters(xmlaSpec);

                var xmlaDataServiceRequest = GetXmlaRequest(context, request, dataSource, xmlaSpec, xmlaProvider, errorHandler);
                if (xmlaDataServiceRequest == null)
                {
                    return task;
                }

                // This callback has no cancellation check of its own; the wrapped handlers from
                // GetWidgetDataInternal drop late results.
                task.InternalTask = xmlaService.GetData(context, xmlaDataServiceRequest,
                    delegate (IDataTableResult xmlaResult)
                    {
                        if (handlerDatatable != null)
                        {
                            handlerDatatable(xmlaResult);
                        }
                        else
                        {
                            ConvertTableToDataset(context, request.Context, xmlaResult.Table, handlerDataset, errorHandler);
                        }
                    }, delegate (ReportPlusError error)
                    {
                        _logger.Info("Error getting data from xmla service: {}", error);
                        errorHandler(error);
                    });
            }
            return task;
        }

        private static void LogMoreDataIfNeeded(WidgetDataRequest originalRequest)
        {
            // The threshold is 60 * 1000 = 60000 ms; for example, a TotalTime of 61000 logs the
            // widget's serialized JSON at info level, while 60000 does not.
            if (originalRequest.Context.ExecutionInfo.TotalTime > 60 * 1000) /* more than a minute */
            {
                _logger.Info("This widget took significant time to complete: {}",
                        NativeDataLayerUtility.SerializeToJson(originalRequest.Widget.ToJson(), delegate (ReportPlusError e)
                        {
                        }));
            }
        }



        /// <summary>
        /// Only the first entry of the list is applied; the caller calls this only when the list
        /// has at least one entry.
        /// </summary>
        private void GetPostProcessedTable(IDataLayerContext context, List<PostTransformation> postTransformations,
                    VisualizationSettings vizSettings, IDataTable srcTable,
                    WidgetContext widgetContext, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {

            postTransformationService.Transform(context, srcTable, postTransformations[0], vizSettings, widgetContext, successHandler, errorHandler);
        }

        /*
        * Transform a spec if needed. This method try to converts XmlaDataSpec to
        * TabularDataSpec changing the dataSourceItem with resourceItem if present.
        *
        */
        private static TaskHandle PreProcessDataSpec(IDataLayerContext context,
                WidgetDataRequest request, bool pivotTableSourceDataRequest,
                CPDictionary renameFields, ExecutionBoolBlock handler, DataLayerErrorBlock errorHandler)
        {
            IXmlaDataServicePretender dataPretenderProvider;

            // For an XMLA spec whose provider is an IXmlaDataServicePretender, asks the provider
            // for an equivalent TabularDataSpec and swaps it into request.Widget. In that case
            // handler(true) runs once conversion and field fixes succeed. Every other spec,
            // missing data source or non-pretender provider calls handler(false) synchronously.
            // The renameFields dictionary is filled so callers can map result columns back to the
            // names the widget expects.
            var task = new TaskHandle();

            DataSpec dataSpec = request.Widget.DataSpec;
            if (dataSpec is XmlaDataSpec)
            {
                BaseDataSource dataSource = DashboardModelUtils.GetDataSource(dataSpec.DataSourceItem, request.Context);
                if (dataSource != null)
                {
                    IDataProvider provider = context.GetDataProvider(dataSource.Provider);

                    if (provider is IXmlaDataServicePretender)
                    {
                        dataPretenderProvider = (IXmlaDataServicePretender)provider;

                        // The pretender's conversion may be asynchronous, so the rest of the work
                        // happens in its callback and its task is stored in the returned handle.
                        task.InternalTask = dataPretenderProvider.ToTabularDataSpec(context, request, pivotTableSourceDataRequest,
                                    delegate (object specObject)
                                    {
                                        TabularDataSpec newSpec = (TabularDataSpec)specObject;
                                        if (newSpec != null)
                                        {
                                            // request.Widget is replaced with a new Widget holding
                                            // the tabular spec, so the caller's request object now
                                            // carries the converted spec.
                                            var newWidget = new Widget(request.Widget);
                                            newWidget.DataSpec = newSpec;
                                            request.Widget = newWidget;

                                            // Measures that cannot be aggregated are replaced
                                            // first, because AddTupleIdIfNeeded works on the
                                            // spec's fields after those replacements. A false
                                            // result stops here without calling handler.
                                            if (!ReplaceNonAggregatableMeasures(renameFields, errorHandler, dataPretenderProvider, newSpec))
                                            {
                                                return;
                                            }

                                            // Phantom id rows are added unless the data source
                                            // item has the disablePhantomID parameter set to true.
                                            if (!request.Widget.DataSpec.DataSourceItem.Parameters.GetBoolValue("disablePhantomID", false)
                                                    && !AddTupleIdIfNeeded(newSpec, request, context, renameFields, dataPretenderProvider,
                                                            errorHandler))
                                            {
                                                return;
                                            }
                                        }

                                        // Reached also when the provider returns a null spec, in
                                        // which case the request keeps its XMLA spec but is still
                                        // reported as preprocessed.
                                        handler(true);
                                    }, errorHandler);

                        return task;
                    }
                }
            }

            // Non-pretender paths finish synchronously, before this method returns its handle.
            handler(false);

            return task;
        }

        /// <summary>
        /// Adds hidden regular pivot rows the provider needs for correct results and records each
        /// one in renameFields. It returns false only when the selected fields cannot be computed;
        /// in that case the planner is expected to have reported the error.
        /// </summary>
        private static bool AddTupleIdIfNeeded(TabularDataSpec newSpec, WidgetDataRequest originalRequest,
                IDataLayerContext context, CPDictionary renameFields,
                IXmlaDataServicePretender dataPretenderProvider, DataLayerErrorBlock errorHandler)
        {
            var dsItem = newSpec.DataSourceItem;
            var ds = DashboardModelUtils.GetDataSource(dsItem, originalRequest.Context);
            var bindingFields = BindingSupport.GetBindingFields(originalRequest);

            var selectedFields = TabularQueryPlanner.GetSelectedFields(dataPretenderProvider, ds, dsItem,
                    newSpec.Fields, bindingFields, newSpec.SummarizationSpec, context, originalRequest.Context, errorHandler);
            if (selectedFields == null)
            {
                return false;
            }
            // Calculated fields are excluded because they are evaluated in memory rather than sent
            // to the provider.
            var nonCalculatedSelectedFields = DashboardModelUtils.GetNonCalculatedFields(selectedFields);

            var filterFields = TabularQueryPlanner.GetFilteredFields(dataPretenderProvider, ds, dsItem,
                    DashboardModelUtils.GetNonCalculatedFields(newSpec.Fields), bindingFields, false,
                    context, originalRequest.Context, false);

            var problemFields = new List<Field>();

            // Filters the provider cannot apply only cause trouble when a non-aggregatable measure
            // is selected; then each filtered field outside the selection whose filter is
            // unsupported must be added as a row.
            if (TabularQueryPlanner.ContainsNonAggregatableMeasure(dataPretenderProvider, newSpec.SummarizationSpec.FilterValueFields(nonCalculatedSelectedFields), dsItem))
            {
                foreach (var f in DashboardModelUtils.GetFilteredFieldsNotInSelection(filterFields, nonCalculatedSelectedFields))
                {
                    if (!dataPretenderProvider.IsFilterSupported(ds, dsItem, f, f.Filter))
                    {
                        problemFields.Add(f);
                    }
                }
            }
            // The provider may also ask for its own id fields; a null answer means none are
            // needed. A field listed by both checks is added twice to problemFields.
            var idRequirements = dataPretenderProvider.RequiresId(new ProviderDataRequest(null, null, ds, dsItem, null, nonCalculatedSelectedFields, filterFields));
            if (idRequirements != null)
            {
                problemFields.AddRange(idRequirements);
            }

            if (problemFields.Count > 0)
            {
                foreach (var f in problemFields)
                {
                    // Adding the field as a pivot row lets the filter or id be applied in the
                    // result rather than by the provider.
                    newSpec.AddPivotRegularRow(f.FieldName);
                    // mark to restore field
                    renameFields[f.FieldName] = NativeNullableUtility.WrapNull(null);
                }
            }

            return true;  // CONTINUE
        }

        /// <summary>
        /// Rewrites selected value fields whose provider aggregation info says MustReplace into
        /// calculated expressions. For example, if field "Amount" must be replaced by expression E
        /// and the spec renames it to "N", renameFields gets N -&gt; "Amount" and the matching
        /// field becomes calculated with expression E and name N. It returns false as soon as a
        /// replacement fails.
        /// </summary>
        private static bool ReplaceNonAggregatableMeasures(CPDictionary renameFields, DataLayerErrorBlock errorHandler,
                IXmlaDataServicePretender dataPretenderProvider, DataSpec newSpec)
        {
            var tabularSpec = (TabularDataSpec)newSpec;

            /**
             * calculation fields sent as non-calculated fields (calculations
             * declared as measures)
             */
            var nonCalculatedValueFields = tabularSpec.SummarizationSpec.NonCalculatedValueFields;


            /**
             * converted measures from Server Property as Regular, and fields from
             * global filters that are also not aggregatable have the same issue,
             * can also be used as global filters but cant be used as select fields.
             * When converting XmlaDataSpec to TablularDataSpec we must add a phantom
             * Regular row for ID That would be ID because of metadata mapping, but is
             * suppressed in rowSelection provider for usage in display
             */
            CPDictionary replacementMap = new CPDictionary();
            // Replacements are collected into a map first, so a field listed twice is replaced
            // only once and the spec is not changed while its value fields are being read.
            foreach (var anSVF in nonCalculatedValueFields)
            {
                var fai = dataPretenderProvider.GetFieldAggregationInfo(tabularSpec.DataSourceItem, anSVF.FieldName);
                if (fai != null && fai.MustReplace)
                {
                    replacementMap[fai.FieldName] = fai.ReplacementExpression;
                }
            }
            // Keys are copied into a list so the loop does not enumerate the dictionary while
            // working with it.
            var keys = NativeDictionaryUtility.GetKeys(replacementMap);
            for (int i = 0; i < keys.Count; i++)
            {
                string fieldName = (string)keys[i];
                string replacement = (string)replacementMap[fieldName];
                string newName = tabularSpec.ReplaceValueFieldWithExpression(fieldName, replacement, errorHandler);
                if (newName == null)
                {
                    return false;
                }
                // Maps the new column name back to the original so ApplyPreProcessContext can show
                // results under the name the widget was built with.
                renameFields[newName] = fieldName;

                // IMPORTANT: Flag the field so if the expression is going to be
                // processed in memory by the
                // SummarizationEngine - the expression is used instead
                var field = DashboardModelUtils.GetField(tabularSpec.Fields, fieldName);
                if (field != null)
                {
                    // The field entry is updated as well as the summarization value, so in-memory
                    // summarization evaluates the expression instead of asking the provider for
                    // the raw measure.
                    field.FieldName = newName;
                    field.IsCalculated = true;
                    field.Expression = replacement;
                }
            }

            return true;
        }

        /**
        * Transforms the request into an equivalent digestible request
        *
        * @throws ReportPlusRuntimeException
        */
        protected static WidgetDataRequest DigestibleRequest(IDataLayerContext context, WidgetDataRequest request,
                DataLayerErrorBlock errorBlock)
        {
            // Returns the request unchanged for non-tabular specs and for tabular specs that need
            // no blending. Otherwise it works on a cloned widget, rewriting it either for
            // server-side aggregation or into a digestible blended form. It returns null when the
            // rewrite is not supported.
            if (!(request.Widget.DataSpec is TabularDataSpec))
            {
                return request;
            }

            if (!DashboardModelUtils.IsBlendingRequired((TabularDataSpec)request.Widget.DataSpec))
            {
                return request;
            }

            // The clone is what gets rewritten; the original request's widget is only read.
            Widget newWidget = (Widget)request.Widget.Clone();
            List<BaseDataSource> newDataSources = new List<BaseDataSource>();
            bool isSupported;
            var typedDictionary = request.Widget.DataSpec.DataSourceItem.Properties;
            ProviderMetadata providerMetadata = null;
            IDataProvider provider = null;

            var dataSource = DashboardModelUtils.GetDataSourceFromList(newWidget.DataSpec.DataSourceItem, request.Context.DataSources);
            if (dataSource != null)
            {
                provider = context.GetDataProvider(dataSource.Provider);
            }

            if (provider != null)
            {
                providerMetadata = provider.GetMetadataProvider().GetProviderMetadata(context);
            }

            // Server-side processing is used when the item's properties switch on server
            // aggregation mode, or when the provider metadata supports server-side aggregation and
            // does not mark it as optional. In that case the provider must implement
            // IServerSideProcessingTransformer or the cast below fails.
            if ((typedDictionary.ContainsKey(ProviderKeys.ServerAggregationMode)
                    && typedDictionary.GetBoolValue(ProviderKeys.ServerAggregationMode))
                    || ((providerMetadata != null) && providerMetadata.ServerSideAggregationSupported
                            && !providerMetadata.ServerSideAggregationOptional))
            {
                // For field-data requests, the requested field is unhidden on the clone so the
                // server-side rewrite keeps it; GetField must find it, or this line dereferences
                // null.
                if (request is WidgetFieldDataRequest)
                {
                    DashboardModelUtils.GetField(((TabularDataSpec)newWidget.DataSpec).Fields,
                            ((WidgetFieldDataRequest)request).FieldName).IsHidden = false;
                }
                isSupported = ((IServerSideProcessingTransformer)provider).TransformToServerSideProcessing(context, newWidget, request.Context,
                            errorBlock);
            }
            else
            {
                // The blending transformer fills newDataSources with any extra sources the
                // digestible widget needs; the server-side path leaves the list empty.
                isSupported = DataBlendingModelTransformer.MutateToDigestibleWidget(newWidget, newDataSources, errorBlock);
            }

            // A null return tells every caller to stop without calling a success handler.
            if (!isSupported)
            {
                return null;
            }

            // The copy carries the rewritten widget and the extra data sources, keeping the rest
            // of the request.
            return request.CopyWithWidgetAndNewDataSources(newWidget, newDataSources);
        }

        /**
        * Set data filters in xmla spec as filters, if the data filter it is not
        * included already in filters
        *
        * @param spec - xmla spec
        */
        private static void SetDataFiltersAsFilters(XmlaDataSpec spec)
        {
            // Both lists belong to the spec, so filters are appended in place. For example,
            // Filters [A] and DataFilters [A, B] become Filters [A, B], because A's UniqueName is
            // already present.
            List<XmlaDimensionElement> filters = spec.Filters;
            List<XmlaDimensionElement> dataFilters = spec.DataFilters;

            // The size is read once before the loop; this is safe because only the other list,
            // Filters, grows during iteration.
            for (int i = 0, sz = dataFilters.Count; i < sz; i++)
            {
                XmlaDimensionElement dataFilter = dataFilters[i];
                if (DashboardModelUtils.GetXmlaElement(filters, dataFilter.UniqueName) == null)
                {
                    filters.Add(dataFilter);
                }
            }
        }

        /// <summary>
        /// Builds a tabular service request from a spec, or returns null after reporting a missing
        /// data source or provider. It also records provider keys in ExecutionInfo and sends an
        /// analytics event.
        /// </summary>
        private TabularDataServiceRequest GetTabularRequest(IDataLayerContext context, WidgetDataRequest widgetRequest,
                TabularDataSpec tabularSpec, List<Field> bindingFields, DataLayerErrorBlock errorHandler)
        {

            var dsItem = tabularSpec.DataSourceItem;
            NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
            var dataSource = DashboardModelUtils.GetDataSource(dsItem, widgetRequest.Context);
            if (dataSource == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                return null;
            }

            string providerKey = dataSource.Provider;
            var provider = context.GetDataProvider(providerKey);
            // The provider check applies only to data sources with no agent id; for agent sources
            // the provider may be null and is passed to the request as is.
            if (dataSource.GetAgentId() == null)
            {
                if (provider == null)
                {
                    errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                    return null;
                }
                NativeDataLayerUtility.Assert(provider is ITableDataProvider, "Provider is expected to be a table provider: " + providerKey);
            }

            // Set after the checks so a failed request does not record a provider.
            widgetRequest.Context.ExecutionInfo.Provider = providerKey;

            // provider is used when there is a Resource involved
            string resourceProviderKey = null;
            // When the item wraps a resource, the resource source's provider is recorded too and
            // joined into the analytics id, for example "EXCEL" for the provider and
            // "GOOGLE_SHEET" for the resource giving "EXCEL_GOOGLE_SHEET".
            BaseDataSourceItem resourceItem = dsItem.ResourceItem;
            if (resourceItem != null)
            {
                BaseDataSource resourceDataSource = DashboardModelUtils.GetDataSource(resourceItem, widgetRequest.Context);
                if (resourceDataSource != null)
                {
                    resourceProviderKey = resourceDataSource.Provider;
                    widgetRequest.Context.ExecutionInfo.ResourceProvider = resourceProviderKey;
                }
            }

            // An as-style cast is not used: if the provider is not an ITableDataProvider this
            // throws, which the assertion above is meant to catch first.
            var tableProvider = (ITableDataProvider)provider;

            context.EventTracker.RegisterEventWithCategory(Engine.EventTracker.EventTrackerConstants.CategoryDataLayer, Engine.EventTracker.EventTrackerConstants.ActionProviderAccessed, GetProviderIdForAnalytics(providerKey, resourceProviderKey));

            return new TabularDataServiceRequest(widgetRequest.Context, widgetRequest.WidgetId, dataSource, tabularSpec, tableProvider, widgetRequest.CacheSettings, bindingFields, widgetRequest);
        }


        /// <summary>
        /// Joins the friendly ids with "_"; with no resource provider, the result is just the
        /// friendly provider id.
        /// </summary>
        private static string GetProviderIdForAnalytics(string providerId, string resourceProviderId)
        {
            string result = GetFriendlyProviderId(providerId);
            if (resourceProviderId != null)
            {
                result += "_" + GetFriendlyProviderId(resourceProviderId);
            }
            return result;
        }

        /// <summary>
        /// For internal consumption in analytics
        /// </summary>
        private static string GetFriendlyProviderId(string providerId)
        {
            // Three known keys get fixed analytics names; any other id ending in "PROVIDER" has
            // every "PROVIDER" occurrence removed (for example "RESTPROVIDER" gives "REST"), and
            // the rest pass through unchanged.
            if (providerId == ProviderKeys.ExcelProviderKey)
            {
                return "EXCEL";
            }

            if (providerId == ProviderKeys.GoogleSheetProviderKey)
            {
                return "GOOGLE_SHEET";
            }

            if (providerId == ProviderKeys.CSVProviderKey)
            {
                return "CSV";
            }

            if (providerId.EndsWith("PROVIDER"))
            {
                return providerId.Replace("PROVIDER", "");
            }

            return providerId;
        }

        /// <summary>
        /// XMLA requests need no validation beyond what the caller already did; the result is never
        /// null, so the caller's null check never triggers.
        /// </summary>
        private XmlaDataServiceDataRequest GetXmlaRequest(IDataLayerContext context, WidgetDataRequest widgetRequest,
            BaseDataSource dataSource, XmlaDataSpec xmlaSpec, IXmlaDataProvider dataProvider, DataLayerErrorBlock errorHandler)
        {
            return new XmlaDataServiceDataRequest(widgetRequest.Context, widgetRequest.WidgetId, dataSource, xmlaSpec, dataProvider,
                    widgetRequest.CacheSettings) { MaxCells = widgetRequest.MaxCells, WidgetRequest = widgetRequest };
        }

        /// <summary>
        /// Copies every column of the table into an InMemoryDataset and loads it into a new dataset
        /// loader for the request's user. When loading completes, the handler gets a
        /// TransformDataset wrapping the loaded dataset. Loader errors go to errorHandler.
        /// </summary>
        public static void ConvertTableToDataset(IDataLayerContext context, IDataLayerRequestContext requestContext,
                IDataTable table, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var dbLoader = context.Dataset.GetNewDataLoader(false, false, requestContext.UserContext);
            var dataColumns = new List<object>();
            for (int i = 0; i < table.ColumnCount; i++)
            {
                dataColumns.Add(table.GetDataColumn(i));
            }

            // The totals row is the last row and is left out, so a table with 11 rows including
            // totals yields a 10-row dataset.
            int rowCount = table.HasTotalsRow() ? table.RowCount - 1 : table.RowCount;

            var inMemoryDs = new InMemoryDataset(dataColumns, rowCount);

            // Completion is asynchronous; the handler runs only after CopyToLoader finishes
            // writing all rows.
            inMemoryDs.CopyToLoader(context, requestContext, dbLoader, () =>
            {
                handler(new TransformDataset(dbLoader.GetDataset(), null));
            }, errorHandler);
        }

        /// <summary>
        /// Convenience method to get the provider metadata from a providerId and a
        /// context
        /// 
        /// </summary>
        /// <param name="context"> DataLayerContext </param>
        /// <param name="providerId"> the provider id </param>
        /// <returns> provider metadata </returns>
        public ProviderMetadata GetProviderMetadata(IDataLayerContext context, string providerId)
        {
            // Returns null when neither a data provider nor a resource provider is registered
            // under providerId.
            IMetadataProvider provider = GetMetadataProvider(context, providerId);
            if (provider != null)
            {
                return provider.GetProviderMetadata(context);
            }
            return null;
        }

        /// <summary>
        /// Data providers take precedence: a resource provider with the same id is consulted only
        /// when no data provider is registered under it.
        /// </summary>
        public static IMetadataProvider GetMetadataProvider(IDataLayerContext context, string providerId)
        {
            IMetadataProvider provider = null;

            // first see if it is a data provider
            IDataProvider dataProvider = context.GetDataProvider(providerId);
            if (dataProvider != null)
            {
                provider = dataProvider.GetMetadataProvider();
            }
            else
            {
                // then resource providers
                IResourceProvider resourceProvider = context.GetResourceProvider(providerId);
                if (resourceProvider != null)
                {
                    provider = resourceProvider.GetMetadataProvider();
                }
            }

            return provider;
        }

        /// <summary>
        /// Returns false for no visualization and for grids, so those requests set
        /// IgnoreMkFormatting; every other visualization type returns true.
        /// </summary>
        private static bool VisualizationSupportsMk(VisualizationSettings visualization)
        {
            if (visualization == null || visualization is GridVisualizationSettings)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies filters from the quick-filter context onto the spec's matching fields, by field
        /// name. It does nothing when either the context or the spec's quick-filter list is empty
        /// or null, and skips names with no matching field.
        /// </summary>
        private void ApplyQuickFiltersContext(Dictionary<string, object> quickFiltersContext, TabularDataSpec spec)
        {
            if (quickFiltersContext == null || quickFiltersContext.Count == 0)
            {
                return;
            }

            var quickFilters = spec.QuickFilters;
            if (quickFilters == null || quickFilters.Count == 0)
            {
                return;
            }

            foreach (var quickFilter in quickFilters)
            {
                var fieldName = quickFilter.FieldName;
                if (quickFiltersContext.ContainsKey(fieldName)) {
                    // Context values are cast to Filter, so any other value type stored under a
                    // quick filter's name throws here.
                    var filter = (Filter)quickFiltersContext[fieldName];
                    var field = DashboardModelUtils.GetField(spec.Fields, fieldName);
                    if (field != null)
                    {
                        field.Filter = filter;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the task executor: digests the request, preprocesses the spec (renames are
        /// discarded here), then fetches values through GetQuickFilterDataForSpec.
        /// </summary>
        public TaskHandle GetQuickFilterData(IDataLayerContext context, QuickFilterDataRequest originalRequest,
                DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            var task = new TaskHandle();

            context.TaskExecutor.ExecuteAsync(
                 delegate ()
                 {
                     // The cast requires the copy produced by DigestibleRequest to still be a
                     // QuickFilterDataRequest; a null result means processing stops without a
                     // success call.
                     QuickFilterDataRequest request = (QuickFilterDataRequest) DigestibleRequest(context, originalRequest, errorHandler);
                     if (request == null)
                     {
                         return;
                     }

                     var widget = request.Widget;
                     WidgetContext widgetContext = request.Context;
                     NativeDataLayerUtility.Assert(widget != null, "Widget is required");
                     NativeDataLayerUtility.Assert(widgetContext != null, "WidgetContext is required");


                     // The preprocessing flag is ignored because request.Widget already holds the
                     // converted spec whenever conversion happened.
                     task.AddInternalTask(PreProcessDataSpec(context, request, false, new CPDictionary(), delegate (bool b)
                     {
                         task.AddInternalTask(GetQuickFilterDataForSpec(context, request, request.Widget.DataSpec, handler, errorHandler));
                     }, errorHandler));
                 }, errorHandler);

            return task;
        }

        /// <summary>
        /// Dispatches on spec type: tabular specs use the tabular field-data request, XMLA specs
        /// need XmlaQuickFilter and an XMLA provider, and any other spec type reports an error.
        /// </summary>
        TaskHandle GetQuickFilterDataForSpec(IDataLayerContext context, QuickFilterDataRequest request, DataSpec spec,
                DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            NativeDataLayerUtility.Assert(spec != null, "Widget.DataSpec is required");
            var task = new TaskHandle();

            if (spec is TabularDataSpec)
            {
                var tabularRequest = GetTabularQuickFilterRequest(context, request, errorHandler);
                if (tabularRequest == null)
                {
                    return task;
                }
                tabularRequest.FieldName = request.QuickFilter.FieldName;
                tabularRequest.SearchTerm = request.SearchTerm;

                // Checked before starting the query so a task cancelled during preprocessing never
                // sends one.
                if (!task.IsCancelled)
                {
                    task.InternalTask = tabularService.GetFieldData(context, tabularRequest, handler, errorHandler);
                }
            }
            else if (spec is XmlaDataSpec)
            {
                var widgetContext = request.Context;
                var xmlaSpec = (XmlaDataSpec)request.Widget.DataSpec;

                var dsItem = xmlaSpec.DataSourceItem;
                NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
                var dataSource = DashboardModelUtils.GetDataSource(dsItem, widgetContext);
                if (dataSource == null)
                {
                    errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                    return task;
                }

                String providerKey = dataSource.Provider;
                var provider = context.GetDataProvider(providerKey);
                if (provider == null)
                {
                    errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                    return task;
                }

                // Reported as an error rather than asserted, since an XMLA quick-filter request
                // without its element cannot be served.
                if (request.XmlaQuickFilter == null)
                {
                    errorHandler(new ReportPlusError("XmlaQuickFilter is required"));
                    return task;
                }

                NativeDataLayerUtility.Assert(provider is IXmlaDataProvider, "Provider is expected to be a xmla provider: " + providerKey);
                var xmlaProvider = (IXmlaDataProvider)provider;

                // MaxRows and ValueToExpand apply only on the XMLA path; the tabular path sets
                // just the field name and search term.
                var xmlaRequest = new XmlaDataServiceFieldDataRequest(widgetContext, request.WidgetId,
                        dataSource, xmlaSpec, xmlaProvider, request.CacheSettings, request);
                xmlaRequest.XmlaElement = request.XmlaQuickFilter;
                xmlaRequest.SearchTerm = request.SearchTerm;
                xmlaRequest.UniqueNameToExpand = request.ValueToExpand;
                xmlaRequest.ReturnSelectedValues = request.ReturnSelectedValuesOnly;
                xmlaRequest.MaxRows = request.MaxRows;
                task.InternalTask = xmlaService.GetFieldData(context, xmlaRequest, handler, errorHandler);
            }
            else
            {
                errorHandler(new ReportPlusError("DataSpec not supported for quick filters"));
            }
            return task;
        }

        TabularDataServiceFieldDataRequest GetTabularQuickFilterRequest(IDataLayerContext context, QuickFilterDataRequest request,
               DataLayerErrorBlock errorHandler)
        {
            var widget = request.Widget;
            WidgetContext widgetContext = request.Context;

            // The spec is copied before quick-filter context is applied so the widget's own fields
            // keep their filters.
            var tabularSpec = new TabularDataSpec((TabularDataSpec)widget.DataSpec);
            ApplyQuickFiltersContext(widgetContext.QuickFiltersContext, tabularSpec);

            var dsItem = tabularSpec.DataSourceItem;
            NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
            var dataSource = DashboardModelUtils.GetDataSource(dsItem, widgetContext);
            if (dataSource == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                return null;
            }

            String providerKey = dataSource.Provider;
            var provider = context.GetDataProvider(providerKey);
            if (provider == null)
            {
                errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                return null;
            }

            // After a pretender converted the spec to tabular, the XMLA quick filter is matched to
            // its tabular counterpart by unique name, overwriting request.QuickFilter.
            if (request.XmlaQuickFilter != null && provider is IXmlaDataServicePretender)
            {
                request.QuickFilter = tabularSpec.GetQuickFilter(request.XmlaQuickFilter.UniqueName);
            }

            if (request.QuickFilter == null)
            {
                errorHandler(new ReportPlusError("QuickFilter is required"));
                return null;
            }

            NativeDataLayerUtility.Assert(provider is ITableDataProvider, "Provider is expected to be a table provider: " + providerKey);
            var tableProvider = (ITableDataProvider)provider;

            // Binding fields come from the request so parameter bindings also narrow the
            // quick-filter values.
            var bindingFields = BindingSupport.GetBindingFields(request);

            var tabularRequest = new TabularDataServiceFieldDataRequest(widgetContext, request.WidgetId,
                    dataSource, tabularSpec, tableProvider, request.CacheSettings, bindingFields, request);

            return tabularRequest;
        }

        #endregion

        #region GlobalFilterData

        /// <summary>
        /// Fetches values for a tabular or XMLA global filter on the task executor. The caller's
        /// handlers are wrapped with timing and logging; unlike the widget path, they have no
        /// cancellation check.
        /// </summary>
        public TaskHandle GetGlobalFilterData(IDataLayerContext context, GlobalFilterDataRequest request,
                DataLayerGlobalFilterSuccessBlock handlerOrig, DataLayerErrorBlock errorHandlerOrig) {
            // A refresh request sets NotOlderThan to the current time before any lookup, so
            // anything cached before this call is too old to use.
            if (request.CacheSettings != null && request.CacheSettings.Refresh)
            {
                request.CacheSettings.NotOlderThan = DateTime.Now;
            }
            DataSourceBasedGlobalFilter globalFilter = request.GlobalFilter;
            GlobalFilterContext gfContext = request.Context;
            NativeDataLayerUtility.Assert(globalFilter != null, "GlobalFilter is required");
            NativeDataLayerUtility.Assert(gfContext != null, "GlobalFilterContext is required");

            long startTime = NativeDataLayerUtility.GetCurrentTime();
            _logger.Debug("Calling GetGlobalFilterData for global filter {}", globalFilter.Title);

            DataLayerGlobalFilterSuccessBlock handler = (GlobalFilterValuesResult result) =>
            {
                request.Context.ExecutionInfo.TotalTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                _logger.Debug("Got global filter {} data with Execution Info: {}", globalFilter.Title, request.Context.ExecutionInfo);

                handlerOrig.Invoke(result);
            };

            DataLayerErrorBlock errorHandler = (ReportPlusError e) =>
            {
                _logger.Info("Error getting global filter {}. Error: {}", request.GlobalFilter.Title, e);
                errorHandlerOrig.Invoke(e);
            };

            var task = new TaskHandle();

            context.TaskExecutor.ExecuteAsync(
                 delegate ()
                 {

                     if (globalFilter is TabularGlobalFilter)
                     {
                         // The filter is cloned because filling its fields from the schema below
                         // would otherwise change the caller's global filter.
                         var newGlobalFilter = (TabularGlobalFilter)((TabularGlobalFilter)globalFilter).Clone();
                         TabularDataSpec tabularSpec = newGlobalFilter.DataSpec;
                         var tabularRequest = GetTabularGlobalFilterRequest(context, request, newGlobalFilter, errorHandler);
                         if (tabularRequest == null)
                         {
                             return;
                         }
                         tabularRequest.SearchTerm = request.SearchTerm;
                         tabularRequest.GlobalFilters = gfContext.GlobalFilters;
                         tabularRequest.RequiredFields = request.RequiredFields;
                         tabularRequest.ExpansionPath = request.ExpansionPath;
                         tabularRequest.ReturnSelectedValues = request.ReturnSelectedValuesOnly;

                         if (!task.IsCancelled)
                         {
                             // if there are no fields we need to set fields from the
                             // schema first
                             if (tabularSpec.Fields == null || tabularSpec.Fields.Count == 0)
                             {
                                 // A tabular filter with no fields first loads the provider schema
                                 // and turns it into fields, then runs the query from inside the
                                 // schema callback.
                                 var schemaRequest = new ProviderSchemaRequest(request.Context, tabularSpec.DataSourceItem, request.CacheSettings);

                                 // Both the schema task and the later data task are added to the
                                 // handle, since the data request only exists once the schema
                                 // arrives.
                                 task.AddInternalTask(tabularRequest.DataProvider.GetSchema(context, schemaRequest, delegate (List<TableSchemaColumn> schema)
                                 {
                                     tabularSpec.Fields = DashboardModelUtils.GetFieldsFromSchema(schema);
                                     task.AddInternalTask(tabularService.GetGlobalFilterData(context, tabularRequest, handler, errorHandler));
                                 }, errorHandler));
                             }
                             else
                             {
                                 task.InternalTask = tabularService.GetGlobalFilterData(context, tabularRequest, handler, errorHandler);
                             }
                         }
                     }
                     else if (globalFilter is XmlaGlobalFilter)
                     {
                         var xmlaGlobalFilter = (XmlaGlobalFilter)globalFilter;
                         var dsItem = xmlaGlobalFilter.DataSourceItem;
                         NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
                         var dataSource = DashboardModelUtils.GetDataSource(dsItem, gfContext);
                         if (dataSource == null)
                         {
                             errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                             return;
                         }

                         String providerKey = dataSource.Provider;
                         var provider = context.GetDataProvider(providerKey);
                         if (provider == null)
                         {
                             errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                             return;
                         }

                         NativeDataLayerUtility.Assert(provider is IXmlaDataProvider, "Provider is expected to be a xmla provider: " + providerKey);
                         var xmlaProvider = (IXmlaDataProvider)provider;

                         var xmlaRequest = new XmlaDataServiceGlobalFilterDataRequest(gfContext,
                                 xmlaGlobalFilter, dataSource, xmlaProvider, request.CacheSettings, request);
                         xmlaRequest.SearchTerm = request.SearchTerm;
                         // Only the last element of the expansion path is expanded, using its
                         // MEMBER_UNIQUE_NAME value.
                         xmlaRequest.UniqueNameToExpand = GetXmlaUniqueNameToExpand(request.ExpansionPath);
                         xmlaRequest.ReturnSelectedValues = request.ReturnSelectedValuesOnly;
                         if (!task.IsCancelled)
                         {
                             task.InternalTask = xmlaService.GetGlobalFilterData(context, xmlaRequest, handler, errorHandler);
                         }
                     }
                     else
                     {
                         errorHandler(new ReportPlusError("GlobalFilter type not supported"));
                     }
                 }, errorHandler);

            return task;
        }

        /// <summary>
        /// Like GetTabularRequest but for global filters: reports a missing data source or provider
        /// and returns null, and has no agent exception.
        /// </summary>
        TabularDataServiceGlobalFilterRequest GetTabularGlobalFilterRequest(IDataLayerContext context,
           GlobalFilterDataRequest request,
           TabularGlobalFilter tabularGlobalFilter, DataLayerErrorBlock errorHandler)
        {

            var gfContext = request.Context;
            var tabularSpec = tabularGlobalFilter.DataSpec;
            NativeDataLayerUtility.Assert(tabularSpec != null, "GlobalFilter.DataSpec is required");

            var dsItem = tabularSpec.DataSourceItem;
            NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
            var dataSource = DashboardModelUtils.GetDataSource(dsItem, gfContext);
            if (dataSource == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                return null;
            }

            var providerKey = dataSource.Provider;
            var provider = context.GetDataProvider(providerKey);
            if (provider == null)
            {
                errorHandler(ReportPlusError.CreateProviderNotFoundError(dataSource, context.IsSDK));
                return null;
            }

            NativeDataLayerUtility.Assert(provider is ITableDataProvider, "Provider is expected to be a table provider: " + providerKey);

            var tableProvider = (ITableDataProvider)provider;

            var tabularRequest = new TabularDataServiceGlobalFilterRequest(gfContext, dataSource, tabularGlobalFilter,
                    tableProvider, request.CacheSettings, request);

            return tabularRequest;
        }

        #endregion

        public TaskHandle GetDataStats(IDataLayerContext context, DataStatsRequest request, DataLayerStatsSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var task = new TaskHandle();

            context.TaskExecutor.ExecuteAsync(
                 delegate ()
                 {
                     // A fresh TabularDataService is built for statistics instead of using the
                     // tabularService field.
                     var tabularService = new TabularDataService();
                     task.InternalTask = tabularService.GetDataStats(context, request, handler, errorHandler);
                 },  errorHandler);

            return task;
        }

        #region Resource
        /// <summary>
        /// Loads a widget's resource stream on the task executor, reporting a missing data source
        /// as an error. Results arriving after cancellation are dropped.
        /// </summary>
        public TaskHandle LoadResource(IDataLayerContext context, WidgetResourceRequest request,
            DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler) {

            var task = new TaskHandle();

            context.TaskExecutor.ExecuteAsync(
                 delegate ()
                 {
                     var widget = request.Widget;
                     ResourceContext resourceContext = request.Context;
                     NativeDataLayerUtility.Assert(widget != null, "Widget is required");
                     NativeDataLayerUtility.Assert(resourceContext != null, "ResourceContext is required");

                     var spec = widget.DataSpec;
                     NativeDataLayerUtility.Assert(spec != null, "Widget.DataSpec is required");

                     var dsItem = spec.DataSourceItem;
                     NativeDataLayerUtility.Assert(dsItem != null, "No DataSourceItem provided");
                     var dataSource = DashboardModelUtils.GetDataSource(dsItem, resourceContext);
                     if (dataSource == null)
                     {
                         errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                         return;
                     }

                     String providerKey = dataSource.Provider;

                     // The request keeps the original widget request so the resource manager and
                     // providers can read anything not copied into it.
                     ProviderResourceRequest resourceRequest = new ProviderResourceRequest(resourceContext, request.WidgetId, dataSource,
                         dsItem, request.CacheSettings);
                     resourceRequest.OriginalRequest = request;

                     task.InternalTask = resourceManager.LoadResource(context, resourceRequest, delegate (ResourceInfo info, NativeStreamableResource stream)
                     {
                         if (!task.IsCancelled)
                         {
                             handler(info, stream);
                         }
                     }, errorHandler);
                 },  errorHandler);

            return task;
        }
        #endregion

        /// <summary>
        /// Clears caches in a fixed order: the XMLA service first, then every registered data and
        /// resource provider, then the context cache, which finally calls handler.
        /// </summary>
        public void ClearCache(IDataLayerContext context, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ClearServiceCache(delegate ()
            {
                ClearProvidersCache(context);
                context.Cache.ClearCache(handler, errorHandler);
            });
        }

        private void ClearProvidersCache(IDataLayerContext context)
        {
            foreach (var meta in context.GetDataProvidersMetadata())
            {
                // Each id listed in the metadata is expected to resolve to a provider; a null
                // lookup would throw here.
                context.GetDataProvider(meta.Id).ClearCache();
            }

            foreach (var meta in context.GetResourceProvidersMetadata())
            {
                context.GetResourceProvider(meta.Id).ClearCache();
            }
        }

        /// <summary>
        /// Only the XMLA service has a cache cleared here; the handler runs when that service
        /// finishes.
        /// </summary>
        public void ClearServiceCache(DataLayerSuccessBlock handler)
        {
            xmlaService.ClearCache(handler);
        }

        // We need to fix values of 'ShowGrandTotals' of xmlaSpec.Dimension when it is created from visualization in Gallery
        private void FixTabularSpecForVisualization(TabularDataSpec spec, VisualizationSettings settings)
        {
            // No summarization spec means no grand totals to adjust.
            var summarizationSpec = spec.SummarizationSpec;
            if (summarizationSpec == null) return;

            bool showGrandTotals = !summarizationSpec.HideGrandTotalRow;

            // Null settings count as a grid type. Grid settings set both totals from
            // HideGrandTotals, and non-grid settings leave the spec unchanged. PIVOT and TREE_MAP
            // are left unchanged, and CHART keeps the row setting and copies it to columns. Every
            // other type hides both; for example, HideGrandTotalRow=false with a "PIE" type ends
            // with both hidden.
            string vizType = settings?.VisualizationType;
            if (vizType == null || vizType == "GRID")
            {
                if (settings is GridVisualizationSettings)
                {
                    showGrandTotals = !((GridVisualizationSettings)settings).HideGrandTotals;
                }
                else
                {
                    return;
                }
            }
            else if (vizType == "PIVOT" || vizType == "TREE_MAP")
            {
                // represented by the all member
                return;
            }
            else if (vizType != "CHART")
            {
                showGrandTotals = false;
            }

            summarizationSpec.HideGrandTotalCol = !showGrandTotals;
            summarizationSpec.HideGrandTotalRow = !showGrandTotals;
        }

        // We need to fix values of 'ShowGrandTotals' of xmlaSpec.Dimension when it is created from visualization in Gallery
        private void FixXmlaSpecForVisualization(XmlaDataSpec spec, VisualizationSettings settings)
        {
            // Starts from the spec's own flag. Grid settings override it from HideGrandTotals, and
            // TREE_MAP forces it on. CHART, PIVOT, and null or grid types without grid settings
            // keep it, while every other type turns it off.
            bool showGrandTotals = spec.ShowGrandTotals;
            string vizType = settings?.VisualizationType;
            if (vizType == null || vizType == "GRID")
            {
                if (settings is GridVisualizationSettings)
                {
                    showGrandTotals = !((GridVisualizationSettings)settings).HideGrandTotals;
                }
            }
            else if (vizType == "TREE_MAP")
            {
                showGrandTotals = true;
            }
            else if (vizType != "CHART" && vizType != "PIVOT")
            {
                showGrandTotals = false;
            }
            spec.ShowGrandTotals = showGrandTotals;
        }

        /// <summary>
        /// Returns null for a missing or empty path, or when the last value carries no Values
        /// dictionary.
        /// </summary>
        private string GetXmlaUniqueNameToExpand(List<GlobalFilterValue> expansionPath)
        {
            if (expansionPath == null || expansionPath.Count == 0)
            {
                return null;
            }

            GlobalFilterValue expandedValue = expansionPath[expansionPath.Count - 1];
            if (expandedValue.Values != null)
            {
                return (string)expandedValue.Values.GetObjectValue("MEMBER_UNIQUE_NAME");
            }
            return null;
        }

        /// <summary>
        /// Agent-backed requests are forwarded to the on-premises service and the returned
        /// dictionary is wrapped in a MetadataItem. Local requests are answered synchronously: the
        /// handler runs before this returns an empty handle. The local path requires a metadata
        /// provider for the data source's provider id.
        /// </summary>
        public virtual TaskHandle GetRoot(IDataLayerContext context, MetadataProviderRootRequest request,
                DataLayerItemMetadataSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (IsRemoteAgentRequest(context, request))
            {
                return context.OnPremService.SendRequest(context, AgentRequest.GetRoot, request,
                        delegate (object obj)
                        {
                            handler(new MetadataItem((Dictionary<string, object>)obj));
                        },
                        errorHandler);
            }

            handler(GetMetadataProvider(context, request.DataSource.Provider).GetRoot(context, request));
            return new TaskHandle();
        }

        /// <summary>
        /// Needs both the date-from and date-to parameters; with fewer than two parameters it
        /// returns false at once, and it returns as soon as both have been seen.
        /// </summary>
        public static bool ContainsDateFilterParameters(List<PropertyDescriptor> parameters)
        {
            if (parameters == null || parameters.Count < 2)
            {
                return false;
            }
            bool containsFromParam = false, containsToParam = false;
            foreach (var param in parameters)
            {
                if (param.Name == EngineConstants.ParamDateFilterFrom)
                {
                    containsFromParam = true;
                }
                else
                if (param.Name == EngineConstants.ParamDateFilterTo)
                {
                    containsToParam = true;
                }
                if (containsFromParam && containsToParam)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null unless the user context is a UserContext whose UserData is an SDK
        /// IRequestContext.
        /// </summary>
        protected static global::Reveal.Sdk.IRequestContext GetRequestContextV2(RequestContext dataLayerRequestContext)
        {
            var userContext = dataLayerRequestContext.UserContext as UserContext;
            return userContext?.UserData as global::Reveal.Sdk.IRequestContext;
        }

        /// <summary>
        /// Adapts the context's data model provider to the SDK interface; returns null when none is
        /// configured, which makes ApplyDataModel pass the spec through.
        /// </summary>
        protected static global::Reveal.Sdk.Data.IRVDataModelProvider GetDataModelProvider(IDataLayerContext context)
        {
            var providerV1 = context.DataModelProvider;

            if (providerV1 == null)
            {
                return null;
            }

            return new global::Reveal.Sdk.Data.DataModelProviderWrapper(providerV1);
        }

        /// <summary>
        /// Calls handler(null) for non-tabular specs and passes the spec through when no data model
        /// provider exists. Otherwise it fetches calculated fields, then measures, and the
        /// continuation tasks may run on another thread. A faulted task reports its inner exception
        /// and stops. A null result from measure lowering stops without calling handler.
        /// </summary>
        protected static void ApplyDataModel(IDataLayerContext context, RequestContext widgetContext, TabularDataSpec tabularSpec, Action<TabularDataSpec> handler, DataLayerErrorBlock errorHandler)
        {
            // apply custom calculated fields, if any
            if (tabularSpec == null)
            {
                handler(null);
                return;
            }

            var dataModelProvider = GetDataModelProvider(context);

            if (dataModelProvider == null)
            {
                handler(tabularSpec);
                return;
            }

            // The SDK item is built from the spec's data source item and, when present, its
            // resource data source.
            var dataSourceItem = GetRVDataSourceItem(widgetContext, tabularSpec.DataSourceItem);
            var requestContextV2 = GetRequestContextV2(widgetContext);

            // Calculated fields are applied by name to existing fields in place; names with no
            // matching field are ignored.
            dataModelProvider.GetCalculatedFieldsAsync(dataSourceItem, requestContextV2).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    errorHandler(ReportPlusError.CreateError(task.Exception.InnerException));
                    return;
                }

                var calculatedFields = task.Result;
                if (calculatedFields != null)
                {
                    var fields = tabularSpec.Fields;
                    foreach (var calculatedField in calculatedFields)
                    {
                        var f = DashboardModelUtils.GetField(fields, calculatedField.Name);
                        if (f != null)
                        {
                            f.IsCalculated = true;
                            f.Expression = calculatedField.Expression;
                        }
                    }
                }

                // Measures are requested only after calculated fields are applied, so lowering
                // sees the updated field expressions.
                dataModelProvider.GetMeasuresAsync(dataSourceItem, requestContextV2).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        errorHandler(ReportPlusError.CreateError(t.Exception.InnerException));
                        return;
                    }

                    var measures = t.Result;
                    if (measures != null)
                    {
                        // Lowering may return a different spec object; that object, not the input,
                        // is what the handler receives.
                        tabularSpec = DataSpecMeasuresLowerer.LowerMeasures(context, tabularSpec, measures, errorHandler);
                        if (tabularSpec == null)
                        {
                            return;
                        }
                    }
                    handler(tabularSpec);
                });
            });
        }

        /// <summary>
        /// Resolves the main and, when present, resource data sources in the request context before
        /// building the SDK data source item; either may be null if not found.
        /// </summary>
        protected static global::Reveal.Sdk.Data.RVDataSourceItem GetRVDataSourceItem(RequestContext requestContext, BaseDataSourceItem dsi)
        {
            var ds = DashboardModelUtils.GetDataSource(dsi, requestContext);
            BaseDataSource resourceDataSource = null;
            var resourceItem = dsi.ResourceItem;
            if (resourceItem != null)
            {
                resourceDataSource = DashboardModelUtils.GetDataSource(resourceItem, requestContext);
            }

            return global::Reveal.Sdk.Data.DataSourceUtility.CreateSdkDataSourceItem(dsi, ds, resourceDataSource);

        }

        /// <summary>
        /// One static logger shared by every instance and by the static helpers.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("DataLayerService");
    }
}
