/*
 * Presents another part under a different content type. Every other member, including stream
 * access and relationship creation, is passed to the inner part.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Infragistics.Documents.Core.Packaging
{
	internal class OverrideContentTypePart : IPackagePart
	{
		private readonly string _contentType;
		private readonly IPackagePart _innerPart;

		internal OverrideContentTypePart(IPackagePart innerPart, string contentType)
		{
			_innerPart = innerPart;
			// A null contentType keeps the inner part's type. That type is read once here, so
			// later changes to it are not reflected.
			_contentType = contentType ?? innerPart.ContentType;
		}

		public IPackage Package
		{
			get { return _innerPart.Package; }
		}

		public Uri Uri
		{
			get { return _innerPart.Uri; }
		}

		public string ContentType
		{
			get { return _contentType; }
		}

		public Stream GetStream(FileMode mode, FileAccess access)
		{
			return _innerPart.GetStream(mode, access);
		}

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode,
			string relationshipType, string id)
		{
			return _innerPart.CreateRelationship(targetUri, targetMode, relationshipType, id);
		}

		public IEnumerable<IPackageRelationship> GetRelationships()
		{
			return _innerPart.GetRelationships();
		}

		public IPackageRelationship GetRelationship(string id)
		{
			return _innerPart.GetRelationship(id);
		}
	}
}
