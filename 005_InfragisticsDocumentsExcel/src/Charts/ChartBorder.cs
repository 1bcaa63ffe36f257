namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the border of a chart area.
	/// </summary>
	public class ChartBorder : ChartLineBase
	{
		#region Constants
		/// <summary>
		/// Continues the base class's property id numbering so ids do not collide.
		/// </summary>
		private const int LineStyleID = ChartLineBase.NextID;
		private const int NextChartBorderID = LineStyleID + 1;
		#endregion
		static ChartBorder()
		{
		}

		#region Member Variables

		/// <summary>
		/// Starts at None, so a new border draws no line until a style is set.
		/// </summary>
		private BorderLineStyle _lineStyle = BorderLineStyle.None;

		#endregion  // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartBorder()
			: base( null )
		{
		}
		internal ChartBorder(IChartObject owner )
			: base( owner )
		{
		}
        #endregion //Constructor

        #region LineStyle

		/// <summary>
		/// Converts the border style by its underlying value into the line style enum.
		/// </summary>
		internal override LineStyle? LineStyleInternal { get { return (LineStyle)this.LineStyle; } }

        /// <summary>
        /// Specifies the border's line style.
        /// </summary>
        /// 
        /// <remarks>
        /// 	<p class="note"><b>Note:</b> The initial value for this property is <b>None</b>.</p>
        /// </remarks>		
		public BorderLineStyle LineStyle
		{
			get
			{
				return this._lineStyle;
			}
			set
			{
				if ( this._lineStyle != value )
					this.SetEnumProperty( this, LineStyleID, ref this._lineStyle, value );
			}
		}
        #endregion //LineStyle

        #region FillResolved

        internal ChartFillBase FillResolved
		{
			get
			{
				if ( this.Fill != null )
					return this.Fill;

				WorksheetChart chart = this.Chart;

				// Detached borders get a new empty fill each time; attached ones use the chart's
				// shared empty fill.
				if ( chart == null )
					return new ChartEmptyFill( );

				return chart.EmptyFill;
			}
		}
		#endregion  // FillResolved
	}
}
