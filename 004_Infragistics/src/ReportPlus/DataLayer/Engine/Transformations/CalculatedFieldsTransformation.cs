using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    /// <summary>
    /// Adds formula columns to a dataset: resolves calculated-field types in dependency order,
    /// computes aggregate subexpressions through database queries, fills every row and caches the
    /// resulting dataset.
    /// </summary>
    public class CalculatedFieldsTransformation : IDatasetTransformation
    {
        private readonly List<Field> calculatedFields;

        // topologically sorted dependency list: no item will use a reference that has not been evaluated before
        private readonly List<Field> sortedCalculatedFields;
        
        public string TransformationName { get { return "CalculatedFieldsTransformation"; } }

        /// <summary>
        /// sortedCalculatedFields is expected to be the output of SortCalculatedFields over
        /// calculatedFields; type inference and evaluation both walk it in order.
        /// </summary>
        public CalculatedFieldsTransformation(List<Field> calculatedFields, List<Field> sortedCalculatedFields)
        {
            this.calculatedFields = calculatedFields;
            this.sortedCalculatedFields = sortedCalculatedFields;
        }

        public Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, 
            TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var task = new Api.TaskHandle();

            // The cache key covers the calculated fields and the paging window, so two requests
            // that differ only in page size or start index never share a cached calculated
            // dataset.
            CacheKeyGenerator.GetCacheKeyWithFilters(
                    context, 
                    request.RequestContext, 
                    request.DataSource, 
                    request.DataSpec.DataSourceItem, 
                    request.RequestContext.DataSources,
                    calculatedFields, 
                    null, 
                    true,
                    false, 
                    request.MaxRows,
                    request.WidgetRequest?.PagingPageSize,
                    request.WidgetRequest?.PagingStartIndex,
                    (cacheKey, resourceLastModified) => {
                        request.RequestContext.ExecutionInfo.AddLogEntry("calculationsCacheKey", cacheKey);

                        // Stored before the transform runs so that the cache lookup and the later
                        // store both see the source's last-modified time.
                        request.CacheSettings.ResourceLastModified = resourceLastModified;

                        // even though we've used the lookup key in the request for the data, the resulting
                        // dataset will have a different query that is more specific and will reflect only
                        // the columns/windowing of that transformation. So when we cache it, use the cached
                        // dataset's cache key as part of the key so that it can be used to look up that more
                        // specific dataset from cache from request #2
                        var key = transformDataset.Dataset.CacheKey + cacheKey;

                        // The inner task is assigned only once the key callback fires, so the
                        // returned handle can be handed back before any work has started.
                        task.InternalTask = 
                            Transform(
                                context,
                                request, 
                                transformDataset,
                                key,
                                handler,
                                errorHandler);
                    },
                    errorHandler);

            return task;
        }

        public List<string> GetSelectClause(IDataLayerContext context, DatasetMetadata metadata, BaseSqlQueryGenerator queryGenerator, 
            Dictionary<string, object> globalVariablesContext, DataLayerErrorBlock errorHandler)
        {
            List<TableSchemaColumn> outputSchema = GetOutputSchema(metadata, calculatedFields,  sortedCalculatedFields, globalVariablesContext);
            var calculationLoader = new CalculatedFieldsDataLoader(
                context, null, null, outputSchema, sortedCalculatedFields, globalVariablesContext);
            return calculationLoader.GetSelectClause(context, queryGenerator, errorHandler);
        }

        /// <summary>
        /// Always answers through the handler; null means either that the cache was skipped or that
        /// no entry was found, and both lead to a fresh calculation.
        /// </summary>
        static void GetCachedDataset(IDataLayerContext context, TabularDataServiceRequest request, string cacheKey,
            DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (request.CacheSettings.SkipCache || request.CacheSettings.SkipDatasetCache)
            {
                handler.Invoke(null);
                return;
            }

            context.Cache.DatasetCache.GetCachedDataset(cacheKey, request.CacheSettings.NotOlderThan, request.RequestContext.ExecutionInfo,
                cachedDataset =>
                {
                    if (cachedDataset != null)
                    {
                        request.RequestContext.ExecutionInfo.CalculatedDatasetCacheHit = true;
                    }

                    handler.Invoke(cachedDataset);
                }, errorHandler);
        }

        /// <summary>
        /// Runs as a unique operation keyed by "calcdataset:" plus the cache key, so concurrent
        /// requests for the same calculation share a single computation instead of each building
        /// the dataset.
        /// </summary>
        Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, 
            TransformDataset transformDataset, string cacheKey, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var startTime = NativeDataLayerUtility.GetCurrentTime();

            return TaskExecutionUtility.Instance.Execute(context.TaskExecutor, "calcdataset:" + cacheKey,
                (cacheCallback, runningUniqueOperation) =>
                {
                    GetCachedDataset(context, request, cacheKey, cachedTabularData =>
                    {
                        // A cache hit while running as the unique operation means another caller
                        // finished the same dataset first; it is counted separately from ordinary
                        // hits.
                        if (runningUniqueOperation && cachedTabularData != null) {
                            request.RequestContext.ExecutionInfo.AddMetric("CalculatedDataset_cacheHitInUniqueOperation", 1);
                        }

                        cacheCallback.Invoke(cachedTabularData);

                    }, e =>
                    {
                        cacheCallback.Invoke(e);
                    });
                },
                (finishBlock) =>
                {
                    // Measures the time from the start of Transform to the moment this caller
                    // actually begins computing, which includes any wait behind another caller.
                    request.RequestContext.ExecutionInfo.AddMetric("CalculatedDatasetWait", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));

                    CalculateFields(context, request.RequestContext, cacheKey, transformDataset,
                        tDataset =>
                        {
                            finishBlock.Invoke(true, tDataset);
                        },
                        e =>
                        {
                            finishBlock.Invoke(false, e);
                        });                    
                },
                (o, ownsResult) =>
                {
                    // A caller that does not own the shared result gets a new wrapper with null
                    // transposed fields, so it never mutates the owner's TransformDataset.
                    if (ownsResult)
                    {
                        handler.Invoke(o);
                    }
                    else
                    {
                        handler.Invoke(new TransformDataset(((TransformDataset)o).Dataset, null));
                    }
                }, o =>
                {
                    errorHandler.Invoke((ReportPlusError)o);
                }
            );
        }

        /// <summary>
        /// Order matters: aggregations must be resolved and stored as runtime values before rows
        /// are copied, because each row's evaluation reads those values.
        /// </summary>
        void CalculateFields(IDataLayerContext context, RequestContext requestContext, string cacheKey, TransformDataset transformDataset,
            DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            Dictionary<string, object> globalVariablesContext = GlobalVariablesContextWithUserTimeZone(requestContext);

            List<TableSchemaColumn> outputSchema = GetOutputSchema(transformDataset.Dataset.GetMetadata(), calculatedFields, sortedCalculatedFields, globalVariablesContext);

            // Transposed fields list the original columns first; the calculated columns appended
            // to the schema must be added to them as well, or they would be lost after
            // transposition.
            if (transformDataset.TransposedFields != null)
            {
                AddCalcFieldsToTransposedFields(outputSchema, transformDataset);
            }

            // Need to get a new data loader and the schema in the order they are in in the query
            // there we can add the fields the calculations need and remove extra input fields that should not be
            // emitted
            IDataLoader dbLoader = context.Dataset.GetNewDataLoader(false, true, requestContext.UserContext);

            IDataRow row = dbLoader.Prepare(outputSchema, context, errorHandler);
            // A null row means Prepare has already reported its error, so returning without
            // calling a handler avoids reporting it twice.
            if (row == null)
            {
                return;
            }

            var calculationLoader = new CalculatedFieldsDataLoader(context, row, dbLoader, outputSchema, sortedCalculatedFields, globalVariablesContext);

            calculationLoader.CalculateAggregations(
                context,
                requestContext,
                transformDataset,
                null,
                0,
                new DataLayerSuccessBlock(() => {
                    transformDataset.Dataset.CopyToLoader(context, requestContext, calculationLoader,
                        new DataLayerSuccessBlock(() =>
                        {
                            // get the in memory dataset from the dbLoader
                            IDataset dataset = dbLoader.GetDataset();

                            context.Cache.DatasetCache.AddDataset(cacheKey, dataset,
                                cachedDataset =>
                                {
                                    // Hands back whatever the cache returns rather than the
                                    // dataset just built, so every caller receives the cached
                                    // instance.
                                    handler.Invoke(new TransformDataset(((TransformDataset) cachedDataset).Dataset, transformDataset.TransposedFields));
                                },
                                errorHandler);
                        }),
                        errorHandler);
                }),
                errorHandler);
        }

        // in order to allow calcfield expressions to reference the _userTimeZone global variable we have
        // to put it together with any other context variables
        static Dictionary<string, object> GlobalVariablesContextWithUserTimeZone(RequestContext requestContext)
        {
            // Only dashboard requests carry global variables; for any other request context
            // expressions get no global context at all.
            if (requestContext is DashboardContext)
            {
                Dictionary<string, object> context = ((DashboardContext) requestContext).GlobalVariablesContext;

                if (requestContext.UserTimeZone != null) {
                    // This writes into the dashboard context's own dictionary, so _userTimeZone
                    // remains in it after this request finishes.
                    context["_userTimeZone"] = requestContext.UserTimeZone;
                }

                return context;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Output schema is the source columns followed by the calculated fields in their declared
        /// (unsorted) order. String is only a placeholder type; FixTypeForCalculatedFields replaces
        /// it.
        /// </summary>
        static List<TableSchemaColumn> GetOutputSchema(DatasetMetadata metadata, List<Field> calculatedFields, List<Field> sortedCalculatedFields,
            Dictionary<string, Object> globalVariablesContext)
        {
            List<TableSchemaColumn> schema = DatasetMetadata.GetSchemaFromDatasetFields(metadata.Fields);
            foreach (Field calc in calculatedFields)
            {
                // The label falls back to the field name when no label is set.
                schema.Add(new TableSchemaColumn(calc.FieldName, calc.FieldLabel == null ? calc.FieldName : calc.FieldLabel, DashboardDataType.String));
            }

            FixTypeForCalculatedFields(schema, sortedCalculatedFields, globalVariablesContext);

            return schema;
        }

        static void FixTypeForCalculatedFields(List<TableSchemaColumn> schema, List<Field> sortedCalculatedFields,
            Dictionary<string, object> globalVariablesContext)
        {
            // keep a map of name to types including calculated fields
            Dictionary<string, object> types = new Dictionary<string, object>();

            // start with the types from the metadata first
            foreach (TableSchemaColumn ftype in schema)
            {
                types[ftype.Name] = ftype.Type;
            }

            // evaluate calculated fields in dependency order and evaluate each
            foreach (Field calcField in sortedCalculatedFields)
            {
                // Because the list is topologically sorted, any calculated field this expression
                // references already has its inferred type in the map, not the String placeholder.
                DashboardDataType fieldType = ExprEvaluator.GetResultType(calcField.Expression, types, globalVariablesContext);
                calcField.FieldType = fieldType;
                types[calcField.FieldName] = fieldType;
            }

            // transfer types for calculated fields as per expression evaluation
            foreach (var field in schema)
            {
                // Every schema name has an entry in the map, so this lookup cannot miss; source
                // columns simply keep their original type.
                field.Type = (DashboardDataType) types[field.Name];
            }
        }

        static void AddCalcFieldsToTransposedFields(List<TableSchemaColumn> outputSchema, TransformDataset transformDataset)
        {
            // Assumes TransposedFields already corresponds one to one with the leading source
            // columns; only the entries beyond that count are appended. For example, 5 transposed
            // fields and a 7-column schema means columns 5 and 6 are added.
            for (int i = transformDataset.TransposedFields.Count; i < outputSchema.Count; i++)
            {
                Field field = new Field();
                field.FieldName = outputSchema[i].Name;
                field.FieldLabel = outputSchema[i].Label;
                field.FieldType = outputSchema[i].Type;
                transformDataset.TransposedFields.Add(field);
            }
        }

        /// <summary>
        /// Builds a graph whose edges point from each calculated field to the calculated fields it
        /// references, and returns the fields in an order where every dependency comes before its
        /// dependants. On error the handler is called and null is returned.
        /// </summary>
        public static List<Field> SortCalculatedFields(List<Field> calculatedFields, DataLayerErrorBlock errorHandler)
        {
            Dictionary<string, object> map = new Dictionary<string, object>(); // fieldname to field
            DirectedGraph graph = new DirectedGraph();
            foreach (Field calcField in calculatedFields)
            {
                graph.AddNode(calcField.FieldName);
                map[calcField.FieldName] = calcField;
            }

            Field currentField = null;
            foreach (Field calcField in calculatedFields)
            {
                currentField = calcField;

                // for each field, parse the expression to find out which columns it references
                List<string> references = ExpressionParser.GetReferencedColumns(currentField.Expression, 
                    parseError =>
                {
                    // currentField is captured by the lambda; the parse callback runs
                    // synchronously within GetReferencedColumns, so it still names the field that
                    // failed to parse.
                    errorHandler.Invoke(new ReportPlusError(ReportPlusErrorCode.Other, "Parsing failed for field " + currentField.FieldName +
                        " (" + currentField.Expression + "), parsing failed: " + parseError.ErrorMessage, parseError.NativeError));
                });

                if (references == null)
                {
                    return null;
                }

                // for each reference, determine if the reference is itself a calculated field
                // if so add a dependency edge from the current node to that reference
                foreach (string dependency in references)
                {
                    // References to ordinary dataset columns add no edge; only references to other
                    // calculated fields create an ordering constraint.
                    if (map.ContainsKey(dependency))
                    {
                        // there is a dependency, add an edge
                        graph.AddEdge(currentField.FieldName, dependency);
                    }
                }
            }

            var cycle = new List<string>();
            var invalidRefs = new List<string>();

            // check for cycles and invalid references
            if (!graph.AnalyzeDependencies(cycle, invalidRefs))
            {
                // Cycles and invalid references are both reported through this single message,
                // which lists only the invalid references.
                errorHandler.Invoke(new ReportPlusError("Invalid references found: " + EngineUtility.StringListToString(invalidRefs)));
                return null;
            }

            // order the calc field references in evaluation order
            List<Field> orderedFieldRefs = new List<Field>();
            // Despite its name, on success the cycle list holds the evaluation order produced by
            // AnalyzeDependencies.
            foreach (string refName in cycle)
            {
                // get the reference and return it in the list
                orderedFieldRefs.Add((Field) map[refName]);
            }

            // topologically sorted references must be computed in this order so that all the references are
            // computed before the referencing expression is computed
            return orderedFieldRefs;
        }
    }
}
