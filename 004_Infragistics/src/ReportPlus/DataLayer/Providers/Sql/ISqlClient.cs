/*
 * Declares the asynchronous SQL client contract. Each operation takes the data layer and request
 * contexts plus a data source and returns a TaskHandle. Results and failures arrive through
 * success and error callbacks rather than as return values.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    public interface ISqlClient
    {
        TaskHandle VerifyConnection(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, AuthenticationInfo authenticationInfo, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle RunDataQuery(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, string query, List<Field> fieldList, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// The flag tells whether the query lists databases; results go to a list callback, not the
        /// loader used by data queries.
        /// </summary>
        TaskHandle RunMetadataQuery(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, string query, bool isDatabasesQuery, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
