namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration used to describe the major chart type for a group of chart series.
	/// </summary>
	/// <seealso cref="WorksheetChartSeriesGroup"/>
	internal enum GroupSeriesMajorType
	{
		/// <summary>
		/// Indicates a mixture of different major chart type series in the group. 
		/// This enumeration is a convenience type which indicates the <see cref="WorksheetChartSeriesGroup.Series"/> 
		/// contains a mixture of CellList, MultipleCells and SingleCellVaryingColors series objects. 
		/// </summary>
		Undefined,

		/// <summary>
		/// Indicates a <see cref="AreaCellListSeries"/>.
		/// </summary>
		Area,

		/// <summary>
		/// Indicates a <see cref="BarChartSeriesGroup"/>.
		/// </summary>
		Bar,

		/// <summary>
		/// Indicates a <see cref="ColumnChartSeriesGroup"/>.
		/// </summary>
		Column,

		/// <summary>
		/// Indicates a <see cref="LineChartSeriesGroup"/>.
		/// </summary>
		Line,

		/// <summary>
		/// Indicates a <see cref="PieChartSeriesGroup"/>.
		/// </summary>
		Pie,

		/// <summary>
		/// Indicates a <see cref="RadarChartSeriesGroup"/>.
		/// </summary>
		Radar,

		/// <summary>
		/// Indicates a <see cref="ScatterChartSeriesGroup"/>.
		/// </summary>
		Scatter,
	}
}
