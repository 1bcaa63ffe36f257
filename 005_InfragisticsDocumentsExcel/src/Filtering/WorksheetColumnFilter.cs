/*
 * Tracks one column of a worksheet's filter region and the filter set on that column. The column
 * is held as a one-column address cut from the owner's region, and ColumnIndex,
 * RelativeColumnIndex and sort order are all read from it. A change to the filter calls back into
 * the owning settings, which reapply filters, and cell shift operations move the stored address in
 * place.
 */
using System;

namespace Infragistics.Documents.Excel.Filtering
{
	internal class WorksheetColumnFilter : IFilterable, IWorkbookProvider, IWorksheetProvider, IComparable<WorksheetColumnFilter>
	{
		private readonly WorksheetFilterSettings _owner;
		private WorksheetRegionAddress _regionAddress;

		private Filter _filter;





		internal WorksheetColumnFilter( WorksheetFilterSettings owner )
		{
			_owner = owner;
		}





		internal WorksheetColumnFilter( WorksheetFilterSettings owner, int relativeColumnIndex )
			: this( owner )
		{
			InitializeRelativeIndex( relativeColumnIndex );
		}

		internal void InitializeFilter( Filter filter )
		{
			_filter = filter;
		}

		internal void InitializeRelativeIndex( int relativeColumnIndex )
		{
			WorksheetRegionAddress fullRegionAddress = _owner.Region.Address;

			// The relative index is an offset from the owner's first column, for example a region
			// starting at column 3 with relative index 2 gives column 5; rows are kept from the
			// full region.
			short columnIndex = (short)(fullRegionAddress.FirstColumnIndex + relativeColumnIndex);

			_regionAddress = fullRegionAddress.WithFirstColumnIndex( columnIndex ).WithLastColumnIndex( columnIndex );
		}





		public short ColumnIndex
		{
			get { return _regionAddress.FirstColumnIndex; }
		}





		public Filter Filter
		{
			get { return _filter; }
		}

		internal WorksheetFilterSettings FilterSettings
		{
			get { return _owner; }
		}

		public WorksheetRegionAddress Region
		{
			get { return _regionAddress; }
		}

		public int RelativeColumnIndex
		{
			get
			{
				// With no owner region the offset is taken from column 0, so the relative index
				// equals the absolute column.
				int firstColumnIndex = (_owner.Region != null ? _owner.Region.FirstColumn : 0);

				return _regionAddress.FirstColumnIndex - firstColumnIndex;
			}
		}

		public Workbook Workbook
		{
			get { return ((IWorkbookProvider)_owner).Workbook; }
		}

		public Worksheet Worksheet
		{
			get { return ((IWorksheetProvider)_owner).Worksheet; }
		}

		public void OnFilterModified()
		{
			_owner.ReapplyFilters();
		}

		internal ShiftAddressResult ShiftRegion( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			WorksheetRegionAddress thisAddress = _regionAddress;
			WorksheetRegionAddress shiftedAddress = thisAddress;

			shiftOperation.ShiftRegionAddress( ref shiftedAddress, false );

			// The stored address is replaced only when the shift changed it.
			if ( thisAddress == shiftedAddress )
				return ShiftAddressResult.NoShiftResult;

			_regionAddress = shiftedAddress;
			return ShiftAddressResult.DidShiftResult;
		}

		#region IComparable<WorksheetColumnFilter> Members

		int IComparable<WorksheetColumnFilter>.CompareTo( WorksheetColumnFilter other )
		{
			// A null filter sorts before any filter.
			if ( other == null )
				return 1;
			return ColumnIndex.CompareTo( other.ColumnIndex );
		}

		#endregion // IComparable<WorksheetColumnFilter> Members

		public void GetDataAreaRowIndexes( out int dataAreaTopRowIndex, out int dataAreaBottomRowIndex )
		{
			WorksheetRegion sortAndFilterRegion = _owner.SortAndFilterAreaRegion;

			// Both indexes are -1 when there is no sort and filter area.
			if (sortAndFilterRegion == null)
			{
				dataAreaBottomRowIndex = -1;
				dataAreaTopRowIndex = -1;
			}
			else
			{
				dataAreaTopRowIndex = sortAndFilterRegion.FirstRow;
				dataAreaBottomRowIndex = sortAndFilterRegion.LastRow;
			}
		}
	}
}
