/*
 * Common base for table aliases and nested join sources; IsAtom tells renderers whether to
 * recurse.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public abstract class CqlSingleSourceNode : CqlNode
	{
		public abstract bool IsAtom();
		public abstract CqlSingleSourceNode Clone();
	}
}
