/*
 * Builds SQL for datasets by getting query builders and visitors from injected factories, while
 * BaseSqlQueryGenerator does the rest of the generation. CQL statements are not handled:
 * GenerateQuery reports an error and returns null.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Field = Infragistics.ReportPlus.DashboardModel.Field;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Generates dataset queries for the default SQL dialect.
    /// <seealso cref="BaseSqlQueryGenerator"/> for more information.
    /// </summary>
    public class DefaultSqlQueryGenerator : BaseSqlQueryGenerator
    {
        private readonly IQueryBuilderFactory queryBuilderFactory;
        private readonly IQueryVisitorFactory queryVisitorFactory;

        /// <summary>
        /// The table name and metadata go to the base class, and the factories are kept for the two
        /// creation overrides.
        /// </summary>
        public DefaultSqlQueryGenerator(string table, DatasetMetadata dsMetadata, IQueryBuilderFactory queryBuilderFactory, IQueryVisitorFactory queryVisitorFactory) : base(table, dsMetadata)
        {
            this.queryBuilderFactory = queryBuilderFactory;
            this.queryVisitorFactory = queryVisitorFactory;
        }

        public override IQuery GenerateQuery(IDataLayerContext context, CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler)
        {
            // The error goes to errorHandler and the caller still gets null back, so every caller
            // must check the result before using it.
            errorHandler(new ReportPlusError("Generate CQL query invoked, but it is not supported in this context."));
            return null;
        }

        protected override SqlBaseQueryBuilder GetNewQueryBuilder(string tableName, List<Field> filters,
            IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
            SummarizationSpec summarizationSpec, DatasetMetadata metadata)
        {
            // All arguments pass unchanged to the factory, which decides what builder is returned.
            return queryBuilderFactory.GetNewQueryBuilder(tableName, filters, dataLayerContext, requestContext,
                summarizationSpec, metadata);
        }

        protected override string GetSafeIdentifier(string name)
        {
            return null;
        }

        protected override BaseSqlDatasetQueryVisitor CreateDatasetQueryVisitor(IDataLayerContext context, Api.Dataset.DatasetQuery query)
        {
            // A new visitor is obtained from the factory on each call.
            return queryVisitorFactory.CreateDatasetQueryVisitor(context);
        }
    }
}
