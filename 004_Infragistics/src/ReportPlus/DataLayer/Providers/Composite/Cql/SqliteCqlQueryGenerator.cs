/*
 * Produces SQLite query text from a CQL statement tree by overriding the base generator's text
 * builders. Before generation, SqliteCqlPreprocessor rewrites right joins and full outer joins
 * into left-join forms, and a full outer join becomes two select cores. Those cores are then
 * joined with UNION ALL. Attribute names are wrapped in square brackets, and each table alias
 * reads from a table named dataset qualified by that alias.
 */
using System.Data.SQLite;
using System.Linq;
using System.Text;
using TimeZoneConverter;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
    public class SqliteCqlQueryGenerator : BaseCqlQueryGenerator
    {
        public SqliteCqlQueryGenerator() : base()
        {
            // UNION ALL keeps duplicate rows, so the select cores produced by splitting a full
            // outer join are concatenated without removing duplicates.
            this.unionText = " UNION ALL ";
        }

        public override CqlSelectStatementNode CqlPreprocess(CqlSelectStatementNode node)
        {
            return SqliteCqlPreprocessor.Preprocess(node);
        }

        protected override string BuildTableAttributeAlias(string table, string attribute, string attributeAlias)
        {
            var builder = new StringBuilder();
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
            var builder = new StringBuilder();
            builder.Append(table);
            builder.Append(".[");
            builder.Append(attribute);
            builder.Append("]");
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// For example, tables a and b with attribute id give "a.[id] = b.[id]".
        /// </summary>
        protected override string BuildCondition(string table1, string attribute1, string table2, string attribute2)
        {
            var builder = new StringBuilder();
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

        /// <summary>
        /// For example, alias t1 gives "t1.dataset as t1".
        /// </summary>
        protected override string VisitCqlTableAlias(CqlTableAliasNode node)
        {
            var builder = new StringBuilder();
            builder.Append(node.Alias);
            builder.Append(".dataset as ");
            builder.Append(node.Alias);
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }
    }
}
