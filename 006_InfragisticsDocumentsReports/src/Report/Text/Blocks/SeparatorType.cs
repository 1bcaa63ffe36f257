/*
 * Names three separator kinds: space, tab and EOL.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal enum SeparatorType
	{
		Space,
		Tab,
		EOL
	}
}
