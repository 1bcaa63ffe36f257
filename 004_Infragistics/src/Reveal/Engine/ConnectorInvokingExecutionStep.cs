/*
 * Runs the query against the data source by handing it to the query loader, and is the step that
 * fetches the actual rows. On success the caller's handler is passed through unchanged. The chain
 * runner is never called, so no step runs after this one.
 */
#region Using directives

using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using System.Collections.Generic;

#endregion

namespace Infragistics.Reveal.Engine
{
    class ConnectorInvokingExecutionStep : IQueryExecutionStep
    {
        readonly IQueryLoader queryLoader;

        public ConnectorInvokingExecutionStep(IQueryLoader queryLoader)
        {
            this.queryLoader = queryLoader;
        }

        #region IQueryExecutionStep Members

        public void Run(StepsChainRunner chain, IServiceLocator serviceLocator, BaseTableNode query, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, IDataLoader dataLoader, List<Field> allFields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            queryLoader.RunDataQuery(serviceLocator, dataSource, dataSourceItem, query, dataLoader, allFields, handler, (ReportPlusError e) =>
            {
                // On failure the data loader is marked finished with a false flag, and its
                // completion callback is ignored. Only after that is the error passed on, so the
                // caller's error handler sees a loader that is already closed.
                dataLoader.Finished(false, fe => { });
                errorHandler(e);
            });
        }

        #endregion
    }
}
