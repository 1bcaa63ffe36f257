/*
 * Models the high-low lines of a line chart, which start with an explicit Dark1 solid fill.
 */
namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the high and low lines of a <see cref="LineChart" />.
	/// </summary>
	public class ChartHighLowLines : ChartLineBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartHighLowLines()
			: base( null )
		{
			WorkbookColorInfo colorInfo = new WorkbookColorInfo( WorkbookThemeColorType.Dark1 );
			// Goes through the Fill setter; with no owner yet, the owner check, mutability check
			// and change notification have no chart or workbook to act on.
			this.Fill = new ChartSolidFill(colorInfo);
		}
		#endregion //Constructor

		#region FillResolved

		internal ChartFillBase FillResolved
		{
			get
			{
				// The Dark1 fallback applies only after Fill has been set to null.
				if ( this.Fill != null )
					return this.Fill;

				WorksheetChart chart = this.Chart;

				if ( chart == null )
					return ChartSolidFill.Create( WorkbookThemeColorType.Dark1 );

				return chart.SolidFill_Dark1;
			}
		}
		#endregion  // FillResolved
	}
}
