/*
 * Dataset transformation that swaps the rows and columns of a tabular dataset. Transform loads the
 * source table and rejects tables above MAX_ROWS. It then builds a transposed table, infers a type
 * for each resulting column, derives unique field names, and turns each column into a DataColumn
 * matching its type. The new TransformDataset goes to handler, and errors, including the row
 * limit, go to errorHandler.
 */
using System;
using System.Collections.Generic;


using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Transpose;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
	public class TransposeTransformation : IDatasetTransformation
	{
		/// <summary>
		/// Source tables with more rows than this are rejected before transposing.
		/// </summary>
		public static int MAX_ROWS = 200;

		private NativeTransposeFixedFormatter _fixedFormatter;

		public String TransformationName { get { return "TransposeTransformation"; } }
		public int? MaxRows { get; set; }

		public TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset dataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			dataset.Dataset.GetTabularData(context, request.RequestContext, 0, new DataLayerInMemoryTableSuccessBlock((InMemoryDataTable table) =>
			{
				if (table.RowCount > MAX_ROWS)
				{
					errorHandler(new ReportPlusError(ReportPlusErrorCode.CantTransposeData, "Can't transpose data! There is a limit of 200 rows to allow transpose.", (Exception)null));
					return;
				}

				RawDataAnalyzer analyzer = new RawDataAnalyzer();
				// A null MaxRows is passed to the transposed table as -1.
				InMemoryTransposedTable transposeRawData = new InMemoryTransposedTable(table, NativeDataLayerUtility.IsNullInt(MaxRows) ? -1 : NativeDataLayerUtility.UnwrapInt(MaxRows));
				List<TableSchemaColumn> transposedSchema = analyzer.InferTypes(transposeRawData, 50, null);

				List<Field> transposedFields = GetTransposedFields(transposedSchema, transposeRawData);
				// Schema names are replaced with the unique field names so that columns and fields
				// agree.
				UpdateSchemaColumnNames(transposedSchema, transposedFields);

				List<object> tableData = new List<object>();

				for (int i = 0; i < transposeRawData.GetColumnCount(); i++)
				{
					// Numeric columns keep their raw values.
					if (transposedSchema[i].Type == DashboardDataType.Number)
					{
						tableData.Add(new DataColumn(transposedSchema[i], transposeRawData.GetValuesForColumn(i)));
					}
					else if (transposedSchema[i].Type == DashboardDataType.String)
					{
						// Text columns may still hold dates and numbers from the source; these are
						// formatted to strings with the fixed formatter.
						object[] labels = transposeRawData.GetLabelsForColumn(i);

						for (int l = 0; l < labels.Length; l++)
						{
							if (labels[l] is DateTime)
							{
								labels[l] = FormatDate((DateTime)labels[l]);
							}
							else if (labels[l] is double)
							{
								labels[l] = FormatNumber((double)labels[l]);
							}
						}

						tableData.Add(new DataColumn(transposedSchema[i], labels));
					}
					else
					{
						// Remaining types keep their labels, with any string labels parsed as
						// dates using the column's inferred date format.
						object[] labels = transposeRawData.GetLabelsForColumn(i);
						UpdateLabels(labels, transposedSchema[i].DateFormat);

						tableData.Add(new DataColumn(transposedSchema[i], labels));
					}
				}

				TransformDataset newDataset = new TransformDataset(new InMemoryDataset(tableData, transposeRawData.GetRowCount()), transposedFields);
				handler.Invoke(newDataset);
			}), errorHandler);

			// The result reaches the caller only through handler or errorHandler.
			return new TaskHandle();
		}

		/// <summary>
		/// Builds one field per schema column. Date-typed columns whose name parses with the
		/// column's date format are renamed to that date as formatted by the fixed formatter; names
		/// that fail to parse are kept. Duplicate names get suffixes starting at _2, so A, A, A
		/// become A, A_2, A_3.
		/// </summary>
		private List<Field> GetTransposedFields(List<TableSchemaColumn> schema, InMemoryTransposedTable transposeRawData)
		{
			CPList fieldNames = new CPList();
			List<Field> transposedFields = new List<Field>();

			for (int i = 0; i < schema.Count; i++)
			{
				String originalColumnName = schema[i].Name; // Existing column name
				DashboardDataType type = schema[i].Type;    // Existing column type
				String newColumnName = originalColumnName;

				if (type == DashboardDataType.DateTime || type == DashboardDataType.Date || type == DashboardDataType.Time)
				{
					String format = schema[i].DateFormat;

					if (!String.IsNullOrEmpty(originalColumnName) && !String.IsNullOrEmpty(format))
					{
						DateTime parsedDate = NativeDateUtility.ParseString(originalColumnName, format);

						if (!NativeDateUtility.DateIsNull(parsedDate))
						{
							newColumnName = FormatDate(parsedDate, schema[i].Type);
						}
					}
				}

				String columnName = newColumnName;
				int j = 2;

				while (fieldNames.Contains(columnName))
				{
					columnName = newColumnName + "_" + j;
					j++;
				}

				fieldNames.Add(columnName);

				Field transposedField = new Field();
				transposedField.FieldName = columnName;
				transposedField.FieldLabel = columnName;
				transposedField.FieldType = schema[i].Type;

				transposedFields.Add(transposedField);
			}

			return transposedFields;
		}

		private void UpdateSchemaColumnNames(List<TableSchemaColumn> schema, List<Field> transposedFields)
		{
			for (int i = 0; i < schema.Count; i++)
			{
				schema[i].Name = transposedFields[i].FieldName;
			}
		}

		/// <summary>
		/// Parses string labels as dates in place and leaves other labels as they are.
		/// </summary>
		private void UpdateLabels(object[] labels, String dateFormat)
		{
			for(int i = 0; i < labels.Length; i++)
			{
				if (labels[i] is String)
				{
					labels[i] = NativeDateUtility.ParseString(labels[i].ToString(), dateFormat);
				}
			}
		}

		/// <summary>
		/// The fixed formatter is created on first use and reused by every later format call.
		/// </summary>
		private String FormatDate(DateTime dateTime, DashboardDataType type)
		{
			if (_fixedFormatter == null)
				_fixedFormatter = new NativeTransposeFixedFormatter();
			return _fixedFormatter.FormatDate(dateTime, type, null, false);
		}

		private String FormatDate(DateTime dateTime)
		{
			if (_fixedFormatter == null)
				_fixedFormatter = new NativeTransposeFixedFormatter();
			return _fixedFormatter.FormatDate(dateTime, DashboardDataType.DateTime, null, false);
		}

		private String FormatNumber(double value)
		{
			if (_fixedFormatter == null)
				_fixedFormatter = new NativeTransposeFixedFormatter();
			return _fixedFormatter.FormatNumber(value);
		}
	}
}
