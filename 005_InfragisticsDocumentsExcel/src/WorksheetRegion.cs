/*
 * Represents a rectangle of worksheet cells by its inclusive first and last row and column, with
 * the columns held as shorts. The constructor orders the bounds, so corners can be given in any
 * order, while SetAddress stores new bounds as given and drops the cached calculation reference.
 * The tests for containment and intersection, the union, the text address, equality and cell
 * enumeration all work from these four bounds. A nested format proxy writes each value that is set
 * into every cell of the rectangle and reads values from the top left cell. A nested font proxy
 * does the same for font values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A rectangle of cells of a worksheet.
	/// </summary>
	public class WorksheetRegion : IEnumerable<WorksheetCell>
	{
		#region Member Variables

		private readonly Worksheet _worksheet;
		/// <summary>
		/// The bounds are inclusive. The constructor keeps first &lt;= last; SetAddress relies on
		/// its callers for this.
		/// </summary>
		private int _firstRow;
		private short _firstColumn;
		private int _lastRow;
		private short _lastColumn;
		/// <summary>
		/// Created on first use by CalcReference and set back to null by SetAddress, so the next
		/// read builds it from the current bounds.
		/// </summary>
		private RegionCalcReference _calcReference;
		/// <summary>
		/// Created on first use by CellFormat. The proxy reads the region's bounds on every call,
		/// so it follows later SetAddress moves.
		/// </summary>
		private RegionFormatProxy _cellFormat;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// When verify is false, the null and index checks are skipped; the merged region
		/// constructor passes false.
		/// </summary>
		internal WorksheetRegion(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool verify)
		{
			if (verify)
			{
				if (worksheet == null)
					throw new ArgumentNullException("worksheet");
				Utilities.VerifyRowIndex(worksheet, firstRow, "firstRow");
				Utilities.VerifyRowIndex(worksheet, lastRow, "lastRow");
				Utilities.VerifyColumnIndex(worksheet, firstColumn, "firstColumn");
				Utilities.VerifyColumnIndex(worksheet, lastColumn, "lastColumn");
			}

			_worksheet = worksheet;
			// Min and Max order the corners. For example, (5, 3, 2, 1) gives rows 2..5 and columns
			// 1..3.
			_firstRow = Math.Min(firstRow, lastRow);
			_lastRow = Math.Max(firstRow, lastRow);
			_firstColumn = (short)Math.Min(firstColumn, lastColumn);
			_lastColumn = (short)Math.Max(firstColumn, lastColumn);
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The worksheet of the region.</summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		/// <summary>The index of the first row.</summary>
		public int FirstRow
		{
			get { return _firstRow; }
		}

		/// <summary>The index of the last row.</summary>
		public int LastRow
		{
			get { return _lastRow; }
		}

		/// <summary>The index of the first column.</summary>
		public int FirstColumn
		{
			get { return _firstColumn; }
		}

		/// <summary>The index of the last column.</summary>
		public int LastColumn
		{
			get { return _lastColumn; }
		}

		/// <summary>
		/// Gives the same value as FirstColumn, but without widening it to int.
		/// </summary>
		internal short FirstColumnInternal
		{
			get { return _firstColumn; }
		}

		internal short LastColumnInternal
		{
			get { return _lastColumn; }
		}

		/// <summary>
		/// The bounds are inclusive, hence the +1: columns 2..4 give a width of 3, and a single
		/// column gives 1.
		/// </summary>
		internal int Width
		{
			get { return _lastColumn - _firstColumn + 1; }
		}

		internal int Height
		{
			get { return _lastRow - _firstRow + 1; }
		}

		internal bool IsSingleCell
		{
			get { return _firstRow == _lastRow && _firstColumn == _lastColumn; }
		}

		/// <summary>
		/// A new value is built on each read from the current bounds, and Equals and GetHashCode
		/// both compare through it.
		/// </summary>
		internal WorksheetRegionAddress Address
		{
			get { return new WorksheetRegionAddress(_firstRow, _lastRow, _firstColumn, _lastColumn); }
		}

		internal WorksheetRow TopRow
		{
			get { return _worksheet.Rows[_firstRow]; }
		}

		internal RegionCalcReference CalcReference
		{
			get
			{
				// The reference is built lazily and kept until SetAddress clears it.
				if (_calcReference == null)
					_calcReference = new RegionCalcReference(this);
				return _calcReference;
			}
		}

		/// <summary>The format of the cells: a value set here is set on every cell of the region.</summary>
		public IWorksheetCellFormat CellFormat
		{
			get
			{
				// There is one proxy per region object, created on the first read.
				if (_cellFormat == null)
					_cellFormat = new RegionFormatProxy(this);
				return _cellFormat;
			}
		}

		#endregion // Properties

		#region Methods

		// Moves the region (when cells are shifted).
		internal void SetAddress(int firstRow, short firstColumn, int lastRow, short lastColumn)
		{
			// The values are stored as given, without the ordering the constructor applies, so
			// callers must pass first <= last.
			_firstRow = firstRow;
			_firstColumn = firstColumn;
			_lastRow = lastRow;
			_lastColumn = lastColumn;
			// The cached calculation reference was built for the old bounds, so it is dropped here
			// and rebuilt on the next read.
			_calcReference = null;
		}

		internal bool Contains(WorksheetRow row, short columnIndex)
		{
			// A null row, or a row of another worksheet, is never contained, whatever its index.
			return row != null && row.Worksheet == _worksheet && this.Contains(row.Index, columnIndex);
		}

		internal bool Contains(int rowIndex, int columnIndex)
		{
			// All four limits are inclusive, so the corner cells count as inside.
			return _firstRow <= rowIndex && rowIndex <= _lastRow && _firstColumn <= columnIndex && columnIndex <= _lastColumn;
		}

		internal bool IntersectsWith(WorksheetRegion region)
		{
			// Regions on different worksheets never intersect, even when their addresses are
			// equal.
			return region != null && region.Worksheet == _worksheet && this.Address.IntersectsWith(region.Address);
		}

		internal bool IntersectsWith(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			// Two ranges overlap when each one starts no later than the other ends. Rows 1..3 and
			// 3..6 intersect; rows 1..3 and 4..6 do not.
			return _firstRow <= lastRow && firstRow <= _lastRow && _firstColumn <= lastColumn && firstColumn <= _lastColumn;
		}

		// The smallest region holding both (null ones are ignored).
		internal static WorksheetRegion Union(WorksheetRegion a, WorksheetRegion b)
		{
			// A null side gives back the other side, so Union(null, null) is null.
			if (a == null)
				return b;
			if (b == null)
				return a;
			// Takes the smaller first bounds and the larger last bounds, and gets the region
			// through a's worksheet cache. For example, rows 1..2 with column 0, joined with rows
			// 4..5 with column 3, gives rows 1..5 and columns 0..3.
			return a.Worksheet.GetCachedRegion(Math.Min(a._firstRow, b._firstRow), Math.Min(a._firstColumn, b._firstColumn), Math.Max(a._lastRow, b._lastRow), Math.Max(a._lastColumn, b._lastColumn));
		}

		/// <summary>The address of the region, such as "A1:C4".</summary>
		public override string ToString()
		{
			// Uses the worksheet's own reference mode and leaves out the worksheet name.
			return this.ToString(_worksheet.CellReferenceMode, false);
		}

		/// <summary>The address in the reference mode given, optionally with the worksheet name.</summary>
		public string ToString(CellReferenceMode cellReferenceMode, bool includeWorksheetName)
		{
			// Both the rows and the columns are written as relative.
			return this.ToString(cellReferenceMode, includeWorksheetName, true, true);
		}

		/// <summary>The address, with absolute or relative rows and columns.</summary>
		public string ToString(CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeColumn, bool useRelativeRow)
		{
			// A single cell is written as a cell address rather than as a range of one cell. In
			// both calls the row flag comes before the column flag.
			string text = this.IsSingleCell
				? new WorksheetCellAddress(_firstRow, _firstColumn).ToString(useRelativeRow, useRelativeColumn, _worksheet.CurrentFormat, cellReferenceMode)
				: this.Address.ToString(useRelativeRow, useRelativeColumn, _worksheet.CurrentFormat, cellReferenceMode, null);

			if (includeWorksheetName)
				text = Utilities.CreateReferenceString(null, _worksheet.Name) + text;

			return text;
		}

		/// <summary>The cells of the region, row by row.</summary>
		public IEnumerator<WorksheetCell> GetEnumerator()
		{
			// The cells come row by row, left to right, and every cell of the rectangle is
			// yielded, not only the cells that hold values.
			for (int r = _firstRow; r <= _lastRow; r++)
			{
				WorksheetRow row = _worksheet.Rows[r];
				for (int c = _firstColumn; c <= _lastColumn; c++)
					yield return row.Cells[c];
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Two regions are equal when they are on the same worksheet and have the same bounds,
		/// whichever objects they are.
		/// </summary>
		public override bool Equals(object obj)
		{
			WorksheetRegion other = obj as WorksheetRegion;
			return other != null && other._worksheet == _worksheet && other.Address == this.Address;
		}

		public override int GetHashCode()
		{
			// Only the address is hashed, which agrees with Equals, since equal regions have equal
			// addresses.
			return this.Address.GetHashCode();
		}

		#endregion // Methods

		#region RegionFormatProxy class

		// A format whose values are set on every cell of the region; reading gives the top left cell's.
		private sealed class RegionFormatProxy : IWorksheetCellFormat
		{
			private readonly WorksheetRegion _region;

			public RegionFormatProxy(WorksheetRegion region)
			{
				_region = region;
			}

			/// <summary>
			/// Getters report the top left cell's value, even when other cells of the region
			/// differ.
			/// </summary>
			private IWorksheetCellFormat First
			{
				get { return _region.TopRow.Cells[_region.FirstColumn].CellFormat; }
			}

			/// <summary>
			/// Writes the value into each cell's format in turn. A region of 3 rows by 4 columns
			/// makes 12 SetValue calls.
			/// </summary>
			private void Set(CellFormatValue value, object newValue)
			{
				Worksheet worksheet = _region.Worksheet;
				for (int r = _region.FirstRow; r <= _region.LastRow; r++)
				{
					WorksheetRow row = worksheet.Rows[r];
					for (int c = _region.FirstColumn; c <= _region.LastColumn; c++)
						row.GetCellFormatInternal((short)c, true).SetValue(value, newValue);
				}
			}

			public HorizontalCellAlignment Alignment { get { return this.First.Alignment; } set { this.Set(CellFormatValue.Alignment, value); } }
			public WorkbookColorInfo BottomBorderColorInfo { get { return this.First.BottomBorderColorInfo; } set { this.Set(CellFormatValue.BottomBorderColorInfo, value); } }
			public CellBorderLineStyle BottomBorderStyle { get { return this.First.BottomBorderStyle; } set { this.Set(CellFormatValue.BottomBorderStyle, value); } }
			public WorkbookColorInfo DiagonalBorderColorInfo { get { return this.First.DiagonalBorderColorInfo; } set { this.Set(CellFormatValue.DiagonalBorderColorInfo, value); } }
			public DiagonalBorders DiagonalBorders { get { return this.First.DiagonalBorders; } set { this.Set(CellFormatValue.DiagonalBorders, value); } }
			public CellBorderLineStyle DiagonalBorderStyle { get { return this.First.DiagonalBorderStyle; } set { this.Set(CellFormatValue.DiagonalBorderStyle, value); } }
			public CellFill Fill { get { return this.First.Fill; } set { this.Set(CellFormatValue.Fill, value); } }
			/// <summary>
			/// A new font proxy is returned on each read, and its setters go through this proxy's
			/// Set.
			/// </summary>
			public IWorkbookFont Font { get { return new RegionFontProxy(this); } }
			public WorksheetCellFormatOptions FormatOptions { get { return this.First.FormatOptions; } set { this.Set(CellFormatValue.FormatOptions, value); } }
			public string FormatString { get { return this.First.FormatString; } set { this.Set(CellFormatValue.FormatString, value); } }
			public ExcelDefaultableBoolean Hidden { get { return this.First.Hidden; } set { this.Set(CellFormatValue.Hidden, value); } }
			public int Indent { get { return this.First.Indent; } set { this.Set(CellFormatValue.Indent, value); } }
			public WorkbookColorInfo LeftBorderColorInfo { get { return this.First.LeftBorderColorInfo; } set { this.Set(CellFormatValue.LeftBorderColorInfo, value); } }
			public CellBorderLineStyle LeftBorderStyle { get { return this.First.LeftBorderStyle; } set { this.Set(CellFormatValue.LeftBorderStyle, value); } }
			public ExcelDefaultableBoolean Locked { get { return this.First.Locked; } set { this.Set(CellFormatValue.Locked, value); } }
			public WorkbookColorInfo RightBorderColorInfo { get { return this.First.RightBorderColorInfo; } set { this.Set(CellFormatValue.RightBorderColorInfo, value); } }
			public CellBorderLineStyle RightBorderStyle { get { return this.First.RightBorderStyle; } set { this.Set(CellFormatValue.RightBorderStyle, value); } }
			public int Rotation { get { return this.First.Rotation; } set { this.Set(CellFormatValue.Rotation, value); } }
			public ExcelDefaultableBoolean ShrinkToFit { get { return this.First.ShrinkToFit; } set { this.Set(CellFormatValue.ShrinkToFit, value); } }
			public WorkbookStyle Style { get { return this.First.Style; } set { this.Set(CellFormatValue.Style, value); } }
			public WorkbookColorInfo TopBorderColorInfo { get { return this.First.TopBorderColorInfo; } set { this.Set(CellFormatValue.TopBorderColorInfo, value); } }
			public CellBorderLineStyle TopBorderStyle { get { return this.First.TopBorderStyle; } set { this.Set(CellFormatValue.TopBorderStyle, value); } }
			public VerticalCellAlignment VerticalAlignment { get { return this.First.VerticalAlignment; } set { this.Set(CellFormatValue.VerticalAlignment, value); } }
			public ExcelDefaultableBoolean WrapText { get { return this.First.WrapText; } set { this.Set(CellFormatValue.WrapText, value); } }

			/// <summary>
			/// Copies the whole source format into each cell, one cell at a time, rather than one
			/// value at a time.
			/// </summary>
			public void SetFormatting(IWorksheetCellFormat source)
			{
				Worksheet worksheet = _region.Worksheet;
				for (int r = _region.FirstRow; r <= _region.LastRow; r++)
				{
					WorksheetRow row = worksheet.Rows[r];
					for (int c = _region.FirstColumn; c <= _region.LastColumn; c++)
						row.GetCellFormatInternal((short)c, true).SetFormatting(source);
				}
			}

			/// <summary>
			/// Reads fonts from the top left cell and writes font values to every cell through the
			/// outer proxy's Set.
			/// </summary>
			private sealed class RegionFontProxy : IWorkbookFont
			{
				private readonly RegionFormatProxy _format;

				public RegionFontProxy(RegionFormatProxy format)
				{
					_format = format;
				}

				private IWorkbookFont First
				{
					// The font of the top left cell, reached through the outer proxy.
					get { return _format.First.Font; }
				}

				public ExcelDefaultableBoolean Bold { get { return this.First.Bold; } set { _format.Set(CellFormatValue.FontBold, value); } }
				public WorkbookColorInfo ColorInfo { get { return this.First.ColorInfo; } set { _format.Set(CellFormatValue.FontColorInfo, value); } }
				public int Height { get { return this.First.Height; } set { _format.Set(CellFormatValue.FontHeight, value); } }
				public ExcelDefaultableBoolean Italic { get { return this.First.Italic; } set { _format.Set(CellFormatValue.FontItalic, value); } }
				public string Name { get { return this.First.Name; } set { _format.Set(CellFormatValue.FontName, value); } }
				public ExcelDefaultableBoolean Strikeout { get { return this.First.Strikeout; } set { _format.Set(CellFormatValue.FontStrikeout, value); } }
				public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle { get { return this.First.SuperscriptSubscriptStyle; } set { _format.Set(CellFormatValue.FontSuperscriptSubscriptStyle, value); } }
				public FontUnderlineStyle UnderlineStyle { get { return this.First.UnderlineStyle; } set { _format.Set(CellFormatValue.FontUnderlineStyle, value); } }

				/// <summary>
				/// Copies the eight font values one by one. Each assignment is a separate pass over
				/// all the cells, so a region of r rows by c columns takes 8·r·c writes.
				/// </summary>
				public void SetFontFormatting(IWorkbookFont source)
				{
					this.Bold = source.Bold;
					this.ColorInfo = source.ColorInfo;
					this.Height = source.Height;
					this.Italic = source.Italic;
					this.Name = source.Name;
					this.Strikeout = source.Strikeout;
					this.SuperscriptSubscriptStyle = source.SuperscriptSubscriptStyle;
					this.UnderlineStyle = source.UnderlineStyle;
				}
			}
		}

		#endregion // RegionFormatProxy class
	}
}
