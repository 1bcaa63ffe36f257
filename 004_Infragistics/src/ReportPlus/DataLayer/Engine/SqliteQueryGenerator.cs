/*
 * Generates SQL for SQLite datasets stored in a table named dataset. CQL statements are translated
 * by SqliteCqlQueryGenerator and wrapped together with the metadata's fields. Query builders are
 * SqliteQueryBuilder instances, and identifiers go through the native SQLite helper.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;
using Infragistics.ReportPlus.DataLayer.Providers.Composite;
using Field = Infragistics.ReportPlus.DashboardModel.Field;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Generates queries for SQLite explicitly (as opposed to <see cref="DefaultSqlQueryGenerator"/>).
    /// </summary>
    public class SqliteQueryGenerator : BaseSqlQueryGenerator
    {
        public SqliteQueryGenerator(DatasetMetadata metadata) : base("dataset", metadata)
        {
            
        }

        public override IQuery GenerateQuery(IDataLayerContext context, CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler)
        {
            // A new translator is created on each call, and the resulting query carries the
            // metadata's field list.
            return new SqlQuery(new SqliteCqlQueryGenerator().BuildQuery(cqlStatement), metadata.Fields);
        }

        protected override SqlBaseQueryBuilder GetNewQueryBuilder(string tableName, List<Field> filters,
            IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
            SummarizationSpec summarizationSpec, DatasetMetadata metadata)
        {
            return new SqliteQueryBuilder(tableName, filters, dataLayerContext, requestContext, summarizationSpec, metadata);
        }

        /// <summary>
        /// Identifier handling is delegated to NativeDataLayerUtility's SQLite helper.
        /// </summary>
        protected override string GetSafeIdentifier(string name)
        {
            return NativeDataLayerUtility.GetSafeSqliteIdentifier(name);
        }

        /// <summary>
        /// Every aggregation type is reported as supported.
        /// </summary>
        protected override bool SupportsAggregation(DashboardAggregationType aggregation)
        {
            return true;
        }
    }
}
