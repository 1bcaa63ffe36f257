/*
 * Sends a table's rows to an Azure ML data-processing task and turns the returned columns into a
 * new table. ExecuteModel converts the rows into dictionaries keyed by input field through
 * GetInputData and passes them to the AzureTaskExecutor held by the instance. On success,
 * CreateTableWithResult builds the result. It either puts the output columns beside the source
 * columns (CreateTableCombiningResults with GetResultDataColumns) or stacks the result rows under
 * the source rows (CreateTableAppendingResults). Failures found here are reported through
 * errorHandler, and successHandler is then not called.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
	public class MLProcessor : BaseDataTableProcessor
	{

		/// <summary>
		/// Created once per processor and used for every Azure task it runs.
		/// </summary>
		private AzureTaskExecutor _azureExecutor;

		public MLProcessor() : base()
		{
			_azureExecutor = new AzureTaskExecutor();
		}

		public Api.TaskHandle ExecuteMLModel(IDataLayerContext context, IDataTable table, MLPostTransformation transformation, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
		{
			return ExecuteModel(context, table, transformation, successHandler, errorHandler);
		}

		/// <summary>
		/// Only AzureMLDataProcessingTask is handled; any other task type is reported through
		/// errorHandler and gets an empty TaskHandle.
		/// </summary>
		private Api.TaskHandle ExecuteModel(IDataLayerContext context, IDataTable table, MLPostTransformation transformation, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
		{
			DataProcessingTask dataTask = transformation.DataProcessingTask;
			if (dataTask is AzureMLDataProcessingTask)
			{
				CPList inputLists = GetInputData(EngineUtility.GetDataColumns(table), table.RowCount, table.HasTotalsRow(), dataTask.InputFields, errorHandler);
				// A null list means GetInputData has already reported the problem, so an empty
				// handle is returned without calling the executor.
				if (inputLists == null)
				{
					return new Api.TaskHandle();
				}
				return _azureExecutor.ExecuteDataTask(context, (AzureMLDataProcessingTask)dataTask, inputLists, dataTask.Parameters, dataTask.OutputFields, new DataLayerObjectSuccessBlock((Object o) =>
				{
					CPList lists = (CPList)o;
					IDataTable resultTable = CreateTableWithResult(context, table, transformation, lists, errorHandler);
					// A null table means a size, column or type check failed and was reported, so
					// successHandler is skipped.
					if (resultTable != null)
					{
						successHandler.Invoke(resultTable);
					}
				}), errorHandler);
			}
			errorHandler.Invoke(new ReportPlusError("Unsupported data processing task"));
			return new Api.TaskHandle();
		}

		/// <summary>
		/// Builds one dictionary per data row, keyed by each field's InputColumnName. In this code
		/// ResultColumnName names the source column to read; when it is empty, FixedValue is sent
		/// for every row instead. For example, a field with InputColumnName "age", no
		/// ResultColumnName and FixedValue "30" adds "age" = "30" to each row. A missing field name
		/// or a column that can't be found is reported, and null is returned.
		/// </summary>
		public static CPList GetInputData(List<Object> dataColumns, int rowCount, bool hasTotalRow, List<DataProcessingInputField> inputFields, DataLayerErrorBlock errorHandler)
		{
			CPList inputs = new CPList();
			// Taking one off the count leaves out the final row, which is where the totals row is
			// taken to be.
			if (hasTotalRow)
			{
				rowCount--;
			}
			int fieldCount = inputFields.Count;
			int columnCount = dataColumns.Count;
			List<String> fieldNames = new List<String>();
			// Holds each field's source column index, or -1 for a fixed value; all are resolved
			// once before the row loop.
			int[] columnIndices = new int[fieldCount];
			List<String> defaultValues = new List<String>();
			for (int i = 0; i < fieldCount; i++)
			{
				DataProcessingInputField inputField = inputFields[i];
				String fieldName = inputField.InputColumnName;
				String columnName = inputField.ResultColumnName;
				if (string.IsNullOrEmpty(fieldName))
				{
					errorHandler(new ReportPlusError("No field name specified for input column #" + i));
					return null;
				}
				fieldNames.Add(fieldName);
				int columnIndex;
				if (string.IsNullOrEmpty(columnName))
				{
					// Only a null FixedValue fails; any other value is sent as it is.
					String value = inputField.FixedValue;
					if (value == null)
					{
						errorHandler(new ReportPlusError("No result column name specified for input column #" + i));
						return null;
					}
					defaultValues.Add(value);
					columnIndices[i] = -1;
				}
				else
				{
					// This placeholder keeps defaultValues aligned by index with fieldNames and
					// columnIndices.
					defaultValues.Add("");
					columnIndex = -1;
					// Names are matched exactly, and the first matching column wins.
					for (int j = 0; j < columnCount; j++)
					{
						if (columnName == ((DataColumn)dataColumns[j]).name)
						{
							columnIndex = j;
							break;
						}
					}
					if (columnIndex < 0)
					{
						errorHandler.Invoke(new ReportPlusError("Column not found: " + columnName));
						return null;
					}
					columnIndices[i] = columnIndex;
				}
			}
			for (int k = 0; k < rowCount; k++)
			{
				Dictionary<String, Object> row = new Dictionary<String, Object>();
				for (int j = 0; j < fieldCount; j++)
				{
					String fieldName = fieldNames[j];
					int columnIndex = columnIndices[j];
					if (columnIndex < 0)
					{
						row[fieldName] = defaultValues[j];
						continue;
					}
					DataColumn column = (DataColumn)dataColumns[columnIndex];
					// Each case either writes a value or, through continue, leaves the key out of
					// this row; a null date or a NaN number is omitted rather than sent as null.
					switch (column.type)
					{
						case DashboardDataType.Date:
						case DashboardDataType.Time:
						case DashboardDataType.DateTime:
							DateTime? ldt = null;
							if (column.labels != null) ldt = (DateTime?)column.labels[k];
							if (NativeNullableUtility.IsNullDateTime(ldt))
							{
								continue;
							}
							// Dates are sent as XML date-time strings.
							row[fieldName] = NativeDataLayerUtility.SerializeXmlDateTime(NativeNullableUtility.UnwrapDateTime(ldt));
							break;
						case DashboardDataType.Number:
							double value_an = column.values == null ? double.NaN : column.values[k];
							if (double.IsNaN(value_an))
							{
								continue;
							}
							row[fieldName] = NativeDataLayerUtility.WrapDouble(value_an);
							break;
						default:
							// Other types send the label's text, and null becomes an empty string.
							object label = column.labels == null ? null : column.labels[k];
							row[fieldName] = label == null ? "" : label.ToString();
							break;
					}
				}
				inputs.Add(row);
			}
			return inputs;
		}

		/// <summary>
		/// Returns the source table unchanged when the service sent no lists. The result row count
		/// comes from the first list, read as a numeric or object list by its runtime type. The
		/// source count leaves out the totals row. AppendResults chooses between the stacked layout
		/// and the side-by-side layout.
		/// </summary>
		private static IDataTable CreateTableWithResult(IDataLayerContext context, IDataTable srcTable, MLPostTransformation transformation, CPList lists, DataLayerErrorBlock errorHandler)
		{
			List<DataProcessingOutputField> outputFields = transformation.DataProcessingTask.OutputFields;
			bool appendResults = transformation.AppendResults;
			Object firstList = lists.Count == 0 ? null : lists[0];
			if (firstList == null) { return srcTable; }
			int resultRowCount;
			if (firstList is DoubleArrayBackedList)
			{
				resultRowCount = ((DoubleArrayBackedList)firstList).GetSize();
			}
			else
			{
				resultRowCount = ((ObjectArrayBackedList)firstList).GetSize();
			}
			int srcRowCount = srcTable.RowCount;
			if (srcTable.HasTotalsRow())
			{
				srcRowCount--;
			}
			if (appendResults)
			{
				return CreateTableAppendingResults(context, srcTable, transformation.DataProcessingTask, lists, srcRowCount, resultRowCount, errorHandler);
			}
			return CreateTableCombiningResults(context, srcTable, transformation.DataProcessingTask, lists, srcRowCount, resultRowCount, errorHandler);
		}

		/// <summary>
		/// Places the output columns to the right of the source columns; GetResultDataColumns
		/// checks the row counts and builds the data list.
		/// </summary>
		private static IDataTable CreateTableCombiningResults(IDataLayerContext context, IDataTable srcTable, DataProcessingTask dataTask, CPList lists, int srcRowCount, int rowCount, DataLayerErrorBlock errorHandler)
		{
			int count = srcTable.ColumnCount;
			List<Object> resultDataColumns = new List<Object>();
			for (int i = 0; i < count; i++)
			{
				resultDataColumns.Add(srcTable.GetDataColumn(i));
			}
			resultDataColumns = GetResultDataColumns(context, resultDataColumns, dataTask, lists, null, srcRowCount, rowCount, errorHandler);
			if (resultDataColumns == null) return null;
			List<DataProcessingOutputField> outputFields = dataTask.OutputFields;
			List<TableColumn> columns = new List<TableColumn>();
			for (int i = 0; i < count; i++)
			{
				// _rp_rowid columns are skipped here because GetResultDataColumns drops them from
				// the data list, and this keeps the schema and data lists aligned.
				if (srcTable.GetDataColumn(i).name == "_rp_rowid") continue;
				columns.Add(srcTable.GetColumn(i));
			}
			{
				int outputCount = outputFields.Count;
				for (int fieldIndex = 0; fieldIndex < outputCount; fieldIndex++)
				{
					DataProcessingOutputField field = outputFields[fieldIndex];
					columns.Add(CreateResultColumn(null, field.ResultColumnName, field.ResultColumnName, field.FeatureName, null, field.DataType));
				}
			}
			// The table is built with the result row count and no totals row.
			return new ClientDataTable(columns, resultDataColumns, rowCount, false, srcTable.Truncated, srcTable.TransposedFields);
		}

		/// <summary>
		/// Public so that other callers can pass a tableAlias, which prefixes each output column
		/// name as alias.ResultColumnName while the label stays unprefixed. Result lists are
		/// matched to output fields by position and cast by the field's declared DataType, so a
		/// Number field must come back as a DoubleArrayBackedList.
		/// </summary>
		public static List<Object> GetResultDataColumns(IDataLayerContext context, List<Object> srcDataColumns, DataProcessingTask dataTask, CPList lists, String tableAlias, int srcRowCount, int rowCount, DataLayerErrorBlock errorHandler)
		{
			// Placing results beside the source works only row for row, so any mismatch, such as
			// 10 source rows against 9 results, is reported and null is returned.
			if (rowCount != srcRowCount)
			{
				errorHandler.Invoke(new ReportPlusError("Invalid result size, expected: " + srcRowCount + ", received: " + rowCount));
				return null;
			}
			List<DataProcessingOutputField> outputFields = dataTask.OutputFields;
			int count = srcDataColumns.Count;
			List<Object> resultDataColumns = new List<Object>();
			for (int i = 0; i < count; i++)
			{
				DataColumn column = (DataColumn)srcDataColumns[i];
				if (column.name == "_rp_rowid") continue;
				resultDataColumns.Add(column);
			}
			{
				int outputCount = outputFields.Count;
				for (int fieldIndex = 0; fieldIndex < outputCount; fieldIndex++)
				{
					DataProcessingOutputField field = outputFields[fieldIndex];
					String alias = String.IsNullOrEmpty(tableAlias) ? field.ResultColumnName : tableAlias + "." + field.ResultColumnName;
					String label = field.ResultColumnName;
					if (field.DataType == DashboardDataType.Number)
					{
						DoubleArrayBackedList list = (DoubleArrayBackedList)lists[fieldIndex];
						resultDataColumns.Add(new DataColumn(new TableSchemaColumn(alias, label, field.DataType), list.GetBackingArray()));
					}
					else
					{
						ObjectArrayBackedList list = (ObjectArrayBackedList)lists[fieldIndex];
						resultDataColumns.Add(new DataColumn(new TableSchemaColumn(alias, label, field.DataType), list.GetBackingArray()));
					}
				}
			}
			return resultDataColumns;
		}

		/// <summary>
		/// Builds a table whose first srcRowCount rows are the source rows and whose next rowCount
		/// rows are the results. Source columns are empty in the result rows, and output columns
		/// are empty in the source rows. The exception is an output field with a ReferenceColumn,
		/// which copies that column's value in the last source row. Example with 3 source rows, 2
		/// results and output Forecast referencing Sales: rows 0-1 have no Forecast, row 2 has
		/// Forecast = Sales[2], and rows 3-4 have no Sales and Forecast = results 0 and 1.
		/// </summary>
		private static IDataTable CreateTableAppendingResults(IDataLayerContext context, IDataTable srcTable, DataProcessingTask dataTask, CPList lists, int srcRowCount, int rowCount, DataLayerErrorBlock errorHandler)
		{
			List<DataProcessingOutputField> outputFields = dataTask.OutputFields;
			int newColumnCount = outputFields.Count;
			int srcColumnCount = srcTable.ColumnCount;
			int lastSrcRow = srcRowCount - 1;
			CPList append = new CPList();
			// Holds numeric flags for the source columns followed by the output columns, so index
			// srcColumnCount + j refers to output field j.
			bool[] isNum = new bool[srcColumnCount + newColumnCount];
			// Holds the source column each output field copies at the last source row, or -1 when
			// the field has no ReferenceColumn.
			int[] resultColumnMapping = new int[newColumnCount];
			for (int i = 0; i < srcColumnCount; i++)
			{
				if (srcTable.GetColumn(i).Type == DashboardDataType.Number)
				{
					append.Add(new DoubleArrayBackedList(rowCount));
					isNum[i] = true;
				}
				else
				{
					append.Add(new ObjectArrayBackedList(rowCount));
				}
			}
			for (int i = 0; i < newColumnCount; i++)
			{
				DataProcessingOutputField field = outputFields[i];
				if (field.DataType == DashboardDataType.Number)
				{
					append.Add(new DoubleArrayBackedList(rowCount));
					isNum[srcColumnCount + i] = true;
				}
				else
				{
					append.Add(new ObjectArrayBackedList(rowCount));
				}
				// The referenced column must exist and share the output's data type, because its
				// value is written into the output column's typed list.
				if (field.ReferenceColumn != null)
				{
					int columnIndex = GetColumnIndex(srcTable, field.ReferenceColumn);
					if (columnIndex < 0)
					{
						errorHandler.Invoke(new ReportPlusError("Column not found: " + field.ReferenceColumn));
						return null;
					}
					TableColumn column = srcTable.GetColumn(columnIndex);
					if (column.Type != field.DataType)
					{
						errorHandler.Invoke(new ReportPlusError("Data type for " + field.OutputColumnName + " should match the type for " + column.Name));
						return null;
					}
					resultColumnMapping[i] = columnIndex;
				}
				else
				{
					resultColumnMapping[i] = -1;
				}
			}
			// Only srcRowCount rows are copied, so the totals row is left out.
			for (int i = 0; i < srcRowCount; i++)
			{
				for (int j = 0; j < srcColumnCount; j++)
				{
					if (isNum[j])
					{
						((DoubleArrayBackedList)append[j]).Add(NativeDataLayerUtility.ToDouble(srcTable.GetValue(i, j)));
					}
					else
					{
						((ObjectArrayBackedList)append[j]).Add(NativeDataLayerUtility.WrapNull(srcTable.GetValue(i, j)));
					}
				}
				for (int j = 0; j < newColumnCount; j++)
				{
					int k = srcColumnCount + j;
					// Only the final source row copies the reference value into an output column.
					if (i == lastSrcRow && resultColumnMapping[j] >= 0)
					{
						if (isNum[k])
						{
							((DoubleArrayBackedList)append[k]).Add(NativeDataLayerUtility.ToDouble(srcTable.GetValue(i, resultColumnMapping[j])));
						}
						else
						{
							((ObjectArrayBackedList)append[k]).Add(NativeDataLayerUtility.WrapNull(srcTable.GetValue(i, resultColumnMapping[j])));
						}
						continue;
					}
					if (isNum[srcColumnCount + j])
					{
						((DoubleArrayBackedList)append[k]).Add(double.NaN);
					}
					else
					{
						((ObjectArrayBackedList)append[k]).Add(NativeDataLayerUtility.WrapNull(null));
					}
				}
			}
			// In the result rows, source columns get empty values and output columns take the
			// service's value at the same index.
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < srcColumnCount; j++)
				{
					if (isNum[j])
					{
						((DoubleArrayBackedList)append[j]).Add(double.NaN);
					}
					else
					{
						((ObjectArrayBackedList)append[j]).Add(NativeDataLayerUtility.WrapNull(null));
					}
				}
				for (int j = 0; j < newColumnCount; j++)
				{
					int k = srcColumnCount + j;
					if (isNum[k])
					{
						double[] resultValues = ((DoubleArrayBackedList)lists[j]).GetInternalBackingArray();
						((DoubleArrayBackedList)append[k]).Add(resultValues[i]);
						continue;
					}
					Object[] resultObjects = ((ObjectArrayBackedList)lists[j]).GetBackingArray();
					((ObjectArrayBackedList)append[k]).Add(NativeDataLayerUtility.WrapNull(resultObjects[i]));
				}
			}
			List<Object> dataColumns = new List<Object>();
			List<TableColumn> columns = new List<TableColumn>();
			// Source columns are rebuilt from their new lists with the same name, label and type;
			// output columns follow, each linked to its reference column when it has one.
			for (int i = 0; i < srcColumnCount; i++)
			{
				DataColumn dataColumn = srcTable.GetDataColumn(i);
				if (isNum[i])
				{
					DoubleArrayBackedList list = (DoubleArrayBackedList)append[i];
					dataColumns.Add(new DataColumn(new TableSchemaColumn(dataColumn.name, dataColumn.label, dataColumn.type), list.GetBackingArray()));
				}
				else
				{
					ObjectArrayBackedList list = (ObjectArrayBackedList)append[i];
					dataColumns.Add(new DataColumn(new TableSchemaColumn(dataColumn.name, dataColumn.label, dataColumn.type), list.GetBackingArray()));
				}
				columns.Add(srcTable.GetColumn(i));
			}
			for (int j = 0; j < newColumnCount; j++)
			{
				int k = srcColumnCount + j;
				DataProcessingOutputField resultField = outputFields[j];
				if (resultField.DataType == DashboardDataType.Number)
				{
					DoubleArrayBackedList list = (DoubleArrayBackedList)append[k];
					dataColumns.Add(new DataColumn(new TableSchemaColumn(resultField.ResultColumnName, resultField.ResultColumnName, resultField.DataType), list.GetBackingArray()));
				}
				else
				{
					ObjectArrayBackedList list = (ObjectArrayBackedList)append[k];
					dataColumns.Add(new DataColumn(new TableSchemaColumn(resultField.ResultColumnName, resultField.ResultColumnName, resultField.DataType), list.GetBackingArray()));
				}
				TableColumn srcColumn = resultColumnMapping[j] < 0 ? null : srcTable.GetColumn(resultColumnMapping[j]);
				columns.Add(CreateResultColumn(srcColumn, resultField.ResultColumnName, resultField.ResultColumnName, resultField.FeatureName, null, resultField.DataType));
			}
			// The row count covers both blocks, and the table is declared without a totals row.
			return new ClientDataTable(columns, dataColumns, srcRowCount + rowCount, false, srcTable.Truncated, srcTable.TransposedFields);
		}

	}
}
