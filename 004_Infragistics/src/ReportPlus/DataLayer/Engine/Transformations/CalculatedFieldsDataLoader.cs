/*
 * Adds calculated-field values to each row as it passes to another loader. The constructor parses
 * each expression once and builds one evaluator per field, in dependency order. Each evaluator
 * reads column values back from this class, by name, out of the same shared output row.
 * `AppendRow` writes each result into its mapped column and then forwards the row, so a field can
 * use the values of fields computed before it. `CalculateAggregations` must finish before rows are
 * loaded, because it stores each aggregate's query result in the evaluator contexts.
 * `GetSelectClause` instead turns every expression into SELECT text for a SQL generator.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    /// <summary>
    /// Acts as the loader that rows are copied into and as the column source its own expressions
    /// read from.
    /// </summary>
    public class CalculatedFieldsDataLoader : IDataLoader, IExprColumnDataProvider
    {
        /// <summary>
        /// Receives each row after the calculated values are written; `Finished`, `GetDataset` and
        /// `GetDatasetStats` simply forward to it.
        /// </summary>
        private readonly IDataLoader outputLoader;
        /// <summary>
        /// The single row shared by the upstream copy, which fills source columns through
        /// `Prepare`, and by `AppendRow`, which fills calculated columns; `GetColumnValue` reads
        /// from it.
        /// </summary>
        private readonly IDataRow outputRow;

        /// <summary>
        /// Index i here matches `evaluators[i]` and `mapping[i]`; referenced calculated fields come
        /// first, so their values are already in the row when needed.
        /// </summary>
        private readonly List<Field> evaluationOrderedFields;

        private readonly List<TableSchemaColumn> outputSchema;

        /// <summary>
        /// `mapping[i]` is the output-schema position that receives the value of calculated field
        /// i.
        /// </summary>
        private readonly int[] mapping;
        private readonly int calcFieldCount;
        private readonly List<object> evaluators;
        
        /// <summary>
        /// Column name to boxed int schema index, used to answer expression lookups by name.
        /// </summary>
        private readonly Dictionary<string, object> nameMapping;
        
        /// <summary>
        /// Rows appended so far; expressions also see it as the current row number.
        /// </summary>
        private int rowNumber;

        /// <summary>
        /// Uses an empty global-variable context; if sorting fails, its error is thrown as a
        /// ReportPlusException.
        /// </summary>
        public CalculatedFieldsDataLoader(IDataLayerContext context, IDataRow row, IDataLoader loader, List<Field> selectedFields)
            : this(
                context, row, loader,
                EngineUtility.TableSchemaColumnList(selectedFields),
                CalculatedFieldsDataLoader.SortedCalculatedFields(selectedFields), new Dictionary<string, object>())
        {
        }

        /// <summary>
        /// Keeps only the calculated fields and sorts them topologically; the error handler throws,
        /// so any parse, cycle or reference failure surfaces as a `ReportPlusException`.
        /// </summary>
        public static List<Field> SortedCalculatedFields(List<Field> fields)
        {
            return CalculatedFieldsTransformation.SortCalculatedFields(DashboardModelUtils.GetCalculatedFields(fields), e => throw new ReportPlusException(e));
        }

        /// <summary>
        /// Example: schema [Region, Sales, Margin] with one field Margin gives `mapping[0] = 2` and
        /// `nameMapping` {Region: 0, Sales: 1, Margin: 2}.
        /// </summary>
        public CalculatedFieldsDataLoader(IDataLayerContext context, IDataRow row, IDataLoader dbLoader, List<TableSchemaColumn> outputSchema, 
            List<Field> sortedFields, Dictionary<string, object> globalVariablesContext)
        {
            this.outputRow = row;

            this.outputLoader = dbLoader;

            this.outputSchema = outputSchema;

            this.evaluationOrderedFields = sortedFields;

            this.evaluators = new List<object>();

            // Counts only the sorted calculated fields, not the whole schema.
            calcFieldCount = evaluationOrderedFields.Count;

            mapping = new int[calcFieldCount];

            // for each column in the output schema, prepare an accessor to retrieve that value given a query row
            // pass it on to the query
            for (int i = 0; i < calcFieldCount; i++) // for each item in the schema
            {
                Field calcField = evaluationOrderedFields[i];

                // compile the expression
                ExprParsedExpression parsedExpression = ExpressionParser.Parse(calcField.Expression);
                
                // create an evaluator
                ExprEvaluationContext exprContext = new ExprEvaluationContext(this, context);

                // Global variables become visible to the expression only when a context is
                // supplied.
                if (globalVariablesContext != null) {
                    exprContext.SetRuntimeValue(ExprEvaluationContext.GlobalVariablesKey, globalVariablesContext);
                }

                // Each evaluator gets its own context, so runtime values stored later for one
                // field's aggregations stay with that field.
                ExprEvaluator evaluator = new ExprEvaluator(exprContext, parsedExpression.Nodes);
                evaluators.Add(evaluator);

                // for each column in the output schema (check each one) to find the one with the right name, then
                // set the mapping and stop loop
                int idx = 0;
                // Linear scan: the first column with the field's name wins, and if none matches
                // the entry keeps its default of 0.
                foreach (TableSchemaColumn col in outputSchema)
                {
                    if (col.Name == calcField.FieldName)
                    {
                        mapping[i] = idx;
                        break;
                    }
                    idx++;
                }
            }

            // map column name to index in the schema. This lets us subsequently look up the right value to return for 
            // any fieldname expressions
            nameMapping = new Dictionary<string, object>();
            // With a duplicate column name, the later index overwrites the earlier one.
            int n = 0;
            foreach (TableSchemaColumn col in outputSchema)
            {
                nameMapping[col.Name] = n;
                n++;
            }

            rowNumber = 0;
        }

        // ACCESS TO DWH DATASET

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            // Evaluation follows dependency order, so a field reading an earlier calculated field
            // through `GetColumnValue` gets this row's value, not the previous row's.
            for (int i = 0; i < calcFieldCount; i++) // for each item in the schema
            {
                Field calcField = evaluationOrderedFields[i];

                // evaluate using the evaluator
                ExprEvaluator evaluator = (ExprEvaluator) evaluators[i];

                // Reads the row's current column values through `GetColumnValue`, plus any
                // aggregation results stored earlier in the context.
                object o = evaluator.Evaluate();

                // transfer the value from the evaluator into the data row
                int outputRowIndex = mapping[i];
                // Converts the result to the field's declared type while storing it at the mapped
                // position.
                DataLoaderUtils.SetValue(outputRow, outputRowIndex, calcField.FieldType, o);
            }
            // The count goes up before forwarding, so a row is counted even when the inner append
            // returns false.
            rowNumber++;
            return outputLoader.AppendRow(errorHandler);
        }

        public void Flush() { }

        public int GetRowCount() { return rowNumber; }

        /// <summary>
        /// Secondary loaders are not supported: creation returns null and merging does nothing.
        /// </summary>
        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        public IDataLoader CreateSecondaryLoader()
        {
            return null;
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
        }

        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            return outputLoader.Finished(moreRows, errorHandler);
        }

        public IDataset GetDataset()
        {
            return outputLoader.GetDataset();
        }

        public DatasetStats GetDatasetStats()
        {
            return outputLoader.GetDatasetStats();
        }

        /// <summary>
        /// Ignores the requested schema and returns the row supplied at construction, so copied
        /// source values and calculated values share one row.
        /// </summary>
        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            return outputRow;
        }

        /// <summary>
        /// An unknown name yields null rather than an error.
        /// </summary>
        public object GetColumnValue(string columnName)
        {
            if (!nameMapping.ContainsKey(columnName))
            {
                return null;
            }

            int idx = (int) nameMapping[columnName];
            return outputRow.GetObjectValue(idx);
        }

        public DashboardDataType GetColumnType(string columnName)
        {
            // Has no existence check; an unknown name makes the dictionary indexer throw
            // `KeyNotFoundException`.
            int idx = (int) nameMapping[columnName];
            return this.outputSchema[idx].Type;
        }

        public IExprDataIterator GetIterator()
        {
            return null;
        }

        public int GetCurrentRow()
        {
            return rowNumber;
        }

        /// <summary>
        /// Maps each calculated field's name to its parsed nodes, so aggregation queries and select
        /// clauses can replace a reference to a calculated field with its expression.
        /// </summary>
        CPDictionary GetCalculatedFieldsNodes()
        {
            CPDictionary calcFields = new CPDictionary();
            for (int i = 0; i < calcFieldCount; i++) // for each item in the schema
            {
                Field calcField = evaluationOrderedFields[i];

                // evaluate using the evaluator
                ExprEvaluator evaluator = (ExprEvaluator) evaluators[i];
                calcFields[calcField.FieldName] = evaluator.GetNodes();
            }
            return calcFields;
        }

        /// <summary>
        /// Runs as a chain of callbacks. Step `pos` evaluates that field's aggregation nodes and
        /// then starts step `pos + 1`; the last step calls `handler`. With three fields, 0 → 1 → 2
        /// → `handler`. `pos` indexes the field list with no bound check, so at least one
        /// calculated field is required.
        /// </summary>
        public void CalculateAggregations(IDataLayerContext context, IDataLayerRequestContext requestContext, TransformDataset transformDataset, 
            CPDictionary calcFieldsParam, int pos, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Aggregates run as queries, so a database-backed dataset is needed; an in-memory
            // dataset is first copied into a new loader and its dataset taken from the copy
            // callback.
            IDbDataset dbDataset = null;

            // we expect one of the two
            if (transformDataset.Dataset.IsMemoryDataset())
            {
                // transform to db
                IDataLoader dbLoader = context.Dataset.GetNewDataLoader(false, false, requestContext.UserContext);
                ((IInMemoryDataset)transformDataset.Dataset).CopyToLoader(context, requestContext, dbLoader, 
                    () => { dbDataset = (IDbDataset) dbLoader.GetDataset(); }, errorHandler);
            }
            else if (transformDataset.Dataset is IDbDataset)
            {
                dbDataset = (IDbDataset) transformDataset.Dataset;
            }
            else
            {
                errorHandler.Invoke(new ReportPlusError("DbDataset expected"));
                return;
            }

            // The name-to-nodes map is built once, on the first call, and passed to every later
            // step.
            CPDictionary calcFields = calcFieldsParam == null ? GetCalculatedFieldsNodes() : calcFieldsParam;

            Field calcField = evaluationOrderedFields[pos];

            // evaluate using the evaluator
            ExprEvaluator exprEvaluator = (ExprEvaluator) evaluators[pos];

            // Null or empty means this field needs no query and goes straight to the next step.
            List<object> aggNodes = exprEvaluator.GetAggregationNodes();
            
            DataLayerBlock completionBlock = () =>
            {
                int i = pos + 1;
                if (i < calcFieldCount)
                {
                    this.CalculateAggregations(context, requestContext, transformDataset, calcFields, i, handler, errorHandler);
                }
                else
                {
                    handler.Invoke();
                }
            };

            if (aggNodes != null && aggNodes.Count > 0)
            {
                EvaluateAggregationNodes(context, requestContext, dbDataset, calcFields, aggNodes, 0, exprEvaluator, 
                    completionBlock, errorHandler);
            }
            else
            {
                completionBlock.Invoke();
            }
        }

        /// <summary>
        /// Runs field aggregations one after another, each as a generated tabular query. It stores
        /// each result in the evaluator context under the node's variable name, so `Evaluate` later
        /// sees it as a fixed value. After the last node it calls `completionBlock`.
        /// </summary>
        static void EvaluateAggregationNodes(IDataLayerContext context, IDataLayerRequestContext requestContext, IDbDataset dbDataset, 
            CPDictionary calcFields, List<object> aggNodes, int pos, 
            ExprEvaluator evaluator, DataLayerBlock completionBlock, DataLayerErrorBlock errorHandler)
        {
            ExprAggregationFunctionNode aggNode = (ExprAggregationFunctionNode) aggNodes[pos];

            DatasetQuery query = aggNode.GetDatasetQuery(evaluator.GetEvaluationContext(), calcFields, errorHandler);
            if (query == null)
            {
                // A null query or compiled query ends the chain here; neither `completionBlock`
                // nor the success handler is called from this method.
                return;
            }

            IQuery compiledQuery = dbDataset.GetQueryGenerator().GenerateQuery(context, query, errorHandler);
            if (compiledQuery == null)
            {
                return;
            }

            dbDataset.RunTabularDataQuery(context, requestContext, compiledQuery, 0,
                table =>
                {
                    object value;

                    // An empty result table means the aggregate could not be computed, so its
                    // value is null.
                    if (table.ColumnCount == 0 || table.RowCount == 0) // aggregation could not be computed => no data
                    {
                        value = null;
                    }
                    else if (((DataColumn)table.DataColumns[0]).values == null)
                    {
                        value = ((DataColumn)table.DataColumns[0]).labels[0];
                    }
                    else
                    {
                        // Takes the first numeric cell as the single aggregate value.
                        value = NativeDataLayerUtility.WrapDouble(((DataColumn)table.DataColumns[0]).values[0]);
                    }

                    evaluator.GetEvaluationContext().SetRuntimeValue(aggNode.GetVariableName(), value);

                    // next aggregation
                    int i = pos + 1;
                    if (i < aggNodes.Count)
                    {
                        EvaluateAggregationNodes(context, requestContext, dbDataset, calcFields, aggNodes, i, evaluator, completionBlock, errorHandler);
                    }
                    else
                    {
                        completionBlock.Invoke();
                    }
                },
                errorHandler);
        }

        public IDataRow PreparedRow => outputRow;

        /// <summary>
        /// Returns one SELECT text per calculated field, in evaluation order; if any field fails,
        /// the whole result is null.
        /// </summary>
        public List<string> GetSelectClause(IDataLayerContext context, BaseSqlQueryGenerator queryGenerator, DataLayerErrorBlock errorHandler)
        {
            var res = new List<string>();
            CPDictionary calcFields = GetCalculatedFieldsNodes();

            for (int i = 0; i < calcFieldCount; i++) // for each item in the schema
            {
                ExprEvaluator evaluator = (ExprEvaluator)evaluators[i];
                
                // this evaluator will be using nodes like placeholders and arithmetic stuff, but if we need to transform
                // those into something that can be processed by the database we need to extract and convert
                List<object> nodes = evaluator.GetNodes();
                // First inlines references to other calculated fields, then converts the nodes
                // into query nodes the database generator can render.
                List<object> aggNodes = ExprAggregationFunctionNode.GetDatasetQueryNodes(
                    evaluator.GetEvaluationContext(), ExprAggregationFunctionNode.ReplaceCalculatedFieldReferences(nodes, calcFields), errorHandler);
                if (aggNodes == null)
                {
                    return null;
                }

                string selectText = queryGenerator.GetSelectClause(context, aggNodes, errorHandler);
                if (selectText == null)
                {
                    return null;
                }
                res.Add(selectText);
            }

            return res;
        }
    }
}
