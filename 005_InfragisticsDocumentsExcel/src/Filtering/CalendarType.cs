namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Enumerates calendar systems 0 to 13; None sits at 10, not zero, so the default is Gregorian.
/// </summary>
public enum CalendarType
{
	Gregorian,
	GregorianArabic,
	GregorianMeFrench,
	GregorianUs,
	GregorianXlitEnglish,
	GregorianXlitFrench,
	Hebrew,
	Hijri,
	Japan,
	Korea,
	None,
	Saka,
	Taiwan,
	Thai
}
