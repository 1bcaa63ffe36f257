/*
 * Lists three frame kinds: character, image and anchor.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal enum FrameType
	{
		Char,
		Image,
		Anchor
	}
}
