/*
 * Pre-processes a data source item for a request; the result may be null.
 */
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
  public interface IDataSourceItemPreProcessor
  {
    Task<IDataSourceItem?> PreProcessDataSourceItemAsync(IDataSourceItem dataSourceItem, IRequestContext requestContext);
  }
}
