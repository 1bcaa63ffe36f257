/*
 * Base for hyperlink actions; Type identifies the concrete kind, such as Goto or URI.
 */
namespace Infragistics.Documents.Reports.XPS
{
	internal abstract class Action
	{
		public abstract ActionType Type { get; }
	}
}
