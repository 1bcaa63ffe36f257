/*
 * Holds up to five chart axes in fixed slots keyed by axis type and group, and exposes them as an
 * enumerable collection. Add and Remove write into the slot array and then empty a list cache.
 * SynchronizeAxisList rebuilds that cache from the non-null slots before any enumeration, count or
 * per-axis forwarding. The formula, region-reference, shift and verification overrides walk the
 * rebuilt list and hand each call to every axis. Mutating members call VerifyIsMutable first, and
 * each change is reported to the owning chart through OnPropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// A collection of <see cref="Axis" />es.
	/// </summary>
	public class AxisCollection : ChartObject, System.Collections.Generic.IEnumerable<Axis>
	{
		#region Constants
		private const int AddID = 0;
		private const int RemoveID = AddID + 1;
		private const int NextID = RemoveID + 1;
		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Slot layout from GetIndex: 0 is the primary category axis, 1 the secondary category
		/// axis, 2 the primary value axis, 3 the secondary value axis and 4 the series axis; an
		/// empty slot holds null.
		/// </summary>
		private Axis[] _axisArray = new Axis[5];
		/// <summary>
		/// Cache of the non-null slots in slot order. An empty list means it must be rebuilt, so
		/// every mutation clears it rather than editing it.
		/// </summary>
		private readonly List<Axis> _axisList = new List<Axis>();

		#endregion  // Member Variables

		#region Constructor

		static AxisCollection( )
		{
		}

		internal AxisCollection( IChartObject owner )
			: base( owner )
		{
		}

		#endregion  // Constructor

		#region Base class overrides

		internal override void IterateFormulasImpl( Action<Sheet, Formula> callback )
		{
			this.SynchronizeAxisList( );

			for ( int i = 0; i < _axisList.Count; i++ )
			{
				Axis axis = _axisList[i];
				axis.IterateFormulasImpl( callback );
			}
		}

		internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
		{
			// Stops at the first axis that reports a reference, so later axes are not asked.
			this.SynchronizeAxisList( );

			for ( int i = 0; i < _axisList.Count; i++ )
			{
				Axis axis = _axisList[i];

				if ( axis.IsReferencingAnythingInRegionImpl( ws, region ) )
					return true;
			}

			return false;
		}

		internal override void OnShiftRegionImpl( 
			Action<IChartObject, object> callback, 
			CellShiftOperation shiftOperation, 
			ICellShiftOperationOverride operationOverride )
		{
			this.SynchronizeAxisList( );

			for ( int i = 0; i < _axisList.Count; i++ )
			{
				Axis axis = _axisList[i];
				axis.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
			}
		}

		internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
		{
			this.SynchronizeAxisList( );

			for ( int i = 0; i < _axisList.Count; i++ )
			{
				Axis axis = _axisList[i];
				axis.VerifyFormulasImpl( removedWorksheet );
			}
		}

		#endregion  // Base class overrides

		#region Indexer
		/// <summary>
		/// Gets the axis with the specified type and group.
		/// </summary>
		public Axis this[AxisType type, AxisGroup group = AxisGroup.Primary] 
		{
			get
			{
				this.ValidateIndex( type, group );
				// An unassigned slot yields null rather than throwing, and EnsurePrimaryAxes and
				// Remove rely on that.
				return _axisArray[GetIndex( type, group )];
			}
		}
		#endregion  // Indexer

		#region Add
		/// <summary>
		/// Adds an <see cref="Axis" /> with the specified type and group.
		/// </summary>
		/// <param name="type">The type of the axis.</param>
		/// <param name="group">The axis group.</param>
		/// <returns>The added <see cref="Axis" />.</returns>
		public Axis Add( AxisType type, AxisGroup group = AxisGroup.Primary )
		{
			// Mutability is checked before the arguments, so a workbook without chart support
			// throws even when the type and group are invalid.
			this.VerifyIsMutable( );
			this.ValidateIndex( type, group );

			// A new axis is always created, and whatever already sat in the target slot is
			// overwritten in the array.
			Axis item = new Axis( this, type, group );

			this.InternalInsert( item, type, group, true );

			return item;
		}

		private void InternalInsert( Axis axis, AxisType type, AxisGroup group, bool notify = true )
		{
			this._axisArray[this.GetIndex( type, group )] = axis;

			// Clearing forces the next read to rebuild the list from the array, so the new axis is
			// included.
			this._axisList.Clear( );

			( (IChartObject)this ).OnPropertyChanged( );
		}
		#endregion  // Add

		#region Clear
		/// <summary>
		/// Clears the collection.
		/// </summary>
		public void Clear( )
		{
			this.VerifyIsMutable( );

			this._axisList.Clear( );

			// Each Remove call clears the cache and raises its own change notification, so one
			// notification is raised per present axis, in reverse slot order.
			for ( int i = this._axisArray.Length - 1; i >= 0; i-- )
			{
				Axis item = _axisArray[i];

				if ( item != null )
					this.Remove( item );
			}
		}
		#endregion  // Clear

		#region GetEnumerator
		/// <summary>
		/// Returns the <see cref="Axis" />es starting with the (1) category and (2) value axes.
		/// </summary>
		public IEnumerator<Axis> GetEnumerator( )
		{
			this.SynchronizeAxisList( );

			return this._axisList.GetEnumerator( );
		}
		#endregion  // GetEnumerator

		#region Remove
		/// <summary>
		/// Removes the item with the specified type and group.
		/// </summary>
		/// <param name="type">The axis type.</param>
		/// <param name="group">The axis group.</param>
		/// <returns>True if the axis was removed; false otherwise (e.g. if there was no axis with the specified type and group).</returns>
		public bool Remove( AxisType type, AxisGroup group )
		{
			this.VerifyIsMutable( );

			this.ValidateIndex( type, group );

			Axis axis = this[type, group];

			if ( axis == null )
				return false;

			this.Remove( axis );
			return true;
		}

		internal void Remove( Axis axis )
		{
			// Matches by reference, not by type and group, so an axis not stored in this
			// collection is not found.
			int arrayIndex = -1;

			for ( int i = 0; i < this._axisArray.Length; i++ )
			{
				 Axis item = _axisArray[i];

				if ( item == axis )
				{
					arrayIndex = i;
					break;
				}
			}

			// An axis that is not found is ignored without any notification.
			if ( arrayIndex < 0 )
				return;

			this._axisArray[arrayIndex] = null;

			this._axisList.Clear( );

			( (IChartObject)this ).OnPropertyChanged( );
		}
		#endregion  // Remove

		#region Misc Methods

		private int GetIndex( AxisType type, AxisGroup group )
		{
			switch ( type )
			{
				case AxisType.Category:
					// Example: Value with Secondary maps to 3, and Category with Primary maps to
					// 0.
					return group == AxisGroup.Primary ? 0 : 1;
				case AxisType.Value:
					return group == AxisGroup.Primary ? 2 : 3;
				case AxisType.SeriesAxis:
					// The group is not consulted here, because ValidateIndex rejects the secondary
					// series axis before callers reach this.
					return 4;

				default:
					// Any other type shares the category slots.
					return group == AxisGroup.Primary ? 0 : 1;
			}
		}

		private void SynchronizeAxisList( )
		{
			// Only an empty cache is rebuilt. When every slot is null, the list stays empty and is
			// rescanned on each call.
			if ( this._axisList.Count == 0 )
			{
				foreach ( Axis item in this._axisArray )
				{
					if ( null != item )
						this._axisList.Add( item );
				}
			}
		}

		private void ValidateIndex( AxisType type, AxisGroup group )
		{
			Utilities.VerifyEnumValue( type, "type" );
			Utilities.VerifyEnumValue( group, "group" );

			// There is only one series-axis slot, so the secondary combination is rejected.
			if ( AxisType.SeriesAxis == type && AxisGroup.Secondary == group )
				throw new ArgumentException( );
		}

		internal void EnsurePrimaryAxes( )
		{
			// Fills only the missing primary slots and keeps existing axes; each Add can throw if
			// the workbook does not support charts.
			if ( this[AxisType.Category, AxisGroup.Primary] == null )
				this.Add( AxisType.Category, AxisGroup.Primary );

			if ( this[AxisType.Value, AxisGroup.Primary] == null )
				this.Add( AxisType.Value, AxisGroup.Primary );
		}

		internal void EnsureSecondaryValueAxis( )
		{
			if ( this[AxisType.Value, AxisGroup.Secondary] == null )
				this.Add( AxisType.Value, AxisGroup.Secondary );
		}
		#endregion  // Misc Methods

		#region SetTickmarks

		internal void SetTickmarks( TickMark major, TickMark minor )
		{
			// Enumerates the cached list, so only the axes present at this point receive the new
			// tick marks.
			foreach ( Axis axis in this )
			{
				axis.MajorTickMark = major;
				axis.MinorTickMark = minor;
			}
		}
		#endregion  // SetTickmarks

        #region Implementing IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {       
            // Routes the non-generic enumerator through the generic one so that both see a
            // synchronized list.
            return ((IEnumerable<Axis>)this).GetEnumerator();
        } 
        #endregion //Implementing IEnumerable

		#region Count
		/// <summary>
		/// Returns the total number of <see cref="Axis" />es.
		/// </summary>
		public int Count
		{
			get
			{
				this.SynchronizeAxisList( );
				return this._axisList.Count;
			}
		}
		#endregion  // Count

		#region IsReadOnly
		/// <summary>
		/// Gets whether the axis collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				Workbook wb = this.Workbook;
                // Read-only only when attached to a workbook that lacks chart support; a
                // collection with no workbook reports false.
                return wb != null && !wb.AreChartsSupported;
            }
        }
        #endregion //IsReadOnly
	}
}
