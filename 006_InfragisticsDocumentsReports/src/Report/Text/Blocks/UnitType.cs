/*
 * Lists seven unit kinds: word, mixed word, separator, image, leader, target and frame.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal enum UnitType
	{
		Word,
		MixedWord,
		Separator,
		Image,
		Leader,
		Target,
		Frame
	}
}
