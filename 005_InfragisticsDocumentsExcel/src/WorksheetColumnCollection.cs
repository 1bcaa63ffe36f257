using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// A collection of <see cref="WorksheetColumn"/> objects.
    /// </summary>
    public class WorksheetColumnCollection : RowColumnCollectionBase<WorksheetColumn>
    {
		/// <summary>
		/// Adapts a column insert or remove to the cell shift machinery. It always shifts columns
		/// and never rows, and its PerformShift moves the collection items and tells the worksheet
		/// which columns were inserted or removed.
		/// </summary>
		private class InsertRemoveOperationWrapper : ICellShiftOperationOverride
		{
			readonly WorksheetColumnCollection _collection;

			readonly int _count;
			readonly int _index;

			internal readonly WorksheetColumn[] _deletedColumns;

			internal readonly bool IsInsert;
			internal readonly bool IsUndo;

			internal InsertRemoveOperationWrapper(
				WorksheetColumnCollection collection,
				int index, int count, bool isInsert,
				WorksheetColumn[] deletedColumns, 
				bool isUndo )
			{
				this._collection = collection;
				this._count = count;
				this._index = index;

				this.IsInsert = isInsert;
				this.IsUndo = isUndo;

				this._deletedColumns = deletedColumns;
			}

			#region ICellShiftOperationOverride Members

			#region Count

			public int Count
			{
				get { return this._count; }
			}

			#endregion Count

			#region Index

			public int Index
			{
				get { return this._index; }
			}

			#endregion Index

			bool ICellShiftOperationOverride.ShiftsColumns
			{
				get { return true; }
			}

			bool ICellShiftOperationOverride.ShiftsRows
			{
				get { return false; }
			}

			bool ICellShiftOperationOverride.IsRemoveOperation
			{
                get { return !this.IsInsert; }
			}

			bool ICellShiftOperationOverride.IsUndoOperation
			{
				get { return this.IsUndo; }
			}

			bool ICellShiftOperationOverride.PerformsShift
			{
				get { return true; }
			}

			#region Worksheet

			public Worksheet Worksheet
			{
				get { return this._collection.Worksheet; }
			}

			#endregion Worksheet

			void ICellShiftOperationOverride.OnBeforeShift( CellShiftOperation shiftOperation )
			{
				// Nothing needs to be done before the shift
			}

			bool ICellShiftOperationOverride.PerformShift( CellShiftOperation shiftOperation )
			{
				WorksheetColumnCollection collection = this._collection;

				if ( this.IsInsert )
				{
					collection.InsertItems( this.Index, this.Count );
					this.Worksheet.OnColumnsInserted( (short)this.Index, (short)this.Count );
				}
				else
				{
					collection.RemoveItems( this.Index, this.Count );
					this.Worksheet.OnColumnsRemoved( (short)this.Index, (short)this.Count );
				}

				return false;
			}

			#endregion ICellShiftOperationOverride Members
		}

        static WorksheetColumnCollection()
        {
            
        }

        #region Constructor
        internal WorksheetColumnCollection( Worksheet parentWorksheet )
            : base( parentWorksheet, Workbook.GetMaxColumnCount(parentWorksheet.CurrentFormat) )
        {
            
        }
        #endregion

        #region Methods

        #region Public Methods

        #region Insert

		/// <summary>
		/// Inserts a series of columns at the specified location on the worksheet.
		/// </summary>
		/// <param name="index">The index of the column that will be inserted.</param>
		/// <param name="count">The number of columns that will be inserted. This value must be zero or greater.</param>
		/// <exception cref="InvalidOperationException">
		/// <p class="body">This exception is thrown if the <paramref name="count"/> cannot be fit to the right 
		/// of <paramref name="index"/></p>
		/// <p class="note"><b>Note:</b> The maximim number of columns depends on the file type being saved to. For
		/// instance, Excel 2007 (.xlsx) files support a maximum of 16,384 columns. For more information, see
		/// this topic: <see cref="Workbook.SaveAs(System.IO.Stream, ExcelFileFormat)"/></p>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <p class="body">This exception is thrown if the count is less than 1.</p>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <p class="body">This exception is thrown if the index is less than 0.</p>
		/// </exception>
		/// <remarks>
		/// <p class="body">Inserting a column will shift existing columns to the right to make room for the inserted column.</p>
		/// <p class="body">If the <see cref="Worksheet.DefaultTable"/> overlaps the insertion point, the table will either
		/// expand or shift, depending on whether it is the type of table that can expand.</p>
		/// <p class="body">Any uncommitted table changes will automatically be committed when column insert is performed.</p>
		/// <p class="body">Any <see cref="WorksheetConditionalFormatting"/> collections which overlap the insertion point will also 
		/// be shifted according to the same rules.</p>
		/// </remarks>
		/// <seealso cref="Remove"/>
		/// <seealso cref="Workbook.SaveAs(System.IO.Stream, ExcelFileFormat)"/>
		/// <seealso cref="Worksheet.DefaultTable"/>
		/// <seealso cref="CellShiftType.WorksheetColumns"/>
		/// <seealso cref="WorksheetConditionalFormatting"/>
		public void Insert( int index, int count = 1 )
        {
            // Checked first: a worksheet with no workbook has been deleted, so nothing may be
            // shifted.
            this.VerifyWorkbook();

            int maxCount = this.MaxCount;

            if ( index < 0 )
				throw new System.IndexOutOfRangeException( "index" );

			if ( count < 1 )
				throw new System.ArgumentOutOfRangeException( "count" );

			// With MaxCount 100, an insert at index 98 allows a count of at most 2.
			if (index + count > maxCount)
				throw new System.InvalidOperationException("Max columns exceeded");

			InsertRemoveOperationWrapper operationWrapper = this.CreateInsertRemoveOperation( index, count, true );

            this.PerformCellShift( index, count, true, operationWrapper );
        }

		private InsertRemoveOperationWrapper CreateInsertRemoveOperation( int index, int count, bool isInsert )
		{
			Debug.Assert( this.Worksheet != null );

			int maxCount = this.MaxCount;

			// If this is an insert operation, the columns that will be deleted are at the other end of the collection.
			int deletedIndex = isInsert ? maxCount - count : index;
			// These are the columns that no longer exist after the operation. On insert the last
			// count columns are pushed off the end (MaxCount 100 with count 3 gives 97..99), and
			// on remove it is the removed range itself. They are copied into an array before the
			// shift so they can be notified after it.
			List<WorksheetColumn> deletedColumns = new List<WorksheetColumn>( this.GetTreeItemsInRange(deletedIndex, deletedIndex + count - 1, true) );

			return new InsertRemoveOperationWrapper( this, index, count, isInsert, deletedColumns.ToArray(), false );
		}

		private InsertRemoveOperationWrapper PerformCellShift(
			int index,
			int count,
			bool isInsert,
			InsertRemoveOperationWrapper operationWrapper )
		{
            // Shift window. With MaxCount 100, an insert at index 5 with count 2 moves columns
            // 5..97 onto 7..99, so the last two columns fall off the end. A remove at index 5 with
            // count 2 moves columns 7..99 onto 5..97.
            short shiftIndex = isInsert ? (short)index : (short)( index + count );
            short shiftEndIndex = isInsert ? (short)( this.MaxCount - ( 1 + count ) ) : (short)( this.MaxCount - 1 );
			int shiftAmount = isInsert ? count : -count;

			// Rows 0 through the last row of the current format, so entire columns shift.
			CellShiftOperation shiftOperation = new CellShiftOperation( this.Worksheet,
				0,
				null,
				0, Workbook.GetMaxRowCount( this.Worksheet.CurrentFormat ) - 1, // whole columns
				shiftIndex, shiftEndIndex,
				shiftAmount, false );

			// Cells in an inserted region take their format from the stationary cells next to it.
			// Syncing cell formats into merged regions is suppressed for this shift.
			WorksheetCellShiftResult result = this.Worksheet.ShiftCells(
				shiftOperation,
				CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion,
				operationWrapper,
				false,
				CellFormatValueChangedOptions.PreventCellToMergedRegionSynchronization );

			this.ProcessCellShiftResult( result.Result );

			//Dispose all the columns deleted as a result of the shift.
			foreach ( WorksheetColumn deletedColumn in operationWrapper._deletedColumns )
			{
				deletedColumn.OnRemovedFromCollection();
			}

			Workbook wb = Worksheet.Workbook;
			this.Worksheet.OnOperationWithShiftEnd();

			// Reconnect references, because we may need to update Formula CellReference/AreaReference addresses
			if( null != wb )
				wb.IterateFormulas(new Action<Sheet, Formula>((ws, f) => f.ReconnectReferences(wb)),true);

			Worksheet.RemoveDisconnectedVisitedHyperlinks();

			this.Worksheet.ProcessShiftOperationFinalCleanup();


			return operationWrapper;
		}

		#endregion Insert

		#region Remove

		/// <summary>
		/// Removes a series of columns at the specified location on the worksheet.
		/// </summary>
		/// <param name="index">The index of the column where the deletion will start.</param>
		/// <param name="count">The number of columns that will be removed. This value must be zero or greater.</param>
		/// <exception cref="InvalidOperationException">
		/// <p class="body">This exception is thrown if the <paramref name="count"/> cannot be fit to the left 
		/// of <paramref name="index"/></p>
		/// <p class="note"><b>Note:</b> The maximim number of columns depends on the file type being saved to. For
		/// instance, Excel 2007 (.xlsx) files support a maximum of 16,384 columns. For more information, see
		/// this topic: <see cref="Workbook.SaveAs(System.IO.Stream, ExcelFileFormat)"/></p>
		/// </exception>
		/// <exception cref="IndexOutOfRangeException">
		/// <p class="body">This exception is thrown if the index is less than 0.</p>
		/// </exception>
		/// <remarks>
		/// <p class="body">Removing a column will shift existing columns to the left to fill the space left by the removed column.</p>
		/// <p class="body">If the <see cref="Worksheet.DefaultTable"/> overlaps the deletion region, the table will either
		/// contract or shift, depending on whether it is the type of table that can contract.</p>
		/// <p class="body">Any uncommitted table changes will automatically be committed when column remove is performed.</p>
		/// <p class="body">Any <see cref="WorksheetConditionalFormatting"/> collections which overlap the deletion region will also 
		/// be shifted according to the same rules.</p>
		/// </remarks>
		/// <seealso cref="Insert(int,int)"/>
		/// <seealso cref="Workbook.SaveAs(System.IO.Stream, ExcelFileFormat)"/>
		/// <seealso cref="Worksheet.DefaultTable"/>
		/// <seealso cref="CellShiftType.WorksheetColumns"/>
		/// <seealso cref="WorksheetConditionalFormatting"/>
        public void Remove( int index, int count = 1)
        {
            this.VerifyWorkbook();

            int maxCount = this.MaxCount;

            if ( index < 0 )
				throw new System.IndexOutOfRangeException( "index" );

            if ( count < 1 )
                throw new System.IndexOutOfRangeException("count");

			// The removed range must lie inside the column range; with MaxCount 100, a remove at
			// index 98 allows a count of at most 2.
			if ( index + count > maxCount )
				throw new System.InvalidOperationException( "Max columns exceeded" );

			InsertRemoveOperationWrapper operationWrapper = this.CreateInsertRemoveOperation( index, count, false );

			this.PerformCellShift( index, count, false, operationWrapper );
        }

		private void VerifyWorkbook()
		{
			if ( this.Worksheet.Workbook == null )
				throw new System.InvalidOperationException( "The worrksheet has been deleted" );
		}

		#endregion Remove

		#endregion Public Methods

		#region Internal Methods

		#region GetItemIndex

		internal override int GetItemIndex( WorksheetColumn column )
		{
			return column.Index;
		}

		#endregion //GetItemIndex

        #region GetItemsInRange

        internal override IEnumerable<WorksheetColumn> GetItemsInRange( int startIndex, int endIndex, bool enumerateForwards )
        {
            return this.Worksheet.GetColumnsInRange( (short)startIndex, (short)endIndex, enumerateForwards );
        }

        #endregion //GetItemsInRange

		#region CreateValue

        internal override WorksheetColumn CreateValue( int index )
        {
            return new WorksheetColumn( this.Worksheet, (short)index );
        }

		#endregion //CreateValue

        #region GetEnumeratorHelper

        internal override IEnumerator<WorksheetColumn> GetEnumeratorHelper()
        {
            return this.GetItemsInRange( 0, this.MaxCount - 1, true ).GetEnumerator();
        }

        #endregion GetEnumeratorHelper

		/// <summary>
		/// A column stays valid in the collection until it is removed.
		/// </summary>
		internal override bool IsItemStillValid( WorksheetColumn column )
		{
			return !column.WasRemoved;
		}

		internal override void InitializeItemIndex( WorksheetColumn column, int index, bool applyingChangesToTree )
		{
			column.InitializeIndex( index, applyingChangesToTree );
		}

		/// <summary>
		/// The index is not reported; the message gives the workbook's maximum column count
		/// instead.
		/// </summary>
		internal override void ThrowIndexOutOfRangeException( int index )
		{
			throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_MaxColumns", this.Worksheet.Workbook.MaxColumnCountInternal ) );
		}

		#region MaxCount

		/// <summary>
		/// This depends on the worksheet's current format, so it can change whenever the format
		/// changes. Insert, Remove and the shift window all read it afresh.
		/// </summary>
		protected internal override int MaxCount
		{
			get 
			{
				return Workbook.GetMaxColumnCount( this.Worksheet.CurrentFormat );
			}
		}

		#endregion MaxCount

		#region OnCurrentFormatChanged

		/// <summary>
		/// Each column is told of the change after the base collection has handled it.
		/// </summary>
		internal override void OnCurrentFormatChanged()
		{
			base.OnCurrentFormatChanged();

			foreach ( WorksheetColumn column in this )
				column.OnCurrentFormatChanged();
		}

		#endregion // OnCurrentFormatChanged

		#region VerifyFormatLimits

		/// <summary>
		/// Limits are checked on the column blocks rather than on each column.
		/// </summary>
		internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			IEnumerator<WorksheetColumnBlock> enumerator = this.Worksheet.ColumnBlocks.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator.Current.VerifyFormatLimits(limitErrors, testFormat);
			}
		}

		#endregion // VerifyFormatLimits

		#endregion //Internal Methods

		#endregion //Methods

		/// <summary>
		/// Sums column widths, in block width units, up to the left edge of leftColumnIndex and of
		/// rightColumnIndex. Hidden blocks count as zero width unless treatAllAsVisible is set, and
		/// a negative block width means the worksheet default width. For example, a single block
		/// 0..9 of width 100 with left 3 and right 12 gives 300 and 1000.
		/// </summary>
		internal void GetDistanceToLeftOfColumnsIn256ths( int leftColumnIndex, int rightColumnIndex, out int distanceToLeftColumnIn256ths, out int distanceToRightColumnIn256ths, bool treatAllAsVisible = false)
		{
			distanceToLeftColumnIn256ths = 0;
			distanceToRightColumnIn256ths = 0;

			int defaultColumnWidth = this.Worksheet.DefaultColumnWidth;

			foreach (WorksheetColumnBlock block in this.Worksheet.ColumnBlocks)
			{
				int columnWidth = 0;

				if (treatAllAsVisible || block.Hidden == false)
				{
					if (block.Width < 0)
					{
						columnWidth = defaultColumnWidth;
					}
					else 
					{
						columnWidth = block.Width;
					}
				}

				// These count the block's columns lying before each index, clamped at zero for
				// blocks that start at or after it.
				int countForColumnsBeforeTag = Math.Max(0, Math.Min(block.LastColumnIndex, leftColumnIndex - 1) - block.FirstColumnIndex + 1);
				int countForColumnsBeforeCommDiv = Math.Max(0, Math.Min(block.LastColumnIndex, rightColumnIndex - 1) - block.FirstColumnIndex + 1);

				// The early return relies on blocks being enumerated in ascending column order.
				// Both counts are zero only once a block starts at or after both indexes, so no
				// later block can add width.
				if (countForColumnsBeforeTag == 0 && countForColumnsBeforeCommDiv == 0)
				{
					return;
				}

				distanceToLeftColumnIn256ths += countForColumnsBeforeTag * columnWidth; 
				distanceToRightColumnIn256ths += countForColumnsBeforeCommDiv * columnWidth;
			}
		}
		/// <summary>
		/// Inverse of GetDistanceToLeftOfColumnsIn256ths: it turns the two distances into column
		/// indexes and leaves in them the remaining offset inside the found column. Hidden blocks
		/// have zero total width and are passed over. The method returns as soon as the right index
		/// is found, and if the distance runs past every block the right index is clamped to the
		/// last column.
		/// </summary>
		internal void GetIndexesOfColumnsIn256ths( ref int distanceToLeftColumnIn256ths, ref int distanceToRightColumnIn256ths, out int leftColumnIndex, out int rightColumnIndex, bool treatAllAsVisible = false)
		{
			leftColumnIndex = 0;
			rightColumnIndex = 0;

			bool distanceLeftSet = false;

			int defaultColumnWidth = this.Worksheet.DefaultColumnWidth;

			foreach (WorksheetColumnBlock block in this.Worksheet.ColumnBlocks)
			{
				int columnWidth = 0;

				if (treatAllAsVisible || block.Hidden == false)
				{
					if (block.Width < 0)
					{
						columnWidth = defaultColumnWidth;
					}
					else 
					{
						columnWidth = block.Width;
					}
				}

				int colCount = (block.LastColumnIndex) - block.FirstColumnIndex + 1;
				int colTotalDistance = columnWidth * colCount;

				// The left index is resolved once; later blocks only keep advancing the right one.
				if (!distanceLeftSet)
				{
					// A distance equal to the block total falls into the next block. For a block
					// 0..9 of width 100, a distance of 250 gives column 2 with 50 left over, while
					// a distance of 1000 moves on with index 10 and 0 left.
					if (distanceToLeftColumnIn256ths < colTotalDistance)
					{
						int colDif = distanceToLeftColumnIn256ths / columnWidth;
						leftColumnIndex += colDif;
						distanceToLeftColumnIn256ths -= (colDif * columnWidth);
						distanceLeftSet = true;
					}
					else 
					{
						distanceToLeftColumnIn256ths -= colTotalDistance;
						leftColumnIndex += colCount;
					}
				}

				if (distanceToRightColumnIn256ths < colTotalDistance)
				{
					int colDif = distanceToRightColumnIn256ths / columnWidth;
					rightColumnIndex += colDif;
					distanceToRightColumnIn256ths -= (colDif * columnWidth);
					return;
				}
				else 
				{
					distanceToRightColumnIn256ths -= colTotalDistance;
					rightColumnIndex += colCount;
				}

			}

			if (rightColumnIndex >= this.MaxCount)
			{
				rightColumnIndex = this.MaxCount - 1;
			}
		}

		/// <summary>
		/// Makes exactly the columns in hiddenColumns hidden. The currently hidden columns are
		/// gathered from the blocks first, so no Hidden flag changes while ColumnBlocks is being
		/// enumerated. Those still listed in hiddenColumns are dropped from the set, and the rest
		/// are unhidden.
		/// </summary>
		internal void InitializeFrom(HiddenColumnCollection hiddenColumns)
		{
			HashSet<WorksheetColumn> hiddenItems = new HashSet<WorksheetColumn>();

			foreach (WorksheetColumnBlock block in this.Worksheet.ColumnBlocks)
			{
				if (block.Hidden)
				{
					for (int i = block.FirstColumnIndex; i <= block.LastColumnIndex; i++)
						hiddenItems.Add(this[i]);
				}
			}

			foreach (WorksheetColumn column in hiddenColumns)
			{
				hiddenItems.Remove(column);
				column.Hidden = true;
			}

			foreach (WorksheetColumn column in hiddenItems)
			{
				column.Hidden = false;
			}
		}

		#region Indexer

		/// <summary>
		/// Indexer. Gets a <see cref="WorksheetColumn"/> with the specified index from the collection.
		/// </summary>
		/// <param name="index">The column index. Possible values: 0 to <see cref="MaxCount"/> - 1.</param>
		/// <returns>The <see cref="WorksheetColumn"/> with the specified index.</returns>
		/// <remarks>
		/// <p class="body">
		/// If a <see cref="WorksheetColumn"/> with the specified <paramref name="index"/> does not exist it will be created using the
		/// default style, according to the rules outlined here: <see cref="Cells(int, int)"/>.
		/// </p>
		/// </remarks>
		public WorksheetColumn this[int index] { get { return this.InternalIndexer( index ); } }

		#endregion Indexer
    }
}
