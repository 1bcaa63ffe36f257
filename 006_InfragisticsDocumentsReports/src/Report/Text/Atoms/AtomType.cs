/*
 * Lists the seven atom kinds: character, image, merge code, date-time, page number, leader and
 * target.
 */
namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
	internal enum AtomType
	{
		Char,
		Image,
		MergeCode,
		DateTime,
		PageNumber,
		Leader,
		Target
	}
}
