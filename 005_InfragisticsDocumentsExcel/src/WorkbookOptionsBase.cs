/*
 * Holds the package factory shared by workbook load and save options and resolves the one actually
 * used. An explicitly set factory wins. Otherwise the static creator supplies one, and the result
 * is cached until PackageFactory is set to a different value.
 */
using System;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Base class for load/save options on a <see cref="Workbook"/>.
    /// </summary>
    public abstract class WorkbookOptionsBase
    {
        #region Member Variables

        private IPackageFactory _packageFactory;
        private IPackageFactory _packageFactoryResolved;
        #endregion // Member Variables
        #region Constructors

        /// <summary>
        /// This is static and shared by every options object. It is read only when no explicit
        /// factory is set, and if it is null the resolved factory stays null.
        /// </summary>
        internal static Func<IPackageFactory> _CreatePackageFactoryFunc = () => new PackageFactory();

        internal WorkbookOptionsBase(IPackageFactory packageFactory)
        {
            PackageFactory = packageFactory;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// The <see cref="IPackageFactory"/> used to create the package to save to or load from
        /// during the save/load process.
        /// </summary>
        public IPackageFactory PackageFactory
        {
            get { return _packageFactory; }
            set
            {
                // Assigning the same instance keeps the cached resolved factory. A different
                // value, including null, clears it so the next read of PackageFactoryResolved
                // resolves again.
                if (_packageFactory == value)
                    return;

                _packageFactory = value;
                _packageFactoryResolved = null;
            }
        }

        internal IPackageFactory PackageFactoryResolved
        {
            get
            {
                if (_packageFactoryResolved == null)
                {
                    _packageFactoryResolved = PackageFactory;
                    // With PackageFactory null and the default creator, the first read builds a
                    // new PackageFactory and later reads return that same instance. If the creator
                    // returns null, resolution is retried on every read.
                    if (_packageFactoryResolved == null && _CreatePackageFactoryFunc != null)
                        _packageFactoryResolved = _CreatePackageFactoryFunc();
                }

                return _packageFactoryResolved;
            }
        }

        #endregion // Properties

    }
}
