using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Per-worksheet list of conditional formats. List position is the evaluation order: index 0 is
    /// checked first, and SetPriority maps a 1-based priority onto that index.
    /// </summary>
    public class ConditionalFormatCollection : IEnumerable< ConditionBase >
    {
        #region Member Vars

        /// <summary>
        /// True only between SnapshotRegionBegin(true) and SnapshotRegionEnd. OnShiftRegion passes
        /// it to ShiftRegions so a shift caused by a cell insert or delete can be handled
        /// differently.
        /// </summary>
        private bool                    _isInCellInsertDelete;
        private Worksheet               _worksheet;
        private readonly List<ConditionBase>   _sortedConditions;

        /// <summary>
        /// The work lists are [ThreadStatic], so each thread reuses its own buffers across
        /// OnShiftRegion calls. They are cleared on entry and before exit, and nothing may rely on
        /// their contents outside that method.
        /// </summary>
        [ThreadStatic]
        internal static List< Tuple<ConditionBase, WorksheetRegionAddress[]> > _ModifiedConditionsWork;

        [ThreadStatic]
        internal static List< Tuple<ISupportFormulaShifts, object, string> > _ModifiedFormulasWork;

        [ThreadStatic]
        internal static List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>> _DeletedConditionsWork;

        [ThreadStatic]
        internal static List<WorksheetRegionAddress> _OriginalAddressesWork;
		#endregion //Member Vars

		#region Constructor
        internal ConditionalFormatCollection(Worksheet worksheet)
        {
            _worksheet       = worksheet;

            _sortedConditions = new List<ConditionBase>();
		}
		#endregion //Constructor

		#region Properties

		#region Count

		/// <summary>
		/// Gets the number of conditions in this collection.
		/// </summary>
		/// <see cref="ConditionalFormatCollection.this[int]"/>
		public int Count
		{
			get
			{
				return _sortedConditions.Count;
			}
		}

		#endregion
				
		#region this[int]
		/// <summary>
		/// Returns the condition at the specified index.
		/// </summary>
		/// <value>The <see cref="ConditionBase"/> object which specifies the conditions for the specified format.</value>
		/// <seealso cref="ConditionalFormatCollection.Count"/>
		public ConditionBase this[int index]
		{
			get
			{
				return _sortedConditions[index];
			}
		}
		#endregion
		#region Workbook
		internal Workbook Workbook
		{
			get
			{
				return _worksheet != null ? _worksheet.Workbook : null;
			}
		}
		#endregion

		#region Worksheet
		internal Worksheet Worksheet
		{
			get
			{
				return _worksheet;  
			}
		}
		#endregion

		#endregion

		#region Methods

		#region Add
		/// <summary>
		/// Appends at the end, the lowest priority. By default it does not notify the workbook, so
		/// InitializeFrom can bulk-load without raising a change per condition.
		/// </summary>
		internal void Add( ConditionBase condition, bool notify = false )
		{
			this.AddCore( _sortedConditions.Count, condition, notify, null );
		}

		/// <summary>
		/// The insert happens before UndoRemove and the notification, so both see the condition
		/// already in the list. undoneAddresses, when given, restores the regions the condition had
		/// before it was removed.
		/// </summary>
		private void AddCore( int insertAtIndex, ConditionBase condition, bool notify = true, IEnumerable<WorksheetRegionAddress> undoneAddresses = null )
		{
			_sortedConditions.Insert( insertAtIndex, condition );

			if ( null != undoneAddresses )
				condition.UndoRemove( undoneAddresses );

			if ( notify )
				condition.NotifyWorkbookOnConditionalFormatChanged();
		}
		#endregion //Add

		#region AddOperatorCondition

		/// <summary>
		/// Creates a new OperatorConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.OperatorConditionalFormat"/>
		/// <seealso cref="ConditionalFormatCollection.AddFormulaCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddRankCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddAverageCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddUniqueCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddDuplicateCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddDateTimeCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddTextCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddBlanksCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddNoBlanksCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddErrorsCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddNoErrorsCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddColorScaleCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddIconSetCondition"/>
		/// <seealso cref="ConditionalFormatCollection.AddDataBarCondition"/>
		public OperatorConditionalFormat AddOperatorCondition( string regionAddress, FormatConditionOperator conditionOperator = FormatConditionOperator.Equal )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			OperatorConditionalFormat condition = new OperatorConditionalFormat(regions, conditionOperator);

			// Every public Add* method inserts at index 0, so the newest condition gets the
			// highest priority and is evaluated before all existing ones.
			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddOperatorCondition
		
		#region AddFormulaCondition

		/// <summary>
		/// Creates a <see cref="Infragistics.Documents.Excel.ConditionalFormatting.FormulaConditionalFormat"/> and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.FormulaConditionalFormat"/>
		public FormulaConditionalFormat AddFormulaCondition( string regionAddress, string formula
			, CellReferenceMode? cellReferenceMode = null )
		{
			WorksheetRegion[] regions = this.VerifyRegionAddress( regionAddress
				, cellReferenceMode );

			FormulaConditionalFormat condition = new FormulaConditionalFormat(regions, formula
				, cellReferenceMode );

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddFormulaCondition
		
		#region AddRankCondition

		/// <summary>
		/// Creates a new RankConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.RankConditionalFormat"/>
		public RankConditionalFormat AddRankCondition( string regionAddress, FormatConditionTopBottom topBottom = FormatConditionTopBottom.Top, int rank = 10 )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			RankConditionalFormat condition = new RankConditionalFormat(regions, topBottom, rank);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddRankCondition
		
		#region AddAverageCondition

		/// <summary>
		/// Creates a new AverageConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.AverageConditionalFormat"/>
		public AverageConditionalFormat AddAverageCondition( string regionAddress, FormatConditionAboveBelow aboveBelow = FormatConditionAboveBelow.AboveAverage )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			AverageConditionalFormat condition = new AverageConditionalFormat(regions, aboveBelow);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddAverageCondition
		
		#region AddUniqueCondition

		/// <summary>
		/// Creates a new UniqueConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.UniqueConditionalFormat"/>
		public UniqueConditionalFormat AddUniqueCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			UniqueConditionalFormat condition = new UniqueConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddUniqueCondition
		
		#region AddDuplicateCondition

		/// <summary>
		/// Creates a new DuplicateConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.DuplicateConditionalFormat"/>
		public DuplicateConditionalFormat AddDuplicateCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			DuplicateConditionalFormat condition = new DuplicateConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddDuplicateCondition
		
		#region AddDateTimeCondition

		/// <summary>
		/// Creates a new DateTimeConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.DateTimeConditionalFormat"/>
		public DateTimeConditionalFormat AddDateTimeCondition( string regionAddress, FormatConditionTimePeriod dateOperator = FormatConditionTimePeriod.Today )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			DateTimeConditionalFormat condition = new DateTimeConditionalFormat(regions, dateOperator);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddDateTimeCondition
		
		#region AddTextCondition

		/// <summary>
		/// Creates a new TextOperatorConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.TextOperatorConditionalFormat"/>
		public TextOperatorConditionalFormat AddTextCondition( string regionAddress, string text = null, FormatConditionTextOperator textOperator = FormatConditionTextOperator.BeginsWith )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			TextOperatorConditionalFormat condition = new TextOperatorConditionalFormat(regions, text, textOperator);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddTextCondition

		#region AddBlanksCondition

		/// <summary>
		/// Creates a new BlanksConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.BlanksConditionalFormat"/>
		public BlanksConditionalFormat AddBlanksCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			BlanksConditionalFormat condition = new BlanksConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddBlanksCondition

		#region AddNoBlanksCondition

		/// <summary>
		/// Creates a new NoBlanksConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.NoBlanksConditionalFormat"/>
		public NoBlanksConditionalFormat AddNoBlanksCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			NoBlanksConditionalFormat condition = new NoBlanksConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddNoBlanksCondition

		#region AddErrorsCondition

		/// <summary>
		/// Creates a new ErrorsConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ErrorsConditionalFormat"/>
		public ErrorsConditionalFormat AddErrorsCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			ErrorsConditionalFormat condition = new ErrorsConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddErrorsCondition

		#region AddNoErrorsCondition

		/// <summary>
		/// Creates a new NoErrorsConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.NoErrorsConditionalFormat"/>
		public NoErrorsConditionalFormat AddNoErrorsCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			NoErrorsConditionalFormat condition = new NoErrorsConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddNoErrorsCondition

		#region AddColorScaleCondition

		/// <summary>
		/// Creates a new ColorScaleConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ColorScaleConditionalFormat"/>
		public ColorScaleConditionalFormat AddColorScaleCondition( string regionAddress, ColorScaleType colorScaleType )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			ColorScaleConditionalFormat condition = new ColorScaleConditionalFormat(regions, colorScaleType);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddColorScaleCondition

		#region AddIconSetCondition

		/// <summary>
		/// Creates a new IconSetConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IconSetConditionalFormat"/>
		public IconSetConditionalFormat AddIconSetCondition( string regionAddress, FormatConditionIconSet iconSet = FormatConditionIconSet.IconSet3TrafficLights1 )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			IconSetConditionalFormat condition = new IconSetConditionalFormat(regions, iconSet);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddIconSetCondition

		#region AddDataBarCondition

		/// <summary>
		/// Creates a new DataBarConditionalFormat and inserts it at the front of the collection.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.DataBarConditionalFormat"/>
		public DataBarConditionalFormat AddDataBarCondition( string regionAddress )
		{
			WorksheetRegion[] regions = VerifyRegionAddress(regionAddress);

			DataBarConditionalFormat condition = new DataBarConditionalFormat(regions);

			this.Insert(0, condition);
			return condition;
		}

		#endregion //AddDataBarCondition

		#region Clear
		/// <summary>
		/// Clears the existing conditions from the collection.
		/// </summary>
		public void Clear()
		{
            // We should remove the conditions in backwards order.
            for ( int i = _sortedConditions.Count - 1; i >= 0; i-- )
                this.RemoveAt( i );
		}
		#endregion //Clear

		#region Contains

		/// <summary>
		/// Determines whether or not the specified condition is in the collection.
		/// </summary>
		/// <seealso cref="ConditionalFormatCollection.IndexOf"/>
		public bool Contains( ConditionBase condition )
		{
			return _sortedConditions.Contains( condition );
		}

		#endregion //Contains

		#region GetEnumerator

		#region IEnumerable<ConditionBase> Implementation

		/// <summary>
		/// Returns an enumerator to be used in a foreach block
		/// </summary>
		public IEnumerator<ConditionBase> GetEnumerator()
		{
			return ((IList<ConditionBase>)_sortedConditions).GetEnumerator();
		}

		#endregion // ConditionBase Implementation

		#region IEnumerable Implementation

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<ConditionBase>)this).GetEnumerator();
		}

		#endregion // IEnumerable Implementation
		#endregion // GetEnumerator

		#region GetFormatsForCell

		/// <summary>
		/// Orders by ascending Priority. A null compares less than any condition, so nulls sort
		/// first, and two nulls are equal.
		/// </summary>
		private class PriorityConditionComparer : IComparer<ConditionBase>
		{
			internal static readonly IComparer<ConditionBase> Instance = new PriorityConditionComparer();

			#region Compare

			public int Compare( ConditionBase x, ConditionBase y )
			{
				if ( null == x )
					return null == y ? 0 : -1;
				else if ( null == y )
					return 1;

				return x.Priority.CompareTo( y.Priority );
			}

			#endregion // Compare
		}

		/// <summary>
		/// Appends to the caller's list without clearing it, in collection order, so the
		/// highest-priority matches come first. Null entries are skipped.
		/// </summary>
		internal void GetFormatsForCell(List<ConditionBase> list, int rowIndex, short columnIndex)
		{
			List<ConditionBase> listSorted = _sortedConditions;

            int count = listSorted.Count;
            for (int i = 0; i < count; i++)
            {
                ConditionBase format = listSorted[i];
                if (null != format)
                {
                    if (format.IsCellInRegion(rowIndex, columnIndex))
                        list.Add( format );
                }
            }
		}

		#endregion //GetFormatsForCell
		#region HasFormatsWithFormatStrings
		internal bool HasFormatsWithFormatStrings(int rowIndex, short columnIndex)
		{
			int count = this.Count;

			{
				for (int i = 0; i < count; i++)
				{
					ConditionalFormatBase format = this[i] as ConditionalFormatBase;

					// Only formats whose CellFormat has a non-empty FormatString count. Returns
					// true on the first region that contains the cell.
					if (format != null && false == string.IsNullOrEmpty(format.CellFormat.FormatString) )
					{
						for (int j = 0; j < format.Regions.Count; j++)
						{
							WorksheetRegion region = format.Regions[j];

							if (region.Contains(rowIndex, columnIndex))
								return true;
						}
					}
				}
			}

			return false;
		}
		#endregion //HasFormatsWithFormatStrings

		#region IndexOf

		/// <summary>
		/// Returns the index of the specified condition or -1 if it does not exist in the collection.
		/// </summary>
		/// <seealso cref="ConditionalFormatCollection.Contains"/>
		public int IndexOf( ConditionBase condition )
		{
			return _sortedConditions.IndexOf( condition );
		}

		#endregion //IndexOf

        #region Insert
        internal void Insert(int index, ConditionBase condition)
		{
			// Pass the notify argument to force the format to notify the workbook.
			this.AddCore( index, condition, true, null );
		}
        #endregion // Insert

        #region IterateFormulas
        internal void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            for (int i = this.Count, j = 0; j < i; j++)
                this._sortedConditions[j].IterateFormulas(callback);
        }
        #endregion // IterateFormulas

        #region OnCellChange
        internal void OnCellChange(WorksheetRow row, int columnIndex)
		{
			Workbook workbook = this.Workbook;

			// Change notifications are suppressed while the workbook loads. Loaded conditions are
			// not re-evaluated cell by cell.
			if (workbook.IsLoading)
				return;

			int count = _sortedConditions.Count;

			int rowIndex = row.Index;
			short column = (short)columnIndex;

			for (int i = 0; i < count; i++)
			{
				ConditionBase format = _sortedConditions[i];

				FormatConditionNotificationType notificationType = format.NotificationType;

				// WhenAnyCellChanges notifies for every edit anywhere on the sheet. Only
				// WhenCellInRegionChanges falls through to the region test below. Unknown types
				// are ignored, the same as NoneRequired.
				switch (notificationType)
				{
					case FormatConditionNotificationType.NoneRequired:
						{
							continue;
						}
					case FormatConditionNotificationType.WhenAnyCellChanges:
						{
							format.NotifyWorkbookOnConditionalFormatChanged();
                            continue;
						}
					case FormatConditionNotificationType.WhenCellInRegionChanges:
						{
							break;
						}
					default:
						{
							continue;
						}
				}

				// OnCellInRegionChanged runs at most once per format, even when several of its
				// regions contain the cell. The workbook, however, is told about every region that
				// contains it.
				bool notifyCalled = true;
				for (int j = 0; j < format.Regions.Count; j++)
				{
					WorksheetRegion region = format.Regions[j];

					if (region.Contains(rowIndex, column))
					{
                        if (notifyCalled)
                        {
                            notifyCalled = false;
                            format.OnCellInRegionChanged();
                        }
						workbook.OnConditonalFormatChanged(region);
					}
				}
			}
		}
		#endregion // OnCellChange

		#region OnCurrentFormatChanged
		internal void OnCurrentFormatChanged(WorkbookFormat oldFormat)
		{
			// only convert when going from an xlsx format to an xls format
			if (oldFormat < WorkbookFormat.Excel2007)
				return;

			if (_worksheet.CurrentFormat >= WorkbookFormat.Excel2007)
				return;

			for (int i = 0; i < _sortedConditions.Count; i++)
			{
				ConditionBase condition = _sortedConditions[i];
				// Conversion may drop regions the older format cannot hold. A condition left with
				// no regions is taken out directly rather than through RemoveAt, so neither Remove
				// nor the workbook notification runs for it. i-- revisits the slot that moved
				// down.
				condition.OnConvertToExcel97To2003Format();

				if (condition.Regions.Count == 0)
				{
					_sortedConditions.RemoveAt(i);
					i--;
				}
			}
		}
		#endregion // OnCurrentFormatChanged

		#region OnGeneralFormatCellInitialValue
		internal bool OnGeneralFormatCellInitialValue(List<ConditionBase> list, int rowIndex, short columnIndex, bool isNumeric)
		{
			if (_worksheet.Tables.IsCellInTable(rowIndex, columnIndex))
				return false;

			this.GetFormatsForCell(list, rowIndex, columnIndex);

			// The initial value is inferred only when at most one condition already covers the
			// cell, and never for A1, which has no cell above or to the left.
			if (list.Count > 1 || (rowIndex == 0 && columnIndex == 0))
				return false;

			list.Clear();
			
			// the initial value of a general formatted cell is derived from a condition if the cells in the
			// row and column preceding it, up to 3 cells, were of the same condition
			//
			int maxRow = Math.Max(0, rowIndex - 3);
			int maxColumn = Math.Max(0, columnIndex - 3);

			// we are forced to start with an above or left cell 
			bool isAbove = rowIndex == maxRow;
			
			// set the start of the current cell we are checking, being careful not to start beyond our boundaries
			int currRow = isAbove ? rowIndex : rowIndex - 1;
			short currColumn = isAbove ? (short)(columnIndex - 1) : columnIndex;

			while (currColumn >= maxColumn && currRow >= maxRow)
			{
				// GetFormatsForCell appends to the list, which was emptied after the original
				// cell was checked, so it holds only this neighbour's matches.
				this.GetFormatsForCell(list, currRow, currColumn);

				if (list.Count > 0)
				{
					// eliminate any conditions that don't fit the pattern of adding this cell and the original cells 
					for (int i = 0; i < list.Count; i++)
					{
						ConditionBase condition = list[i];

						// A condition survives only if it tests the cell's value kind, the
						// neighbour is outside any table, and ExpandRegion accepts growing it to
						// cover the original cell. ExpandRegion can change the condition, so it is
						// evaluated last.
						bool keepCondition = isNumeric ? condition.TestsNumbers : condition.TestsStrings;

						// if the cell is within a table then remove it
						if (keepCondition)
							keepCondition = !_worksheet.Tables.IsCellInTable(currRow, currColumn);

						if (keepCondition)
							keepCondition = condition.ExpandRegion(rowIndex, columnIndex, !isAbove);

						if (!keepCondition)
						{
							list.RemoveAt(i);
							i--;
						}
					}

					// The first neighbour with a surviving condition ends the search and returns
					// true. The expanded conditions remain in the list.
					if (list.Count > 0)
						return true;
				}

				// toggle whether we're looking above or to the left of the current cell
				isAbove = currRow <= maxRow;

				// decrement the appropriate part of our current row/column
				if (isAbove)
					currColumn--;
				else
					currRow--;
			}

			return false;
		}
		#endregion //OnGeneralFormatCellInitialValue

		#region OnMergedCellAdd
		internal void OnMergedCellAdd(WorksheetMergedCellsRegion mergedRegion)
		{
			if (_worksheet.IsLoading)
				return;

			WorksheetRegionAddress address = mergedRegion.Address;

			// The first cell of the merge keeps its formats. The rest of the merged area is passed
			// as references so each condition can drop them from its regions.
			WorksheetCellAddress cellAddress = new WorksheetCellAddress(address.FirstRowIndex, address.FirstColumnIndex);
			WorksheetRegionAddress cellRegionAddress = new WorksheetRegionAddress(cellAddress, cellAddress);

			// a collection of references for the merged cells other than the first cell
			WorksheetReferenceCollection mergedCellReferences = new WorksheetReferenceCollection(mergedRegion);
			mergedCellReferences.Remove(cellRegionAddress);

			for (int i = 0; i < _sortedConditions.Count; i++)
			{
				ConditionBase format = _sortedConditions[i];

				format.ProcessMergedCellAdd(cellAddress, mergedCellReferences);

				if (format.Regions.Count == 0)
				{
					// A condition left without regions is removed through RemoveAt, so it is
					// detached and notified. i-- keeps the loop from skipping the next condition.
					this.RemoveAt(i);
					i--;
				}
			}
		}
		#endregion // OnMergedCellAdd

		#region OnShiftRegion
		internal void OnShiftRegion(
			CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// Undo replays are skipped here. Restoring conditions is left to the undo path,
			// through AddCore's undoneAddresses.
			if (operationOverride != null && operationOverride.IsUndoOperation)
				return;

			if (_ModifiedConditionsWork == null)
				_ModifiedConditionsWork = new List<Tuple<ConditionBase, WorksheetRegionAddress[]>>();
			else
				_ModifiedConditionsWork.Clear();

			if (_ModifiedFormulasWork == null)
				_ModifiedFormulasWork = new List<Tuple<ISupportFormulaShifts, object, string>>();
			else
				_ModifiedFormulasWork.Clear();

			if (_DeletedConditionsWork == null)
				_DeletedConditionsWork = new List<Tuple<ConditionBase, int, WorksheetRegionAddress[]>>();
			else
				_DeletedConditionsWork.Clear();

			if (_OriginalAddressesWork == null)
				_OriginalAddressesWork = new List<WorksheetRegionAddress>();
			else
				_OriginalAddressesWork.Clear();

			Worksheet worksheet = shiftOperation.Worksheet;

			// Addresses are captured before ShiftRegions runs, so the pre-shift regions are still
			// known for any condition that was altered or emptied.
			for (int i = 0; i < _sortedConditions.Count; i++)
			{
				ConditionBase condition = _sortedConditions[i];

				_OriginalAddressesWork.Clear();
				ReadOnlyCollection<WorksheetRegion> regions = condition.Regions;

				bool removed;

				for (int j = 0; j < regions.Count; j++)
				{
					WorksheetRegion region = regions[j];
					WorksheetRegionAddress originalAddress = region.Address;
					_OriginalAddressesWork.Add(originalAddress);
				}

				removed = condition.ShiftRegions(_isInCellInsertDelete, shiftOperation, operationOverride, _OriginalAddressesWork);

				// Formulas are shifted only for conditions that still have regions. An emptied
				// condition is about to be dropped.
				if (condition.Regions.Count > 0)
				{
					((ISupportFormulaShifts)condition).ShiftFormulas((s, x, f) => _ModifiedFormulasWork.Add(Tuple.Create(s,x,f)), shiftOperation, operationOverride);
				}

				if (removed)
				{
					if (condition.Regions.Count == 0)
					{
						condition.Remove();
						// i + Count gives the condition's index before any removal in this pass.
						// Example: removals at loop index 2 and then at loop index 2 again give
						// stored indexes 2 and 3.
						_DeletedConditionsWork.Add(Tuple.Create(condition, i + _DeletedConditionsWork.Count, _OriginalAddressesWork.ToArray()));

						// RemoveAt is not used here because it notifies per condition. Remove()
						// has already detached the condition, and the list entry is dropped
						// directly.
						_sortedConditions.RemoveAt(i);
						i--;
					}
					else
						_ModifiedConditionsWork.Add(Tuple.Create(condition, _OriginalAddressesWork.ToArray()));
				}
			}

			_OriginalAddressesWork.Clear();

			// Notifications are sent only after the loop, so the workbook sees every condition in
			// its final shifted state.
			foreach (var tuple in _ModifiedConditionsWork)
				// the condition has already been updated with the new regions
				tuple.Item1.NotifyWorkbookOnConditionalFormatChanged();

			// for now, don't bother with the notification
			_ModifiedFormulasWork.Clear();

			_ModifiedConditionsWork.Clear();
			_DeletedConditionsWork.Clear();
		}
		#endregion // OnShiftRegion

		#region Remove
		/// <summary>
		/// Removes a specific condition from the collection and returns true if the condition is found and removed.
		/// </summary>
		public bool Remove( ConditionBase condition )
		{
			int index = _sortedConditions.IndexOf( condition );
			if ( index < 0 )
				return false;

			this.RemoveAt( index );

			return true;
		}
		#endregion //Remove

		#region RemoveAt
		/// <summary>
		/// Removes the condition at the specified index.
		/// </summary>
		/// <param name="index">The position of the condition object in the collection.</param>
		public void RemoveAt( int index )
		{
			ConditionBase condition = _sortedConditions[ index ];

			condition.Remove();
			_sortedConditions.RemoveAt( index );

			condition.NotifyWorkbookOnConditionalFormatChanged();
		}
		#endregion //RemoveAt

		#region SetPriority

		internal void SetPriority( int priority, ConditionBase condition )
		{
			int index = _sortedConditions.IndexOf( condition );

			if ( index < 0 )
				return;

			// Priority is 1-based and clamped to the list. With 3 conditions, priority 0 maps to
			// index 0, and priority 10 maps to index 2. A condition not in this collection is
			// ignored.
			int newIndex = priority - 1;
			newIndex = Math.Max( 0, Math.Min( newIndex, _sortedConditions.Count - 1 ) );

			// The condition is removed before the clamped index is used. Example: moving index 0
			// to priority 3 in a list of 3 inserts it at index 2, the end of the 2-item list.
			_sortedConditions.RemoveAt( index );
			_sortedConditions.Insert( newIndex, condition );
			condition.NotifyWorkbookOnConditionalFormatChanged();
		}

		#endregion // SetPriority
		#region SnapshotRegionBegin
		/// <summary>
		/// Must be paired with SnapshotRegionEnd. The flag stays set for every OnShiftRegion call
		/// in between.
		/// </summary>
		internal void SnapshotRegionBegin( bool calledFromCellInsertDelete = false )
		{
			_isInCellInsertDelete = calledFromCellInsertDelete;
		}
		#endregion // SnapshotRegionBegin

		#region SnapshotRegionEnd
		internal void SnapshotRegionEnd( )
		{
			_isInCellInsertDelete = false;
		}
		#endregion // SnapshotRegionEnd

		#region VerifyRegionAddress
		private WorksheetRegion[] VerifyRegionAddress(string regionAddress)
		{
			return _worksheet.GetRegions(regionAddress, _worksheet.CellReferenceMode);
		}

		/// <summary>
		/// A null cellReferenceMode falls back to the worksheet's own mode. GetRegions parses the
		/// address, and any validation of it happens there.
		/// </summary>
		private WorksheetRegion[] VerifyRegionAddress(string regionAddress, CellReferenceMode? cellReferenceMode )
		{
			return _worksheet.GetRegions( regionAddress, cellReferenceMode != null 
				? cellReferenceMode.Value : _worksheet.CellReferenceMode);
		}
		#endregion //VerifyRegionAddress
		#endregion //Methods

        internal void InitializeFrom(IList<ConditionBase> source)
        {
            // Clear runs first, so existing conditions are detached and notified even when the
            // source is null or empty.
            this.Clear();

            if (source == null || source.Count < 1)
                return;

            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                ConditionBase condition = source[i];

                // Source order is preserved, so source[0] keeps the highest priority. No
                // per-condition notification is raised.
                this.Add(condition, false);
            }
        }
	}
}
