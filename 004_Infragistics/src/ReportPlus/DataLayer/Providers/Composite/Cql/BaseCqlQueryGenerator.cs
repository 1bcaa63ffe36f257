/*
 * Turns a parsed CQL select statement tree into query text by walking it top-down. BuildQuery runs
 * CqlPreprocess, then renders each union branch through VisitCqlSelectCore, which writes the
 * projection, the join source and an optional WHERE in that order. Join sources recurse through
 * VisitCqlSingleSource and VisitCqlJoin, so a nested join source after a join keyword is rendered
 * inside parentheses. The text for table aliases, column references, aliased columns and equality
 * conditions comes from four abstract hooks, so subclasses decide quoting while this class fixes
 * clause order and separators. Subclasses must set unionText before BuildQuery joins more than one
 * branch.
 */
using System;
using System.Linq;
using System.Text;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public abstract class BaseCqlQueryGenerator
	{
		/// <summary>
		/// Separator placed between consecutive union branches only, never before the first or
		/// after the last, so a single-branch statement never uses it.
		/// </summary>
		protected string unionText;

		protected abstract string BuildTableAttributeAlias(string table, string attribute, string attributeAlias);

		protected abstract string BuildTableAttribute(string table, string attribute);

		protected abstract string BuildCondition(string table1, string attribute1, string table2, string attribute2);

		protected abstract string VisitCqlTableAlias(CqlTableAliasNode node);

		/// <summary>
		/// Hook for rewriting the tree before rendering; the default returns the same instance, and
		/// BuildQuery renders whatever node it returns.
		/// </summary>
		public virtual CqlSelectStatementNode CqlPreprocess(CqlSelectStatementNode node)
		{
			return node;
		}

		public virtual string BuildQuery(CqlSelectStatementNode node)
		{
			CqlSelectStatementNode newNode = this.CqlPreprocess(node);
			StringBuilder builder = new StringBuilder();

			// Example: branches A and B give A + unionText + B; with no branches nothing is
			// appended.
			for (int i = 0; i < newNode.Unions.Count; i++)
			{
				if (i > 0)
				{
					builder.Append(unionText);
				}

				// Each union entry is cast to CqlSelectCoreNode, so any other type in Unions
				// throws InvalidCastException.
				string selectText = VisitCqlSelectCore((CqlSelectCoreNode)newNode.Unions[i]);
				builder.Append(selectText);
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlSelectCore(CqlSelectCoreNode node)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("SELECT ");
			builder.Append(VisitCqlProjection(node.Projection));
			builder.Append(" FROM ");
			builder.Append(VisitCqlJoinSource(node.Source));

			// WHERE is written only when a where node exists and holds at least one attribute, so
			// an empty where node adds no keyword.
			if (node.Where != null &&
				node.Where.IsNullConditionsAttributes.Count > 0)
			{
				builder.Append(" WHERE ");
				builder.Append(VisitCqlWhere(node.Where));
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlProjection(CqlProjectionNode node)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < node.Columns.Count; i++)
			{
				if (i > 0)
				{
					builder.Append(", ");
				}

				// Each column must be a CqlTableAttributeAliasNode; its table alias, attribute and
				// column alias are passed separately to the subclass hook.
				CqlTableAttributeAliasNode tableAttribute = (CqlTableAttributeAliasNode)node.Columns[i];
				string projText = BuildTableAttributeAlias(tableAttribute.TableAttribute.TableAlias.Alias, tableAttribute.TableAttribute.Attribute, tableAttribute.AttributeAlias);
				builder.Append(projText);
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlJoinSource(CqlJoinSourceNode node)
		{
			StringBuilder builder = new StringBuilder();
			// The leading source gets no parentheses even when it is a nested join source; only
			// sources after a join keyword are wrapped.
			string source = VisitCqlSingleSource(node.Source);
			builder.Append(source);

			for (int i = 0; i < node.Joins.Count; i++)
			{
				builder.Append(" ");
				builder.Append(VisitCqlJoin((CqlJoinNode)node.Joins[i]));
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlWhere(CqlWhereNode node)
		{
			StringBuilder builder = new StringBuilder();
			// Each attribute becomes an IS NULL test and the tests are ANDed; with
			// CqlQueryGenerator two attributes give T1.[a] IS NULL AND T2.[b] IS NULL.
			for (int i = 0; i < node.IsNullConditionsAttributes.Count; i++)
			{
				if (i > 0)
				{
					builder.Append(" AND ");
				}

				CqlTableAttributeNode tableAttribute = (CqlTableAttributeNode)node.IsNullConditionsAttributes[i];
				builder.Append(this.BuildTableAttribute(tableAttribute.TableAlias.Alias, tableAttribute.Attribute));
				builder.Append(" IS NULL");
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlSingleSource(CqlSingleSourceNode node)
		{
			// IsAtom separates a plain table alias, rendered by the subclass, from a nested join
			// source, rendered recursively.
			if (node.IsAtom())
			{
				return VisitCqlTableAlias((CqlTableAliasNode)node);
			}
			else
			{
				return VisitCqlJoinSource((CqlJoinSourceNode)node);
			}
		}

		protected virtual string VisitCqlJoin(CqlJoinNode node)
		{
			StringBuilder builder = new StringBuilder();

			// Only these four join types add a keyword; any other value leaves it out, and the
			// text then starts with the space below.
			switch (node.Type)
			{
				case CqlJoinType.Left_Join:
					builder.Append("LEFT JOIN");
					break;
				case CqlJoinType.Right_Join:
					builder.Append("RIGHT JOIN");
					break;
				case CqlJoinType.Inner_Join:
					builder.Append("INNER JOIN");
					break;
				case CqlJoinType.Full_Outer_Join:
					builder.Append("FULL OUTER JOIN");
					break;
			}
			builder.Append(" ");

			string source = VisitCqlSingleSource(node.Source);
			// A nested join source is parenthesized so its own joins stay grouped before the outer
			// ON, e.g. LEFT JOIN (T2 INNER JOIN T3 ON ...) ON ...
			if (node.Source.IsAtom())
			{
				builder.Append(source);
			}
			else
			{
				builder.Append("(");
				builder.Append(source);
				builder.Append(")");
			}
			builder.Append(" ON ");
			builder.Append(VisitCqlJoinCondition(node.JoinCondition));

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected virtual string VisitCqlJoinCondition(CqlJoinConditionNode node)
		{
			StringBuilder builder = new StringBuilder();
			// Equality conditions are ANDed in list order; an empty list leaves nothing after ON.
			for (int i = 0; i < node.EqConditions.Count; i++)
			{
				if (i > 0)
				{
					builder.Append(" AND ");
				}

				CqlEqConditionNode eqCondition = (CqlEqConditionNode)node.EqConditions[i];
				string condText = BuildCondition(eqCondition.Attribute1.TableAlias.Alias, eqCondition.Attribute1.Attribute, eqCondition.Attribute2.TableAlias.Alias, eqCondition.Attribute2.Attribute);
				builder.Append(condText);
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}
	}
}
