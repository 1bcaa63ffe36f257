/*
 * Declares lookups of database objects for a data source: the full list, or a single object found
 * either by name or by data source item. Each lookup returns a TaskHandle and reports through a
 * success or error callback.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.Reveal.Core.Db
{
  public interface IDatabaseMetadataProvider
  {
    TaskHandle GetDatabaseObjects(
      IServiceLocator serviceMan,
      BaseDataSource ds,
      DataLayerListSuccessBlock handler,
      DataLayerErrorBlock errorHandler);

    TaskHandle GetDatabaseObject(
      IServiceLocator serviceMan,
      BaseDataSource ds,
      string name,
      ObjectBlock handler,
      DataLayerErrorBlock errorHandler);

    TaskHandle GetDatabaseObject(
      IServiceLocator serviceMan,
      BaseDataSource ds,
      BaseDataSourceItem dsi,
      ObjectBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
