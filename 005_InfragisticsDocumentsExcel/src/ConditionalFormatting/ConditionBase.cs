using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.CalcEngine;
using System.Linq;
using System.Globalization;
using System.Diagnostics;

using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Represents a condition in a conditional format. All specific condition classes derive from this class.
	/// </summary>
	/// <seealso cref="ConditionalFormats"></seealso>
	/// <seealso cref="Worksheet.ConditionalFormats"></seealso>
	/// <seealso cref="FormatCondition"></seealso>
	/// <seealso cref="WorksheetRegion.ConditionalFormat"></seealso>
	/// <seealso cref="Workbook.BackColorsUsedInConditionalFormats"></seealso>
	/// <seealso cref="Workbook.ForeColorsUsedInConditionalFormats"></seealso>
	public abstract class ConditionBase : ISupportFormulaShifts
	{
		private FormatConditionType _conditionType;

		internal const string StopIfTruePropertyName = "StopIfTrue";
		internal const string PriorityPropertyName = "Priority";

		private bool _stopIfTrue;
		private bool _isRemovedFromCollection;
		private ObservableCollection<WorksheetRegion> _regionsInternal;
		private ReadOnlyCollection<WorksheetRegion> _regions;
		private Worksheet _worksheet;
		private bool _isPivotTable;
		private bool _isInInitializeFrom;

		abstract internal ConditionBase CreateInstance();

		abstract internal void DirtyCachedValues();

		abstract internal ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef);

		/// <summary>
		/// For constructor serialization only.
		/// </summary>
		protected ConditionBase() { }

		internal ConditionBase(IList<WorksheetRegion> regions, FormatConditionType conditionType)
		{
			// InitializeRegions runs first because it sets _worksheet from the regions, so at
			// least one region is needed.
			this.InitializeRegions(regions);
			_conditionType = conditionType;
			_stopIfTrue = false;
		}

		/// <summary>
		/// The worksheet that contains this <see cref="ConditionBase"/>.
		/// </summary>
		public Worksheet Worksheet { get { return _worksheet; } }

		/// <summary>
		/// The <see cref="Workbook"/> that contains this <see cref="ConditionBase"/>.
		/// </summary>
		public Workbook Workbook { get { return _worksheet == null ? null : _worksheet.Workbook; } }

		/// <summary>
		/// The cell regions this <see cref="ConditionBase"/> applies to.
		/// </summary>
		public ReadOnlyCollection<WorksheetRegion> Regions { get { return _regions; } }

		/// <summary>
		/// Gets the type of condition.
		/// </summary>
		/// <seealso cref="FormatConditionType"></seealso>
		public FormatConditionType ConditionType
		{
			get { return _conditionType; }
		}

		/// <summary>
		/// Gets whether the condition has been removed from the <see cref="ConditionBase.Worksheet"/>'s <see cref="ConditionalFormats" />.
		/// </summary>
		internal bool IsRemovedFromCollection
		{
			get { return _isRemovedFromCollection; }
		}

		internal virtual bool CanMatchOnBlanks { get { return false; } }

		internal virtual FormatConditionNotificationType NotificationType { get { return FormatConditionNotificationType.NoneRequired; } }

		/// <summary>
		/// Gets/sets the priority of the condition within its worksheet's <see cref="ConditionalFormats"/> collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This value is the 1-based index of this <see cref="ConditionBase"/> object within its parent <see cref="Worksheet.ConditionalFormats"/> collection, 
		/// which is also the priority used to determine which condition is used in conditional formatting when there are multiple conditional formatting rules defined in a worksheet.
		/// </para>
		/// <para class="body">
		/// The <see cref="ConditionBase"/> collection's <see cref="ConditionBaseReadOnlyCollection.PrioritiesPreserveOnSetting "/> property determines how condition priority changes
		/// affect the other condition priorities and collection indices when this property is changed.
		/// </para>
		/// <para class="body">
		/// The <see cref="ConditionBase.SetFirstPriority "/> and <see cref="ConditionBase.SetLastPriority"/> methods simply set the <see cref="Priority"/> property to <em>1</em> and <em>n</em> respectively, where n is the count of conditions.</para>
		/// </remarks>
		/// <seealso cref="ConditionBase.SetFirstPriority"/>
		/// <seealso cref="ConditionBase.SetLastPriority"/>
		/// <seealso cref="ConditionalFormats.PrioritiesPreserveOnSetting"/>
		public int Priority
		{
			// Priority is the condition's position in ConditionalFormats plus one.
			get { return this.Worksheet.ConditionalFormats.IndexOf(this) + 1; }
			set
			{
				// The setter does nothing without a worksheet or after removal.
				if (value != this.Priority && this.Worksheet != null && !this.IsRemovedFromCollection)
					this.Worksheet.ConditionalFormats.SetPriority(value, this);
			}
		}

		internal virtual bool RequiresCellReference { get { return false; } }

		internal virtual bool RequiresWorksheetRow { get { return false; } }

		/// <summary>
		/// Determines whether the Excel application will stop matching this condition against other conditions applied for a given cell when this condition is met.
		/// </summary>
		/// <seealso cref="ConditionBase.ConditionType">For some condition types, this property always returns False</seealso>
		/// <seealso cref="ConditionBase.Priority"/>
		/// <seealso cref="ConditionFormat.StopIfTrue"/>
		/// <seealso cref="CellValueConditionBase.StopIfTrue"/>
		/// <seealso cref="ConditionalFormats.PrioritiesPreserveOnSetting"/>
		/// <seealso cref="Priority"/>
		public bool StopIfTrue
		{
			get { return _stopIfTrue; }
			set
			{
				if (value != _stopIfTrue)
				{
					_stopIfTrue = value;
				}
			}
		}

		internal virtual bool TestsNumbers { get { return true; } }

		internal virtual bool TestsStrings { get { return false; } }

		internal bool IsPivotTable
		{
			get { return _isPivotTable; }
			set
			{
				_isPivotTable = value;
			}
		}

		internal virtual bool HasCrossSheetReference
		{
			get { return false; }
		}

		internal char RegionUnionOperatorResolved { get { return GetRegionUnionOperatorResolved(this.Worksheet); } }
		internal static char GetRegionUnionOperatorResolved(Worksheet ws)
		{
			// Without a worksheet, the current thread culture decides the union operator.
			var culture = ws != null ? ws.Culture : System.Globalization.CultureInfo.CurrentCulture;
			return Infragistics.Documents.Excel.FormulaUtilities.FormulaParser.GetUnionOperatorResolved(culture);
		}

		/// <summary>
		/// Regions are set before InitializeFrom, so the copy already knows its worksheet. While
		/// _isInInitializeFrom is set, NotifyWorkbookOnConditionalFormatChanged returns early.
		/// Property changes made while copying settings therefore raise no workbook notifications.
		/// </summary>
		internal ConditionBase Clone(IEnumerable<WorksheetRegion> regions, bool keepSourceFormatting = false)
		{
			ConditionBase result = this.CreateInstance();

			result.InitializeRegions(regions);

			result._conditionType = _conditionType;
			result._stopIfTrue = _stopIfTrue;

			result._isInInitializeFrom = true;
			result.InitializeFrom(this, keepSourceFormatting);
			result._isInInitializeFrom = false;

			return result;
		}

		/// <summary>
		/// This adds one cell to the first qualifying region. A region qualifies when its column
		/// span holds the cell (or its row span, when adjustVertically is false) and its length
		/// along the other axis is at least 3. The length test alone decides whether the cell is
		/// taken. Only a region one column wide with the cell directly below its last row is
		/// extended in place; for example, rows 10..14 with rowToInclude 15 become rows 10..15.
		/// Every other match gets the cell appended as a separate one-cell region. Returns false
		/// when no region qualifies.
		/// </summary>
		internal bool ExpandRegion(int rowToInclude, short columnToInclude, bool adjustVertically)
		{
			for (int i = 0; i < _regionsInternal.Count; i++)
			{
				WorksheetRegion region = _regionsInternal[i];

				bool combineWithNeighboringRegion = false;
				bool canExpandRegion = false;

				if (adjustVertically)
				{
					if (region.FirstColumn <= columnToInclude && region.LastColumn >= columnToInclude
						// We only support vertical expanding for "sparkline" ranges - ranges that have a width of 1 and a 
						// height >= 3.
						&& region.Height >= 3)
					{
						canExpandRegion = true;

						if (rowToInclude == region.LastRow + 1
							&& region.FirstColumn == region.LastColumn)
						{
							combineWithNeighboringRegion = true;
						}
					}
				}
				else
				{
					if (region.FirstRow <= rowToInclude && region.LastRow >= rowToInclude
						// We only support horizontal expanding for "sparkline" ranges - ranges that have a height of 1 and a 
						// width >= 3.
						&& region.Width >= 3)
					{
						canExpandRegion = true;

						if (columnToInclude == region.LastColumn + 1
							&& region.FirstRow == region.LastRow)
						{
							combineWithNeighboringRegion = true;
						}
					}
				}

				if (canExpandRegion)
				{
					List<WorksheetRegion> newRegions = new List<WorksheetRegion>();

					for (int regionIndex = 0; regionIndex < _regionsInternal.Count; regionIndex++)
					{
						// Regions keep their order; only the matched region is swapped for its
						// extended form.
						if (combineWithNeighboringRegion && regionIndex == i)
						{
							WorksheetRegionAddress newAddress = _regionsInternal[regionIndex].Address;
							if (adjustVertically)
								newAddress = newAddress.WithLastRowIndex(rowToInclude);
							else
								newAddress = newAddress.WithLastColumnIndex(columnToInclude);
							newRegions.Add(this.Worksheet.GetCachedRegion(newAddress));
						}
						else
						{
							newRegions.Add(_regionsInternal[regionIndex]);
						}
					}
					if (!combineWithNeighboringRegion)
						newRegions.Add(this.Worksheet.GetCachedRegion(rowToInclude, columnToInclude, rowToInclude, columnToInclude));

					// Does not support redo right now.
					ReplaceRegions(newRegions, true);

					return true;
				}
			}

			return false;
		}

		internal void FixupAddresses(IEnumerable<WorksheetRegionAddress> regionAddresses)
		{
			// _worksheet must already be set. Cached regions are fine here because
			// InitializeRegions copies them.
			List<WorksheetRegion> newRegions = new List<WorksheetRegion>();
			foreach (WorksheetRegionAddress address in regionAddresses)
			{
				newRegions.Add(_worksheet.GetCachedRegion(address));
			}

			this.InitializeRegions(newRegions);
		}

		internal static double GetComparableCellValue(Workbook workbook, object cellValue)
		{
			// Strings are never compared as numbers, even numeric text, and give NaN. So do values
			// that are not IConvertible.
			if (cellValue is string)
				return double.NaN;

			if (!(cellValue is IConvertible))
				return double.NaN;

			double dblCellValue;
			
			Utilities.TryGetNumericValue(workbook, cellValue, out dblCellValue);

			return dblCellValue;
		}

		/// <summary>
		/// A formula, when given, takes precedence over cellValue. NaN stands for "no number". It
		/// is returned for a null value with no formula, for an error or null result, and for a
		/// result that does not convert to double.
		/// </summary>
		internal static double GetCellValueForComparison(
			Workbook workbook,
			object cellValue,
			RefBase cellRef,
			SingleTargetFormula formula)
		{
			if (cellValue == null && formula == null)
				return double.NaN;

			if (formula != null)
			{
				if (cellRef != null)
					formula.SetTargetReference(cellRef, workbook, false);

				ExcelCalcValue val = formula.Evaluate(workbook);

				if (val.IsError || val.IsNull)
					return double.NaN;

				double result;
				if (val.ToDouble(out result))
					return result;

				return double.NaN;
			}

			return GetComparableCellValue(workbook, cellValue);
		}

		/// <summary>
		/// cellRef is passed by ref so that a reference created here for the cell is handed back
		/// and can be reused for further formulas on the same cell. Returns NaN for a null formula,
		/// an error, a null result or a non-numeric result.
		/// </summary>
		internal double GetScalarFromFormula(
			SingleTargetFormula formula,
			int rowIndex,
			int columnIndex,
			ref RefBase cellRef
		)
		{
			if (formula != null)
			{
				if (cellRef == null)
					cellRef = new TempCellCalcReference(true,
						this.Worksheet,
						new WorksheetCellAddress(rowIndex, (short)columnIndex));

				// See comment in SingleTargetFormula.SetTargetReference for an explanation of why Conditional Format formulas are excepted from this.
				if (formula.Type != FormulaType.ConditionalFormatFormula)
					formula.SetTargetReference(cellRef, this.Workbook, false);

				ExcelCalcValue val = formula.EvaluateHelper(this.Workbook, cellRef, false);

				double result;
				if (!val.IsError && !val.IsNull && val.ToDouble(out result))
					return result;
			}

			return double.NaN;
		}

		/// <summary>
		/// The lowest row and the lowest column are taken separately across regions, so the result
		/// need not lie inside any region: regions B5:B6 and D2:D3 give B2. With no regions the
		/// result is InvalidReference.
		/// </summary>
		internal WorksheetCellAddress GetUpperLeftCell()
		{
			if (_regionsInternal.Count == 0)
				return WorksheetCellAddress.InvalidReference;

			int topRow = Regions[0].FirstRow;
			short leftCol = Regions[0].FirstColumnInternal;

			for (int i = 1; i < Regions.Count; i++)
			{
				WorksheetRegion rgn = Regions[i];
				if (topRow > rgn.FirstRow)
					topRow = rgn.FirstRow;
				if (leftCol > rgn.FirstColumnInternal)
					leftCol = rgn.FirstColumnInternal;
			}

			return new WorksheetCellAddress(topRow, leftCol);
		}

		internal Workbook GetWorkbook()
		{
			return this.Workbook;
		}

		/// <summary>
		/// Connected references are compared by worksheet instance. Unconnected ones are compared
		/// by name, using ordinal, case-sensitive string equality. A null formula or worksheet
		/// counts as having no cross-sheet reference.
		/// </summary>
		internal static bool HasCrossSheetReferenceHelper(Formula formula, Worksheet worksheet)
		{
			if (formula == null || worksheet == null)
				return false;

			foreach (var token in formula.PostfixTokenList)
			{
				var refToken = token as ReferenceToken;
				if (refToken?.WorksheetReference is Serialization.WorksheetReferenceLocal wsrl && wsrl.Worksheet != worksheet)
					return true;
				if (refToken?.WorksheetReference is Serialization.WorksheetReferenceSingleUnconnected srwub && srwub.Name != worksheet.Name)
					return true;
			}
			return false;
		}

		internal virtual void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
		}

		/// <summary>
		/// Regions are always copied, never kept as given, so this condition owns its own
		/// WorksheetRegion instances. The first call takes the worksheet from the first region,
		/// creates the observable list and wraps it once in _regions. Later calls clear and refill
		/// that same list, so the read-only wrapper stays the same instance. Every region must
		/// belong to that one worksheet, or ArgumentException is thrown.
		/// </summary>
		private void InitializeRegions(IEnumerable<WorksheetRegion> regions)
		{
			if (regions == null) throw new ArgumentNullException("regions");

			if (_regionsInternal != null)
				_regionsInternal.Clear();

			// On the first call this loop only fixes and checks the worksheet, because
			// _regionsInternal is still null. The regions are enumerated a second time below to
			// copy them, so the sequence must be re-enumerable.
			foreach (WorksheetRegion rgn in regions)
			{
				if (_worksheet == null)
				{
					_worksheet = rgn.Worksheet;
					if (_worksheet == null)
					{
						// Avoid crash.
						System.Diagnostics.Debug.Assert(false);
						throw new ArgumentException("regions");
					}
				}
				else if (rgn.Worksheet != _worksheet)
				{
					throw new ArgumentException("regions");
				}

				if (_regionsInternal != null)
					// Need to create a new WorksheetRegion instance
					// as this one may be pre-cached and we need to be able to 
					// generate events with our private _regionsInternal 
					// collection since WorksheetRegion.ClearConditionalFormat is 
					// not publically available, etc.
					//
					_regionsInternal.Add(new WorksheetRegion(_worksheet, rgn.FirstRow, rgn.FirstColumn, rgn.LastRow, rgn.LastColumn, false));
			}

			// An empty sequence on the first call leaves the worksheet unknown and is rejected
			// here. Once the worksheet is set, an empty sequence just leaves the condition with no
			// regions.
			if (_worksheet == null)
			{
				System.Diagnostics.Debug.Assert(false);
				throw new ArgumentException("regions");
			}

			if (_regionsInternal != null)
				return;

			this._regionsInternal = new ObservableCollection<WorksheetRegion>();
			foreach (WorksheetRegion rgn in regions)
			{
				// Cannot use the same WorksheetRegion instance.
				// There may be more than one condition with the same region since each condition must create its own
				// WorksheetRegion instance for its _regionsInternal collection. We therefore cannot cache it in a
				// private member var or that would defeat the caching mechanism.
				this._regionsInternal.Add(new WorksheetRegion(_worksheet, rgn.FirstRow, rgn.FirstColumn, rgn.LastRow, rgn.LastColumn, false));
			}

			_regions = new ReadOnlyCollection<WorksheetRegion>(this._regionsInternal);
		}

		internal bool IntersectsWith(WorksheetRegionAddress address)
		{
			if (_regionsInternal != null)
			{
				for (int i = 0, count = _regionsInternal.Count; i < count; ++i)
				{
					if (_regionsInternal[i].IntersectsWith(address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex))
						return true;
				}
			}
			return false;
		}

		internal bool IntersectsWith(WorksheetRegionAddress[] addresses)
		{
			// Null addresses give false.
			if (addresses != null && _regionsInternal != null)
			{
				for (int i = 0; i < addresses.Length; i++)
				{
					if (this.IntersectsWith(addresses[i]))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if the specified cell is in a region used by this conditional format.
		/// </summary>
		internal bool IsCellInRegion(int rowIndex, short columnIndex)
		{
			// This could be more efficient but it is probably fairly atypical for a CF to span multiple regions.
			//
			for (int i = 0; i < _regionsInternal.Count; i++)
			{
				WorksheetRegion rgn = _regionsInternal[i];
				if (rgn.Contains(rowIndex, columnIndex))
					return true;
			}

			return false;
		}

		internal static bool IsPercentageOrPercentileValueInRange(double value)
		{
			// Both bounds are inclusive; NaN is out of range.
			return 0 <= value && 100 >= value;
		}

		internal virtual void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			// To be overridden.
		}

		/// <summary>
		/// This is skipped while the worksheet loads and while Clone copies settings. Otherwise,
		/// subclasses first rebuild region-dependent state, then caches are dropped, then the
		/// workbook is told once per region.
		/// </summary>
		internal void NotifyWorkbookOnConditionalFormatChanged()
		{
			if (this._worksheet == null || this._worksheet.IsLoading || this._isInInitializeFrom)
				return;

			this.OnCellInRegionChanged();

			this.DirtyCachedValues();

			var wb = this.Workbook;
			foreach (WorksheetRegion rgn in _regions)
				wb.OnConditonalFormatChanged(rgn);
		}

		/// <summary>
		/// Called when a cell becomes part of a region or stops being part of a region. Subclasses need to override to
		/// take action.
		/// </summary>
		/// <remarks>This could include pre-evaluating cell values and caching the results, using the results as the source 
		/// of a conditional formatting rule, etc.</remarks>
		internal virtual void OnCellInRegionChanged()
		{
			// Do nothing in this base class implementation.
		}

		/// <summary>
		/// Regions that start beyond the row or column limit are dropped. Regions that only end
		/// beyond it are clipped to the last allowed row or column. For example, with rowMax R, a
		/// region ending at row R + 5 is cut to end at R - 1.
		/// </summary>
		internal void OnConvertToExcel97To2003Format()
		{
			int rowMax = _worksheet.Rows.MaxCount;
			int colMax = _worksheet.Columns.MaxCount;

			for (int i = 0; i < _regionsInternal.Count; i++)
			{
				WorksheetRegion region = _regionsInternal[i];

				if (region.FirstRow >= rowMax || region.FirstColumn >= colMax)
				{
					// remove this region if its first row/column is beyond our maximums.
					_regionsInternal.RemoveAt(i);
					// Step back so that the element that moved into slot i is examined next.
					i--;
				}
				else if (region.LastRow >= rowMax || region.LastColumn >= colMax)
				{
					WorksheetRegionAddress newAddress = region.Address;

					if (region.LastRow >= rowMax)
						newAddress = newAddress.WithLastRowIndex(rowMax - 1);

					if (region.LastColumn >= colMax)
						newAddress = newAddress.WithLastColumnIndex((short)(colMax - 1));

					_regionsInternal[i] = _worksheet.GetCachedRegion(newAddress);
				}
			}
		}

		internal virtual void OnPropertyChanged(string propname)
		{
			// During InitializeFrom the notification below returns early, but caches are still
			// dirtied here.
			if (_worksheet != null && !_worksheet.IsLoading)
			{
				DirtyCachedValues();

				this.NotifyWorkbookOnConditionalFormatChanged();
			}
		}

		internal virtual void OnRemoved()
		{
		}

		internal virtual void OnUndoRemove()
		{
		}

		internal SingleTargetFormula ParseSingleTargetFormula(string formula, CellReferenceMode? cellReferenceMode)
		{
			// Relative references are parsed against the condition's top-left cell, and that same
			// cell is then set as the formula's target.
			WorksheetCellAddress upperLeftCell = GetUpperLeftCell();

			SingleTargetFormula newF = ParseSingleTargetFormula(formula, this.Workbook, cellReferenceMode, FormulaType.ConditionalFormatFormula, upperLeftCell.RowIndex, upperLeftCell.ColumnIndex);

			return InitializeTargetReference(newF);
		}

		internal SingleTargetFormula InitializeTargetReference(SingleTargetFormula f)
		{
			if (null != f)
			{
				WorksheetCellAddress upperLeftCell = GetUpperLeftCell();
				TempCellCalcReference targetRef = new TempCellCalcReference(true, this.Worksheet, upperLeftCell);
				f.SetTargetReference(targetRef, this.Workbook, false);
			}

			return f;
		}

		/// <summary>
		/// Returns null for null text. While the workbook loads, text is parsed with the invariant
		/// culture, independent of the workbook's own culture. FormulaType.Default goes through
		/// Formula.Parse. Other types use the parser that reports errors through parseError, which
		/// is rethrown here. A result that parses but is not a single-target formula is rejected.
		/// </summary>
		internal static SingleTargetFormula ParseSingleTargetFormula(string formula, Workbook workbook, CellReferenceMode? cellReferenceMode,
			FormulaType formulaType = FormulaType.Formula,
			int sourceRowIndex = 0, short sourceColumnIndex = 0, List<Serialization.WorkbookReferenceBase> indexedReferencesDuringLoad = null)
		{
			if (formula == null)
				return null;

			cellReferenceMode = ResolveCellReferenceMode(cellReferenceMode, workbook);

			FormulaParseException parseError = null;
			var ulc = workbook.IsLoading ? System.Globalization.CultureInfo.InvariantCulture : workbook.CultureResolved;

			var result = formulaType == FormulaType.Default ?
				Formula.Parse(formula, (CellReferenceMode)cellReferenceMode, formulaType, workbook.CurrentFormat, ulc, indexedReferencesDuringLoad)
				:
				FormulaParser.ParseFormula(formula, cellReferenceMode.Value, formulaType,
				workbook.CurrentFormat, ulc, indexedReferencesDuringLoad,
				sourceRowIndex, sourceColumnIndex, out parseError);
			
			if (parseError != null)
				throw parseError;

			SingleTargetFormula f = result as SingleTargetFormula;
			if (result != null && f == null)
				throw new FormulaParseException(Utilities.GetString("LE_NotSingleTargetFormula"));

			return f;
		}

		/// <summary>
		/// Called when a cell has been added to a region (or a region has been added) and a subclass has to
		/// update anything if the cell overlaps with this condition. The nonTopLeft parm is the set of cells
		/// that would overlap the conditional format (e.g. these are "hard" cells that overlap where the CF would
		/// be applied).
		/// </summary>
		internal void ProcessMergedCellAdd(WorksheetCellAddress topLeft, WorksheetReferenceCollection nonTopLeft)
		{
			// The new list is started only when the first region meets a nonTopLeft area. The
			// regions before it are copied in at that point, and every later region is added,
			// split or not. Each overlapping region has the nonTopLeft areas cut out. What remains
			// may be several rectangles, or none when the region is fully covered, in which case
			// the region disappears. If no region overlaps, nothing changes.
			List<WorksheetRegion> newRegions = null;
			for (int regionIndex = 0; regionIndex < _regionsInternal.Count; regionIndex++)
			{
				WorksheetRegion region = _regions[regionIndex];
				bool intersects = false;
				for (int refIndex = 0; refIndex < nonTopLeft.Regions.Count; refIndex++)
				{
					intersects = nonTopLeft.Regions[refIndex].IntersectsWith(region.Address);
					if (intersects)
						break;
				}

				if (intersects)
				{
					if (newRegions == null)
					{
						newRegions = new List<WorksheetRegion>();
						if (regionIndex > 0)
						{
							// Add the regions we already processed.
							for (int j = 0; j < regionIndex; j++)
								newRegions.Add(_regionsInternal[j]);
						}
					}

					var clone = new WorksheetReferenceCollection(region);
					for (int rgnIndex = 0; rgnIndex < nonTopLeft.Regions.Count; rgnIndex++)
						clone.Remove(nonTopLeft.Regions[rgnIndex]);

					Worksheet ws = clone.Worksheet;
					foreach (WorksheetRegionAddress newAddressToAdd in clone.Regions)
					{
						newRegions.Add(new WorksheetRegion(ws,
							newAddressToAdd.FirstRowIndex, newAddressToAdd.FirstColumnIndex,
							newAddressToAdd.LastRowIndex, newAddressToAdd.LastColumnIndex, false));
					}
				}
				else
				{
					if (newRegions != null)
						newRegions.Add(region);
				}
			}

			if (newRegions == null)
				// No changes
				return;

			// Does not support redo right now.
			ReplaceRegions(newRegions, false);
		}

		internal void RaisePropertyChangedNotification(string propname)
		{
			this.OnPropertyChanged(propname);
		}

		internal void Remove()
		{
			// The flag is set before OnRemoved and the regions are cleared after it, so overrides
			// still see the regions.
			_isRemovedFromCollection = true;

			OnRemoved();
			_regionsInternal.Clear();
		}

		internal void ReplaceAddresses(Worksheet ws, WorksheetRegionAddress[] newAddresses)
		{
			// Unlike ReplaceRegions, this raises no target-reference change and no workbook
			// notification. Regions are made on ws as passed.
			_regionsInternal.Clear();

			for (int i = 0; i < newAddresses.Length; i++)
			{
				WorksheetRegionAddress addr = newAddresses[i];

				WorksheetRegion rgn = new WorksheetRegion(ws, addr.FirstRowIndex, addr.FirstColumnIndex, addr.LastRowIndex, addr.LastColumnIndex, false);
				_regionsInternal.Add(rgn);
			}
		}

		private void ReplaceRegions(List<WorksheetRegion> newRgns, bool supportsRedo)
		{
			// The top-left cell is captured before the swap because condition formulas are
			// relative to it. The target-reference change is raised only when the new set is
			// non-empty and its top-left cell moved, or when the old set was empty. The workbook
			// notification is always raised.
			WorksheetCellAddress origTopLeft = this.GetUpperLeftCell();

			_regionsInternal.Clear();
			for (int i = 0; i < newRgns.Count; i++)
				_regionsInternal.Add(newRgns[i]);

			WorksheetCellAddress newTopLeft = this.GetUpperLeftCell();
			if (newTopLeft.IsValid)
			{
				if (!origTopLeft.IsValid || origTopLeft != newTopLeft)
				{
					this.OnFormulaTargetReferenceChanged();
				}
			}

			this.NotifyWorkbookOnConditionalFormatChanged();
		}

		internal virtual void OnFormulaTargetReferenceChanged()
		{

		}

		internal void UndoRemove(IEnumerable<WorksheetRegionAddress> regionAddresses)
		{
			// Regions are restored before OnUndoRemove runs, so overrides see them.
			_isRemovedFromCollection = false;

			FixupAddresses(regionAddresses);

			OnUndoRemove();
		}

		/// <summary>
		/// The <see cref="ConditionBase"/> will be given the first <see cref="Priority "/>, even if other conditions are applicable for the same cell 
		/// range with a lower value of <see cref="Priority "/>.
		/// </summary>
		/// <seealso cref="ConditionBase.Priority"></seealso>
		/// <seealso cref="ConditionalFormats.PrioritiesPreserveOnSetting"></seealso>
		/// <seealso cref="ConditionalFormats.SetFirstPriority(ConditionBase)"></seealso>
		/// <seealso cref="ConditionalFormats.SetLastPriority(ConditionBase)"></seealso>
		public void SetFirstPriority()
		{
			// The values 0 here and Count + 1 in SetLastPriority lie just outside the 1-based
			// priority range, one on each side.
			if(!this.IsRemovedFromCollection)
				this.Worksheet.ConditionalFormats.SetPriority(0, this);
		}

		/// <summary>
		/// The <see cref="ConditionBase"/> will be given the last <see cref="Priority "/>, such that no other <see cref="ConditionBase"/>
		/// rule for the same cell ranges will be applicable with a higher value of <see cref="Priority "/>
		/// </summary>
		/// <seealso cref="ConditionBase.Priority"></seealso>
		/// <seealso cref="ConditionalFormats.PrioritiesPreserveOnSetting"></seealso>
		/// <seealso cref="ConditionalFormats.SetFirstPriority(ConditionBase)"></seealso>
		/// <seealso cref="ConditionalFormats.SetLastPriority(ConditionBase)"></seealso>
		public void SetLastPriority()
		{
			if (!this.IsRemovedFromCollection)
				this.Worksheet.ConditionalFormats.SetPriority(this.Worksheet.ConditionalFormats.Count + 1, this);
		}

		/// <summary>
		/// Sets the region or regions of the <see cref="Worksheet"/> to which this conditional format applies.
		/// <param name="regionAddress">
		/// A comma delimited list of region addresses using the A1 or R1C1 cell reference mode. The must sheet name may be included
		/// as a prefix to the address in each case.
		/// </param>
		/// <param name="cellReferenceMode">
		/// Indicates whether the cell references are in <see cref="CellReferenceMode"/>.<b>A1</b> or
		/// <see cref="CellReferenceMode"/>.<b>R1C1</b> format. This parm is optional. If null, then the
		/// <see cref="Workbook"/><see cref="Workbook.CellReferenceMode"/> setting is used.</param>
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Note: There is no need to use this method unless the worksheet name is included in the regionAddress.
		/// To specify regions without a worksheet name, it's far more efficient to use the "getter" method: 
		/// GetConditionalFormatRegions or the property setter method: SetConditionalFormatRegions on the <see cref="Worksheet"/> object:
		/// <example>
		/// // This is flagged as invalid by the Excel client if not used on SheetA.
		/// conditionalFormat.SetRegions("SheetA!A1, SheetA!B1, SheetA!C1", CellReferenceMode.A1);
		/// </example>
		/// </para>
		/// </remarks>
		public void SetRegions(string regionAddress, CellReferenceMode? cellReferenceMode)
		{
			// Every region must be on this condition's worksheet, and at least one must be given.
			// The condition keeps its own copies.
			List<WorksheetRegion> newRgns = new List<WorksheetRegion>();

			foreach (var rgn in _worksheet.GetRegions(regionAddress, cellReferenceMode ?? _worksheet.CellReferenceMode))
			{
				if (rgn.Worksheet != _worksheet)
					throw new ArgumentException(nameof(regionAddress));

				newRgns.Add(new WorksheetRegion(_worksheet, rgn.FirstRow, rgn.FirstColumn, rgn.LastRow, rgn.LastColumn, false));
			}

			if (newRgns.Count == 0)
				throw new ArgumentException(nameof(regionAddress));

			// Does not support undo/redo.
			ReplaceRegions(newRgns, true);
		}

		/// <summary>
		/// This runs in two passes. The first moves each region with the shift operation and drops
		/// any region it reports as deleted. The second runs only for cell insert/delete, where
		/// cells move in just part of a row or column span. There, each region that meets the
		/// inserted or deleted range is split into the part in line with it, which moves, and the
		/// parts beside it, which stay put. Returns whether any region changed.
		/// </summary>
		internal bool ShiftRegions(bool isInCellInsertDelete, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride, List<WorksheetRegionAddress> originalAddresses)
		{
			// We only want to do this in cell insert/delete - not row/col insert/delete
			bool regionsChanged = false;
			for (int i = 0; i < _regionsInternal.Count; i++)
			{
				WorksheetRegionAddress regionAddr;
				{
					WorksheetRegionAddress orig = _regionsInternal[i].Address;
					regionAddr = orig.Clone();
				}

				ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref regionAddr, false);

				if (shiftResult.DidShift)
				{
					regionsChanged = true;
					if (shiftResult.IsDeleted)
					{
						_regionsInternal.RemoveAt(i);
						i--;
					}
					else
					{
						_regionsInternal[i] = new WorksheetRegion(this.Worksheet, regionAddr.FirstRowIndex, regionAddr.FirstColumnIndex, regionAddr.LastRowIndex, regionAddr.LastColumnIndex, false);
					}
				}
			}

			if (regionsChanged)
				this.OnCellInRegionChanged();

			// A row or column insert/delete is fully handled by the first pass. With no regions
			// left, there is nothing to split.
			if (0 == _regionsInternal.Count || !isInCellInsertDelete)
				return regionsChanged;

			int shiftAmount = shiftOperation.ShiftAmount;
			bool isVertical = shiftOperation.IsVertical;
			bool isDeleteShift = shiftAmount < 0;

			WorksheetRegionAddress insertAddr = shiftOperation.RegionAddressBeforeShift;
			WorksheetRegionAddress shiftedInsertAddr = shiftOperation.RegionAddressAfterShift;

			int maxColumns = this.Worksheet.Columns.MaxCount;
			int maxRows = this.Worksheet.Rows.MaxCount;

			int newRegions = 0;

			// add new regions to a temp list because existing regions shifted to intersect the 
			// inserted range must be moved and the new region containing the inserted range must
			// be added to the list of regions. if we add it right away then the iteration through
			// the original regions would process it which we do not want
			//
			List<WorksheetRegion> tempRegionWorkList = shiftOperation.TempRegionWorkList;

			for (int regionsIndex = 0; regionsIndex < _regionsInternal.Count; regionsIndex++)
			{
				WorksheetRegion reg = _regionsInternal[regionsIndex];
				// When originalAddresses is given, it is indexed in step with _regionsInternal and
				// supplies each region's address from before the first pass moved it. The split
				// pieces are cut from that address.
				WorksheetRegionAddress originalRegAddress = originalAddresses != null ? originalAddresses[regionsIndex] : _regionsInternal[regionsIndex].Address;

				WorksheetRegionAddress? newAddressLeft = null, newAddressContent = null, newAddressRight = null;

				bool intersects = true;
				if (isVertical)
				{
					// Inserting(deleting) row(s).
					//
					if (insertAddr.FirstRowIndex > reg.LastRow ||
						insertAddr.LastColumnIndex < reg.FirstColumn ||
						insertAddr.FirstColumnIndex > reg.LastColumn)
					{
						intersects = false;
					}

					if (intersects)
					{
						// Could be left, middle, right or a combination since the reg address was pre-adjusted.
						if (insertAddr.FirstColumnIndex <= reg.FirstColumn && insertAddr.LastColumnIndex >= reg.LastColumn)
						{
							// Middle.
							newAddressContent = originalRegAddress;
						}
						else if (insertAddr.FirstColumnIndex <= reg.FirstColumn)
						{
							// left and at least some overlap in the middle
							newAddressContent = originalRegAddress.WithLastColumnIndex(insertAddr.LastColumnIndex);
							newAddressRight = originalRegAddress.WithFirstColumnIndex((short)(insertAddr.LastColumnIndex + 1));
						}
						else if (insertAddr.FirstColumnIndex > reg.FirstColumn && insertAddr.LastColumnIndex >= reg.LastColumn)
						{
							// middle to right.
							newAddressLeft = originalRegAddress.WithLastColumnIndex((short)(insertAddr.FirstColumnIndex - 1));
							newAddressContent = originalRegAddress.WithFirstColumnIndex(insertAddr.FirstColumnIndex);
						}
						else // insertAddr.FirstColumnIndex > reg.FirstColumn && insertAddr.LastColumnIndex < reg.LastColumn:
						{
							// all three.
							newAddressLeft = originalRegAddress.WithLastColumnIndex((short)(insertAddr.FirstColumnIndex - 1));
							newAddressContent = originalRegAddress.WithFirstColumnIndex(insertAddr.FirstColumnIndex).WithLastColumnIndex(insertAddr.LastColumnIndex);
							newAddressRight = originalRegAddress.WithFirstColumnIndex((short)(insertAddr.LastColumnIndex + 1));
						}

						// Adjust each region component.
						int regFirstRow = originalRegAddress.FirstRowIndex;
						// For an insert, the first row moves by shiftAmount only when the inserted
						// range starts at or above it. For example, inserting 2 rows at row 5
						// turns rows 5..9 into 7..11, and rows 3..9 into 3..11. For a delete,
						// shiftAmount is negative and the first row is pulled up by at most that
						// amount.
						if (isDeleteShift)
						{
							int distance = (insertAddr.FirstRowIndex + shiftAmount) - originalRegAddress.FirstRowIndex;
							if(distance > shiftAmount)
							{
								if (distance < 0)
									regFirstRow = regFirstRow + distance;
							}
							else
							{
								regFirstRow = originalRegAddress.FirstRowIndex + shiftAmount;
							}
						}
						else if (insertAddr.FirstRowIndex <= originalRegAddress.FirstRowIndex)
							regFirstRow = originalRegAddress.FirstRowIndex + shiftAmount;


						// The last row always moves by the full shiftAmount.
						newAddressContent = newAddressContent.Value.WithLastRowIndex(originalRegAddress.LastRowIndex + shiftAmount)
							.WithFirstRowIndex(regFirstRow);
					}
				}
				else
				{
					// Inserting(deleting) column(s).
					//
					if (insertAddr.FirstColumnIndex > reg.LastColumn ||
						insertAddr.LastRowIndex < reg.FirstRow ||
						insertAddr.FirstRowIndex > reg.LastRow)
					{
						intersects = false;
					}

					if (intersects)
					{
						// Could be top, middle, bottom or a combination since the reg address was pre-adjusted.
						if (insertAddr.FirstRowIndex <= reg.FirstRow && insertAddr.LastRowIndex >= reg.LastRow)
						{
							// Middle.
							newAddressContent = originalRegAddress;
						}
						else if (insertAddr.FirstRowIndex <= reg.FirstRow)
						{
							// top and at least some overlap in the middle
							newAddressContent = originalRegAddress.WithLastRowIndex(insertAddr.LastRowIndex);
							// In the column branch, newAddressLeft and newAddressRight hold the
							// pieces above and below the part that moves.
							newAddressRight = originalRegAddress.WithFirstRowIndex(insertAddr.LastRowIndex + 1);
						}
						else if (insertAddr.FirstRowIndex > reg.FirstRow && insertAddr.LastRowIndex >= reg.LastRow)
						{
							// middle to bottom.
							newAddressLeft = originalRegAddress.WithLastRowIndex(insertAddr.FirstRowIndex - 1);
							newAddressContent = originalRegAddress.WithFirstRowIndex(insertAddr.FirstRowIndex);
						}
						else // insertAddr.FirstRowIndex > reg.FirstRow && insertAddr.LastRowIndex < reg.LastRowIndex:
						{
							// all three.
							newAddressLeft = originalRegAddress.WithLastRowIndex(insertAddr.FirstRowIndex - 1);
							newAddressContent = originalRegAddress.WithFirstRowIndex(insertAddr.FirstRowIndex).WithLastRowIndex(insertAddr.LastRowIndex);
							newAddressRight = originalRegAddress.WithFirstRowIndex(insertAddr.LastRowIndex + 1);
						}

						// Adjust each region component.
						//
						int regFirstColumn = originalRegAddress.FirstColumnIndex;
						// Same rule as the row case: on insert the first column moves only when
						// the range starts at or left of it, and on delete it moves left by at
						// most the deleted count.
						if (isDeleteShift)
						{
							int distance = (insertAddr.FirstColumnIndex + shiftAmount) - originalRegAddress.FirstColumnIndex;
							if(distance > shiftAmount)
							{
								if (distance < 0)
									regFirstColumn = regFirstColumn + distance;
							}
							else
							{
								regFirstColumn = originalRegAddress.FirstColumnIndex + shiftAmount;
							}
						}
						else if (insertAddr.FirstColumnIndex <= originalRegAddress.FirstColumnIndex)
							regFirstColumn = originalRegAddress.FirstColumnIndex + shiftAmount;


						newAddressContent = newAddressContent.Value.WithLastColumnIndex((short)(originalRegAddress.LastColumnIndex + shiftAmount))
							.WithFirstColumnIndex((short)regFirstColumn);
					}
				}

				// This is reached on a delete when the region did not meet the range before the
				// shift. If the region met the deleted cells, the part in line with them is cut
				// off just before the deleted rows (or columns), and the parts beside them stay as
				// they were.
				if (!newAddressContent.HasValue && isDeleteShift)
				{
					// Check intersection with deleted region
					if (shiftOperation.DeletedRegionAddress.HasValue
						&& shiftOperation.DeletedRegionAddress.Value.IntersectsWith(originalRegAddress))
					{
						// Make sure we took all the unshifted portions into account
						WorksheetRegionAddress deletedRegAddress = shiftOperation.DeletedRegionAddress.Value;

						// Handle left half (when vertical) or top half (when horizontal.)
						// 
						// We need to take into account the ability to resize a sparkline with the formulas option
						// In this case, we are insert/deleting cells into a region, so we need to handle the case
						// where we're deleting the entire region at which point the entire component must be truncated
						// instead
						//
						if (isVertical)
						{
							if (deletedRegAddress.FirstColumnIndex <= reg.FirstColumn)
							{
								// The top row should be the row just above the deleted region.
								newAddressContent = originalRegAddress
									.WithLastColumnIndex(deletedRegAddress.LastColumnIndex)
									.WithLastRowIndex(deletedRegAddress.FirstRowIndex - 1);

								newAddressRight = originalRegAddress
									.WithFirstColumnIndex((short)(deletedRegAddress.LastColumnIndex + 1));
							}
							else if (deletedRegAddress.FirstColumnIndex > reg.FirstColumn
								&& deletedRegAddress.LastColumnIndex >= reg.LastColumn)
							{
								// The top row should be the row just above the deleted region.
								newAddressLeft = originalRegAddress
									.WithLastColumnIndex((short)(deletedRegAddress.FirstColumnIndex - 1));

								newAddressContent = originalRegAddress
									.WithFirstColumnIndex(deletedRegAddress.FirstColumnIndex)
									.WithLastRowIndex(deletedRegAddress.FirstRowIndex - 1);
							}
							else // deletedRegAddress.FirstColumnIndex > reg.FirstColumn && deletedRegAddress.LastColumnIndex < reg.LastColumn
							{
								newAddressLeft = originalRegAddress
									.WithLastColumnIndex((short)(deletedRegAddress.FirstColumnIndex - 1));

								newAddressContent = originalRegAddress
									.WithFirstColumnIndex(deletedRegAddress.FirstColumnIndex)
									.WithLastColumnIndex(deletedRegAddress.LastColumnIndex)
									.WithLastRowIndex(deletedRegAddress.FirstRowIndex - 1);

								newAddressRight = originalRegAddress
									.WithFirstColumnIndex((short)(deletedRegAddress.LastColumnIndex + 1));
							}
						}
						else
						{
							if (deletedRegAddress.FirstRowIndex <= reg.FirstRow)
							{
								// The left column should be the column just before the deleted region.
								newAddressContent = originalRegAddress
									.WithLastRowIndex(deletedRegAddress.LastRowIndex)
									.WithLastColumnIndex((short)(deletedRegAddress.FirstColumnIndex - 1));

								newAddressRight = originalRegAddress
									.WithFirstRowIndex(deletedRegAddress.LastRowIndex + 1);
							}
							else if (deletedRegAddress.FirstRowIndex > reg.FirstRow
								&& deletedRegAddress.LastRowIndex >= reg.LastRow)
							{
								// The left column should be the column just before the deleted region.
								newAddressLeft = originalRegAddress
									.WithLastRowIndex(deletedRegAddress.FirstRowIndex - 1);

								newAddressContent = originalRegAddress
									.WithFirstRowIndex(deletedRegAddress.FirstRowIndex)
									.WithLastColumnIndex((short)(deletedRegAddress.FirstColumnIndex - 1));
							}
							else // deletedRegAddress.FirstRowIndex > reg.FirstRow && deletedRegAddress.LastRowIndex < reg.LastRow
							{
								newAddressLeft = originalRegAddress
									.WithLastRowIndex(deletedRegAddress.FirstRowIndex - 1);

								newAddressContent = originalRegAddress
									.WithFirstRowIndex(deletedRegAddress.FirstRowIndex)
									.WithLastRowIndex(deletedRegAddress.LastRowIndex)
									.WithLastColumnIndex((short)(deletedRegAddress.FirstColumnIndex - 1));

								newAddressRight = originalRegAddress
									.WithFirstRowIndex(deletedRegAddress.LastRowIndex + 1);
							}
						}
					}
				}

				// A region that needed no split is carried over unchanged, so the work list ends
				// up holding every surviving region.
				if (!newAddressContent.HasValue)
				{
					tempRegionWorkList.Add(reg);
				}
				else
				{
					regionsChanged = true;

					// Note that possible u/l intersections must be constrained such that a region with the same first row/col
					// is not added that overlaps a region that has been shifted to intersect with the inserted region
					// address.

					if (newAddressLeft.HasValue)
					{
						WorksheetRegionAddress address = newAddressLeft.Value;	// save off the value first.
						// Split pieces can come out empty, for example a left piece when the range
						// starts at the region's first column. Such pieces are skipped.
						if (address.LastColumnIndex >= address.FirstColumnIndex //is valid region address &&
							&& address.LastRowIndex >= address.FirstRowIndex)
						{
							tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(newAddressLeft.Value));
							newRegions++;
						}
					}

					if (newAddressContent.HasValue)
					{
						WorksheetRegionAddress address = newAddressContent.Value; // save off the value first.
						if( address.LastColumnIndex >= address.FirstColumnIndex // is valid region address
							&& address.LastRowIndex >= address.FirstRowIndex)
						{

							// This should never occur, but certainly can when resizing conditional format formulas.
							// As such, we need to clip the formula appropriately, so we determine where we fall on the
							// row/column sheet in the direction we're resizing in, and if we're outside that range we
							// clip it to the boundaries of the sheet
							//
							// TO clip the formula, we initialize the newAddressContent instead of the local address since
							// this may be after the shifting of leading/trailing 
							//
							if (isVertical)
							{
								if (address.LastRowIndex < 0)
									newAddressContent = newAddressContent.Value.WithFirstRowIndex(0);

								if (address.FirstRowIndex < 0)
									newAddressContent = newAddressContent.Value.WithFirstRowIndex(0);
								else if (address.FirstRowIndex >= maxRows)
									newAddressContent = newAddressContent.Value.WithFirstRowIndex(maxRows - 1);

								// Check if the LastRowIndex of the newAddressContent has exceeded maxRows, then it should
								// also be clipped . Below code handles that case.
								if (address.LastRowIndex >= maxRows)
									newAddressContent = newAddressContent.Value.WithLastRowIndex(maxRows - 1);
							}
							else
							{
								if (address.LastColumnIndex < 0)
									newAddressContent = newAddressContent.Value.WithFirstColumnIndex((short)0);
								if (address.FirstColumnIndex < 0)
									newAddressContent = newAddressContent.Value.WithFirstColumnIndex((short)0);
								else if (address.FirstColumnIndex >= maxColumns)
									newAddressContent = newAddressContent.Value.WithFirstColumnIndex((short)(maxColumns - 1));

								// Check if the LastColumnIndex of the newAddressContent has exceeded maxColumns, then it should
								// also be clipped . Below code handles that case.
								if (address.LastColumnIndex >= maxColumns)
									newAddressContent = newAddressContent.Value.WithLastColumnIndex(unchecked((short)(maxColumns - 1)));
							}

							tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(newAddressContent.Value));
						}
					}

					if (newAddressRight.HasValue)
					{
						WorksheetRegionAddress address = newAddressRight.Value; // save off the value first.
						if( address.LastColumnIndex >= address.FirstColumnIndex
							&& address.LastRowIndex >= address.FirstRowIndex)
						{
							tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(newAddressRight.Value));
							newRegions++;
						}
					}
				}
			}

			if (regionsChanged)
			{
				// InitializeRegions copies the work list into fresh regions, which is what allows
				// the shared list to be cleared below.
				InitializeRegions(tempRegionWorkList);
				OnCellInRegionChanged();
			}

			// The work list belongs to the shift operation and is reused for the next condition.
			// It must therefore be left empty, even when nothing changed.
			tempRegionWorkList.Clear();

			return regionsChanged;
		}

		internal virtual void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// to be overridden.
		}

		internal void ShiftFormulaHelper(Action<ISupportFormulaShifts, object, string> callback, object context, ref SingleTargetFormula formula, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// Note: formula is by ref since it may be null.
			//
			if (formula != null)
			{
				// The temporary target reference is detached while references shift and put back
				// afterwards. The callback gets the A1 text from before the shift, and only when
				// OnCellsShifted reports a change.
				var existingRef = formula.TargetReference;
				if (existingRef != null)
				{
					// Clear out the temp calc ref.
					formula.SetTargetReference(null, this.Workbook, false);
				}

				string oldFormula = formula.ToString(CellReferenceMode.A1);

				// In a shift, the formula references adjust and remain pointing to the logical cell they
				// were pointing at before
				//
				if (formula.OnCellsShifted(this.Worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
					callback(this, context, oldFormula);

				if (existingRef != null)
				{
					// Restore the temp calc ref.
					formula.SetTargetReference(existingRef, this.Workbook, false);
				}
			}
		}

		/// <summary>
		/// Converts the collection of worksheet regions for this conditional format to a string
		/// </summary>
		/// <param name="crm">Cell reference mode to use</param> 
		/// <param name="includeWorksheetName">Whether to prefix regions with the worksheet name</param>
		/// <returns></returns>
		internal string RegionsToString(CellReferenceMode crm = CellReferenceMode.A1, bool includeWorksheetName = false)
		{
			return RegionsToStringHelper(this.Worksheet, this.Regions, crm, includeWorksheetName, false, null, null);
		}
		internal static string RegionsToStringHelper(Worksheet ws, IList<WorksheetRegion> regions, 
			CellReferenceMode crm = CellReferenceMode.A1, bool includeWorksheetName = false, bool useRelative = false,
			IList<string> list = null, char? unionOperator = null)
		{
			// Null regions give an empty string, and so does an empty list. A single region needs
			// no union operator, so the culture lookup is skipped. When list is given, it receives
			// each region's text in order.
			if (regions == null)
				return string.Empty;

			string rgn = null;
			// Optimize quickly for one region.
			if (regions.Count == 1)
			{
				rgn = regions[0].ToString(crm, includeWorksheetName, useRelative, useRelative);
				list?.Add(rgn);
				return rgn;
			}

			char regionUnionOperator = unionOperator ?? GetRegionUnionOperatorResolved(ws);

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < regions.Count; i++)
			{
				WorksheetRegion region = regions[i];
				if (i > 0)
					sb.Append(regionUnionOperator);

				rgn = region.ToString(crm, includeWorksheetName, useRelative, useRelative);

				sb.Append(rgn);
				list?.Add(rgn);
			}

			return sb.ToString();
		}

		internal static CellReferenceMode ResolveCellReferenceMode(CellReferenceMode? value, Workbook wb)
		{
			// With neither a mode nor a workbook, A1 is used.
			if (!value.HasValue)
			{
				// Use system style.
				if (wb == null) return CellReferenceMode.A1;
				return wb.CellReferenceMode;
			}
			else
			{
				return value.Value;
			}
		}

		void ISupportFormulaShifts.ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			this.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}
	}
}
