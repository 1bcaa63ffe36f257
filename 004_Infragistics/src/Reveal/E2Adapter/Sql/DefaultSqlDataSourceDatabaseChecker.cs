/*
 * Decides whether a data source counts as a database by checking only that its database property
 * holds a non-null value.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class DefaultSqlDataSourceDatabaseChecker : ISqlDataSourceDatabaseChecker
    {
        public bool IsDatabase(BaseDataSource dataSource)
        {
            return dataSource.Properties.GetObjectValue(EngineConstants.DatabasePropertyName) != null;
        }
    }
}
