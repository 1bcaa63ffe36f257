using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel
{
	#region WorksheetTable

	/// <summary>
	/// A table (list object) on a worksheet: a region with an optional header row and totals row,
	/// named columns, area formats, a table style, column filters and sort conditions.
	/// </summary>
	public class WorksheetTable : NamedReferenceBase, IAreaFormatsOwner<WorksheetTableArea>, IWorksheetProvider, ISortSettingsOwner
	{
		#region Member Variables

		private readonly uint _id;
		private readonly WorksheetTableColumnCollection _columns;
		private readonly WorksheetTableAreaFormatsCollection<WorksheetTableArea> _areaFormats;
		private readonly SortSettings<WorksheetTableColumn> _sortSettings;
		private Worksheet _worksheet;
		private WorksheetRegionAddress _wholeTableAddress;
		private string _itemName;
		private WorksheetTableStyle _style;
		private bool _isHeaderRowVisible = true;
		private bool _isTotalsRowVisible;
		private bool _isInsertRowVisible;
		private bool _wereCellsShiftedToShowInsertRow;
		private bool _hasTotalsRowEverBeenVisible;
		private bool _published;
		private bool _isFilterUIVisible = true;
		private bool _displayBandedRows = true;
		private bool _displayBandedColumns;
		private bool _displayFirstColumnFormatting;
		private bool _displayLastColumnFormatting;
		private uint _nextColumnId = 1;

		#endregion Member Variables

		#region Constructor

		internal WorksheetTable(string name, uint id, int firstRow, int lastRow, short firstColumn, short lastColumn)
			: base(null, false)
		{
			_id = id;
			_wholeTableAddress = new WorksheetRegionAddress(firstRow, lastRow, firstColumn, lastColumn);
			_columns = new WorksheetTableColumnCollection(this);
			_areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableArea>(this);
			_sortSettings = new SortSettings<WorksheetTableColumn>(this, this.ValidateSortColumn);
			this.SetNameInternal(name, false);
			_itemName = name;
		}

		#endregion Constructor

		#region Properties

		/// <summary>The formats of the areas of the table.</summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableArea> AreaFormats
		{
			get { return _areaFormats; }
		}

		/// <summary>The columns of the table.</summary>
		public WorksheetTableColumnCollection Columns
		{
			get { return _columns; }
		}

		/// <summary>Whether the first column is drawn with the style's first column format.</summary>
		public bool DisplayFirstColumnFormatting
		{
			get { return _displayFirstColumnFormatting; }
			set { _displayFirstColumnFormatting = value; }
		}

		/// <summary>Whether the last column is drawn with the style's last column format.</summary>
		public bool DisplayLastColumnFormatting
		{
			get { return _displayLastColumnFormatting; }
			set { _displayLastColumnFormatting = value; }
		}

		/// <summary>Whether the rows are drawn with the style's row stripes.</summary>
		public bool DisplayBandedRows
		{
			get { return _displayBandedRows; }
			set { _displayBandedRows = value; }
		}

		/// <summary>Whether the columns are drawn with the style's column stripes.</summary>
		public bool DisplayBandedColumns
		{
			get { return _displayBandedColumns; }
			set { _displayBandedColumns = value; }
		}

		/// <summary>The data area (the table without its header and totals rows), or null when it has no rows.</summary>
		public WorksheetRegion DataAreaRegion
		{
			get { return this.GetRegion(this.DataAreaAddress); }
		}

		/// <summary>The header row, or null when it is hidden.</summary>
		public WorksheetRegion HeaderRowRegion
		{
			get
			{
				if (_isHeaderRowVisible == false)
					return null;

				WorksheetRegionAddress whole = _wholeTableAddress;
				return this.GetRegion(new WorksheetRegionAddress(whole.FirstRowIndex, whole.FirstRowIndex, whole.FirstColumnIndex, whole.LastColumnIndex));
			}
		}

		/// <summary>The totals row, or null when it is hidden.</summary>
		public WorksheetRegion TotalsRowRegion
		{
			get
			{
				if (_isTotalsRowVisible == false)
					return null;

				WorksheetRegionAddress whole = _wholeTableAddress;
				return this.GetRegion(new WorksheetRegionAddress(whole.LastRowIndex, whole.LastRowIndex, whole.FirstColumnIndex, whole.LastColumnIndex));
			}
		}

		/// <summary>Whether the filter buttons of the header row are shown.</summary>
		public bool IsFilterUIVisible
		{
			get { return _isFilterUIVisible; }
			set
			{
				if (_isFilterUIVisible == value)
					return;

				_isFilterUIVisible = value;

				// Hiding the buttons removes the filters.
				if (value == false && _worksheet != null && _worksheet.IsLoading == false)
					this.ClearFilters();
			}
		}

		/// <summary>
		/// Whether the table has a header row. While the table is not on a worksheet (loading) only
		/// the flag changes; afterwards the table grows or shrinks by the header row.
		/// </summary>
		public bool IsHeaderRowVisible
		{
			get { return _isHeaderRowVisible; }
			set
			{
				if (_isHeaderRowVisible == value)
					return;

				if (_worksheet != null && _worksheet.IsLoading == false)
				{
					WorksheetRegionAddress address = _wholeTableAddress;
					if (value)
					{
						if (address.FirstRowIndex == 0)
							throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableHeaderRowOutsideWorksheet"));

						address = address.WithFirstRowIndex(address.FirstRowIndex - 1);
						_wholeTableAddress = address;
						_isHeaderRowVisible = true;
						this.WriteColumnNamesToHeaderCells();
						return;
					}

					if (address.Height <= 1 + (_isTotalsRowVisible ? 1 : 0))
						throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableMustHaveDataRow"));

					_wholeTableAddress = address.WithFirstRowIndex(address.FirstRowIndex + 1);
				}

				_isHeaderRowVisible = value;
			}
		}

		/// <summary>Whether the insert row (the empty row below the data while editing in Excel) is shown.</summary>
		internal bool IsInsertRowVisible
		{
			get { return _isInsertRowVisible; }
			set { _isInsertRowVisible = value; }
		}

		/// <summary>
		/// Whether the table has a totals row. While the table is not on a worksheet (loading) only
		/// the flag changes; afterwards the table grows or shrinks by the totals row.
		/// </summary>
		public bool IsTotalsRowVisible
		{
			get { return _isTotalsRowVisible; }
			set
			{
				if (_isTotalsRowVisible == value)
					return;

				if (_worksheet != null && _worksheet.IsLoading == false)
				{
					WorksheetRegionAddress address = _wholeTableAddress;
					if (value)
					{
						if (address.LastRowIndex + 1 >= _worksheet.Rows.MaxCount)
							throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableTotalsRowOutsideWorksheet"));

						_wholeTableAddress = address.WithLastRowIndex(address.LastRowIndex + 1);
						_isTotalsRowVisible = true;
						_hasTotalsRowEverBeenVisible = true;
						this.WriteTotalsToTotalCells();
						return;
					}

					if (address.Height <= 1 + (_isHeaderRowVisible ? 1 : 0))
						throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableMustHaveDataRow"));

					_wholeTableAddress = address.WithLastRowIndex(address.LastRowIndex - 1);
				}

				_isTotalsRowVisible = value;
				if (value)
					_hasTotalsRowEverBeenVisible = true;
			}
		}

		/// <summary>Whether the totals row has ever been shown (the totalsRowShown attribute).</summary>
		internal bool HasTotalsRowEverBeenVisible
		{
			get { return _hasTotalsRowEverBeenVisible; }
			set { _hasTotalsRowEverBeenVisible = value; }
		}

		/// <summary>The id of the table, unique in the workbook.</summary>
		internal uint Id
		{
			get { return _id; }
		}

		/// <summary>The display name of the table (the displayName attribute).</summary>
		internal string ItemName
		{
			get { return _itemName ?? this.Name; }
			set { _itemName = value; }
		}

		/// <summary>Whether the table is published to a server (the published attribute).</summary>
		internal bool Published
		{
			get { return _published; }
			set { _published = value; }
		}

		/// <summary>The sort settings of the table.</summary>
		public SortSettings<WorksheetTableColumn> SortSettings
		{
			get { return _sortSettings; }
		}

		/// <summary>The region the sort conditions order: the data area.</summary>
		internal WorksheetRegion SortAndHeadersRegion
		{
			get { return this.DataAreaRegion; }
		}

		/// <summary>The region of the autoFilter: the header row and the data area.</summary>
		internal WorksheetRegion FilterRegion
		{
			get
			{
				WorksheetRegionAddress whole = _wholeTableAddress;
				int lastRow = _isTotalsRowVisible ? whole.LastRowIndex - 1 : whole.LastRowIndex;
				return this.GetRegion(new WorksheetRegionAddress(whole.FirstRowIndex, lastRow, whole.FirstColumnIndex, whole.LastColumnIndex));
			}
		}

		/// <summary>The table style; the workbook's default style when none was set.</summary>
		public WorksheetTableStyle Style
		{
			get
			{
				if (_style != null)
					return _style;

				Workbook workbook = this.Workbook;
				return workbook == null ? StandardTableStyleCollection.Instance.DefaultTableStyle : workbook.DefaultTableStyle;
			}
			set { _style = value; }
		}

		/// <summary>Whether cells below the table were shifted to show the insert row (the insertRowShift attribute).</summary>
		internal bool WereCellsShiftedToShowInsertRow
		{
			get { return _wereCellsShiftedToShowInsertRow; }
			set { _wereCellsShiftedToShowInsertRow = value; }
		}

		/// <summary>The whole table including the header and totals rows.</summary>
		public WorksheetRegion WholeTableRegion
		{
			get { return this.GetRegion(_wholeTableAddress); }
		}

		internal WorksheetRegionAddress WholeTableAddress
		{
			get { return _wholeTableAddress; }
		}

		internal WorksheetRegionAddress DataAreaAddress
		{
			get
			{
				WorksheetRegionAddress whole = _wholeTableAddress;
				int firstRow = _isHeaderRowVisible ? whole.FirstRowIndex + 1 : whole.FirstRowIndex;
				int lastRow = _isTotalsRowVisible ? whole.LastRowIndex - 1 : whole.LastRowIndex;
				if (lastRow < firstRow)
					return WorksheetRegionAddress.InvalidReference;

				return new WorksheetRegionAddress(firstRow, lastRow, whole.FirstColumnIndex, whole.LastColumnIndex);
			}
		}

		/// <summary>The worksheet of the table (null until it is added).</summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion Properties

		#region NamedReferenceBase

		internal override RefBase CalcReference
		{
			get
			{
				WorksheetRegion dataArea = this.DataAreaRegion;
				return dataArea == null ? null : dataArea.CalcReference;
			}
		}

		internal override bool CanUndo
		{
			get { return false; }
		}

		internal override CultureInfo Culture
		{
			get
			{
				Workbook workbook = this.Workbook;
				return workbook == null ? CultureInfo.CurrentCulture : workbook.CultureResolved;
			}
		}

		internal override NameType Type
		{
			get { return NameType.Name; }
		}

		internal override Workbook Workbook
		{
			get { return _worksheet == null ? null : _worksheet.Workbook; }
		}

		internal override WorkbookReferenceBase WorkbookReference
		{
			get
			{
				Workbook workbook = this.Workbook;
				return workbook == null ? null : workbook.CurrentWorkbookReference;
			}
		}

		internal override string ToString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false)
		{
			return this.Name;
		}

		internal override void SetNameInternal(string name, bool validateName)
		{
			if (validateName && _worksheet != null && _worksheet.Workbook != null)
			{
				WorksheetTable existing = WorksheetTableCollection.FindTable(_worksheet.Workbook, name);
				if (existing != null && existing != this)
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableNameAlreadyExists", name), "value");
			}

			base.SetNameInternal(name, validateName);
		}

		public override string ToString()
		{
			return this.Name;
		}

		#endregion NamedReferenceBase

		#region Methods

		/// <summary>Removes the filters of all the columns and shows the rows they hid.</summary>
		public void ClearFilters()
		{
			foreach (WorksheetTableColumn column in _columns)
				column.Filter = null;

			this.ReapplyFilters();
		}

		/// <summary>Removes the sort conditions.</summary>
		public void ClearSortConditions()
		{
			_sortSettings.SortConditions.Clear();
		}

		/// <summary>Hides the data rows that don't meet the filters of the columns.</summary>
		public void ReapplyFilters()
		{
			if (_worksheet == null)
				return;

			WorksheetRegionAddress data = this.DataAreaAddress;
			if (data.IsValid == false)
				return;

			for (int r = data.FirstRowIndex; r <= data.LastRowIndex; r++)
			{
				WorksheetRow row = _worksheet.Rows[r];
				bool visible = true;
				foreach (WorksheetTableColumn column in _columns)
				{
					Filter filter = column.Filter;
					if (filter != null && filter.MeetsCriteria(_worksheet, row, column.ColumnIndex) == false)
					{
						visible = false;
						break;
					}
				}

				row.Hidden = !visible;
			}
		}

		/// <summary>Orders the data rows by the sort conditions.</summary>
		public void ReapplySortConditions()
		{
			_sortSettings.ReapplySortConditionsToCells();
		}

		/// <summary>
		/// Table areas may set any format value (the file keeps the whole dxf of the area).
		/// </summary>
		internal static bool CanAreaFormatValueBeSet(WorksheetTableArea area, CellFormatValue value)
		{
			return true;
		}

		/// <summary>Appends a column with the id (loading).</summary>
		internal WorksheetTableColumn InsertColumn(uint id)
		{
			WorksheetTableColumn column = new WorksheetTableColumn(this, id);
			_columns.InternalAdd(column);
			if (id >= _nextColumnId)
				_nextColumnId = id + 1;
			return column;
		}

		/// <summary>Appends a column with the next free id.</summary>
		internal WorksheetTableColumn InsertColumn()
		{
			return this.InsertColumn(_nextColumnId);
		}

		internal void OnAddedToWorksheet(Worksheet worksheet)
		{
			_worksheet = worksheet;

			// A loaded table may come without tableColumn elements; it gets one column per
			// column of its region.
			int width = _wholeTableAddress.LastColumnIndex - _wholeTableAddress.FirstColumnIndex + 1;
			while (_columns.Count < width)
			{
				WorksheetTableColumn column = this.InsertColumn();
				if (column.Name == null)
					column.InitializeNameFromHeaderCell();
			}
		}

		internal void OnRemovedFromWorksheet()
		{
			_worksheet = null;
		}

		/// <summary>
		/// Moves the table with the shifted cells: it grows or shrinks by the rows inserted or
		/// removed inside it. False when all its cells were removed.
		/// </summary>
		internal bool OnCellsShifted(CellShiftOperation shiftOperation)
		{
			WorksheetRegionAddress address = _wholeTableAddress;
			ShiftAddressResult result = shiftOperation.ShiftRegionAddress(ref address, false);
			if (result.IsDeleted)
				return false;

			// Columns inserted or removed inside the table are not followed: its columns stay.
			if (result.DidShift && (shiftOperation.IsVertical || address.Width == _wholeTableAddress.Width))
				_wholeTableAddress = address;

			return true;
		}

		/// <summary>Whether the cell is in the table.</summary>
		internal bool Contains(int rowIndex, short columnIndex)
		{
			return _wholeTableAddress.Contains(rowIndex, columnIndex);
		}

		private WorksheetRegion GetRegion(WorksheetRegionAddress address)
		{
			if (_worksheet == null || address.IsValid == false)
				return null;

			return _worksheet.GetCachedRegion(address);
		}

		private void ValidateSortColumn(WorksheetTableColumn column)
		{
			if (column.Table != this)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ColumnNotInTable"), "sortable");
		}

		private void WriteColumnNamesToHeaderCells()
		{
			if (_worksheet == null || _isHeaderRowVisible == false)
				return;

			WorksheetRow headerRow = _worksheet.Rows[_wholeTableAddress.FirstRowIndex];
			foreach (WorksheetTableColumn column in _columns)
				headerRow.SetCellValue(column.ColumnIndex, column.Name);
		}

		private void WriteTotalsToTotalCells()
		{
			if (_worksheet == null || _isTotalsRowVisible == false)
				return;

			foreach (WorksheetTableColumn column in _columns)
				column.WriteTotalToTotalCell();
		}

		#endregion Methods

		#region IAreaFormatsOwner<WorksheetTableArea>

		bool IAreaFormatsOwner<WorksheetTableArea>.IsReadOnly
		{
			get { return false; }
		}

		void IAreaFormatsOwner<WorksheetTableArea>.OnAreaFormatAdded(WorksheetTableArea area, WorksheetCellFormatData format) { }

		void IAreaFormatsOwner<WorksheetTableArea>.VerifyCanBeModified() { }

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue)
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options) { }

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values) { }

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions) { }

		#endregion IAreaFormatsOwner<WorksheetTableArea>

		#region ISortSettingsOwner

		void ISortSettingsOwner.OnSortSettingsModified()
		{
			if (_worksheet != null && _worksheet.IsLoading == false)
				_sortSettings.ReapplySortConditionsToCells();
		}

		CultureInfo ISortSettingsOwner.Culture
		{
			get { return this.Culture; }
		}

		WorksheetRegion ISortSettingsOwner.SortRegion
		{
			get { return this.DataAreaRegion; }
		}

		#endregion ISortSettingsOwner
	}

	#endregion WorksheetTable

	#region WorksheetTableColumn

	/// <summary>A column of a <see cref="WorksheetTable"/>.</summary>
	public class WorksheetTableColumn : IFilterable, ISortable, IAreaFormatsOwner<WorksheetTableColumnArea>, IWorksheetProvider
	{
		private readonly WorksheetTable _table;
		private readonly uint _id;
		private readonly WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea> _areaFormats;
		private string _name;
		private string _totalLabel;
		private Formula _totalFormula;
		private Formula _columnFormula;
		private Filter _filter;
		private ST_TotalsRowFunction _totalRowFunction = ST_TotalsRowFunction.none;
		private bool _isSettingTotalFormulaFromFunction;
		private bool _wasRemoved;

		internal WorksheetTableColumn(WorksheetTable table, uint id)
		{
			_table = table;
			_id = id;
			_areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea>(this);
		}

		#region Properties

		/// <summary>The formats of the areas of the column.</summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea> AreaFormats
		{
			get { return _areaFormats; }
		}

		/// <summary>The formula of the calculated column, or null.</summary>
		public Formula ColumnFormula
		{
			get { return _columnFormula; }
		}

		/// <summary>The data cells of the column, or null when the table has no data rows.</summary>
		public WorksheetRegion DataAreaRegion
		{
			get
			{
				WorksheetRegionAddress data = _table.DataAreaAddress;
				if (data.IsValid == false || _table.Worksheet == null)
					return null;

				short column = this.ColumnIndex;
				return _table.Worksheet.GetCachedRegion(new WorksheetRegionAddress(data.FirstRowIndex, data.LastRowIndex, column, column));
			}
		}

		/// <summary>The filter of the column, or null.</summary>
		public Filter Filter
		{
			get { return _filter; }
			internal set
			{
				if (_filter == value)
					return;

				_filter = value;
				if (_filter != null)
					_filter.SetOwner(this);
			}
		}

		/// <summary>The header cell of the column, or null when the header row is hidden.</summary>
		public WorksheetCell HeaderCell
		{
			get
			{
				if (_table.IsHeaderRowVisible == false || _table.Worksheet == null)
					return null;

				return _table.Worksheet.Rows[_table.WholeTableAddress.FirstRowIndex].Cells[this.ColumnIndex];
			}
		}

		/// <summary>The 0-based position of the column in the table.</summary>
		public int Index
		{
			get { return _table.Columns.IndexOf(this); }
		}

		/// <summary>The name of the column (the text of its header cell).</summary>
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
					return;

				if (_table.Worksheet != null && _table.Worksheet.IsLoading == false)
				{
					if (string.IsNullOrEmpty(value))
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableColumnNameEmpty"), "value");

					foreach (WorksheetTableColumn other in _table.Columns)
					{
						if (other != this && string.Equals(other._name, value, StringComparison.CurrentCultureIgnoreCase))
							throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TableColumnNameAlreadyExists"), "value");
					}
				}

				_name = value;

				WorksheetCell header = this.HeaderCell;
				if (header != null && _table.Worksheet.IsLoading == false)
					header.Value = value;
			}
		}

		/// <summary>The sort condition of the column, or null.</summary>
		public SortCondition SortCondition
		{
			get { return _table.SortSettings.SortConditions[this]; }
			set
			{
				_table.SortSettings.SortConditions.Remove(this);
				if (value != null)
					_table.SortSettings.SortConditions.Add(this, value);
			}
		}

		/// <summary>The table of the column.</summary>
		public WorksheetTable Table
		{
			get { return _table; }
		}

		/// <summary>The total cell of the column, or null when the totals row is hidden.</summary>
		public WorksheetCell TotalCell
		{
			get
			{
				if (_table.IsTotalsRowVisible == false || _table.Worksheet == null)
					return null;

				return _table.Worksheet.Rows[_table.WholeTableAddress.LastRowIndex].Cells[this.ColumnIndex];
			}
		}

		/// <summary>The formula of the total cell, or null.</summary>
		public Formula TotalFormula
		{
			get { return _totalFormula; }
			set
			{
				_totalFormula = value;

				if (_isSettingTotalFormulaFromFunction == false)
					_totalRowFunction = value == null ? ST_TotalsRowFunction.none : ST_TotalsRowFunction.custom;

				this.WriteTotalToTotalCell();
			}
		}

		/// <summary>The text of the total cell when it has no formula.</summary>
		public string TotalLabel
		{
			get { return _totalLabel; }
			set
			{
				_totalLabel = value;
				this.WriteTotalToTotalCell();
			}
		}

		/// <summary>The id of the column, unique in the table.</summary>
		internal uint Id
		{
			get { return _id; }
		}

		/// <summary>The worksheet column index of the column.</summary>
		internal short ColumnIndex
		{
			get { return (short)(_table.WholeTableAddress.FirstColumnIndex + this.Index); }
		}

		/// <summary>The cells the sort condition orders: the data cells of the column.</summary>
		internal WorksheetRegion SortRegion
		{
			get { return this.DataAreaRegion; }
		}

		/// <summary>The totalsRowFunction of the column.</summary>
		internal ST_TotalsRowFunction TotalRowFunction
		{
			get { return _totalRowFunction; }
		}

		internal bool WasRemoved
		{
			get { return _wasRemoved; }
			set { _wasRemoved = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>Columns may set any format value.</summary>
		internal static bool CanAreaFormatValueBeSet(WorksheetTableColumnArea area, CellFormatValue value)
		{
			return true;
		}

		/// <summary>
		/// Creates the total formula of a totals row function (SUBTOTAL over the data cells of the
		/// column) and remembers the function; null for none and custom.
		/// </summary>
		internal Formula CreateTotalFormula(ST_TotalsRowFunction function)
		{
			int functionNumber;
			switch (function)
			{
				case ST_TotalsRowFunction.average: functionNumber = 101; break;
				case ST_TotalsRowFunction.countNums: functionNumber = 102; break;
				case ST_TotalsRowFunction.count: functionNumber = 103; break;
				case ST_TotalsRowFunction.max: functionNumber = 104; break;
				case ST_TotalsRowFunction.min: functionNumber = 105; break;
				case ST_TotalsRowFunction.stdDev: functionNumber = 107; break;
				case ST_TotalsRowFunction.sum: functionNumber = 109; break;
				case ST_TotalsRowFunction.var: functionNumber = 110; break;
				default:
					_totalRowFunction = function;
					return null;
			}

			_totalRowFunction = function;

			WorksheetRegionAddress data = _table.DataAreaAddress;
			if (data.IsValid == false)
				return null;

			short column = this.ColumnIndex;
			WorksheetRegionAddress columnData = new WorksheetRegionAddress(data.FirstRowIndex, data.LastRowIndex, column, column);
			Workbook workbook = _table.Worksheet == null ? null : _table.Worksheet.Workbook;
			WorkbookFormat format = workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;

			string text = "=SUBTOTAL(" + functionNumber.ToString(CultureInfo.InvariantCulture) + "," +
				columnData.ToString(false, false, format, CellReferenceMode.A1, null) + ")";

			Formula formula;
			if (Formula.TryParse(text, CellReferenceMode.A1, format, CultureInfo.InvariantCulture, out formula) == false)
				return null;

			_isSettingTotalFormulaFromFunction = true;
			try
			{
				return formula;
			}
			finally
			{
				_isSettingTotalFormulaFromFunction = false;
			}
		}

		/// <summary>Sets the formula of the calculated column; <paramref name="applyToCells"/> writes it to the data cells.</summary>
		internal void SetColumnFormula(Formula formula, bool applyToCells)
		{
			_columnFormula = formula;

			if (applyToCells == false || formula == null)
				return;

			WorksheetRegion data = this.DataAreaRegion;
			if (data != null)
				formula.ApplyTo(data);
		}

		/// <summary>Writes the total formula, or else the label, to the total cell while the totals row shows.</summary>
		internal void WriteTotalToTotalCell()
		{
			WorksheetCell totalCell = this.TotalCell;
			if (totalCell == null || _table.Worksheet.IsLoading)
				return;

			if (_totalFormula != null)
				_totalFormula.ApplyTo(totalCell);
			else if (_totalLabel != null)
				totalCell.Value = _totalLabel;
		}

		/// <summary>Takes the name from the header cell, or a default "ColumnN" name.</summary>
		internal void InitializeNameFromHeaderCell()
		{
			WorksheetCell header = this.HeaderCell;
			string name = header == null ? null : header.GetText(TextFormatMode.IgnoreCellWidth);
			if (string.IsNullOrEmpty(name))
				name = "Column" + (this.Index + 1).ToString(CultureInfo.InvariantCulture);

			_name = name;
		}

		public override string ToString()
		{
			return _name;
		}

		#endregion Methods

		#region IFilterable

		short IFilterable.ColumnIndex
		{
			get { return this.ColumnIndex; }
		}

		void IFilterable.GetDataAreaRowIndexes(out int dataAreaTopRowIndex, out int dataAreaBottomRowIndex)
		{
			WorksheetRegionAddress data = _table.DataAreaAddress;
			if (data.IsValid == false)
			{
				dataAreaTopRowIndex = 0;
				dataAreaBottomRowIndex = -1;
				return;
			}

			dataAreaTopRowIndex = data.FirstRowIndex;
			dataAreaBottomRowIndex = data.LastRowIndex;
		}

		void IFilterable.OnFilterModified()
		{
			if (_table.Worksheet != null && _table.Worksheet.IsLoading == false)
				_table.ReapplyFilters();
		}

		#endregion IFilterable

		#region IAreaFormatsOwner<WorksheetTableColumnArea>

		bool IAreaFormatsOwner<WorksheetTableColumnArea>.IsReadOnly
		{
			get { return false; }
		}

		void IAreaFormatsOwner<WorksheetTableColumnArea>.OnAreaFormatAdded(WorksheetTableColumnArea area, WorksheetCellFormatData format) { }

		void IAreaFormatsOwner<WorksheetTableColumnArea>.VerifyCanBeModified()
		{
			if (_wasRemoved)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableColumnRemoved"));
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return _table.Worksheet == null ? null : _table.Worksheet.Workbook; }
		}

		Worksheet IWorksheetProvider.Worksheet
		{
			get { return _table.Worksheet; }
		}

		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue)
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options) { }

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values) { }

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions) { }

		#endregion IAreaFormatsOwner<WorksheetTableColumnArea>
	}

	#endregion WorksheetTableColumn

	#region WorksheetTableColumnCollection

	/// <summary>The columns of a <see cref="WorksheetTable"/>, left to right.</summary>
	public class WorksheetTableColumnCollection : IEnumerable<WorksheetTableColumn>
	{
		private readonly WorksheetTable _table;
		private readonly List<WorksheetTableColumn> _columns = new List<WorksheetTableColumn>();

		internal WorksheetTableColumnCollection(WorksheetTable table)
		{
			_table = table;
		}

		/// <summary>The number of columns.</summary>
		public int Count
		{
			get { return _columns.Count; }
		}

		/// <summary>The column at the index.</summary>
		public WorksheetTableColumn this[int index]
		{
			get { return _columns[index]; }
		}

		/// <summary>The column with the name (case-insensitive), or null.</summary>
		public WorksheetTableColumn this[string name]
		{
			get
			{
				foreach (WorksheetTableColumn column in _columns)
				{
					if (string.Equals(column.Name, name, StringComparison.CurrentCultureIgnoreCase))
						return column;
				}
				return null;
			}
		}

		/// <summary>Whether the column is in the collection.</summary>
		public bool Contains(WorksheetTableColumn column)
		{
			return _columns.Contains(column);
		}

		/// <summary>The index of the column, or -1.</summary>
		public int IndexOf(WorksheetTableColumn column)
		{
			return _columns.IndexOf(column);
		}

		internal void InternalAdd(WorksheetTableColumn column)
		{
			_columns.Add(column);
		}

		/// <summary>Enumerates the columns.</summary>
		public IEnumerator<WorksheetTableColumn> GetEnumerator()
		{
			return _columns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion WorksheetTableColumnCollection

	#region WorksheetTableCollection

	/// <summary>The tables of a worksheet.</summary>
	public class WorksheetTableCollection : IEnumerable<WorksheetTable>
	{
		private readonly Worksheet _worksheet;
		private readonly List<WorksheetTable> _tables = new List<WorksheetTable>();

		internal WorksheetTableCollection(Worksheet worksheet)
		{
			_worksheet = worksheet;
		}

		/// <summary>The number of tables.</summary>
		public int Count
		{
			get { return _tables.Count; }
		}

		/// <summary>The table at the index.</summary>
		public WorksheetTable this[int index]
		{
			get { return _tables[index]; }
		}

		/// <summary>The table with the name (case-insensitive), or null.</summary>
		public WorksheetTable this[string name]
		{
			get
			{
				foreach (WorksheetTable table in _tables)
				{
					if (string.Equals(table.Name, name, StringComparison.CurrentCultureIgnoreCase))
						return table;
				}
				return null;
			}
		}

		/// <summary>
		/// Creates a table over the region (A1 or R1C1 by the worksheet's mode). When
		/// <paramref name="tableHasHeaders"/> is false a header row is inserted above the region
		/// (the region must not start at the first row).
		/// </summary>
		public WorksheetTable Add(string region, bool tableHasHeaders)
		{
			WorksheetRegion worksheetRegion = _worksheet.GetRegion(region, _worksheet.CellReferenceMode);
			return this.Add(worksheetRegion, tableHasHeaders);
		}

		/// <summary>Creates a table over the region; see <see cref="Add(string, bool)"/>.</summary>
		public WorksheetTable Add(WorksheetRegion region, bool tableHasHeaders)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			if (region.Worksheet != _worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_RegionMustBeOnSameWorksheet"), "region");

			int firstRow = region.FirstRow;
			if (tableHasHeaders == false)
			{
				if (firstRow == 0)
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableHeaderRowOutsideWorksheet"));

				firstRow--;
			}

			WorksheetRegionAddress address = new WorksheetRegionAddress(firstRow, region.LastRow, (short)region.FirstColumn, (short)region.LastColumn);
			if (address.Height < 2)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_TableMustHaveDataRow"));

			foreach (WorksheetTable other in _tables)
			{
				if (other.WholeTableAddress.IntersectsWith(address))
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_OverlappingTable"));
			}

			Workbook workbook = _worksheet.Workbook;
			uint id = workbook == null ? (uint)(_tables.Count + 1) : workbook.NextTableId++;
			string name = this.GetUniqueTableName(id);

			WorksheetTable table = new WorksheetTable(name, id, address.FirstRowIndex, address.LastRowIndex, address.FirstColumnIndex, address.LastColumnIndex);
			this.InternalAdd(table);

			// Header cells get unique names: the text of the header cell or ColumnN.
			HashSet<string> usedNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			WorksheetRow headerRow = _worksheet.Rows[address.FirstRowIndex];
			foreach (WorksheetTableColumn column in table.Columns)
			{
				string columnName = tableHasHeaders ? headerRow.GetCellTextInternal(column.ColumnIndex, TextFormatMode.IgnoreCellWidth) : null;
				if (string.IsNullOrEmpty(columnName))
					columnName = "Column" + (column.Index + 1).ToString(CultureInfo.InvariantCulture);

				string unique = columnName;
				for (int i = 2; usedNames.Contains(unique); i++)
					unique = columnName + i.ToString(CultureInfo.InvariantCulture);

				usedNames.Add(unique);
				column.Name = unique;
				headerRow.SetCellValue(column.ColumnIndex, unique);
			}

			return table;
		}

		private string GetUniqueTableName(uint id)
		{
			Workbook workbook = _worksheet.Workbook;
			for (uint i = id; ; i++)
			{
				string name = "Table" + i.ToString(CultureInfo.InvariantCulture);
				if (workbook == null ? this[name] == null : FindTable(workbook, name) == null)
					return name;
			}
		}

		/// <summary>The table of any worksheet of the workbook with the name (case-insensitive), or null.</summary>
		internal static WorksheetTable FindTable(Workbook workbook, string name)
		{
			if (workbook == null || string.IsNullOrEmpty(name))
				return null;

			foreach (Worksheet worksheet in workbook.Worksheets)
			{
				WorksheetTable table = worksheet.Tables[name];
				if (table != null)
					return table;
			}
			return null;
		}

		/// <summary>Removes all the tables (their cells keep their values).</summary>
		public void Clear()
		{
			for (int i = _tables.Count - 1; i >= 0; i--)
				this.RemoveAt(i);
		}

		/// <summary>Whether the table is in the collection.</summary>
		public bool Contains(WorksheetTable table)
		{
			return _tables.Contains(table);
		}

		/// <summary>The index of the table, or -1.</summary>
		public int IndexOf(WorksheetTable table)
		{
			return _tables.IndexOf(table);
		}

		/// <summary>Removes the table (its cells keep their values); true if it was in the collection.</summary>
		public bool Remove(WorksheetTable table)
		{
			int index = _tables.IndexOf(table);
			if (index < 0)
				return false;

			this.RemoveAt(index);
			return true;
		}

		/// <summary>Removes the table at the index.</summary>
		public void RemoveAt(int index)
		{
			WorksheetTable table = _tables[index];
			_tables.RemoveAt(index);
			table.OnRemovedFromWorksheet();

			Workbook workbook = _worksheet.Workbook;
			if (workbook != null && workbook.CalcEngine != null)
				workbook.CalcEngine.NotifyTableRemoved(table);
		}

		/// <summary>Adds a loaded table.</summary>
		internal void InternalAdd(WorksheetTable table)
		{
			if (table == null)
				return;

			_tables.Add(table);
			table.OnAddedToWorksheet(_worksheet);

			Workbook workbook = _worksheet.Workbook;
			if (workbook != null && table.Id >= workbook.NextTableId)
				workbook.NextTableId = table.Id + 1;
		}

		/// <summary>The table with the id, or null.</summary>
		internal WorksheetTable GetTableById(uint id)
		{
			foreach (WorksheetTable table in _tables)
			{
				if (table.Id == id)
					return table;
			}
			return null;
		}

		/// <summary>Whether a table contains the cell.</summary>
		internal bool IsCellInTable(int rowIndex, int columnIndex)
		{
			foreach (WorksheetTable table in _tables)
			{
				if (table.Contains(rowIndex, (short)columnIndex))
					return true;
			}
			return false;
		}

		/// <summary>Enumerates the tables.</summary>
		public IEnumerator<WorksheetTable> GetEnumerator()
		{
			return _tables.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion WorksheetTableCollection
}
