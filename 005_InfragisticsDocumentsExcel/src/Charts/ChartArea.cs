/*
 * Supplies the chart area's fill to callers that need a concrete value even when none has been
 * set.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the chart area in a chart sheet or embedded chart.
	/// </summary>
	public class ChartArea : ChartAreaBase
	{
		#region Constructor
		internal ChartArea( IChartObject owner )
			: base( owner )
		{
		}
		#endregion  // Constructor

		#region FillResolved

		internal ChartFillBase FillResolved
		{
			get
			{
				// Falls back in this order: the explicit Fill, then the chart's shared Light1
				// solid fill, then a freshly created Light1 fill when the area is not attached to
				// a chart.
				ChartFillBase fill = this.Fill;

				if ( fill != null )
					return fill;

				WorksheetChart chart = this.Chart;

				if ( chart == null )
					return ChartSolidFill.Create( WorkbookThemeColorType.Light1 );

				return chart.SolidFill_Light1;
			}
		}
		#endregion  // FillResolved
    }
}
