using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a line for the axis, major gridline, minor gridline, plot area, or series of a chart.
	/// </summary>
	public class ChartLine : ChartLineBase
	{
		#region Constants
		/// <summary>
		/// Public constructor starts at 2.25 points instead of the base default of 0.75.
		/// </summary>
		internal const double DefaultLineWidthInPoints = 2.25;

		/// <summary>
		/// Continues the base id numbering after the fill and width ids.
		/// </summary>
		private const int LineStyleID			= ChartLineBase.NextID;
		private const int NextChartLineID	= LineStyleID + 1;
		#endregion
		static ChartLine()
		{
		}
		#region Member Variables

		private LineStyle _lineStyle;

		#endregion  // Member Variables

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartLine()
			: base( null )
		{
			// Assigns the field directly so construction raises no change notification or
			// mutability check.
			this.InitializeWidthInPoints(DefaultLineWidthInPoints);
		}
        #endregion //Constructor

        #region LineStyle

		internal override LineStyle? LineStyleInternal { get { return this.LineStyle; } }

		/// <summary>
		/// Specifies the line appearance.
		/// </summary>
		public LineStyle LineStyle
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
    }
}
