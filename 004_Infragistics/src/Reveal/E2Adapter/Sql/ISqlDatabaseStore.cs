/*
 * Declares a check for whether a data source is a database, and an asynchronous listing of the
 * databases a data source offers, delivered to a list callback.
 */
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.E2Adapter.Sql
{
  public interface ISqlDataSourceDatabaseChecker
  {
    bool IsDatabase(BaseDataSource dataSource);
  }

  public interface ISqlDatabaseStore
  {
    TaskHandle GetDatabases(
      IServiceLocator serviceLocator,
      BaseDataSource ds,
      DataLayerListSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
