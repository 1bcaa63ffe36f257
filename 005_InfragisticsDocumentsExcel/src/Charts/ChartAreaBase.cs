namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the chart area in a chart sheet or embedded chart.
	/// </summary>
	public class ChartAreaBase : ChartObject
	{
		#region Constants
		/// <summary>
		/// Ids are consecutive and local to this class; derived types reuse the same numbering
		/// space.
		/// </summary>
		private const int BorderID				= 0;
		private const int FillID				= BorderID + 1;
		internal const int HeightID				= FillID + 1; 
		internal const int LeftID					= HeightID + 1; 
		private const int RoundedCornersID		= LeftID + 1;
		internal const int PositionID			= RoundedCornersID + 1;
		internal const int TopID					= PositionID + 1;
		internal const int WidthID				= TopID + 1;
		private const int NextID					= WidthID + 1;
		#endregion Constants

		#region Member Variables

		private ChartBorder _border;
		private ChartFillBase _fill;
		private bool _roundedCorners;

		#endregion  // Member Variables

		#region Constructors

		static ChartAreaBase( )
		{
		}

		internal ChartAreaBase( IChartObject owner )
			: base( owner )
		{
		}
		#endregion

		#region Border
		/// <summary>
		/// Returns/sets the chart border.
		/// </summary>
		public ChartBorder Border
		{
			get
			{
				return this._border;
			}
			set
			{
				if ( value != this._border )
				{
					if ( value != null )
					{
						// Throws when the incoming border already belongs to a different chart;
						// objects from no chart are allowed.
						VerifyOwner( value.Owner, this.Owner );

						// The new value is re-owned before the old one is detached, so both are
						// never owned by this area at once.
						value.Initialize( this );
					}

					if ( _border != null )
						_border.Initialize( null );

					// SetProperty verifies mutability after the ownership change above, so a
					// failing check leaves the new border owned by this area.
					this.SetProperty( this, BorderID, ref this._border, value );
				}
			}
		}
		#endregion  // Border

		#region Fill
		/// <summary>
		/// Retruns/sets the filling for the chart area. This is null if the fill is not set.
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
						// Same ownership rule as Border: a fill from another chart throws.
						VerifyOwner( value.Owner, this.Owner );

						value.Initialize( this );
					}

					if ( _fill != null )
						_fill.Initialize( null );

					this.SetProperty( this, FillID, ref this._fill, value );
				}
			}
		}
		#endregion  // Fill

		#region RoundedCorners
		/// <summary>
		/// Returns/sets whether object's corners are curved.
		/// </summary>
		public bool RoundedCorners
		{
			get
			{
				return this._roundedCorners;
			}
			set
			{
				if ( value != this._roundedCorners )
					this.SetProperty( this, RoundedCornersID, ref this._roundedCorners, value );
			}
		}
		#endregion  // RoundedCorners
    }
}
