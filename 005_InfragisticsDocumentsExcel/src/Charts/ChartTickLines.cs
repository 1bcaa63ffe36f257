/*
 * Models an axis's tick lines and resolves their fill to the Accent1 theme color when none is set.
 */
namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the tick lines for an Axis.
	/// </summary>
	public class ChartTickLines : ChartLineBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartTickLines()
			: base( null )
		{
		}

		internal ChartTickLines( IChartObject owner )
			: base( owner ) 
		{
		}

		#region FillResolved

		internal ChartFillBase FillResolved
		{
			get
			{
				if ( this.Fill != null )
					return this.Fill;

				WorksheetChart chart = this.Chart;

				// An attached chart supplies its shared Accent1 fill, while a detached instance
				// gets a new fill on each call.
				if ( chart != null )
					return chart.SolidFill_Accent1;

				return ChartSolidFill.Create( WorkbookThemeColorType.Accent1 );
			}
		}
		#endregion  // FillResolved
	}
}
