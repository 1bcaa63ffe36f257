/*
 * Turns a data-layer query tree into SQL text plus parameters for the configured dialect and
 * passes them to an ISqlQueryLoader to run. The source of the query is either the item's custom
 * query wrapped in parentheses or its stored table name.
 */
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    class SqlQueryLoaderAdapter : IQueryLoader
    {
        private readonly ISqlQueryLoader sqlQueryLoader;
        private readonly SqlDialect sqlDialect;
        internal SqlQueryLoaderAdapter(ISqlQueryLoader sqlQueryLoader, SqlDialect sqlDialect)
        {
            this.sqlQueryLoader = sqlQueryLoader;
            this.sqlDialect = sqlDialect;
        }

        public TaskHandle RunDataQuery(IServiceLocator serviceLocator, BaseDataSource ds, BaseDataSourceItem dsItem, BaseTableNode query, IDataLoader loader, List<Field> allFields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // A custom query takes precedence over the table name; e.g. 'SELECT x FROM t' is
            // passed on as '(SELECT x FROM t)' so it can be used where a table name would go.
            var customQuery = SqlBasedDataSourceHelper.GetCustomQuery(dsItem);
            var generatorVisitor = new SqlGeneratorVisitor(customQuery != null ? "(" + customQuery + ")" : (string)dsItem.Properties.GetObjectValue(EngineConstants.TablePropertyName), allFields, sqlDialect);
            SqlQueryNodeResult result;
            try
            {
                result = generatorVisitor.GenerateSqlQueryNodeResult(query);
            }
            catch(Exception e)
            {
                // A generation failure is reported once through errorHandler with the exception
                // message, no query is run and an empty TaskHandle is returned; failures from the
                // loader itself are not caught here.
                errorHandler.Invoke(new ReportPlusError("Failed to generate SQL query: " + e.Message));
                return new TaskHandle();
            }

            return sqlQueryLoader.RunDataQuery(serviceLocator, ds, dsItem, result.Expression, result.Parameters, allFields, loader, handler, errorHandler);
        }
    }
}
