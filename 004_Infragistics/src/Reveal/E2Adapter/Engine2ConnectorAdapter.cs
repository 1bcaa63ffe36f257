/*
 * Exposes a query-capable connector to the data layer as a data provider: it turns widget requests
 * into query trees and runs them through a chain of query steps. The constructor builds the chain
 * once from the disabilities dictionary, which lists what the connector cannot do. Rewrite steps
 * and sub-query steps are added for those gaps, and a connector-invoking step always runs last.
 * The same pass trims the function list published by the metadata provider. Data, distinct-value
 * and aggregation requests all share that one query runner, while schema and connection checks go
 * to the metadata side.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Blending;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Db;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.Reveal.E2Adapter.Sql;
using Infragistics.Reveal.Engine;
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter
{
    public class Engine2ConnectorAdapter : BaseDataProvider, ITableAggregationDataProvider, IServerSideProcessingTransformer
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("Engine2ConnectorAdapter");
        private readonly SqlMetadataProviderAdapter metadataProvider;
        /// <summary>
        /// Features the connector lacks. They drive the query steps, the sorting flag and the
        /// supported function list, and must not be null because the constructor reads them.
        /// </summary>
        private readonly CPDictionary disabilities;
        private readonly IQueryLoader queryLoader;
        private readonly SqlSchemaAdapter sqlSchemaAdapter;
        /// <summary>
        /// Built once from CreateQuerySteps and shared by every load, distinct-value and
        /// aggregation request.
        /// </summary>
        private readonly Engine2AdapterQueryRunner queryRunner;
        /// <summary>
        /// Always set to true, so the filter and distinct checks always report support.
        /// </summary>
        private readonly bool hasQuerySupport;
        private readonly bool hasSortingSupport;
        private readonly ServerSideProcessingTransformer serverSideProcessingTransformer;
        private readonly String connectorId;
        private readonly bool supportsAnonymousAuth;

        /// <summary>
        /// Builds an adapter for a SQL connector. Disabilities start from what the dialect derives
        /// and are extended with additionalDisabilities when given. No server-side processing
        /// delegate is passed, so adapters built here report an error from
        /// TransformToServerSideProcessing, and anonymous authentication stays off.
        /// </summary>
        public static Engine2ConnectorAdapter CreateWithSqlConnector(String connectorId, SqlDialect dialect, ISqlQueryLoader sqlQueryLoader, IDatabaseMetadataProvider dbMetadataProvider, ISqlDataSourceDatabaseChecker dataSourceDatabaseChecker, Action<ProviderMetadata> setupMetadataAction, CPDictionary additionalDisabilities)
        {
            var disabilities = dialect.DeriveDisabilities();
            if (additionalDisabilities != null)
            {
                // Extra disabilities are merged into the dialect's set before the query steps are
                // built from it.
                disabilities.AddAll(additionalDisabilities);
            }

            SqlQueryLoaderAdapter queryLoader = new SqlQueryLoaderAdapter(sqlQueryLoader, dialect);
            var metadataProvider = new SqlMetadataProviderAdapter(dbMetadataProvider, dialect, connectorId, dataSourceDatabaseChecker, null, setupMetadataAction);

            return new Engine2ConnectorAdapter(metadataProvider, disabilities, queryLoader, connectorId, dbMetadataProvider, null);
        }

        public Engine2ConnectorAdapter(SqlMetadataProviderAdapter metadataProvider, CPDictionary disabilities, IQueryLoader queryLoader, String connectorId, IDatabaseMetadataProvider dbMetadataProvider, IProvideServerSideProcessingDelegate psspd, bool supportsAnonymousAuth = false)
        {
            this.metadataProvider = metadataProvider;
            this.disabilities = disabilities;
            this.queryLoader = queryLoader;
            this.connectorId = connectorId;

            // The schema adapter is only created when a database metadata provider is given.
            if (dbMetadataProvider != null)
            {
                this.sqlSchemaAdapter = new SqlSchemaAdapter(dbMetadataProvider);
            }

            this.hasQuerySupport = true;
            // Sorting is reported as supported unless the disabilities contain the Sorting key.
            this.hasSortingSupport = !disabilities.ContainsKey(Disabilities.Sorting);
            // Runs after metadataProvider, disabilities and queryLoader are assigned, because
            // CreateQuerySteps reads all three and sets the metadata provider's supported
            // functions.
            this.queryRunner = new Engine2AdapterQueryRunner(CreateQuerySteps());
            if (psspd != null)
            {
                this.serverSideProcessingTransformer = new ServerSideProcessingTransformer(psspd);
            }

            this.supportsAnonymousAuth = supportsAnonymousAuth;
        }

        /// <summary>
        /// Builds the ordered step list for the runner. It works on a copy of the disabilities, so
        /// handled entries can be removed without touching the adapter's own dictionary. Whatever
        /// is left afterwards is logged and removed from the supported function list.
        /// </summary>
        private List<Object> CreateQuerySteps()
        {
            var result = new List<Object>();
            var remainingDisabilities = NativeDictionaryUtility.CopyDictionary(disabilities);

            // The PostSummarizationFilters disability is required, and a set without it makes
            // construction throw. When present it is removed, so it is neither logged nor
            // subtracted from the functions.
            if (!remainingDisabilities.ContainsKey(Disabilities.PostSummarizationFilters))
            {
                throw new Exception("PostSummarizationFilter transformation not yet implemented");
            }
            else
            {
                remainingDisabilities.Remove(Disabilities.PostSummarizationFilters);
            }

            foreach (QueryRewriteStep step in QueryRewriteStep.GetRewriteSteps(remainingDisabilities))
            {
                // Rewrite steps that hold no rewriters are left out of the chain.
                if (step.Rewriters.Count > 0)
                {
                    result.Add(step);
                }
            }

            // Sub-query steps follow the rewrite steps, scalar before table. Their keys are
            // removed because these steps cover those gaps.
            if (remainingDisabilities.ContainsKey(Disabilities.ScalarSubQueryForFilters))
            {
                remainingDisabilities.Remove(Disabilities.ScalarSubQueryForFilters);
                result.Add(new ScalarSubQueryStep(queryLoader));
            }

            if (remainingDisabilities.ContainsKey(Disabilities.TableSubQueryForFilters))
            {
                remainingDisabilities.Remove(Disabilities.TableSubQueryForFilters);
                result.Add(new TableSubQueryStep(queryLoader));
            }

            if (remainingDisabilities.Count > 0)
            {
                logger.Debug("Connector {} has the following disabilities: {}", connectorId, NativeDictionaryUtility.GetKeys(remainingDisabilities));
            }

            // The connector-invoking step is appended last in every case, so it receives the query
            // after all rewrites and sub-query handling.
            result.Add(new ConnectorInvokingExecutionStep(queryLoader));

            // Supported functions are computed from the disabilities still left after the
            // sub-query keys were removed.
            if (metadataProvider != null)
            {
                metadataProvider.SupportedFunctions = GetSupportedFunctions(remainingDisabilities);
            }

            return result;
        }

        /// <summary>
        /// Starts from every known function and drops any whose name appears as a key among the
        /// remaining disabilities.
        /// </summary>
        private static List<String> GetSupportedFunctions(CPDictionary remainingDisabilities)
        {
            CPList functions = NativeDataLayerUtility.CopyList(Functions.allFunctions);
            functions.RemoveAllInList(NativeDictionaryUtility.GetKeys(remainingDisabilities));
            return DataLayerUtility.ConvertNativeStringListFromCPList(functions);
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return this.metadataProvider;
        }

        public override String ProviderKey
        {
            get
            {
                return this.connectorId;
            }
        }

        protected override bool SupportAnonymousAuthentication(IDataLayerContext context, BaseDataSource ds)
        {
            return supportsAnonymousAuth;
        }

        /// <summary>
        /// A connection counts as verified when the root item can be fetched and its children
        /// listed. The children are discarded and only handler is called, while errors from the
        /// children request go to errorHandler.
        /// </summary>
        public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var rootRequest = new MetadataProviderRootRequest(request.DataSource);
            MetadataItem root = this.metadataProvider.GetRoot(context, rootRequest);
            var childrenRequest = new MetadataProviderChildrenRequest(request.DataSource, root);
            return this.metadataProvider.GetChildren(context, childrenRequest, delegate (List<MetadataItem> children) { handler(); }, errorHandler);
        }

        public override TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return this.sqlSchemaAdapter.GetSchema(context, request, handler, errorHandler);
        }

        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var selectedFields = request.SelectedFields;
            var filters = request.Filters;
            var maxRows = request.MaxRows;
            var requestContext = request.RequestContext;
            var dataSource = request.DataSource;
            var dataSourceItem = request.DataSourceItem;

            int? offset = null;
            int? count = null;
            // Paging applies only when both page size and start index are set; the page size then
            // becomes the row count and maxRows is ignored. For example, size 50 at index 100
            // gives count 50 and offset 100. Otherwise count is maxRows and no offset is used.
            if (!NativeNullableUtility.IsNullInt(request.PagingPageSize) && !NativeNullableUtility.IsNullInt(request.PagingStartIndex))
            {
                count = request.PagingPageSize;
                offset = request.PagingStartIndex;
            }
            else
            {
                count = maxRows;
            }

            return LoadData(this.queryRunner, context, requestContext, dataSource, dataSourceItem, selectedFields, filters, loader, count, offset, handler, errorHandler);
        }

        /// <summary>
        /// Converts the selected fields and filters into a query tree, prepares the loader with the
        /// column layout of the selected fields, then hands both to the runner along with a service
        /// locator created for this request.
        /// </summary>
        internal static TaskHandle LoadData(Engine2AdapterQueryRunner queryRunner, IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem,
            List<Field> selectedFields, List<Field> filters, IDataLoader loader, int? maxRows, int? offset, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Transform widget request to TableNode for query
            var queryNode = new WidgetRequestToQueryTransformer(context, requestContext, true).Transform(selectedFields, filters, maxRows, offset);

            var tableStructure = EngineUtility.TableSchemaColumnList(selectedFields);
            // prepare loader
            var tbl = loader.Prepare(tableStructure, context, errorHandler);
            // A null table from Prepare stops the load before the query runs. A fresh, empty
            // TaskHandle is returned on both paths, so it carries no link to the running query.
            if (tbl == null)
            {
                return new TaskHandle();
            }

            queryRunner.Run(context.ServiceLocatorFactory.Create(context, requestContext), dataSource, dataSourceItem, queryNode, loader, selectedFields, handler, errorHandler);

            return new TaskHandle();
        }

        /// <summary>
        /// Distinct values come from grouping on the single requested field. The request's filters
        /// are kept, and the search term and sort order are applied to that same field.
        /// </summary>
        public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Create selected fields
            var selectedFields = new List<Field>();
            var fieldData = new Field(request.FieldName, request.FieldType);
            selectedFields.Add(fieldData);

            // Apply all filters
            var filters = new List<Field>();
            filters.AddRange(request.Filters);

            // A search term becomes a Contains rule on the requested field itself, which is then
            // added to the filters.
            if (!String.IsNullOrEmpty(request.SearchTerm))
            {
                var stringFilter = new StringFilter();
                stringFilter.FilterType = DashboardFilterEnumType.FilterByRule;
                stringFilter.RuleType = DashboardStringRuleType.Contains;
                stringFilter.Value = request.SearchTerm;
                fieldData.Filter = stringFilter;
                filters.Add(fieldData);
            }
            if (request.Sort)
            {
                fieldData.Sorting = DashboardSortingType.Asc;
                // The field object may already be in the list from the search-term branch.
                // FieldListContains compares with ==, so the field is not added twice.
                if (!FieldListContains(filters, fieldData))
                {
                    filters.Add(fieldData);
                }
            }

            // A single regular row on the requested field groups the results by that field.
            var summarization = new SummarizationSpec();
            summarization.AddRegularRow(request.FieldName);
            // A null MaxRows is passed on as 0.
            Engine2AggregationDatasetStorageAdapter.RunColumnsQuery(this.queryRunner, context, request.RequestContext, loader, request.DataSource, request.DataSourceItem, selectedFields, filters, summarization,
                NativeNullableUtility.IsNullInt(request.MaxRows) ? 0 : NativeNullableUtility.UnwrapInt(request.MaxRows), handler, errorHandler);
            return new TaskHandle();
        }

        private static bool FieldListContains(List<Field> list, Field item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == (item))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return true;
        }

        public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return hasQuerySupport;
        }

        public override bool IsSortingSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return hasSortingSupport;
        }

        public override bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            return hasQuerySupport;
        }

        public override bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return hasQuerySupport;
        }

        public override bool IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Infragistics.ReportPlus.DashboardModel.SummarizationSpec summarization)
        {
            // Aggregation also requires the data source item's ServerAggregationMode property,
            // which counts as false when missing.
            return hasQuerySupport && dsItem.Properties.GetBoolValue(ProviderKeys.ServerAggregationMode, false);
        }

        /// <summary>
        /// Returns a dataset backed by storage that is built on the shared runner. The handler is
        /// called before this method returns.
        /// </summary>
        public TaskHandle GetAggregationDataset(IDataLayerContext context, ProviderDataRequest request, List<Field> sortedCalculatedFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var storage = new Engine2AggregationDatasetStorageAdapter(this.queryRunner, context, request.DataSource, request.DataSourceItem);
            var dataset = new DbDataset(storage);
            handler(dataset);
            return new TaskHandle();
        }

        /// <summary>
        /// Delegates only when a server-side processing delegate was given at construction;
        /// otherwise the error handler is called and false is returned.
        /// </summary>
        public bool TransformToServerSideProcessing(IDataLayerContext context, Widget newWidget, WidgetContext widgetContext, DataLayerErrorBlock errorHandler)
        {
            if (this.serverSideProcessingTransformer != null)
            {
                return this.serverSideProcessingTransformer.TransformToServerSideProcessing(context, newWidget, widgetContext, errorHandler);
            }

            errorHandler(new ReportPlusError("Missing server side processing transformer."));
            return false;
        }
    }
}
