/*
 * Serves data source lookups and selection lists by forwarding them to a resolver or a catalog
 * selection reader given at construction. The reader constructor stores the same object in both
 * fields, so one reader answers both lookup and selection calls. The resolver constructor sets
 * only the lookup path and leaves selection with no reader.
 */
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    public class DefaultDataSourceCatalog : IDataSourceCatalog, IDataSourceCatalogSelectionReader, IDataSourceResolver
    {
        /// <summary>
        /// Returns an instance with both fields left null, so neither lookup nor selection has an
        /// object to forward to.
        /// </summary>
        public static DefaultDataSourceCatalog MissingCatalog() => new DefaultDataSourceCatalog();

		private readonly IDataSourceResolver resolver;
		private readonly IDataSourceCatalogSelectionReader catalogReader;

        private DefaultDataSourceCatalog()
        {

        }

		public DefaultDataSourceCatalog(IDataSourceResolver resolver)
		{
			this.resolver = resolver;
		}

		public DefaultDataSourceCatalog(IDataSourceCatalogSelectionReader catalogReader)
		{
			// This assignment compiles only because the selection reader type is also an
			// IDataSourceResolver, which lets GetDataSourceAsync forward to the reader.
			this.resolver = catalogReader;
			this.catalogReader = catalogReader;
		}

		public Task<string> AddDataSourceAsync(IDataSource dataSource, global::Reveal.Sdk.IRequestContext requestContext)
		{
			throw new NotImplementedException();
		}

		public Task<IDataSource> GetDataSourceAsync(string id, global::Reveal.Sdk.IRequestContext requestContext)
		{
			// Passes the same id and request context through and returns the resolver's task as
			// is, without awaiting it here.
			if (resolver != null)
				return resolver.GetDataSourceAsync(id, requestContext);

			throw new NotImplementedException();
		}

		public Task<IEnumerable<IDataSource>> GetDataSourcesAvailableForSelectionAsync(global::Reveal.Sdk.IRequestContext requestContext)
		{
			if (catalogReader == null)
				throw new NotImplementedException();

			return catalogReader.GetDataSourcesAvailableForSelectionAsync(requestContext);
		}

		public Task RemoveDataSourceAsync(string id, global::Reveal.Sdk.IRequestContext requestContext)
		{
			throw new NotImplementedException();
		}

		public Task UpdateDataSourceAsync(IDataSource dataSource, global::Reveal.Sdk.IRequestContext requestContext)
		{
			throw new NotImplementedException();
		}
	}
}
