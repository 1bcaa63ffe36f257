namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the modifications to a line style.
	/// </summary>
	public class ChartLineBase : ChartObject
	{
		#region Constants
		private const int FillID				= 0;
		private const int WidthInPointsID		= FillID + 1;
		/// <summary>
		/// Derived classes start their own property ids here to avoid clashing with FillID and
		/// WidthInPointsID.
		/// </summary>
		internal const int NextID				= WidthInPointsID + 1;

		/// <summary>
		/// Identifies the default width of a line in points.
		/// </summary>
		internal const double DefaultWidthInPoints = .75;
		#endregion

		#region Member Variables

		private ChartFillBase _fill;
		private double _widthInPoints = DefaultWidthInPoints;

		#endregion  // Member Variables

		#region Constructors

		static ChartLineBase( )
		{
		}

		internal ChartLineBase( IChartObject owner )
			: base( owner )
		{
		}
        #endregion //Constructors

        #region Fill

        /// <summary>
        /// Retruns/sets the filling for the line. This is null if the fill is not set.
        /// </summary>
		public ChartFillBase Fill
		{
			get
			{
				return this._fill;
			}
			set
			{
				if ( value != this._fill )
				{
					if ( value != null )
					{
						// A fill owned by another chart throws; a detached fill is accepted and
						// re-owned by this line.
						VerifyOwner( value.Owner, this.Owner );

						value.Initialize( this );
					}

					// The previous fill is detached so it can be reused elsewhere.
					if ( _fill != null )
						_fill.Initialize( null );

					this.SetProperty( this, FillID, ref this._fill, value );
				}
			}
		}
        #endregion //Fill

        #region Width

        /// <summary>
        /// Returns/sets the width of the line in points.
        /// </summary>
		public double WidthInPoints
		{
			get
			{
				return this._widthInPoints;
			}
			set
			{
				if ( value != this._widthInPoints )
					this.SetProperty( this, WidthInPointsID, ref this._widthInPoints, value );
			}
		}
        #endregion //Width

        #region LineStyleInternal

        /// <summary>
        /// Returns the line style that is specified by deriving types.
        /// </summary>
		internal virtual LineStyle? LineStyleInternal
		{
			get
			{
				// Null means the derived type has no line style of its own.
				return null;
			}
		}
		#endregion // LineStyleInternal

		#region InitializeWidthInPoints

		/// <summary>
		/// Sets the width without SetProperty, so no mutability check or change notification
		/// happens.
		/// </summary>
		internal void InitializeWidthInPoints( double value )
		{
			this._widthInPoints = value;
		}
		#endregion  // InitializeWidthInPoints
	}
}
