/*
 * Runs a SQL query string with a dictionary of parameters against a data source item. It passes
 * along the loader and field list, returns a TaskHandle, and reports through success and error
 * callbacks.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Collections.Generic;

namespace Infragistics.Reveal.Core.Sql
{
  public interface ISqlQueryLoader
  {
    TaskHandle RunDataQuery(
      IServiceLocator serviceMan,
      BaseDataSource ds,
      BaseDataSourceItem dsItem,
      string sqlQuery,
      CPDictionary queryParameters,
      List<Field> fieldList,
      IDataLoader loader,
      DataLayerSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
