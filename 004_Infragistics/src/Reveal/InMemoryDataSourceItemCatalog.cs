/*
 * Keeps the items the host adds in a list under a lock and hands out a copy of that list for
 * selection. The same item can be added more than once, and no method removes items.
 */
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    /// <summary>
    /// The data source items the host offers for selection, kept in memory. Items pass the
    /// preprocessing unchanged.
    /// </summary>
    public class InMemoryDataSourceItemCatalog : IDataSourceItemCatalogSelectionReader
    {
        private readonly List<IDataSourceItem> items = new List<IDataSourceItem>();

        public void Add(IDataSourceItem item)
        {
            lock (items)
            {
                items.Add(item);
            }
        }

        public Task<IEnumerable<IDataSourceItem>> GetDataSourceItemsAvailableForSelectionAsync(IRequestContext requestContext)
        {
            lock (items)
            {
                return Task.FromResult<IEnumerable<IDataSourceItem>>(items.ToList());
            }
        }

        public Task<IDataSourceItem> PreProcessDataSourceItemAsync(IDataSourceItem dataSourceItem, IRequestContext requestContext)
        {
            // The incoming item is neither returned nor changed; the result is always null.
            return Task.FromResult<IDataSourceItem>(null);
        }
    }
}
