/*
 * Gives the two alignments a frame can take, left or right.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal enum FrameAlignment
	{
		Left,
		Right
	}
}
