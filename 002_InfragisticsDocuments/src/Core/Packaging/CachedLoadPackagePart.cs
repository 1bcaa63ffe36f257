/*
 * Read-only wrapper for a package part that passes through its URI, content type and stream, and
 * caches its relationships by id. The cache is built on the first relationship request and never
 * refreshed, so later changes to the inner part's relationships are not seen. Creating
 * relationships throws NotSupportedException, and the Ex subclass does the same for external
 * relationships.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Infragistics.Documents.Core.Packaging
{
	internal class CachedLoadPackagePart : IPackagePart
	{
		readonly IPackage _package;
		readonly IPackagePart _part;
		/// <summary>
		/// Null until first use; filled by InitializeRelations.
		/// </summary>
		Dictionary<string, IPackageRelationship> _relations;

		internal CachedLoadPackagePart(IPackage package, IPackagePart part)
		{
			_package = package;
			_part = part;
		}

		public IPackage Package
		{
			get { return _package; }
		}

		public Uri Uri
		{
			get { return _part.Uri; }
		}

		public string ContentType
		{
			get { return _part.ContentType; }
		}

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, 
			string relationshipType, string id)
		{
			throw new NotSupportedException();
		}

		public IPackageRelationship GetRelationship(string id)
		{
			if ( _relations == null )
				this.InitializeRelations();

			// The Dictionary indexer throws KeyNotFoundException for an unknown id.
			return _relations[ id ];
		}

		public IEnumerable<IPackageRelationship> GetRelationships()
		{
			if ( _relations == null )
				this.InitializeRelations();

			return _relations.Values;
		}

		public Stream GetStream(FileMode mode, FileAccess access)
		{
			// The stream is not wrapped, so the requested mode and access go straight to the inner
			// part.
			return _part.GetStream( mode, access );
		}

		private void InitializeRelations()
		{
			_relations = new Dictionary<string, IPackageRelationship>();

			foreach ( IPackageRelationship relation in _part.GetRelationships() )
				_relations[ relation.Id ] = relation;
		}
	}

	internal class CachedLoadPackagePartEx : CachedLoadPackagePart, IPackagePartEx
	{
		internal CachedLoadPackagePartEx( IPackage package, IPackagePartEx part )
			: base( package, part )
		{
		}

		public IPackageRelationship CreateExternalRelationship( string target, string relationshipType, string id )
		{
			throw new NotSupportedException();
		}
	}

}
