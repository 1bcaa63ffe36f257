/*
 * Adds a data source and returns a string, fetches a data source by id, and lists the data sources
 * available for selection; each call takes the request context.
 */
using Reveal.Sdk;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal
{
  public interface IDataSourceManager
  {
    Task<string> AddDataSource(BaseDataSource ds, IRequestContext requestContext);
    Task<BaseDataSource> GetDataSource(string id, IRequestContext requestContext);
    Task<IEnumerable<DataSourceInfo>> GetDataSourcesAvailableForSelection(IRequestContext requestContext);
  }
}
