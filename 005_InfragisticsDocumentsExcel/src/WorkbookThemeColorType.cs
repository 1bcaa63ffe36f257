/*
 * Names the twelve theme colour slots: two light-dark pairs, six accents and two hyperlink
 * colours.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorkbookThemeColorType
	{
		Light1 = 0,
		Dark1 = 1,
		Light2 = 2,
		Dark2 = 3,
		Accent1 = 4,
		Accent2 = 5,
		Accent3 = 6,
		Accent4 = 7,
		Accent5 = 8,
		Accent6 = 9,
		Hyperlink = 10,
		FollowedHyperlink = 11,
	}
}
