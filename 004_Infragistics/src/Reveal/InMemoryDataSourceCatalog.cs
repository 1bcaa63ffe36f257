/*
 * Holds data sources in a dictionary by id under a lock. Adding uses the source's own id or a new
 * GUID; the GUID is written back only into RVDashboardDataSource instances, so any other type
 * keeps its empty id while being stored under the generated one. Updating requires the id to be
 * present already, and lookups return null for unknown or null ids.
 */
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    /// <summary>
    /// Data sources kept in memory by id; a data source added without an id gets a new one.
    /// </summary>
    public class InMemoryDataSourceCatalog : IDataSourceCatalog
    {
        private readonly Dictionary<string, IDataSource> dataSources = new Dictionary<string, IDataSource>();

        public Task<string> AddDataSourceAsync(IDataSource dataSource, IRequestContext requestContext)
        {
            string id = dataSource.Id;
            // The id is chosen before the lock is taken; a source added with an id that is already
            // stored replaces the earlier one.
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                if (dataSource is RVDashboardDataSource)
                    ((RVDashboardDataSource)dataSource).Id = id;
            }
            lock (dataSources)
            {
                dataSources[id] = dataSource;
            }
            return Task.FromResult(id);
        }

        public Task UpdateDataSourceAsync(IDataSource dataSource, IRequestContext requestContext)
        {
            lock (dataSources)
            {
                // An unknown id fails the returned task with KeyNotFoundException instead of
                // adding the source; AddDataSourceAsync is the way to add new ones.
                if (!dataSources.ContainsKey(dataSource.Id))
                    return Task.FromException(new KeyNotFoundException("Data source not found: " + dataSource.Id));
                dataSources[dataSource.Id] = dataSource;
            }
            return Task.CompletedTask;
        }

        public Task RemoveDataSourceAsync(string dataSourceId, IRequestContext requestContext)
        {
            lock (dataSources)
            {
                // Removing an id that isn't stored leaves the catalog unchanged.
                dataSources.Remove(dataSourceId);
            }
            return Task.CompletedTask;
        }

        public Task<IDataSource> GetDataSourceAsync(string dataSourceId, IRequestContext requestContext)
        {
            IDataSource dataSource = null;
            lock (dataSources)
            {
                if (dataSourceId != null)
                    dataSources.TryGetValue(dataSourceId, out dataSource);
            }
            return Task.FromResult(dataSource);
        }

        public Task<IEnumerable<IDataSource>> GetDataSourcesAvailableForSelectionAsync(IRequestContext requestContext)
        {
            lock (dataSources)
            {
                // The copy is taken under the lock, so callers can enumerate it while other
                // requests change the catalog.
                return Task.FromResult<IEnumerable<IDataSource>>(dataSources.Values.ToList());
            }
        }
    }
}
