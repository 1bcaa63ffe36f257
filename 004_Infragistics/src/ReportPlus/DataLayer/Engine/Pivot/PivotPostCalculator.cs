/*
 * Supplies column values and types to the expression engine when calculated value fields are
 * evaluated over finished pivot rows. Row fields map to their index among dataColumns, and value
 * fields map to an offset from startColumn. SetCurrentPosition selects the row and the scope of
 * rows that GetIterator walks. SortPostCalculatedFields separately orders calculated fields so
 * that each is evaluated after the calculated fields it references.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotPostCalculator : IExprColumnDataProvider
	{
		private SummarizationSpec summarization;
		private List<Field> activeFields;
		/// <summary>
		/// Maps a row field name to its index in summarization.Rows, which is also its index in
		/// dataColumns.
		/// </summary>
		private Dictionary<String, object> rowFieldsMapping;
		/// <summary>
		/// Maps a value column name to its index in summarization.Values, used as an offset from
		/// startColumn.
		/// </summary>
		private Dictionary<String, object> valueFieldsMapping;
		private int rowFieldCount;
		private int row;
		private int startColumn;
		private List<object> dataColumns;
		private int rowCount;
		private bool hasTotalRow;
		/// <summary>
		/// First and last rows of the current scope; they start out covering the whole table.
		/// </summary>
		private int scopeStartRow;
		private int scopeLastRow;

		public PivotPostCalculator(SummarizationSpec summarization, List<Field> activeFields, List<object> dataColumns, int rowCount,
			bool hasTotalRow)
		{
			this.summarization = summarization;
			this.activeFields = activeFields;
			this.dataColumns = dataColumns;
			this.rowCount = rowCount;
			this.hasTotalRow = hasTotalRow;
			this.scopeStartRow = 0;
			this.scopeLastRow = rowCount - 1;
			this.rowFieldsMapping = new Dictionary<string, object>();
			this.valueFieldsMapping = new Dictionary<string, object>();

			this.rowFieldCount = summarization.Rows.Count;
			int valueFieldCount = summarization.Values.Count;
			for (int i = 0; i < rowFieldCount; i++)
			{
				SummarizationDimensionField rowField = summarization.Rows[i];
				rowFieldsMapping[rowField.FieldName] = i;
			}

			for (int i = 0; i < valueFieldCount; i++)
			{
				SummarizationValueField valueField = summarization.Values[i];
				// A calculated field, or any field when original names are kept, is found by its
				// own name; otherwise it is found by its aggregation label, built from name and
				// aggregation type.
				String columnName = valueField.IsCalculated ? valueField.FieldName : (summarization.KeepOriginalNameForAggregatedFields ? valueField.FieldName : DashboardModelUtils.GetAggregationLabel(valueField.FieldName, valueField.AggregationType));
				valueFieldsMapping[columnName] = i;
			}
		}

		/// <summary>
		/// Shares the mappings and columns of other but not its position or scope. scopeStartRow
		/// stays 0 here, so GetCurrentRow on the copy gives the absolute row.
		/// </summary>
		public PivotPostCalculator(PivotPostCalculator other)
		{
			summarization = other.summarization;
			activeFields = other.activeFields;
			dataColumns = other.dataColumns;
			rowCount = other.rowCount;
			rowFieldCount = other.rowFieldCount;
			rowFieldsMapping = other.rowFieldsMapping;
			valueFieldsMapping = other.valueFieldsMapping;
			hasTotalRow = other.hasTotalRow;
		}
	
		public void SetCurrentPosition(int row, int startColumn, bool resetScope, int lastScopeRow)
		{
			this.row = row;
			this.startColumn = startColumn;
			// Only a reset makes the current row the scope's first row; the last scope row is
			// replaced on every call.
			if (resetScope)
			{
				this.scopeStartRow = row;
			}
			this.scopeLastRow = lastScopeRow;
		}

		#region IExprColumnDataProvider
		/// <summary>
		/// Value columns are always numbers, and row fields take their type from the matching
		/// active field. Anything else, including a row field with no active field, is a string.
		/// </summary>
		public DashboardDataType GetColumnType(String columnName)
		{
			if (valueFieldsMapping.ContainsKey(columnName))
			{
				return DashboardDataType.Number;
			}

			if (rowFieldsMapping.ContainsKey(columnName))
			{
				Field field = DashboardModelUtils.GetField(activeFields, columnName);
				if (field != null)
				{
					return field.FieldType;
				}
			}

			return DashboardDataType.String;
		}
		
		public object GetColumnValue(String columnName)
		{
			if (valueFieldsMapping.ContainsKey(columnName))
			{
				int i = (int)valueFieldsMapping[columnName];
				// The value column for this position is startColumn plus the field's offset, read
				// at the current row and boxed.
				return NativeDataLayerUtility.WrapDouble(((DataColumn) dataColumns[startColumn + i]).values[row]);
			}				
			
			if (rowFieldsMapping.ContainsKey(columnName))
			{
				int i = (int)rowFieldsMapping[columnName];
				DataColumn dataColumn = (DataColumn) dataColumns[i];
				// A row field column holds either labels or numeric values: labels are returned as
				// they are, and numbers are boxed.
				if (dataColumn.labels != null)
				{
					// container has row field label values, easy.
					return dataColumn.labels[row];
				}
				else
				{
					return NativeDataLayerUtility.WrapDouble(dataColumn.values[row]);
				}
			}

			// Unknown names yield null.
			return null;
		}

		public IExprDataIterator GetIterator()
		{
			// The iterator gets its own copy of this calculator, so walking the scope repositions
			// the copy and leaves this one's row unchanged.
			return new PivotPostDataIterator(rowCount, new PivotPostCalculator(this), this.scopeStartRow, startColumn, hasTotalRow,
				this.scopeLastRow);
		}

		public int GetCurrentRow()
		{
			// Row within the current scope: row 7 in a scope starting at row 5 gives 2.
			return row - scopeStartRow;
		}
		#endregion

		/// <summary>
		/// Returns the indexes in valueFields of all calculated fields, in the order the dependency
		/// analysis produces. It returns null after reporting a parse failure or a circular
		/// reference through errorHandler.
		/// </summary>
		public static int[] SortPostCalculatedFields(List<SummarizationValueField> valueFields, DataLayerErrorBlock errorHandler)
		{
			Dictionary<String, object> nameMap = new Dictionary<string, object>();
			Dictionary<String, object> nameMapRev = new Dictionary<string, object>();
			DirectedGraph dg = new DirectedGraph();
			int numFields = valueFields.Count;
			for (int i = 0; i < numFields; i++)
			{
				SummarizationValueField field = valueFields[i];
				if (field.IsCalculated)
				{
					dg.AddNode(field.FieldName);
					nameMap[field.FieldName] = field;
					nameMapRev[field.FieldName] = i;
				}
			}

			SummarizationValueField currentField = null;

			foreach (SummarizationValueField valueField in valueFields)
			{
				currentField = valueField;
				if (currentField.IsCalculated)
				{
					// The callback reports a parse failure with the field's name and expression;
					// the null result that follows ends the sort.
					List<String> referencedFields = ExpressionParser.GetReferencedColumns(currentField.Expression, (ReportPlusError parseError) =>
						{
							errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, "Parsing failed for field " + currentField.FieldName + " (" + currentField.Expression + "), parsing failed: " + parseError.ErrorMessage, parseError.NativeError));
						});
					if (referencedFields == null)
					{
						return null;
					}
					// Only references to other calculated fields become edges; plain aggregated
					// fields need no ordering.
					foreach (String fieldName in referencedFields)
					{
						if (nameMap.ContainsKey(fieldName))
						{
							dg.AddEdge(currentField.FieldName, fieldName);
						}
					}
				}
			}

			List<String> sortedFields = new List<String>();
			List<String> circularRef = new List<String>();
			bool sortedWell = dg.AnalyzeDependencies(sortedFields, circularRef);
			if (!sortedWell)
			{
				errorHandler(new ReportPlusError("Invalid references found: " + EngineUtility.StringListToString(circularRef)));
				return null;
			}

			// The result has one entry per calculated field name, read by position from
			// sortedFields.
			int numColumns = nameMap.Count;

			int[] indexes = new int[numColumns];
			for (int i = 0; i < numColumns; i++)
			{
				String fieldName = sortedFields[i];
				indexes[i] = (int)nameMapRev[fieldName];
			}

			return indexes;
		}
	}
}
