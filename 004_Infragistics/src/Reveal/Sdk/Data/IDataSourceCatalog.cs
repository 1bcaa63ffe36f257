/*
 * A full catalog adds, updates and removes data sources, on top of resolving one by id and listing
 * those available for selection. The selection reader on its own only reads.
 */
using Reveal.Sdk;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
  public interface IDataSourceCatalog: IDataSourceCatalogSelectionReader, IDataSourceResolver
  {
    Task<string> AddDataSourceAsync(IDataSource dataSource, IRequestContext requestContext);
    Task UpdateDataSourceAsync(IDataSource dataSource, IRequestContext requestContext);
    Task RemoveDataSourceAsync(string dataSourceId, IRequestContext requestContext);
  }

  public interface IDataSourceCatalogSelectionReader: IDataSourceResolver
  {
    Task<IEnumerable<IDataSource>> GetDataSourcesAvailableForSelectionAsync(IRequestContext requestContext);
  }
}
