/*
 * Flags outlying values in a table's numeric columns and returns a copy of the table with an extra
 * flag column after each examined column. TransformOutliers picks the columns to examine from the
 * chart settings, where null means every column from index 1. ExecuteOutliers runs the work on the
 * context's task executor and hands PercentilesSupport each column's values without the totals
 * row. CreateTableWithOutliers then rebuilds the column lists, matching columns to results through
 * OutliersResult.inputColumn. The finished table reaches the caller only through successHandler.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Engine.ML;
using Infragistics.ReportPlus.DashboardModel;

using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Analytics
{
	public class OutliersProcessor : BaseDataTableProcessor 
	{

		/// <summary>
		/// Works out the columns to examine from the visualization settings, then starts the
		/// asynchronous run.
		/// </summary>
		public Api.TaskHandle TransformOutliers(IDataLayerContext context, IDataTable table, OutliersTransformation transformation, VisualizationSettings vizSettings, WidgetContext widgetContext, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
		{
			List<Object> inputColumns = GetInputColumns(vizSettings, table);
			return ExecuteOutliers(context, table, transformation, inputColumns, widgetContext, successHandler, errorHandler);
		}

		/// <summary>
		/// For scatter and bubble charts, returns the index of the second column in each group of 2
		/// (scatter) or 3 (bubble) columns after column 0, wrapped as objects. Example: a scatter
		/// table with 5 columns gives 2 (from i = 1) and 4 (from i = 3); a bubble table with 7
		/// columns gives 2 (from i = 1) and 5 (from i = 4). Any other settings give null, so every
		/// column is examined.
		/// </summary>
		private static List<Object> GetInputColumns(VisualizationSettings vizSettings, IDataTable table)
		{
			int n = table.ColumnCount;
			if (vizSettings is ChartVisualizationSettings)
			{
				ChartVisualizationSettings chartVizSettings = (ChartVisualizationSettings)vizSettings;
				if (chartVizSettings.ChartType == DashboardChartType.Scatter || chartVizSettings.ChartType == DashboardChartType.Bubble)
				{
					int skip = chartVizSettings.ChartType == DashboardChartType.Scatter ? 2 : 3;
					List<Object> indices = new List<Object>();
					for (int i = 1; i < n; i++)
					{
						// Scanning stops at the first total column, so no column after it is
						// picked.
						if (table.GetDataColumn(i).IsTotalColumn) break;
						// The i + 1 < n check keeps the picked index inside the table.
						if ((i - 1) % skip == 0 && i + 1 < n)
						{
							indices.Add(NativeDataLayerUtility.WrapInt(i + 1));
						}
					}
					return indices;
				}
			}
			return null;
		}

		private static Api.TaskHandle ExecuteOutliers(IDataLayerContext context, IDataTable table, OutliersTransformation transformation, List<Object> inputs, WidgetContext widgetContext, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
		{
			// Taking one off the count leaves the totals row out of the quartiles and out of the
			// flags.
			int rowCount = table.RowCount;
			if (table.HasTotalsRow()) rowCount--;
			int valueCount = rowCount;
			Api.TaskHandle handle = new Api.TaskHandle();
			// The computation runs on the context's task executor; errors go to errorHandler and
			// the finished table goes to successHandler.
			context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() =>
			{
				int count = table.ColumnCount;
				List<Object> results = new List<Object>();
				for (int i = 1; i < count; i++)
				{
					// Column 0 is never examined; with null inputs every other column is.
					if (inputs == null || IsInputColumn(inputs, i))
					{
						DataColumn column = table.GetDataColumn(i);
						double[] values = column == null ? null : column.values;
						// Columns without a numeric values array, and total columns, get no flag
						// column.
						if (values != null && !column.IsTotalColumn)
						{
							// Returns one entry per data row: NaN for an ordinary value, the value
							// itself for an outlier.
							double[] outliers = PercentilesSupport.GetDataOutliers(values, valueCount);
							results.Add(new OutliersResult(i, outliers));
						}
					}
				}
				// isClipped is false here, so the flag columns carry the outlier values
				// themselves.
				successHandler.Invoke(CreateTableWithOutliers(context, table, valueCount, results, false, widgetContext));
			}), errorHandler);
			return handle;
		}

		private static bool IsInputColumn(List<Object> inputs, int column)
		{
			for (int n = inputs.Count, i = 0; i < n; i++)
			{
				// With -1 as the default, entries that can't be read as ints never match, because
				// examined columns start at 1.
				if (NativeDataLayerUtility.ToInt(inputs[i],  -1) == column) return true;
			}
			return false;
		}

		/// <summary>
		/// Copies every source column in order and, right after each column that has a result,
		/// inserts a numeric column named IsOutlier.&lt;column name&gt;. The source row count and
		/// totals flag are passed on unchanged, so each flag array is padded to the full table
		/// length.
		/// </summary>
		private static ClientDataTable CreateTableWithOutliers(IDataLayerContext context, IDataTable srcTable, int rowCount, List<Object> outlierColumnList, bool isClipped, WidgetContext widgetContext)
		{
			List<Object> dataColumns = new List<Object>();
			List<TableColumn> columns = new List<TableColumn>();
			int outlierCount = outlierColumnList.Count;
			for (int n = srcTable.ColumnCount, i = 0; i < n; i++)
			{
				dataColumns.Add(srcTable.GetDataColumn(i));
				columns.Add(srcTable.GetColumn(i));
				OutliersResult outliersResult = GetOutliersResultForColumn(outlierColumnList, i);
				if (outliersResult != null)
				{
					int column = outliersResult.inputColumn;
					double[] values = outliersResult.outliers;
					DataColumn dataColumn = srcTable.GetDataColumn(column);
					TableColumn tableColumn = srcTable.GetColumn(column);
					DoubleArrayBackedList outliersList = new DoubleArrayBackedList();
					String name = "IsOutlier." + tableColumn.Name;
					String label;
					// A non-empty user language selects the localized text for that language;
					// otherwise the default localization is used.
					if (widgetContext != null && widgetContext.UserLanguage != null && widgetContext.UserLanguage != "") {
						label = NativeDataLayerLocalizeUtil.LocalizeToLanguage("IsOutlier", widgetContext.UserLanguage);
					} else {
						label = NativeDataLayerLocalizeUtil.Localize("IsOutlier");
					} 
					// When more than one column is flagged, the column label is appended so the
					// flag columns can be told apart.
					if (outlierCount > 1)
					{
						label = label + " " + tableColumn.Label;
					}
					for (int j = 0; j < rowCount; j++)
					{
						// In clipped mode, a flag value above zero is replaced by the row's value
						// from column 1, and anything else becomes NaN.
						if (isClipped) {
							outliersList.Add(values[j] > 0.0 ? NativeDataLayerUtility.ToDouble(srcTable.GetValue(j, 1)) : double.NaN);
						} else {
							outliersList.Add(values[j]);
						}
					}
					// The source columns keep their totals row, so the flags get an empty one.
					if (srcTable.HasTotalsRow())
						outliersList.Add(double.NaN);
					dataColumns.Add(new DataColumn(new TableSchemaColumn(name, label, DashboardDataType.Number), outliersList.GetBackingArray()));
					columns.Add(CreateResultNumericColumn(tableColumn, name, label, "FeatureOutliers", tableColumn.Name));
				} 
			} 
			// The new table keeps the source's row count, totals row, truncation and transposed
			// fields.
			return ClientDataTableFactory.CreateDataTableWithCells(context, widgetContext, columns, dataColumns, srcTable.RowCount, srcTable.HasTotalsRow(), srcTable.Truncated, srcTable.TransposedFields);
		}

		/// <summary>
		/// Linear search that returns null when the column produced no result.
		/// </summary>
		private static OutliersResult  GetOutliersResultForColumn(List<Object> outliersResults, int columnIndex)
		{
			for (int n = outliersResults.Count, i = 0; i < n; i++)
			{
				OutliersResult  result = (OutliersResult )outliersResults[i];
				if (result.inputColumn == columnIndex) return result;
			}
			return null;
		}
	}

	/// <summary>
	/// Pairs a column index with the per-row outlier array returned by
	/// PercentilesSupport.GetDataOutliers.
	/// </summary>
	public class OutliersResult
	{
		public int inputColumn;
		public double[] outliers;
		public OutliersResult(int columnIndex, double[] values)
		{
			inputColumn = columnIndex;
			outliers = values;
		}
	}

}
