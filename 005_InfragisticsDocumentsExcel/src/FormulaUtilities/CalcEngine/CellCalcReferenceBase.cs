using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// An object representing a reference to a cell's value.
	/// </summary>
	internal abstract class CellCalcReferenceBase : RefBase
	{
		#region Member Variables

		/// <summary>
		/// Holds the last address string built by ElementName. It is checked against the current
		/// sheet name before reuse, and Initialize clears it.
		/// </summary>
		private string _cachedElementName;

		/// <summary>
		/// The backing field for <see cref="ColumnIndex"/>.  Is the index of the worksheet column associated with the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		protected short _columnIndexReadOnly;

		private SingleTargetFormula _formula;

		/// <summary>
		/// The backing field for the <see cref="Row"/>.  Is the <see cref="WorksheetRow"/> associated with the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		protected WorksheetRow _rowReadOnly;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="row">The <see cref="WorksheetRow"/> containing the cell this calc reference is linked to.</param>
		/// <param name="columnIndex">The index of the column containing the cell this calc reference is linked to.</param>
		public CellCalcReferenceBase(WorksheetRow row, short columnIndex) :
			base()
		{
			_rowReadOnly = row;
			_columnIndexReadOnly = columnIndex;
		}

		#endregion //Constructor

		#region Base class overrides

		#region CanOwnFormula

		/// <summary>
		/// Returns true indicating that this <see cref="CellCalcReferenceBase"/> can own a formula.
		/// </summary>
		public sealed override bool CanOwnFormula
		{
			get
			{
				return true;
			}
		}
		#endregion //CanOwnFormula

		#region ColumnIndex

		/// <summary>
		/// Returns the index of the worksheet column associated with the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		public sealed override short ColumnIndex
		{
			get { return _columnIndexReadOnly; }
		}
		#endregion //ColumnIndex

		#region Context

		/// <summary>
		/// Falls back to this reference when there is no row or the column is negative. Otherwise
		/// it is the cell object at this address.
		/// </summary>
		public sealed override object Context
		{
			get
			{
				WorksheetRow context = this.Row;
				short columnIndex = this.ColumnIndex;

				if (context == null || ColumnIndex < 0)
					return this;

				return context.Cells[columnIndex];
			}
		}

		#endregion //Context

		#region ElementName

		/// <summary>
		/// Returns the non-localized string representation of this <see cref="CellCalcReferenceBase"/> object.  Is used to map defined names in <see cref="Workbook.ParseFormula(string, WorksheetCell)"/> method.
		/// </summary>
		public sealed override string ElementName
		{
			get
			{
				// The cached name is reused only if it still starts with the worksheet's current
				// name and a '!', with optional quotes around the name. Only that prefix is
				// compared, not the cell part after '!'. Anything that moves this reference to
				// another cell must clear the cache, as Initialize does.
				if (_cachedElementName != null)
				{
					string worksheetName = this.Worksheet.Name;

					// The cached string must be longer than the sheet name plus '!' to hold a cell
					// part; otherwise it is rebuilt below.
					if (worksheetName.Length + 1 < _cachedElementName.Length)
					{
						int cachedNamePoint = 0;
						int cachedNameSheetNameLength = 0;

						// Example: for sheet "Data", "Data!B2" matches four characters, then '!'
						// ends the loop and the cache is kept. For "'My Sheet'!B2", the quotes
						// before the first and after the last matched character are skipped. If
						// the sheet is renamed to "Dat", the fourth character 'a' is not '!', so
						// the cache is dropped.
						for (; cachedNamePoint < _cachedElementName.Length; cachedNamePoint++)
						{
							char testChar = _cachedElementName[cachedNamePoint];

							if (testChar == '\'')
							{
								//Its a ' at the beginning or the end.
								if (cachedNameSheetNameLength == 0 || cachedNameSheetNameLength == worksheetName.Length)
									continue;

								//Somewhere in the middle of the cachedName string and not the beginning or end.
								_cachedElementName = null;
								break;
							}
							else if (worksheetName.Length <= cachedNameSheetNameLength)
							{
								//We got to a point where we're at the end of the worksheet name string and havn't broken yet
								if (testChar == '!')
									break;  //Its valid and we are done with the sheetNameStringTempSplit

								_cachedElementName = null; //Sheetname didn't match
								break;
							}
							else if (testChar != worksheetName[cachedNameSheetNameLength++])
							{
								_cachedElementName = null; //Sheetname didn't match
								break;
							}
						}

						//If the worksheet name length matches the sheet name length found in the cached element name
						//then return the cached string because its still valid otherwise the sheetName changed and we have to regenerate the cachedName.
						if (_cachedElementName != null)
							return _cachedElementName;
					}
				}

				WorksheetRow rowReadOnly = _rowReadOnly;
				short colRelative = this._columnIndexReadOnly;
				// The prefix check above expects this string to start with the sheet name followed
				// by '!'.
				_cachedElementName = rowReadOnly.GetCellAddressString(colRelative, CellReferenceMode.A1, true, false, false);
				return _cachedElementName;
			}
		}

		#endregion //ElementName

		#region Formula

		/// <summary>
		/// Gets the <see cref="SingleTargetFormula"/> associated with the reference, or null if the reference doesn't have a formula.
		/// </summary>
		public sealed override SingleTargetFormula Formula
		{
			get { return _formula; }
		}
		#endregion //Formula

		#region GetRegionGroup

		/// <summary>
		/// Returns the <see cref="WorksheetRegion"/> objects that represents this <see cref="CellCalcReferenceBase"/>
		/// </summary>
		/// <returns>An non-empty collection of <see cref="WorksheetRegion"/> objects.</returns>
		public sealed override System.Collections.Generic.IList<WorksheetRegion> GetRegionGroup()
		{
			Worksheet worksheet = _rowReadOnly.Worksheet;
			return new WorksheetRegion[]{worksheet.GetCachedRegion(_rowReadOnly.Index, _columnIndexReadOnly, _rowReadOnly.Index, _columnIndexReadOnly)};
		}

		#endregion //GetRegionGroup

		#region IntersectsWith

		public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
		{
			if (_rowReadOnly.Worksheet != targetWorksheet)
				return false;

			return targetRegionAddress.Contains(_rowReadOnly.Index, this._columnIndexReadOnly);
		}

		#endregion //IntersectsWith

		#region Predecessors

		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			get
			{
				// The formula doubles as the predecessor collection; without one the base
				// collection is used.
				IExcelCalcReferenceCollectionEx predecessors = _formula;
				return predecessors != null ? predecessors : base.Predecessors;
			}
		}
		#endregion //Predecessors

		#region Row

		/// <summary>
		/// Returns the <see cref="WorksheetRow"/> associated with the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		public sealed override WorksheetRow Row
		{
			get { return _rowReadOnly; }
		}

		#endregion //Row

		#region SetFormula

		/// <summary>
		/// Sets the formula for the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		/// <param name="formula">The formula assigned to the reference.</param>
		protected sealed override void SetFormula(SingleTargetFormula formula)
		{
			this._formula = formula;
		}

		#endregion //SetFormula

		#region SetValue

		/// <summary>
		/// Sets the value of the <see cref="CellCalcReferenceBase"/>.
		/// </summary>
		/// <param name="value">The <see cref="ExcelCalcValue"/> of the reference.</param>
		protected sealed override void SetValue(ExcelCalcValue value)
		{
			// A cell without a formula holds its own value, which ValueInternal reads from the
			// row. A calculated result is therefore only stored on the formula.
			if (_formula == null)
				return;

			object resolvedValue = value.GetResolvedValue();

			// A null result is stored as 0. A HyperlinkResult that appears only after resolution,
			// rather than as the value itself, is stored as its string.
			if (Utilities.IsNullResolved(resolvedValue))
			    resolvedValue = (double)0;
			else if (resolvedValue is HyperlinkResult && 0 == (value.Value is HyperlinkResult ? 1 : 0))
			    resolvedValue = resolvedValue.ToString();

            _formula.CalculatedValue = new ExcelCalcValue(resolvedValue);
		}

		#endregion //SetValue

		#region ValueInternal

		/// <summary>
		/// Gets the value of the <see cref="CellCalcReferenceBase"/> without triggering a calculation.
		/// </summary>
		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				// A row whose worksheet no longer belongs to a workbook yields the #REF! error
				// value.
				if (_rowReadOnly.Worksheet.Workbook == null)
					return ExcelReferenceError.Instance.Value;
				else if (_formula != null)
					return _formula.CalculatedValue;
				else
					return CalcUtilities.CreateExcelCalcValue(_rowReadOnly.GetCellValueInternal(_columnIndexReadOnly));
			}
		}

		#endregion //ValueInternal

		#region Workbook

		/// <summary>
		/// Gets the <see cref="Workbook"/> in which the <see cref="CellCalcReferenceBase"/> exists.
		/// </summary>
		public sealed override Workbook Workbook
		{
			get { return this._rowReadOnly.Worksheet.Workbook; }
		}

		#endregion //Workbook

		#endregion //Base Class Overrides

		#region Methods

		#region GetRelativeAddressesInArrayFormula

		/// <summary>
		/// If this reference is part of an array forumla it will return the row and column relative to the first row and first column in the region of the array formula.
		/// </summary>
		/// <param name="relativeColumn">The column relative to the first column in the array formula's region. Will be 0 if not part of an array formula.</param>
		/// <param name="relativeRow">The row relative to the first row in the array formula's region. Will be 0 if not part of an array formula.</param>
		public void GetRelativeAddressesInArrayFormula(out int relativeColumn, out int relativeRow)
		{
			ArrayInteriorFormula formula = this.Formula as ArrayInteriorFormula;
			if (formula == null)
			{
				relativeColumn = relativeRow = 0;
				return;
			}

			// Example: with the array region starting at row 4, column 2, the cell at row 6,
			// column 5 gives relativeRow 2 and relativeColumn 3.
			var arrayRegion = formula.ArrayFormula.CellRange;

			relativeRow = _rowReadOnly.Index - arrayRegion.FirstRow;
			relativeColumn = _columnIndexReadOnly - arrayRegion.FirstColumn;
		}
		#endregion //GetRelativeAddressesInArrayFormula

		#region Initialize

		/// <summary>
		/// Initializes this existing reference object to tie to a different <see cref="WorksheetCell"/>
		/// </summary>
		/// <param name="row">The <see cref="WorksheetRow"/> to which the reference should be tied</param>
		/// <param name="columnIndex">The index of the column to which the reference should be tied</param>
		protected void Initialize(WorksheetRow row, short columnIndex)
		{
			// The cached name describes the old cell, so it must be cleared when retargeting.
			this._cachedElementName = null;
			this._rowReadOnly = row;
			this._columnIndexReadOnly = columnIndex;
		}
		#endregion //Initialize

		#endregion //Methods

		#region Properties

		internal bool HasArrayFormula
		{
			get { return (_formula != null && _formula.IsArrayInteriorFormula); }
		}

		#region IsColumnHidden

		public bool IsColumnHidden
		{
			get { return this._rowReadOnly.Worksheet.IsColumnHidden(this._columnIndexReadOnly); }
		}
		#endregion //IsColumnHidden

		#region IsHidden

		/// <summary>
		/// Returns true if this reference is hidden (meaning its row or column is hidden).
		/// </summary>
		public bool IsHidden
		{
			get
			{
				// The row is tested first, so the column lookup is skipped for hidden rows.
				if (this._rowReadOnly.Hidden)
					return true;

				return this._rowReadOnly.Worksheet.IsColumnHidden(this._columnIndexReadOnly);
			}
		}

		#endregion //IsHidden

		#region IsrowHidden

		public bool IsRowHidden
		{
			get { return this._rowReadOnly.Hidden; }
		}
		#endregion //IsrowHidden

		#endregion //Properties
	}
}
