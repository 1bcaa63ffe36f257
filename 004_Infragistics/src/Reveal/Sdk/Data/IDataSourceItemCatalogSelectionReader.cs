/*
 * Lists the data source items available for selection for a request, and also pre-processes single
 * items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
  public interface IDataSourceItemCatalogSelectionReader: IDataSourceItemPreProcessor
  {
    Task<IEnumerable<IDataSourceItem>> GetDataSourceItemsAvailableForSelectionAsync(IRequestContext requestContext);
  }
}
