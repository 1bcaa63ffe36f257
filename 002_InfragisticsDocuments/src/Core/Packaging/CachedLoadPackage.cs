/*
 * Wraps a package for read-only access so the wrapper can be disposed without disposing the inner
 * package, unless that is requested. Any request to create parts or relationships throws
 * NotSupportedException. Parts from GetPart and GetParts are wrapped in CachedLoadPackagePart or
 * its Ex subclass, which report this wrapper as their package and cache their relationships.
 * Package relationships and part-existence checks pass straight to the inner package.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Core.Packaging
{
    // Created a wrapper package that can be disposed of without disposing of the inner package. This can be used when you want to access
    // a file from a package without actually modifing or saving it afterwards.
    internal class CachedLoadPackage : IPackage
	{
        internal readonly IPackage Package;
        /// <summary>
        /// When false, Dispose leaves the inner package open, so the caller can keep using it.
        /// </summary>
        bool _disposePackage;

        internal CachedLoadPackage( IPackage inner, bool disposePackage )
        {
            this.Package = inner;
            this._disposePackage = disposePackage;
        }

		public IPackagePart CreatePart(Uri partUri, string contentType)
        {
            throw new NotSupportedException();
        }

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            if ( this._disposePackage )
                this.Package.Dispose();
        }

		public IPackagePart GetPart(Uri partUri)
        {
            return this.CreateWrapper( this.Package.GetPart( partUri ) );
        }

        /// <summary>
        /// Uses the Ex wrapper when the part implements IPackagePartEx, so that interface stays
        /// available to callers that test for it.
        /// </summary>
        internal IPackagePart CreateWrapper(IPackagePart part)
        {
            IPackagePartEx packagePartEx = part as IPackagePartEx;

            if ( packagePartEx != null )
                return new CachedLoadPackagePartEx( this, packagePartEx );

            return new CachedLoadPackagePart( this, part );
        }

        public IEnumerable<IPackagePart> GetParts()
        {
            // Each part is wrapped only as enumeration reaches it, and enumerating again creates
            // new wrappers.
            foreach ( IPackagePart innerPackagePart in this.Package.GetParts() )
                yield return this.CreateWrapper( innerPackagePart );
        }

		public IPackageRelationship GetRelationship(string id)
        {
            return this.Package.GetRelationship( id );
        }

		public IEnumerable<IPackageRelationship> GetRelationships()
        {
            return this.Package.GetRelationships();
        }

		public bool PartExists(Uri partUri)
        {
            return this.Package.PartExists( partUri );
        }
    }
}
