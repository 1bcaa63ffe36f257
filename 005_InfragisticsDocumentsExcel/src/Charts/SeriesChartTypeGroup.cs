namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Groups chart types that can share one set of axes in a combo chart; the marker and no-marker
/// forms of a type fall into one group.
/// </summary>
internal enum SeriesChartTypeGroup
{
	UnknownOrUnspecified,
	Unsupported,
	Area,
	AreaStacked,
	AreaStacked100,
	BarClustered,
	BarStacked,
	BarStacked100,
	ColClustered,
	ColStacked,
	ColStacked100,
	Line,
	LineStacked,
	LineStacked100,
	Pie,
	PieOfPie,
	BarOfPie,
	Doughnut,
	Radar,
	RadarFilled,
	ScatterStraight,
	ScatterSmooth,
}
