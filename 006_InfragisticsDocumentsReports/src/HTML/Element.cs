/*
 * Base for the items Reader.Next yields; Type tells callers which subclass to cast to.
 */
namespace Infragistics.Documents.Reports.HTML
{
	public abstract class Element
	{
		public abstract ElementType Type { get; }

		protected Element()
		{
		}
	}
}
