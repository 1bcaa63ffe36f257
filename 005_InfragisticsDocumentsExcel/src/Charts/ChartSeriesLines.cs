using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The lines which connect series on a stacked or stacked 100% chart.
	/// </summary>
	public class ChartSeriesLines : ChartLineBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartSeriesLines()
			: base( null )
		{
		}

		private ChartSolidFill _defaultFill;
		
		internal ChartFillBase FillResolved
		{
			get
			{
				if ( this.Fill != null )
					return this.Fill;

				if ( this._defaultFill == null )
				{
					// Default is Dark1 with tint 0.35 and shade 0.65, created once and cached.
					this._defaultFill = ChartSolidFill.Create(	WorkbookThemeColorType.Dark1, 
																(double?)null, 
																.35,
																.65
															   );
				}

				return this._defaultFill;
			}
		}	
	}
}
