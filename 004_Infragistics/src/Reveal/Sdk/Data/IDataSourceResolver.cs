using Reveal.Sdk;
using Reveal.Sdk.Data;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
  /// <summary>
  /// Resolves a data source id to the stored data source; returns null when none is found.
  /// </summary>
  public interface IDataSourceResolver
  {
    /// <summary>
    /// This method should return the DataSource object (backend version of it) for a given
    /// datasource id; this will typically fetch the DataSource from a storage location. Different
    /// implementation can store the DataSource object in a variety of storages: filesystem, azblob,
    /// mssql etc. You can also use composite datasource catalgos to store data sources if different kinds
    /// catalog is needed.
    /// </summary>
    /// <param name="dataSourceId">The datasource id of the data source being fetched.</param>
    /// <param name="requestContext">Request context containig extra info for things like authorizing datasource access i.e. who should see what datasource</param>
    /// <returns></returns>
    Task<IDataSource?> GetDataSourceAsync(string dataSourceId, IRequestContext requestContext);
  }
}
