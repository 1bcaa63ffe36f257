/*
 * Holds one worksheet's rows, columns and the optional collections that hang on it, most created
 * on first access so that an unused feature stays null. Column settings live in a sorted list of
 * column blocks covering the columns from 0 to the last: splitting gives one column its own block,
 * and loading or moving columns rewrites the list, then joins neighbours with equal settings.
 * Width conversions between 256ths of a character, pixels, points and twips rest on a fixed
 * maximum digit width and a padding derived from it. Inserting or removing rows builds a shift
 * operation that moves the row data, lets each existing collection and the workbook's formulas
 * adjust, then drops the cached region objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.Excel.Sparklines;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A sheet of cells: rows, columns, merged regions, names, shapes, tables and the settings of
	/// how it is displayed and printed.
	/// </summary>
	public class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISheetBackground, ISortSettingsOwner
	{
		#region Constants

		// The width of '0' of the default font, in pixels at the process DPI.
		internal const int DefaultMaxDigitWidth = 7;

		// The default row heights in twips for the default fonts of the two formats.
		internal const int DefaultRowHeight2007 = 300;
		internal const int DefaultRowHeight2003 = 255;

		// The default width of a column in characters, padding excluded.
		internal const int DefaultColumnWidthInCharacters = 8;

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// _rows and _columns are created with the worksheet; most collections below stay null
		/// until their property is first read, and the Has properties and shift code test the
		/// fields so that asking does not create them.
		/// </summary>
		private readonly WorksheetRowCollection _rows;
		private readonly WorksheetColumnCollection _columns;
		/// <summary>
		/// Sorted, non-overlapping column ranges, each with one width, hidden flag, outline level
		/// and cell format; GetColumnBlockIndex relies on the order for its binary search.
		/// </summary>
		private readonly List<WorksheetColumnBlock> _columnBlocks = new List<WorksheetColumnBlock>();
		private WorksheetDisplayOptions _displayOptions;
		private PrintOptions _printOptions;
		private WorksheetProtection _protection;
		private WorksheetShapeCollection _shapes;
		private RegionLookupTable<WorksheetShape> _shapesRegionLookupTable;
		private WorksheetMergedCellsRegionCollection _mergedCellsRegions;
		private WorksheetHyperlinkCollection _hyperlinks;
		private ConditionalFormatCollection _conditionalFormats;
		private WorksheetFilterSettings _filterSettings;
		private WorksheetSortSettings _sortSettings;
		private SparklineGroupCollection _sparklineGroups;
		private WorksheetTableCollection _tables;
		private DataValidationRuleCollection _dataValidationRules;
		private WorksheetDataTableCollection _dataTables;
		private Dictionary<WorksheetCell, WorksheetCellComment> _cellOwnedComments;
		private HashSet<WorksheetCell> _visitedHyperlinkCells;
		/// <summary>
		/// Keyed by address; cleared after every shift, because an address then names other cells.
		/// </summary>
		private readonly Dictionary<WorksheetRegionAddress, WorksheetRegion> _cachedRegions = new Dictionary<WorksheetRegionAddress, WorksheetRegion>();
		/// <summary>
		/// The region each shared formula covers, keyed by the formula object itself.
		/// </summary>
		private readonly Dictionary<Formula, WorksheetRegion> _sharedFormulaRegions = new Dictionary<Formula, WorksheetRegion>();
		private List<PivotTableInfo> _pivotTables;
		private List<BinaryData> _slicers;
		private ExcelImage _imageBackground;

		/// <summary>
		/// A value below 0 means none was set, and the getters then compute a default.
		/// </summary>
		private int _defaultColumnWidth = -1;
		private int _defaultRowHeight = -1;
		private bool _defaultRowHidden;

		/// <summary>
		/// One list per thread; the TempRegionAddressWorkList getter clears it on every read.
		/// </summary>
		[ThreadStatic]
		private static List<Tuple<Worksheet, WorksheetRegionAddress, string>> _tempRegionAddressWorkList;

		// Set when a file gave the default column width, so it is not measured again.
		internal bool hasExplicitlyLoadedDefaultColumnWidth;

		#endregion // Member Variables

		#region Constructor

		internal Worksheet(string name, Workbook workbook, ushort sheetId)
			: base(name, workbook, sheetId)
		{
			_rows = new WorksheetRowCollection(this);
			_columns = new WorksheetColumnCollection(this);
			// A single block spans every column up to the 2007 limit, holding a reference to the
			// default cell format added to the shared collection.
			_columnBlocks.Add(new WorksheetColumnBlock(0, (short)(Workbook.MaxExcel2007ColumnCount - 1), workbook.CellFormats.Add(workbook.CellFormats.DefaultElement)));
		}

		#endregion // Constructor

		#region Sheet overrides

		public override SheetType Type
		{
			get { return SheetType.Worksheet; }
		}

		internal override DisplayOptionsBase DisplayOptionsInternal
		{
			get { return this.DisplayOptions; }
		}

		internal override PrintOptionsBase PrintOptionsBase
		{
			get { return this.PrintOptions; }
		}

		internal override WorksheetShapeCollection ShapesInternal
		{
			get { return this.Shapes; }
		}

		internal override SheetProtection SheetProtection
		{
			get { return this.Protection; }
		}

		internal override DisplayOptionsBase CreateCustomViewDisplayOptions(CustomView owner)
		{
			return new CustomViewDisplayOptions(this, owner);
		}

		internal override PrintOptionsBase CreateCustomViewPrintOptions()
		{
			return new PrintOptions(this, true);
		}

		internal override void OnCurrentFormatChanged(WorkbookFormat oldFormat)
		{
			// Rows, columns and display options adjust before the base class does.
			_rows.OnCurrentFormatChanged();
			_columns.OnCurrentFormatChanged();
			if (_displayOptions != null)
				_displayOptions.OnCurrentFormatChanged();
			base.OnCurrentFormatChanged(oldFormat);
		}

		internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			base.VerifyFormatLimits(limitErrors, testFormat);
			_columns.VerifyFormatLimits(limitErrors, testFormat);
		}

		#endregion // Sheet overrides

		#region Public Properties

		/// <summary>The rows of the worksheet.</summary>
		public WorksheetRowCollection Rows
		{
			get { return _rows; }
		}

		/// <summary>The columns of the worksheet.</summary>
		public WorksheetColumnCollection Columns
		{
			get { return _columns; }
		}

		/// <summary>How the worksheet is displayed.</summary>
		public WorksheetDisplayOptions DisplayOptions
		{
			get
			{
				if (_displayOptions == null)
					_displayOptions = new WorksheetDisplayOptions(this);
				return _displayOptions;
			}
		}

		/// <summary>How the worksheet is printed.</summary>
		public PrintOptions PrintOptions
		{
			get
			{
				// Created with false, unlike the custom view copies from
				// CreateCustomViewPrintOptions, which pass true.
				if (_printOptions == null)
					_printOptions = new PrintOptions(this, false);
				return _printOptions;
			}
		}

		/// <summary>The protection settings of the worksheet.</summary>
		public WorksheetProtection Protection
		{
			get
			{
				if (_protection == null)
					_protection = new WorksheetProtection(this);
				return _protection;
			}
		}

		/// <summary>The shapes, images and charts on the worksheet.</summary>
		public WorksheetShapeCollection Shapes
		{
			get
			{
				if (_shapes == null)
					_shapes = new WorksheetShapeCollection(this);
				return _shapes;
			}
		}

		/// <summary>The merged regions of the worksheet.</summary>
		public WorksheetMergedCellsRegionCollection MergedCellsRegions
		{
			get
			{
				if (_mergedCellsRegions == null)
					_mergedCellsRegions = new WorksheetMergedCellsRegionCollection(this);
				return _mergedCellsRegions;
			}
		}

		/// <summary>The hyperlinks of the worksheet.</summary>
		public WorksheetHyperlinkCollection Hyperlinks
		{
			get
			{
				if (_hyperlinks == null)
					_hyperlinks = new WorksheetHyperlinkCollection(this);
				return _hyperlinks;
			}
		}

		/// <summary>The conditional formats of the worksheet.</summary>
		public ConditionalFormatCollection ConditionalFormats
		{
			get
			{
				if (_conditionalFormats == null)
					_conditionalFormats = new ConditionalFormatCollection(this);
				return _conditionalFormats;
			}
		}

		/// <summary>The filter of the worksheet.</summary>
		public WorksheetFilterSettings FilterSettings
		{
			get
			{
				if (_filterSettings == null)
					_filterSettings = new WorksheetFilterSettings(this, false);
				return _filterSettings;
			}
		}

		/// <summary>The sort of the worksheet.</summary>
		public WorksheetSortSettings SortSettings
		{
			get
			{
				if (_sortSettings == null)
					_sortSettings = new WorksheetSortSettings(this, null);
				return _sortSettings;
			}
		}

		/// <summary>The sparkline groups of the worksheet.</summary>
		public SparklineGroupCollection SparklineGroups
		{
			get
			{
				if (_sparklineGroups == null)
					_sparklineGroups = new SparklineGroupCollection(this);
				return _sparklineGroups;
			}
		}

		/// <summary>The tables of the worksheet.</summary>
		public WorksheetTableCollection Tables
		{
			get
			{
				if (_tables == null)
					_tables = new WorksheetTableCollection(this);
				return _tables;
			}
		}

		/// <summary>The data validation rules of the worksheet.</summary>
		public DataValidationRuleCollection DataValidationRules
		{
			get
			{
				if (_dataValidationRules == null)
					_dataValidationRules = new DataValidationRuleCollection(this);
				return _dataValidationRules;
			}
		}

		/// <summary>The data tables (what-if tables) of the worksheet.</summary>
		public WorksheetDataTableCollection DataTables
		{
			get
			{
				if (_dataTables == null)
					_dataTables = new WorksheetDataTableCollection(this);
				return _dataTables;
			}
		}

		/// <summary>The width of columns with no width of their own, in 256ths of a character.</summary>
		public int DefaultColumnWidth
		{
			get
			{
				// With no width set, the default is 8 characters without padding converted to
				// 256ths; with a digit width of 7 and padding of 5 that is trunc((8 * 7 + 5) / 7 *
				// 256) = 2230.
				if (_defaultColumnWidth < 0)
					return (int)Math.Round(this.ConvertToCharacter256thsHorizontal(DefaultColumnWidthInCharacters, WorksheetColumnWidthUnit.CharacterPaddingExcluded));
				return _defaultColumnWidth;
			}
			set
			{
				// Accepts 0 to 255 * 256 = 65280, that is at most 255 characters.
				if (value < 0 || 255 * 256 < value)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_ColumnWidth"));
				_defaultColumnWidth = value;
			}
		}

		/// <summary>The height of rows with no height of their own, in twips.</summary>
		public int DefaultRowHeight
		{
			get
			{
				// 0 and up are explicit heights; a stored -1 returns to MeasuredRowHeight.
				if (_defaultRowHeight >= 0)
					return _defaultRowHeight;
				return this.MeasuredRowHeight;
			}
			set
			{
				// -1 is allowed as the unset value; 0 to 8192 twips are explicit heights.
				if (value < -1 || 8192 < value)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_RowHeight"));
				_defaultRowHeight = value;
			}
		}

		/// <summary>The zero-based position among the worksheets of the workbook.</summary>
		public int Index
		{
			get { return this.WorksheetIndex; }
		}

		#endregion // Public Properties

		#region Internal Properties

		internal override int WorksheetIndex
		{
			// -1 when the worksheet has no workbook; otherwise a linear search of the workbook's
			// worksheets.
			get { return this.Workbook == null ? -1 : this.Workbook.Worksheets.IndexOf(this); }
		}

		// The default row height that fits the default font.
		internal int MeasuredRowHeight
		{
			// Picks one of the two constants by the current format; no font is measured here.
			get { return Utilities.Is2003Format(this.CurrentFormat) ? DefaultRowHeight2003 : DefaultRowHeight2007; }
		}

		internal bool HasCustomDefaultRowHeight
		{
			get { return _defaultRowHeight >= 0; }
		}

		internal bool DefaultRowHidden
		{
			get { return _defaultRowHidden; }
			set { _defaultRowHidden = value; }
		}

		internal bool DefaultRowHasThickTop { get; set; }

		internal bool DefaultRowHasThickBottom { get; set; }

		internal bool ShowExpansionIndicatorBelowGroup { get; set; } = true;

		internal bool ShouldSaveDefaultColumnWidths256th { get; set; }

		internal BiffSheetType BiffType { get; set; } = BiffSheetType.Worksheet;

		internal Infragistics.Imaging.ImageFormat PreferredImageBackgroundFormat { get; set; }

		internal object LegacyDrawingHFInfo { get; set; }

		internal IList<WorksheetColumnBlock> ColumnBlocks
		{
			get { return _columnBlocks; }
		}

		internal RegionLookupTable<WorksheetShape> ShapesRegionLookupTable
		{
			get
			{
				if (_shapesRegionLookupTable == null)
					_shapesRegionLookupTable = new RegionLookupTable<WorksheetShape>(this);
				return _shapesRegionLookupTable;
			}
		}

		internal bool HasMergedCellRegions
		{
			// Tests the field, so asking does not create the collection.
			get { return _mergedCellsRegions != null && _mergedCellsRegions.Count > 0; }
		}

		internal bool HasHyperlinks
		{
			get { return _hyperlinks != null && _hyperlinks.Count > 0; }
		}

		internal bool HasDataValidationRules
		{
			get { return _dataValidationRules != null && _dataValidationRules.Count > 0; }
		}

		internal Dictionary<WorksheetCell, WorksheetCellComment> CellOwnedComments
		{
			get
			{
				if (_cellOwnedComments == null)
					_cellOwnedComments = new Dictionary<WorksheetCell, WorksheetCellComment>();
				return _cellOwnedComments;
			}
		}

		internal bool HasCellOwnedComments
		{
			get { return _cellOwnedComments != null && _cellOwnedComments.Count > 0; }
		}

		internal HashSet<WorksheetCell> VisitedHyperlinkCells
		{
			get
			{
				if (_visitedHyperlinkCells == null)
					_visitedHyperlinkCells = new HashSet<WorksheetCell>();
				return _visitedHyperlinkCells;
			}
		}

		internal static List<Tuple<Worksheet, WorksheetRegionAddress, string>> TempRegionAddressWorkList
		{
			get
			{
				if (_tempRegionAddressWorkList == null)
					_tempRegionAddressWorkList = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();
				// Cleared on every read, so a caller must be done with the list before anything on
				// the same thread reads the property again.
				_tempRegionAddressWorkList.Clear();
				return _tempRegionAddressWorkList;
			}
		}

		internal bool HasSlicers
		{
			get { return _slicers != null && _slicers.Count > 0; }
		}

		ExcelImage ISheetBackground.SheetBackground
		{
			get { return _imageBackground; }
			set { _imageBackground = value; }
		}

		#endregion // Internal Properties

		#region Regions and cells

		/// <summary>The region of an address such as "A1:C4" (or "Sheet2!A1" for another worksheet).</summary>
		public WorksheetRegion GetRegion(string address)
		{
			return this.GetRegion(address, this.CellReferenceMode);
		}

		/// <summary>The region of an address in the reference mode given.</summary>
		public WorksheetRegion GetRegion(string address, CellReferenceMode cellReferenceMode)
		{
			WorksheetRegion[] regions = this.GetRegions(address, cellReferenceMode);
			// Exactly one region is required; a list such as "A1,B2" is rejected.
			if (regions.Length != 1)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidRegionAddress", address), "address");
			return regions[0];
		}

		/// <summary>The regions of a list of addresses separated by commas.</summary>
		public WorksheetRegion[] GetRegions(string address, CellReferenceMode cellReferenceMode)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			// The union operator depends on the culture's decimal separator; commas always split
			// as well, and empty parts are dropped.
			string separator = this.Workbook == null ? "," : FormulaParser.GetUnionOperatorResolved(this.Workbook.CultureResolved.NumberFormat.NumberDecimalSeparator).ToString();
			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			foreach (string part in address.Split(new string[] { separator, "," }, StringSplitOptions.RemoveEmptyEntries))
			{
				Worksheet worksheet = this;
				string text = part.Trim();

				// The last '!' ends the sheet part; quotes at its ends are trimmed and doubled
				// quotes made single, e.g. 'It''s'!A1 reads sheet It's and cell A1.
				int sheetSeparator = text.LastIndexOf('!');
				if (sheetSeparator >= 0)
				{
					string sheetName = text.Substring(0, sheetSeparator).Trim('\'').Replace("''", "'");
					worksheet = this.Workbook.Worksheets[sheetName];
					text = text.Substring(sheetSeparator + 1);
				}

				int firstRow, firstColumn, lastRow, lastColumn;
				if (!Utilities.TryParseRegionAddress(text, this.CurrentFormat, cellReferenceMode, -1, -1, out firstRow, out firstColumn, out lastRow, out lastColumn))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidRegionAddress", address), "address");

				// The region comes from the cache of the worksheet named, which need not be this
				// one.
				regions.Add(worksheet.GetCachedRegion(firstRow, firstColumn, lastRow, lastColumn));
			}
			return regions.ToArray();
		}

		/// <summary>The cell of an address such as "B3".</summary>
		public WorksheetCell GetCell(string address)
		{
			return this.GetCell(address, this.CellReferenceMode);
		}

		/// <summary>The cell of an address in the reference mode given.</summary>
		public WorksheetCell GetCell(string address, CellReferenceMode cellReferenceMode)
		{
			WorksheetRegion region = this.GetRegion(address, cellReferenceMode);
			if (!region.IsSingleCell)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidCellAddress", address), "address");
			// Taken from the top row at the first column of the one-cell region.
			return region.TopRow.Cells[region.FirstColumn];
		}

		// One region object per address, shared by those who ask for it.
		internal WorksheetRegion GetCachedRegion(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			// The address constructor takes both rows first, then both columns, unlike this
			// method's argument order.
			return this.GetCachedRegion(new WorksheetRegionAddress(firstRow, lastRow, (short)firstColumn, (short)lastColumn));
		}

		internal WorksheetRegion GetCachedRegion(WorksheetRegionAddress address)
		{
			// An invalid address gives null and is not cached.
			if (!address.IsValid)
				return null;

			WorksheetRegion region;
			if (!_cachedRegions.TryGetValue(address, out region))
			{
				region = new WorksheetRegion(this, address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex, false);
				_cachedRegions.Add(address, region);
			}
			return region;
		}

		internal void CleanCachedRegions()
		{
			_cachedRegions.Clear();
		}

		// The rectangle of the cells with data, within the bounds given (or found).
		internal WorksheetRegionAddress GetUsedRange(int firstRow, int lastRow, short firstColumn, short lastColumn, bool includeFormattedCells, bool includeShapes)
		{
			// The range starts empty, with each maximum below its minimum.
			int minRow = int.MaxValue, maxRow = -1;
			int minColumn = int.MaxValue, maxColumn = -1;

			// Every row with data is scanned whatever bounds are passed; the bounds only widen the
			// result.
			foreach (WorksheetRow row in _rows)
			{
				foreach (CellDataContext context in row.GetCellsWithData(0, int.MaxValue, includeFormattedCells))
				{
					minRow = Math.Min(minRow, row.Index);
					maxRow = Math.Max(maxRow, row.Index);
					minColumn = Math.Min(minColumn, context.ColumnIndex);
					maxColumn = Math.Max(maxColumn, context.ColumnIndex);
				}
			}

			// No cell found: the bounds given, at least one row and column long; e.g. firstRow 5
			// with lastRow 2 gives rows 5 to 5.
			if (maxRow < 0)
				return new WorksheetRegionAddress(firstRow, Math.Max(firstRow, lastRow), firstColumn, Math.Max(firstColumn, lastColumn));

			// Otherwise the union of the cells found and the bounds: cells in B2:D4 with bounds
			// A1:A1 give A1:D4.
			return new WorksheetRegionAddress(Math.Min(minRow, firstRow), Math.Max(maxRow, lastRow), (short)Math.Min(minColumn, firstColumn), (short)Math.Max(maxColumn, lastColumn));
		}

		#endregion // Regions and cells

		#region Column blocks

		internal WorksheetColumnBlock GetColumnBlock(short columnIndex)
		{
			return _columnBlocks[this.GetColumnBlockIndex(columnIndex)];
		}

		internal int GetColumnBlockIndex(int columnIndex)
		{
			// Binary search of the sorted blocks; e.g. blocks 0-3, 4-4 and 5-16383 with column 4
			// check middle 1 first and return it.
			int low = 0, high = _columnBlocks.Count - 1;
			while (low <= high)
			{
				int middle = (low + high) / 2;
				WorksheetColumnBlock block = _columnBlocks[middle];
				if (columnIndex < block.FirstColumnIndex)
					high = middle - 1;
				else if (columnIndex > block.LastColumnIndex)
					low = middle + 1;
				else
					return middle;
			}
			// No block holds the column: the insertion point is clamped into the list, giving a
			// valid index whenever the list has a block.
			return Math.Max(0, Math.Min(_columnBlocks.Count - 1, low));
		}

		// Gives the column a block of its own.
		internal WorksheetColumnBlock SplitColumnBlock(short columnIndex)
		{
			int index = this.GetColumnBlockIndex(columnIndex);
			WorksheetColumnBlock block = _columnBlocks[index];
			// A column already alone in its block is returned as it is.
			if (block.FirstColumnIndex == columnIndex && block.LastColumnIndex == columnIndex)
				return block;

			GenericCachedCollection<WorksheetCellFormatData> formats = this.Workbook.CellFormats;
			List<WorksheetColumnBlock> parts = new List<WorksheetColumnBlock>();
			// Up to three pieces: the columns before, the column itself and those after; e.g.
			// splitting 5 out of 0-16383 gives 0-4, 5-5 and 6-16383.
			if (block.FirstColumnIndex < columnIndex)
				parts.Add(block.Clone(block.FirstColumnIndex, (short)(columnIndex - 1)));
			WorksheetColumnBlock own = block.Clone(columnIndex, columnIndex);
			parts.Add(own);
			if (columnIndex < block.LastColumnIndex)
				parts.Add(block.Clone((short)(columnIndex + 1), block.LastColumnIndex));

			// Each new block holds its own reference to the format.
			for (int i = 1; i < parts.Count; i++)
				formats.Add(block.CellFormat);

			// The old block is replaced at its own index, so the list stays sorted.
			_columnBlocks.RemoveAt(index);
			_columnBlocks.InsertRange(index, parts);
			return own;
		}

		// Joins adjacent blocks with the same settings.
		internal void JoinColumnBlocks()
		{
			GenericCachedCollection<WorksheetCellFormatData> formats = this.Workbook.CellFormats;
			// Walks from the end so RemoveAt never shifts a block still to be visited; each merged
			// block releases its format reference.
			for (int i = _columnBlocks.Count - 1; i > 0; i--)
			{
				WorksheetColumnBlock previous = _columnBlocks[i - 1];
				WorksheetColumnBlock current = _columnBlocks[i];
				// Only touching blocks with equal data merge, e.g. 0-4 and 5-9 with the same width
				// become 0-9.
				if (previous.LastColumnIndex + 1 == current.FirstColumnIndex && previous.HasSameData(current))
				{
					previous.LastColumnIndex = current.LastColumnIndex;
					_columnBlocks.RemoveAt(i);
					formats.Remove(current.CellFormat);
				}
			}
		}

		// A col element or COLINFO record: the columns firstColumn..lastColumn share the settings.
		internal void OnColumnBlockLoaded(short firstColumn, short lastColumn, int width, bool hidden, int outlineLevel, WorksheetCellFormatData format, bool customWidth)
		{
			// The last column is clamped to the column count of the current format.
			lastColumn = (short)Math.Min(lastColumn, this.Columns.MaxCount - 1);
			for (short c = firstColumn; c <= lastColumn && c >= 0; c++)
			{
				// Each column gets its own block so its settings can be written; JoinColumnBlocks
				// below merges equal neighbours back.
				WorksheetColumnBlock block = this.SplitColumnBlock(c);
				block.Width = width;
				block.Hidden = hidden;
				block.OutlineLevel = (byte)outlineLevel;
				block.IsCustomWidth = customWidth;
				if (format != null)
				{
					GenericCachedCollection<WorksheetCellFormatData> formats = this.Workbook.CellFormats;
					// The new format is added before the old one is released, and the block keeps
					// the instance the collection returns.
					WorksheetCellFormatData stored = formats.Add(format);
					formats.Remove(block.CellFormat);
					block.CellFormat = stored;
				}
				// Stops before c++ could wrap past short.MaxValue to a negative value.
				if (c == short.MaxValue)
					break;
			}
			this.JoinColumnBlocks();
		}

		internal IEnumerable<WorksheetColumn> GetColumnsInRange(short firstColumn, short lastColumn, bool enumerateForwards)
		{
			return _columns.GetTreeItemsInRange(firstColumn, lastColumn, enumerateForwards);
		}

		internal void OnColumnExtentChanged(short columnIndex)
		{
		}

		internal void DirtyMeasuredRowHeight()
		{
		}

		#endregion // Column blocks

		#region Sizes and units

		internal bool IsRowHidden(int rowIndex)
		{
			// A row never created takes the worksheet's default hidden flag.
			WorksheetRow row = _rows.GetIfCreated(rowIndex);
			return row == null ? _defaultRowHidden : row.Hidden;
		}

		internal bool IsColumnHidden(int columnIndex)
		{
			return this.GetColumnBlock((short)columnIndex).Hidden;
		}

		internal int GetRowHeightInTwips(int rowIndex, bool treatAllAsVisible, bool ignoreDefaultHidden = false)
		{
			WorksheetRow row = _rows.GetIfCreated(rowIndex);
			// A missing row has the default height, or 0 when rows are hidden by default, unless
			// treatAllAsVisible or ignoreDefaultHidden is set.
			if (row == null)
				return (_defaultRowHidden && !treatAllAsVisible && !ignoreDefaultHidden) ? 0 : this.DefaultRowHeight;
			return row.GetResolvedHeight(treatAllAsVisible);
		}

		internal double GetRowHeightInPixels(int rowIndex, bool treatAllAsVisible)
		{
			return Workbook.ConvertTwipsToPixels(this.Workbook, this.GetRowHeightInTwips(rowIndex, treatAllAsVisible), true, false);
		}

		// The width in 256ths of a character (the default width for columns with none, 0 when hidden).
		internal int GetColumnWidthIn256ths(int columnIndex, bool treatAllAsVisible)
		{
			WorksheetColumnBlock block = this.GetColumnBlock((short)columnIndex);
			// A width below 0 in the block means the default column width.
			if (block.Hidden && !treatAllAsVisible)
				return 0;
			return block.Width < 0 ? this.DefaultColumnWidth : block.Width;
		}

		internal int GetColumnWidthInTwips(int columnIndex, bool treatAllAsVisible)
		{
			return (int)Math.Round(this.ConvertFromCharacter256thsIntHorizontal(this.GetColumnWidthIn256ths(columnIndex, treatAllAsVisible), WorksheetColumnWidthUnit.Twip, false));
		}

		internal double GetColumnWidthInPixels(int columnIndex, bool treatAllAsVisible)
		{
			return this.ConvertFromCharacter256thsIntHorizontal(this.GetColumnWidthIn256ths(columnIndex, treatAllAsVisible), WorksheetColumnWidthUnit.Pixel, false);
		}

		private int MaxDigitWidth
		{
			get { return DefaultMaxDigitWidth; }
		}

		// The padding Excel adds around the text of a column, in pixels.
		private int ColumnPadding
		{
			// With the digit width of 7: 2 * ceil(7 / 4) + 1 = 2 * 2 + 1 = 5 pixels.
			get { return 2 * (int)Math.Ceiling(this.MaxDigitWidth / 4.0) + 1; }
		}

		// A width in 256ths of a character (padding included) in another unit.
		internal double ConvertFromCharacter256thsIntHorizontal(int width, WorksheetColumnWidthUnit units, bool round)
		{
			// Pixels from 256ths: trunc((width + trunc(128 / 7)) / 256 * 7); e.g. width 2230 gives
			// (2230 + 18) / 256 * 7 = 61.47, so 61 pixels.
			double pixels = Math.Truncate(((256.0 * (width / 256.0) + Math.Truncate(128.0 / this.MaxDigitWidth)) / 256.0) * this.MaxDigitWidth);
			// Pixel results are scaled from process DPI pixels to this screen DPI.
			double dpi = Workbook.GetScreenDpi(this.Workbook, false);

			double result;
			switch (units)
			{
				case WorksheetColumnWidthUnit.Character256th:
					result = width;
					break;
				case WorksheetColumnWidthUnit.Character:
					result = width / 256.0;
					break;
				case WorksheetColumnWidthUnit.CharacterPaddingExcluded:
					// Padding comes off before dividing, never going below 0; e.g. 61 pixels gives
					// (61 - 5) / 7 = 8 characters.
					result = Math.Max(0, (pixels - this.ColumnPadding) / this.MaxDigitWidth);
					break;
				case WorksheetColumnWidthUnit.Pixel:
					result = pixels * dpi / Workbook.ProcessDpi.Width;
					break;
				case WorksheetColumnWidthUnit.Point:
					// Points and twips take 72 and 1440 per inch of process DPI pixels.
					result = pixels * 72.0 / Workbook.ProcessDpi.Width;
					break;
				case WorksheetColumnWidthUnit.Twip:
					result = pixels * 1440.0 / Workbook.ProcessDpi.Width;
					break;
				default:
					throw new ArgumentException("units");
			}
			// round applies only to the final value.
			return round ? Math.Round(result) : result;
		}

		// A width in another unit in 256ths of a character (padding included).
		internal double ConvertToCharacter256thsHorizontal(double value, WorksheetColumnWidthUnit units)
		{
			double dpi = Workbook.GetScreenDpi(this.Workbook, false);
			double pixels;
			switch (units)
			{
				case WorksheetColumnWidthUnit.Character256th:
					return value;
				case WorksheetColumnWidthUnit.Character:
					return value * 256;
				case WorksheetColumnWidthUnit.CharacterPaddingExcluded:
					pixels = value * this.MaxDigitWidth + this.ColumnPadding;
					// Padding is added back in pixels before dividing by the digit width; e.g. 8
					// characters give 2230, matching the default width.
					return Math.Truncate((value * this.MaxDigitWidth + this.ColumnPadding) / this.MaxDigitWidth * 256) ;
				case WorksheetColumnWidthUnit.Pixel:
					pixels = value * Workbook.ProcessDpi.Width / dpi;
					break;
				case WorksheetColumnWidthUnit.Point:
					pixels = value * Workbook.ProcessDpi.Width / 72.0;
					break;
				case WorksheetColumnWidthUnit.Twip:
					pixels = value * Workbook.ProcessDpi.Width / 1440.0;
					break;
				default:
					throw new ArgumentException("units");
			}
			// Pixels, points and twips first become process DPI pixels, then 256ths of the digit
			// width, truncated, with no padding added; e.g. 70 pixels at equal DPIs give 70 / 7 *
			// 256 = 2560.
			return Math.Truncate(pixels / this.MaxDigitWidth * 256);
		}

		internal double ConvertPixelsToCharactersPaddingExcluded(double pixels)
		{
			// The same formula as the CharacterPaddingExcluded case above, starting from pixels.
			return Math.Max(0, (pixels - this.ColumnPadding) / this.MaxDigitWidth);
		}

		/// <summary>The default column width in the unit given.</summary>
		public double GetDefaultColumnWidth(WorksheetColumnWidthUnit units)
		{
			return this.ConvertFromCharacter256thsIntHorizontal(this.DefaultColumnWidth, units, false);
		}

		/// <summary>Sets the default column width in the unit given.</summary>
		public void SetDefaultColumnWidth(double value, WorksheetColumnWidthUnit units)
		{
			this.SetDefaultColumnWidth(value, units, false, false);
		}

		internal void SetDefaultColumnWidth(double value, WorksheetColumnWidthUnit units, bool isLoading, bool round)
		{
			double width = this.ConvertToCharacter256thsHorizontal(value, units);
			// Stored straight into the field, not through the DefaultColumnWidth setter and its
			// range check; without round the cast drops the fraction.
			_defaultColumnWidth = (int)(round ? Math.Round(width) : width);
			if (isLoading)
				this.hasExplicitlyLoadedDefaultColumnWidth = true;
		}

		#endregion // Sizes and units

		#region Comments, hyperlinks and other items

		internal void SetCellComment(WorksheetCell cell, WorksheetCellComment comment)
		{
			WorksheetCellComment existing;
			// A cell's previous comment is detached first; giving the same comment again changes
			// nothing.
			if (this.CellOwnedComments.TryGetValue(cell, out existing))
			{
				if (existing == comment)
					return;
				existing.OnRemovedFromCell();
				this.CellOwnedComments.Remove(cell);
			}

			// null only clears the cell.
			if (comment == null)
				return;

			// A comment may sit in only one cell at a time.
			if (comment.Cell != null)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_CommentAlreadyInCell"));

			// The map entry is set before the comment is told of its cell.
			this.CellOwnedComments[cell] = comment;
			comment.OnAddedToCell(cell);
		}

		internal WorksheetCellComment GetCellComment(WorksheetCell cell)
		{
			WorksheetCellComment comment;
			// Reads the field, so asking does not create the map.
			if (_cellOwnedComments != null && _cellOwnedComments.TryGetValue(cell, out comment))
				return comment;
			return null;
		}

		internal void RemoveDisconnectedVisitedHyperlinks()
		{
			if (_visitedHyperlinkCells == null)
				return;
			// Drops cells whose row was removed or now belongs to another worksheet.
			_visitedHyperlinkCells.RemoveWhere(c => c.Row.WasRemoved || c.Row.Worksheet != this);
		}

		internal IEnumerable<PivotTableInfo> GetPivotTables()
		{
			// An empty array when none were added, so callers never get null.
			return (IEnumerable<PivotTableInfo>)_pivotTables ?? Array.Empty<PivotTableInfo>();
		}

		internal void AddPivotTable(PivotTableInfo pivotTable)
		{
			if (_pivotTables == null)
				_pivotTables = new List<PivotTableInfo>();
			_pivotTables.Add(pivotTable);
		}

		internal IEnumerable<BinaryData> GetSlicers()
		{
			return (IEnumerable<BinaryData>)_slicers ?? Array.Empty<BinaryData>();
		}

		internal void AddSlicer(BinaryData slicer)
		{
			if (_slicers == null)
				_slicers = new List<BinaryData>();
			_slicers.Add(slicer);
		}

		// The solver settings of an .xls worksheet are not kept.
		internal List<IEscherRecord> GetSolverRecords()
		{
			return new List<IEscherRecord>();
		}

		internal WorksheetShape GetShapeById(uint shapeId, out WorksheetShapeCollection owningCollection)
		{
			// Searches groups depth-first; owningCollection is the collection that directly holds
			// the shape.
			return FindShape(this.Shapes, shapeId, out owningCollection);
		}

		private static WorksheetShape FindShape(WorksheetShapeCollection shapes, uint shapeId, out WorksheetShapeCollection owningCollection)
		{
			foreach (WorksheetShape shape in shapes)
			{
				if (shape.ShapeId == shapeId)
				{
					owningCollection = shapes;
					return shape;
				}

				WorksheetShapeGroup group = shape as WorksheetShapeGroup;
				if (group != null)
				{
					WorksheetShape found = FindShape(group.Shapes, shapeId, out owningCollection);
					if (found != null)
						return found;
				}
			}

			// Not found: both the shape and owningCollection are null.
			owningCollection = null;
			return null;
		}

		// The date a cell shows (a date value, or a number under a date format).
		internal bool TryGetDateTimeFromCell(WorksheetRow row, short columnIndex, out DateTime date)
		{
			date = DateTime.MinValue;
			object value = row.GetCellValue(columnIndex);
			if (value is DateTime)
			{
				date = (DateTime)value;
				return true;
			}

			double number;
			// Booleans are rejected even when they convert to a number.
			if (!Utilities.TryGetNumericValue(this.Workbook, value, out number) || value is bool)
				return false;

			// A number that ExcelDateToDateTime cannot turn into a date gives false.
			DateTime? converted = ExcelCalcValue.ExcelDateToDateTime(this.Workbook, number);
			if (!converted.HasValue)
				return false;

			date = converted.Value;
			return true;
		}

		/// <summary>What the conditional formats do to the cell: its differential format, data bar and icon.</summary>
		public CellConditionalFormat GetCellConditionalFormat(int rowIndex, int columnIndex)
		{
			// Returns before the cell is read when there are no rules.
			if (_conditionalFormats == null || _conditionalFormats.Count == 0)
				return CellConditionalFormat.NoConditionalFormatting;

			WorksheetRow row = _rows[rowIndex];
			object cellValue = row.GetCellValue(columnIndex);
			RefBase cellReference = row.GetCellCalcReference((short)columnIndex);

			WorksheetCellFormatData format = null;
			CellDataBarInfo dataBar = null;
			CellIconInfo icon = null;
			bool matched = false;

			// The rules are copied and sorted by Priority ascending, so lower numbers are tested
			// first.
			List<ConditionBase> conditions = new List<ConditionBase>(_conditionalFormats);
			conditions.Sort((a, b) => a.Priority.CompareTo(b.Priority));
			foreach (ConditionBase condition in conditions)
			{
				bool applies = false;
				// A rule applies only if one of its regions holds the cell.
				foreach (WorksheetRegion region in condition.Regions)
				{
					if (region.Contains(rowIndex, columnIndex))
					{
						applies = true;
						break;
					}
				}
				if (!applies)
					continue;

				ConditionMatchResult result = condition.MeetsCriteria(cellValue, rowIndex, columnIndex, cellReference);
				// A null or non-matching result skips the rule.
				if (result == null || !result.Matches)
					continue;

				matched = true;
				// The first matching rule that gives a data bar or an icon keeps it; later rules
				// never replace it.
				if (dataBar == null)
					dataBar = result.DatabarInfo;
				if (icon == null)
					icon = result.IconInfo;

				// A colour scale fills the cell with its colour. The formats of all matching rules
				// apply; where they set the same value, the rule of higher priority wins.
				ConditionalFormatBase formatCondition = condition as ConditionalFormatBase;
				WorksheetCellFormatData conditionFormat = formatCondition != null ? formatCondition.CellFormatData : null;
				if (result.Color != null)
				{
					// A colour gives a new differential format with a solid fill, used in place of
					// the rule's own format for this cell.
					conditionFormat = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
					conditionFormat.Fill = new CellFillPattern(result.Color, WorkbookColorInfo.Automatic, FillPatternStyle.Solid);
				}
				// The first format is cloned so later merges never change a rule's own format;
				// later rules fill only values still unset, e.g. rule 1 sets fill, rule 2 sets
				// fill and font, and the result has rule 1's fill and rule 2's font.
				if (format == null && conditionFormat != null)
					format = conditionFormat.CloneInternal();
				else if (conditionFormat != null)
				{
					foreach (CellFormatValue value in WorksheetCellFormatData.AllValues)
					{
						if (!format.IsValueSet(value) && conditionFormat.IsValueSet(value))
							format.SetValue(value, conditionFormat.GetValue(value));
					}
				}

				// StopIfTrue ends the walk after a rule that matched.
				if (condition.StopIfTrue)
					break;
			}

			// A match with no format still gives a result, with a null format.
			return matched ? new CellConditionalFormat(format, dataBar, icon) : CellConditionalFormat.NoConditionalFormatting;
		}

		internal WorksheetCellFormatData GetCellFormatElementReadOnly(WorksheetRow row, short columnIndex)
		{
			return row.GetResolvedCellFormat(columnIndex);
		}

		#endregion // Comments, hyperlinks and other items

		#region Formulas

		// Calls back with every formula of the worksheet's cells and, with includeObjectFormulas,
		// of its charts and conditional formats.
		internal void IterateFormulas(Action<Sheet, Formula> callback, bool includeObjectFormulas)
		{
			foreach (WorksheetRow row in _rows)
			{
				// The cells are copied to a list first, so a callback that changes the row does
				// not disturb the enumeration.
				foreach (CellDataContext context in new List<CellDataContext>(row.GetCellsWithData(0, int.MaxValue, false)))
				{
					Formula formula = row.GetCellFormulaInternal(context.ColumnIndex);
					if (formula != null)
						callback(this, formula);
				}
			}

			if (!includeObjectFormulas)
				return;

			if (_shapes != null)
			{
				foreach (WorksheetShape shape in _shapes)
				{
					IChartObject chart = shape as IChartObject;
					if (chart != null)
						chart.IterateFormulas(callback);
				}
			}

			// Conditional formats report their own formulas, each with its worksheet.
			if (_conditionalFormats != null)
				_conditionalFormats.IterateFormulas((worksheet, formula) => callback(worksheet, formula));
		}

		// A shared formula of a file covers a region of cells.
		internal void OnSharedFormulaApplied(Formula formula, WorksheetRegion region)
		{
			// A later call for the same formula replaces its region.
			if (formula != null && region != null)
				_sharedFormulaRegions[formula] = region;
		}

		internal void OnSharedFormulaRemoved(Formula formula, bool removeFromAll)
		{
			if (formula != null)
				_sharedFormulaRegions.Remove(formula);
		}

		internal WorksheetRegion GetSharedFormulaRegion(Formula formula)
		{
			WorksheetRegion region;
			return formula != null && _sharedFormulaRegions.TryGetValue(formula, out region) ? region : null;
		}

		// Hides the rows of the range that the filters don't show.
		internal void ReapplyFilters(int firstRow, int lastRow, IList<WorksheetColumnFilter> filters)
		{
			// Each row of the range is read through the indexer, hidden when any filter rejects it
			// and shown when all accept; with no filters every row is shown.
			for (int r = firstRow; r <= lastRow; r++)
			{
				WorksheetRow row = _rows[r];
				bool visible = true;
				foreach (WorksheetColumnFilter filter in filters)
				{
					if (!filter.Filter.MeetsCriteria(this, row, filter.ColumnIndex))
					{
						visible = false;
						break;
					}
				}
				row.Hidden = !visible;
			}
		}

		#endregion // Formulas

		#region Shifting cells

		internal void InsertRows(int index, int count)
		{
			this.ShiftRows(index, count, true);
		}

		internal void RemoveRows(int index, int count)
		{
			this.ShiftRows(index, count, false);
		}

		private void ShiftRows(int index, int count, bool isInsert)
		{
			int maxCount = _rows.MaxCount;
			// An insert shifts rows from index down by count; a removal shifts the rows after the
			// band up, e.g. removing 3 rows at 10 moves rows from 13 by -3.
			int shiftIndex = isInsert ? index : index + count;
			// For an insert the band ends count rows before the last row, so the shifted rows
			// still fit.
			int shiftEndIndex = isInsert ? maxCount - 1 - count : maxCount - 1;
			CellShiftOperation operation = new CellShiftOperation(this, CellShiftType.VerticalShift, null,
				0, this.Columns.MaxCount - 1, shiftIndex, shiftEndIndex, isInsert ? count : -count, false);

			WorksheetCellShiftResult result = this.ShiftCells(operation, CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion, null, false, CellFormatValueChangedOptions.DefaultBehavior);
			// The row collection handles the outcome of the shift.
			_rows.ProcessCellShiftResult(result.Result);
			// Hyperlinks are told the operation ended before the cached regions are dropped.
			this.OnOperationWithShiftEnd();
			this.ProcessShiftOperationFinalCleanup();
		}

		// Moves the cells of the operation (and what is anchored to them).
		internal WorksheetCellShiftResult ShiftCells(CellShiftOperation shiftOperation, CellShiftInitializeFormatType initializeFormatType,
			ICellShiftOperationOverride operationOverride, bool isUndo, CellFormatValueChangedOptions options)
		{
			// The shift is refused before anything moves when a merged region crosses the moving
			// band and starts before it in the shift direction.
			if (_mergedCellsRegions != null)
			{
				WorksheetRegionAddress moving = shiftOperation.RegionAddressBeforeShift;
				foreach (WorksheetMergedCellsRegion region in _mergedCellsRegions)
				{
					WorksheetRegionAddress address = region.Address;
					if (address.IntersectsWith(moving) && !moving.Contains(address) &&
						(shiftOperation.IsVertical ? address.FirstRowIndex < moving.FirstRowIndex : address.FirstColumnIndex < moving.FirstColumnIndex))
						return new WorksheetCellShiftResult(CellShiftResult.ErrorSplitMergedRegion, null);
				}
			}

			if (operationOverride != null)
				operationOverride.OnBeforeShift(shiftOperation);

			// An override that performs the shift and reports success replaces the default data
			// move.
			bool handled = operationOverride != null && operationOverride.PerformsShift && operationOverride.PerformShift(shiftOperation);
			if (!handled)
				this.ShiftCellData(shiftOperation);

			// Each collection that exists adjusts its addresses after the data has moved.
			if (_mergedCellsRegions != null)
				_mergedCellsRegions.OnCellsShifted(shiftOperation);
			if (_hyperlinks != null)
				_hyperlinks.PerformShift(shiftOperation, operationOverride);
			if (_conditionalFormats != null)
				_conditionalFormats.OnShiftRegion(shiftOperation, operationOverride);
			if (_filterSettings != null)
				_filterSettings.ShiftRegion(shiftOperation, operationOverride);
			if (_sortSettings != null)
				_sortSettings.ShiftRegion(shiftOperation, operationOverride);
			if (_sparklineGroups != null)
				_sparklineGroups.OnShiftRegion(shiftOperation, operationOverride);
			if (_tables != null)
			{
				// Walks back so removing a table keeps the indexes still to visit; a table
				// answering false is removed.
				for (int i = _tables.Count - 1; i >= 0; i--)
				{
					if (_tables[i].OnCellsShifted(shiftOperation) == false)
						_tables.RemoveAt(i);
				}
			}

			// Formula references move last; cached regions are then dropped, since their addresses
			// now name other cells.
			this.ShiftCellReferences(shiftOperation, operationOverride);
			this.CleanCachedRegions();

			return new WorksheetCellShiftResult(CellShiftResult.Success, null);
		}

		// Moves the values, formats and rows or columns of the shifted band.
		private void ShiftCellData(CellShiftOperation shiftOperation)
		{
			WorksheetRegionAddress moving = shiftOperation.RegionAddressBeforeShift;
			int amount = shiftOperation.ShiftAmount;

			if (shiftOperation.IsVertical)
			{
				// Whole rows move as they are; the rows of a removed band go.
				List<WorksheetRow> removed = new List<WorksheetRow>();
				// When moving up, the rows in the amount before the band are overwritten; e.g. a
				// band from row 13 with amount -3 collects rows 10 to 12.
				if (amount < 0)
					removed.AddRange(_rows.GetItemsInRange(moving.FirstRowIndex + amount, moving.FirstRowIndex - 1));

				// Rows returned by ShiftItems join the list, without duplicates.
				foreach (WorksheetRow row in _rows.ShiftItems(moving.FirstRowIndex, moving.LastRowIndex, amount))
				{
					if (!removed.Contains(row))
						removed.Add(row);
				}

				foreach (WorksheetRow row in removed)
				{
					// A row leaves the collection only if its index still holds that same row,
					// since a shifted row may now occupy it.
					if (_rows.GetIfCreated(row.Index) == row)
						_rows.RemoveItem(row.Index);
					row.OnRemovedFromCollection();
				}
			}
			else
			{
				// Horizontal shifts move cells within each row of the band; the rows are copied to
				// a list first.
				foreach (WorksheetRow row in new List<WorksheetRow>(_rows.GetItemsInRange(moving.FirstRowIndex, moving.LastRowIndex)))
				{
					if (amount < 0)
						row.ShiftCells((short)(moving.FirstColumnIndex + amount), (short)(moving.FirstColumnIndex - 1), -1000000);
					row.ShiftCells(moving.FirstColumnIndex, moving.LastColumnIndex, amount);
				}
			}
		}

		// Moves the references of the workbook's formulas (cells, names, charts) with the shifted
		// cells, then has every formula calculated again.
		private void ShiftCellReferences(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			Workbook workbook = this.Workbook;
			if (workbook == null)
				return;

			workbook.OnCellsShifted(shiftOperation, operationOverride);
			workbook.CalcEngine.DirtyAllFormulas();
		}

		// The columns of a column shift have moved: move the column blocks too.
		internal void OnColumnsInserted(short index, short count)
		{
			this.MoveColumnBlocks(index, count);
		}

		internal void OnColumnsRemoved(short index, short count)
		{
			// Removal moves the blocks after the removed columns back by count: removing 2 columns
			// at 5 passes fromIndex 7 and amount -2.
			this.MoveColumnBlocks((short)(index + count), (short)-count);
		}

		private void MoveColumnBlocks(short fromIndex, short amount)
		{
			int max = this.Columns.MaxCount - 1;
			WorksheetCellFormatData defaultFormat = this.Workbook.CellFormats.DefaultElement;

			List<WorksheetColumnBlock> result = new List<WorksheetColumnBlock>();
			foreach (WorksheetColumnBlock block in _columnBlocks)
			{
				int first = block.FirstColumnIndex, last = block.LastColumnIndex;
				if (amount < 0)
				{
					// In that example columns 5 and 6 are removed; a block wholly inside them is
					// dropped.
					int deletedFirst = fromIndex + amount, deletedLast = fromIndex - 1;
					if (first >= deletedFirst && last <= deletedLast)
						continue;
					// Ends past the removed columns move back; a start inside them snaps to their
					// first column and an end inside them to the column before, e.g. block 3-6
					// becomes 3-4 and block 6-10 becomes 5-8.
					if (first >= fromIndex) first += amount; else if (first > deletedLast) first = deletedFirst; else if (first >= deletedFirst) first = deletedFirst;
					if (last >= fromIndex) last += amount; else if (last >= deletedFirst) last = deletedFirst - 1;
				}
				else
				{
					// Ends at or after fromIndex move right, so a block spanning the insert point
					// grows over the new columns, e.g. block 0-9 with 2 inserted at 5 becomes
					// 0-11.
					if (first >= fromIndex) first += amount;
					if (last >= fromIndex) last += amount;
					else if (last >= fromIndex - 1 && first < fromIndex) { }
				}

				// Blocks starting past the last column are dropped, and ends are clamped to it.
				if (first > max || last < first)
					continue;
				result.Add(block.Clone((short)first, (short)Math.Min(max, last)));
			}

			result.Sort((a, b) => a.FirstColumnIndex.CompareTo(b.FirstColumnIndex));

			// Gaps (inserted columns, the end) get default blocks.
			List<WorksheetColumnBlock> filled = new List<WorksheetColumnBlock>();
			int next = 0;
			foreach (WorksheetColumnBlock block in result)
			{
				// Overlaps are cut by moving a block's start past the previous block's end; a
				// block left empty is skipped.
				if (block.FirstColumnIndex < next)
					block.FirstColumnIndex = (short)next;
				if (block.LastColumnIndex < block.FirstColumnIndex)
					continue;
				// Each filler block gets its own reference to the default format, added to the
				// shared collection.
				if (block.FirstColumnIndex > next)
					filled.Add(new WorksheetColumnBlock((short)next, (short)(block.FirstColumnIndex - 1), this.Workbook.CellFormats.Add(defaultFormat)));
				filled.Add(block);
				next = block.LastColumnIndex + 1;
			}
			if (next <= max)
				filled.Add(new WorksheetColumnBlock((short)next, (short)max, this.Workbook.CellFormats.Add(defaultFormat)));

			_columnBlocks.Clear();
			_columnBlocks.AddRange(filled);
			// Adjacent equal blocks merge, such as a filler block beside a default one.
			this.JoinColumnBlocks();
		}

		internal void OnOperationWithShiftEnd()
		{
			if (_hyperlinks != null)
				_hyperlinks.OnAfterShiftOperationEnded();
		}

		internal void ProcessShiftOperationFinalCleanup()
		{
			this.CleanCachedRegions();
		}

		#endregion // Shifting cells

		#region IWorksheetShapeOwner, ISheetProvider

		bool IWorksheetShapeOwner.AreChildrenTopMost
		{
			get { return true; }
		}

		WorksheetShapeCollection IWorksheetShapeOwner.Shapes
		{
			get { return this.Shapes; }
		}

		// Keeps the lookup of shapes by the cells they cover up to date.
		void IWorksheetShapeOwner.OnChildShapeBoundsChanged(WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly)
		{
			// Only an existing lookup is updated; OnShapeAdded creates it on demand.
			if (_shapesRegionLookupTable == null)
				return;
			// Remove then add re-keys the shape to its new cell range.
			_shapesRegionLookupTable.Remove(childShape);
			_shapesRegionLookupTable.Add(new WorksheetRegionAddress(childShape.TopLeftCornerCellInternal.RowIndex, childShape.BottomRightCornerCellInternal.RowIndex,
				childShape.TopLeftCornerCellInternal.ColumnIndex, childShape.BottomRightCornerCellInternal.ColumnIndex), childShape);
		}

		void IWorksheetShapeOwner.OnShapeAdded(WorksheetShape shape)
		{
			// Adding a shape creates the lookup if needed and keys the shape by the cells from its
			// top-left to its bottom-right corner.
			this.ShapesRegionLookupTable.Add(new WorksheetRegionAddress(shape.TopLeftCornerCellInternal.RowIndex, shape.BottomRightCornerCellInternal.RowIndex,
				shape.TopLeftCornerCellInternal.ColumnIndex, shape.BottomRightCornerCellInternal.ColumnIndex), shape);
		}

		void IWorksheetShapeOwner.OnShapeRemoved(WorksheetShape shape)
		{
			if (_shapesRegionLookupTable != null)
				_shapesRegionLookupTable.Remove(shape);
		}

		Sheet ISheetProvider.Sheet
		{
			get { return this; }
		}

		#endregion // IWorksheetShapeOwner, ISheetProvider

		#region ISortSettingsOwner

		// A change of the worksheet's sort conditions sorts its sort region again.
		void ISortSettingsOwner.OnSortSettingsModified()
		{
			// With no sort settings there is nothing to sort again.
			if (_sortSettings != null)
				_sortSettings.ReapplySortConditions();
		}

		CultureInfo ISortSettingsOwner.Culture
		{
			get { return this.Culture; }
		}

		WorksheetRegion ISortSettingsOwner.SortRegion
		{
			// Reads the field, so asking does not create sort settings.
			get { return _sortSettings == null ? null : _sortSettings.Region; }
		}

		Worksheet IWorksheetProvider.Worksheet
		{
			get { return this; }
		}

		#endregion // ISortSettingsOwner

		#region Protection

		/// <summary>
		/// Protects the worksheet with the specified password; <b>null</b> means no password is required to unprotect it.
		/// </summary>
		public void Protect(object password)
		{
			// Goes through the Protection property, which creates the settings on first use.
			this.Protection.Protect(password);
		}

		#endregion // Protection
	}
}
