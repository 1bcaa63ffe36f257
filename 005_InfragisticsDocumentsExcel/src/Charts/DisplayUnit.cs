namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// The unit that the values of a value axis are shown in.
/// </summary>
public enum DisplayUnit
{
	None,
	Hundreds,
	Thousands,
	TenThousands,
	HundredThousands,
	Millions,
	TenMillions,
	HundredMillions,
	ThousandMillions,
	MillionMillions,
	Percentage,
	Custom,
}
