namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;
using System.Collections.Generic;

/// <summary>
/// A single column of a data table, holding either labels or numeric values and optionally cells.
/// </summary>
public class DataColumn
{
	/// <summary>
	/// The name of the column
	/// </summary>
	public string name;

	/// <summary>
	/// The display name of the column
	/// </summary>
	public string label;

	/// <summary>
	/// The data type of the column
	/// </summary>
	public DashboardDataType type;

	/// <summary>
	/// Non numeric values of the column
	/// </summary>
	public object[] labels;

	/// <summary>
	/// Numeric values of the column
	/// </summary>
	public double[] values;

	/// <summary>
	/// Cells of the column
	/// </summary>
	public object[] cells;

	/// <summary>
	/// Indicates if this is a totals column
	/// </summary>
	public bool IsTotalColumn { get; set; }

	/// <summary>
	/// Used only by the copy methods, which set the fields themselves.
	/// </summary>
	private DataColumn()
	{
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="colName">Name of the column</param>
	/// <param name="colLabel">Display name of the column</param>
	/// <param name="colType">Data type of the column</param>
	public DataColumn(string colName, string colLabel, DashboardDataType colType)
	{
		name = colName;
		label = colLabel;
		type = colType;
	}

	/// <summary>
	/// JSON constructor
	/// </summary>
	/// <param name="json">JSON representation of this object</param>
	public DataColumn(IReadOnlyDictionary<string, object> json)
	{
		type = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "Type"));
		name = JsonUtility.LoadString(json, "Name");
		label = JsonUtility.LoadString(json, "Label");
		if (JsonUtility.ContainsKey(json, "Labels"))
		{
			// Date, date-time and time labels are read as dates; the same rule is used in ToJson
			// so the round trip keeps them.
			labels = NativeDataLayerUtility.GetJsonObjectArray(json, "Labels", type == DashboardDataType.Date || type == DashboardDataType.DateTime || type == DashboardDataType.Time);
		}
		if (JsonUtility.ContainsKey(json, "Values"))
		{
			values = NativeDataLayerUtility.GetJsonDoubleArray(json, "Values");
		}
		CPList cellList = JsonUtility.ContainsKey(json, "Cells") ? NativeDataLayerUtility.GetJsonList(json, "Cells") : null;
		// Cells with an unknown _type are left null in the array.
		if (cellList != null)
		{
			int cellCount = cellList.Count;
			cells = new object[cellCount];
			for (int i = 0; i < cellCount; i++)
			{
				IReadOnlyDictionary<string, object> cellJson = NativeDataLayerUtility.GetJsonObject(cellList[i]);
				string cellType = JsonUtility.LoadString(cellJson, "_type");
				// Only these two type names are recognized.
				if (cellType == "TableCellType")
				{
					cells[i] = new TableCell(cellJson);
				}
				else if (cellType == "HierarchyCellType")
				{
					cells[i] = new HierarchyCell(cellJson);
				}
			}
		}
		IsTotalColumn = JsonUtility.LoadBool(json, "IsTotalColumn");
	}

	/// <summary>
	/// Constructor for a column holding labels
	/// </summary>
	/// <param name="column">Schema of the column</param>
	/// <param name="labelsArray">Labels of the column</param>
	public DataColumn(TableSchemaColumn column, object[] labelsArray)
	{
		name = column.Name;
		label = column.Label;
		labels = labelsArray;
		type = column.Type;
		IsTotalColumn = column.IsTotalColumn;
	}

	/// <summary>
	/// Constructor for a column holding numeric values
	/// </summary>
	/// <param name="column">Schema of the column</param>
	/// <param name="valuesArray">Values of the column</param>
	public DataColumn(TableSchemaColumn column, double[] valuesArray)
	{
		name = column.Name;
		label = column.Label;
		values = valuesArray;
		type = column.Type;
		IsTotalColumn = column.IsTotalColumn;
	}

	/// <summary>
	/// Number of rows in the column
	/// </summary>
	public int Length
	{
		get
		{
			if (values == null)
			{
				// A column with neither values nor labels throws here.
				return labels.Length;
			}
			return values.Length;
		}
	}

	/// <summary>
	/// Returns the value at the given row, numeric values are wrapped.
	/// </summary>
	/// <param name="row">Zero based row index</param>
	/// <returns>The value at the row</returns>
	public object GetObjectValue(int row)
	{
		// Numeric values take priority over labels when both are set.
		if (values != null)
		{
			return NativeDataLayerUtility.WrapDouble(values[row]);
		}
		return labels[row];
	}

	/// <summary>
	/// Creates a deep copy of the column
	/// </summary>
	/// <returns>The copy</returns>
	public DataColumn Clone()
	{
		DataColumn clone = new()
		{
			name = name,
			label = label,
			type = type
		};
		if (labels != null)
		{
			clone.labels = NativeDataLayerUtility.CopyObjectArray(labels);
		}
		if (values != null)
		{
			clone.values = NativeDataLayerUtility.CopyDoubleArray(values);
		}
		if (cells != null)
		{
			clone.cells = NativeDataLayerUtility.CopyObjectArray(cells);
			// Each cell is replaced with its own clone; a HierarchyCell is cast to TableCell here,
			// so it must be a TableCell subclass or the cast throws.
			for (int i = 0; i < cells.Length; i++)
			{
				clone.cells[i] = ((TableCell)cells[i]).Clone();
			}
		}
		clone.IsTotalColumn = IsTotalColumn;
		return clone;
	}

	/// <summary>
	/// Creates a copy of the column that shares its arrays
	/// </summary>
	/// <returns>The copy</returns>
	public DataColumn ShallowClone()
	{
		// The arrays are shared, so changes through one copy are seen by the other.
		return new DataColumn()
		{
			name = name,
			label = label,
			type = type,
			labels = labels,
			values = values,
			cells = cells,
			IsTotalColumn = IsTotalColumn
		};
	}

	/// <summary>
	/// Creates a copy of the column limited to the given number of rows
	/// </summary>
	/// <param name="maxRows">Maximum number of rows</param>
	/// <returns>The truncated copy</returns>
	public DataColumn TruncatedCopy(int maxRows)
	{
		// Unlike Truncate, this returns a new column and leaves this one unchanged.
		DataColumn copy = new()
		{
			name = name,
			label = label,
			type = type
		};
		if (labels != null)
		{
			copy.labels = NativeDataLayerUtility.TruncateObjectArray(labels, maxRows);
		}
		if (values != null)
		{
			copy.values = NativeDataLayerUtility.TruncateDoubleArray(values, maxRows);
		}
		if (cells != null)
		{
			copy.cells = NativeDataLayerUtility.TruncateObjectArray(cells, maxRows);
		}
		copy.IsTotalColumn = IsTotalColumn;
		return copy;
	}

	/// <summary>
	/// Limits the column to the given number of rows
	/// </summary>
	/// <param name="maxRows">Maximum number of rows</param>
	public void Truncate(int maxRows)
	{
		// Every present array is cut to the same length so rows stay aligned.
		if (labels != null)
		{
			labels = NativeDataLayerUtility.TruncateObjectArray(labels, maxRows);
		}
		if (values != null)
		{
			values = NativeDataLayerUtility.TruncateDoubleArray(values, maxRows);
		}
		if (cells != null)
		{
			cells = NativeDataLayerUtility.TruncateObjectArray(cells, maxRows);
		}
	}

	/// <summary>
	/// Serializes the object to a dictionary representation
	/// </summary>
	/// <returns>The object as dictionary</returns>
	public Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = [];
		json["Type"] = DashboardEnumSerialization.WriteDataType(type);
		JsonUtility.SaveObject(json, "Name", name);
		JsonUtility.SaveObject(json, "Label", label);
		// The date flag must match the rule used in the JSON constructor so dates are read back as
		// dates.
		JsonUtility.SaveObjectArray(json, "Labels", labels, type == DashboardDataType.Date || type == DashboardDataType.DateTime || type == DashboardDataType.Time);
		JsonUtility.SaveDoubleArray(json, "Values", values);
		if (cells != null)
		{
			// Only as many cells as rows are written, so extra cells are dropped; fewer cells than
			// rows throws.
			int rowCount = values != null ? values.Length : labels != null ? labels.Length : 0;
			List<object> cellList = [];
			for (int i = 0; i < rowCount; i++)
			{
				TableCell cell = (TableCell)cells[i];
				cellList.Add(cell.ToJson());
			}
			json["Cells"] = cellList;
		}
		JsonUtility.SaveBool(json, "IsTotalColumn", IsTotalColumn);
		return json;
	}

	/// <summary>
	/// Creates a column holding the given numeric values
	/// </summary>
	/// <param name="colName">Name of the column</param>
	/// <param name="colLabel">Display name of the column</param>
	/// <param name="colType">Data type of the column</param>
	/// <param name="cValues">Values of the column</param>
	/// <returns>The new column</returns>
	public static DataColumn CreateWithValues(string colName, string colLabel, DashboardDataType colType, double[] cValues)
	{
		return new DataColumn(colName, colLabel, colType)
		{
			values = cValues
		};
	}

	internal object GetValue(int row)
	{
		// NaN and infinity come back as null, so they never reach the caller as numbers.
		if (type == DashboardDataType.Number && values != null)
		{
			double value = values[row];
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return null;
			}
			return NativeDataLayerUtility.ToObject(value);
		}
		// Non-numeric columns return labels with any wrapped null unwrapped.
		return NativeDataLayerUtility.UnwrapNull(labels[row]);
	}

	/// <summary>
	/// Inserts the data of another column at the given index
	/// </summary>
	/// <param name="other">Column whose data is inserted</param>
	/// <param name="insertAtIndex">Row index to insert at</param>
	public void InsertDataOfDataColumnAtIndex(DataColumn other, int insertAtIndex)
	{
		if (labels != null)
		{
			// Only arrays this column already has are extended; the other column's arrays must be
			// present in matching kind.
			labels = NativeDataLayerUtility.InsertObjectArrayIntoAnother(labels, other.labels, insertAtIndex);
		}
		if (values != null)
		{
			values = NativeDataLayerUtility.InsertDoubleArrayIntoAnother(values, other.values, insertAtIndex);
		}
		if (cells != null)
		{
			cells = NativeDataLayerUtility.InsertObjectArrayIntoAnother(cells, other.cells, insertAtIndex);
		}
	}
}
