namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Enumerates vertical title alignments with explicit negative values; zero names no member.
/// </summary>
public enum VerticalTitleAlignment
{
	Bottom = -4107,
	Center = -4108,
	Distributed = -4117,
	Justify = -4130,
	Top = -4160
}
