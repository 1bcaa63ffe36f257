/*
 * Suggests chart widgets for a dataset from its column statistics and loads their data. Columns
 * are ranked as category candidates or as measures, where the measures include a synthetic row
 * count. Lower name-based penalties win, and each list is trimmed to its best-ranked group. Each
 * non-numeric category then becomes a widget summarized by that column, carrying either every
 * measure or one measure per widget. The asynchronous overload fetches stats, builds grouped
 * widgets, then loads each widget's data in turn. It splits multi-measure tables into one result
 * per measure for the widget handler, then calls the completion handler.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
{
    public class DataAnalysisTool
    {
        /// <summary>
        /// A date category whose maximum year minus minimum year reaches this value is not used.
        /// </summary>
        private const int MaxYearsSpan = 20;
        /// <summary>
        /// The minimum number of ranked columns kept before ties at the last kept rank are cut off.
        /// </summary>
        private const int MinRankedColumns = 2;

        public static List<object> GetSuggestedWidgets(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, DatasetStats stats, bool groupMeasures)
        {
            List<Object> suggestedWidgets = new List<object>();

            List<Object> rankedCategoryColumns = GetRankedCategoryColumns(stats);
            List<Object> rankedNumericColumns = GetRankedNumericColumns(stats);

            List<Field> fields = new List<Field>();
            for (int i = 0, count = stats.Schema.Count; i < count; i++)
            {
                TableSchemaColumn column = stats.Schema[i];
                fields.Add(GetFieldFromSchemaColumn(column));
            }

            for (int i = 0, count = rankedCategoryColumns.Count; i < count; i++)
            {
                CategoryRankedColumn column = (CategoryRankedColumn) rankedCategoryColumns[i];
                // Numeric columns flagged as categories can be ranked but never produce a widget
                // here.
                if (column.ColumnStats.column.Type != DashboardDataType.Number)
                {
                    // Grouped mode gives one widget per category with all measures; otherwise each
                    // category-measure pair gets its own widget. With 2 categories and 3 measures
                    // (the count plus two numbers), that is 2 widgets versus 6.
                    if (groupMeasures)
                    {
                        Widget widget = CreateWidget(dataSourceItem, fields, column, rankedNumericColumns);
                        suggestedWidgets.Add(widget);
                    }
                    else
                    {
                        for (int j = rankedNumericColumns.Count, nc = 0; nc < j; nc++)
                        {
                            NumericRankedColumn numericColumn = (NumericRankedColumn) rankedNumericColumns[nc];
                            List<Object> columns = new List<object>();
                            columns.Add(numericColumn);
                            Widget widget = CreateWidget(dataSourceItem, fields, column, columns);
                            suggestedWidgets.Add(widget);
                        }
                    }
                }
            }
            
            return suggestedWidgets;
        }

        public static List<object> SplitSummarizaredData(IDataLayerContext context, Widget templateWidget, IDataTable data)
        {
            int columnCount = data.ColumnCount;
            List<Object> results = new List<object>();
            // With at most one measure there is nothing to split, so the raw table itself is
            // returned. The list then holds an IDataTable rather than a WidgetDataResult.
            if (columnCount <= 2)
            {
                results.Add(data);
                return results;
            }
            TableColumn dimension = data.GetColumn(0);
            // Column 0 is the dimension and each later column is one measure. A 4-column table
            // gives 3 results whose ids end in _0, _1 and _2.
            int measuresCount = columnCount - 1;
            int rows = data.RowCount;
            for (int i = 0; i < measuresCount; i++)
            {
                List<TableColumn> columns = new List<TableColumn>();
                columns.Add(dimension);
                columns.Add(data.GetColumn(i+1));

                List<Object> dataColumns = new List<object>();
                dataColumns.Add(data.GetDataColumn(0));
                dataColumns.Add(data.GetDataColumn(i+1));

                WidgetDataResult dataResult = new WidgetDataResult();
                var table = new ClientDataTable(columns, dataColumns, rows, data.HasTotalsRow());
                // The template is cloned for each measure so every result carries its own spec,
                // title and id.
                Widget localTemaplateWidget = (Widget) templateWidget.Clone();
                ((TabularDataSpec) localTemaplateWidget.DataSpec).SummarizationSpec= 
                    CreateSingleValueSummarizationSpec(((TabularDataSpec) localTemaplateWidget.DataSpec).SummarizationSpec, i);
                
                localTemaplateWidget.Title = GetWidgetTitle(((TabularDataSpec) localTemaplateWidget.DataSpec).SummarizationSpec);
                localTemaplateWidget.Id = localTemaplateWidget.Id + "_" + i;
                dataResult.Result = new DataTableResult(localTemaplateWidget.Id, table, null);
                dataResult.Widget = localTemaplateWidget;
               
                results.Add(dataResult);
            }
            return results;
        }

        /// <summary>
        /// The clone keeps the rows and the other settings, but its Values list is replaced by a
        /// single entry taken from the template at valueIndex.
        /// </summary>
        private static SummarizationSpec CreateSingleValueSummarizationSpec(SummarizationSpec template, int valueIndex)
        {
            SummarizationSpec specClone = (SummarizationSpec) template.Clone();
            List<SummarizationValueField> valueFields = template.Values;
            specClone.Values = new List<SummarizationValueField>();
            specClone.Values.Add(valueFields[valueIndex]);
            return specClone;
        }

        #region data loader
        public static TaskHandle GetSuggestedWidgets(IDataLayerContext context, DataStatsRequest request, DataLayerWidgetDataResultSuccessBlock widgetHandler, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();

            DataLayerService service = new DataLayerService();
            task.AddInternalTask(service.GetDataStats(
                context,
                request,
                stats =>
                {
                    // A cancelled task drops the stats result without calling any handler.
                    if (task.IsCancelled)
                    {
                        return;
                    }
                    
                    // Widgets are built grouped, so each request returns every measure, and the
                    // split happens after the data arrives.
                    List<Object> widgets = GetSuggestedWidgets(request.DataSource, request.DataSourceItem, stats, true);
                    // With no suggested widgets, the completion handler runs at once and
                    // widgetHandler is never called.
                    if (widgets.Count == 0)
                    {
                        handler();
                        return;
                    }
                    // Loading starts at the first widget and continues through the chain of
                    // callbacks.
                    task.AddInternalTask(GetWidgetsData(context, service, request, (List<Object>)widgets, 0, widgetHandler, handler, errorHandler));
                },
                errorHandler
            ));

            return task;
        }

        /// <summary>
        /// Requests the widget at pos and, on success, calls itself for pos+1, so requests run one
        /// at a time in list order. pos must be a valid index. An error goes straight to
        /// errorHandler and stops the chain.
        /// </summary>
        private static TaskHandle GetWidgetsData(IDataLayerContext context, IDataLayerService service, DataStatsRequest request, List<Object> widgets, int pos, 
            DataLayerWidgetDataResultSuccessBlock widgetHandler, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();

            Widget widget = (Widget) widgets[pos];
            WidgetContext widgetContext = new WidgetContext();
            widgetContext.DataSources.Add(request.DataSource);
            WidgetDataRequest widgetRequest = new WidgetDataRequest(widget, widgetContext);
            // The stats request's cache settings carry over to each widget data request.
            widgetRequest.CacheSettings.SkipCache = request.CacheSettings.SkipCache;
            widgetRequest.CacheSettings.NotOlderThan = request.CacheSettings.NotOlderThan;
            task.AddInternalTask(service.GetWidgetData(context, widgetRequest,
                data =>
                {
                    // A table of two columns or fewer comes back raw and is wrapped with the
                    // original widget.
                    List<Object> splitResults = SplitSummarizaredData(context, widget, data.Table);
                    for (int i = 0, count = splitResults.Count; i < count; i++)
                    {
                        WidgetDataResult splitResult = splitResults[i] as WidgetDataResult;
                        if (splitResult == null)
                        {
                            splitResult = new WidgetDataResult();
                            splitResult.Result = new DataTableResult(widget.Id, data.Table, null);
                            splitResult.Widget = widget;
                        }
                        widgetHandler(splitResult);
                    }

                    // The completion handler runs only after the last widget's results have been
                    // delivered.
                    int nextPos = pos + 1;
                    if (nextPos < widgets.Count)
                    {
                        task.AddInternalTask(GetWidgetsData(context, service, request, widgets, nextPos, widgetHandler, handler, errorHandler));

                    }
                    else
                    {
                        handler();
                    }
                },
                errorHandler
            ));

            return task;
        }
        #endregion

        #region decisions process modules

        /// <summary>
        /// Candidates start at ranking 0 plus a penalty from their name. Ignored columns, numeric
        /// columns not flagged as categories, and dates spanning too many years are left out.
        /// </summary>
        private static List<Object> GetRankedCategoryColumns(DatasetStats stats)
        {
            List<Object> rankedCategories = new List<object>();
            for (int i = stats.ColumnCount, count = 0; count < i; count++)
            {
                BaseColumnStats columnStats = (BaseColumnStats) stats.ColumnStats[count];
                if (columnStats.isIgnored)
                {
                    continue;
                }
                
                DashboardDataType type = columnStats.column.Type;
                if (type == DashboardDataType.Number)
                {
                    if (!((ColumnNumericStats) columnStats).isCategoryColumn)
                    {
                        continue;
                    }
                }
                else
                {
                    if (type == DashboardDataType.Date || type == DashboardDataType.DateTime)
                    {
                        // Date and DateTime stats are cast to ColumnDateStats. For example, 2001
                        // to 2021 gives 20 and is skipped, while 2001 to 2020 gives 19 and is
                        // kept.
                        ColumnDateStats dateStats = (ColumnDateStats) columnStats;
                        if (NativeDataLayerUtility.GetYear(dateStats.maxDate) - NativeDataLayerUtility.GetYear(dateStats.minDate) >= MaxYearsSpan)
                        {
                            continue;
                        }
                    }
                }

                CategoryRankedColumn column = new CategoryRankedColumn();
                column.ColumnStats = columnStats;
                column.Ranking += GetRankingForCategoryName(columnStats.column.Name);
                rankedCategories.Add(column);
            }

            // Category results are also reordered by type after trimming.
            return GetColumnsRestrictedByRanking(rankedCategories, MinRankedColumns, true);
        }

        private static List<Object> GetRankedNumericColumns(DatasetStats stats)
        {
            List<Object> rankedNumerics = new List<object>();

            // The row-count measure has ranking 0 and no ColumnStats. Penalties are never
            // negative, so it falls in the best group and is never trimmed away.
            NumericRankedColumn count = new NumericRankedColumn();
            count.IsCount = true;
            rankedNumerics.Add(count);

            for (int i = stats.ColumnCount, j = 0; j < i; j++)
            {
                BaseColumnStats columnStats = (BaseColumnStats) stats.ColumnStats[j];
                if (columnStats.isIgnored)
                {
                    continue;
                }
                
                TableSchemaColumn column = columnStats.column;
                string name = column.Name;
                DashboardDataType type = column.Type;
                if (type != DashboardDataType.Number)
                {
                    continue;
                }

                NumericRankedColumn numericColumn = new NumericRankedColumn();
                numericColumn.ColumnStats = columnStats;
                numericColumn.Ranking += GetRankingForNumericName(columnStats.column.Name);
                rankedNumerics.Add(numericColumn);
            }
            return GetColumnsRestrictedByRanking(rankedNumerics, MinRankedColumns, false);
        }

        /// <summary>
        /// Penalty for category names, compared in lower case: "number" gives 2, any digit gives 1,
        /// anything else 0. For example, "OrderNumber" gives 2, "Q1" gives 1 and "Region" gives 0.
        /// </summary>
        private static int GetRankingForCategoryName(string name)
        {
            name = name.ToLowerInvariant();
            if (name.Contains("number"))
            {
                return 2;
            }

            if (name.Contains("0") || name.Contains("1") || name.Contains("2") || name.Contains("3") || name.Contains("4")
                || name.Contains("5") || name.Contains("6") || name.Contains("7") || name.Contains("8") || name.Contains("9"))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Penalty of 1 for numeric names that contain "key", "id" or "zip", start with "lat" or
        /// "long", or equal "lng". The test is on substrings, so "Width" also scores 1.
        /// </summary>
        private static int GetRankingForNumericName(string name)
        {
            name = name.ToLowerInvariant();
            if (name.Contains("key") || name.Contains("id"))
            {
                return 1;
            }
            
            if (name.Contains("zip") || name.StartsWith("lat") || name.StartsWith("long") || name.Equals("lng"))
            {
                return 1;
            }
            
            return 0;
        }

        /// <summary>
        /// Sorts by ascending ranking and keeps the first minColumnCount entries plus any that tie
        /// with the last kept rank. Rankings [0,1,1,1,2] with a minimum of 2 keep four columns. A
        /// list at or under the minimum is returned without the type reordering.
        /// </summary>
        private static List<Object> GetColumnsRestrictedByRanking(List<Object> columns, int minColumnCount, bool sortResult)
        {
            NativeDataLayerUtility.SortArray(columns, delegate(object x, object y)
            {
                return ((BaseRankedColumn) x).Ranking - ((BaseRankedColumn) y).Ranking;
            });

            if (columns.Count <= minColumnCount)
            {
                return columns;
            }

            List<Object> results = new List<object>();
            int count = columns.Count;
            int added = 0;
            int rank = 0;
            for (int i = 0; i < count; i++)
            {
                BaseRankedColumn rankedColumn = (BaseRankedColumn) columns[i];
                if (added >= minColumnCount && rankedColumn.Ranking != rank)
                {
                    break;
                }
                results.Add(rankedColumn);
                rank = rankedColumn.Ranking;
                added++;
            }

            if (sortResult)
            {
                NativeDataLayerUtility.SortArray(results, delegate(object x, object y)
                {
                    // Types order as String, Date, Time, then every other type, including DateTime
                    // and Number.
                    return GetTypeNumValue(((BaseRankedColumn)x).ColumnStats.column.Type) - GetTypeNumValue(((BaseRankedColumn)y).ColumnStats.column.Type);
                });
            }

            return results;
        }

        private static int GetTypeNumValue(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.String:
                    return 0;

                case DashboardDataType.Date:
                    return 1;

                case DashboardDataType.Time:
                    return 2;

                default:
                    return 3;
            }
        }

        #endregion

        private static Field GetFieldFromSchemaColumn(TableSchemaColumn column)
        {
            return new Field()
            {
                FieldName = column.Name,
                FieldLabel = column.Label,
                FieldType = column.Type
            };
        }

        /// <summary>
        /// Builds a summarization widget with the category as its only row and one value per
        /// measure. The default grid settings are replaced by chart settings, and the title comes
        /// from the first measure.
        /// </summary>
        private static Widget CreateWidget(BaseDataSourceItem dataSourceItem, List<Field> fields, CategoryRankedColumn categoryColumn, List<Object> numericColumns)
        {
            Widget widget = CreateEmptyWidget();
            widget.Title = GetWidgetTitle(categoryColumn, (NumericRankedColumn) numericColumns[0]);
            TabularDataSpec dataSpec = new TabularDataSpec();
            widget.DataSpec = dataSpec;
            dataSpec.DataSourceItem = dataSourceItem;
            dataSpec.Fields = fields;

            SummarizationSpec summarizationSpec = new SummarizationSpec();
            // Grand totals are hidden on both axes.
            summarizationSpec.HideGrandTotalCol = true;
            summarizationSpec.HideGrandTotalRow = true;
            dataSpec.SummarizationSpec = summarizationSpec;

            Filter filter = null;
            String labelFieldName = categoryColumn.ColumnStats.column.Name;
            SummarizationDimensionField dimension;
            switch (categoryColumn.ColumnStats.column.Type)
            {
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                    // Dates group by year and get an empty-values filter, times group by hour, and
                    // other types group by their raw value.
                    dimension = new SummarizationDateField() { DateAggregationType = DashboardDateAggregationType.Year, FieldName = labelFieldName };
                    filter = DashboardModelUtils.CreateDefaultFilter(DashboardModelUtils.GetField(fields, labelFieldName));
                    filter.FilterType = DashboardFilterEnumType.FilterEmptyValues;
                    break;
                case DashboardDataType.Time:
                    dimension = new SummarizationDateField() { DateAggregationType = DashboardDateAggregationType.Hour, FieldName = labelFieldName };
                    break;
                default: 
                    dimension = new SummarizationRegularField() { FieldName = labelFieldName };
                    break;                
            }
            summarizationSpec.Rows.Add(dimension);
            if (filter != null)
            {
                // Only the category field is replaced by a filtered clone; the other fields stay
                // shared with the fields list.
                dataSpec.Fields = GetFieldsWithFilter(fields, labelFieldName, filter);
            }

            for (int i = 0, count = numericColumns.Count; i < count; i++)
            {
                NumericRankedColumn numericColumn = (NumericRankedColumn)numericColumns[i];
                SummarizationValueField measure = new SummarizationValueField();
                // The count measure counts rows on the category field itself; real numeric columns
                // are summed.
                if (numericColumn.IsCount)
                {
                    measure.FieldName = labelFieldName;
                    measure.AggregationType = DashboardAggregationType.CountRows;
                }
                else
                {
                    measure.FieldName = numericColumn.ColumnStats.column.Name;
                    measure.AggregationType = DashboardAggregationType.Sum;
                }
                summarizationSpec.Values.Add(measure);
            }


            ChartVisualizationSettings chartSettings = new ChartVisualizationSettings();
            chartSettings.LabelField = labelFieldName;
            chartSettings.AllSeries = true;

            widget.VisualizationSettings = chartSettings;

            return widget;
        }

        /// <summary>
        /// Matches field names with case-sensitive Equals and clones only the matching field before
        /// setting its filter.
        /// </summary>
        private static List<Field> GetFieldsWithFilter(List<Field> fields, string fieldName, Filter filter)
        {
            List<Field> results = new List<Field>();
            foreach (Field field in fields)
            {
                if (fieldName.Equals(field.FieldName))
                {
                    Field clone = (Field) field.Clone();
                    clone.Filter = filter;
                    results.Add(clone);
                }
                else
                {
                    results.Add(field);
                }
            }

            return results;
        }

        /// <summary>
        /// Every suggestion starts as a 2x2 grid widget with a fresh id.
        /// </summary>
        private static Widget CreateEmptyWidget()
        {
            return new Widget()
            {
                Title = "New widget",
                RowSpan = 2,
                ColumnSpan = 2,
                Id = NativeDataLayerUtility.NewUuid(),
                VisualizationSettings = new GridVisualizationSettings()
            };
        }

        /// <summary>
        /// For example, the count measure on "Region" gives "By Region", and "Sales" gives "Sales
        /// by Region".
        /// </summary>
        private static string GetWidgetTitle(CategoryRankedColumn categoryColumn, NumericRankedColumn numericColumn)
        {
            string categoryName = categoryColumn.ColumnStats.column.Name;
            if (numericColumn.IsCount)
            {
                return "By " + categoryName;
            }
            return numericColumn.ColumnStats.column.Name + " by " + categoryName;
        }

        /// <summary>
        /// Uses field names, not labels. With no row field it returns the aggregation label alone.
        /// Values must have at least one entry.
        /// </summary>
        private static string GetWidgetTitle(SummarizationSpec spec)
        {
            string rowName = spec.Rows.Count > 0 ? spec.Rows[0].FieldName : null;
            SummarizationValueField value = spec.Values[0];
            string fieldLabel = value.FieldName;
            string aggregationLabel = DashboardModelUtils.GetAggregationLabel(value.FieldName, value.AggregationType);
            if (rowName == null)
            {
                return aggregationLabel;
            }

            if (value.AggregationType == DashboardAggregationType.CountRows)
            {
                return "By " + rowName;
            }
            return fieldLabel + " by " + rowName;
        }
    }

    /// <summary>
    /// Ranking is a penalty, so lower values are preferred.
    /// </summary>
    class BaseRankedColumn
    {
        internal int Ranking { get; set; }
        internal BaseColumnStats ColumnStats { get; set; }
    }

    class CategoryRankedColumn : BaseRankedColumn
    {
       
    }

    class NumericRankedColumn : BaseRankedColumn
    {
        internal bool IsCount { get; set; }
    }
}
