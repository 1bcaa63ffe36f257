using System;
using System.Text;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The values and formats of <see cref="BlockSize"/> adjacent cells of a row.
	/// </summary>
	internal class WorksheetCellBlock
	{
		internal const int BlockSize = 32;

		#region Nested types

		internal enum DataType : byte
		{
			Empty,
			Value,
			Encoded,
		}

		internal enum DataTypeEncoded : byte
		{
			None,
			Formula,
			DataTable,
			StringBuilder,
		}

		// A value of a cell as it is stored.
		internal struct CellValue
		{
			public object Value;
			public DataTypeEncoded DataTypeEncoded;

			public CellValue(object value, DataTypeEncoded dataTypeEncoded)
			{
				this.Value = value;
				this.DataTypeEncoded = dataTypeEncoded;
			}
		}

		#endregion // Nested types

		private readonly short _blockIndex;
		private readonly object[] _values = new object[BlockSize];
		private WorksheetCellFormatData[] _formats;

		public WorksheetCellBlock(short blockIndex)
		{
			_blockIndex = blockIndex;
		}

		#region Properties

		public short FirstColumnIndex
		{
			get { return (short)(_blockIndex * BlockSize); }
		}

		// The formats of the cells (null for cells with none); created when the first is set.
		public WorksheetCellFormatData[] Formats
		{
			get { return _formats; }
		}

		#endregion // Properties

		#region Values

		internal static bool IsStringValue(object value)
		{
			return value is string || value is StringElement || value is FormattedString || value is StringBuilder || value is FormattedStringValueReference;
		}

		public static DataType GetDataType(object value)
		{
			if (value == null)
				return DataType.Empty;
			if (value is Formula || value is WorksheetDataTable || value is StringBuilder)
				return DataType.Encoded;
			return DataType.Value;
		}

		public static DataTypeEncoded GetDataTypeEncoded(object value)
		{
			if (value is Formula)
				return DataTypeEncoded.Formula;
			if (value is WorksheetDataTable)
				return DataTypeEncoded.DataTable;
			if (value is StringBuilder)
				return DataTypeEncoded.StringBuilder;
			return DataTypeEncoded.None;
		}

		public DataType GetDataType(short columnIndex)
		{
			return GetDataType(_values[columnIndex % BlockSize]);
		}

		public CellValue GetCellValue(short columnIndex)
		{
			object value = _values[columnIndex % BlockSize];
			return new CellValue(value, GetDataTypeEncoded(value));
		}

		public bool DoesCellUseCalculations(DataType dataType, CellValue cellValue)
		{
			return dataType == DataType.Encoded && cellValue.DataTypeEncoded == DataTypeEncoded.Formula;
		}

		// The value last calculated for the formula of the cell; an error is given as the cell's
		// ErrorValue, a number as a double and a character as text, as the cell and its files hold them.
		public object GetCalculatedValue(WorksheetRow row, short columnIndex, bool resolve)
		{
			CellCalcReference reference = row.GetCellCalcReference(columnIndex);
			SingleTargetFormula formula = reference.Formula;
			ExcelCalcValue value = formula != null ? formula.CalculatedValue : null;
			if (value == null)
				return null;
			object result = resolve ? value.GetResolvedValue() : value.Value;
			if (Utilities.IsNumber(result))
				return Convert.ToDouble(result);
			if (result is char)
				return result.ToString();
			ExcelCalcErrorValue error = result as ExcelCalcErrorValue;
			return error != null ? ErrorValue.FromCalcErrorCode(error.Code) : result;
		}

		public object GetCellValueRaw(WorksheetRow row, short columnIndex, WorkbookSerializationManager manager)
		{
			return _values[columnIndex % BlockSize];
		}

		// With a save manager, strings come as their index in the saved shared string table and
		// dates and times as numbers of the workbook's date system.
		public object GetCellValueRaw(WorksheetRow row, short columnIndex, WorkbookSerializationManager manager, DataType dataType, CellValue cellValue)
		{
			object value = cellValue.Value;
			WorkbookSaveManager saveManager = manager as WorkbookSaveManager;
			if (saveManager == null || value == null)
				return value;

			Workbook workbook = saveManager.Workbook;
			StringElement element = value as StringElement;
			if (element == null && value is FormattedString)
				element = ((FormattedString)value).Element;
			if (element == null && value is FormattedStringValueReference)
				element = ((FormattedStringValueReference)value).Element;
			if (element != null)
				return StringElementIndex.GetOrCreate(workbook.SharedStringTable.FindStringIndex(element));

			StringBuilder builder = value as StringBuilder;
			if (builder != null)
			{
				int index;
				if (saveManager.StringBuilderToSharedStringIndexMap.TryGetValue(builder, out index))
					return StringElementIndex.GetOrCreate(index);
				return builder.ToString();
			}

			if (value is DateTime)
				return ExcelCalcValue.DateTimeToExcelDate(workbook, (DateTime)value) ?? 0d;

			if (value is TimeSpan)
				return ((TimeSpan)value).TotalDays;

			return value;
		}

		public StringBuilder GetCellValueIfStringBuilder(WorksheetRow row, short columnIndex, DataType dataType, CellValue cellValue)
		{
			return cellValue.Value as StringBuilder;
		}

		// Stores the value; the old one is handed back. A string read from a file takes its
		// reference in the workbook's shared string table, as strings set in code do.
		public void SetCellValueRaw(WorksheetRow row, short columnIndex, object value, out object oldValue, bool clearFormatting, bool checkForBlockingValues)
		{
			StringElement element = value as StringElement;
			if (element != null)
			{
				Workbook workbook = row.Worksheet.Workbook;
				if (workbook != null && workbook.IsLoading)
					value = GenericCacheElement.FindExistingOrAddToCache(element, workbook.SharedStringTable);
			}

			int offset = columnIndex % BlockSize;
			oldValue = _values[offset];
			_values[offset] = value;

			if (clearFormatting && _formats != null)
				_formats[offset] = null;
		}

		#endregion // Values

		#region Formats

		public WorksheetCellFormatData GetFormat(short columnIndex)
		{
			return _formats == null ? null : _formats[columnIndex % BlockSize];
		}

		public void SetFormat(short columnIndex, WorksheetCellFormatData format)
		{
			if (_formats == null)
			{
				if (format == null)
					return;
				_formats = new WorksheetCellFormatData[BlockSize];
			}
			_formats[columnIndex % BlockSize] = format;
		}

		#endregion // Formats
	}
}
