/*
 * Concrete generator that writes table aliases bare, wraps attribute names and column aliases in
 * square brackets, and joins union branches with UNION.
 */
using System.Linq;
using System.Text;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlQueryGenerator : BaseCqlQueryGenerator
	{
		public CqlQueryGenerator()
		{
			// Set here because BuildQuery in the base class reads unionText between branches.
			unionText = " UNION ";
		}

		public override CqlSelectStatementNode CqlPreprocess(CqlSelectStatementNode node)
		{
			return node;
		}

		/// <summary>
		/// Example: (T1, Name, N) gives T1.[Name] as [N]; the values are inserted without change.
		/// </summary>
		protected override string BuildTableAttributeAlias(string table, string attribute, string attributeAlias)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(table);
			builder.Append(".[");
			builder.Append(attribute);
			builder.Append("] as [");
			builder.Append(attributeAlias);
			builder.Append("]");
			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected override string BuildTableAttribute(string table, string attribute)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(table);
			builder.Append(".[");
			builder.Append(attribute);
			builder.Append("]");
			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		/// <summary>
		/// Example: (T1, Id, T2, RefId) gives T1.[Id] = T2.[RefId].
		/// </summary>
		protected override string BuildCondition(string table1, string attribute1, string table2, string attribute2)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(table1);
			builder.Append(".[");
			builder.Append(attribute1);
			builder.Append("] = ");
			builder.Append(table2);
			builder.Append(".[");
			builder.Append(attribute2);
			builder.Append("]");
			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		protected override string VisitCqlTableAlias(CqlTableAliasNode node)
		{
			return node.Alias;
		}
	}
}
