/*
 * Keeps one worksheet row's height, visibility, outline level and format, and stores its cells
 * sparsely in blocks keyed by column index divided by the block size. Public value calls check the
 * column, convert values between their public form and their stored form (shared string elements,
 * formatted-string references), and send formulas through per-column calc references that the
 * workbook's calc engine is told about. A cell's format resolves to its own format, then the
 * row's, then the column block's. A private proxy class gives each cell an editable format that
 * writes back into its block and marks the cached thick-border flags of this row and its
 * neighbours as dirty; those flags are recomputed only when next read. ShiftCells moves values,
 * formats and formulas across columns in three phases: copy, clear, then write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A row of a worksheet: its height, visibility, format and the values and formats of its cells.
	/// </summary>
	public class WorksheetRow : RowColumnBase
	{
		#region Member Variables

		/// <summary>
		/// Block index maps to block. A block is created on the first write to any of its columns,
		/// and the SortedList keeps enumeration in ascending column order, which GetCellsWithData
		/// depends on.
		/// </summary>
		private readonly SortedList<short, WorksheetCellBlock> _blocks = new SortedList<short, WorksheetCellBlock>();
		/// <summary>
		/// Created lazily; each column has at most one reference here until ShiftCells rebuilds the
		/// dictionary without the shifted range.
		/// </summary>
		private Dictionary<short, CellCalcReference> _calcReferences;
		private WorksheetRowOwnedCellFormatProxy _cellFormat;
		private WorksheetCellCollection _cells;
		/// <summary>
		/// -1 means no explicit height; the public setter accepts -1 through 8192.
		/// </summary>
		private int _height = -1;
		private bool _hidden;
		private byte _outlineLevel;
		private bool _hasThickTop;
		private bool _hasThickBottom;
		/// <summary>
		/// Starts true so the first read of HasThickTop or HasThickBottom computes both flags from
		/// the cell formats.
		/// </summary>
		private bool _thicknessesDirty = true;

		#endregion // Member Variables

		internal WorksheetRow(Worksheet worksheet, int index)
			: base(worksheet, index)
		{
		}

		#region Properties

		/// <summary>The cells of the row.</summary>
		public WorksheetCellCollection Cells
		{
			get
			{
				// Created on first access and reused afterwards.
				if (_cells == null)
					_cells = new WorksheetCellCollection(this);
				return _cells;
			}
		}

		/// <summary>The format of the cells of the row that have none of their own.</summary>
		public override IWorksheetCellFormat CellFormat
		{
			get { return this.CellFormatInternal; }
		}

		internal WorksheetCellFormatProxy CellFormatInternal
		{
			get
			{
				// Created on first access, so HasCellFormat stays false until something reads
				// CellFormat and gives the proxy a non-default element.
				if (_cellFormat == null)
					_cellFormat = new WorksheetRowOwnedCellFormatProxy(this.Worksheet.Workbook.CellFormats, this);
				return _cellFormat;
			}
		}

		/// <summary>True when the row has a format of its own.</summary>
		public bool HasCellFormat
		{
			// Reading CellFormat creates the proxy, so the element is also compared by reference
			// with the workbook's default element; a row pointing at the default counts as
			// unformatted.
			get { return _cellFormat != null && _cellFormat.Element != null && !object.ReferenceEquals(_cellFormat.Element, this.Worksheet.Workbook.CellFormats.DefaultElement); }
		}

		/// <summary>The height in twips, or -1 for the default height.</summary>
		public int Height
		{
			get { return _height; }
			set
			{
				// Example: 300 and -1 pass, while -2 and 8193 throw.
				if (value < -1 || 8192 < value)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_RowHeight"));
				// Assigning the current value returns early, so HasCustomHeight is left as it was.
				if (_height == value)
					return;
				_height = value;
				// -1 clears the custom-height flag; any value from 0 up sets it.
				this.HasCustomHeight = value >= 0;
			}
		}

		/// <summary>
		/// Unlike Height, writes the field with no range check and leaves HasCustomHeight
		/// untouched.
		/// </summary>
		internal int HeightInternal
		{
			get { return _height; }
			set { _height = value; }
		}

		// True when the height was set rather than measured.
		internal bool HasCustomHeight { get; set; }

		/// <summary>Whether the row is hidden.</summary>
		public override bool Hidden
		{
			get { return _hidden; }
			// Only stores the flag; GetResolvedHeight is what reports a hidden row as 0 high.
			set { _hidden = value; }
		}

		internal bool HiddenInternal
		{
			get { return _hidden; }
			set { _hidden = value; }
		}

		/// <summary>The outline level of the row.</summary>
		public override int OutlineLevel
		{
			get { return _outlineLevel; }
			set
			{
				// The base class's VerifyOutlineLevel checks the value before it is narrowed to a
				// byte for storage.
				VerifyOutlineLevel(value);
				_outlineLevel = (byte)value;
			}
		}

		internal byte OutlineLevelInternal
		{
			get { return _outlineLevel; }
		}

		internal bool HasThickTop
		{
			get
			{
				// Recomputes both flags from the cell formats first if they are dirty.
				this.VerifyThicknesses();
				return _hasThickTop;
			}
			set
			{
				// Assigning marks the flags clean, so VerifyThicknesses keeps this value until
				// DirtyThicknesses is called.
				_hasThickTop = value;
				_thicknessesDirty = false;
			}
		}

		internal bool HasThickBottom
		{
			get
			{
				this.VerifyThicknesses();
				return _hasThickBottom;
			}
			set
			{
				_hasThickBottom = value;
				_thicknessesDirty = false;
			}
		}

		// True when something other than cell data must be written for the row.
		internal bool HasDataIgnoreHidden
		{
			// Hidden counts only when it differs from the worksheet default. Example: a hidden row
			// on a sheet whose rows are hidden by default adds nothing, while a height of 0 or
			// more alone makes this true.
			get { return _height >= 0 || _outlineLevel != 0 || this.HasCellFormat || this.HasCustomHeight || _hidden != this.Worksheet.DefaultRowHidden; }
		}

		#endregion // Properties

		#region Heights

		// The height shown: the custom height, else the default row height (0 when hidden unless ignored).
		internal int GetResolvedHeight(bool ignoreHidden)
		{
			// Example: a hidden row returns 0 unless ignoreHidden is set; a visible row with
			// height -1 returns the worksheet's default row height.
			if (_hidden && !ignoreHidden)
				return 0;
			return _height >= 0 ? _height : this.Worksheet.DefaultRowHeight;
		}

		internal int GetHeight(bool resolveDefault)
		{
			// With resolveDefault false a default-height row returns -1 rather than a size.
			if (_height >= 0 || !resolveDefault)
				return _height;
			return this.Worksheet.DefaultRowHeight;
		}

		// Thick borders of the cells make Excel draw the row taller.
		internal void VerifyThicknesses()
		{
			if (!_thicknessesDirty)
				return;

			_thicknessesDirty = false;
			// Starts from the worksheet defaults. Cell formats can only turn a flag on, never
			// clear one the defaults set.
			_hasThickTop = this.Worksheet.DefaultRowHasThickTop;
			_hasThickBottom = this.Worksheet.DefaultRowHasThickBottom;

			foreach (WorksheetCellBlock block in _blocks.Values)
			{
				// Null entries are cells without an own format and are skipped, so row and column
				// formats don't take part here.
				if (block.Formats == null)
					continue;
				foreach (WorksheetCellFormatData format in block.Formats)
				{
					if (format == null)
						continue;
					// Any resolved border style whose thickness isn't Thin counts as thick.
					if (Utilities.GetThickness((CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.TopBorderStyle)) != BorderThickness.Thin)
						_hasThickTop = true;
					if (Utilities.GetThickness((CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.BottomBorderStyle)) != BorderThickness.Thin)
						_hasThickBottom = true;
				}
			}
		}

		internal void DirtyThicknesses(bool dirtyAdjacentRows, bool forceDirty)
		{
			// Dirtied neighbours get dirtyAdjacentRows false, so the cascade stops one row away in
			// each direction.
			_thicknessesDirty = true;
			if (!dirtyAdjacentRows)
				return;

			// GetIfCreated avoids creating rows just to dirty them; rows that don't exist yet are
			// skipped.
			WorksheetRow above = this.Worksheet.Rows.GetIfCreated(this.Index - 1);
			if (above != null)
				above.DirtyThicknesses(false, forceDirty);
			WorksheetRow below = this.Worksheet.Rows.GetIfCreated(this.Index + 1);
			if (below != null)
				below.DirtyThicknesses(false, forceDirty);
		}

		#endregion // Heights

		#region Cell blocks

		internal WorksheetCellBlock GetCellBlock(short columnIndex)
		{
			return this.GetCellBlock(columnIndex, true);
		}

		private WorksheetCellBlock GetCellBlock(short columnIndex, bool create)
		{
			// Integer division maps columns 0 to BlockSize-1 to block 0, the next BlockSize
			// columns to block 1, and so on.
			short blockIndex = (short)(columnIndex / WorksheetCellBlock.BlockSize);
			WorksheetCellBlock block;
			// With create false a missing block yields null, so read paths never allocate blocks.
			if (!_blocks.TryGetValue(blockIndex, out block) && create)
			{
				block = new WorksheetCellBlock(blockIndex);
				_blocks.Add(blockIndex, block);
			}
			return block;
		}

		// The cells with a value or a format of their own, in column order.
		internal IEnumerable<CellDataContext> GetCellsWithData(int firstColumnIndex, int lastColumnIndex, bool includeFormattedCells)
		{
			// Iterates a copy of the blocks, so a caller can add blocks to _blocks while this
			// iterator is paused at a yield without breaking the enumeration.
			foreach (WorksheetCellBlock block in new List<WorksheetCellBlock>(_blocks.Values))
			{
				// Visits every slot of each block and filters by the inclusive column range.
				for (int i = 0; i < WorksheetCellBlock.BlockSize; i++)
				{
					short columnIndex = (short)(block.FirstColumnIndex + i);
					if (columnIndex < firstColumnIndex || columnIndex > lastColumnIndex)
						continue;

					WorksheetCellBlock.DataType dataType = block.GetDataType(columnIndex);
					WorksheetCellFormatData format = block.GetFormat(columnIndex);
					bool hasFormat = format != null;

					// An empty slot is reported only when includeFormattedCells is set and the
					// cell has a format of its own.
					if (dataType == WorksheetCellBlock.DataType.Empty && !(includeFormattedCells && hasFormat))
						continue;

					yield return CellDataContext.GetOrCreate(columnIndex, block, format, hasFormat, dataType, block.GetCellValue(columnIndex));
				}
			}
		}

		internal bool DoesCellExist(short columnIndex)
		{
			WorksheetCellBlock block = this.GetCellBlock(columnIndex, false);
			// A cell exists when it has a value or its own format; a missing block means it
			// doesn't.
			return block != null && (block.GetDataType(columnIndex) != WorksheetCellBlock.DataType.Empty || block.GetFormat(columnIndex) != null);
		}

		#endregion // Cell blocks

		#region Values

		/// <summary>The value of the cell (the calculated value for a formula).</summary>
		public object GetCellValue(int columnIndex)
		{
			this.VerifyColumnIndex(columnIndex);
			object raw = this.GetCellValueRaw((short)columnIndex);

			Formula formula = raw as Formula;
			// Formulas and data tables are answered from the calc reference, so the caller gets a
			// calculated value, not the formula object.
			if (formula != null || raw is WorksheetDataTable)
			{
				CellCalcReference reference = this.GetCellCalcReference((short)columnIndex);
				if (reference.Formula == null)
					return null;
				// In manual mode or while calculations are suspended a formula keeps its last value.
				Workbook workbook = this.Worksheet.Workbook;
				// A formula with no calculated value yet is always calculated, even in manual
				// mode; with a value, it is recalculated only when the mode isn't manual and
				// calculations aren't suspended.
				if (reference.Formula.CalculatedValue == null || workbook == null ||
					(workbook.CalculationMode != CalculationMode.Manual && !workbook.AreCalculationsSuspended))
					reference.EnsureCalculated();
				return this.GetCellBlock((short)columnIndex, false).GetCalculatedValue(this, (short)columnIndex, true);
			}

			// Other values go out in public form, such as a shared string element returned as
			// plain text.
			return ToPublicValue(raw);
		}

		/// <summary>Sets the value of the cell: a number, text, boolean, date, error value, formatted string or formula.</summary>
		public void SetCellValue(int columnIndex, object value)
		{
			this.VerifyColumnIndex(columnIndex);

			Formula formula = value as Formula;
			// A formula bypasses ToStorageValue; Formula.ApplyTo is given this row and the column.
			if (formula != null)
			{
				formula.ApplyTo(this, (short)columnIndex, ApplyFormulaFlags.None);
				return;
			}

			// clearExistingFormula is true, so writing a plain value also removes a formula held
			// by the cell's calc reference.
			this.SetCellValueRaw((short)columnIndex, this.ToStorageValue(value), true);
		}

		/// <summary>The formula of the cell, or null.</summary>
		public Formula GetCellFormula(int columnIndex)
		{
			this.VerifyColumnIndex(columnIndex);
			return this.GetCellFormulaInternal((short)columnIndex);
		}

		internal Formula GetCellFormulaInternal(short columnIndex)
		{
			return this.GetCellValueRaw(columnIndex) as Formula;
		}

		// The value as it is stored: StringElement, FormattedString, Formula, numbers and so on.
		internal object GetCellValueRaw(short columnIndex)
		{
			WorksheetCellBlock block = this.GetCellBlock(columnIndex, false);
			// No block means an empty cell; no block is created.
			return block == null ? null : block.GetCellValueRaw(this, columnIndex, null);
		}

		// The value of a cell without calculating formulas; strings as text.
		internal object GetCellValueInternal(short columnIndex)
		{
			return ToPublicValue(this.GetCellValueRaw(columnIndex));
		}

		private static object ToPublicValue(object raw)
		{
			// StringElement becomes its unformatted text, FormattedStringValueReference its
			// wrapped Value, and StringBuilder a string snapshot. Anything else is returned as
			// stored.
			StringElement element = raw as StringElement;
			if (element != null)
				return element.UnformattedString;

			FormattedStringValueReference reference = raw as FormattedStringValueReference;
			if (reference != null)
				return reference.Value;

			StringBuilder builder = raw as StringBuilder;
			if (builder != null)
				return builder.ToString();

			return raw;
		}

		private object ToStorageValue(object value)
		{
			// Both null and DBNull empty the cell.
			if (value == null || value is DBNull)
				return null;

			string text = value as string;
			if (text != null)
				return GenericCacheElement.FindExistingOrAddToCache(new StringElement(text), this.Worksheet.Workbook.SharedStringTable);

			// These types are stored exactly as given.
			if (value is FormattedString || value is ErrorValue || value is bool || value is DateTime || value is TimeSpan || value is StringBuilder ||
				Utilities.IsNumber(value) || value is WorksheetDataTable)
				return value;

			// char, Guid, enum and Uri values are wrapped with the workbook; ToPublicValue returns
			// the wrapped object again.
			if (value is char || value is Guid || value is Enum || value is Uri)
				return new FormattedStringValueReference(value, this.Worksheet.Workbook);

			// Any other type, such as an arbitrary class instance, is rejected.
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_CellValueType", value.GetType()));
		}

		// Stores a value (or a formula) as it is, letting the formulas that depend on the cell know.
		internal void SetCellValueRaw(short columnIndex, object value, bool clearExistingFormula)
		{
			// Creates the block if needed, even when the value is null.
			WorksheetCellBlock block = this.GetCellBlock(columnIndex);
			object oldValue;
			block.SetCellValueRaw(this, columnIndex, value, out oldValue, false, false);
			// Runs after the block holds the new value, using the old value it handed back for
			// cleanup.
			this.OnCellValueChanged(columnIndex, oldValue, value, clearExistingFormula);
		}

		private void OnCellValueChanged(short columnIndex, object oldValue, object newValue, bool clearExistingFormula)
		{
			// Writing the same object again does nothing, so a shared string element rewritten to
			// its own cell isn't removed from the table.
			if (object.ReferenceEquals(oldValue, newValue))
				return;

			Workbook workbook = this.Worksheet.Workbook;

			StringElement oldString = oldValue as StringElement;
			if (oldString != null && workbook != null)
				workbook.SharedStringTable.Remove(oldString);

			FormattedString oldFormatted = oldValue as FormattedString;
			// The owner is cleared only if this cell still owns the old FormattedString.
			if (oldFormatted != null && oldFormatted.Owner == this.Cells[columnIndex])
				oldFormatted.Owner = null;

			FormattedString newFormatted = newValue as FormattedString;
			if (newFormatted != null)
				newFormatted.Owner = this.Cells[columnIndex];

			CellCalcReference reference = null;
			if (_calcReferences != null)
				_calcReferences.TryGetValue(columnIndex, out reference);

			// Only a new SingleTargetFormula forces a calc reference into existence; other values
			// use one only if it already exists.
			SingleTargetFormula newFormula = newValue as SingleTargetFormula;
			if (reference == null && newFormula != null)
				reference = this.GetCellCalcReference(columnIndex);

			if (reference != null)
			{
				// A plain value written with clearExistingFormula false leaves the reference's
				// formula in place.
				if (newFormula != null)
					reference.SetFormula(newFormula, true);
				else if (clearExistingFormula && reference.Formula != null)
					reference.SetFormula(null, true);

				// The engine is told of value changes but not of new formulas, and not at all
				// while the workbook is loading.
				if (workbook != null && !workbook.IsLoading && newFormula == null)
					workbook.CalcEngine.NotifyValueChanged(reference);
			}
			else if (workbook != null && !workbook.IsLoading)
			{
				// Without a kept reference, a temporary one asks the engine whether anything
				// refers to this cell. Only then is a kept reference made and notified; otherwise
				// the temporary is freed.
				CellCalcReference temporary = CellCalcReference.GetOrCreate(this, columnIndex);
				if (workbook.CalcEngine.IsReferenced(temporary))
				{
					reference = this.GetCellCalcReference(columnIndex);
					workbook.CalcEngine.NotifyValueChanged(reference);
				}
				if (!object.ReferenceEquals(temporary, reference))
					temporary.Free();
			}

			// The conditional formats drop the values they cached from the cells, such as an average.
			if (workbook != null)
				this.Worksheet.ConditionalFormats.OnCellChange(this, columnIndex);
		}

		// The cell keeps its FormattedString, which follows its element itself; nothing is cached here.
		internal void UpdateFormattedStringElementOnCell(short columnIndex, StringElement element)
		{
		}

		// The calculated value stored in a file for the formula of the cell.
		internal void SetCachedCalculatedValue(short columnIndex, ExcelCalcValue value, bool ignoreIsLoaded)
		{
			// Creates a calc reference for the column if none exists, even when the cell holds no
			// formula.
			CellCalcReference reference = this.GetCellCalcReference(columnIndex);
			SingleTargetFormula formula = reference.Formula;
			if (formula == null)
				return;

			// The value read from the file is set directly, and the engine is told it was loaded
			// instead of calculated.
			formula.CalculatedValue = value;
			Workbook workbook = this.Worksheet.Workbook;
			if (workbook != null)
				workbook.CalcEngine.OnCachedValueLoaded(reference, ignoreIsLoaded);
		}

		// The calculation reference of the cell, kept while the row lives.
		internal CellCalcReference GetCellCalcReference(short columnIndex)
		{
			if (_calcReferences == null)
				_calcReferences = new Dictionary<short, CellCalcReference>();

			CellCalcReference reference;
			// Later calls for the same column return the same object, so the calc engine always
			// sees one reference per cell.
			if (!_calcReferences.TryGetValue(columnIndex, out reference))
			{
				reference = new CellCalcReference(this, columnIndex);
				_calcReferences.Add(columnIndex, reference);
			}
			return reference;
		}

		/// <summary>The text of the cell as it is displayed, formatted by its number format.</summary>
		public string GetCellText(int columnIndex)
		{
			return this.GetCellText(columnIndex, TextFormatMode.AsDisplayed);
		}

		/// <summary>The text of the cell formatted by its number format.</summary>
		public string GetCellText(int columnIndex, TextFormatMode textFormatMode)
		{
			this.VerifyColumnIndex(columnIndex);
			return this.GetCellTextInternal((short)columnIndex, textFormatMode);
		}

		internal string GetCellTextInternal(short columnIndex, TextFormatMode textFormatMode)
		{
			// Goes through GetCellValue, so reading text may calculate a formula.
			object value = this.GetCellValue(columnIndex);
			if (value == null)
				return string.Empty;

			// Formatted strings and plain strings are returned without number formatting.
			FormattedString formatted = value as FormattedString;
			if (formatted != null)
				return formatted.UnformattedString;

			if (value is string)
				return (string)value;

			Workbook workbook = this.Worksheet.Workbook;
			// Numbers, dates, booleans and errors are formatted by the resolved format's number
			// format; a cell without its own format in a formatted row uses the row's.
			WorksheetCellFormatData format = this.GetResolvedCellFormat(columnIndex);
			ValueFormatter formatter = workbook.Formats.GetValueFormatter(format.FormatStringIndexResolved);
			return formatter.FormatValue(value, workbook);
		}

		#endregion // Values

		#region Formats

		// The format of the cell, or a new one made from the row's or column's format when create is true.
		internal WorksheetCellFormatProxy GetCellFormatInternal(short columnIndex, bool create)
		{
			// With create true the block is created and a proxy is returned even when the cell has
			// no own format; the proxy shows the row or column format until first modified.
			WorksheetCellBlock block = this.GetCellBlock(columnIndex, create);
			WorksheetCellFormatData data = block == null ? null : block.GetFormat(columnIndex);
			if (data == null && !create)
				return null;
			return new CellOwnedFormatProxy(this, columnIndex);
		}

		internal WorksheetCellFormatProxy GetCellFormatProxyFromData(short columnIndex, WorksheetCellFormatData data, WorksheetCellFormatData[] formatBlock, bool create)
		{
			// Builds the same per-cell proxy as GetCellFormatInternal, which reads the format back
			// from the block itself.
			return new CellOwnedFormatProxy(this, columnIndex);
		}

		internal bool HasCellFormatForCell(short columnIndex)
		{
			WorksheetCellBlock block = this.GetCellBlock(columnIndex, false);
			return block != null && block.GetFormat(columnIndex) != null;
		}

		// The format a cell shows: its own, else the row's, else the column's.
		internal WorksheetCellFormatData GetResolvedCellFormat(int columnIndex)
		{
			// Example: a cell with its own format returns it; otherwise the row's format if the
			// row has one, else the column block's.
			WorksheetCellBlock block = this.GetCellBlock((short)columnIndex, false);
			WorksheetCellFormatData data = block == null ? null : block.GetFormat((short)columnIndex);
			if (data != null)
				return data;

			return this.GetCellFormatFromRowOrColumn((short)columnIndex);
		}

		private WorksheetCellFormatData GetCellFormatFromRowOrColumn(short columnIndex)
		{
			// A row with its own non-default format wins over the column's format.
			if (this.HasCellFormat)
				return _cellFormat.Element;

			return this.Worksheet.GetColumnBlock(columnIndex).CellFormat;
		}

		// Stores the format read from a file for the cell.
		internal void SetCellFormatWhileLoading(short columnIndex, WorksheetCellFormatData format)
		{
			WorksheetCellBlock block = this.GetCellBlock(columnIndex);
			WorksheetCellFormatData old = block.GetFormat(columnIndex);
			GenericCachedCollection<WorksheetCellFormatData> formats = this.Worksheet.Workbook.CellFormats;
			// The old element leaves the workbook's cached collection before the new one is added;
			// the block stores what Add returns, not the argument.
			if (old != null)
				formats.Remove(old);
			block.SetFormat(columnIndex, format == null ? null : formats.Add(format));
		}

		#endregion // Formats

		#region Associated objects

		internal void SetCellCommentInternal(short columnIndex, WorksheetCellComment comment)
		{
			// Comments are keyed by the cell object from Cells, not by the column index.
			this.Worksheet.SetCellComment(this.Cells[columnIndex], comment);
		}

		internal WorksheetCellComment GetCellCommentInternal(short columnIndex)
		{
			return this.Worksheet.GetCellComment(this.Cells[columnIndex]);
		}

		internal WorksheetMergedCellsRegion GetCellAssociatedMergedCellsRegionInternal(short columnIndex)
		{
			// Skips the region search when the worksheet has no merged regions.
			return this.Worksheet.HasMergedCellRegions ? this.Worksheet.MergedCellsRegions.Find(this.Index, columnIndex) : null;
		}

		internal WorksheetTable GetCellAssociatedTableInternal(short columnIndex)
		{
			// Linear scan; the first table whose whole address contains the cell is returned.
			foreach (WorksheetTable table in this.Worksheet.Tables)
			{
				if (table.WholeTableAddress.Contains(this.Index, columnIndex))
					return table;
			}
			return null;
		}

		internal WorksheetDataTable GetCellAssociatedDataTableInternal(short columnIndex)
		{
			foreach (WorksheetDataTable dataTable in this.Worksheet.DataTables)
			{
				// Only interior cells match; input cells are looked up by
				// GetDataTableFromExternalCellInternal.
				if (dataTable.InteriorCells.Contains(this.Index, columnIndex))
					return dataTable;
			}
			return null;
		}

		// The data table whose input cell this is.
		internal WorksheetDataTable GetDataTableFromExternalCellInternal(short columnIndex)
		{
			foreach (WorksheetDataTable dataTable in this.Worksheet.DataTables)
			{
				WorksheetCell rowInput = dataTable.RowInputCell;
				WorksheetCell columnInput = dataTable.ColumnInputCell;
				// Matches when the cell is either input cell of the data table, compared by row
				// object and column index.
				if ((rowInput != null && rowInput.Row == this && rowInput.ColumnIndex == columnIndex) ||
					(columnInput != null && columnInput.Row == this && columnInput.ColumnIndex == columnIndex))
					return dataTable;
			}
			return null;
		}

		#endregion // Associated objects

		#region Addresses

		internal string GetCellAddressString(short columnIndex, CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeColumn, bool useRelativeRow)
		{
			WorksheetCellAddress address = new WorksheetCellAddress(this.Index, columnIndex);
			// ToString takes the row flag before the column flag, the reverse of this method's
			// parameter order.
			string text = address.ToString(useRelativeRow, useRelativeColumn, this.Worksheet.CurrentFormat, cellReferenceMode);
			if (includeWorksheetName)
				text = Utilities.CreateReferenceString(null, this.Worksheet.Name) + text;
			return text;
		}

		private void VerifyColumnIndex(int columnIndex)
		{
			if (columnIndex < 0 || this.Worksheet.Columns.MaxCount <= columnIndex)
				throw new ArgumentOutOfRangeException("columnIndex", columnIndex, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidColumnIndex"));
		}

		// Moves the cells of firstColumn..lastColumn by the amount (for inserted or removed columns).
		internal void ShiftCells(short firstColumn, short lastColumn, int amount)
		{
			// Phase one: snapshot the raw value and own format of every cell in the range that has
			// either.
			List<Tuple<short, object, WorksheetCellFormatData>> moved = new List<Tuple<short, object, WorksheetCellFormatData>>();
			foreach (CellDataContext context in new List<CellDataContext>(this.GetCellsWithData(firstColumn, lastColumn, true)))
				moved.Add(Tuple.Create(context.ColumnIndex, this.GetCellValueRaw(context.ColumnIndex), context.CellFormatData));

			foreach (Tuple<short, object, WorksheetCellFormatData> cell in moved)
			{
				// Phase two: empty every source before writing any target. Example: shifting
				// columns 3..5 by +1 writes column 4 while its old value is already saved, so
				// nothing is overwritten before it is read.
				WorksheetCellBlock block = this.GetCellBlock(cell.Item1);
				object old;
				block.SetCellValueRaw(this, cell.Item1, null, out old, true, false);
			}

			// The formulas of the moved cells leave the calc references of their old columns.
			if (_calcReferences != null)
			{
				// References outside the range are kept; those inside drop their formula and are
				// left out of the rebuilt dictionary.
				Dictionary<short, CellCalcReference> references = new Dictionary<short, CellCalcReference>();
				foreach (KeyValuePair<short, CellCalcReference> pair in _calcReferences)
				{
					if (pair.Key < firstColumn || pair.Key > lastColumn)
						references[pair.Key] = pair.Value;
					else if (pair.Value.Formula != null)
						pair.Value.SetFormula(null, false, false, true);
				}
				_calcReferences = references;
			}

			foreach (Tuple<short, object, WorksheetCellFormatData> cell in moved)
			{
				// Targets outside 0..MaxCount-1 are dropped. Example: column 0 shifted by -1 is
				// lost.
				int target = cell.Item1 + amount;
				if (target < 0 || this.Worksheet.Columns.MaxCount <= target)
					continue;

				WorksheetCellBlock block = this.GetCellBlock((short)target);
				object old;
				block.SetCellValueRaw(this, (short)target, cell.Item2, out old, false, false);
				// The format moves with the value, written straight into the target block.
				block.SetFormat((short)target, cell.Item3);

				SingleTargetFormula formula = cell.Item2 as SingleTargetFormula;
				// A moved formula is registered again under the target column's calc reference.
				if (formula != null)
					this.GetCellCalcReference((short)target).SetFormula(formula, false, false, true);
			}
		}

		public override string ToString()
		{
			// The index is 0-based, so row 0 shows as "Row 1".
			return "Row " + (this.Index + 1);
		}

		#endregion // Addresses

		#region CellOwnedFormatProxy class

		// The format of one cell of the row; its element lives in the row's cell block.
		private sealed class CellOwnedFormatProxy : WorksheetCellFormatProxy
		{
			private readonly WorksheetRow _row;
			private readonly short _columnIndex;

			/// <summary>
			/// The base gets the block's current format, which may be null. GetCellBlock with one
			/// argument creates the block if it is missing.
			/// </summary>
			public CellOwnedFormatProxy(WorksheetRow row, short columnIndex)
				: base(row.GetCellBlock(columnIndex).GetFormat(columnIndex), row.Worksheet.Workbook.CellFormats, row)
			{
				_row = row;
				_columnIndex = columnIndex;
			}

			public override WorksheetCellFormatData Element
			{
				get
				{
					// Read from the block on every access, so formats stored by ShiftCells or
					// loading are seen. A null element shows the row or column format without
					// storing it.
					this.element = _row.GetCellBlock(_columnIndex).GetFormat(_columnIndex);
					if (this.element == null)
						return _row.GetCellFormatFromRowOrColumn(_columnIndex);
					return this.element;
				}
			}

			public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
			{
				// A cell without its own format starts from a clone of the format it shows, and
				// the base BeforeSet is not called. A cell with its own format goes through the
				// base class.
				this.element = _row.GetCellBlock(_columnIndex).GetFormat(_columnIndex);
				if (this.element == null)
				{
					// The cell starts from the format it shows, now its own.
					WorksheetCellFormatData shown = _row.GetCellFormatFromRowOrColumn(_columnIndex);
					this.element = shown.CloneInternal();
					return this.Collection;
				}
				return base.BeforeSet(willModifyElement);
			}

			public override void AfterSet(GenericCachedCollection<WorksheetCellFormatData> collection)
			{
				base.AfterSet(collection);
				// The edited element is written back into the block, and this row and its
				// neighbours get their thick-border flags marked dirty, since borders may have
				// changed.
				_row.GetCellBlock(_columnIndex).SetFormat(_columnIndex, this.element);
				_row.DirtyThicknesses(true, false);
			}

			protected internal override Worksheet Worksheet
			{
				get { return _row.Worksheet; }
			}
		}

		#endregion // CellOwnedFormatProxy class
	}
}
