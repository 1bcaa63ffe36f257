using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Documents.Core;


namespace Infragistics.Documents.Excel.Sparklines
{
	/// <summary>
	/// Represents a collection of <see cref="SparklineGroup"/> objects that are accessible as an indexed collection.
	/// </summary>
	/// <seealso cref="Worksheet.SparklineGroups"/>
	/// <seealso cref="SparklineGroup"/>
	public class SparklineGroupCollection : IEnumerable<SparklineGroup>
	{
		/// <summary>
		/// Thread-static, so shifts running on different threads each get their own scratch lists.
		/// The lists are reused across calls and emptied at the start and end of OnShiftRegion.
		/// </summary>
		[ThreadStatic]
		internal static List<GroupModifyInfo> _ModifiedSparklineGroupsWork;

		[ThreadStatic]
		internal static List<Tuple<SparklineGroup, int>> _DeletedSparklineGroupsWork;

		[ThreadStatic]
		internal static List<Sparkline> _OriginalSparklinesWork;

		#region Struct GroupModifyInfo

		internal struct GroupModifyInfo
		{
			internal readonly SparklineGroup _group;
			internal readonly string _dateRangeFormula;
			internal readonly WorksheetRegionAddress _dateRangeAddress;
			internal readonly Sparkline[] _sparklines;

			internal GroupModifyInfo(SparklineGroup group, string dateRangeFormula,
				WorksheetRegionAddress dateRangeAddress, Sparkline[] sparklines)
			{
				this._group = group;
				this._dateRangeFormula = dateRangeFormula;
				this._dateRangeAddress = dateRangeAddress;
				this._sparklines = sparklines;
			}
		}

		#endregion Struct GroupModifyInfo

		#region Member Variables

		private Worksheet _owner;
		private List<SparklineGroup> _sparklineGroups;
		private bool _generateGuidsForGroups;

		#endregion //Member Variables

		#region Constructor

