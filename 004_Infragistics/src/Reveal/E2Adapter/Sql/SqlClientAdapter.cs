/*
 * Serves a SQL provider's client calls. A data query first describes the requested fields to the
 * IDataLoader, and only if preparation yields a result does it pass the query to the loader with a
 * service locator built for the request. Metadata queries are refused. A connection check goes to
 * the verifier, resolving credentials first when none are given, and succeeds at once when there
 * is no verifier.
 */
using System;
using System.Collections.Generic;

using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    // ISqlClient that delegates data queries to an ISqlQueryLoader and
    // connection checks to an optional IConnectionVerifier.
    internal class SqlClientAdapter : ISqlClient
    {
        private readonly ISqlQueryLoader sqlQueryLoader;
        private readonly IConnectionVerifier connectionVerifier;
        /// <summary>
        /// Used only when VerifyConnection has to resolve credentials itself.
        /// </summary>
        private readonly bool failIfEmptyCredentials;

        /// <summary>
        /// Without a verifier, VerifyConnection reports success without any check.
        /// </summary>
        public SqlClientAdapter(ISqlQueryLoader sqlQueryLoader)
            : this(sqlQueryLoader, null, false)
        {
        }

        public SqlClientAdapter(
            ISqlQueryLoader sqlQueryLoader,
            IConnectionVerifier connectionVerifier,
            bool failIfEmptyCredentials)
        {
            this.sqlQueryLoader = sqlQueryLoader;
            this.connectionVerifier = connectionVerifier;
            this.failIfEmptyCredentials = failIfEmptyCredentials;
        }

        public TaskHandle RunDataQuery(IDataLayerContext context, IDataLayerRequestContext requestContext,
            BaseDataSource ds, BaseDataSourceItem dsItem, string query,
            List<Field> fieldList, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            List<TableSchemaColumn> columns = new List<TableSchemaColumn>();
            // Builds one schema column per field, in field order, carrying the name, label and
            // type.
            for (int i = 0; i < fieldList.Count; i++)
            {
                Field field = fieldList[i];
                columns.Add(new TableSchemaColumn(field.FieldName, field.FieldLabel, field.FieldType));
            }

            object prepareResult = loader.Prepare(columns, context, errorHandler);
            // A null preparation result ends the call here: an empty handle is returned, and
            // neither the query loader nor the success handler is invoked.
            if (prepareResult == null)
            {
                return new TaskHandle();
            }

            // A new service locator is created for each query from the context and the request.
            return sqlQueryLoader.RunDataQuery(
                context.ServiceLocatorFactory.Create(context, requestContext), ds, dsItem, query, null, fieldList, loader, handler, errorHandler);
        }

        public TaskHandle RunMetadataQuery(IDataLayerContext context, IDataLayerRequestContext requestContext,
            BaseDataSource ds, string query, bool isDatabasesQuery, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // This throws synchronously instead of calling errorHandler, so callers get an
            // exception rather than an error callback.
            throw new NotSupportedException("Metadata queries are not supported by this client.");
        }

        public TaskHandle VerifyConnection(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds,
            Infragistics.ReportPlus.DataLayer.AuthenticationInfo authenticationInfo,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (connectionVerifier != null)
            {
                // With no credentials supplied, the helper resolves them, applying
                // failIfEmptyCredentials, and then calls the verifier with the resolved
                // credentials.
                if (authenticationInfo == null)
                {
                    return ProvidersHelper.RunWithAuthenticationInfo(context, requestContext, ds, failIfEmptyCredentials,
                        (authInfo2) => connectionVerifier.VerifyConnection(
                            context.ServiceLocatorFactory.Create(context, requestContext), ds, authInfo2,
                            handler, errorHandler),
                        errorHandler);
                }
                else
                {
                    return connectionVerifier.VerifyConnection(
                        context.ServiceLocatorFactory.Create(context, requestContext), ds, authenticationInfo,
                        handler, errorHandler);
                }
            }
            else
            {
                // The success handler runs synchronously, before the empty handle is returned.
                handler();
                return new TaskHandle();
            }
        }
    }
}
