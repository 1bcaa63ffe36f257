namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the drop lines of a <see cref="LineChart" />.
	/// </summary>
	public class ChartDropLines : ChartLineBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartDropLines()
			: base( null )
		{
		}
	}
}
