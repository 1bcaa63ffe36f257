/*
 * Adds the worksheet-only print settings to the page setup kept by PrintOptionsBase: centering,
 * fit-to-pages limits, scaling, page order, repeated titles, print areas and manual page breaks.
 * The base constructor calls the virtual ResetCore, so the override here has set every default by
 * the time construction ends. The print-area and page-break collections are created lazily by
 * their getters, and reset empties them without replacing them. InitializeFrom copies another
 * options object and adds its print areas back one by one through Add. For saving, the two
 * Update...NamedReference methods turn print areas and repeated titles into one comma-joined A1
 * formula, held in a NamedReference that is created the first time one is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How a worksheet is printed: the page setup plus print areas, titles, breaks, scaling and
	/// what is printed with the cells.
	/// </summary>
	public class PrintOptions : PrintOptionsBase
	{
		/// <summary>
		/// The scaling factor ResetCore restores; ShouldSerializePageSetupInfo treats any other
		/// value as a change that must be written.
		/// </summary>
		internal const int DefaultScalingFactor = 100;

		/// <summary>
		/// Stays null until PrintAreas is first read; HasPrintAreas treats null the same as an
		/// empty collection.
		/// </summary>
		private PrintAreasCollection _printAreas;
		/// <summary>
		/// Created lazily by the getters below; while null, the Has...PageBreaks checks report no
		/// breaks.
		/// </summary>
		private HorizontalPageBreakCollection _horizontalPageBreaks;
		private VerticalPageBreakCollection _verticalPageBreaks;
		/// <summary>
		/// Kept within 10..400 by SetScalingFactor; ResetCore and InitializeFrom write the field
		/// directly.
		/// </summary>
		private int _scalingFactor;
		private PageOrder _pageOrder;

		/// <summary>
		/// The base constructor runs ResetCore, which dispatches to the override in this class, so
		/// every default is in place when this empty body runs.
		/// </summary>
		internal PrintOptions(Worksheet worksheet, bool isOwnedByCustomView)
			: base(worksheet, isOwnedByCustomView)
		{
		}

		#region Properties

		internal Worksheet Worksheet
		{
			// The cast holds because the constructor only accepts a Worksheet as the sheet it
			// hands to the base.
			get { return (Worksheet)this.Sheet; }
		}

		public bool CenterHorizontally { get; set; }
		public bool CenterVertically { get; set; }
		public int MaxPagesHorizontally { get; set; }
		public int MaxPagesVertically { get; set; }
		public bool PrintGridlines { get; set; }
		public bool PrintRowAndColumnHeaders { get; set; }
		public ScalingType ScalingType { get; set; }

		/// <summary>The rows printed at the top of every page, or null.</summary>
		public RepeatTitleRange RowsToRepeatAtTop { get; set; }

		/// <summary>The columns printed at the left of every page, or null.</summary>
		public RepeatTitleRange ColumnsToRepeatAtLeft { get; set; }

		/// <summary>The zoom of the printout in percent, 10 to 400.</summary>
		public int ScalingFactor
		{
			get { return _scalingFactor; }
			// Public assignments validate, so a value outside 10..400 throws here instead of being
			// clamped.
			set { this.SetScalingFactor(value, true); }
		}

		public PageOrder PageOrder
		{
			get { return _pageOrder; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_pageOrder = value;
			}
		}

		/// <summary>The regions printed; none prints the used cells.</summary>
		public PrintAreasCollection PrintAreas
		{
			get
			{
				// Creating the collection on first use means options that never touch print areas
				// keep the field null.
				if (_printAreas == null)
					_printAreas = new PrintAreasCollection(this);
				return _printAreas;
			}
		}

		internal bool HasPrintAreas
		{
			// Reads the field rather than the property, so asking does not create an empty
			// collection.
			get { return _printAreas != null && _printAreas.Count > 0; }
		}

		public HorizontalPageBreakCollection HorizontalPageBreaks
		{
			get
			{
				if (_horizontalPageBreaks == null)
					_horizontalPageBreaks = new HorizontalPageBreakCollection();
				return _horizontalPageBreaks;
			}
		}

		public VerticalPageBreakCollection VerticalPageBreaks
		{
			get
			{
				if (_verticalPageBreaks == null)
					_verticalPageBreaks = new VerticalPageBreakCollection();
				return _verticalPageBreaks;
			}
		}

		internal bool HasHorizontalPageBreaks
		{
			// Like HasPrintAreas, this reads the field, so checking does not create the
			// collection.
			get { return _horizontalPageBreaks != null && _horizontalPageBreaks.Count > 0; }
		}

		internal bool HasVerticalPageBreaks
		{
			get { return _verticalPageBreaks != null && _verticalPageBreaks.Count > 0; }
		}

		#endregion // Properties

		#region Methods

		// validate is false for values read from files, which are kept within the limits.
		internal void SetScalingFactor(int value, bool validate)
		{
			// Both bounds are inclusive: 10 and 400 are accepted, while 9 and 401 are not.
			if (value < 10 || 400 < value)
			{
				if (validate)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_ScalingFactor"));
				// Without validation the value is clamped instead, e.g. 500 is stored as 400 and 5
				// as 10.
				value = Math.Max(10, Math.Min(400, value));
			}
			_scalingFactor = value;
		}

		protected override void ResetCore()
		{
			// The base page-setup defaults are restored first; the lines below then reset the
			// worksheet-only settings.
			base.ResetCore();
			this.CenterHorizontally = false;
			this.CenterVertically = false;
			this.MaxPagesHorizontally = 1;
			this.MaxPagesVertically = 1;
			this.PrintGridlines = false;
			this.PrintRowAndColumnHeaders = false;
			this.ScalingType = ScalingType.UseScalingFactor;
			this.RowsToRepeatAtTop = null;
			this.ColumnsToRepeatAtLeft = null;
			_scalingFactor = DefaultScalingFactor;
			_pageOrder = PageOrder.DownThenOver;
			// Existing collections are emptied rather than replaced, so any reference a caller
			// already holds stays attached to these options.
			if (_printAreas != null)
				_printAreas.Clear();
			if (_horizontalPageBreaks != null)
				_horizontalPageBreaks.Clear();
			if (_verticalPageBreaks != null)
				_verticalPageBreaks.Clear();
		}

		internal override void InitializeFrom(PrintOptionsBase source)
		{
			base.InitializeFrom(source);

			// A source that is only a PrintOptionsBase supplies page-setup values alone, and the
			// worksheet settings here keep their current values.
			PrintOptions other = source as PrintOptions;
			if (other == null)
				return;

			this.CenterHorizontally = other.CenterHorizontally;
			this.CenterVertically = other.CenterVertically;
			this.MaxPagesHorizontally = other.MaxPagesHorizontally;
			this.MaxPagesVertically = other.MaxPagesVertically;
			this.PrintGridlines = other.PrintGridlines;
			this.PrintRowAndColumnHeaders = other.PrintRowAndColumnHeaders;
			this.ScalingType = other.ScalingType;
			this.RowsToRepeatAtTop = other.RowsToRepeatAtTop;
			this.ColumnsToRepeatAtLeft = other.ColumnsToRepeatAtLeft;
			_scalingFactor = other._scalingFactor;
			_pageOrder = other._pageOrder;

			// The getter creates the collection if needed, and it is cleared so that only the
			// source's regions remain; each region is then passed through Add.
			this.PrintAreas.Clear();
			if (other._printAreas != null)
			{
				foreach (WorksheetRegion region in other._printAreas)
					this.PrintAreas.Add(region);
			}
			// The collection's InitializeFrom replaces its contents with the source's break
			// objects, so both collections then hold the same PageBreak instances.
			if (other._horizontalPageBreaks != null)
				this.HorizontalPageBreaks.InitializeFrom(other._horizontalPageBreaks);
			if (other._verticalPageBreaks != null)
				this.VerticalPageBreaks.InitializeFrom(other._verticalPageBreaks);
		}

		internal override bool ShouldSerializePageSetupInfo()
		{
			// Extends the base check: a scaling factor other than 100, OverThenDown page order or
			// FitToPages scaling each force the page setup to be written.
			return base.ShouldSerializePageSetupInfo() || _scalingFactor != DefaultScalingFactor || _pageOrder != PageOrder.DownThenOver ||
				this.ScalingType != ScalingType.UseScalingFactor;
		}

		// Makes (or updates) the name holding the print areas, e.g. "Sheet1!$A$1:$C$5,Sheet1!$E$1:$F$2".
		internal void UpdatePrintAreasNamedReference(Workbook workbook, string name, bool isVisible, ref NamedReference namedReference, out bool usesAmpersands)
		{
			// One formula part per print area; with no print areas the list stays empty, and
			// UpdateNamedReference then leaves the name untouched.
			List<string> parts = new List<string>();
			if (_printAreas != null)
			{
				foreach (WorksheetRegion region in _printAreas)
					parts.Add(region.ToString(CellReferenceMode.A1, true, false, false));
			}
			this.UpdateNamedReference(workbook, name, isVisible, parts, ref namedReference, out usesAmpersands);
		}

		// Makes (or updates) the name holding the rows and columns repeated on each page.
		internal void UpdatePrintTitlesNamedReference(Workbook workbook, string name, bool isVisible, ref NamedReference namedReference, out bool usesAmpersands)
		{
			Worksheet worksheet = this.Worksheet;
			// The prefix naming the worksheet, placed before each column range and row range
			// below.
			string sheetReference = Utilities.CreateReferenceString(null, worksheet.Name);
			List<string> parts = new List<string>();
			if (this.ColumnsToRepeatAtLeft != null)
				parts.Add(sheetReference + "$" + Utilities.GetColumnString(this.ColumnsToRepeatAtLeft.StartIndex) + ":$" + Utilities.GetColumnString(this.ColumnsToRepeatAtLeft.EndIndex));
			if (this.RowsToRepeatAtTop != null)
				parts.Add(sheetReference + "$" + (this.RowsToRepeatAtTop.StartIndex + 1).ToString(CultureInfo.InvariantCulture) + ":$" + (this.RowsToRepeatAtTop.EndIndex + 1).ToString(CultureInfo.InvariantCulture));
			// Columns come before rows in the joined formula when both are set.
			this.UpdateNamedReference(workbook, name, isVisible, parts, ref namedReference, out usesAmpersands);
		}

		private void UpdateNamedReference(Workbook workbook, string name, bool isVisible, List<string> parts, ref NamedReference namedReference, out bool usesAmpersands)
		{
			// Computed before the empty check, so the out value is set (false) even when nothing
			// is written.
			usesAmpersands = parts.Exists(p => p.IndexOf('&') >= 0);
			// With no parts no name is created, and an existing name keeps its previous formula.
			if (parts.Count == 0)
				return;

			if (namedReference == null)
			{
				// The third argument is the inverse of isVisible; the name is created only once
				// and later calls reuse it through the ref parameter.
				namedReference = new NamedReference(workbook.NamedReferences, this.Worksheet, !isVisible);
				namedReference.IsInitializing = true;
				namedReference.SetNameInternal(name, false);
			}

			// The parts are comma-joined into a union, e.g. "=Sheet1!$A$1:$C$5,Sheet1!$E$1:$F$2",
			// and parsed in A1 mode with the invariant culture.
			namedReference.SetFormula("=" + string.Join(",", parts), CellReferenceMode.A1, CultureInfo.InvariantCulture);

			// The name joins no collection that would connect its formula, so its sheet is connected here.
			namedReference.FormulaInternal.ReconnectReferences(workbook);
		}

		#endregion // Methods
	}

	/// <summary>
	/// The regions of a worksheet that are printed.
	/// </summary>
	public class PrintAreasCollection : IEnumerable<WorksheetRegion>
	{
		/// <summary>
		/// Supplies the worksheet that every added region must belong to.
		/// </summary>
		private readonly PrintOptions _printOptions;
		private readonly List<WorksheetRegion> _regions = new List<WorksheetRegion>();

		internal PrintAreasCollection(PrintOptions printOptions)
		{
			_printOptions = printOptions;
		}

		public int Count
		{
			get { return _regions.Count; }
		}

		/// <summary>Adds a region of the worksheet; overlapping regions are not allowed.</summary>
		public void Add(WorksheetRegion region)
		{
			if (region == null)
				throw new ArgumentNullException("region");
			// A region from another worksheet is rejected.
			if (region.Worksheet != _printOptions.Worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_PrintAreaWrongWorksheet"), "region");
			// Any intersection with a stored region is rejected, so the stored regions never
			// overlap.
			if (_regions.Exists(r => r.IntersectsWith(region)))
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_PrintAreaOverlap"), "region");
			_regions.Add(region);
		}

		public void Clear()
		{
			_regions.Clear();
		}

		// The print area a page break of a file belongs to: the one its span matches.
		internal WorksheetRegion GetPrintArea(int id, int? min, int? max, bool isColumnBreak)
		{
			// Returns the first region whose span on the other axis equals min..max exactly and
			// whose own range holds id, with id allowed one past the end because a break sits
			// before its row or column. E.g. a row break with id 11, min 0, max 4 matches rows
			// 2..10 with columns 0..4.
			foreach (WorksheetRegion region in _regions)
			{
				if (isColumnBreak)
				{
					if (region.FirstColumn <= id && id <= region.LastColumn + 1 && min == region.FirstRow && max == region.LastRow)
						return region;
				}
				else
				{
					if (region.FirstRow <= id && id <= region.LastRow + 1 && min == region.FirstColumn && max == region.LastColumn)
						return region;
				}
			}
			// Also reached when min or max is null, since a null int? never equals a region bound.
			return null;
		}

		public IEnumerator<WorksheetRegion> GetEnumerator()
		{
			return _regions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
