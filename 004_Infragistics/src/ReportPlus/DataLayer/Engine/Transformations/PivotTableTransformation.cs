/*
 * Turns a dataset into pivot-table data for a summarization spec. Transform obtains an IDbDataset,
 * copying an in-memory dataset into a new loader first. It then generates summarization queries,
 * or a plain filter query when aggregation is left to memory, and runs them as a chain: the main
 * query, then row totals, column totals and grand-total cells. Depending on the spec,
 * PivotTableBuilder builds the results into a hierarchical table, or they are read as flat tabular
 * data capped by the cell limit. Either way, date row labels are formatted before the table is
 * wrapped in a new InMemoryDataset and placed on the incoming TransformDataset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Pivot;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    public class PivotTableTransformation : IDatasetTransformation
    {
        /// <summary>
        /// There is one builder per transformation instance, configured again on each Transform
        /// call that needs memory building.
        /// </summary>
        private PivotTableBuilder builder;
        public List<Field> Filters { get; set; }
        public List<Field> RequiredFields { get; set; }
        public PivotTableTransformation() {
            builder = new PivotTableBuilder();
        }
        public string TransformationName { get { return "PivotTableTransformation"; } }

        /// <summary>
        /// Passed only to the builder's Configure call.
        /// </summary>
        public List<object> NonAggregatableMeasures { get; set; }

        public TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var dataset = transformDataset.Dataset;
            IDbDataset dbDataset = null;
            if (dataset.IsMemoryDataset())
            {
                // The code below needs an IDbDataset for its queries. An in-memory dataset's rows
                // are therefore copied into a new loader, and the loader's dataset is taken as
                // dbDataset.
                IDataLoader dbLoader = context.Dataset.GetNewDataLoader(false, false, request.RequestContext.UserContext);
                var inMemoryDataset = (IInMemoryDataset)dataset;
                var successBlock = new DataLayerSuccessBlock(delegate () {
                    dbDataset = (IDbDataset)dbLoader.GetDataset();
                });
                inMemoryDataset.CopyToLoader(context, request.RequestContext, dbLoader, successBlock, errorHandler);
            }
            else
            {
                dbDataset = (IDbDataset)dataset;
            }
          

            IQueryGenerator queryGen = dbDataset.GetQueryGenerator();
            SummarizationSpec summarization = request.DataSpec.SummarizationSpec;

            // Sorting or filtering on values is flagged only when the spec has column fields. With
            // no columns the flag stays false, even if values are sorted or filtered.
            var hasSortingAndFilteringInValues = false;
            if (summarization.Columns.Count > 0)
            {
                if (summarization.HasSortingInValues() || summarization.HasFilteringInValues())
                {
                    hasSortingAndFilteringInValues = true;
                }
            }

            // AggregateInMemory skips query generation and leaves queries null. A generated set
            // that carries an Error ends the transform through errorHandler with an empty handle.
            SummarizationQueries queries = request.AggregateInMemory ? null : queryGen.GenerateSummarizationQueries((WidgetContext)request.RequestContext, request.DataSpec, Filters, hasSortingAndFilteringInValues, context);           

            if (queries != null && queries.Error != null)
            {
                errorHandler.Invoke(queries.Error);
                return new TaskHandle();
            }

            IQuery singleQuery = null;
            bool alreadyAggregated, needsMemoryBuilding;

            // Without summarization queries, the database only applies Filters over
            // RequiredFields, and all aggregation happens in the builder.
            if (queries == null)
            {
                alreadyAggregated = false;
                needsMemoryBuilding = true;
                singleQuery = queryGen.GenerateFiltersQuery(RequiredFields, Filters, context, request.RequestContext);
            }
            else
            {
                // Query results are already aggregated. Memory building is still needed when the
                // queries report post filters missing, or the spec has column fields, descending
                // row sorting, grand totals, post-calculated values or hidden value fields. Only a
                // spec with none of these reads the query result directly.
                alreadyAggregated = true;
                needsMemoryBuilding = (queries.PostFiltersMissing || summarization.Columns.Count > 0 || request.DataSpec.HasDescendingSortingInRows()
                    || summarization.HasGrandTotals() || summarization.HasPostCalculatedValues() || DashboardModelUtils.HasHiddenValueFields(summarization.Values));
            }

            RunSummarizationQueries(context, request.RequestContext, summarization, dbDataset, queries, singleQuery, new DataLayerObjectSuccessBlock(delegate (Object result)
            {
                PivotTableDbResults dbResults = (PivotTableDbResults)result;
                IDataset tempDatasetObj = dbResults.Dataset;

                // The builder is configured with the result's schema; if Configure returns false,
                // handler is not called from here. Otherwise the built table replaces the dataset
                // on transformDataset, which is then passed to handler.
                if (needsMemoryBuilding)
                {
                    // Builds hierarchical data in memory
                    if (builder.Configure(context, request.RequestContext.UserContext, request.DataSpec, DatasetMetadata.GetSchemaFromDatasetFields(tempDatasetObj.GetMetadata().Fields),
                        alreadyAggregated, NonAggregatableMeasures, errorHandler))
                    {
                        builder.BuildPivotTable(context, request.RequestContext, dbResults, new DataLayerInMemoryTableSuccessBlock(delegate (InMemoryDataTable dataTable) {
                        // Result is a new dataset with the resultant data
                        transformDataset.Dataset = CreateResultDataset(context, request.DataSpec, dataTable);
                        handler.Invoke(transformDataset);
                        }), errorHandler);
                    }
                }
                else
                {
                    var fields = tempDatasetObj.GetMetadata().Fields;
                    var fieldsCount = fields.Count;
                    // The cell budget is doubled and split across the result's fields. For
                    // example, MaxCells 1000 with 4 fields gives 2000 / 4 = 500 rows to fetch, and
                    // integer division drops any remainder. A result with no fields yields 0,
                    // which also avoids dividing by zero.
                    var maxValuesPerColumn = fieldsCount == 0 ? 0 : NativeDataLayerUtility.UnwrapInt(request.MaxCells, 0);

                    // We are using a multiplier of two because in most cases the pivot table will contain two structures: 
                    // values and labels. We could need 2 times more cells than the limit suggests
                    maxValuesPerColumn *= 2;

                    var maxRowsFetch = fieldsCount == 0 ? 0 : maxValuesPerColumn / fieldsCount;
                    tempDatasetObj.GetTabularData(context, request.RequestContext, maxRowsFetch, new DataLayerInMemoryTableSuccessBlock(delegate (InMemoryDataTable dataTable)
                    {
                    // Result is a new dataset with the resultant data
                    var resultDataset = CreateResultDataset(context, request.DataSpec, dataTable);
                        transformDataset.Dataset = resultDataset;
                        handler.Invoke(transformDataset);
                    }), errorHandler);
                }
            }), errorHandler);

            return new TaskHandle();
        }

        /// <summary>
        /// Formats the date row labels on the table in place, then wraps its columns, row count and
        /// totals-row flag in a new dataset.
        /// </summary>
        private static InMemoryDataset CreateResultDataset(IDataLayerContext context, TabularDataSpec dataSpec, InMemoryDataTable table)
        {
            PreparePivotTableDateTimeCells(context, dataSpec, table);

            return new InMemoryDataset(table.DataColumns, table.RowCount, table.HasTotalsRow);
        }

        /// <summary>
        /// Rewrites the cells of each date-typed row dimension column so that each label is paired
        /// with display text. Non-date columns are left unchanged.
        /// </summary>
        public static void PreparePivotTableDateTimeCells(IDataLayerContext context, TabularDataSpec dataSpec, InMemoryDataTable table)
        {
            var rowCount = table.RowCount;

            var formatting = context.Formatting;
            var summarization = dataSpec.SummarizationSpec;

            var fields = dataSpec.IsTransposed ? dataSpec.TransposedFields : dataSpec.Fields;

            if (!DashboardModelUtils.IsEmptySummarizationFieldsArray(summarization.Rows))
            {
                // If several fields of date type appear as rows in the YSlice, they represent a single
                // semantic element in the report, so only the dates of the last one should be 
                // pretty printed
                var adhocFieldCount = DashboardModelUtils.GetAdhocFieldCount(summarization);
                bool slicedFieldIsAdhoc = adhocFieldCount > 1;
                int startIndex = slicedFieldIsAdhoc ? adhocFieldCount - 1 : 0;

                int j = summarization.Rows.Count;
                for (int i = startIndex; i < j; ++i)
                {
                    var summarizationRow = summarization.Rows[i];
                    var rowField = DashboardModelUtils.GetField(fields, summarizationRow.FieldName);
                    // A row field that is missing from the spec's field list is treated as String,
                    // so its column is skipped.
                    var fieldType = rowField == null ? DashboardDataType.String : rowField.FieldType;
                    if (summarizationRow is SummarizationDateField)
                    {
                        if (fieldType == DashboardDataType.Date || fieldType == DashboardDataType.DateTime || fieldType == DashboardDataType.Time)
                        {
                            var summarizationDate = (SummarizationDateField)summarizationRow;

                            var dateAggType = summarizationDate.DateAggregationType;
                            var index = slicedFieldIsAdhoc ? i - adhocFieldCount + 1 : i;
                            var dataColumn = table.GetDataColumn(index);
                            var labels = dataColumn.labels;
                            var cells = new ObjectArrayBackedList();
                            for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
                            {
                                var label = labels[rowIndex];
                                String prettyCell;
                                // The column was wrapped in the query, so the type is no longer a date/datetime but a string
                                if (label is DateTime)
                                {
                                    var date = (DateTime)label;
                                    // Fiscal formatting applies only to Year, Semester and Quarter
                                    // aggregation on a field with a valid fiscal year start month.
                                    // Any other case uses the regular aggregated-date format.
                                    var hasValidFiscalYearMonth = FilterUtility.FieldHasValidFiscalYearStartMonth(rowField);
                                    if (hasValidFiscalYearMonth && (dateAggType == DashboardDateAggregationType.Year
                                        || dateAggType == DashboardDateAggregationType.Semester
                                        || dateAggType == DashboardDateAggregationType.Quarter))
                                    {
                                        var fiscalYearStart = ((DateTimeFieldSettings)rowField.Settings).DateFiscalYearStartMonth;
                                        var fiscalYear = NativeExprUtility.GetFiscalYear(date, fiscalYearStart);
                                        if (dateAggType == DashboardDateAggregationType.Year)
                                        {
                                            prettyCell = formatting.FormatFiscalYear(fiscalYear);
                                        }
                                        else if (dateAggType == DashboardDateAggregationType.Semester)
                                        {
                                            var fiscalSemester = NativeExprUtility.GetFiscalSemester(date, fiscalYearStart);
                                            prettyCell = formatting.FormatFiscalSemester(fiscalYear, fiscalSemester);
                                        }
                                        else
                                        {
                                            var fiscalQuarter = NativeExprUtility.GetFiscalQuarter(date, fiscalYearStart);
                                            prettyCell = formatting.FormatFiscalQuarter(fiscalYear, fiscalQuarter);
                                        }
                                    }
                                    else
                                    {
                                        prettyCell = formatting.FormatAggregatedDate(date, rowField.FieldType, dateAggType,
                                            EngineUtility.GetDateAggregationFormattingSpec(context, summarizationDate.DateFormatting, rowField.FieldType, dateAggType));
                                    }                                    
                                }
                                else
                                {
                                    // Labels that are not DateTime, such as strings from a wrapped
                                    // query column, are shown in their ToString form, or as empty
                                    // text when null.
                                    prettyCell = NativeDataLayerUtility.IsNull(label) ? "" : label.ToString();                                    
                                }
                                cells.Add(new TableCell(label, prettyCell));
                            }

                            // The new cells replace the column's cell array, and each cell keeps
                            // the raw label as its value.
                            dataColumn.cells = cells.GetBackingArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the summarization query, or the single filter query when queries is null. On the
        /// filter path the dataset is returned alone. Otherwise, totals that came with the main
        /// result are copied over before the separate total queries run.
        /// </summary>
        private static void RunSummarizationQueries(IDataLayerContext context, IDataLayerRequestContext requestContext, SummarizationSpec summarization, IDbDataset dbDataset, SummarizationQueries queries,
        IQuery singleQuery, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var summarizationQuery = queries == null ? singleQuery : queries.SummarizationQuery;
            dbDataset.RunQuery(context, requestContext, summarizationQuery, new DataLayerTransformDatasetSuccessBlock(delegate (Object ds)
            {
                PivotTableDbResults dbResults = new PivotTableDbResults();

              
                TransformDataset tds = (TransformDataset)ds;
                dbResults.Dataset = tds.Dataset;

                if (queries == null)
                {
                    handler.Invoke(dbResults);
                    return;
                }
                dbResults.CopyTotals(tds.TotalResults);                
                RunTotalQueries(context, requestContext, summarization, dbDataset, queries.TotalRowQuery, queries.TotalColumnQuery, queries.GrandTotalCellsQuery, dbResults, handler, errorHandler);
            }), errorHandler);
        }

        /// <summary>
        /// Runs the total queries that are present, one after another, in the order row, column,
        /// grand-total cells. Each finished step recurses with its own query set to null, so absent
        /// queries are skipped. handler is invoked once: after the last step, or at once when no
        /// query is given.
        /// </summary>
        private static void RunTotalQueries(IDataLayerContext context, IDataLayerRequestContext requestContext, SummarizationSpec summarization, IDbDataset dbDataset, IQuery totalRowQuery, IQuery totalColQuery,
            IQuery totalCellsQuery, PivotTableDbResults results, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (totalRowQuery != null)
            {
                dbDataset.RunQuery(context, requestContext, totalRowQuery, new DataLayerTransformDatasetSuccessBlock(delegate (Object ds)
                {
                    var dataset = ((TransformDataset)ds).Dataset;
                    // Row totals are keyed by the column dimensions, so the first Columns.Count
                    // columns of the result form each key.
                    LoadTotalDictionary(context, requestContext, dataset, summarization.Columns.Count, new DataLayerObjectSuccessBlock(delegate (Object result)
                    {
                        results.TotalRowResult = (Dictionary<String, Object>)result;
                        RunTotalQueries(context, requestContext, summarization, dbDataset, null, totalColQuery, totalCellsQuery, results, handler, errorHandler);
                    }), errorHandler);
                }
                ), errorHandler);
            }
            else if (totalColQuery != null)
            {
                dbDataset.RunQuery(context, requestContext, totalColQuery, new DataLayerTransformDatasetSuccessBlock(delegate (Object ds)
                {
                    var dataset = ((TransformDataset)ds).Dataset;
                    // Column totals are keyed by the row dimensions, using the first Rows.Count
                    // columns.
                    LoadTotalDictionary(context, requestContext, dataset, summarization.Rows.Count, new DataLayerObjectSuccessBlock(delegate (Object result)
                    {
                        results.TotalColumnResult = (Dictionary<String, Object>)result;
                        RunTotalQueries(context, requestContext, summarization, dbDataset, null, null, totalCellsQuery, results, handler, errorHandler);
                    }), errorHandler);
                }
                ), errorHandler);
            }
            else if (totalCellsQuery != null)
            {
                dbDataset.RunQuery(context, requestContext, totalCellsQuery, new DataLayerTransformDatasetSuccessBlock(delegate (Object ds)
                {
                    var dataset = ((TransformDataset)ds).Dataset;
                    LoadTotalList(context, requestContext, dataset, new DataLayerObjectSuccessBlock(delegate (Object result)
                    {
                        // Grand-total cells end the chain; BuildTotalCells gives null for an empty
                        // result.
                        results.GrandTotalCellsResult = (List<Object>)result;
                        handler.Invoke(results);
                    }), errorHandler);
                }
                ), errorHandler);
            }
            else
                handler.Invoke(results);
        }

        /// <summary>
        /// Reads the totals result as a table, passing 0 as the row limit, and hands
        /// BuildDictionary's output to the handler.
        /// </summary>
        public static void LoadTotalDictionary(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataset dataset, int dimensionCount, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            dataset.GetTabularData(context, requestContext, 0, new DataLayerInMemoryTableSuccessBlock(delegate (InMemoryDataTable table)
            {
                handler.Invoke(BuildDictionary(table, dimensionCount));
            }), errorHandler);
        }

        public static void LoadTotalList(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataset dataset, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            dataset.GetTabularData(context, requestContext, 0, new DataLayerInMemoryTableSuccessBlock(delegate (InMemoryDataTable table)
            {
                handler.Invoke(BuildTotalCells(table));
            }), errorHandler);
        }

        /// <summary>
        /// Each row becomes one entry. The first dimensionCount columns form the key as bracketed
        /// strings, and the remaining columns' numeric values form the list. With two dimensions
        /// whose texts are A and B, the key is [A][B]. A row whose key repeats an earlier one
        /// overwrites it.
        /// </summary>
        private static Dictionary<String, Object> BuildDictionary(InMemoryDataTable table, int dimensionCount)
        {
            Dictionary<String, Object> rv = new Dictionary<String, Object>();

            int rows = table.RowCount;
            int columns = table.ColumnCount - dimensionCount;
            for (int i = 0; i < rows; ++i)
            {

                StringBuilder dimensionsBuilder = new StringBuilder();
                for (int k = 0; k < dimensionCount; ++k)
                {
                    dimensionsBuilder.Append("[");                    
                    dimensionsBuilder.Append(ValueToString((DataColumn)table.DataColumns[k], i));
                    dimensionsBuilder.Append("]");
                }

                List<Object> valueList = new List<Object>();
                for (int j = 0; j < columns; ++j)
                {
                    var values = ((DataColumn)table.DataColumns[dimensionCount + j]).values;
                    Double value = values[i];
                    valueList.Add(value);
                }
                rv[NativeDataLayerUtility.GetStringFromBuilder(dimensionsBuilder)] = valueList;
            }

            return rv;
        }

        /// <summary>
        /// Takes the first row's value from each column and ignores later rows. An empty table
        /// gives null rather than an empty list.
        /// </summary>
        private static List<Object> BuildTotalCells(InMemoryDataTable table)
        {
            if (table.RowCount == 0)
                return null;
            List<Object> rv = new List<Object>();
            int columns = table.ColumnCount;
            for (int i = 0; i < columns; ++i)
            {
                var columnData = table.GetDataColumn(i);
                rv.Add(columnData.values[0]);
            }
            return rv;
        }

        /// <summary>
        /// Columns with numeric values are formatted with FormatDecimal; columns without values use
        /// their labels through PivotTableBuilder.
        /// </summary>
        private static string ValueToString(DataColumn column, int row)
        {
            if (column.values != null)
            {
                return NativeDataLayerUtility.FormatDecimal(column.values[row], 0, 2);
            }
            return PivotTableBuilder.ValueToString(column.labels[row]);
        }

        /// <summary>
        /// Builds a pivot table from results aggregated elsewhere, using a fresh builder and no
        /// non-aggregatable measures. If Configure returns false, handler is never called from
        /// here.
        /// </summary>
        public static void BuildPivotTableFromAggregatedResults(IDataLayerContext dataLayerContext, RequestContext requestContext, TabularDataSpec tds, PivotTableDbResults dbResults,
            System.Action<InMemoryDataTable> handler, DataLayerErrorBlock errorHandler)
        {
            var builder = new PivotTableBuilder();

            if (!builder.Configure(dataLayerContext, requestContext.UserContext, tds, DatasetMetadata.GetSchemaFromDatasetFields(dbResults.Dataset.GetMetadata().Fields),
                true, null, errorHandler))
            {
                return;
            }

            builder.BuildPivotTable(dataLayerContext, requestContext, dbResults, new DataLayerInMemoryTableSuccessBlock(delegate (InMemoryDataTable pivotDataTable)
            {
                handler.Invoke(pivotDataTable);
            }), errorHandler);
        }        
    }
}
