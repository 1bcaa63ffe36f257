/*
 * Prepares a workbook for writing by walking its sheets, rows, cells, shapes, strings, table
 * styles, sort conditions and formulas. From that walk it builds the lookup tables that a
 * format-specific subclass reads while it writes the file: fonts, dxfs, shared strings, shape and
 * obj ids, per-sheet and per-row serialization caches, and the workbook and worksheet references.
 * Save runs these steps in a fixed order. It verifies row thicknesses and calls OnSaving on the
 * string table and cell formats. Then, inside Async.Try, it recalculates if asked and initializes
 * cell formats, strings, custom table styles, each sheet, shapes and references before it calls
 * SaveCore. The save filter chosen in the constructor decides which sheets, rows and merged
 * regions take part, and nested visitor classes collect fonts, retain formula references and turn
 * color sort conditions into dxfs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel.Serialization
{
	#region WorkbookSaveManager Class

	/// <summary>
	/// Abstract base for the format-specific save managers. Subclasses supply the cell and style
	/// format indexes, InitializeCellFormats, SaveCore and the shape id policy, while this class
	/// does the shared preparation. It is also the color filter visitor that CreateDxf dispatches
	/// to.
	/// </summary>
	internal abstract class WorkbookSaveManager
		: WorkbookSerializationManager,
		IColorFilterVisitor<bool, WorksheetCellFormatData>
	{
		#region Private Members

		/// <summary>
		/// Hidden names made for chart series formulas are this prefix followed by a decimal
		/// number, for example "_xlchart.v1.0", then "_xlchart.v1.1".
		/// </summary>
		private const string CHARTEX_NAMED_REF_PREFIX = "_xlchart.v1.";

		/// <summary>
		/// Filled by InitWorksheetColumnBlock and read by DoesColumnBlockHaveCollapseIndicator.
		/// </summary>
		private readonly HashSet<WorksheetColumnBlock> _columnBlocksWithCollapseIndicators;
		/// <summary>
		/// Dxf ids of table columns whose sort condition is a color condition. Entries are written
		/// through _tableColumnColorSortVisitor, which holds this same dictionary.
		/// </summary>
		private readonly Dictionary<WorksheetTableColumn, uint> _columnSortConditionDxfIds;
		/// <summary>
		/// Maps resolved font data to its position in Fonts, so that equal fonts reuse one entry.
		/// </summary>
		private readonly Dictionary<WorkbookFontData, ushort> _fontIndexHash;
		private uint _maxShapeId;
		/// <summary>
		/// Maps each shape met in InitShapesHelper to the shape that will actually be written,
		/// which can be a different shape after group collapsing.
		/// </summary>
		private readonly Dictionary<WorksheetShape, WorksheetShape> _resolvedShapeMap;
		/// <summary>
		/// Holds only rows that have serializable data, plus rows whose hidden state differs from
		/// the chosen default.
		/// </summary>
		private readonly Dictionary<WorksheetRow, WorksheetRowSerializationCache> _rowSerializationCaches;
		/// <summary>
		/// Maps each StringBuilder cell value, keyed by the builder instance, to its index in the
		/// combined list of workbook shared strings followed by supplemental strings.
		/// </summary>
		private readonly Dictionary<System.Text.StringBuilder, int> _stringBuilderToSharedStringIndexMap;
		private readonly Dictionary<WorkbookStyle, ushort> _styleFormatXfIds;
		/// <summary>
		/// Strings that occur only as StringBuilder cell values. GetSharedStrings yields them after
		/// the workbook table, so their indexes continue from that table's count.
		/// </summary>
		private readonly List<StringElement> _supplementalSharedStringTable;
		private readonly Dictionary<WorksheetTableStyle, SortedList<WorksheetTableStyleArea, uint>> _tableStyleAreaDxfIds;
		/// <summary>
		/// Sum of every shared string's ReferenceCount, plus one for each StringBuilder cell met in
		/// InitWorksheetCell.
		/// </summary>
		private uint _totalStringsUsedInDocument;
		private bool _workbookHasCharts = false;
		private bool _workbookHasShapes = false;
		private readonly Dictionary<Sheet, SheetSerializationCache> _sheetSerializationCaches;
		private readonly IList<Sheet> _sheets;
		private readonly WorkbookSaveFilter _saveFilter;
		private readonly bool _ignoreOpenPassword;
		/// <summary>
		/// Built once here so that it writes into _columnSortConditionDxfIds, and it marks both
		/// fill and font dxfs as being for a fill or sort condition.
		/// </summary>
		private readonly ColorSortConditionVisitorProxy<WorksheetTableColumn> _tableColumnColorSortVisitor;
		/// <summary>
		/// Maps each chart-ex series formula to the hidden name that stands for it.
		/// InitChartExNamedReferences fills it on every save.
		/// </summary>
		internal readonly Dictionary<Formula, String> ChartExNamedReferenceMap;
		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// With null saveOptions, the filter comes from WorkbookSaveOptions.GetFilter(null) and
		/// IgnoreOpenPassword is false. The sheet list is fetched from the filter once, here.
		/// </summary>
		protected WorkbookSaveManager(Workbook workbook, String filePath, WorkbookSaveOptions saveOptions = null)
			: base(workbook, filePath)
		{
			this._columnBlocksWithCollapseIndicators = new HashSet<WorksheetColumnBlock>();
			this._columnSortConditionDxfIds = new Dictionary<WorksheetTableColumn, uint>();
			this._fontIndexHash = new Dictionary<WorkbookFontData, ushort>();
			this._resolvedShapeMap = new Dictionary<WorksheetShape, WorksheetShape>();
			this._rowSerializationCaches = new Dictionary<WorksheetRow, WorksheetRowSerializationCache>();
			this._stringBuilderToSharedStringIndexMap = new Dictionary<StringBuilder, int>();
			this._styleFormatXfIds = new Dictionary<WorkbookStyle, ushort>();
			this._supplementalSharedStringTable = new List<StringElement>();
			this._tableStyleAreaDxfIds = new Dictionary<WorksheetTableStyle, SortedList<WorksheetTableStyleArea, uint>>();
			this._sheetSerializationCaches = new Dictionary<Sheet, SheetSerializationCache>();
			this._saveFilter = WorkbookSaveOptions.GetFilter(saveOptions);
			this._sheets = this._saveFilter.GetSheets(workbook);
			this._ignoreOpenPassword = saveOptions != null && saveOptions.IgnoreOpenPassword;
			// Must follow the assignment of _columnSortConditionDxfIds, because the proxy stores
			// that dictionary reference.
			this._tableColumnColorSortVisitor = new ColorSortConditionVisitorProxy<WorksheetTableColumn>(this, true, true, this._columnSortConditionDxfIds);
			this.ChartExNamedReferenceMap = new Dictionary<Formula, string>();
		}

		#endregion //Constructor

		#region Methods

		#region Abstract

		public abstract ushort GetCellFormatIndex(WorksheetCellFormatData cellFormat);

		public abstract ushort GetStyleFormatIndex(WorkbookStyle style);

		/// <summary>
		/// Called first inside Save's async body, before strings, table styles and sheets are
		/// initialized.
		/// </summary>
		public abstract void InitializeCellFormats();

		/// <summary>
		/// Runs last inside Save, after every Init step has filled the tables, and its WorkItem is
		/// what Save returns.
		/// </summary>
		protected abstract WorkItem SaveCore();

		#endregion //Abstract

		#region Public

		#region ClassInterfaces

		#region IColorFilterVisitor<bool,WorksheetCellFormatData>

		/// <summary>
		/// Builds a dxf from a fill filter with its fill resolved against the workbook. The dxf is
		/// returned but not added to Dxfs, and the bool argument is not used.
		/// </summary>
		WorksheetCellFormatData IColorFilterVisitor<bool, WorksheetCellFormatData>.VisitFillFilter(FillFilter value, bool argument)
		{
			WorksheetCellFormatData cellFormatData = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
			cellFormatData.IsForFillOrSortCondition = true;
			cellFormatData.Fill = value.Fill.ToResolvedColorFill(this.Workbook);
			return cellFormatData;
		}

		/// <summary>
		/// A font color filter is stored as a solid fill whose pattern color is the resolved font
		/// color, on a white background.
		/// </summary>
		WorksheetCellFormatData IColorFilterVisitor<bool, WorksheetCellFormatData>.VisitFontColorFilter(FontColorFilter value, bool argument)
		{
			WorksheetCellFormatData cellFormatData = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
			cellFormatData.IsForFillOrSortCondition = true;
			Color foreColor = value.FontColorInfo.GetResolvedColorInternal(this.Workbook, true, false);
			cellFormatData.Fill = new CellFillPattern(new WorkbookColorInfo(foreColor), new WorkbookColorInfo(ColorsInternal.White), FillPatternStyle.Solid, null, true);
			return cellFormatData;
		}

		#endregion //IColorFilterVisitor<bool,WorksheetCellFormatData>

		#endregion //ClassInterfaces,

		#region AddDxf

		/// <summary>
		/// Adds a dxf.
		/// </summary>
		/// <returns>The dxf id of the dxf.</returns>
		public UInt32 AddDxf(WorksheetCellFormatData dxf)
		{
			// The id is the list position before the add. With 3 dxfs already present the new one
			// gets id 3. No duplicate check is made, so adding equal formats twice yields two ids.
			uint dxfid = (uint)this.Dxfs.Count;
			this.Dxfs.Add(dxf);
			return dxfid;
		}

		#endregion //AddDxf

		#region AddFont
		/// <summary>
		/// Adds a font to the <see cref="Fonts"/> collection.
		/// </summary>
		/// <param name="fontProxy">The font.</param>
		/// <param name="defaultsResolver">If the resolved data for the font value do not already exist, the font data will be resolved using the specified defaults resolver.</param>
		public void AddFont(WorkbookFontProxy fontProxy, IWorkbookFontDefaultsResolver defaultsResolver)
		{
			// The proxy's font is resolved first, so lookups compare fully resolved data. Two runs
			// with equal resolved fonts share one index.
			WorkbookFontData fontData = fontProxy.Element.ResolvedFontData(defaultsResolver);
			ushort fontIndex;
			if (this._fontIndexHash.TryGetValue(fontData, out fontIndex) == false)
			{
				// The index is the current Fonts count, so it stays correct even when chart fonts
				// were added to Fonts without a hash entry.
				fontIndex = (ushort)this.Fonts.Count;
				this.Fonts.Add(fontData);
				this._fontIndexHash.Add(fontData, fontIndex);
			}

			// SaveIndex is set whether the font was new or already present.
			fontProxy.SaveIndex = fontIndex;
		}
		#endregion //AddFont

		#region CreateDxf
		/// <summary>
		/// Creats a new differential format record based on a color filter.
		/// </summary>
		/// <param name="colorFilter">The filter that serves as a blue print for the dxf record.</param>
		/// <returns>A new WorksheetCellFormatData instance that describes a new differential format record derived from the specified filter.</returns>
		public WorksheetCellFormatData CreateDxf(IColorFilter colorFilter)
		{
			// Double dispatch: Accept calls VisitFillFilter or VisitFontColorFilter on this
			// manager. The caller still has to add the result with AddDxf.
			return colorFilter.Accept<bool, WorksheetCellFormatData>(this, false);
		}

		#endregion //CreateDxf

		#region DoesColumnBlockHaveCollapseIndicator

		/// <summary>
		/// Returns whether the spcfied column block has a collapse indicator. A column block that is outline collapsed has an associated collapse"+"/"-" indication that occupies an adjacent cell.
		/// </summary>
		/// <param name="columnBlock">The column block in question.</param>
		/// <returns>True will be returned iff this is an outline collapsed column block that has a collapse indicator.</returns>
		/// <remarks>This is useful during serialization in determining the value for the <em>collapsed</em> attribute on a column attribute [cols/col/@collapsed]</remarks>
		public bool DoesColumnBlockHaveCollapseIndicator(WorksheetColumnBlock columnBlock)
		{
			// Returns false for every block until InitWorksheet has run for that block's
			// worksheet.
			return this._columnBlocksWithCollapseIndicators.Contains(columnBlock);
		}

		#endregion //DoesColumnBlockHaveCollapseIndicator

		#region GetAreaFormatInfo

		/// <summary>
		/// Because no border values are passed, a returned dxf is the area's stored format element
		/// itself and not a clone.
		/// </summary>
		public void GetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out WorkbookStyle style, out WorksheetCellFormatData dxf)
		{
			WorksheetCellFormatData cellFormatData;
			this.GetAreaFormatInfo<T>(areaFormats, area, out style, out dxf, out cellFormatData);
		}

		/// <summary>
		/// Splits an area's format into its style, a dxf without the listed border values, and a
		/// separate dxf holding only those values. Any part that ends up empty comes back as null.
		/// </summary>
		public void GetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out WorkbookStyle style, out WorksheetCellFormatData dxf, out WorksheetCellFormatData borderDxf, params CellFormatValue[] borderValues)
		{
			style = null;
			dxf = null;
			borderDxf = null;

			// An area with no format proxy yields null for all three outputs.
			WorksheetTableAreaFormatProxy<T> formatProxy = areaFormats.TryGetFormatProxy(area);
			if (formatProxy == null)
				return;

			// make sure we use a separate object in case we're pulling some of the formatting properties out based on the borders
			WorksheetCellFormatData formatData = formatProxy.Element;
			style = formatData.Style;

			if (borderValues.Length > 0)
			{
				// The clone is taken so that ResetValue below leaves the area's stored format
				// unchanged.
				formatData = formatData.CloneInternal();

				borderDxf = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

				for (int i = 0; i < borderValues.Length; i++)
				{
					CellFormatValue cfv = borderValues[i];
					// Each listed value is copied into borderDxf and then cleared on the clone, so
					// it appears in exactly one of the two dxfs.
					Utilities.CopyCellFormatValue(formatData, borderDxf, cfv);
					formatData.ResetValue(cfv);
				}

				if (borderDxf.IsEmpty)
					borderDxf = null;

				// if the only properties that were not empty were the borders, then don't create a dxf since the object 
				// would be empty with the borders excluded
				if (formatData.IsAnyBorderPropertySet() == false)
					formatData.FormatOptions &= ~WorksheetCellFormatOptions.ApplyBorderFormatting;
			}

			// When no border values were given, dxf is the live element. A caller that changes it
			// changes the table's area format.
			if (formatData.IsEmpty == false)
				dxf = formatData;
		}
		#endregion //GetAreaFormatInfo

		#region GetColumnSortConditionDxfIds
		/// <summary>
		/// If a sort condition was set for the specified column.
		/// </summary>
		/// <param name="column">The table column</param>
		/// <returns>The dxf id for the column sort condition, or null if the column does not have one.</returns>
		public uint? GetColumnSortConditionDxfIds(WorksheetTableColumn column)
		{
			uint dxfId;
			// Only columns handled by InitWorksheetTableColumn with a color sort condition have an
			// entry, so every other column yields null.
			if (this._columnSortConditionDxfIds.TryGetValue(column, out dxfId))
				return dxfId;

			return null;
		}
		#endregion //GetColumnSortConditionDxfIds

		#region GetMergedCellRegions

		public IEnumerable<WorksheetMergedCellsRegion> GetMergedCellRegions(Worksheet worksheet)
		{
			return this._saveFilter.GetMergedCells(worksheet);
		}
		#endregion //GetMergedCellRegions

		#region GetResolvedShape

		/// <summary>
		/// Returns null for a shape that resolved to nothing, such as a group with no writable
		/// shapes, or for a shape InitShapes never reached.
		/// </summary>
		public WorksheetShape GetResolvedShape(WorksheetShape shape)
		{
			WorksheetShape value;
			this._resolvedShapeMap.TryGetValue(shape, out value);
			return value;
		}
		#endregion //GetResolvedShape

		#region GetRowsToSave
		/// <summary>
		/// Returns the collection of rows that should be written for the specified worksheet. This method takes into account the filter being used as well as whether the worksheet has defined new shared formulas which requires the rows able to be vertically aligned.
		/// </summary>
		/// <param name="worksheet">The worksheet.</param>
		/// <returns>An enumerable collection of rows which will treated as the rows that are returned by the Worksheet.Rows property.</returns>
		internal IEnumerable<WorksheetRow> GetRowsToSave(Worksheet worksheet, bool forceRowAllocation = false)
		{
			// InitWorksheet passes true for forceRowAllocation when it flips the worksheet's
			// DefaultRowHidden.
			return this._saveFilter.GetRows(worksheet, forceRowAllocation);
		}
		#endregion //GetRowsToSave

		#region GetSerializationCache
		public WorksheetSerializationCache GetSerializationCache(Worksheet worksheet)
		{
			// The cast only succeeds for worksheets. Chartsheets get a plain
			// SheetSerializationCache in InitChartsheet.
			return (WorksheetSerializationCache)GetSheetSerializationCache(worksheet);
		}
		public SheetSerializationCache GetSheetSerializationCache(Sheet sheet)
		{
			// The indexer throws KeyNotFoundException for a sheet that InitSheet has not
			// processed, which includes any sheet type other than worksheet or chartsheet.
			return this._sheetSerializationCaches[sheet];
		}
		public WorksheetRowSerializationCache GetSerializationCache(WorksheetRow row)
		{
			WorksheetRowSerializationCache value;
			// Null for rows that InitWorksheetRow found to have nothing to write.
			this._rowSerializationCaches.TryGetValue(row, out value);

			return value;
		}

		// The row and the cell being written (by the .xls save manager, which writes cell by cell).
		internal virtual CellContext CurrentCellContextInternal
		{
			get { return null; }
		}

		internal virtual CellDataContext CurrentCellDataContextInternal
		{
			get { return null; }
		}

		/// <summary>
		/// Only the top-left cell of a merged region carries a value; every other cell in the
		/// region yields null. For region B2:C3, cell C2 returns null. When calculated values are
		/// requested for a cell that uses calculations, the calculated value is returned, with a
		/// DateTime turned into a workbook date serial, or 0 when that conversion gives null.
		/// Otherwise the raw stored value is returned.
		/// </summary>
		public object GetSerializableCellValue(WorksheetRow row, CellDataContext cellDataContext, bool getCalculatedFormulaValues = false)
		{
			short columnIndex = cellDataContext.ColumnIndex;

            WorksheetMergedCellsRegion mergedCellRegion = row.GetCellAssociatedMergedCellsRegionInternal(columnIndex);

			if (mergedCellRegion != null)
			{
				if (row.Index != mergedCellRegion.FirstRow
					|| columnIndex != (short)mergedCellRegion.FirstColumnInternal)
				{
					return null;
				}
			}

            var cellBlock = cellDataContext.CellBlock;
            // A cell with no cell block has no value to write.
            if (cellBlock == null)
                return null;

			if (getCalculatedFormulaValues && cellBlock.DoesCellUseCalculations(cellDataContext.DataType, cellDataContext.CellValue))
			{
				object calculatedValue = cellBlock.GetCalculatedValue(row, columnIndex, true);
				if (calculatedValue is DateTime)
					calculatedValue = CalcEngine.ExcelCalcValue.DateTimeToExcelDate(this.Workbook, (DateTime)calculatedValue) ?? 0d;
				return WorkbookSaveManager.GetSerializableCellValue(calculatedValue);
			}
			else
				return WorkbookSaveManager.GetSerializableCellValue(
                    cellBlock.GetCellValueRaw(row, columnIndex, this, cellDataContext.DataType, cellDataContext.CellValue));
		}
		private static object GetSerializableCellValue(object cellValue)
		{
			// A circularity error is written as 0. Any other value, including other errors, passes
			// through unchanged.
			if (cellValue as ErrorValue == ErrorValue.Circularity)
				return 0d;

			return cellValue;
		}
		#endregion //GetSerializationCache

		#region GetSharedStrings

		/// <summary>
		/// The order matters: supplemental indexes were assigned as TotalSharedStringCount at the
		/// time of adding. With 10 workbook strings, the first supplemental string is yielded at
		/// position 10, matching its stored index.
		/// </summary>
		public IEnumerable<StringElement> GetSharedStrings()
		{
			foreach (var item in this.Workbook.SharedStringTable)
			{
				yield return item;
			}

			foreach (var item in this._supplementalSharedStringTable)
			{
				yield return item;
			}
		}

		#endregion //GetSharedStrings

		#region GetTableStyleDxfIds

		public SortedList<WorksheetTableStyleArea, uint> GetTableStyleDxfIds(WorksheetTableStyle tableStyle)
		{
			SortedList<WorksheetTableStyleArea, uint> areaDxfids;
			// The list is created lazily and stored, so repeated calls for one style return and
			// fill the same list.
			if (!this._tableStyleAreaDxfIds.TryGetValue(tableStyle, out areaDxfids))
			{
				areaDxfids = new SortedList<WorksheetTableStyleArea, uint>();
				this._tableStyleAreaDxfIds[tableStyle] = areaDxfids;
			}

			return areaDxfids;
		}
		#endregion //GetTableStyleDxfIds

		#region HasMergedCellRegions
		/// <summary>
		/// Returns a boolean indiciating whether there are any merged cell regions within the worksheet.
		/// </summary>
		public bool HasMergedCellRegions(Worksheet worksheet)
		{
			// The flag check short-circuits, so the filter is asked only when the worksheet has
			// merged regions at all.
			return worksheet.HasMergedCellRegions &&
				_saveFilter.GetMergedCells(worksheet).Any();
		}
		#endregion //HasMergedCellRegions

		#region PrepareShapeForSerialization
		/// <summary>
		/// A group with no shapes that can be written resolves to null, and one with exactly one
		/// resolves to that shape; a group with two or more stays as it is, placed around its shapes
		/// when it has no anchor of its own. The scan stops at the second shape because the exact
		/// count no longer matters.
		/// </summary>
		protected virtual void PrepareShapeForSerialization(ref WorksheetShape shape)
		{
			WorksheetShapeGroup group = shape as WorksheetShapeGroup;

			if (group == null)
			{
				return;
			}

			int count = 0;
			WorksheetShape foundShape = null;
			// Each child is resolved into a local copy, so the group's Shapes collection is never
			// changed. A nested group that collapses counts as its single resolved shape.
			for (int i = 0; i < group.Shapes.Count; i++)
			{
				WorksheetShape temp = group.Shapes[i];
				this.PrepareShapeForSerialization(ref temp);
				if (temp != null)
				{
					count++;
					if (foundShape == null)
						foundShape = temp;

					if (count > 1) 
						break;
				}
			}

			if (count == 0)
				shape = null;
			else if (count == 1)
				shape = foundShape;
			else if (!group.TopLeftCornerCellInternal.IsValid)
				group.OnLoadComplete(); // a group placed by its shapes alone takes the bounds around them
		}
		#endregion //PrepareShapeForSerialization

		#region Save
		public WorkItem Save()
		{
			Workbook workbook = this.Workbook;

			// Runs for every worksheet in the workbook, over the filter's rows, before the async
			// part starts.
			foreach (Worksheet ws in workbook.Worksheets)
			{
				foreach (WorksheetRow row in this.GetRowsToSave(ws, false))
					row.VerifyThicknesses();
			}

			workbook.SharedStringTable.OnSaving(false);

			workbook.CellFormats.OnSaving(true);


			return Async.Try(() =>
			{
				// Recalculation comes before any Init step, so calculated values read while
				// preparing and writing are current.
				if (workbook.RecalculateBeforeSave)
					workbook.CalcEngine.Recalculate(true, false);

				this.InitializeCellFormats();
				// Strings are initialized before sheets, so fonts from workbook shared strings get
				// lower indexes than fonts met in cells, comments and shapes.
				this.InitStrings();

				// Custom table styles take their dxf ids before any sheet, so their ids come
				// before sort condition dxfs.
				Utilities.ForEach(workbook.CustomTableStyles, this.InitWorksheetTableStyle);

				Utilities.ForEach(this.Sheets, this.InitSheet);

				if (this._workbookHasCharts)
				{
					foreach (Sheet sheet in this.Sheets)
					{
						if (sheet.Type == SheetType.Worksheet)
						{
							workbook.CurrentWorkbookReference.GetWorksheetReference(sheet.Name, null);
						}
					}
				}

				// InitShapes needs the sheet caches and comment shape lists built by InitSheet.
				// InitReferences runs after it and creates the chart-ex and macro names.
				this.InitShapes();
                this.InitReferences();

				return this.SaveCore();
			}, () =>
			{
                workbook.SharedStringTable.OnSaved();
				workbook.CellFormats.OnSaved();
			});
		}
		#endregion //Save

		#region SeparateHyperlinkInfo

		/// <summary>
		/// Splits a hyperlink into the parts a writer needs. Missing display text falls back to the
		/// source cell's text, or to the text of the region's top-left cell. A string target is
		/// split at its first '#': "book.xlsx#Sheet1!A1" gives target "book.xlsx" and location
		/// "Sheet1!A1". Any other target, or an invalid target location, makes the whole address
		/// the location with a null target.
		/// </summary>
		public static void SeparateHyperlinkInfo(
			WorksheetHyperlink hyperlink,
			out string targetAddress, out string location, out string displayValue)
		{
			displayValue = hyperlink.DisplayText;

			if (displayValue == null)
			{
				if (hyperlink.SourceCell != null)
				{
					displayValue = hyperlink.SourceCell.GetText(TextFormatMode.IgnoreCellWidth);
				}
				else
				{
					displayValue = hyperlink.SourceRegion.TopRow.GetCellTextInternal(hyperlink.SourceRegion.FirstColumnInternal, TextFormatMode.IgnoreCellWidth);
				}
			}

			string address = hyperlink.TargetAddress;

			if (hyperlink.Target is string && !hyperlink.IsInvalidTargetLocation)
			{
				int poundIndex = address.IndexOf('#');
				if (0 <= poundIndex)
				{
					targetAddress = address.Substring(0, poundIndex);
					location = address.Substring(poundIndex + 1);
					
					Workbook wb = hyperlink.Worksheet != null ? hyperlink.Worksheet.Workbook : null;

					Formula formula;
					// The split is kept when there is no workbook or the location is empty.
					// Otherwise the part after '#' must parse as an A1 formula, or the whole
					// address stays the target and location becomes null.
					if (wb != null && !string.IsNullOrEmpty(location) && !Formula.TryParse("=" + location, CellReferenceMode.A1, wb.CurrentFormat, wb.CultureResolved, out formula))
					{
						targetAddress = address;
						location = null;
					}
				}
				else
				{
					targetAddress = address;
					location = null;
				}
			}
			else
			{
				targetAddress = null;
				location = address;
			}
		}
		#endregion //SeparateHyperlinkInfo

		#endregion //Public

		#region Protected

		#region InitImageShape
		/// <summary>
		/// Called for each image, including images inside groups, through InitImagesFromShapes. The
		/// base version does nothing.
		/// </summary>
		protected virtual void InitImageShape(IWorksheetImage imageShape)
		{
		}
		#endregion //InitImageShape

		#region InitializeConditionalFormatting
		/// <summary>
		/// Called near the end of InitWorksheet, after rows, shapes, tables and sort conditions.
		/// The base version does nothing.
		/// </summary>
		protected virtual void InitializeConditionalFormatting(Worksheet worksheet)
		{
		}
		#endregion //InitializeConditionalFormatting

		#region InitializeSparklineGroups
		protected virtual void InitializeSparklineGroups(Worksheet worksheet)
		{
		}
		#endregion //InitializeSparklineGroups
		#endregion //Protected

		#region Private

		#region AssignObjId

		/// <summary>
		/// Gives a shape the current obj id and then advances the counter. Shapes without a Cmo and
		/// OLE unknown shapes are skipped without using up an id.
		/// </summary>
		private void AssignObjId(WorksheetShape shape, ref ushort nextObjId)
		{
			// we can't hook into each shape type so make sure the obj records have been populated in this scenario
			shape.PopulateObjRecords();

			if (shape.Obj.Cmo == null)
				return;

			// We can't write an id for an ole object.
			UnknownShape unk = shape as UnknownShape;
			if (unk != null && unk.IsOleShape)
				return;

			// The same id is also written into the shape's BLIPPictureId drawing property, when
			// one exists.
			shape.Obj.Cmo.Id = nextObjId;

			if (shape.DrawingProperties1 != null)
			{
				
				// Look for SP of type 260 and set value to obj id for the shape because we don't have a 
				// reliable way to detect as we would with trailing list type of msofbtSpContainer/msofbtSp
				for (int i = 0; i < shape.DrawingProperties1.Count; i++)
				{
					PropertyTableBase_PropertyValue curProp = shape.DrawingProperties1[i];
					if (curProp.PropertyType == PropertyType.BLIPPictureId)
					{
						curProp.Value = (UInt32)nextObjId;
						break;
					}
				}

			}


			// The counter advances only after an id was actually assigned.
			this.Workbook.GetNextObjId(ref nextObjId);
		}
		#endregion //AssignObjId

		#region GetHiddenNamedReferenceTable

		/// <summary>
		/// Maps each hidden name's formula to the first name met for it. It also reports the
		/// highest numeric suffix among names that start with the chart-ex prefix, or -1 when there
		/// is none. Names "_xlchart.v1.0" and "_xlchart.v1.7" give 7.
		/// </summary>
		private static Dictionary<Formula, String> GetHiddenNamedReferenceTable(Workbook wb, out int lastNumberUsed)
		{
			lastNumberUsed = -1;
			
			Dictionary<Formula, String> retval = new Dictionary<Formula, String>();

			foreach (var item in wb.HiddenNamedReferences)
			{
				String name = item.Name;
				if (false == String.IsNullOrEmpty(name))
				{
					// We need to store only the first NamedReference for a given formula, since all NamedReferences
					// that refer to it will be named the same.
					String existingName = null;
					if (retval.TryGetValue((Formula)item.FormulaInternal, out existingName) == false)
						retval.Add((Formula)item.FormulaInternal, name);

					// The length check guards the IndexOf call. Only a prefix at position 0
					// counts, so a name containing the prefix later on is ignored.
					int prefixIndex = name.Length >= CHARTEX_NAMED_REF_PREFIX.Length ? name.IndexOf(CHARTEX_NAMED_REF_PREFIX) : -1;
					if (prefixIndex == 0)
					{
						int number;
						string suffix = name.Substring(CHARTEX_NAMED_REF_PREFIX.Length);
						// A name whose suffix is not an integer, such as "_xlchart.v1.a", leaves
						// lastNumberUsed unchanged.
						if (int.TryParse(suffix, out number))
						{
							lastNumberUsed = Math.Max(lastNumberUsed, number);
						}
					}
				}
			}

			return retval;
		}
		#endregion //GetHiddenNamedReferenceTable

		#region InitFormattedText
		/// <summary>
		/// Registers the font of every formatting run in every paragraph. The resolver supplies any
		/// font values the run leaves unset.
		/// </summary>
		private void InitFormattedText(FormattedText formattedText, IWorkbookFontDefaultsResolver fontDefaultsResolver)
		{
			var workbook = this.Workbook;

			foreach (var para in formattedText.Paragraphs)
			{
				foreach(var run in para.GetFormattingRuns(workbook))
				{
					this.AddFont(run.GetFontInternal(workbook), fontDefaultsResolver);
				}
			}
		}
		#endregion //InitFormattedText

		#region InitImagesFromShapes

		private void InitImagesFromShapes(WorksheetShapeCollection shapes)
		{
			if (shapes == null)
				return;

			// A group is never passed to InitImageShape itself; only its nested images are.
			foreach (WorksheetShape shape in shapes)
			{
				WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;

				if (group != null)
				{
					this.InitImagesFromShapes(group.Shapes);
					continue;
				}

				IWorksheetImage imageShape = shape as IWorksheetImage;

				if (imageShape != null)
				{
					this.InitImageShape(imageShape);
				}
			}
		}
		#endregion //InitImagesFromShapes

		#region InitNamedReferences

		private void InitNamedReferences()
		{
			var workbook = this.Workbook;
			// The current workbook reference is cleared and then rebuilt in this order: macro
			// names, chart-ex names, user names, print names, hidden names, custom view names.
			workbook.CurrentWorkbookReference.ClearNamedReferences();

			// We need to iterate over all shapes on all sheets - some of the chartsheets may not have shapes.
			foreach (Sheet worksheet in this.Sheets)
			{
				this.InitShapeMacroNamedReferences(worksheet.ShapesInternal);
			}

			// This must run before the hidden-name loop below, because it adds new chart-ex names
			// to HiddenNamedReferences, and that loop then registers them.
			this.InitChartExNamedReferences();

			if (this.Workbook.HasNamedReferences)
			{
				foreach (NamedReference namedReference in workbook.NamedReferences)
				{
					this.Workbook.CurrentWorkbookReference.AddNamedReference(namedReference);
				}
			}

			// The print areas and titles of each worksheet are its built-in Print_Area and Print_Titles names.
			foreach (Worksheet worksheet in workbook.Worksheets)
			{
				NamedReference printArea = null, printTitles = null;
				bool usesAmpersands;
				// Both references start as null and remain null when the worksheet has no print
				// area or print titles, so the loop skips them.
				worksheet.PrintOptions.UpdatePrintAreasNamedReference(workbook, NamedReferenceBase.NameFromBuiltInName(BuiltInName.PrintArea), true, ref printArea, out usesAmpersands);
				worksheet.PrintOptions.UpdatePrintTitlesNamedReference(workbook, NamedReferenceBase.NameFromBuiltInName(BuiltInName.PrintTitles), true, ref printTitles, out usesAmpersands);
				foreach (NamedReference printName in new[] { printArea, printTitles })
				{
					if (printName != null)
						workbook.CurrentWorkbookReference.AddNamedReference(printName);
				}
			}

			if (workbook.HasHiddenNamedReferences)
			{
				foreach (var namedReference in workbook.HiddenNamedReferences)
				{
					this.Workbook.CurrentWorkbookReference.AddNamedReference(namedReference);
				}
			}

			if (workbook.HasCustomViews)
			{
				Utilities.ForEach(workbook.CustomViews, this.InitNamedReferencesFromCustomView);
			}
		}
		#endregion //InitNamedReferences

		#region InitNamedReferencesFromCustomView
		/// <summary>
		/// Adds hidden per-view names for hidden rows, columns, filter regions and print settings.
		/// These are named "Z_" followed by the view id's hyphenated form with hyphens turned into
		/// underscores and upper-cased, then "_.wvu." and a suffix. A view that saves neither
		/// hidden slices nor print options adds nothing.
		/// </summary>
		private void InitNamedReferencesFromCustomView(CustomView customView)
		{
			if (!customView.SaveHiddenRowsAndColumns && !customView.SavePrintOptions)
				return;

			Workbook workbook = this.Workbook;

			foreach (Sheet sheet in this.Sheets)
			{
				if (sheet.Type == SheetType.Worksheet)
				{
					Worksheet ws = (Worksheet)sheet;

					// Create the named refrences for hidden slices
					if (customView.SaveHiddenRowsAndColumns)
					{
						HiddenColumnCollection hidCols = customView.GetHiddenColumns(ws, false);
						HiddenRowCollection hidRows;

						// A null collection means the view keeps no column list for this
						// worksheet.
						if (hidCols != null) // The customView uses cols for this worksheet
						{
							NamedReference namedReference = hidCols.CreateNamedReference();
							if (namedReference != null)
								workbook.CurrentWorkbookReference.AddNamedReference(namedReference);
						}

						hidRows = customView.GetHiddenRows(ws, false);

						if (hidRows != null) // The customView uses rows for this worksheet
						{
							NamedReference namedReference = hidRows.CreateNamedReference();
							if (namedReference != null)
								workbook.CurrentWorkbookReference.AddNamedReference(namedReference);
						}

						WorksheetFilterSettings filterSettings = customView.GetFilterSettings(ws, false);

						// Only a view with a filter region on this worksheet gets a FilterData
						// name, scoped to the worksheet.
						if (filterSettings != null && filterSettings.Region != null)
						{
							string customName = string.Format(CultureInfo.InvariantCulture, "Z_{0}_.wvu.FilterData", customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture));
							string formula = "=" + filterSettings.Region.ToString(CellReferenceMode.A1, true, false, false);
							NamedReferenceCollection namedReferences = workbook.NamedReferences;
							NamedReference filterDataNamedRef = new NamedReference(namedReferences, ws);
							filterDataNamedRef.IsInitializing = true;
							filterDataNamedRef.SetFormula(formula, CellReferenceMode.A1);
							filterDataNamedRef.Name = customName;
							filterDataNamedRef.IsInitializing = false;
							// Hidden is set after IsInitializing is cleared, once the formula and
							// name are in place.
							filterDataNamedRef.Hidden = true;

							workbook.CurrentWorkbookReference.AddNamedReference(filterDataNamedRef);
						}
					}


					// Customize the printing options
					if (customView.SavePrintOptions)
					{
						PrintOptions po = customView.GetPrintOptions(ws, false);

                        if (po != null)
                        {
                            if (po.ColumnsToRepeatAtLeft != null || po.RowsToRepeatAtTop != null)
                            {
                                string customName = string.Format(CultureInfo.InvariantCulture, "Z_{0}_.wvu.PrintTitles", customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture));
                                NamedReference printTitlesNamedRef = null;
                                bool usesAmpersands;
                                // The code relies on this call filling printTitlesNamedRef when
                                // repeat rows or columns are set, since Hidden is set on it right
                                // after.
                                po.UpdatePrintTitlesNamedReference(workbook, customName, false, ref printTitlesNamedRef, out usesAmpersands);

                                printTitlesNamedRef.Hidden = true;

                                workbook.CurrentWorkbookReference.AddNamedReference(printTitlesNamedRef);
                            }

                            if (po.HasPrintAreas)
                            {
                                string customName = string.Format(CultureInfo.InvariantCulture, "Z_{0}_.wvu.PrintArea", customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture));
                                NamedReference printAreaNamedRef = null;
                                bool usesAmpersands;

                                po.UpdatePrintAreasNamedReference(workbook, customName, false, ref printAreaNamedRef, out usesAmpersands);

                                printAreaNamedRef.Hidden = true;

                                workbook.CurrentWorkbookReference.AddNamedReference(printAreaNamedRef);
                            }
                        }
					}
				}
			}
		}

		#endregion //InitNamedReferencesFromCustomView

		#region InitReferences

		/// <summary>
		/// The current workbook reference is added first, so it is in WorkbookReferences before any
		/// formula is visited. Every formula in the workbook, its names and the filtered sheets is
		/// then passed to the helper, which adds the workbook and worksheet references the formula
		/// uses.
		/// </summary>
		public virtual void InitReferences()
		{
			var curBook = this.Workbook.CurrentWorkbookReference;
			this.WorkbookReferences.Add(curBook);

			this.InitNamedReferences();

			this.Workbook.IterateFormulas(( ws, f ) =>
			{
				// Formulas owned by a worksheet, or with no sheet, get a row-based context;
				// formulas on other sheet types get one built from their owning address and
				// format.
				FormulaContext context = ws == null || ws.Type == SheetType.Worksheet
					? new FormulaContext(this.Workbook, (Worksheet)ws, f.OwningCellRow, f.OwningCellColumnIndex, f)
					: new FormulaContext(ws, f.OwningCellAddress.RowIndex, f.OwningCellAddress.ColumnIndex, f.CurrentFormat, f, null, CellReferenceMode.A1);

				// The helper is a per-thread instance that is reused, and Initialize rebinds it to
				// this manager and formula on every call.
				InitSerializationCacheFormulaHelper helper = InitSerializationCacheFormulaHelper.Initialize(context, this);

				// The snapshot of named references is taken after InitNamedReferences has rebuilt
				// them.
				helper.VisitAll();
			}, curBook.NamedReferences.ToArray(), this.Sheets, true);
		}
		#endregion //InitReferences

		#region InitShapeMacroNamedReferences

		/// <summary>
		/// Recurses into groups and also checks the group's own macro. Only NameXToken tokens whose
		/// target is a NamedReference are added.
		/// </summary>
		private void InitShapeMacroNamedReferences(WorksheetShapeCollection shapes)
		{
			foreach (WorksheetShape shape in shapes)
			{
				WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
				if (group != null)
					this.InitShapeMacroNamedReferences(group.Shapes);

				if (shape.Obj != null &&
					shape.Obj.Macro != null)
				{
					Formula f = shape.Obj.Macro.GetFormula();
					if (f != null)
					{
						for (int i = 0; i < f.PostfixTokenList.Length; i++)
						{
							NameXToken token = f.PostfixTokenList[i] as NameXToken;
							if (token != null)
							{
								NamedReference nf = token.NamedReference as NamedReference;
								if (nf != null)
									this.Workbook.CurrentWorkbookReference.AddNamedReference(nf);
							}
						}
					}
				}
			}
		}
		#endregion //InitShapeMacroNamedReferences
		#region InitChartExNamedReferences

		/// <summary>
		/// Collects the distinct formulas behind explicitly set x values, explicitly set values,
		/// and names of every chart-ex series on the filtered sheets. Each formula is mapped to a
		/// hidden name: an existing hidden name for the formula is reused, and otherwise a new name
		/// is numbered after the highest one in use.
		/// </summary>
		private void InitChartExNamedReferences()
		{
			HashSet<Formula> hs = new HashSet<Formula>();

			var formulaReferences = new List<Formula>();
			var workbook = this.Workbook;

			int lastNumberUsed = -1;
			// We should also get a mapping of hidden references to formulas so that we don't rewrite hidden references that already exist
			// for the user.
			Dictionary<Formula, String> nameTable = WorkbookSaveManager.GetHiddenNamedReferenceTable(this.Workbook, out lastNumberUsed);
			// With existing names up to "_xlchart.v1.4", numbering starts at 5. With none, -1
			// becomes 0.
			lastNumberUsed++;

			//Get all of the formulas from the WorksheetSeries
			foreach (Sheet sheet in this.Sheets)
			{
				if (sheet.ShapesInternal != null)
				{
					sheet.ShapesInternal.EnumerateShapes(shape =>
					{
						WorksheetChart chart = shape as WorksheetChart;
						if (chart == null || !WorksheetChart.IsChartEx(chart.ChartType))
							return;

						foreach (Series item in chart.SeriesCollection)
						{
							SeriesValuesBase xValues = item.IsXValuesExplicitlySet ? item.XValues : null;
							SeriesValuesBase values = item.IsValuesExplicitlySet ? item.Values : null;
							SeriesName name = item.Name;

							// Convert formulas to named references
							if (!ReferenceEquals(xValues, null) && !ReferenceEquals(xValues._formula, null) && hs.Add((Formula)xValues._formula!))
								formulaReferences.Add((Formula)xValues._formula);

							if (!ReferenceEquals(values, null) && !ReferenceEquals(values._formula, null) && hs.Add((Formula)values._formula!))
								formulaReferences.Add((Formula)values._formula);

							if (!ReferenceEquals(name, null) && !ReferenceEquals(name._formula, null) && hs.Add((Formula)name._formula!))
								formulaReferences.Add((Formula)name._formula);
						}
					});
				}
			}

			NamedReferenceCollection curNames = this.Workbook.NamedReferences;
			var scope = this.Workbook;

			//Turn those formulas into hidden named references
			foreach (Formula f in formulaReferences)
			{
				String referenceName = null;

				// Reuse keeps the names the workbook already had for these formulas.
				if (nameTable.TryGetValue(f, out referenceName))
				{
					ChartExNamedReferenceMap[f] = referenceName;
				}
				else
				{
					NamedReferenceFormula newRef = new NamedReferenceFormula((SingleTargetFormula)f);

					referenceName = String.Format("{0}{1}", CHARTEX_NAMED_REF_PREFIX, lastNumberUsed);

					// If there is already a name with this name, the named reference we create below will conflict with it,
					// so it is removed from the hidden names first.
					NamedReference existingNamedReference = workbook.GetNormalNamedItem(referenceName, null) as NamedReference;
					if (existingNamedReference != null)
					{
						workbook.HiddenNamedReferences.Remove(existingNamedReference);
					}

					ChartExNamedReferenceMap[f] = referenceName;

					// The new name is scoped to the workbook and added to HiddenNamedReferences,
					// where InitNamedReferences picks it up afterwards.
					NamedReference hiddenNamedRef = new NamedReference(curNames, scope, true);
					hiddenNamedRef.Name = referenceName;
					hiddenNamedRef.FormulaInternal = newRef;


					//Hide the new named reference, add it to the workbooks collection, and increment the number of hidden references
					workbook.HiddenNamedReferences.Add(hiddenNamedRef);

					lastNumberUsed++;
				}
			}
		}
		#endregion //InitChartExNamedReferences

		#region InitShapes

		/// <summary>
		/// Shape ids start at 1024, and each sheet's range starts at the next multiple of 1024. For
		/// example, sheet one uses 1024 for the patriarch and 1025–1027 for three shapes, leaving
		/// 1028, so sheet two starts at 2048. The obj id counter is seeded through
		/// Workbook.GetNextObjId.
		/// </summary>
		private void InitShapes()
		{
			uint nextShapeId = 1024;

			ushort nextObjId = 65535;
			this.Workbook.GetNextObjId(ref nextObjId);

			foreach (Sheet sheet in this.Sheets)
			{
				nextShapeId = (uint)Utilities.RoundUpToMultiple((int)nextShapeId, 1024);

				this.InitShapes(sheet, ref nextShapeId, ref nextObjId);
			}

			// After the last sheet this holds the value one above the last shape id handed out.
			this._maxShapeId = nextShapeId;
		}

		private void InitShapes(Sheet sheet, ref uint nextShapeId, ref ushort nextObjId)
		{
			SheetSerializationCache cache = GetSheetSerializationCache(sheet);
			// The patriarch counts as one shape and takes the sheet's first id.
			cache.NumberOfShapes = 1; // Patriarch
			cache.PatriarchShapeId = nextShapeId;
			nextShapeId++;

			// Non-comment shapes are always counted, but they receive ids only when the subclass
			// does not restrict ids to comment shapes. Comment shapes always receive ids.
			this.InitShapesHelper(cache, sheet.ShapesInternal, this.OnlyAssignShapeIdsToCommentShapes == false, ref nextShapeId, ref nextObjId);

            if (sheet.Type == SheetType.Worksheet)
                InitShapesHelper(cache, ((WorksheetSerializationCache)cache).CommentShapes, true, ref nextShapeId, ref nextObjId);

			// In the example above, sheet one's MaxAssignedShapeId is 1027.
			cache.MaxAssignedShapeId = nextShapeId - 1;
		}

		/// <summary>
		/// Each shape is resolved first. A shape that resolves to null is skipped entirely.
		/// Otherwise its resolved form is recorded, counted, given ids if asked, and searched for
		/// children when it is a group.
		/// </summary>
		private void InitShapesHelper(SheetSerializationCache cache, IEnumerable<WorksheetShape> shapes, bool shouldAssignIds, ref uint nextShapeId, ref ushort nextObjId)
		{
			foreach (WorksheetShape shape in shapes)
			{
				WorksheetShape shapeToInit = shape;
				this.PrepareShapeForSerialization(ref shapeToInit);

				if (shapeToInit != null)
				{
					// The map is keyed by the shape as stored in the collection, so writers can
					// look up what to write in its place.
					this._resolvedShapeMap[shape] = shapeToInit;

					this._workbookHasShapes = true;

					if (shapeToInit is WorksheetChart)
						this._workbookHasCharts = true;

					cache.NumberOfShapes++;

					if (shouldAssignIds)
					{
						shapeToInit.ShapeId = nextShapeId;
						nextShapeId++;

						// assign an obj id as well
						this.AssignObjId(shapeToInit, ref nextObjId);
					}
					WorksheetShapeGroupBase group = shapeToInit as WorksheetShapeGroupBase;
					if (group != null)
						this.InitShapesHelper(cache, group.Shapes, shouldAssignIds, ref nextShapeId, ref nextObjId);
				}
			}
		}

		#endregion //InitShapes

		#region InitStrings

		private void InitStrings()
		{
			var adaptor = Tuple.Create(this, (IWorkbookFontDefaultsResolver)null);
			foreach (var stringElement in this.Workbook.SharedStringTable)
			{
				// Registers the fonts of formatted strings with no defaults resolver.
				stringElement.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(InitSerializationCacheHelper.Instance, adaptor);
				
				// now increment the total references by the actual ref count
				this._totalStringsUsedInDocument += (uint)stringElement.ReferenceCount;
			}
		}
		#endregion //InitStrings

		#region InitSheet

		private void InitSheet(Sheet sheet)
		{
			// Only worksheets and chartsheets get a serialization cache.
			if (sheet.Type == SheetType.Worksheet)
				this.InitWorksheet((Worksheet)sheet);
			else if (sheet.Type == SheetType.Chartsheet)
				this.InitChartsheet((Chartsheet)sheet);
		}

		#endregion //InitSheet

		#region InitChartsheet

		private void InitChartsheet(Chartsheet sheet)
		{
			this.InitImagesFromShapes(sheet.ShapesInternal);

			// A chartsheet gets a plain cache, which is why GetSerializationCache(Worksheet)
			// cannot be used for it.
			SheetSerializationCache cache = new SheetSerializationCache();
			this._sheetSerializationCaches[sheet] = cache;

            foreach (WorksheetShape shape in sheet.ShapesInternal)
            {
				// Visiting each shape registers fonts from charts, text shapes and groups.
				shape.Accept<WorkbookSaveManager, bool>(InitSerializationCacheHelper.Instance, this);
            }
        }
		#endregion //InitChartsheet

		#region InitWorksheet

		/// <summary>
		/// Builds the worksheet's cache. It finds the written column and row bounds and the row
		/// block count, chooses a default hidden state for rows and writes it back to the
		/// worksheet. It then gathers comment shapes, tables, sort condition dxfs and custom view
		/// filter dxfs before calling the conditional formatting and sparkline hooks.
		/// </summary>
		private void InitWorksheet(Worksheet worksheet)
		{
			worksheet.CleanCachedRegions();

			this.InitImagesFromShapes(worksheet.Shapes);

			ushort? firstColumn = null;
			ushort? firstCellInUndefinedTail = null;

			uint? firstRowIndex = null;
			uint? firstRowInUndefinedTail = null;

			byte maxColumnOutlineLevel = 0;
			byte maxRowOutlineLevel = 0;

			WorksheetColumnBlock previousColumn = null;

            //Iterate over all of the column block and determine the first colum and first undefined format block
			foreach (WorksheetColumnBlock curColumnBlock in worksheet.ColumnBlocks)
			{
				if (this.InitWorksheetColumnBlock(worksheet, curColumnBlock, previousColumn))
				{
					maxColumnOutlineLevel = Math.Max(curColumnBlock.OutlineLevel, maxColumnOutlineLevel);

					if (!firstColumn.HasValue)
						firstColumn = (ushort)curColumnBlock.FirstColumnIndex;

					// After the loop this is one past the last column of the last block that will
					// be written.
					firstCellInUndefinedTail = (ushort)(curColumnBlock.LastColumnIndex + 1);
				}

				previousColumn = curColumnBlock;
			}

			int rowsFilteredOutAtBeginning = 0;
			int rowsFilteredOutAtEnd = 0;

			int totalRowCount = this._saveFilter.GetMaxRowCount(worksheet);
			int allocatedRowCount = this._saveFilter.GetAllocatedRowCount(worksheet);

			// Unallocated rows are counted in the hidden tally when the sheet's default is hidden,
			// and in the visible tally otherwise. For example, 100 rows with 10 allocated and a
			// visible default give 90 visible.
			if (worksheet.DefaultRowHidden)
			{
				rowsFilteredOutAtBeginning = totalRowCount - allocatedRowCount;
			}
			else
			{
				rowsFilteredOutAtEnd = totalRowCount - allocatedRowCount;
			}




            //Iterate over all of the rows and determine the first row and the first row with an undefined format
			int lastRowIndex = -1;
			int generatedRowBlockCount = 0;
			WorksheetRow previousRow = null;
			// Despite their names, the two tallies count empty hidden rows and empty visible rows,
			// whatever their position.
			foreach(WorksheetRow row in this.GetRowsToSave(worksheet, false))
			{
				WorksheetRowSerializationCache rowCache = this.InitWorksheetRow(row, previousRow, worksheet.DefaultRowHidden);
				if (rowCache.HasData)
				{
					if (lastRowIndex < 0)
						lastRowIndex = row.Index;

					// Microsoft Excel restricts Row Blocks (defining adjacent cells) to be 32 rows long and also to start at 32 rows aligned boundaries.
					if (row.Index - lastRowIndex > 31)
					{
						generatedRowBlockCount++;
						lastRowIndex = row.Index;
					}
				}
				else if (row.Hidden)
				{
					rowsFilteredOutAtBeginning++;
				}
				else
				{
					rowsFilteredOutAtEnd++;
				}

				previousRow = row;
			}

			if (lastRowIndex >= 0)
				generatedRowBlockCount++;


			// With the default filter, rows default to hidden when empty hidden rows outnumber
			// empty visible ones; 95 against 5 gives hidden. Any other filter keeps the
			// worksheet's setting.
			bool useDefaultRowHidden = _saveFilter == DefaultWorkbookSaveFilter.Instance ?
				rowsFilteredOutAtEnd < rowsFilteredOutAtBeginning :
				worksheet.DefaultRowHidden;

			// When the default flips, the filter is asked to allocate rows, so that rows differing
			// from the new default can be written.
			bool forceRowAllocation = worksheet.DefaultRowHidden != useDefaultRowHidden;

			foreach (WorksheetRow row in GetRowsToSave(worksheet, forceRowAllocation))
			{
				WorksheetRowSerializationCache rowCache;
				this._rowSerializationCaches.TryGetValue(row, out rowCache);

				// A row whose hidden state differs from the chosen default gets a data-bearing
				// cache, even when empty, so that its state is written.
				if (row.Hidden != useDefaultRowHidden)
				{
					if (rowCache == null || rowCache.HasData == false)
					{
						rowCache = new WorksheetRowSerializationCache(true, false, 0, 0);
						_rowSerializationCaches[row] = rowCache;
					}
				}

				if (rowCache == null || rowCache.HasData == false)
					continue;

				maxRowOutlineLevel = Math.Max(row.OutlineLevelInternal, maxRowOutlineLevel);

				if (!firstRowIndex.HasValue)
					firstRowIndex = (uint)row.Index;

				firstRowInUndefinedTail = (uint)(row.Index + 1);

				// Column bounds widen over rows: the smallest first cell, and the largest
				// one-past-last cell.
				if (firstColumn == null || rowCache.FirstCell < firstColumn)
					firstColumn = rowCache.FirstCell;

				if (firstCellInUndefinedTail == null || rowCache.FirstCellInUndefinedTail > firstCellInUndefinedTail)
					firstCellInUndefinedTail = rowCache.FirstCellInUndefinedTail;
			}

			// The chosen default is stored on the worksheet itself.
			worksheet.DefaultRowHidden = useDefaultRowHidden;

			// Each bound becomes 0 when no column or row contributed to it.
			WorksheetSerializationCache cache = new WorksheetSerializationCache(
				firstColumn.GetValueOrDefault(),
				firstCellInUndefinedTail.GetValueOrDefault(),
				firstRowIndex.GetValueOrDefault(),
				firstRowInUndefinedTail.GetValueOrDefault(),
				maxColumnOutlineLevel,
				maxRowOutlineLevel,
				generatedRowBlockCount);
			this._sheetSerializationCaches[worksheet] = cache;

            if (worksheet.HasCellOwnedComments)
            {
                this._workbookHasShapes = true;            

				// Comment shapes kept here receive shape ids in InitShapes and are visited now for
				// fonts, with each comment as its font defaults resolver.
				cache.CommentShapes.AddRange(worksheet.CellOwnedComments.Values);

				foreach (var item in cache.CommentShapes)
					item.Accept<WorkbookSaveManager, bool>(InitSerializationCacheHelper.Instance, this);
            }

			foreach (var item in worksheet.Shapes)
				item.Accept<WorkbookSaveManager, bool>(InitSerializationCacheHelper.Instance, this);

			Utilities.ForEach(worksheet.Tables, this.InitWorksheetTable);

			if (worksheet.FilterSettings.Region != null)
			{
				this.InitFilterColorSortConditions(worksheet.FilterSettings, cache);
			}

			if (worksheet.SortSettings.Region != null)
			{
				// Sort condition dxfs are keyed by condition index. Fill dxfs here are not marked
				// as being for a fill or sort condition, while font dxfs are.
				ColorSortConditionVisitorProxy<int> proxy = new ColorSortConditionVisitorProxy<int>(this, false, true, cache.WorksheetSortConditionDxfIds);
				foreach(var scKvp in worksheet.SortSettings.SortConditions)
				{
					IColorSortCondition cc = scKvp.Value as IColorSortCondition;

					if (cc != null)
						cc.Accept<int, bool>(proxy, scKvp.Key.Index);
				}
			}

			Workbook wb = worksheet.Workbook;
			// Filter sort conditions from every custom view go into the same dictionary as the
			// worksheet's own. A later entry with the same index replaces the stored id, and the
			// earlier dxf stays in Dxfs.
			for (int i = 0; i < wb.CustomViews.Count; i++)
			{
				CustomView curView = wb.CustomViews[i];
				var settings = curView.GetFilterSettings(worksheet, false);
				if (settings != null && settings.Region != null)
				{
					this.InitFilterColorSortConditions(settings, cache);
				}
			}

			this.InitializeConditionalFormatting(worksheet);
			this.InitializeSparklineGroups(worksheet);
		}

		private void InitFilterColorSortConditions(WorksheetFilterSettings filterSettings, WorksheetSerializationCache worksheetCache)
		{
			ColorSortConditionVisitorProxy<short> proxy = new ColorSortConditionVisitorProxy<short>(this, false, true, worksheetCache.WorksheetFilterSortConditionDxfIds);
			foreach (var scKvp in filterSettings.SortSettings.SortConditions)
			{
				IColorSortCondition cc = scKvp.Value as IColorSortCondition;

				if (cc != null)
					cc.Accept<short, bool>(proxy, (short)scKvp.Key.Index);
			}
		}

		#endregion //InitWorksheet

		#region InitWorksheetCell

		/// <summary>
		/// Only StringBuilder cell values are handled. The first time a builder instance is seen,
		/// an equal string in the workbook table gives that string's index. Otherwise the text is
		/// appended to the supplemental table, with its fonts registered against the cell's format.
		/// Every occurrence counts toward the total of strings used.
		/// </summary>
		private void InitWorksheetCell(WorksheetRow row, CellDataContext cellDataContext)
		{
			Worksheet worksheet = row.Worksheet;
			Workbook workbook = this.Workbook;

            if (cellDataContext.HasValue && cellDataContext.CellBlock != null)
            {
                System.Text.StringBuilder stringBuilder = cellDataContext.CellBlock.GetCellValueIfStringBuilder(row, cellDataContext.ColumnIndex, cellDataContext.DataType, cellDataContext.CellValue);

                // Determine if the stringExtra represents a string builder and add it to shared string table
                if (stringBuilder != null)
                {
                    if (false == _stringBuilderToSharedStringIndexMap.ContainsKey(stringBuilder))
                    {
                        StringElement stringElement = new StringElement(stringBuilder.ToString());

                        StringElement ssStringElement = workbook.SharedStringTable.Find(stringElement);
                        // Do we already contain this string -> then notify the SharedStringTable
                        int ssIndex = 0;
                        if (ssStringElement != null)
                        {
                            ssIndex = workbook.SharedStringTable.FindStringIndex(ssStringElement);
                        }
                        else
                        {
                            // The index is taken before the add. With 10 workbook strings and 2
                            // supplemental ones, the new string gets 12.
                            ssIndex = this.TotalSharedStringCount;
                            stringElement.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(InitSerializationCacheHelper.Instance, Tuple.Create(this, (IWorkbookFontDefaultsResolver)cellDataContext.CellFormatData));
                            _supplementalSharedStringTable.Add(stringElement);
                        }

                        // Update a cache for this string builder to be its index into the SharedStringTable
                        // We use it to write out the correct sst index during serialization
                        _stringBuilderToSharedStringIndexMap[stringBuilder] = ssIndex;
                    }
                    this._totalStringsUsedInDocument++;
                }
            }
		}
		#endregion //InitWorksheetCell

		#region InitWorksheetColumnBlock
		/// <returns>True will be returned if this is a column block that needs to be serialized.</returns>
		private bool InitWorksheetColumnBlock(Worksheet worksheet, WorksheetColumnBlock columnBlock, WorksheetColumnBlock previousColumn)
		{
			int outlineLevelNextColumn = 0;
			bool hiddenNextColumn = false;

			if (worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumnsResolved)
			{
				if(previousColumn != null)
				{
					outlineLevelNextColumn = previousColumn.OutlineLevel;
					hiddenNextColumn = previousColumn.Hidden;
				}
			}
			else
			{
				short followingColumnIndex = (short)(columnBlock.LastColumnIndex + 1);

				// The following column is only looked up when it is inside the sheet's column
				// range.
				if (followingColumnIndex < worksheet.Columns.MaxCount)
				{
					WorksheetColumnBlock followingColumnBlock = worksheet.GetColumnBlock(followingColumnIndex);

					if (followingColumnBlock != null)
					{
						outlineLevelNextColumn = followingColumnBlock.OutlineLevel;
						hiddenNextColumn = followingColumnBlock.Hidden;
					}
				}
			}

			bool hasCollapseIndicator =
				  hiddenNextColumn &&
				  columnBlock.OutlineLevel < outlineLevelNextColumn;

			if (hasCollapseIndicator)
				this._columnBlocksWithCollapseIndicators.Add(columnBlock);

			// We still need to serialize columns that only have a formating.
			return hasCollapseIndicator || columnBlock.OutlineLevel != 0 || columnBlock.Width >= 0 || !columnBlock.CellFormat.IsEmpty;
		}
		#endregion //InitWorksheetColumnBlock

		#region InitWorksheetRow

		/// <summary>
		/// Works like the column check but for rows. With indicators below groups, only a previous
		/// row directly above counts as the neighbour; any other case keeps outline 0, so no
		/// indicator. Otherwise the next row is used if it was created. Each data cell is
		/// initialized, and the first and one-past-last columns are recorded, so cells in columns 2
		/// and 7 give 2 and 8.
		/// </summary>
		private WorksheetRowSerializationCache InitWorksheetRow(WorksheetRow row, WorksheetRow previousRow, bool defaultRowHidden)
		{
			bool hasSerializableData = false;

			ushort? firstCell = null;
			ushort? firstCellAfterLastUndefinedDefinedCell = null;

			int outlineLevelFollowingRow = 0;
			bool hiddenFollowingRow = defaultRowHidden;

			if (row.Worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRowsResolved)
			{
				if (previousRow != null && previousRow.Index + 1 == row.Index)
				{
					outlineLevelFollowingRow = previousRow.OutlineLevel;
					hiddenFollowingRow = previousRow.Hidden;
				}
			}
			else
			{
				WorksheetRow nextRow = row.Worksheet.Rows.GetIfCreated(row.Index + 1);

				if (nextRow != null)
				{
					outlineLevelFollowingRow = nextRow.OutlineLevel;
					hiddenFollowingRow = nextRow.Hidden;
				}
			}

			bool hasCollapseIndicator = hiddenFollowingRow && row.OutlineLevel < outlineLevelFollowingRow;

			WorksheetCellFormatData rowFormatting = row.HasCellFormat
				? row.CellFormatInternal.Element
				: this.Workbook.CellFormats.DefaultElement;

			foreach (CellDataContext cellDataContext in row.GetCellsWithData(0, int.MaxValue, true))
			{
				this.InitWorksheetCell(row, cellDataContext);
				hasSerializableData = true;
				if (firstCell == null)
					firstCell = (ushort)cellDataContext.ColumnIndex;
				firstCellAfterLastUndefinedDefinedCell = (ushort)(cellDataContext.ColumnIndex + 1);
			}

			if (!hasSerializableData)
				hasSerializableData = hasCollapseIndicator || row.HasDataIgnoreHidden || row.HasThickBottom || row.HasThickTop;

			WorksheetRowSerializationCache cache = new WorksheetRowSerializationCache(hasSerializableData, hasCollapseIndicator, firstCell.GetValueOrDefault(), firstCellAfterLastUndefinedDefinedCell.GetValueOrDefault());
			// Rows without data are returned but not stored, so GetSerializationCache returns null
			// for them.
			if (hasSerializableData)
				this._rowSerializationCaches[row] = cache;
			return cache;
		}
		#endregion //InitWorksheetRow

		#region InitWorksheetTable
		private void InitWorksheetTable(WorksheetTable table)
		{
			Utilities.ForEach(table.Columns, this.InitWorksheetTableColumn);

		}

		private void InitWorksheetTableColumn(WorksheetTableColumn column)
		{
			// Only color sort conditions produce a dxf; other sort conditions leave no entry.
			IColorSortCondition cc = column.SortCondition as IColorSortCondition;

			if (cc != null)
				cc.Accept<WorksheetTableColumn, bool>(this._tableColumnColorSortVisitor, column);

		}
		#endregion //InitWorksheetTable

		#region InitWorksheetTableStyle
		/// <summary>
		/// Every area that has a format gets a dxf, in the order GetFormatProxies yields them. Each
		/// stripe area whose width or height differs from 1 also ends up with an entry, an empty
		/// dxf when no format was set.
		/// </summary>
		private void InitWorksheetTableStyle(WorksheetTableStyle tableStyle)
		{
			SortedList<WorksheetTableStyleArea, uint> tableDxfIds = this.GetTableStyleDxfIds(tableStyle);

			foreach (WorksheetTableAreaFormatProxy<WorksheetTableStyleArea> areaFormatProxy in tableStyle.AreaFormats.GetFormatProxies())
			{
				tableDxfIds.Add(areaFormatProxy.Area, this.AddDxf(areaFormatProxy.Element));
			}

			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.ColumnStripeWidth != 1, WorksheetTableStyleArea.ColumnStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.AlternateColumnStripeWidth != 1, WorksheetTableStyleArea.AlternateColumnStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.RowStripeHeight != 1, WorksheetTableStyleArea.RowStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.AlternateRowStripeHeight != 1, WorksheetTableStyleArea.AlternateRowStripe);
		}

		private void InitWorksheetTableStyleHelper(WorksheetTableStyle tableStyle, bool forceWrite, WorksheetTableStyleArea area)
		{
			SortedList<WorksheetTableStyleArea, uint> tableDxfIds = this.GetTableStyleDxfIds(tableStyle);

			// An area that already has a dxf from its format is left as it is.
			if (forceWrite && !tableDxfIds.ContainsKey(area))
			{
				WorksheetCellFormatData dxfFormat = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

				tableDxfIds.Add(area, this.AddDxf(dxfFormat));
			}
		}
		#endregion //InitWorksheetTableStyle

		#endregion //Private

		#endregion //Methods

		#region Properties

		#region Public

		#region IgnoreOpenPassword
		internal bool IgnoreOpenPassword
		{
			get { return _ignoreOpenPassword; }
		}
		#endregion //IgnoreOpenPassword

		#region MaxShapeId
		/// <summary>
		/// Returns the maximum shape id being used in the document. The next available shape unique id can be determined by incrementing this value by one.
		/// </summary>
		public UInt32 MaxShapeId
		{
			// This is the value InitShapes leaves after the last sheet, one above the last id it
			// assigned.
			get { return this._maxShapeId; }
		}
		#endregion //MaxShapeId

		#region StringBuilderToSharedStringIndexMap
		public Dictionary<System.Text.StringBuilder, int> StringBuilderToSharedStringIndexMap
		{
			// Filled during InitWorksheetCell; writers look up a builder here to get its shared
			// string index.
			get { return this._stringBuilderToSharedStringIndexMap; }
		}
		#endregion //StringBuilderToSharedStringIndexMap

		#region StyleFormatXfIds

		public Dictionary<WorkbookStyle, ushort> StyleFormatXfIds
		{
			get { return this._styleFormatXfIds; }
		}
		#endregion //StyleFormatXfIds

		#region TotalSharedStringCount

		public int TotalSharedStringCount
		{
			get
			{
				// Counts the workbook table plus the supplemental strings, which is also the index
				// the next supplemental string receives.
				return this.Workbook.SharedStringTable.Count + this._supplementalSharedStringTable.Count;
			}
		}

		#endregion //TotalSharedStringCount

		#region TotalStringsUsedInDocument

		public uint TotalStringsUsedInDocument
		{
			get
			{
				return this._totalStringsUsedInDocument;
			}
		}
		#endregion //TotalStringsUsedInDocument

		#region Sheets

		public IList<Sheet> Sheets
		{
			// The filtered sheet list fixed in the constructor; every Init step iterates it.
			get { return this._sheets; }
		}
		#endregion //Sheets

		#region WorkbookHasShapes

		protected bool WorkbookHasShapes
		{
			get
			{
				return _workbookHasShapes;
			}
		}
		#endregion //WorkbookHasShapes

		#endregion //Public

		#region Protected

		#region OnlyAssignShapeIdsToCommentShapes

		/// <summary>
		/// When true, only cell comment shapes get shape and obj ids, while the other shapes are
		/// still counted in NumberOfShapes.
		/// </summary>
		protected abstract bool OnlyAssignShapeIdsToCommentShapes { get; }
		#endregion //OnlyAssignShapeIdsToCommentShapes
		#endregion //Protected

		#endregion //Properties

		#region Structs

		/// <summary>
		/// Formula token visitor used by InitReferences. It adds every workbook and worksheet
		/// reference a formula touches to the save manager's lists, and it replaces each name
		/// token's target with the name found by name and scope.
		/// </summary>
		private class InitSerializationCacheFormulaHelper : FormulaTokenVisitor
		{
			#region Member Variables

			/// <summary>
			/// Because the field is ThreadStatic, each thread reuses its own instance, and
			/// Initialize rebinds it per formula.
			/// </summary>
			[ThreadStatic]
			private static InitSerializationCacheFormulaHelper _instance;

			private WorkbookSaveManager _saveManager;

			#endregion //Member Variables

			#region Constructor
			private InitSerializationCacheFormulaHelper()
			{

			}
			#endregion //Constructor

			#region Base class overrides
			public override void Reset()
			{
				// Clears the bound manager along with the base visitor state.
				_saveManager = null;
				base.Reset();
			}

			public override void VisitNameToken(NameToken token)
			{
				NamedReferenceBase namedReference = token.NamedReference;
				// The token is changed in place to point at the named reference returned by the
				// lookup, and it is then handled as a reference token.
				this.RetainNamedReference(ref namedReference);
				token.NamedReference = namedReference;
				this.VisitReferenceToken(token);
			}

			public override void VisitReferenceToken(ReferenceToken token)
			{
				RetainWorksheetReference(token.WorksheetReference);
			}

			// An .xls file saves a table reference to another sheet as a 3-D area of that sheet.
			public override void VisitStructuredTableReference(StructuredTableReference token)
			{
				RetainWorkbookReference(token.WorkbookReference);
				this.VisitReferenceToken(token);
				WorksheetRegion region = token.GetRegion(this.Context);
				// Only a region on a different sheet adds that sheet's worksheet reference, found
				// by index in the current workbook.
				if (region != null && region.Worksheet != this.Context.Worksheet)
					RetainWorksheetReference(_saveManager.Workbook.CurrentWorkbookReference.GetWorksheetReference(region.Worksheet.Index));
			}
			#endregion //Base class overrides

			#region Private Methods
			private void RetainNamedReference(ref NamedReferenceBase namedReferenceBase)
			{
				this.RetainWorkbookReference(namedReferenceBase.WorkbookReference);

				// A name without a workbook reference is looked up in the current workbook, and a
				// name without a scope is looked up in that book's workbook scope.
				WorkbookReferenceBase book = namedReferenceBase.WorkbookReference ?? _saveManager.Workbook.CurrentWorkbookReference;
				Object scope = namedReferenceBase.Scope ?? book.WorkbookScope; //Retrieve closest scope that is normal

				namedReferenceBase = book.GetNamedReference(namedReferenceBase.Name, scope, true);
			}

			private void RetainWorkbookReference(WorkbookReferenceBase workbookReference)
			{
				if (null == workbookReference)
					return;

				// The Contains check keeps each workbook reference in the list once.
				if (!_saveManager.WorkbookReferences.Contains(workbookReference))
					_saveManager.WorkbookReferences.Add(workbookReference);
			}
			private void RetainWorksheetReference(WorksheetReference worksheetReference)
			{
				if (null == worksheetReference)
					return;

				// The worksheet's workbook is retained first, so a worksheet reference never
				// appears without its workbook.
				this.RetainWorkbookReference(worksheetReference.WorkbookReference);
				if (!this._saveManager.WorksheetReferences.Contains(worksheetReference))
					this._saveManager.WorksheetReferences.Add(worksheetReference);
			}
			#endregion //Private Methods

			#region Static Methods
			public static InitSerializationCacheFormulaHelper Initialize(FormulaContext context, WorkbookSaveManager saveManager)
			{
				if (null == _instance)
					_instance = new InitSerializationCacheFormulaHelper();

				_instance._saveManager = saveManager;
				_instance.Context = context;
				return _instance;
			}
			#endregion //Static Methods
		}


		/// <summary>
		/// Stateless singleton visitor that registers fonts from string elements and shapes. String
		/// visits take the manager and a defaults resolver as a tuple; shape visits take the
		/// manager directly.
		/// </summary>
		private class InitSerializationCacheHelper : WorksheetShapeVisitor<WorkbookSaveManager, bool>, IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>
		{
			private InitSerializationCacheHelper()
			{
			}

			public static readonly InitSerializationCacheHelper Instance = new InitSerializationCacheHelper();

			bool IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>.VisitFormattedStringElement(
				FormattedStringElement value, Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver> argument)
			{
				// An unformatted string adds no fonts.
				if (!value.HasFormatting)
					return true;

				var workbookSaveManager = argument.Item1;
				var defaultsResolver = argument.Item2;

				foreach (var run in value.FormattingRuns)
				{
					// Runs without a font of their own are skipped.
					if (run.HasFont)
						workbookSaveManager.AddFont(run.GetFontInternal(workbookSaveManager.Workbook), defaultsResolver);
				}

				return true;
			}

			bool IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>.VisitStringElement(
				StringElement value, Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver> argument)
			{
				return true;
			}

			public override bool VisitWorksheetCellComment(WorksheetCellComment value, WorkbookSaveManager saveManager)
			{
				if (null != value.Text)
					value.Text.Element.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(this, Tuple.Create(saveManager, (IWorkbookFontDefaultsResolver)value));

				return true;
			}

			public override bool VisitWorksheetChart(WorksheetChart value, WorkbookSaveManager saveManager)
			{
				if (value.FontXInfos != null)
				{
					foreach (var fontXInfo in value.FontXInfos)
					{
						// Chart fonts go straight into Fonts, without a _fontIndexHash entry or
						// SaveIndex, and only when not already in the list.
						if (fontXInfo.WorkbookFont != null && !saveManager.Fonts.Contains(fontXInfo.WorkbookFont))
							saveManager.Fonts.Add(fontXInfo.WorkbookFont);
					}
				}
				return true;
			}

			public override bool VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, WorkbookSaveManager saveManager)
			{
				foreach (var groupedShape in value.Shapes)
				{
					// Each grouped shape is visited in turn, so fonts in nested groups are found
					// too.
					groupedShape.Accept<WorkbookSaveManager, bool>(this, saveManager);
				}

				return true;
			}

			public override bool VisitWorksheetShapeWithText(WorksheetShapeWithText value, WorkbookSaveManager saveManager)
			{
				if (value.Text != null)
					saveManager.InitFormattedText(value.Text, value);

				return true;
			}
		}

		/// <summary>
		/// Turns a color sort condition into a new dxf. The dxf is added through AddDxf, and its id
		/// is stored under the given key, replacing any earlier id for that key. The two flags set
		/// IsForFillOrSortCondition separately for fill and font conditions.
		/// </summary>
		private class ColorSortConditionVisitorProxy<TArg> : IColorSortConditionVisitor<TArg, bool>
		{
			readonly WorkbookSaveManager _saveManager;
			readonly bool _Fill_IsForFillOrSort;
			readonly bool _Font_IsForFillOrSort;
			readonly Dictionary<TArg, uint> _collection;

			internal ColorSortConditionVisitorProxy(WorkbookSaveManager saveManager, bool fill_IsForFillOrSort, bool font_IsForFillOrSort, Dictionary<TArg, uint> collection)
			{
				this._saveManager = saveManager;
				this._Fill_IsForFillOrSort = fill_IsForFillOrSort;
				this._Font_IsForFillOrSort = font_IsForFillOrSort;
				this._collection = collection;
			}

			private WorksheetCellFormatData CreateDxf(bool isForFillOrSort, TArg arg)
			{
				WorksheetCellFormatData dxf = this._saveManager.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
				dxf.IsForFillOrSortCondition = isForFillOrSort;
				// The dxf is added before the caller sets its fill or font color.
				this._collection[arg] = this._saveManager.AddDxf(dxf);
				return dxf;
			}

			#region IColorSortConditionVisitor<TArg,bool> Members

			public bool VisitFillSortCondition(FillSortCondition value, TArg arg)
			{
				this.CreateDxf(this._Fill_IsForFillOrSort, arg).Fill = value.Fill;
				return true;
			}

			public bool VisitFontColorSortCondition(FontColorSortCondition value, TArg arg)
			{
				// Only the font color is set; every other font value is left unset in the dxf.
				this.CreateDxf(this._Font_IsForFillOrSort, arg).Font.ColorInfo = value.FontColorInfo;
				return true;
			}
			#endregion
		}
		#endregion //Structs
	}
	#endregion //WorkbookSaveManager Class
}