		internal SparklineGroupCollection( Worksheet owner )
		{
			_owner = owner;
			_sparklineGroups = new List<SparklineGroup>();
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region Count

		/// <summary>
		/// Returns the number of <see cref="SparklineGroup"/> objects in the collection.
		/// </summary>
		/// <seealso cref="SparklineGroup">SparklineGroup Class</seealso>
		public Int32 Count
		{
			get { return _sparklineGroups.Count; }
		}

		#endregion Count

		#region GenerateGuidsForGroups

		/// <summary>
		/// Determines whether a <see cref="Guid"/> will be generated for each group in this collection.
		/// </summary>
		/// <seealso cref="SparklineGroup.Guid"/>
		public bool GenerateGuidsForGroups
		{
			get { return _generateGuidsForGroups; }
			set
			{
				if ( value != _generateGuidsForGroups )
				{
					Int32 count = _sparklineGroups.Count;

					// Check to see if all existing groups have guids up front, so we don't modify them piece-meal.
					if ( !value && count > 0 )
					{
						if ( _sparklineGroups[ 0 ].Guid.HasValue )
							throw new ArgumentException( Utilities.GetString( "LE_AllMustHavGuidsIfAnyHasThem" ) );
					}

					_generateGuidsForGroups = value;

					// Turning generation on gives every group that lacks one a GUID. Groups that
					// already have a GUID keep it.
					if ( _generateGuidsForGroups )
					{
						for ( Int32 i = 0; i < count; i++ )
						{
							SparklineGroup group = _sparklineGroups[ i ];
							if ( !group.Guid.HasValue )
								group.Guid = Guid.NewGuid();
						}
					}
				}
			}
		}

		#endregion //GenerateGuidsForGroups

		#endregion //Public Properties

		#region Indexers

		#region Item[int]

		/// <summary>
		/// Returns the indexed <see cref="SparklineGroup"/> object in the collection.
		/// </summary>
		/// <param name="index">
		/// The index of the <see cref="SparklineGroup" /> such that '0' indicates the first, '1' is the second, and so so.
		/// This can be used to walk the full collection.
		/// </param>
		/// <seealso cref="SparklineGroup">SparklineGroup Class</seealso>
		public SparklineGroup this[ int index ]
		{
			get
			{
				return _sparklineGroups[ index ];
			}
		}

		#endregion Item[int]

		#endregion //Indexers

		#region Internal Properties

		internal Workbook Workbook { get { return _owner.Workbook; } }

		internal Worksheet Worksheet { get { return _owner; } }

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new sparkline group to the worksheet.
		/// </summary>
		/// <param name="type">The type of sparkline.</param>
		/// <param name="locationRange">
		/// Single cell address that represents the upper left-most cell to put the sparkline in. Note that this will add the
		/// sparklines to the worksheet where it belongs, not necessarily the result of the dataRange (see exmple below).
		/// So in row major, you will need to walk across a row as you walk down each row,
		/// and in column major you'll need to walk down a column as you walk across each column.
		/// </param>
		/// <param name="dataRange">
		/// The range of data to use for the sparklines.
		/// For column major, this will be a collection of columns of data for the sparklines
		/// in the sparkline region.
		/// For row major, this will be a collection of rows of data.
		/// The locationRange must match the row/column direction, and if it's larger
		/// than 1 must fit the remaining column/row direction.
		/// 
		/// Multiple columns/row sparklines should specify the empty cell plus the data to
		/// go into each empty cell:
		/// For example:  row1   10:11
		///              row2   12:13
		///              This will make row1 display 10,11 for its 'data' and row2 display 12,13, but
		///              explicitly puts row1 on row1 and row2 on row2, even though putting 
		///              row1's 12&amp;13 at the beginning of row1 will have the same end visual result
		///              </param>
		/// <param name="groupInitializer">
		/// Optional delegate for initializing the sparkline group. If this is specified and the first
		/// sparkline in the group has differences, a new group is created and this is called again. The
		/// first sparkline is associated with the group being passed in.
		/// </param>
		/// <param name="cellReferenceMode">If this is null that means it will use the 
		/// value of the <see cref="Workbook">workbook's</see> 
		/// <see cref="Workbook.CellReferenceMode">CellReferenceMode</see> value.</param>
		/// <returns>The new <see cref="SparklineGroup"/> object.</returns>
		public SparklineGroup Add( SparklineType type, string locationRange, string dataRange,
			Action<SparklineGroup> groupInitializer = null, CellReferenceMode? cellReferenceMode = null )
		{
			Utilities.VerifyEnumValue( type, "type" );
			Documents.Core.Utilities.VerifyNotNull( locationRange, "locationRange" );
			Documents.Core.Utilities.VerifyNotNull( dataRange, "dataRange" );

			if ( cellReferenceMode != null )
				Utilities.VerifyEnumValue( cellReferenceMode.Value, "cellReferenceMode" );

			// We need to do some processing outside of the delegates before we have a group.
			Worksheet thisWorksheet = this.Worksheet;
			CellReferenceMode cellRefModeToUse = cellReferenceMode ?? thisWorksheet.Workbook.CellReferenceMode;
			WorksheetRegion location = thisWorksheet.GetRegion( locationRange, cellRefModeToUse );
			if ( location == null || !location.Address.IsValid )
				throw new ArgumentException( Utilities.GetString( "LE_InvalidRegion" ), "locationRange" );

			if ( location.Worksheet != _owner )
				throw new ArgumentException( Utilities.GetString( "LE_LocationWorksheetMismatch" ), "locationRange" );

			// A location one column wide is treated as column major. Any wider location is treated
			// as row major.
			bool isColumnMajor = location.Width == 1;

			SparklineGroup newGroup = null;

			Utilities.SplitRegions(
				// We don't have a group yet, so we can't use the Worksheet property.
				thisWorksheet,

				dataRange, isColumnMajor, false, location, cellRefModeToUse,

				// Action to create a new group.
				delegate( int x )
				{
					// The group exists only after SplitRegions calls this, so the AddCore call
					// below relies on it having run.
					newGroup = new SparklineGroup( _owner, type );
					if ( groupInitializer != null )
						groupInitializer( newGroup );
				},

				// Action to add the line.
				delegate()
				{
					Sparkline line = new Sparkline();

					// To preserve the original behavior, location always needs to be added first or 
					// we'll mess up the date range. 
					newGroup.Sparklines.AddCore( 0, line, location, null, dataRange, false );
				},

				// Action to add the line.
				delegate( Worksheet rgnWS, WorksheetRegionAddress lineLocationAddress,
					WorksheetRegionAddress dataAddress, string rgnName )
				{
					Sparkline line = new Sparkline();
					WorksheetRegion lineLocation = _owner.GetCachedRegion( lineLocationAddress );
					WorksheetRegion data = rgnWS != null ? rgnWS.GetCachedRegion( dataAddress ) : null;
					string dataRg = data != null ? data.ToString( CellReferenceMode.A1, rgnWS != this.Worksheet ) :
						( rgnWS != null ?
							( Utilities.CreateReferenceString( null, rgnWS.Name ) + dataAddress.ToString( false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1, null ) ) :
							( rgnName + dataAddress.ToString( false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1, null ) ) );

					// To preserve the original behavior, location always needs to be added first or 
					// we'll mess up the date range. 
					newGroup.Sparklines.AddCore( newGroup.Sparklines.Count, line, lineLocation, data, dataRg, false );
				} );

			// The group is inserted at the end, with its date region taken from the group's own
			// date range.
			AddCore( this.Count, newGroup, newGroup.DateRange );

			// Runs after insertion, so a GUID is assigned when the collection is generating them.
			InitializeGroup( newGroup );

			return newGroup;
		}

		#endregion //Add

		#region Clear

		/// <summary>
		/// Clears the collection of all SparklineGroups.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Use this method to remove all SparklineGroups.
		/// </para>
		/// </remarks>
		/// <seealso cref="SparklineGroup" />
		/// <seealso cref="SparklineGroupCollection.Add(SparklineType, string, string, Action{SparklineGroup}, Nullable{CellReferenceMode})" />
		/// <seealso cref="SparklineGroupCollection.Remove(SparklineGroup)" />
		/// <seealso cref="SparklineGroupCollection.RemoveAt(int)" />
		public void Clear()
		{
			// Runs from the end so each index stays valid, and every group is removed through
			// RemoveAt so each one notifies the workbook.
			for ( int i = _sparklineGroups.Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}

		#endregion //Clear

		#region Contains

		/// <summary>
		/// Determines whether a specific SparklineGroup is in this collection.
		/// </summary>
		/// <param name="group">The SparklineGroup to locate in this collection.</param>
		/// <returns>true if the SparklineGroup is found in the collection; otherwise, false.</returns>
		/// <seealso cref="SparklineGroup"/>
		/// <seealso cref="SparklineGroupCollection.IndexOf(SparklineGroup)"/>
		public bool Contains( SparklineGroup group )
		{
			return _sparklineGroups.Contains( group );
		}

		#endregion //Contains

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that iterates through the collection. 
		/// </summary>
		/// <returns>A System.Collections.Generic.IEnumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<SparklineGroup> GetEnumerator()
		{
			return _sparklineGroups.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _sparklineGroups.GetEnumerator();
		}

		#endregion //GetEnumerator

		#region IndexOf

		/// <summary>
		/// Gets the index of a specific SparklineGroup object.
		/// </summary>
		/// <param name="group">The SparklineGroup whose index is being requested.</param>
		/// <returns>
		/// The index of the specified SparklineGroup object. If no match is found, 
		/// -1 is returned. This can be used to walk the collection. The returned index can be used
		/// to access the elements via the indexer.
		/// </returns>
		/// <seealso cref="SparklineGroup"/>
		public int IndexOf( SparklineGroup group )
		{
			return _sparklineGroups.IndexOf( group );
		}

		#endregion //IndexOf

		#region Remove

		/// <summary>
		/// Removes a specific SparklineGroup
		/// </summary>
		/// <param name="group">Specifies the SparklineGroup to delete from the collection.</param>
		/// <returns>True if the group was found in the collection and successfully removed; otherwise, false.</returns>
		/// <seealso cref="SparklineGroup" />
		/// <seealso cref="SparklineGroupCollection.Add(SparklineType, string, string, Action{SparklineGroup}, Nullable{CellReferenceMode})" />
		/// <seealso cref="SparklineGroupCollection.Clear()" />
		/// <seealso cref="SparklineGroupCollection.RemoveAt(int)" />
		public bool Remove( SparklineGroup group )
		{
			int index = _sparklineGroups.IndexOf( group );

			if ( index < 0 )
				return false;

			this.RemoveAt( index );
			return true;
		}

		#endregion //Remove

		#region RemoveAt

		/// <summary>
		/// Removes the SparklineGroup at the specified index from the collection.
		/// </summary>
		/// <param name="index">The index at which to remove the sparkline. The first element has index 0.</param>
		/// <seealso cref="SparklineGroup" />
		/// <seealso cref="SparklineGroupCollection.Add(SparklineType, string, string, Action{SparklineGroup}, Nullable{CellReferenceMode})" />
		/// <seealso cref="SparklineGroupCollection.Clear()" />
		/// <seealso cref="SparklineGroupCollection.Remove(SparklineGroup)" />
		public void RemoveAt( int index )
		{
			SparklineGroup group = _sparklineGroups[ index ];
			// The group leaves the list before the workbook is notified of the change.
			_sparklineGroups.RemoveAt( index );

			group.NotifyWorkbookOnSparklineChanged();
		}

		#endregion //RemoveAt

		#endregion //Public Methods

		#region Internal Methods

		/// <summary>
		/// Adds without notifying, assigning a GUID or calling OnInitialized. OnLoadComplete does
		/// the last two for every group in the list.
		/// </summary>
		internal SparklineGroup AddInternal(SparklineType type)
		{
			SparklineGroup group = new SparklineGroup( _owner, type );
			_sparklineGroups.Add( group );
			return group;
		}

		#region OnLoadComplete

		internal void OnLoadComplete()
		{
			int count = this.Count;

			// Caclulate how many groups have GUIDs for the purposes of determining our
			// GenerateGuidsForGroups property and for generating any missing GUIDs.
			int guidCount = 0;
			for ( int i = 0; i < count; i++ )
			{
				SparklineGroup group = _sparklineGroups[ i ];

				group.OnInitialized();

				if ( group.Guid.HasValue )
					guidCount++;
			}

			// Generation turns on if any loaded group has a GUID. Example: three groups with one
			// GUID get two new GUIDs. With none, it stays off and no GUIDs are made.
			_generateGuidsForGroups = guidCount > 0;

			if ( this._generateGuidsForGroups && guidCount != count )
			{
				for ( int i = 0; i < count; i++ )
				{
					SparklineGroup group = _sparklineGroups[ i ];

					if ( !group.Guid.HasValue )
						group.Guid = Guid.NewGuid();
				}
			}
		}

		#endregion //OnLoadComplete

		#region OnShiftRegion

		/// <summary>
		/// Called when cells are about to be shifted or have already been shifted.
		/// </summary>
		internal void OnShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if ( _ModifiedSparklineGroupsWork == null )
				_ModifiedSparklineGroupsWork = new List<GroupModifyInfo>();
			else
				_ModifiedSparklineGroupsWork.Clear();


			if ( _DeletedSparklineGroupsWork == null )
				_DeletedSparklineGroupsWork = new List<Tuple<SparklineGroup, int>>();
			else
				_DeletedSparklineGroupsWork.Clear();


			if ( _OriginalSparklinesWork == null )
				_OriginalSparklinesWork = new List<Sparkline>();
			else
				_OriginalSparklinesWork.Clear();


			Worksheet ws = shiftOperation.Worksheet;

			for (int i = 0; i < _sparklineGroups.Count; i++)
			{
				SparklineGroup group = _sparklineGroups[i];
				bool didGroupShift = false;

				// Save off the sparklines in case we remove all of the sparklines and have to add the group back.
				_OriginalSparklinesWork.Clear();

				var sparklines = group.Sparklines;
				HashSet<int> sparklinesToRemove = new HashSet<int>( );

				for (int j = 0; j < sparklines.Count; j++)
				{
					Sparkline line = sparklines[ j ];
					_OriginalSparklinesWork.Add(line);

					// Have to go through the group sparklines' properties
					// because the formulas have to be updated in the dropdown
					// if the location or the data are on this worksheet.
					bool removeSparkline = false;

					if (line.LocationWorksheet == ws)
					{
						int row = line.LocationAddress.RowIndex;
						short col = line.LocationAddress.ColumnIndex;

						ShiftAddressResult shiftResult = shiftOperation.ShiftCellAddress(ref row, ref col);
						if (shiftResult.DidShift)
						{
							didGroupShift = true;

							if (shiftResult.IsDeleted)
							{
								removeSparkline = true;
							}
							else
							{
								line = line.WithLocationAddress( row, col );
								sparklines[ j ] = line;
							}
						}
					}

					// Don't use else-if or the reference may get out of sync if the
					// line's location ws is the same as its data ws.
					if ( !removeSparkline && line.DataRegionWorksheet == ws)
					{
						WorksheetRegionAddress dataAddress = line.DataRegionAddress.Clone();
						ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref dataAddress, false /*shiftTablesIfRequired*/);
						if (shiftResult.DidShift)
						{
							// A deleted data range does not remove the sparkline. It is kept with
							// an invalid data address. Only a deleted location removes it.
							if (shiftResult.IsDeleted)
								dataAddress = WorksheetRegionAddress.InvalidReference;

							didGroupShift = true;
							line = line.WithDataRegionAddress( dataAddress );
							sparklines[j] = line;
						}
					}

					if (removeSparkline)
						sparklinesToRemove.Add( j );
				}

				// Trim the collection and fire the notification once at the end but only if we had to
				// explicitly remove one or more of the sparklines. Otherwise, we want to see if we need
				// to shift the date range below.
				if (sparklinesToRemove.Count > 0)
				{
					// Removal runs from the end so the stored indices still point at the right
					// sparklines while earlier ones are removed.
					for ( int j = sparklines.Count - 1; j >= 0; j-- )
					{
						if ( sparklinesToRemove.Contains( j ) )
							sparklines.RemoveAt( j );
					}
				}

				// Remove the group if it was cleared out and it had sparklines to begin with.
				if ( group.Sparklines.Count == 0 && _OriginalSparklinesWork.Count > 0 )
				{
					// Records the group's index from before this pass. Each earlier removal
					// shifted later groups down by one, so the count of deletions so far is added
					// back. Example: groups 0, 1 and 2, with 0 and 2 emptied, are recorded as 0
					// and 2, not 0 and 1.
					_DeletedSparklineGroupsWork.Add( Tuple.Create( group, i + _DeletedSparklineGroupsWork.Count ) );

					// The post-decrement makes the loop look at the same slot again, which now
					// holds the next group.
					_sparklineGroups.RemoveAt( i--);
				}
				else
				{
					// Handle the date range.
					WorksheetRegionAddress rgnAddress = group.DateRangeAddress;
					WorksheetRegionAddress newDateAddress = rgnAddress;

					if (group.DateRangeWorksheet == ws)
					{
						if (group.DateRangeAddress.IsValid)
						{
							WorksheetRegionAddress dateAddress = rgnAddress.Clone();
							ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref dateAddress, false /*shiftTablesIfRequired*/);
							if (shiftResult.DidShift)
							{
								if (shiftResult.IsDeleted)
									dateAddress = WorksheetRegionAddress.InvalidReference;

								didGroupShift = true;
								newDateAddress = dateAddress;
							}
						}
					}

					// Nothing is recorded or updated for a group unless a location, data range or
					// date range changed.
					if (didGroupShift)
					{
						string dateRangeFormula = group.DateRangeFormula != null ? group.DateRangeFormula.ToString( CellReferenceMode.A1 ) : null;
						// Strips a leading '=', so "=Sheet1!A1:A5" is stored as "Sheet1!A1:A5".
						// The length check leaves a lone "=" unchanged.
						if ( dateRangeFormula != null && dateRangeFormula.Length > 1 && dateRangeFormula[ 0 ] == '=' )
							dateRangeFormula = dateRangeFormula.Substring( 1 );

						_ModifiedSparklineGroupsWork.Add(
							new GroupModifyInfo( group, dateRangeFormula, group.DateRangeAddress, _OriginalSparklinesWork.ToArray( ) ) );

						if (group.DateRangeWorksheet == ws)
						{
							// The date region is rebuilt only when its address actually moved. It
							// is set to null when the range was deleted.
							if (newDateAddress != group.DateRangeAddress)
							{
								if (group.DateRangeFormula != null)
								{
									group.DateRangeFormula.OnCellsShifted(ws, shiftOperation, ReferenceShiftType.MaintainReference);
								}

								group.InitializeDateRegion(newDateAddress.IsValid ? ws.GetCachedRegion(newDateAddress) : null);
							}
						}
					}
				}
			}

