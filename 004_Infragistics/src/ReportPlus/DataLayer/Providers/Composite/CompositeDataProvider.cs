/*
 * Loads a composite data source by parsing its join expression into a CQL select statement and
 * then fetching each table alias it names as a separate widget dataset. The fetches run one at a
 * time through RunAllRequests. Each one starts only after the previous one reports success. Every
 * result is stored in dataSetsByTable, and in-memory results are first copied into a
 * database-backed loader. When the last alias arrives, the finish block reads that same dictionary
 * to build the output schema. It then turns the statement into SQL and runs it against new dataset
 * storage, which fills the caller's loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite
{
    public class CompositeDataProvider : BaseDataProvider
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("CompositeDataProvider");

        public override string ProviderKey
        {
            get
            {
                return ProviderKeys.CompositeProviderKey;
            }
        }

        public CompositeDataProvider()
        {
        }

        public override string GetProviderId()
        {
            return CompositeMetadataProvider.CompositeProviderId;
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return new CompositeMetadataProvider();
        }

        public override void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context,
            IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem,
            DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Reports success with a null key instead of an error, so composite sources produce no
            // authentication cache key.
            handler.Invoke(null);
        }

        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The request must carry a CompositeDataSource; any other source type makes this cast
            // throw.
            var cds = (CompositeDataSource)request.DataSource;

            var cqlSelectStmt = ParseCQL(cds.JoinExpression, errorHandler);
            // ParseCQL has already passed the parse error to errorHandler, so an empty handle is
            // returned and no component loading starts.
            if(cqlSelectStmt == null)
            {
                return new TaskHandle();
            }
            
            // Maps each DataSetItem by its alias so the request block can find the spec for the
            // alias it is given.
            var dataSetSpecsByTable = DatasetSpecsByTableAlias(cds);
            // Written by the request block as each component finishes and read by the finish
            // block, keyed by DataSetItem alias.
            var dataSetsByTable = new Dictionary<string, object>();
            

            CPList parameters = CqlComponentFinder.FindComponents(cqlSelectStmt);
            // Called once per alias by RunRequests, and it must call osBlock for the chain to move
            // on to the next alias.
            DataLayerAsyncRequestBlock block = delegate (object parameter, DataLayerObjectSuccessBlock osBlock, DataLayerErrorBlock errHandler) {
                var alias = (string)parameter;
                // An alias in the expression that has no matching DataSetItem throws
                // KeyNotFoundException here.
                var dataSpec = (DataSetItem)dataSetSpecsByTable[alias];
                var widget = new Widget();
                // we have to hide GrandTotals, the dataset will be loaded into a db, GrandTotals will break group by queries
                widget.DataSpec = HideGrandTotals(dataSpec.DataSpec);
                widget.Id = NativeDataLayerUtility.NewUuid();

                var wdContext = new WidgetContext();
                wdContext.UserTimeZone = request.RequestContext.UserTimeZone;
                wdContext.UserLanguage = request.RequestContext.UserLanguage;
                wdContext.DataSources = request.RequestContext.DataSources;
                wdContext.ProgressMonitor = request.RequestContext.ProgressMonitor;
                wdContext.CopyFromContext(request.RequestContext);
                                
                var wdRequest = new WidgetDataRequest(widget, wdContext, request.CacheSettings);
                context.DataLayerService.GetWidgetDataset(context, wdRequest, delegate(object result)
                {
                    var tr = (Engine.TransformDataset)result;
                    var ds = tr.Dataset;
                    // The CQL query runs inside dataset storage, so in-memory results are copied
                    // into a new database loader first; other datasets are stored as they are.
                    if (ds is IInMemoryDataset)
                    {
                        var dbLoader = context.Dataset.GetNewDataLoader(false, false, request.RequestContext.UserContext);
                        ((IInMemoryDataset)ds).CopyToLoader(context, request.RequestContext, dbLoader, delegate() {
                            var dataset = dbLoader.GetDataset();
                            dataSetsByTable[dataSpec.Alias] = dataset;
                            
                            // The alias itself is the success value, so the list passed to finish
                            // holds the aliases in request order.
                            osBlock(dataSpec.Alias);
                        }, errorHandler);
                    }
                    else
                    {
                        dataSetsByTable[dataSpec.Alias] = ds;
                        osBlock(dataSpec.Alias);
                    }
                }, errorHandler);
            };

            // Runs once, after the last alias has been stored; result is the list collected by
            // RunRequests.
            DataLayerListSuccessBlock finish = delegate(CPList result)
            {
                var schema = GetSchemaFromCQLStatement(cqlSelectStmt, dataSetsByTable);
                var dbStorage = context.Dataset.GetNewDatasetStorage(schema, false, request.RequestContext.UserContext, errorHandler);
                logger.Debug("Got new dataset storage with path: {}", dbStorage.Path);
                var queryGenerator = dbStorage.GetQueryGenerator();
                var queryResult = queryGenerator.GenerateQuery(context, cqlSelectStmt, errorHandler);
                // When GenerateQuery yields null, nothing more runs and handler is never called.
                if(queryResult != null)
                {
                    var query = (SqlQuery)queryResult;
                    // loader.Prepare is evaluated with the schema before RunCqlLoaderQuery starts,
                    // so the output loader is prepared for the projected columns first.
                    dbStorage.RunCqlLoaderQuery(request.RequestContext, query.Query, query.ResultFields, loader, loader.Prepare(schema, context, errorHandler), 
                        result, dataSetsByTable, handler, errorHandler);
                }
            };

            return RunAllRequests(context, block,
                parameters,
                finish, errorHandler
            );

        }

        /// <summary>
        /// Sets HideGrandTotalRow on a spec constructed from the given one, not on the
        /// DataSetItem's own spec object; any spec that is not tabular must be an XmlaDataSpec or
        /// the cast throws.
        /// </summary>
        private DataSpec HideGrandTotals(DataSpec spec)
        {
            if(spec is TabularDataSpec)
            {
                var tabSpec = new TabularDataSpec((TabularDataSpec)spec);
                if (tabSpec.SummarizationSpec != null)
                {
                    tabSpec.SummarizationSpec.HideGrandTotalRow = true;
                }
                return tabSpec;
            }
            return new XmlaDataSpec((XmlaDataSpec)spec);
        }
        
        /// <summary>
        /// With duplicate aliases the later item overwrites the earlier one, so items A, B, A leave
        /// the map holding B and the second A.
        /// </summary>
        private Dictionary<string, object> DatasetSpecsByTableAlias(CompositeDataSource ds)
        {
            // suppose that aliases are uniquenes
            var dataSetDataSourceMap = new Dictionary<string, object>();
            for(int i=0;i<ds.DataSetItems.Count;i++)
            {
                var item = ds.DataSetItems[i];
                dataSetDataSourceMap[item.Alias] = item;
            }
            return dataSetDataSourceMap;
        }

        /// <summary>
        /// Uses only the projection of the last union member, and each projected column must be a
        /// table attribute with an alias. The column name is the attribute alias, and the type
        /// comes from the field found in that table's dataset. The label is qualified with the
        /// table alias when the field has a label: alias "orders" and label "Amount" give
        /// "orders.Amount". A field without a label falls back to its bare name.
        /// </summary>
        private List<TableSchemaColumn> GetSchemaFromCQLStatement(CqlSelectStatementNode cqlStatement, Dictionary<string, object> dataSetsByTable)
        {
            var projection = ((CqlSelectCoreNode)cqlStatement.Unions[cqlStatement.Unions.Count - 1]).Projection;
            var result = new List<TableSchemaColumn>();
            for (int i = 0; i < projection.Columns.Count; i++)
            {
                var node = (CqlTableAttributeAliasNode)projection.Columns[i];

                var dataset = (IDataset)dataSetsByTable[node.TableAttribute.TableAlias.Alias];
                var field = dataset.GetMetadata().GetFieldWithName(node.TableAttribute.Attribute);
                
                // qualified names are more consistence
                string label = field.Label != null ? node.TableAttribute.TableAlias.Alias + "." + field.Label : field.Name;
                var column = new TableSchemaColumn(node.AttributeAlias, label, field.Type);                
                result.Add(column);
            }

            return result;
        }

        public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request, IDataLoader dataLoader, DataLayerSuccessBlock handler,
                                                      DataLayerErrorBlock errorHandler)
        {
            // Reports the error and returns at once; handler is never called.
            errorHandler(new ReportPlusError("Not implemented"));
            return new TaskHandle();
        }

        /// <summary>
        /// Returns null after calling errorBlock when parsing fails; otherwise evaluates the parsed
        /// nodes and expects a select statement node back.
        /// </summary>
        private CqlSelectStatementNode ParseCQL(String cqlStatement, DataLayerErrorBlock errorBlock)
        {
            var cqlExpr = CqlExprParser.Parse(cqlStatement);

            if (cqlExpr.Error != null)
            {
                errorBlock(cqlExpr.Error);
                return null;
            }
            var cqlEvaluator = new CqlEvaluator(new CqlEvaluationContext(), cqlExpr.Nodes);
            return (CqlSelectStatementNode)cqlEvaluator.Evaluate();
        }

        /// <summary>
        /// Composite sources reject filters, column selection and distinct queries alike; each of
        /// these checks returns false.
        /// </summary>
        public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return false;
        }

        public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public override bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            return false;
        }

        public override bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        /// <summary>
        /// There is nothing to connect to, so success is reported synchronously before the handle
        /// is returned.
        /// </summary>
        public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler();
            return new TaskHandle();
        }
        /// <summary>
        /// Wraps the request chain in an outer handle; parameters needs at least one entry, because
        /// RunRequests reads parameters[0] right away.
        /// </summary>
        public static TaskHandle RunAllRequests(IDataLayerContext context, DataLayerAsyncRequestBlock block, CPList parameters,
            DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var task = new TaskHandle();            
            task.AddInternalTask(RunRequests(context, block, parameters, 0, new CPList(), handler, errorHandler));
            return task;           
            
        }

        /// <summary>
        /// Runs block for parameters[position] on TaskExecutor, appends its result to the shared
        /// results list and recurses with position + 1. It calls handler once position + 1 equals
        /// the count. With three aliases it runs positions 0, 1 and 2, and after the third result
        /// nextPosition is 3, so handler gets all three results. Cancellation of this step's task
        /// is checked both before the block runs and when it reports back.
        /// </summary>
        private static TaskHandle RunRequests(IDataLayerContext context, DataLayerAsyncRequestBlock block, CPList parameters, int position, 
            CPList results, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var parameter = parameters[position];
            var task = new TaskHandle();
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate()
            {
                if (task.IsCancelled)
                {
                    return;
                }

                block(parameter, delegate(object result)
                {
                    if (task.IsCancelled)
                    {
                        return;
                    }
                    // WrapNull keeps a slot for a null result, so list positions stay aligned with
                    // parameter positions.
                    results.Add(NativeDataLayerUtility.WrapNull(result));
                    var nextPosition = position + 1;
                    if (nextPosition == parameters.Count)
                    {

                        handler(results);
                    }
                    else
                    {
                        RunRequests(context, block, parameters, nextPosition, results, handler, errorHandler);
                    }

                }, errorHandler);
            }), errorHandler);
            return task;
        }

    }
}
