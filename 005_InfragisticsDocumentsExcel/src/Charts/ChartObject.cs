/*
 * Base for chart parts that form an owner tree. Each object stores its owner and derives its
 * chart, sheet, workbook and worksheet from it, so a detached object sees null for all of them.
 * Property setters funnel through SetProperty, which checks chart support, validates, stores the
 * value and tells the chart that something changed. The IChartObject members are explicit and
 * forward to virtual Impl methods that do nothing by default; derived types such as AxisCollection
 * override them to reach their children.
 */
using System;


using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Base class for all chart objects.
	/// </summary>
	public abstract class ChartObject : IChartObject, ISheetProvider, IWorkbookProvider
	{
		/// <summary>
		/// Set at construction and replaced by Initialize; null means the object is not attached.
		/// </summary>
		private IChartObject	_owner;

		internal ChartObject( IChartObject owner )
		{
			_owner = owner;
		}

		#region Methods

		#region CreateFont
		internal virtual WorkbookFontProxy CreateFont(Workbook wb)
		{
			return null;
		}
		#endregion // CreateFont

		#region GetWorkbookFont
		internal WorkbookFontProxy GetWorkbookFont(Workbook workbook, bool registerPropChange = true)
		{
			// The object's own workbook takes precedence, and the argument is used only when this
			// object has none.
			Workbook wb = this.Workbook;

			if ( wb == null )
				wb = workbook;

			WorkbookFontProxy font = null;

			// With neither workbook available, the method returns null.
			if (wb != null)
			{
				font = new WorkbookFontProxy(new WorkbookFontData(wb), wb.NonSharedFonts);

				// With registration, later edits to the font are reported to the owner through
				// OnFontPropertyChanged.
				if ( registerPropChange )
					font.InitPropChangeCallback(this.OnFontPropertyChanged); 
			}

			return font;
		} 
		#endregion // GetWorkbookFont

		#region Initialize

		internal void Initialize( IChartObject owner )
		{
			// Reassigns only the owner. Fill and Border setters call it to attach a new sub-object
			// and to detach the one it replaces.
			this._owner = owner;
		}
		#endregion  // Initialize

		#region OnFontPropertyChanged
		private void OnFontPropertyChanged(WorkbookFontProxy.PropertyIds propId)
        {
			IChartObject owner = this.OwnerResolved;

			if ( owner != null )
				owner.OnPropertyChanged( );
        }
		#endregion // OnFontPropertyChanged

		#region SetEnumProperty
		internal void SetEnumProperty<TContext, T>( TContext context, int propId, ref T existingValue, T newValue ) where T : struct
		{
			// Validation runs VerifyEnumValue on the new value, so an undefined enum value throws
			// before the field changes.
			this.SetProperty( context, propId, ref existingValue, newValue, delegate(T v) { Utilities.VerifyEnumValue(v); } );
		}
		#endregion  // SetEnumProperty

		#region SetProperty
		// Most setters have no context; they call these forms.
		internal void SetEnumProperty<T>( int propId, ref T existingValue, T newValue ) where T : struct
		{
			this.SetEnumProperty<object, T>( null, propId, ref existingValue, newValue );
		}

		internal void SetProperty<T>( int propId, ref T existingValue, T newValue, Action<T> validate = null )
		{
			this.SetProperty<object, T>( null, propId, ref existingValue, newValue, validate );
		}

		internal void SetProperty<TContext, T>( TContext context, int propId, ref T existingValue, T newValue, 
			Action<T> validate = null )
		{
			// Runs before validation and assignment, so an unsupported workbook leaves the field
			// untouched.
			this.VerifyIsMutable( );

			if ( validate != null )
				validate( newValue );

			// No equality check happens here; the setters compare values first so they can skip
			// needless notifications.
			existingValue = newValue;

			( (IChartObject)this ).OnPropertyChanged( );
		}
		#endregion  // SetProperty

        #region VerifyChartTypeIsModifiable

        internal void VerifyChartTypeIsModifiable()
        {
			WorksheetChart chart = this.Chart;

			// A detached object skips the check.
			if ( chart != null )
				WorksheetChart.VerifyChartType( this.Sheet, chart.ChartType );
        }
        #endregion //VerifyChartTypeIsModifiable

        #region VerifyIsMutable

		internal void VerifyIsMutable()
		{
			Workbook wb = this.Workbook;

			// Without a workbook there is nothing to verify, so detached objects are always
			// mutable.
			if ( wb != null )
				wb.VerifyChartSupport();
        }
        #endregion //VerifyIsMutable

		#region VerifyOwner
        internal static void VerifyOwner( IChartObject thatOne, IChartObject thisOne )
		{
			// A null on either side passes.
			if ( thisOne == null || thatOne == null )
				return;

			// Throws only when both sides belong to charts and those charts differ; a side without
			// a chart passes.
			if ( thatOne.Chart != null
				 && thisOne.Chart != null && thisOne.Chart != thatOne.Chart )
			{
				throw new ArgumentException( Utilities.GetString( "LE_ChartObject_DifferentChart" ) );
			}
		}
		#endregion // VerifyOwner
		#endregion // Methods

		#region Properties

		#region Chart
		/// <summary>
		/// Returns the chart owner of this object. If this object
		/// is not part of a chart, this will return null.
		/// </summary>
		public WorksheetChart Chart
		{
			get
			{
				if (this._owner == null)
					return null;

				// Delegates to the owner, so the chart comes from whatever the owner's Chart
				// returns.
				return this._owner.Chart;
			}
		} 
		#endregion // Chart

		#region Owner
		/// <summary>
		/// Returns the owner of this object. This will return null if it has a chart
		/// owner but the subobject is not owned by another ChartObject.
		/// </summary>
		public ChartObject Owner
		{
			get { return this._owner as ChartObject; }
		} 
		#endregion // Owner

		#region Sheet
		/// <summary>
		/// Returns the owner. This will return null 
		/// if it is not owned by anything.
		/// </summary>
		public Sheet Sheet
		{
			get
			{
				WorksheetChart chart = this.Chart;

				if (chart == null)
					return null;

				return chart.Sheet;
			}
		} 
		#endregion // Sheet

		#region Workbook
		/// <summary>
		/// Returns the Workbook. This will return null 
		/// if it is not part of a workbook.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				// Derived through Sheet, so it is null whenever the object has no chart.
				Sheet ws = this.Sheet;

				if (ws == null)
					return null;

				return ws.Workbook;
			}
		} 
		#endregion // Workbook

		#region Worksheet
		/// <summary>
		/// Returns the Worksheet. This will return null 
		/// if it is not part of a worksheet.
		/// </summary>
		public Worksheet Worksheet
		{
			get
			{
				WorksheetChart chart = this.Chart;

				if (chart == null)
					return null;

				return chart.Worksheet;
			}
		}
		#endregion // Worksheet

		#region IsInitializing
		internal bool IsInitializing
		{
			get
			{
				WorksheetChart chart = this.Chart;
				// A detached object counts as initializing.
				return chart == null || chart.IsInitializing;
			}
		}
		#endregion  // IsInitializing

		#region OwnerResolved
		internal IChartObject OwnerResolved
		{
			get
			{
				if ( _owner == null )
				{
                    return this.Chart;
				}
				else
                    return _owner;
			}
        }
        #endregion //OwnerResolved
		#endregion // Properties

		#region IChartObject Members

        #region OnPropertyChanged

		void IChartObject.OnPropertyChanged( )
		{
			WorksheetChart chart = this.Chart;

			// Notifications skip intermediate owners and go straight to the chart; a detached
			// object raises nothing.
			if ( null != chart )
				( (IChartObject)chart ).OnPropertyChanged( );
		}
		#endregion  // OnPropertyChanged

		#region IsReferencingAnythingInRegion

		bool IChartObject.IsReferencingAnythingInRegion( Worksheet ws, WorksheetRegionAddress region )
		{
			// The explicit implementations keep these members off the public surface and forward
			// them to overridable Impl methods.
			return this.IsReferencingAnythingInRegionImpl( ws, region );
		}

		internal virtual bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
		{
			return false;
		}
		#endregion // IsReferencingAnythingInRegion

		#region IterateFormulas

		void IChartObject.IterateFormulas( Action<Sheet, Formula> callback ) 
		{
			this.IterateFormulasImpl( callback );
		}

		internal virtual void IterateFormulasImpl( Action<Sheet, Formula> callback ) { }
		#endregion // IterateFormulas

		#region OnShiftRegion
		void IChartObject.OnShiftRegion( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			this.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
		}

		internal virtual void OnShiftRegionImpl( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride ) { }
		#endregion // OnShiftRegion

		#region UndoShift
		object IChartObject.UndoShift( object context )
		{
			return this.UndoShiftImpl( context );
		}

		internal virtual object UndoShiftImpl( object context ) { return null; }
		#endregion // UndoShift

		#region VerifyFormulas
		void IChartObject.VerifyFormulas( Worksheet removedWorksheet )
		{
			this.VerifyFormulasImpl( removedWorksheet );
		}

		internal virtual void VerifyFormulasImpl( Worksheet removedWorksheet ) { }
		#endregion // VerifyFormulas

		#endregion
	}
}
