/*
 * Enumerates series kinds, numbered 0 to 7 from Area through Bubble.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum SeriesType
{
	Area,
	Bar,
	Line,
	Pie,
	Radar,
	Surface,
	Scatter,
	Bubble
}
