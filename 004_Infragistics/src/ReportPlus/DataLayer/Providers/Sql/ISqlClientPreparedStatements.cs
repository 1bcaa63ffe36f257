/*
 * Declares prepared-statement variants of metadata queries and stored procedure calls, where
 * parameter values are passed separately from the query text. It also builds the placeholder a
 * given platform expects at a given index.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    public interface ISqlClientPreparedStatements
    {
        TaskHandle RunMetadataQueryUsingPreparedStatements(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, string query, CPList parameters, bool isDatabasesQuery, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Names, values and types arrive as three parallel collections.
        /// </summary>
        TaskHandle RunStoredProcedureUsingPreparedStatements(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, string procedureName, List<string> parameterNames, CPList parameterValues, CPList parameterTypes, List<Field> fieldList, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gives the placeholder text for the parameter at the given index, for use inside the
        /// query strings passed to these methods.
        /// </summary>
        string GeneratePlatformSpecificPlaceholder(int index);
    }
}
