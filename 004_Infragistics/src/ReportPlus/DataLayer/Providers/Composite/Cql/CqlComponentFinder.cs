/*
 * Collects the table alias of every table reference in a CQL select statement, walking each union
 * branch's join source depth-first in the order the tables appear, including sources nested inside
 * joins. Projections, where clauses and join conditions are not visited, so only aliases in FROM
 * and JOIN positions are gathered. All aliases go into one CPList in visit order.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlComponentFinder
	{
		public static CPList FindComponents(CqlSelectStatementNode node)
		{
			CPList comps = new CPList();

			for (int i = 0; i < node.Unions.Count; i++)
			{
				VisitCqlSelectCore((CqlSelectCoreNode)node.Unions[i], comps);
			}

			return comps;
		}

		protected static void VisitCqlSelectCore(CqlSelectCoreNode node, CPList components)
		{	
			VisitCqlJoinSource(node.Source, components);
		}

		protected static void VisitCqlJoinSource(CqlJoinSourceNode node, CPList components)
		{
			VisitCqlSingleSource(node.Source, components);
			for (int i = 0; i < node.Joins.Count; i++)
			{
				VisitCqlJoin((CqlJoinNode)node.Joins[i], components);
			}
		}

		protected static void VisitCqlSingleSource(CqlSingleSourceNode node, CPList components)
		{
			if (node.IsAtom())
			{
				VisitCqlTableAlias((CqlTableAliasNode)node, components);
			}
			else
			{
				VisitCqlJoinSource((CqlJoinSourceNode)node, components);
			}
		}

		protected static void VisitCqlTableAlias(CqlTableAliasNode node, CPList components)
		{
			components.Add(node.Alias);
		}

		protected static void VisitCqlJoin(CqlJoinNode node, CPList components)
		{
			VisitCqlSingleSource(node.Source, components);
		}
	}
}
