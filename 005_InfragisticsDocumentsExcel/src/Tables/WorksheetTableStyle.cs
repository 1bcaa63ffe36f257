using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	#region WorksheetTableStyle

	/// <summary>
	/// A named set of area formats that tables use to draw their header row, stripes, first and
	/// last columns and totals row. The standard (preset) styles are read-only; custom styles live
	/// in <see cref="Workbook.CustomTableStyles"/>.
	/// </summary>
	public class WorksheetTableStyle : IAreaFormatsOwner<WorksheetTableStyleArea>, IWorksheetProvider
	{
		private const int MaxStripeSize = 9;

		private readonly bool _isCustom;
		private readonly WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea> _areaFormats;
		private string _name;
		private CustomTableStyleCollection _collection;
		private bool _isLoading;
		private int _rowStripeHeight = 1;
		private int _alternateRowStripeHeight = 1;
		private int _columnStripeWidth = 1;
		private int _alternateColumnStripeWidth = 1;

		/// <summary>Creates a custom table style; add it to <see cref="Workbook.CustomTableStyles"/> to use it.</summary>
		public WorksheetTableStyle(string name) : this(name, true)
		{
			ValidateName(name);
		}

		internal WorksheetTableStyle(string name, bool isCustom)
		{
			_name = name;
			_isCustom = isCustom;
			_areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea>(this);
		}

		#region Properties

		/// <summary>The formats of the areas of the style.</summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea> AreaFormats
		{
			get { return _areaFormats; }
		}

		/// <summary>Whether the style is a custom style (false for the standard styles).</summary>
		public bool IsCustom
		{
			get { return _isCustom; }
		}

		/// <summary>The name of the style, unique among the table styles of the workbook.</summary>
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
					return;

				this.VerifyCanBeModified();
				ValidateName(value);

				if (_collection != null)
				{
					WorksheetTableStyle existing = _collection[value];
					if (existing != null && existing != this)
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableStyleNameAlreadyExists"), "value");
				}

				_name = value;
			}
		}

		/// <summary>The number of rows of a row stripe (1-9).</summary>
		public int RowStripeHeight
		{
			get { return _rowStripeHeight; }
			set { this.SetStripeSize(ref _rowStripeHeight, value); }
		}

		/// <summary>The number of rows of an alternate row stripe (1-9).</summary>
		public int AlternateRowStripeHeight
		{
			get { return _alternateRowStripeHeight; }
			set { this.SetStripeSize(ref _alternateRowStripeHeight, value); }
		}

		/// <summary>The number of columns of a column stripe (1-9).</summary>
		public int ColumnStripeWidth
		{
			get { return _columnStripeWidth; }
			set { this.SetStripeSize(ref _columnStripeWidth, value); }
		}

		/// <summary>The number of columns of an alternate column stripe (1-9).</summary>
		public int AlternateColumnStripeWidth
		{
			get { return _alternateColumnStripeWidth; }
			set { this.SetStripeSize(ref _alternateColumnStripeWidth, value); }
		}

		/// <summary>True while a file (or the preset styles) is being loaded into the style, which allows changes to read-only styles.</summary>
		internal bool IsLoading
		{
			get { return _isLoading; }
			set { _isLoading = value; }
		}

		internal CustomTableStyleCollection Collection
		{
			get { return _collection; }
		}

		internal Workbook Workbook
		{
			get { return _collection == null ? null : _collection.Workbook; }
		}

		#endregion Properties

		#region Methods

		/// <summary>Creates a custom style with the formats and stripe sizes of this style.</summary>
		public WorksheetTableStyle Clone(string name)
		{
			WorksheetTableStyle clone = new WorksheetTableStyle(name);
			clone._rowStripeHeight = _rowStripeHeight;
			clone._alternateRowStripeHeight = _alternateRowStripeHeight;
			clone._columnStripeWidth = _columnStripeWidth;
			clone._alternateColumnStripeWidth = _alternateColumnStripeWidth;
			clone._areaFormats.InitializeFrom(_areaFormats, null);
			return clone;
		}

		/// <summary>
		/// The size written with the tableStyleElement of a stripe area; null for the default
		/// size (1) and for the other areas.
		/// </summary>
		internal uint? GetAreaSize(WorksheetTableStyleArea area)
		{
			int size;
			switch (area)
			{
				case WorksheetTableStyleArea.RowStripe: size = _rowStripeHeight; break;
				case WorksheetTableStyleArea.AlternateRowStripe: size = _alternateRowStripeHeight; break;
				case WorksheetTableStyleArea.ColumnStripe: size = _columnStripeWidth; break;
				case WorksheetTableStyleArea.AlternateColumnStripe: size = _alternateColumnStripeWidth; break;
				default: return null;
			}

			return size == 1 ? (uint?)null : (uint)size;
		}

		/// <summary>
		/// Table styles may only set the font style, underline, color and strikeout, the borders
		/// and the fill (as Excel's table style dialog).
		/// </summary>
		internal static bool CanAreaFormatValueBeSet(CellFormatValue value)
		{
			switch (value)
			{
				case CellFormatValue.Fill:
				case CellFormatValue.FontBold:
				case CellFormatValue.FontColorInfo:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
				case CellFormatValue.FontUnderlineStyle:
				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.DiagonalBorderColorInfo:
				case CellFormatValue.DiagonalBorders:
				case CellFormatValue.DiagonalBorderStyle:
				case CellFormatValue.FormatOptions:
					return true;
				default:
					return false;
			}
		}

		internal void OnAddedToCollection(CustomTableStyleCollection collection)
		{
			_collection = collection;
		}

		internal void OnRemovedFromCollection()
		{
			_collection = null;
		}

		private void SetStripeSize(ref int field, int value)
		{
			if (field == value)
				return;

			this.VerifyCanBeModified();

			if (value < 1 || MaxStripeSize < value)
				throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidStripeSize"));

			field = value;
		}

		private static void ValidateName(string name)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableStyleNameEmpty"), "name");

			if (name.Length > 255)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableStyleNameTooLong"), "name");
		}

		public override string ToString()
		{
			return _name;
		}

		#endregion Methods

		#region IAreaFormatsOwner<WorksheetTableStyleArea>

		bool IAreaFormatsOwner<WorksheetTableStyleArea>.IsReadOnly
		{
			get { return this.IsReadOnly; }
		}

		internal bool IsReadOnly
		{
			get { return _isCustom == false && _isLoading == false; }
		}

		void IAreaFormatsOwner<WorksheetTableStyleArea>.OnAreaFormatAdded(WorksheetTableStyleArea area, WorksheetCellFormatData format) { }

		void IAreaFormatsOwner<WorksheetTableStyleArea>.VerifyCanBeModified()
		{
			this.VerifyCanBeModified();
		}

		internal void VerifyCanBeModified()
		{
			if (this.IsReadOnly)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_StandardTableStyleReadOnly"));
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		Worksheet IWorksheetProvider.Worksheet
		{
			get { return null; }
		}

		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue)
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options) { }

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values)
		{
			this.VerifyCanBeModified();

			for (int bit = 1; bit != 0 && bit <= (int)CellFormatValue.Hidden; bit <<= 1)
			{
				CellFormatValue value = (CellFormatValue)bit;
				if ((values & value) != 0 && CanAreaFormatValueBeSet(value) == false && _isLoading == false)
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableStyleAreaFormatValueNotAllowed"));
			}
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions) { }

		#endregion IAreaFormatsOwner<WorksheetTableStyleArea>
	}

	#endregion WorksheetTableStyle

	#region CustomTableStyleCollection

	/// <summary>The custom table styles of a workbook.</summary>
	public class CustomTableStyleCollection : IEnumerable<WorksheetTableStyle>
	{
		private readonly Workbook _workbook;
		private readonly List<WorksheetTableStyle> _styles = new List<WorksheetTableStyle>();

		internal CustomTableStyleCollection(Workbook workbook)
		{
			_workbook = workbook;
		}

		/// <summary>The number of custom styles.</summary>
		public int Count
		{
			get { return _styles.Count; }
		}

		/// <summary>The style at the index.</summary>
		public WorksheetTableStyle this[int index]
		{
			get { return _styles[index]; }
		}

		/// <summary>The style with the name (case-insensitive), or null.</summary>
		public WorksheetTableStyle this[string name]
		{
			get
			{
				if (string.IsNullOrEmpty(name))
					return null;

				foreach (WorksheetTableStyle style in _styles)
				{
					if (string.Compare(style.Name, name, Utilities.CurrentCulture, CompareOptions.IgnoreCase) == 0)
						return style;
				}
				return null;
			}
		}

		internal Workbook Workbook
		{
			get { return _workbook; }
		}

		/// <summary>Adds a custom style; its name must not be used by another table style.</summary>
		public void Add(WorksheetTableStyle style)
		{
			if (style == null)
				throw new ArgumentNullException("style");

			if (style.IsCustom == false)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_CannotAddStandardTableStyle"), "style");

			if (style.Collection == this)
				return;

			if (style.Collection != null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableStyleInOtherCollection"), "style");

			if (this[style.Name] != null || (_workbook != null && _workbook.StandardTableStyles[style.Name] != null))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableStyleNameAlreadyExists"), "style");

			_styles.Add(style);
			style.OnAddedToCollection(this);
		}

		/// <summary>Removes all the custom styles; tables using them go back to the default style.</summary>
		public void Clear()
		{
			for (int i = _styles.Count - 1; i >= 0; i--)
				this.RemoveAt(i);
		}

		/// <summary>Whether the style is in the collection.</summary>
		public bool Contains(WorksheetTableStyle style)
		{
			return _styles.Contains(style);
		}

		/// <summary>The index of the style, or -1.</summary>
		public int IndexOf(WorksheetTableStyle style)
		{
			return _styles.IndexOf(style);
		}

		/// <summary>Removes the style; true if it was in the collection.</summary>
		public bool Remove(WorksheetTableStyle style)
		{
			int index = _styles.IndexOf(style);
			if (index < 0)
				return false;

			this.RemoveAt(index);
			return true;
		}

		/// <summary>Removes the style at the index.</summary>
		public void RemoveAt(int index)
		{
			WorksheetTableStyle style = _styles[index];
			_styles.RemoveAt(index);
			style.OnRemovedFromCollection();

			if (_workbook == null)
				return;

			if (_workbook.DefaultTableStyle == style)
				_workbook.DefaultTableStyle = null;

			foreach (Worksheet worksheet in _workbook.Worksheets)
			{
				foreach (WorksheetTable table in worksheet.Tables)
				{
					if (table.Style == style)
						table.Style = null;
				}
			}
		}

		/// <summary>Enumerates the custom styles.</summary>
		public IEnumerator<WorksheetTableStyle> GetEnumerator()
		{
			return _styles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion CustomTableStyleCollection
}
