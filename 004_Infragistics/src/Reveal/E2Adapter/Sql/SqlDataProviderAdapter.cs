/*
 * Connects a connector's SqlDialect, metadata provider, query loader and optional verifier to the
 * SqlBaseProvider pipeline. The class is its own query builder factory and query visitor factory,
 * so aggregation storage and the query generator both receive this instance. Through it they build
 * DefaultSqlQueryBuilder and DefaultSqlDatasetQueryVisitor objects that share one dialect. One
 * client adapter and one schema adapter are created in the constructor and reused for every
 * request. Default data specs are extended with the fields of related tables.
 */
using System.Collections.Generic;
using Infragistics.Reveal.Core.Db;
using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class SqlDataProviderAdapter : SqlBaseProvider, ITableAggregationDataProvider, IQueryBuilderFactory, IQueryVisitorFactory
    {
        /// <summary>
        /// Shared by the schema adapter and by the blending builder created in each
        /// LoadDefaultsInDataSpec call.
        /// </summary>
        private readonly IDatabaseMetadataProvider dbMetadataProvider;
        private readonly SqlMetadataProviderAdapter metadataProvider;
        /// <summary>
        /// A single client instance is returned for every data source and item; CreateClient
        /// ignores its arguments.
        /// </summary>
        private readonly SqlClientAdapter sqlClientAdapter;
        private readonly SqlSchemaAdapter sqlSchemaAdapter;
        private readonly string connectorId;
        private readonly SqlDialect sqlDialect;

        /// <summary>
        /// The base provider receives the dialect's identifier delimiter, the same delimiter the
        /// query builders use.
        /// </summary>
        public SqlDataProviderAdapter(IDatabaseMetadataProvider dbMetadataProvider, string connectorId,
            SqlMetadataProviderAdapter metadataProvider, SqlDialect sqlDialect,
            ISqlQueryLoader sqlQueryLoader, IConnectionVerifier connectionVerifier, bool failIfEmptyCredentials)
            : base(sqlDialect.IdentifierDelimiter)
        {
            this.dbMetadataProvider = dbMetadataProvider;
            this.metadataProvider = metadataProvider;
            this.sqlClientAdapter = new SqlClientAdapter(sqlQueryLoader, connectionVerifier, failIfEmptyCredentials);
            this.sqlSchemaAdapter = new SqlSchemaAdapter(dbMetadataProvider);
            this.connectorId = connectorId;
            this.sqlDialect = sqlDialect;
        }

        /// <summary>
        /// With no verifier and failIfEmptyCredentials set to false, connection checks succeed
        /// without contacting the source.
        /// </summary>
        public SqlDataProviderAdapter(IDatabaseMetadataProvider dbMetadataProvider, string connectorId,
            SqlMetadataProviderAdapter metadataProvider, SqlDialect sqlDialect, ISqlQueryLoader sqlQueryLoader)
            : this(dbMetadataProvider, connectorId, metadataProvider, sqlDialect, sqlQueryLoader, null, false)
        {
        }

        public override string ProviderKey
        {
            // The connector id serves as the provider key.
            get { return connectorId; }
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return metadataProvider;
        }

        public override bool IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem,
            SummarizationSpec summarization)
        {
            // Reports aggregation support for any data source, item and summarization.
            return true;
        }

        protected override IDbDatasetStorage CreateAggregationDatasetStorage(IDataLayerContext context,
            IDataLayerUserContext userContext, string tableName, ISqlClient client, DatasetMetadata metadata,
            BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            // This instance fills two constructor positions; because it implements both
            // IQueryBuilderFactory and IQueryVisitorFactory, it can serve in either role.
            return new Infragistics.ReportPlus.DataLayer.Engine.BaseAggregationDbDatasetStorage(context, ds, dsItem,
                metadata, client, this, this);
        }

        protected override SqlBaseQueryBuilder GetQueryBuilder(string tableName, List<Field> selectedFields,
            List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            // Neither summarization nor metadata is supplied on this path. The selected fields are
            // set after construction because the builder's constructor does not take them.
            SqlBaseQueryBuilder queryBuilder = this.GetNewQueryBuilder(tableName, filters, dataLayerContext, requestContext, null, null);
            queryBuilder.SelectedFields = selectedFields;
            return queryBuilder;
        }

        protected override ISqlClient CreateClient(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return sqlClientAdapter;
        }

        public SqlBaseQueryBuilder GetNewQueryBuilder(string tableName, List<Field> filters,
            IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
            SummarizationSpec summarizationSpec, DatasetMetadata metadata)
        {
            return new DefaultSqlQueryBuilder(tableName, filters, sqlDialect, dataLayerContext, requestContext, summarizationSpec, metadata);
        }

        protected override BaseSqlQueryGenerator CreateQueryGenerator(string tableName, DatasetMetadata metadata)
        {
            // This instance is passed in two positions, as in CreateAggregationDatasetStorage.
            return new DefaultSqlQueryGenerator(tableName, metadata, this, this);
        }

        public BaseSqlDatasetQueryVisitor CreateDatasetQueryVisitor(IDataLayerContext context)
        {
            // The visitor uses the same dialect as the builders, so function mappings agree
            // between the two.
            return new DefaultSqlDatasetQueryVisitor(context, sqlDialect);
        }

        public override TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request,
            DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Schema requests are handed entirely to the schema adapter.
            return sqlSchemaAdapter.GetSchema(context, request, handler, errorHandler);
        }

        public override TaskHandle LoadDefaultsInDataSpec(IDataLayerContext context,
            Infragistics.ReportPlus.DataLayer.RequestContext requestContext, TabularDataSpec spec,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Extends the data spec with related tables taken from the
            // database metadata. SqlDataSpecBlendingBuilder walks the table
            // relationships breadth-first and adds their fields to the spec.
            SqlDataSpecBlendingBuilder blendingBuilder = new SqlDataSpecBlendingBuilder(this.dbMetadataProvider);
            // A new builder is created for each call, so the table aliases start over for each
            // data spec.
            return blendingBuilder.ExtendDataSpecWithAdditionalTables(context, requestContext, spec, handler, errorHandler);
        }
    }
}
