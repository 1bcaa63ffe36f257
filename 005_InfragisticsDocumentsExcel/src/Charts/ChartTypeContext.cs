namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// What a chart type question is asked for: the chart as a whole, or the look of its series
	/// (for example the series of stock charts are drawn as lines).
	/// </summary>
	internal enum ChartTypeContext
	{
		Default,
		Series,
	}
}
