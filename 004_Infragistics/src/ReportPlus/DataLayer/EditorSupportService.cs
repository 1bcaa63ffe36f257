/*
 * Serves the dashboard editor's data requests by routing each one to the right provider. XMLA
 * metadata calls go to an XMLA service chosen per data source. Schema, connection and metadata
 * calls go either to a remote agent through context.OnPremService or to the provider registered
 * under the data source's Provider key. Widget creation wraps a tabular, resource or XMLA data
 * spec in a new Widget; when no tabular spec is supplied it builds one from the provider schema
 * and defaults, then adds date-filter bindings if the provider reports matching parameters. Local
 * schemas can be reshaped by an optional data model provider, and expression helpers translate
 * field labels, check calculated fields for circular references and evaluate result types.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Reveal.Sdk.Data;
using System.Linq;
using Reveal.Sdk;

namespace Infragistics.ReportPlus.DataLayer
{
    public class EditorSupportService : DataLayerService, IEditorSupportService
    {
        /// <summary>
        /// Always returns null; SupportsUrlBinding below always returns false, so neither method
        /// enables URL binding.
        /// </summary>
        public string GetDefaultUrlBindingExpression(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return null;
        }

        public TaskHandle GetCubeInfo(IDataLayerContext context, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler)
        {
            // Each XMLA editor method here resolves its service from request.DataSource through
            // GetXmlaService and passes the request straight through. The sibling methods below
            // also pass a false flag, whose meaning is defined by the service.
            return GetXmlaService(request.DataSource, context).GetCubeInfo(context, request, handler, errorHandler);
        }

        public TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetDimensions(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetHierarchies(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetHierarchyLevels(context, request, false, handler, errorHandler);
        }

        public TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).SearchDimensionElements(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetMeasureGroups(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetMeasures(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Calls the xmlaService field directly instead of resolving a service from
            // request.DataSource as the sibling XMLA methods do.
            return this.xmlaService.GetDimensionElementPath(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetQuery(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataSpec dataSpec, DataLayerQuerySuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The caller supplies ds rather than having it looked up here. Each guard clause
            // reports through errorHandler and returns a fresh TaskHandle, so the caller still
            // gets a handle on failure.
            if (ds == null)
            {
                errorHandler(new ReportPlusError("Data Source not found: " + dsItem.DataSourceId));
                return new TaskHandle();
            }
            string providerKey = ds.Provider;
            IDataProvider dataProvider = context.GetDataProvider(providerKey);
            if (dataProvider == null)
            {
                errorHandler(new ReportPlusError("No data provider found: " + providerKey));
                return new TaskHandle();
            }
            else if (!(dataProvider is ICustomQueryProvider))
            {
                errorHandler(new ReportPlusError("DataProvider is not SSAS or SQL based provider"));
                return new TaskHandle();
            }

            ICustomQueryProvider provider = (ICustomQueryProvider)dataProvider;
            return provider.GetQuery(context, ds, dsItem, dataSpec, handler, errorHandler);
        }

        public TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerFieldsSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // On the remote agent path the request is forwarded as is, and the JSON reply, a
            // CPList, is turned straight into fields; the data model provider steps below do not
            // run on this path.
            if (IsRemoteAgentRequest(context, request))
            {
                return context.OnPremService.SendRequest(context, AgentRequest.GetSchema, request, (responseJson) =>
                {
                    List<Field> schemaFields = TabularDataSpec.FieldListFromJson((CPList)responseJson);
                    handler(schemaFields);
                }, errorHandler);
            }

            BaseDataSourceItem dsItem = request.DataSourceItem;
            List<BaseDataSource> dataSources = request.DataSources;

            // Looks up dsItem in the request's own DataSources list; a missing match reports an
            // error using the item's DataSourceId.
            BaseDataSource ds = DashboardModelUtils.GetDataSourceFromList(dsItem, dataSources);
            if (ds == null)
            {
                errorHandler(new ReportPlusError("Data Source not found: " + dsItem.DataSourceId));
                return new TaskHandle();
            }

            string providerKey = ds.Provider;
            IDataProvider dataProvider = context.GetDataProvider(providerKey);
            if (dataProvider == null)
            {
                errorHandler(new ReportPlusError("No data provider found: " + providerKey));
                return new TaskHandle();
            }
            else if (!(dataProvider is ITableDataProvider))
            {
                errorHandler(new ReportPlusError("DataProvider is not a table provider"));
                return new TaskHandle();
            }

            ITableDataProvider provider = (ITableDataProvider)dataProvider;
            // The provider's column schema is converted to Field objects first; when no data model
            // provider is registered, those fields are delivered unchanged.
            return provider.GetSchema(context, request, (List<TableSchemaColumn> schema) =>
            {
                List<Field> fieldList = DashboardModelUtils.GetFieldsFromSchema(schema);
                IRVDataModelProvider dataModelProvider = GetDataModelProvider(context);
                if (dataModelProvider == null)
                {
                    handler(fieldList);
                    return;
                }
                // The data model provider works on the API form of the item and the V2 request
                // context, so both are converted once and reused by the two async calls below.
                var apiDsItem = GetRVDataSourceItem(request.RequestContext, dsItem);
                var requestContextV2 = GetRequestContextV2(request.RequestContext);

                // EditSchemaAsync may return a new list. The result keeps only entries whose Name
                // matches a schema field, in the returned order, updating each matched field in
                // place. For a schema [A, B, C] and a returned list [C, X, A], fieldList becomes
                // [C, A]; X is dropped because there is no schema field to update. A null result
                // leaves fieldList unchanged.
                dataModelProvider.EditSchemaAsync(apiDsItem, Utility.ConvertToRVFieldList(fieldList), requestContextV2).ContinueWith(task =>
                {
                    // A faulted task reports its first inner exception, and handler is not called.
                    if (task.IsFaulted)
                    {
                        errorHandler(ReportPlusError.CreateError(task.Exception.InnerException));
                        return;
                    }
                    var apiFields = task.Result;
                    if (apiFields != null)
                    {
                        var modFields = new List<Field>();
                        foreach (var apiField in apiFields)
                        {
                            var field = DashboardModelUtils.GetField(fieldList, apiField.Name);
                            if (field != null)
                            {
                                apiField.UpdateField(field);
                                modFields.Add(field);
                            }
                        }
                        fieldList = modFields;
                    }

                    // Calculated fields are fetched only after the schema edit finishes. They are
                    // appended after the edited fields, converted by ToNonCalcField, and null
                    // entries are skipped; only then is handler called.
                    dataModelProvider.GetCalculatedFieldsAsync(apiDsItem, requestContextV2).ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            errorHandler(ReportPlusError.CreateError(t.Exception.InnerException));
                            return;
                        }
                        var results = t.Result;
                        if (results != null)
                        {
                            foreach (var calculated in results)
                            {
                                if (calculated != null)
                                {
                                    var result = calculated;
                                    fieldList.Add(result.ToNonCalcField());
                                }
                            }
                        }
                        handler(fieldList);
                    });
                });
            }, errorHandler);
        }

        public TaskHandle CreateWidget(IDataLayerContext context, CreateWidgetRequest request, CreateWidgetRequest requestWithReplacements, DataLayerNewWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The remote agent returns the widget as a dictionary, which is deserialized into a
            // Widget.
            if (IsRemoteAgentRequest(context, request))
            {
                return context.OnPremService.SendRequest(context, AgentRequest.CreateWidget, request, (responseJson) =>
                {
                    Widget widget = new Widget((Dictionary<string, object>)responseJson);
                    handler(widget);
                }, errorHandler);
            }

            // Both request forms are passed on: the original item and context end up in the
            // widget's spec, while the forms with replacements are used to reach the provider and
            // its data sources.
            return CreateWidget(context, request.Context, request.DataSourceItem, requestWithReplacements.Context, requestWithReplacements.DataSourceItem, request.TabularDataSpec, request.Expiration, handler, errorHandler);
        }

        /// <summary>
        /// Chooses the spec type from the original item, testing tabular data first, then an asset,
        /// then an XMLA-capable provider. Any other item reports "Invalid data source item" and
        /// returns the still-empty mainTask.
        /// </summary>
        public TaskHandle CreateWidget(IDataLayerContext context, RequestContext requestContext, BaseDataSourceItem dsItemOriginal, RequestContext requestContextWithReplacements, BaseDataSourceItem dsItemWithReplacements, TabularDataSpec dataSpec, int expiration, DataLayerNewWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // mainTask collects the inner tasks, including ones added later from callbacks, so one
            // handle covers the whole chain.
            TaskHandle mainTask = new TaskHandle();

            if (dsItemOriginal.HasTabularData)
            {
                if (dataSpec != null)
                {
                    // A supplied spec is reused as is, apart from its Expiration and the hidden
                    // flag on its transposed fields.
                    dataSpec.Expiration = expiration;
                    if (dataSpec.TransposedFields != null)
                    {
                        // If we load a template that has an expression something like IF SUM([MyTransposedField]) > 0 THEN [MyTransposedField].1 ELSE ..., we want to make sure the transposed field is not
                        // shown in widget data because that would be confusing for the users. It can still be used in the above mentioned expression.
                        for (int i = 0; i < dataSpec.TransposedFields.Count; i++)
                        {
                            dataSpec.TransposedFields[i].IsHidden = true;
                        }
                    }

                    Widget widget = CreateWidgetWithSpec(dataSpec);
                    mainTask.AddInternalTask(AddBindingsIfNeeded(context, requestContextWithReplacements, widget, dsItemWithReplacements, handler));
                }
                else
                {
                    // Without a spec, one is built from the provider schema with every field
                    // hidden and then filled with provider defaults. The binding step can only be
                    // added to mainTask inside this callback, once the spec exists.
                    mainTask.AddInternalTask(CreateTabularDataSpec(context, requestContext, dsItemOriginal, dsItemWithReplacements, requestContextWithReplacements.DataSources, (oSpec) =>
                    {
                        ((TabularDataSpec)oSpec).Expiration = expiration;
                        Widget w = CreateWidgetWithSpec((TabularDataSpec)oSpec);
                        // Localization is optional and applies only to widgets built from a
                        // freshly created spec, not to a supplied one.
                        if (context.WidgetLocalization != null)
                        {
                            context.WidgetLocalization.LocalizeWidget(w);
                        }
                        mainTask.AddInternalTask(AddBindingsIfNeeded(context, requestContextWithReplacements, w, dsItemWithReplacements, handler));
                    }, errorHandler));
                }
            }
            else if (dsItemOriginal.HasAsset)
            {
                // Asset items get a ResourceDataSpec and are delivered synchronously, with no
                // provider call and no bindings.
                ResourceDataSpec res = new ResourceDataSpec();
                res.DataSourceItem = dsItemOriginal;
                res.Expiration = expiration;

                Widget widget = CreateWidgetWithSpec(res);
                handler(widget);
            }
            else if (IsXmlaDataSourceItem(requestContextWithReplacements.DataSources, dsItemOriginal, context))
            {
                XmlaDataSpec xmlaSpec = new XmlaDataSpec();
                xmlaSpec.Expiration = expiration;
                xmlaSpec.DataSourceItem = dsItemOriginal;

                string provider = GetProvider(requestContextWithReplacements.DataSources, dsItemWithReplacements);
                // Providers implementing IXmlaDataServicePretender must initialize the spec before
                // the widget is built, so handler runs from their callback. Other XMLA providers
                // receive the bare spec immediately.
                if (context.GetDataProvider(provider) is IXmlaDataServicePretender)
                {
                    mainTask.AddInternalTask(((IXmlaDataServicePretender)context.GetDataProvider(provider)).InitializeDataSpec(context, requestContext, xmlaSpec, () =>
                    {
                        Widget widget = CreateWidgetWithSpec(xmlaSpec);
                        handler(widget);
                    }, errorHandler));
                }
                else
                {
                    Widget widget = CreateWidgetWithSpec(xmlaSpec);
                    handler(widget);
                }

            }
            else
            {
                errorHandler(new ReportPlusError("Invalid data source item"));
            }

            return mainTask;
        }

        /// <summary>
        /// Only tabular specs receive bindings; any other spec is passed straight to handler and an
        /// empty handle is returned.
        /// </summary>
        private TaskHandle AddBindingsIfNeeded(IDataLayerContext context, RequestContext requestContext, Widget widget, BaseDataSourceItem dsItemWSDKReplacements, DataLayerNewWidgetSuccessBlock handler)
        {

            DataSpec dataSpec = widget.DataSpec;
            if (!(dataSpec is TabularDataSpec))
            {
                handler(widget);
                return new TaskHandle();
            }

            BaseDataSourceItem dsItemWithReplacements = dsItemWSDKReplacements;
            // When the item wraps a resource item, the resource item is the one whose data source
            // and parameters are looked up.
            if (dsItemWithReplacements.ResourceItem != null) { dsItemWithReplacements = dsItemWithReplacements.ResourceItem; }

            BaseDataSource ds = DashboardModelUtils.GetDataSource(dsItemWithReplacements, requestContext);
            IMetadataProvider mdProvider = DataLayerService.GetMetadataProvider(context, ds.Provider);
            // The retainer holds mdProvider for the length of the asynchronous GetParameters call,
            // and both callbacks release it.
            AsyncObjectRetainer retainer = AsyncObjectRetainer.CreateRetainer();
            retainer.RetainObject(mdProvider);

            MetadataProviderParametersRequest request = new MetadataProviderParametersRequest(ds, dsItemWithReplacements);
            // Copies the caller's request context into the metadata request so the lookup sees the
            // same data sources and settings.
            request.Context.CopyFromContext(requestContext);

            return mdProvider.GetParameters(context, request, (List<PropertyDescriptor> list) =>
            {
                retainer.StopRetainingObject(mdProvider);
                // Date-filter bindings are added only when the provider's parameter list passes
                // ContainsDateFilterParameters.
                if (ContainsDateFilterParameters(list))
                {
                    AddDateFilterParameterBindings((TabularDataSpec)dataSpec);
                }
                handler(widget);
            }, (ReportPlusError error) =>
            {
                retainer.StopRetainingObject(mdProvider);
                LoggerFactory.Instance.GetLogger().Info("Failed to get parameters for new widget: {}", error);
                handler(widget);
            });
        }

        private static void AddDateFilterParameterBindings(TabularDataSpec dataSpec)
        {
            // Creates the bindings container on demand, then appends two bindings: the "from"
            // field of the date global filter is fed by ParamDateFilterFrom, and the "to" field by
            // ParamDateFilterTo.
            if (dataSpec.Bindings == null) { dataSpec.Bindings = new DataSpecBindings(); }
            dataSpec.Bindings.Bindings.Add(CreateDateFilterParameterBinding("from", EngineConstants.ParamDateFilterFrom));
            dataSpec.Bindings.Bindings.Add(CreateDateFilterParameterBinding("to", EngineConstants.ParamDateFilterTo));
        }

        private static Binding CreateDateFilterParameterBinding(string fieldName, string parameterName)
        {
            // Builds a binding whose target is the named field of the date global filter and whose
            // source is the named parameter, compared with Equals.
            Binding binding = new Binding();
            DateGlobalFilterBindingTarget target = new DateGlobalFilterBindingTarget();
            // This is special (global filters applies to scope anyway) bindings - no Id because otherwise the dashboard "trimmer" would remove the binding once the global filter is gone from the dashboard.
            target.GlobalFilterId = null;
            target.GlobalFilterFieldName = fieldName;
            binding.Target = target;
            binding.Operator = DashboardGlobalFilterBindingOperatorType.Equals;
            ParameterBindingSource src = new ParameterBindingSource();
            src.ParameterName = parameterName;
            binding.Source = src;
            return binding;
        }

        private TaskHandle CreateTabularDataSpec(IDataLayerContext context, RequestContext requestContextOriginal, BaseDataSourceItem dsItemOriginal, BaseDataSourceItem dsItemWSDKReplacements, List<BaseDataSource> dataSourceSDKReplacements, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Cached schema results are accepted only when they are not older than a point 60
            // minutes before now.
            RequestCacheSettings cache = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(-60));
            // A context carrying the replacement data sources is built so the schema and the
            // defaults are read through the replaced source. DataSources is assigned first, and
            // CopyFromContext then copies the rest of the original context.
            RequestContext requestContextWithReplacements = new RequestContext();
            requestContextWithReplacements.DataSources = dataSourceSDKReplacements;
            requestContextWithReplacements.CopyFromContext(requestContextOriginal);
            ProviderSchemaRequest request = new ProviderSchemaRequest(requestContextWithReplacements, dsItemWSDKReplacements, cache);
            TaskHandle taskHandle = new TaskHandle();
            taskHandle.AddInternalTask(GetSchema(context, request, (List<Field> fields) =>
            {
                TabularDataSpec tabular = new TabularDataSpec();
                // The spec points at the original item, while its fields come from the replaced
                // source's schema.
                tabular.DataSourceItem = dsItemOriginal;
                tabular.Fields = fields;
                int fieldCount = fields == null ? 0 : fields.Count;
                // Every schema field starts hidden. A null field list gives a count of zero and
                // leaves Fields null.
                for (int i = 0; i < fieldCount; i++)
                {
                    fields[i].IsHidden = true;
                }
                // The defaults step is chained into the same taskHandle, so the returned handle
                // spans both the schema load and the defaults load.
                taskHandle.AddInternalTask(LoadDefaultsInDataSpec(context, requestContextWithReplacements, tabular, dsItemOriginal, handler, errorHandler));
            }, errorHandler));
            return taskHandle;
        }

        private TaskHandle LoadDefaultsInDataSpec(IDataLayerContext context, RequestContext requestContext, TabularDataSpec spec, BaseDataSourceItem dsItem, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Looks up the original item in the replacement data sources. The same three guards as
            // in GetQuery each report an error and return an empty handle.
            BaseDataSource ds = DashboardModelUtils.GetDataSourceFromList(dsItem, requestContext.DataSources);
            if (ds == null)
            {
                errorHandler(new ReportPlusError("Data Source not found: " + dsItem.DataSourceId));
                return new TaskHandle();
            }

            string providerKey = ds.Provider;
            IDataProvider dataProvider = context.GetDataProvider(providerKey);
            if (dataProvider == null)
            {
                errorHandler(new ReportPlusError("No data provider found: " + providerKey));
                return new TaskHandle();
            }
            else if (!(dataProvider is ITableDataProvider))
            {
                errorHandler(new ReportPlusError("DataProvider is not a table provider"));
                return new TaskHandle();
            }

            ITableDataProvider provider = (ITableDataProvider)dataProvider;
            return provider.LoadDefaultsInDataSpec(context, requestContext, spec, handler, errorHandler);
        }

        /// <summary>
        /// Counts as XMLA when the provider implements IXmlaDataServicePretender, or when its key
        /// equals one of the three listed provider keys.
        /// </summary>
        private static bool IsXmlaDataSourceItem(List<BaseDataSource> dataSources, BaseDataSourceItem dsItem, IDataLayerContext context)
        {
            string provider = GetProvider(dataSources, dsItem);
            if (context.GetDataProvider(provider) is IXmlaDataServicePretender)
            {
                return true;
            }

            return provider != null && (provider == ProviderKeys.SSASProviderKey || provider == ProviderKeys.AzureAnalysisServicesKey || provider == ProviderKeys.GoogleAdsProviderKey);
        }

        /// <summary>
        /// Returns null when the list is null or holds no data source for the item.
        /// </summary>
        private static string GetProvider(List<BaseDataSource> dataSources, BaseDataSourceItem dsItem)
        {
            BaseDataSource ds = dataSources == null ? null : DashboardModelUtils.GetDataSourceFromList(dsItem, dataSources);
            if (ds != null)
            {
                return ds.Provider;
            }
            return null;
        }

        private static Widget CreateWidgetWithSpec(DataSpec dataSpec)
        {
            // New widgets span 30 rows by 30 columns and get a fresh UUID. Resource specs hide the
            // title, and the title is copied from the data source item when there is one.
            Widget widget = new Widget();
            widget.RowSpan = 30;
            widget.ColumnSpan = 30;
            widget.IsTitleVisible = !(dataSpec is ResourceDataSpec);
            widget.DataSpec = dataSpec;
            widget.Id = NativeDataLayerUtility.NewUuid();
            if (dataSpec.DataSourceItem != null) { widget.Title = dataSpec.DataSourceItem.Title; }
            return widget;
        }

        public TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return GetXmlaService(request.DataSource, context).GetSets(context, request, false, handler, errorHandler);
        }

        public TaskHandle GetWidgetFieldValues(IDataLayerContext context, WidgetFieldDataRequest originalRequest, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            // DigestibleRequest may return null, in which case the empty task is returned and no
            // other step here runs.
            WidgetFieldDataRequest request = (WidgetFieldDataRequest)DigestibleRequest(context, originalRequest, errorHandler);
            if (request == null) { return task; }

            List<BaseDataSource> dataSources = request.Context.DataSources;

            if (!(request.Widget.DataSpec is TabularDataSpec))
            {
                errorHandler(new ReportPlusError("Widget is not TabularDataSpec"));
                return task;
            }

            // ApplyDataModel hands back the tabular spec to use, and everything below runs inside
            // its callback, after the data model has been applied.
            ApplyDataModel(context, request.Context, (TabularDataSpec)request.Widget.DataSpec, (TabularDataSpec tabularDataSpec) =>
            {
                // Binding fields are gathered from the request before any provider lookup, so they
                // are ready for the field data request below.
                List<Field> fields = Engine.BindingSupport.GetBindingFields(request);

                // Binding parameters are applied to the widget's data source item only when it
                // wraps a resource item whose data source uses the REST provider key.
                if (tabularDataSpec.DataSourceItem.ResourceItem != null)
                {
                    BaseDataSource rDS = DashboardModelUtils.GetDataSourceFromList(tabularDataSpec.DataSourceItem.ResourceItem, dataSources);
                    if (rDS != null && rDS.Provider == ProviderKeys.RESTProviderKey)
                    {
                        Engine.BindingSupport.ApplyBindingParameters(context, request, tabularDataSpec.DataSourceItem);
                    }
                }

                BaseDataSource ds = DashboardModelUtils.GetDataSourceFromList(tabularDataSpec.DataSourceItem, dataSources);
                if (ds == null)
                {
                    errorHandler(new ReportPlusError("Data Source not found: " + tabularDataSpec.DataSourceItem.DataSourceId));
                    return;
                }

                string providerKey = ds.Provider;
                IDataProvider dataProvider = context.GetDataProvider(providerKey);
                if (dataProvider == null)
                {
                    errorHandler(new ReportPlusError("No data provider found: " + providerKey));
                    return;
                }
                else if (!(dataProvider is ITableDataProvider))
                {
                    errorHandler(new ReportPlusError("DataProvider is not a table provider"));
                    return;
                }

                ITableDataProvider provider = (ITableDataProvider)dataProvider;
                // Bundles the context, widget id, data source, spec, provider, cache settings and
                // binding fields into one request, then copies the quick-filter flag, field name
                // and search term from the original request.
                TabularDataServiceFieldDataRequest tdsRequest = new TabularDataServiceFieldDataRequest(request.Context, request.WidgetId, ds, tabularDataSpec, provider, request.CacheSettings, fields, request);
                tdsRequest.IsQuickFilter = request.IsQuickFilter;
                tdsRequest.FieldName = request.FieldName;
                tdsRequest.SearchTerm = request.SearchTerm;

                // If task was cancelled before this callback ran, no field data request starts;
                // otherwise the call is attached as task's InternalTask.
                if (!task.IsCancelled)
                {
                    task.InternalTask = this.tabularService.GetFieldData(context, tdsRequest, handler, errorHandler);
                }
            }, errorHandler);

            return task;
        }

        public bool SupportsUrlBinding(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (IsRemoteAgentRequest(context, request))
            {
                return context.OnPremService.SendRequest(context, AgentRequest.VerifyConnection, request, _ =>
                {
                    handler();
                }, errorHandler);
            }

            BaseDataSource ds = request.DataSource;
            // A data source with no Provider fails before any provider lookup.
            if (ds.Provider == null)
            {
                errorHandler(new ReportPlusError("No providerId specified in the data source"));
                return new TaskHandle();
            }

            // Data providers are tried first and resource providers second. The not-found error is
            // reported only when both are missing, with context.IsSDK passed in to build it.
            IProviderBase provider = context.GetDataProvider(ds.Provider);
            if (provider == null)
            {
                provider = context.GetResourceProvider(ds.Provider);
                if (provider == null)
                {
                    errorHandler(ReportPlusError.CreateProviderNotFoundError(ds, context.IsSDK));
                    return new TaskHandle();
                }
            }

            return provider.VerifyConnection(context, request, handler, errorHandler);
        }

        /// <summary>
        /// Returns null after reporting through errorHandler when no data source matches the item,
        /// so callers must check for null.
        /// </summary>
        public static IMetadataProvider GetMetadataProvider(IDataLayerContext context, List<BaseDataSource> dataSources, BaseDataSourceItem dsItem, DataLayerErrorBlock errorHandler)
        {
            BaseDataSource ds = DashboardModelUtils.GetDataSourceFromList(dsItem, dataSources);
            if (ds == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + dsItem.DataSourceId));
                return null;
            }
            return DataLayerService.GetMetadataProvider(context, ds.Provider);
        }

        public TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (IsRemoteAgentRequest(context, request))
            {
                return context.OnPremService.SendRequest(context, AgentRequest.GetChildren, request, (resp) =>
                {
                    handler(MetadataItem.ListFromJson((CPList)resp));
                }, errorHandler);
            }
            // The local path uses the provider of the parent item's data source, and the
            // provider's results and errors are forwarded through wrapper delegates.
            IMetadataProvider provider = DataLayerService.GetMetadataProvider(context, request.ParentItem.DataSource.Provider);
            provider.GetChildren(context, request,
                new DataLayerMetadataItemListSuccessBlock((dataResult) =>
                {
                    handler(dataResult);
                }),
                new DataLayerErrorBlock((error) =>
                {
                    errorHandler(error);
                })
            );
            return new TaskHandle();
        }

        public TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (IsRemoteAgentRequest(context, request))
            {
                // Remote replies are CPLists that are converted into property descriptors; the
                // local path asks the metadata provider for request.DataSource.
                return context.OnPremService.SendRequest(context, AgentRequest.GetParameters, request, (obj) =>
                {
                    handler(ProviderMetadata.PropertyDescriptorListFromJson((CPList)obj));
                }, errorHandler);
            }

            IMetadataProvider provider = DataLayerService.GetMetadataProvider(context, request.DataSource.Provider);
            return provider.GetParameters(context, request, handler, errorHandler);
        }

        public TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (IsRemoteAgentRequest(context, request))
            {
                // Works like GetParameters, except the remote reply is converted into value
                // descriptors.
                return context.OnPremService.SendRequest(context, AgentRequest.GetParameterValues, request, (obj) =>
                {
                    handler(ProviderMetadata.ValueDescriptorListFromJson((CPList)obj));
                }, errorHandler);
            }

            IMetadataProvider provider = DataLayerService.GetMetadataProvider(context, request.DataSource.Provider);
            return provider.GetParameterValues(context, request, handler, errorHandler);
        }

        public void GetEditorExpressionInfo(string expression, Field currentField, CPList fields, CPList variables, List<string> availableFunctions, DataLayerObjectSuccessBlock resultBlock, DataLayerErrorBlock errorBlock)
        {
            // Labels typed in the editor are replaced with internal field names (the true
            // argument) before typing. GetEditorExpression passes false to convert back the other
            // way.
            string internalExpression = ExprEvaluator.ReplaceFieldLabels(expression, fields, true);
            GetExpressionResultType(internalExpression, currentField, fields, variables, availableFunctions, (object o) =>
            {
                EditorExpressionInfo info = new EditorExpressionInfo();
                info.InternalExpression = internalExpression;
                // The evaluated result is cast to DashboardDataType and returned alongside the
                // internal expression it was computed from.
                info.ResultType = (DashboardDataType)o;
                resultBlock(info);
            }, errorBlock);
        }

        public string GetEditorExpression(string internalExpression, CPList fields)
        {
            return ExprEvaluator.ReplaceFieldLabels(internalExpression, fields, false);
        }

        public void GetExpressionResultType(string expression, CPList fieldList, CPList globalVariablesList, List<string> availableFunctions, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // With no current field, the circular reference check is skipped and only the result
            // type is evaluated.
            GetExpressionResultType(expression, null, fieldList, globalVariablesList, availableFunctions, handler, errorHandler);
        }

        public void GetExpressionResultType(string expression, Field currentField, CPList fieldList, CPList globalVariablesList, List<string> availableFunctions, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The evaluator returns an RPObjectResult; a non-null Error goes to errorHandler,
            // otherwise Result goes to handler.
            ObjectBlock processResultBlock = (object result) =>
            {
                RPObjectResult r = (RPObjectResult)result;
                if (r.Error == null)
                {
                    handler(r.Result);
                }
                else
                {
                    errorHandler(r.Error);
                }
            };
            // calculated field
            if (currentField != null)
            {
                // For a calculated field, evaluation runs only after the cycle check passes. A
                // cycle or a parse error is reported through errorHandler, and the type is never
                // evaluated.
                ValidateCircularReferencesOnExpression(expression, currentField, fieldList,
                    delegate()
                    {
                        processResultBlock(ExprEvaluator.EvaluateExpressionResultType(expression, fieldList, globalVariablesList, availableFunctions));
                    }, errorHandler);
            }
            else
            {
                processResultBlock(ExprEvaluator.EvaluateExpressionResultType(expression, fieldList, globalVariablesList, availableFunctions)); // regular widget field
            }
        }

        public CPList GetExpressionFunctions()
        {
            // A new factory is created on each call and asked for its function descriptors.
            ExprFunctionFactory factory = new ExprFunctionFactory();
            return factory.GetFunctionDescriptors();
        }

        public ReportPlusError ValidateExpression(string expression)
        {
            // A null or empty expression counts as valid and returns null; otherwise the method
            // returns whatever Error the parse result holds.
            if (expression != null && expression.Length > 0)
            {
                return ExpressionParser.Parse(expression).Error;
            }
            return null;
        }

        /// <summary>
        /// Checks if the referenced columns on the expression case creates circular references
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="currentField"></param>
        /// <param name="fields"></param>
        private void ValidateCircularReferencesOnExpression(string expression, Field currentField, CPList fields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Graph nodes are calculated field names, and mapping records which names are
            // calculated so that only references to them become edges.
            DirectedGraph graph = new DirectedGraph();
            List<Field> calculatedFields = new List<Field>();
            Dictionary<string, object> mapping = new Dictionary<string, object>();

            if (currentField != null)
            {
                // The current field is cloned and given the candidate expression, so the check
                // sees the edited expression without changing the caller's field.
                Field tempField = (Field)CloneUtils.CloneObject(currentField);
                tempField.Expression = expression;
                graph.AddNode(tempField.FieldName);
                calculatedFields.Add(tempField);
                mapping[tempField.FieldName] = tempField;
            }
            // Only fields with IsCalculated join the graph, because plain columns have no
            // expression and cannot close a cycle.
            int size = fields == null ? 0 : fields.Count;
            for (int i = 0; i < size; i++)
            {
                Field field = (Field)fields[i];
                if (field.IsCalculated)
                {
                    graph.AddNode(field.FieldName);
                    calculatedFields.Add(field);
                    mapping[field.FieldName] = field;
                }
            }

            size = calculatedFields == null ? 0 : calculatedFields.Count;
            for (int i = 0; i < size; i++)
            {
                Field field = calculatedFields[i];
                // Edges run from a field to each calculated field its expression references, and
                // references to non-calculated columns are ignored. The clone's edges are added
                // only when it reports IsCalculated.
                if (field.IsCalculated)
                {
                    List<string> fieldNames = ExpressionParser.GetReferencedColumns(field.Expression, delegate(ReportPlusError parseError)
                    {
                        errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, "Parsing failed for field " + field.FieldName + " (" + field.Expression + "), parsing failed: " + parseError.ErrorMessage, parseError.NativeError));

                    });
                    // A null list means parsing failed. The delegate above has already reported
                    // that failure, and handler is not called.
                    if (fieldNames == null)
                    {
                        // just give up if there are parse errors
                        return;
                    }
                    foreach (string fieldName in fieldNames)
                    {
                        if (mapping.ContainsKey(fieldName))
                        {
                            graph.AddEdge(field.FieldName, fieldName);
                        }
                    }
                }
            }

            List<string> cycle = new List<string>();
            List<string> nextFieldLoaded = new List<string>();
            // Example: A = [B] + 1 and B = [A] * 2 add the edges A to B and B to A, so
            // AnalyzeDependencies returns false and the error lists nextFieldLoaded. C = [A] alone
            // adds only C to A and passes.
            if (!graph.AnalyzeDependencies(cycle, nextFieldLoaded))
            {
                errorHandler(new ReportPlusError("Circular reference found: " + EngineUtility.StringListToString(nextFieldLoaded)));
                return;
            }

            handler();
        }

        public TaskHandle GetDataModelMeasures(IDataLayerContext context, ProviderSchemaRequest request, DataLayerFieldsSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Without a data model provider the result is an empty list, not an error.
            IRVDataModelProvider dataModelProvider = GetDataModelProvider(context);
            if (dataModelProvider == null)
            {
                handler(new List<Field>());
                return new TaskHandle();
            }

            // Each measure becomes a Number field named after it, with its Description placed in
            // new field metadata. A null measure list yields an empty list, and a faulted task
            // reports its inner exception.
            dataModelProvider.GetMeasuresAsync(GetRVDataSourceItem(request.RequestContext, request.DataSourceItem), GetRequestContextV2(request.RequestContext)).ContinueWith(task =>
             {
                 if (task.IsFaulted)
                 {
                     errorHandler(ReportPlusError.CreateError(task.Exception.InnerException));
                     return;
                 }
                 List<RVDataModelMeasure> measures = task.Result;
                 List<Field> fields;
                 if (measures != null)
                 {
                     fields = measures.ConvertAll<Field>((m) =>
                     {
                         Field field = new Field(m.Name, DashboardDataType.Number);
                         field.Metadata = new FieldMetadata();
                         field.Metadata.Description = m.Description;
                         return field;
                     });
                 }
                 else
                 {
                     fields = new List<Field>();
                 }
                 handler(fields);
             });
            return new TaskHandle();
        }
    }
}
