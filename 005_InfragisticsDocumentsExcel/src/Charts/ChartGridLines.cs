/*
 * Models the major or minor gridlines of an axis, recording which kind they are and deriving a
 * theme-based default fill from that kind when no fill is set.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the major or minor gridlines of an axis.
	/// </summary>
	public class ChartGridLines : ChartLineBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartGridLines()
			: base( null )
		{
		}
		internal ChartGridLines( IChartObject owner )
			: base( owner )
		{
		}

		private ChartSolidFill _defaultFill;

		#region Properties
		/// <summary>
		/// Identifies the type of gridline.
		/// </summary>
		public GridLineType GridLineType { get; private set; }
		#endregion

        #region Methods

        /// <summary>
        /// Hides the base Initialize so that attaching also records the gridline type that
        /// FillResolved uses.
        /// </summary>
        internal void Initialize( IChartObject owner, GridLineType gridLineType )
        {
            base.Initialize( owner );
            this.GridLineType = gridLineType;
        }

        #endregion
		
		internal ChartFillBase FillResolved
		{
			get
			{
				if ( this.Fill != null )
					return this.Fill;

				// The default fill is built once and cached, so a later Initialize with another
				// gridline type does not rebuild it.
				if ( this._defaultFill == null )
				{
                    // Major lines get tint 0.15 and shade 0.85, and minor lines get 0.05 and 0.95,
                    // both applied to the Dark1 theme color.
                    double tintAmount = ( this.GridLineType == GridLineType.Major ) 
                        ? .15
                        : .05;

                    double shadeAmount = ( this.GridLineType == GridLineType.Major )
                        ? .85
                        : .95;

                    this._defaultFill = ChartSolidFill.Create(	WorkbookThemeColorType.Dark1, 
																(double?)null, 
																	tintAmount,
																	shadeAmount
						   										);
				}

				return this._defaultFill;
			}
		}
	}
}
