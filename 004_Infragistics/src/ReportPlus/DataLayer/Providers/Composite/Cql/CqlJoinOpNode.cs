/*
 * Base for join-type marker nodes; GetJoinOpType tells CqlJoinNode which kind of join it is
 * building.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public abstract class CqlJoinOpNode : CqlNode
	{
		public abstract CqlJoinType GetJoinOpType();
	}
}
