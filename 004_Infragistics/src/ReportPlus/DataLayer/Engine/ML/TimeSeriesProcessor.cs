/*
 * Adds forecast rows and columns to a data table, using Holt-Winters triple exponential smoothing
 * for time-series forecasts and linear regression for trend lines. Each public entry point checks
 * its preconditions and then runs the computation on the context's task executor. It collects one
 * ForecastResult per usable numeric column and passes them to CreateTableWithForecast. That method
 * rebuilds every source column, pads existing columns for the new rows, and inserts Forecast,
 * Lower and Upper columns after each forecasted one. Results and failures are reported through the
 * success and error callbacks rather than through return values.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    public class TimeSeriesProcessor : BaseDataTableProcessor
    {
        public TaskHandle TransformTimeSeries(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataTable table, TimeSeriesTransformation transformation,
            DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            // Forecasting is the only time-series transformation handled. Any other type reports
            // an error immediately and returns a fresh handle.
            if (transformation is ForecastingTransformation)
            {
                return this.ExecuteForecast(context, requestContext, table, (ForecastingTransformation)transformation, successHandler, errorHandler);
            }
            else
            {
                errorHandler(new ReportPlusError("Time Series transformation not supported"));
                return new TaskHandle();
            }
        }

        public TaskHandle TransformLinearRegression(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataTable table, LinearRegressionTransformation transformation,
            VisualizationSettings vizSettings, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            // For scatter and bubble charts this yields explicit x/y column pairs. For any other
            // visualization it yields null, which makes ExecuteLinearRegression regress every
            // column against row position.
            List<object> inputs = GetInputColumnsForLinearRegression(vizSettings, table);
            return this.ExecuteLinearRegression(context, requestContext, table, transformation, inputs, successHandler, errorHandler);
        }

        /// <summary>
        /// Builds at most one pair, with x in column i and y in column i+1, at the first column
        /// from index 1 that satisfies the step rule. Because i = 1 always satisfies (i - 1) % step
        /// == 0, the pair is (1, 2) whenever there are at least three columns and column 1 is not a
        /// total. With only two columns the list comes back empty, not null, and then no column
        /// gets a regression.
        /// </summary>
        private static List<object> GetInputColumnsForLinearRegression(VisualizationSettings vizSettings, IDataTable table)
        {
            int N = table.ColumnCount;
            if (vizSettings is ChartVisualizationSettings)
            {
                ChartVisualizationSettings chartVizSettings = (ChartVisualizationSettings) vizSettings;
                if (chartVizSettings.ChartType==DashboardChartType.Scatter ||chartVizSettings.ChartType==DashboardChartType.Bubble)               {
                    // Scatter data uses two value columns per series and bubble data uses three
                    // (x, y, size), so the step is 2 or 3.
                    int step = chartVizSettings.ChartType == DashboardChartType.Scatter ? 2 : 3;
                    List<object> inputs = new List<object>();
                    for (int i = 1; i < N; ++i)
                    {
                        if (table.GetDataColumn(i).IsTotalColumn)
                        {
                            break;
                        }
                        else if (((i - 1) % step == 0) && (i + 1 < N))
                        {
                            inputs.Add(new LinearRegressionInput(i,i+1));
                            break;
                        }
                    }
                    return inputs;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty table is never date based. XMLA hierarchy columns are checked by their
        /// dimension type, and every other column by its data type.
        /// </summary>
        private static bool IsFirstColumnDateBased(IDataTable table)
        {
            if (table.ColumnCount == 0)
            {
                return false;
            }
            TableColumn col = table.GetColumn(0);
            if (col is XmlaHierarchyColumn)
            {
                XmlaDimensionElement srcDim = ((XmlaHierarchyColumn) col).SourceElement;
                return srcDim != null && srcDim.DimensionType == DashboardXmlaDimensionEnumType.Date;
            }
            else
            {
                return DashboardModelUtils.IsDateBasedDataType(col.Type);
            }
        }

        private TaskHandle ExecuteForecast(IDataLayerContext context,
            IDataLayerRequestContext requestContext,
            IDataTable table, ForecastingTransformation transformation,
            DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            int seasonLength = transformation.SeasonLength;
            // Season lengths under 4, or a first column that is not a date, return the table
            // unchanged and synchronously, without starting a task.
            if (seasonLength < 4 || !IsFirstColumnDateBased(table))
            {
                successHandler(table);
                return task;
            }

            // At least one period is always forecast, even if the transformation asks for zero or
            // fewer.
            int periodsToForecast = Math.Max(1, transformation.PeriodsToForecast);
            context.TaskExecutor.ExecuteAsync(
                delegate
                {
                    int rowCount = table.RowCount;
                    if (table.HasTotalsRow())
                    {
                        --rowCount; // Skip totals row
                    }

                    // Holt-Winters needs at least two full seasons, so a season length of 12 needs
                    // 24 or more data rows. Shorter tables are returned unchanged.
                    if (rowCount < seasonLength * 2)
                    {
                        successHandler(table);
                        return;
                    }

                    int columnCount = table.ColumnCount;
                    var forecastResults = new List<object>();
                    // Column 0 is the date axis and is never forecast. Missing columns and total
                    // columns are skipped.
                    for (int i = 1; i < columnCount; ++i)
                    {
                        DataColumn dataColumn = table.GetDataColumn(i);
                        double[] values = dataColumn == null || dataColumn.IsTotalColumn ? null : dataColumn.values;
                        if (values != null)
                        {
                            // rowCount excludes the totals row, so the smoothing only sees real
                            // data rows.
                            HWResult hwResult = ForecastingETS.TripleExponentialSmoothing(values, rowCount, seasonLength, periodsToForecast);
                            double[] forecast = hwResult.data;
                            // 1.96 standard deviations gives the roughly 95% band.
                            // GetForecastBound then widens it per step and applies the
                            // minimum-width rules.
                            double boundDiff = 1.96 * hwResult.residualsStdDev; // 95% confidence
                            double[] forecastUpper = GetForecastBound(forecast, boundDiff, rowCount, false);
                            double[] forecastLower = GetForecastBound(forecast, boundDiff, rowCount, true);
                            forecastResults.Add(new ForecastResult(i, forecast, forecastLower, forecastUpper));
                        }
                    }

                    // startPos is rowCount and false means history rows show only the last actual
                    // value in the Forecast column. See AddForecastColumn.
                    successHandler(CreateTableWithForecast(context, requestContext, table, forecastResults, rowCount, false));
                },
                errorHandler);
            return task;
        }


        private TaskHandle ExecuteLinearRegression(IDataLayerContext context,
            IDataLayerRequestContext requestContext,
            IDataTable table, LinearRegressionTransformation transformation,
            List<object> inputs,
            DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            context.TaskExecutor.ExecuteAsync(
                delegate
                {
                    int rowCount = table.RowCount;
                    if (table.HasTotalsRow())
                    {
                        --rowCount; // Skip totals row
                    }

                    // A fit needs at least two data rows. Otherwise the table passes through
                    // unchanged.
                    if (rowCount < 2)
                    {
                        successHandler(table);
                        return;
                    }
                    // Only the position-based mode (no inputs) extends the table with future
                    // periods. Scatter and bubble regressions fit only the existing points.
                    int forecastLength = inputs == null ? Math.Max(0, transformation.PeriodsToForecast) : 0;
                    int xColumnIndex = -1;
                    int columnCount = table.ColumnCount;
                    var forecastResults = new List<object>();
                    for (int i = 1; i < columnCount; ++i)
                    {
                        // Without inputs, x index -1 means no x column, so IsValidRegressionInput
                        // treats x as 0 and the x values passed on are null. With inputs, only the
                        // column named as a y column gets a regression.
                        LinearRegressionInput linearRegressionInput = inputs == null ?  new LinearRegressionInput(-1, i) : GetLinearRegressionInputForColumn(inputs, i);
                        if (linearRegressionInput != null)
                        {
                            DataColumn c = table.GetDataColumn(i);
                            double[] yValues = c == null || c.IsTotalColumn ? null : c.values;
                            if (yValues != null)
                            {
                                DataColumn xValuesColumn = linearRegressionInput.xValuesColumnIndex < 0 ?  null : table.GetDataColumn(linearRegressionInput.xValuesColumnIndex);
                                // Keeps the first x index seen, which becomes the sort key of the
                                // result.
                                if (xColumnIndex < 0)
                                {
                                    xColumnIndex = linearRegressionInput.xValuesColumnIndex;
                                }
                                double[] xValues = xValuesColumn == null ? null : xValuesColumn.values;
                                if (IsValidRegressionInput(xValues, yValues, rowCount))
                                {
                                    LinearRegressionResult linearRegression = LinearRegressionSupport.LinearRegression(xValues, yValues, rowCount, forecastLength);
                                    forecastResults.Add(new ForecastResult(i, linearRegression.values, linearRegression.lowerValues,
                                        linearRegression.upperValues));
                                }
                            }
                        }
                    }
                    IDataTable newTable = CreateTableWithForecast(context, requestContext, table, forecastResults, rowCount, true);
                    if (xColumnIndex >= 0)
                    {
                        // Scatter and bubble results are re-sorted ascending by the x column, so
                        // the fitted line runs in x order rather than source row order.
                        newTable = SortDataTableByColumn(newTable, xColumnIndex, DashboardSortingType.Asc);
                    }
                    successHandler(newTable);
                },
                errorHandler);
            return task;
        }

        /// <summary>
        /// Marks only the chosen column for sorting. Every other column gets the no-sort type, and
        /// the single sort index names the chosen column.
        /// </summary>
        private static IDataTable SortDataTableByColumn(IDataTable table, int columnIndex, DashboardSortingType sorting)
        {
            int[] sortTypes = new int[table.ColumnCount];
            int[] sortIndexes = new int[1];
            for (int i = 0; i < table.ColumnCount; ++i)
            {
                if (i == columnIndex)
                {
                    sortTypes[i] = sorting == DashboardSortingType.Asc ? Sorter.Sort_Asc : Sorter.Sort_Desc;    // 1 for asc, 2 for desc
                    sortIndexes[0] = columnIndex;
                }
                else
                {
                    sortTypes[i] = Sorter.Sort_None;                                            // 0 for no sorting                    
                }
            }

            return table.SortedTable(sortTypes, sortIndexes);
        }

        /// <summary>
        /// Stops as soon as two rows have both values present, because two points are enough for a
        /// line. A null x array counts every x as 0, so only the y values decide.
        /// </summary>
        private bool IsValidRegressionInput(double[] xValues, double[] yValues, int valueCount)
        {
            int validValues = 0;
            for (int i = 0; i < valueCount; ++i)
            {
                double x = xValues == null ? 0 : xValues[i];
                double y = yValues[i];
                if (!double.IsNaN(x) && !double.IsNaN(y))
                {
                    ++validValues;
                    if (validValues == 2)
                    {
                        break;
                    }
                }
            }
            return validValues == 2;
        }

        /// <summary>
        /// Linear search by y column. It returns null when the column is not the y side of any
        /// pair, and then the column gets no regression.
        /// </summary>
        private static LinearRegressionInput GetLinearRegressionInputForColumn(List<object> inputs, int columnIndex)
        {
            int count = inputs.Count;
            for (int i = 0; i < count; ++i)
            {
                LinearRegressionInput linearRegressionInput = (LinearRegressionInput)inputs[i];
                if (linearRegressionInput.yValuesColumnIndex == columnIndex)
                {
                    return linearRegressionInput;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the source table itself when nothing was forecast. Otherwise the new row count
        /// is srcRowCount + forecastLength - startPos. For example, 24 data rows with a 30-value
        /// forecast array give 30 rows. The loops stop at srcRowCount, so any totals row is left
        /// out of the new table.
        /// </summary>
        private static IDataTable CreateTableWithForecast(IDataLayerContext context,
            IDataLayerRequestContext requestContext,
            IDataTable srcTable,
            List<object> forecastResults,
            int startPos,
            bool useForecastForOldValues)
        {
            if (forecastResults.Count == 0)
            {
                return srcTable;
            }
            // The length of the first result sets the appended row count for every column.
            int forecastLength = ((ForecastResult)forecastResults[0]).forecast.Length;
            int srcRowCount = srcTable.RowCount;
            if (srcTable.HasTotalsRow())
            {
                --srcRowCount;
            }

            var newDataColumns = new List<object>();
            var newColumns = new List<TableColumn>();
            int nSources = forecastResults.Count;
            int srcColumnCount = srcTable.ColumnCount;
            for (int i = 0; i < srcColumnCount; ++i)
            {
                TableColumn col = srcTable.GetColumn(i);
                // Any column type other than Number is copied as a category column and extended
                // with generated or empty cells.
                if (col.Type != DashboardDataType.Number)
                {
                    AddExistingCategoryColumn(context, newColumns, newDataColumns, srcTable, i, srcRowCount, startPos, forecastLength);
                }
                else
                {
                    AddExistingNumericColumn(context, newColumns, newDataColumns, srcTable, i, srcRowCount, startPos, forecastLength);
                    var forecast = GetForecastResultForColumn(forecastResults, i);
                    if (forecast != null)
                    {
                        // With one forecast the new columns are plain "Forecast", "Lower" and
                        // "Upper". With several, each gets "." plus its source column name so the
                        // names stay distinct.
                        string suffix = nSources == 1 ? "" : ("." + col.Name);
                        AddForecastColumn(context, newColumns, newDataColumns, srcTable, forecast, suffix, srcRowCount, startPos, forecastLength, useForecastForOldValues);
                    }
                }
            }
            return ClientDataTableFactory.CreateDataTableWithCells(context, requestContext, newColumns, newDataColumns, srcRowCount + forecastLength - startPos, false, srcTable.Truncated, srcTable.TransposedFields);
        }

        private static ForecastResult GetForecastResultForColumn(List<object> forecastResults, int columnIndex)
        {
            int count = forecastResults.Count;
            for (int i = 0; i < count; ++i)
            {
                ForecastResult forecast = (ForecastResult)forecastResults[i];
                if (forecast.inputColumn == columnIndex)
                {
                    return forecast;
                }
            }
            return null;
        }

        private static void AddExistingNumericColumn(IDataLayerContext context,
            List<TableColumn> newColumns, List<object> newDataColumns,
            IDataTable srcTable, int columnIndex, int srcRowCount, int startPos, int forecastLength)
        {
            TableColumn srcColumn = srcTable.GetColumn(columnIndex);
            DataColumn srcDataColumn = srcTable.GetDataColumn(columnIndex);
            DoubleArrayBackedList valuesList = new DoubleArrayBackedList();
            for (int i = 0; i < srcRowCount; ++i)
            {
                valuesList.Add(NativeDataLayerUtility.ToDouble(srcTable.GetValue(i, columnIndex)));
            }
            // Pads the original column with NaN for each appended row, so its length matches the
            // forecast columns.
            for (int i = startPos; i < forecastLength; ++i)
            {
                valuesList.Add(double.NaN);
            }
            newDataColumns.Add(new DataColumn(new TableSchemaColumn(srcDataColumn.name, srcDataColumn.label, srcDataColumn.type), valuesList.GetBackingArray()));
            newColumns.Add(srcColumn);
        }

        private static void AddForecastColumn(IDataLayerContext context,
            List<TableColumn> newColumns, List<object> newDataColumns,
            IDataTable srcTable, ForecastResult forecastResult,
            string columnNameSuffix,
            int srcRowCount, int startPos, int forecastLength, bool useForecastForOldValues)
        {
            int inputColumn = forecastResult.inputColumn;
            double[] forecast = forecastResult.forecast;
            double[] lower = forecastResult.lower;
            double[] upper = forecastResult.upper;
            TableColumn srcColumn = srcTable.GetColumn(inputColumn);
            DoubleArrayBackedList valuesList = new DoubleArrayBackedList();
            DoubleArrayBackedList lowerList = new DoubleArrayBackedList();
            DoubleArrayBackedList upperList = new DoubleArrayBackedList();
            string newName = "Forecast" + columnNameSuffix;
            string newLabel = newName;
            string lowerName = "Lower" + columnNameSuffix;
            string lowerLabel = lowerName;
            string upperName = "Upper" + columnNameSuffix;
            string upperLabel = upperName;
            // Bound columns are produced only when both arrays exist. Otherwise only the Forecast
            // column is added.
            bool addExtraBounds = lower != null && upper != null;

            int lastSrcRow = srcRowCount - 1;
            for (int i = 0; i < srcRowCount; ++i)
            {
                double value;
                // In forecast mode, history rows are NaN except the last, which repeats the actual
                // value so the forecast line joins the data. In regression mode, history rows show
                // the fitted values.
                if (i == lastSrcRow && !useForecastForOldValues)
                {
                    value = NativeDataLayerUtility.ToDouble(srcTable.GetValue(i, inputColumn));
                }
                else if (useForecastForOldValues)
                {
                    value = forecast[i];
                }
                else
                {
                    value = double.NaN;
                }
                valuesList.Add(value);
                if (addExtraBounds)
                {
                    // Over the history rows the bounds equal the line itself, so the band only
                    // opens in the appended rows.
                    lowerList.Add(value);
                    upperList.Add(value);
                }
            }
            // Appended rows read the forecast arrays from startPos onward, which lines them up
            // with the rows after the source data.
            for (int i = startPos; i < forecastLength; ++i)
            {
                valuesList.Add(forecast[i]);
                if (addExtraBounds)
                {
                    lowerList.Add(lower[i]);
                    upperList.Add(upper[i]);
                }
            }
            newDataColumns.Add(
             new DataColumn(new TableSchemaColumn(newName, newLabel, DashboardDataType.Number), valuesList.GetBackingArray()));
            if (addExtraBounds)
            {
                newDataColumns.Add(
                    new DataColumn(new TableSchemaColumn(lowerName, lowerLabel, DashboardDataType.Number), lowerList.GetBackingArray()));
                newDataColumns.Add(
                    new DataColumn(new TableSchemaColumn(upperName, upperLabel, DashboardDataType.Number), upperList.GetBackingArray()));
            }
            // The feature tag and source column name mark each result column as forecast value,
            // lower or upper bound of that source column.
            newColumns.Add(CreateResultNumericColumn(srcColumn, newName, newLabel, "FeatureForecastValue", srcColumn.Name));
            if (addExtraBounds)
            {
                newColumns.Add(CreateResultNumericColumn(srcColumn, lowerName, lowerLabel, "FeatureForecastLower", srcColumn.Name));
                newColumns.Add(CreateResultNumericColumn(srcColumn, upperName, upperLabel, "FeatureForecastUpper", srcColumn.Name));
            }
        }

        private static void AddExistingCategoryColumn(IDataLayerContext context,
            List<TableColumn> newColumns, List<object> newDataColumns,
            IDataTable srcTable, int columnIndex, int srcRowCount, int startPos, int forecastLength)
        {
            DataColumn srcDataColumn = srcTable.GetDataColumn(columnIndex);
            ObjectArrayBackedList valuesList = new ObjectArrayBackedList();
            // Cells are copied only when the source column has them. A null list means the new
            // column also gets no cells.
            ObjectArrayBackedList cellsList = srcDataColumn.cells == null ? null : new ObjectArrayBackedList();
            for (int i = 0; i < srcRowCount; ++i)
            {
                valuesList.Add(srcTable.GetValue(i, columnIndex));
                if (cellsList != null)
                {
                    cellsList.Add(srcTable.GetCell(i, columnIndex));
                }
            }

            // The first existing cell is the template for new hierarchy cells, so appended members
            // match the source hierarchy.
            object firstCell = cellsList == null ? null : cellsList.GetBackingArray()[0];
            for (int i = startPos; i < forecastLength; ++i)
            {
                // Only column 0, the date axis, gets generated future values. Other category
                // columns get empty strings in appended rows.
                TableCell forecastCell = columnIndex != 0 ? null :
                    GetForecastCell(context, srcTable, i);
                valuesList.Add(forecastCell == null ? "" : forecastCell.Value);
                if (cellsList != null)
                {
                    if (firstCell is HierarchyCell)
                    {
                        HierarchyCell newCell =
                            BaseDataTableProcessor.CreateNewHierarchyCell(
                                forecastCell == null ? "" : forecastCell.Value,
                                forecastCell == null ? "" : forecastCell.FormattedValue,
                                (HierarchyCell)firstCell);
                        cellsList.Add(newCell);
                    }
                    else if (forecastCell != null)
                    {
                        cellsList.Add(forecastCell);
                    }
                    else
                    {
                        cellsList.Add(new TableCell());
                    }
                }
            }
            DataColumn newDataColumn = new DataColumn(
                new TableSchemaColumn(srcDataColumn.name, srcDataColumn.label, srcDataColumn.type),
                valuesList.GetBackingArray());
            newDataColumns.Add(newDataColumn);
            if (cellsList != null)
            {
                // Cells are attached after the column is built, and only when the source column
                // had cells.
                newDataColumn.cells = cellsList.GetBackingArray();
            }
            newColumns.Add(srcTable.GetColumn(columnIndex));
        }

        /// <summary>
        /// Returns null unless column 0 is a pivot column summarized by a date field. It also
        /// returns null when the last data row has no date, and then callers fall back to empty
        /// values.
        /// </summary>
        private static TableCell GetForecastCell(IDataLayerContext context, IDataTable srcTable, int position)
        {
            TableColumn col = srcTable.GetColumn(0);
            if (col is PivotAdhocColumn)
            {
                PivotAdhocColumn pcol = (PivotAdhocColumn)col;
                if (pcol.DimensionField is SummarizationDateField)
                {
                    DashboardDateAggregationType agg = ((SummarizationDateField) pcol.DimensionField).DateAggregationType;
                    DateFormattingSpec formatSpec = ((SummarizationDateField)pcol.DimensionField).DateFormatting;
                    if (formatSpec == null)
                    {
                        formatSpec = context.Formatting.GetDefaultDateAggregationFormattingSpec(pcol.Type, agg);
                    }
                    // Skips the totals row so the base date is the last real data row.
                    int lastSrcRow = srcTable.HasTotalsRow() ? srcTable.RowCount - 2 : srcTable.RowCount - 1;
                    DateTime? lastSrcValue = (DateTime?)srcTable.GetValue(lastSrcRow, 0);
                    if (!NativeNullableUtility.IsNullDateTime(lastSrcValue))
                    {
                        // Adds one aggregation unit per row past the last data row. With monthly
                        // aggregation and last row 23, position 24 gets +1 month and position 25
                        // gets +2 months.
                        DateTime newValue = NativeDateFilterUtility.AddDateComponent(lastSrcValue.Value, agg, position - lastSrcRow);
                        string formattedValue = context.Formatting.FormatAggregatedDate(newValue, col.Type, agg, formatSpec);
                        return new TableCell(newValue, formattedValue);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Entries before the last actual row are NaN and the last actual row equals the forecast
        /// value, so the band starts at a point. After that the offset is scaled by sqrt(i / (i -
        /// 1)), for example sqrt(25/24), about 1.02, at i = 25.
        /// </summary>
        private static double[] GetForecastBound(double[] values, double boundDiff, int valueCount, bool lower)
        {
            int valuesLen = values.Length;
            double[] bound = new double[valuesLen];
            double signedDiff = lower ? -boundDiff : boundDiff;
            for (int i = 0; i < valuesLen; ++i) {
                if (i < valueCount - 1) {
                    bound[i] = double.NaN;
                } else if (i == valueCount - 1) {
                    bound[i] = values[i];
                } else {
                    bound[i] = values[i] + GetCorrectedDiff(signedDiff, values[i]) * Math.Sqrt(((double)i) / (i - 1));
                }
            }
            return bound;
        }
        
        /// <summary>
        /// Enforces a minimum half-width relative to the forecast value. With value 100, a diff of
        /// 2 becomes 4, a diff of 10 becomes 40, and a diff of 50 stays 50. The sign of diff is
        /// kept in each case.
        /// </summary>
        private static double GetCorrectedDiff(double diff, double value)
        {
            double absDiff = Math.Abs(diff);
            double absValue = Math.Abs(value);
            double minDiffLinear4Percent = absValue * 0.04d;
            if (absDiff < minDiffLinear4Percent) 
            {
                return diff < 0 ? -minDiffLinear4Percent : minDiffLinear4Percent;
            }
            double minDiffLinear40Percent = absValue * 0.4d;
            if (absDiff < minDiffLinear40Percent)
            {
                return diff < 0 ? -minDiffLinear40Percent : minDiffLinear40Percent;
            }
            return diff;
        }
    }


    /// <summary>
    /// Carries the results for one source column. The forecast array may hold fitted history values
    /// as well as future ones, and lower and upper may be null.
    /// </summary>
    public class ForecastResult
    {
        public double[] forecast;
        public double[] lower;
        public double[] upper;
        public int inputColumn;

        public ForecastResult(int srcColumnIndex, double[] f, double[] l, double[] u)
        {
            this.inputColumn = srcColumnIndex;
            this.forecast = f;
            this.lower = l;
            this.upper = u;
        }
    }

    /// <summary>
    /// An x index of -1 means no x column, so the regression uses row position. The constructor
    /// takes x first, then y.
    /// </summary>
    public class LinearRegressionInput
    {
        public int yValuesColumnIndex;
        public int xValuesColumnIndex;
        public LinearRegressionInput(int xIndex, int yIndex)
        {
            this.xValuesColumnIndex = xIndex;
            this.yValuesColumnIndex = yIndex;
        }
    }
}
