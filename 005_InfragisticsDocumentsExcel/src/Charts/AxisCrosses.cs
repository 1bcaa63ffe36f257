namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Where the other axis crosses this one.
/// </summary>
public enum AxisCrosses
{
	Automatic,
	Minimum,
	Maximum,
	Custom,
}
