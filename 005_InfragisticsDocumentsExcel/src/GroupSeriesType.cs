namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration used to describe the chart type applied to the group of chart series.
	/// </summary>
	/// <seealso cref="WorksheetChartSeriesGroup"/>
	internal enum GroupSeriesType
	{
		/// <summary>
		/// Indicates a mixture of different series types in the <see cref="WorksheetChartSeriesGroup.Series"/> list.
		/// </summary>
		Undefined,

		/// <summary>
		/// Each chart family has plain, Stacked and Stacked100 variants. Pie, Radar and Scatter
		/// have only a plain variant.
		/// </summary>
		Area,

		AreaStacked,

		AreaStacked100,

		Bar,

		BarStacked,

		BarStacked100,

		Column,

		ColumnStacked,

		ColumnStacked100,

		Line,

		LineStacked,

		LineStacked100,

		Pie,

		Radar,

		Scatter,
	}
}
