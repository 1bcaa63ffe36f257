/*
 * Presents an existing data table with columns renamed or hidden according to a name map. A null
 * map value hides a column, and a missing key leaves it unchanged. The constructor builds its own
 * column and data-column lists, plus an index map from view positions to source positions. Cell
 * reads translate the column index through that map and then go to the wrapped table, while row
 * count, truncation and the totals row come from it directly. Renamed columns are replaced by
 * copies in the view's lists.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
	//class DataTableView
	public class DataTableView : IDataTable
	{
		private readonly IDataLayerContext context;

		private readonly IDataTable dataTable;

		private readonly CPDictionary renameMap;

		private readonly System.Collections.Generic.List<Infragistics.ReportPlus.DataLayer.TableColumn> tableColumnList;

		private readonly System.Collections.Generic.List<object> dataColumnList;

		/// <summary>
		/// Maps a view column index to a source column index. Entries past the visible column count
		/// are left at zero.
		/// </summary>
		private readonly int[] columnMapping;

		/// <summary>
		/// Starts at the source's count and is lowered once for each hidden dimension column.
		/// </summary>
		private readonly int dimensionColumnCount;

		public int ColumnCount
		{
			get
			{
				return tableColumnList.Count;
			}
		}

		public int DataColumnCount
		{
			get
			{
				return dataColumnList.Count;
			}
		}

		public int RowCount
		{
			get
			{
				return dataTable.RowCount;
			}
		}

		public bool Truncated
		{
			get
			{
				return dataTable.Truncated;
			}
		}

		public System.Collections.Generic.List<Infragistics.ReportPlus.DataLayer.TableColumn> Columns
		{
			get
			{
				return tableColumnList;
			}
		}

		public System.Collections.Generic.List<Infragistics.ReportPlus.DashboardModel.Field> TransposedFields
		{
			get
			{
				return dataTable.TransposedFields;
			}
		}

		public DataTableView(IDataLayerContext context, IDataTable dataTable, CPDictionary renameMap)
		{
			string newName;
			object renamed;
			int i;
			string columnName;
			int hiddenIndex;
			this.context = context;
			this.dataTable = dataTable;
			this.renameMap = renameMap;
			tableColumnList = new System.Collections.Generic.List<Infragistics.ReportPlus.DataLayer.TableColumn>();
			tableColumnList.AddRange(dataTable.Columns);
			dataColumnList = new System.Collections.Generic.List<object>();
			columnMapping = new int[dataTable.Columns.Count];
			for (int j = 0; j < dataTable.Columns.Count; j++)
			{
				dataColumnList.Add(dataTable.GetDataColumn(j));
			}
			CPList hiddenColumnIndexes = new CPList();
			dimensionColumnCount = dataTable.GetDimensionColumnCount();
			int hiddenCount = 0;
			// hiddenCount counts hidden columns seen so far, which shifts later columns down in the
			// mapping.
			for (i = 0; i < dataTable.Columns.Count; i++)
			{
				columnName = dataTable.Columns[i].Name;
				// This is written before the rename checks, so a hidden column's slot is
				// overwritten by the next column. For columns [A, B, C] with B hidden, the first
				// two entries end as [0, 2].
				columnMapping[i - hiddenCount] = i;
				if (!renameMap.ContainsKey(columnName))
				{
					continue;
				}
				renamed = renameMap.Get(columnName);
				// A null value hides the column; its index is recorded so the column is removed
				// after the loop.
				if (NativeNullableUtility.IsNull(renamed))
				{
					hiddenColumnIndexes.Add(i);
					hiddenCount++;
					continue;
				}
				newName = (string)renamed;
				// Copies are made only when the name actually differs: the table column through a
				// JSON round trip and the data column through ShallowClone, each given the new
				// name.
				if (!string.Equals(newName, columnName))
				{
					Infragistics.ReportPlus.DataLayer.TableColumn tableColumn = Infragistics.ReportPlus.DataLayer.ClientDataTable.TableColumnFromJson(tableColumnList[i].ToJson());
					tableColumn.Name = newName;
					// On the copy of a pivot measure column, both the source field and the value
					// field get the new name and lose their calculated expression.
					if (tableColumn is PivotMeasureColumn)
					{
						PivotMeasureColumn pivotMeasureColumn = (PivotMeasureColumn)tableColumn;
						pivotMeasureColumn.SourceField.IsCalculated = false;
						pivotMeasureColumn.SourceField.Expression = null;
						pivotMeasureColumn.SourceField.FieldName = newName;
						pivotMeasureColumn.ValueField.IsCalculated = false;
						pivotMeasureColumn.ValueField.Expression = null;
						pivotMeasureColumn.ValueField.FieldName = newName;
					}
					tableColumnList[i] = tableColumn;
					Infragistics.ReportPlus.DataLayer.DataColumn dataColumn = ((Infragistics.ReportPlus.DataLayer.DataColumn)dataColumnList[i]).ShallowClone();
					dataColumn.name = newName;
					dataColumnList[i] = dataColumn;
				}
			}
			// Removing from the highest index down keeps the remaining recorded indexes valid.
			for (i = hiddenColumnIndexes.Count - 1; i >= 0; i--)
			{
				hiddenIndex = (int)hiddenColumnIndexes[i];
				tableColumnList.RemoveAt(hiddenIndex);
				dataColumnList.RemoveAt(hiddenIndex);
				if (hiddenIndex < dataTable.GetDimensionColumnCount())
				{
					dimensionColumnCount--;
				}
			}
		}

		public Infragistics.ReportPlus.DataLayer.TableCell GetCell(int row, int column)
		{
			// Column is a view index; it is translated to the source index, as in
			// GetFormattedValue and GetValue.
			return dataTable.GetCell(row, columnMapping[column]);
		}

		public Infragistics.ReportPlus.DataLayer.TableColumn GetColumn(int index)
		{
			return tableColumnList[index];
		}

		public Infragistics.ReportPlus.DataLayer.DataColumn GetDataColumn(int index)
		{
			return (Infragistics.ReportPlus.DataLayer.DataColumn)dataColumnList[index];
		}

		public int GetDimensionColumnCount()
		{
			return dimensionColumnCount;
		}

		public string GetFormattedValue(int row, int column)
		{
			return dataTable.GetFormattedValue(row, columnMapping[column]);
		}

		public object GetValue(int row, int column)
		{
			return dataTable.GetValue(row, columnMapping[column]);
		}

		public bool HasTotalsRow()
		{
			return dataTable.HasTotalsRow();
		}

		/// <summary>
		/// The wrapped table does the sorting, and its result is wrapped again with the same rename
		/// map, so the same renames and hidden columns apply.
		/// </summary>
		public Infragistics.ReportPlus.DataLayer.IDataTable SortedTable(int[] sortMapping, int[] sortOrder)
		{
			Infragistics.ReportPlus.DataLayer.IDataTable sortedTable = dataTable.SortedTable(sortMapping, sortOrder);
			return new Infragistics.ReportPlus.DataLayer.DataTableView(context, sortedTable, renameMap);
		}

		public System.Collections.Generic.Dictionary<string, object> ToJson()
		{
			// Serialises the view's own lists, so renamed and hidden columns are reflected; the
			// row count and totals flag come from the source.
			return new Infragistics.ReportPlus.DataLayer.ClientDataTable(tableColumnList, dataColumnList, RowCount, HasTotalsRow()).ToJson();
		}

		public void TruncateIfNeeded(int maxCells)
		{
			// Truncation is applied to the wrapped table itself.
			dataTable.TruncateIfNeeded(maxCells);
		}

	}
}
