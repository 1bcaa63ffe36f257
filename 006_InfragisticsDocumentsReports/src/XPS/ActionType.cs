/*
 * Names two action kinds: URI and Goto.
 */
namespace Infragistics.Documents.Reports.XPS
{
	internal enum ActionType
	{
		URI,
		Goto
	}
}
