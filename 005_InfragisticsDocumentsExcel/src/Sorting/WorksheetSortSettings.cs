using System;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// A class that stores the sort settings of a region of a worksheet.
	/// </summary>
	public class WorksheetSortSettings : RelativeIndexSortSettings
	{
		#region Member Variables

		private Worksheet _owner;
		private WorksheetRegionAddress? _regionAddress;
		private WorksheetSortSettings.WorksheetSortFlags _flags;
		private WorksheetSortType _sortType;

		private int _suspendSortingCount;	

		#endregion //Member Variables

		#region Constructor

		internal WorksheetSortSettings(Worksheet owner, Action<RelativeIndex> validateIndex) : base(owner, validateIndex)
		{
			_owner = owner;
		} 
		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Called when sort settings must be recalculated afer insertion / deletion of rows / columns. For internal purpOSe only.
		/// </summary>
		protected override void InitializeRegion()
		{
			// Leaves no region, so Region returns null and ReapplySortConditions does nothing.
			_regionAddress = null;
		}

		#endregion //Base class overrides

		#region Public Interface

		#region SortType
		/// <summary>
		/// Gives the base class the axis along which condition keys are shifted.
		/// </summary>
		internal override WorksheetSortType SortTypeInternal
		{
			get { return this.SortType; }
		}

		/// <summary>
		/// Gets or sets the criteria specifying how sorting is performed.
		/// </summary>
		public WorksheetSortType SortType
		{
			get { return _sortType; }
			set
			{
				// An unchanged value returns before it is validated.
				if (_sortType == value)
					return;

				Utilities.VerifyEnumValue<WorksheetSortType>(value);
				_sortType = value;
			}
		}
		#endregion //SortType

		#region Region
		/// <summary>
		/// Returns the region being sorted.
		/// </summary>
		public WorksheetRegion Region
		{
			get
			{
				if (_regionAddress == null)
					return null;

				return _owner.GetCachedRegion(_regionAddress.Value);
			}
		}
		#endregion // Region

		#region SetRegion
		/// <summary>
		/// Changes the region that will be sorted.
		/// </summary>
		/// <param name="address">Address of the region to be sorted.</param>
		public void SetRegion(string address)
		{
			this.SetRegion(address, _owner.CellReferenceMode);
		}

		/// <summary>
		/// Changes the region that will be sorted.
		/// </summary>
		/// <param name="address">Address of the region to be sorted.</param>
		/// <param name="cellReferenceMode">Specifies how to resolve the address parameter.</param>
		/// <remarks>
		/// <p class="body">
		/// When a column is deleted all sort conditions that reference that column (includes those where it was used to calculate the background color or
		/// font) are removed. When a row is inserted sort conditions are cleared since all that reference the rows in the given region. Changing the region
		/// to sort will clear the current sort conditions since the sort conditions are relative to the columns in the region.
		/// </p>
		/// </remarks>
		public void SetRegion(string address, CellReferenceMode cellReferenceMode)
		{
			this.SetRegionInternal(_owner.GetRegion(address, cellReferenceMode));
		}
		#endregion //SetRegion

		#region ClearRegion
		/// <summary>
		/// Clears the existing region.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When a column is deleted all sort conditions that reference that column (includes those where it was used to calculate the background color or
		/// font) are removed. When a row is inserted sort conditions are cleared since all that reference the rows in the given region. Changing the region
		/// to sort will clear the current sort conditions since the sort conditions are relative to the columns in the region.
		/// </p>
		/// </remarks>
		public void ClearRegion()
		{
			this.SetRegionInternal(null);
		}
		#endregion //ClearRegion

		#region RegionAddress
		/// <summary>
		/// A null address reads as InvalidReference, and setting an invalid address stores null.
		/// Setting the current address again is a no-op.
		/// </summary>
		private WorksheetRegionAddress RegionAddress
		{
			get 
			{ 
				return null != _regionAddress ? _regionAddress.Value : WorksheetRegionAddress.InvalidReference; 
			}
			set
			{
				if (value.IsValid)
				{
					if (null != _regionAddress && _regionAddress.Value == value)
						return;
				}
				else if (null == _regionAddress)
					return;

				if (!value.IsValid)
					_regionAddress = null;
				else
					_regionAddress = value;
			}
		}
		#endregion //RegionAddress

		#region ReapplySortConditions

		/// <summary>
		/// Method that can be used to reapply the sort conditions.
		/// </summary>
		public void ReapplySortConditions()
		{
			// With no region or no conditions there is nothing to sort.
			if (_regionAddress == null || this.SortConditions.Count == 0)
				return;

			this.ReapplySortConditionsToCells();
		}
		#endregion //ReapplySortConditions

		#endregion // Public Interface

		#region Internal / Private Interface

		#region ClearSortCriteria

		private void ClearSortCriteria()
		{
			this.SortConditions.Clear();
		}
		#endregion //ClearSortCriteria

		#region GetFlag
		private bool GetFlag(WorksheetSortFlags flag)
		{
			// True only when every bit of flag is set.
			return (flag == (flag & _flags));
		}
		#endregion // GetFlag

		#region OnCurrentFormatChanged
		internal void OnCurrentFormatChanged( WorkbookFormat oldFormat )
		{
			if ( null == _regionAddress )
				return;

			// Only a change from some other format into Excel2007 or Excel97To2003 is handled. The
			// region is then fitted to the new format's row and column limits.
			if ( WorkbookFormat.Excel2007 == oldFormat || WorkbookFormat.Excel97To2003 == oldFormat )
				return;

			WorkbookFormat newFormat = _owner.CurrentFormat;
			if ( WorkbookFormat.Excel2007 != newFormat && WorkbookFormat.Excel97To2003 != newFormat )
				return;
			
			int maxRowsCount = _owner.Rows.MaxCount, 
				maxColumnsCount = _owner.Columns.MaxCount;

			WorksheetRegionAddress rgnAddr = _regionAddress.Value;
			// When the region starts at or beyond the limits, it is dropped and the suspension
			// count is reset.
			if ( rgnAddr.FirstRowIndex >= maxRowsCount - 1 || rgnAddr.FirstColumnIndex >= maxColumnsCount )
			{
				// If the region's address is completely set at or beyond the bounds then
				// clear the region address because region can't contain cells beyond the 
				// away format's limits. 
				// 
				_regionAddress = null;
				_suspendSortingCount = 0;

				return;
			}
			else if ( rgnAddr.LastRowIndex >= maxRowsCount || rgnAddr.LastColumnIndex >= maxColumnsCount )
			{
				// Only the far edges are clipped. With a max count of 100, a last index of 150
				// becomes 99. Afterwards, conditions past the new width are dropped.
				if ( rgnAddr.LastRowIndex >= maxRowsCount )
					rgnAddr = rgnAddr.WithLastRowIndex( maxRowsCount - 1 );

				if ( rgnAddr.LastColumnIndex >= maxColumnsCount )
					rgnAddr = rgnAddr.WithLastColumnIndex( (short)(maxColumnsCount - 1) );

				_regionAddress = rgnAddr;
				_suspendSortingCount = 0;

				// Reset the width related things.
				// 
				this.OnWidthChanged( rgnAddr.Width );
			}
		}
		#endregion // OnCurrentFormatChanged

		#region ResumeSorting
		internal void ResumeSorting()
		{
			// Calls pair with SuspendSorting. A sort requested while suspended runs once, when the
			// count falls to zero. The flag is cleared before reapplying.
			--_suspendSortingCount;

			// If we need to sort here
			if (_suspendSortingCount <= 0 && this.SortRequired)
			{
				// reset the flag
				this.SortRequired = false;

				this.ReapplySortConditions();
			}
		}
		#endregion // ResumeSorting

		#region ShiftRegion
		internal ShiftAddressResult ShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			Workbook workbook = _owner.Workbook;
			WorksheetRegionAddress regionAddressBeforeShift = shiftOperation.RegionAddressBeforeShift;
			WorksheetRegionAddress currentRegionAddress = this.RegionAddress;

			// if we're not shifting rows / columns and the shifting region doesn't contain our region don't 
			// bother shifting.
			//
			if (!regionAddressBeforeShift.IsFullColumnAddress(workbook) && !regionAddressBeforeShift.IsFullRowAddress(workbook) &&
				!regionAddressBeforeShift.Contains(currentRegionAddress))
			{
				return ShiftAddressResult.NoShiftResult;
			}

			WorksheetRegionAddress newAddress = currentRegionAddress;
			bool handlesColumnsOnly = true;
			bool isFloatingRegion = false;

			
			if (_regionAddress == null)
				return ShiftAddressResult.NoShiftResult;

			// Update the left index if it is affected.
			//
			if (handlesColumnsOnly)
			{
				// Works on a copy. The stored address changes only after the conditions have been
				// adjusted.
				ShiftAddressResult result = shiftOperation.ShiftRegionAddress(ref newAddress, false);

				if (currentRegionAddress == newAddress)
					return ShiftAddressResult.NoShiftResult;

				// If the shift moved the region's start forward along the sort axis, the start is
				// set back to the later of its old value and the shifted area's start.
				if ( SortType == WorksheetSortType.Rows )
				{
					if ( currentRegionAddress.FirstColumnIndex < newAddress.FirstColumnIndex )
						newAddress = newAddress.WithFirstColumnIndex( Math.Max( currentRegionAddress.FirstColumnIndex, shiftOperation.RegionAddressBeforeShift.FirstColumnIndex ) );
				}
				else
				{
					if ( currentRegionAddress.FirstRowIndex < newAddress.FirstRowIndex )
						newAddress = newAddress.WithFirstRowIndex( Math.Max( currentRegionAddress.FirstRowIndex, shiftOperation.RegionAddressBeforeShift.FirstRowIndex ) );
				}
			}

		

			if (currentRegionAddress == newAddress)
				return ShiftAddressResult.NoShiftResult;

			// A region left with no cells loses its conditions and becomes empty. Otherwise the
			// condition keys are moved before the new address is stored.
			bool isInvalid = newAddress.Width < 1 || newAddress.Height < 1;

			if (isInvalid)
			{
				this.ClearSortCriteria();
				
			}
			else
				this.OnShiftRegion(newAddress, currentRegionAddress, shiftOperation);
			
			if ( isFloatingRegion )
			{
				_regionAddress = isInvalid ? null : (WorksheetRegionAddress?)newAddress;
			}
			else
				this.RegionAddress = isInvalid ? WorksheetRegionAddress.InvalidReference : newAddress;

			return ShiftAddressResult.DidShiftResult;
		}
		#endregion // ShiftRegion

		#region SuspendSorting
		internal void SuspendSorting()
		{
			++_suspendSortingCount;
		}
		#endregion // SuspendSorting

		#region SetRegionInternal
		/// <summary>
		/// Setting the current address again, or clearing a region that is already empty, changes
		/// nothing. Every check below runs before any state changes, so a refused region leaves the
		/// settings as they were.
		/// </summary>
		internal void SetRegionInternal(WorksheetRegion region)
		{
			WorksheetRegionAddress newAddress;
			
			if (region != null)
			{
				newAddress = region.Address;

				if ( null != _regionAddress && _regionAddress.Value == newAddress )
					return;
			}
			else
			{
				if ( null == _regionAddress )
					return;

				newAddress = WorksheetRegionAddress.InvalidReference;
			}



			if (region != null)
			{
				if (region.Worksheet != _owner)
				{
					throw new InvalidOperationException(Utilities.GetString("LE_ArgumentException_RegionMustBeOnSameWorksheet"));
				}

				foreach ( WorksheetTable table in _owner.Tables )
				{
					if ( region.IntersectsWith( table.WholeTableRegion ) )
					{
						throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_OverlappingTable" ) );
					}
				}

				// Also check for any cells that have been "shadowed" by a merged cell. 
				// 
				foreach ( WorksheetRow row in _owner.Rows.GetItemsInRange( region.FirstRow, region.LastRow ) )
				{
					// Each cell is checked for table membership and for a value that blocks
					// regions. Such a value throws its own exception.
					for ( int i = region.FirstColumnInternal; i <= region.LastColumnInternal; i++ )
					{
						if ( null != row.GetCellAssociatedTableInternal( (short)i ) )
							throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_OverlappingTable" ) );

						IRegionBlockingSingleCellComponent regionBlockingComponent = row.GetCellValueInternal( (short)i ) as IRegionBlockingSingleCellComponent;
						if ( null != regionBlockingComponent )
							regionBlockingComponent.OwningValue.ThrowBlockingException( );
					}
				}
			}



			try 
			{
				// Conditions are relative to the old region, so they are cleared before the new
				// address is stored. Suspension holds any sort until ResumeSorting runs.
				this.SuspendSorting();

				this.ClearSortCriteria();
				
			}
			finally 
			{
				this.ResumeSorting();
			}

			this.RegionAddress = newAddress;
		}
		#endregion // SetRegionInternal

		#region SetFlag
		private void SetFlag(WorksheetSortFlags flag, bool value)
		{
			if (value)
				_flags |= flag;
			else
				_flags &= ~flag;
		}
		#endregion // SetFlag

		#region SortRequired
		private bool SortRequired
		{
			get { return this.GetFlag(WorksheetSortFlags.SortRequired); }
			set { this.SetFlag(WorksheetSortFlags.SortRequired, value); }
		}
		#endregion // SortRequired

		#region ValidateRelativeColumnIndex
		private void ValidateRelativeColumnIndex(int relativeColumnIndex)
		{
			if (_regionAddress == null)
				throw new InvalidOperationException("No region specified.");

			// Valid offsets run from 0 to Width - 1.
			if (relativeColumnIndex < 0 || relativeColumnIndex >= _regionAddress.Value.Width)
				throw new ArgumentOutOfRangeException("relativeColumnIndex");
		}
		#endregion // ValidateRelativeColumnIndex

		#endregion // Internal / Private Interface

		#region WorksheetSortFlags enumeration

		private enum WorksheetSortFlags : byte
		{
			SortRequired		= 0x01
		} 
		#endregion // WorksheetSortFlags enumeration
	}
}
