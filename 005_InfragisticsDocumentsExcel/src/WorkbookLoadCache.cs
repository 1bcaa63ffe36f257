/*
 * Acts as the package factory during a workbook load, opening each stream and mode pair once
 * through the load options' resolved factory and returning the same wrapped package on every later
 * request for that pair. The wrappers live in a dictionary created on the first Open. Dispose
 * disposes the underlying package of each wrapper, so the cache should be disposed only once the
 * packages it handed out are no longer in use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
    internal class WorkbookLoadCache : IDisposable, IPackageFactory
    {
        #region Member Variables

        private readonly WorkbookLoadOptions _loadOptions;
        /// <summary>
        /// Null until the first Open; one stream opened in two different modes gets two separate
        /// entries.
        /// </summary>
        private Dictionary<Tuple<Stream, FileMode>, CachedLoadPackage> _loadedPackages;

        #endregion // Member Variables

        #region Constructor

        internal WorkbookLoadCache(WorkbookLoadOptions loadOptions)
        {
            _loadOptions = loadOptions;
        }

        #endregion // Constructor

        #region IPackageFactory Members

        public IPackage Open(Stream stream, FileMode packageMode)
        {
            var key = Tuple.Create(stream, packageMode);

            if (_loadedPackages == null)
                _loadedPackages = new Dictionary<Tuple<Stream, FileMode>, CachedLoadPackage>();

            CachedLoadPackage cachedPackage;
            // The tuple key compares the stream by its own Equals, which for Stream is reference
            // identity unless a subclass overrides it.
            if (!_loadedPackages.TryGetValue(key, out cachedPackage))
            {
                IPackageFactory factory = _loadOptions.PackageFactoryResolved;
                var package = factory.Open(stream, packageMode);

                // The wrapper is stored rather than the raw package, so repeated calls for this
                // key return the same CachedLoadPackage instance.
                _loadedPackages[key] = cachedPackage = new CachedLoadPackage(package, false);
            }

            return cachedPackage;
        }

        #endregion // IPackageFactory Members

        #region IDisposable Members

        public void Dispose()
        {
            if (_loadedPackages != null)
            {
                foreach (CachedLoadPackage cachedPackage in _loadedPackages.Values)
                    cachedPackage.Package.Dispose();
            }
        }

        #endregion // IDisposable Members
    }
}
