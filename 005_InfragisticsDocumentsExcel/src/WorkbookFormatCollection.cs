using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The number formats of a workbook by index: the built-in ones (0-163) and the custom ones
	/// added to the workbook (164 and up).
	/// </summary>
	internal class WorkbookFormatCollection
	{
		internal const int FirstCustomIndex = 164;

		// The built-in formats of the file formats, by index.
		private static readonly Dictionary<int, string> BuiltInFormats = new Dictionary<int, string>
		{
			{ 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" },
			{ 5, "\"$\"#,##0_);(\"$\"#,##0)" }, { 6, "\"$\"#,##0_);[Red](\"$\"#,##0)" },
			{ 7, "\"$\"#,##0.00_);(\"$\"#,##0.00)" }, { 8, "\"$\"#,##0.00_);[Red](\"$\"#,##0.00)" },
			{ 9, "0%" }, { 10, "0.00%" }, { 11, "0.00E+00" }, { 12, "# ?/?" }, { 13, "# ??/??" },
			{ 14, "m/d/yyyy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" },
			{ 18, "h:mm AM/PM" }, { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" }, { 22, "m/d/yyyy h:mm" },
			{ 37, "#,##0_);(#,##0)" }, { 38, "#,##0_);[Red](#,##0)" }, { 39, "#,##0.00_);(#,##0.00)" }, { 40, "#,##0.00_);[Red](#,##0.00)" },
			{ 41, "_(* #,##0_);_(* (#,##0);_(* \"-\"_);_(@_)" },
			{ 42, "_(\"$\"* #,##0_);_(\"$\"* (#,##0);_(\"$\"* \"-\"_);_(@_)" },
			{ 43, "_(* #,##0.00_);_(* (#,##0.00);_(* \"-\"??_);_(@_)" },
			{ 44, "_(\"$\"* #,##0.00_);_(\"$\"* (#,##0.00);_(\"$\"* \"-\"??_);_(@_)" },
			{ 45, "mm:ss" }, { 46, "[h]:mm:ss" }, { 47, "mm:ss.0" }, { 48, "##0.0E+0" }, { 49, "@" },
		};

		private readonly Workbook _workbook;
		private readonly SortedDictionary<int, string> _customFormats = new SortedDictionary<int, string>();
		private readonly Dictionary<int, ValueFormatter> _formatters = new Dictionary<int, ValueFormatter>();

		public WorkbookFormatCollection(Workbook workbook)
		{
			_workbook = workbook;
		}

		// Custom number formats of differential formats are kept apart from those of cells: their
		// file ids are moved up by this offset.
		internal const uint DxfIndexOffset = 10000;

		internal static uint FromDxfIndex(uint fileId)
		{
			return fileId < FirstCustomIndex ? fileId : fileId + DxfIndexOffset;
		}

		internal static uint ToDxfIndex(uint index)
		{
			return index >= FirstCustomIndex + DxfIndexOffset ? index - DxfIndexOffset : index;
		}

		// The number of custom formats.
		public int Count
		{
			get { return _customFormats.Count; }
		}

		// The format code of the index (null when there is none).
		public string this[int index]
		{
			get
			{
				string format;
				if (_customFormats.TryGetValue(index, out format) || BuiltInFormats.TryGetValue(index, out format))
					return format;
				return null;
			}
		}

		// The index of the format code, adding it as a custom format when it is new.
		public int Add(string format)
		{
			if (format == null)
				throw new ArgumentNullException("format");

			int index = this.IndexOf(format);
			if (index >= 0)
				return index;

			index = FirstCustomIndex;
			foreach (int key in _customFormats.Keys)
				index = Math.Max(index, key + 1);

			_customFormats.Add(index, format);
			return index;
		}

		// A format read from a file keeps its index.
		public void AddLoadedFormat(int index, string format)
		{
			if (BuiltInFormats.ContainsKey(index) && BuiltInFormats[index] == format)
				return;

			_customFormats[index] = format;
			_formatters.Remove(index);
		}

		public int IndexOf(string format)
		{
			foreach (KeyValuePair<int, string> pair in BuiltInFormats)
			{
				if (string.Equals(pair.Value, format, StringComparison.OrdinalIgnoreCase))
					return pair.Key;
			}

			foreach (KeyValuePair<int, string> pair in _customFormats)
			{
				if (pair.Value == format)
					return pair.Key;
			}

			return -1;
		}

		public IEnumerable<int> GetCustomFormatIndices()
		{
			return new List<int>(_customFormats.Keys);
		}

		// The code written to a file for the index.
		public string GetFormatForSave(int index)
		{
			return this[index] ?? "General";
		}

		public ValueFormatter GetValueFormatter(int index)
		{
			ValueFormatter formatter;
			if (!_formatters.TryGetValue(index, out formatter))
			{
				formatter = new ValueFormatter(_workbook, this[index] ?? "General", _workbook.CultureResolved);
				_formatters[index] = formatter;
			}
			return formatter;
		}
	}
}