			_OriginalSparklinesWork.Clear();
			_ModifiedSparklineGroupsWork.Clear();
			_DeletedSparklineGroupsWork.Clear();
		}

		#endregion //OnShiftRegion

		#region OnSparklineAdded

		// We need to remove some sparklines from the groups if we find a sparkline a user sets duplicates what is already in a group.
		// This will make sure we can round-trip the data we write to the file and get back what we expect.
		// This method is called when a new sparkline is added to the worksheet.
		internal void OnSparklineAdded( Sparkline sparkline )
		{
			// Skip while the workbook is loading.
			Workbook workbook = this.Workbook;
			if ( workbook != null && workbook.IsLoading )
				return;

			for ( int i = 0; i < this.Count; i++ )
			{
				SparklineGroup group = _sparklineGroups[ i ];

				bool sparklineRemovedFromGroup = false;

				for ( int j = 0; j < group.Sparklines.Count; j++ )
				{
					Sparkline existingSparkline = group.Sparklines[ j ];

					// The new sparkline is skipped so it is never removed as a duplicate of
					// itself.
					if ( existingSparkline == sparkline )
						continue;

					// Any other sparkline anchored at the same top-left cell is taken out of its
					// group, whatever its type or data.
					if ( existingSparkline.Location.FirstRow == sparkline.Location.FirstRow &&
						existingSparkline.Location.FirstColumn == sparkline.Location.FirstColumn )
					{
						group.Sparklines.RemoveAt( j );
						// Stepping back keeps the next sparkline from being skipped after the
						// removal shifts the list.
						j--;

						sparklineRemovedFromGroup = true;
					}
				}

				// A group is removed only if this call emptied it. Removing it through RemoveAt
				// also notifies the workbook.
				if ( sparklineRemovedFromGroup && group.Sparklines.Count == 0 )
				{
					this.RemoveAt( i );
					i--;
				}
			}
		}

		#endregion //OnSparklineAdded

		#region InitializeFrom

		internal void InitializeFrom(IList<SparklineGroup> source)
		{
			foreach ( var group in source)
				_sparklineGroups.Add(group);
		}

		#endregion //InitializeFrom

		#endregion //Internal Methods 

		#region Private Methods

		#region AddCore

		private void AddCore( int insertAtIndex, SparklineGroup group, WorksheetRegion dateRange, bool notify = true )
		{
			// The date region is set before the group joins the list, and the workbook is notified
			// only after insertion.
			group.InitializeDateRegion( dateRange );
			_sparklineGroups.Insert( insertAtIndex, group );

			if ( notify )
				group.NotifyWorkbookOnSparklineChanged( );
		}

		#endregion // AddCore

		#region InitiailzeGroup

		private void InitializeGroup( SparklineGroup group )
		{
			if ( GenerateGuidsForGroups )
			{
				if(!group.Guid.HasValue)
					group.Guid = Guid.NewGuid();
			}

			group.OnInitialized();
		}

		#endregion //InitiailzeGroup

		#endregion // Private Methods

		#endregion //Methods
	}
}
