/*
 * Adapts a System.IO.Packaging package to the IPackage, IPackagePart and IPackageRelationship
 * interfaces. Part names go through PackUriHelper.CreatePartUri before every lookup or create, and
 * lookups of a missing part or relationship return null instead of throwing. Each PackagePart is
 * wrapped once and cached, so every path to the same part returns the same wrapper object.
 * Relationships are wrapped anew on each call, and Dispose closes the underlying package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace Infragistics.Documents.Core.Packaging
{
	/// <summary>
	/// An <see cref="IPackage"/> over a System.IO.Packaging package.
	/// </summary>
	internal class PackageWrapper : IPackage
	{
		private readonly Package _package;
		/// <summary>
		/// Keyed by the System.IO.Packaging part so that GetPart, GetParts and CreatePart hand out
		/// one wrapper per part; entries are never removed while this wrapper lives.
		/// </summary>
		private readonly Dictionary<PackagePart, PackagePartWrapper> _parts = new Dictionary<PackagePart, PackagePartWrapper>();

		internal PackageWrapper(Package package)
		{
			_package = package;
		}

		public IPackagePart CreatePart(Uri partUri, string contentType)
		{
			// Parts are stored deflated, as Office writes them.
			return this.Wrap(_package.CreatePart(PackUriHelper.CreatePartUri(partUri), contentType, CompressionOption.Normal));
		}

		public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
		{
			return new PackageRelationshipWrapper(_package.CreateRelationship(targetUri, ToTargetMode(targetMode), relationshipType, id));
		}

		public void Dispose()
		{
			// Closing flushes the parts and the content types to the stream when writing.
			_package.Close();
		}

		public IPackagePart GetPart(Uri partUri)
		{
			// Package.GetPart throws for a missing part, so existence is checked first to return
			// null instead.
			Uri uri = PackUriHelper.CreatePartUri(partUri);
			if (_package.PartExists(uri) == false)
				return null;

			return this.Wrap(_package.GetPart(uri));
		}

		public IEnumerable<IPackagePart> GetParts()
		{
			// Lazy: parts are wrapped as the caller enumerates, through the same cache as GetPart.
			foreach (PackagePart part in _package.GetParts())
				yield return this.Wrap(part);
		}

		public IPackageRelationship GetRelationship(string id)
		{
			// Checked first for the same reason as in GetPart: a missing id gives null, not an
			// exception.
			if (_package.RelationshipExists(id) == false)
				return null;

			return new PackageRelationshipWrapper(_package.GetRelationship(id));
		}

		public IEnumerable<IPackageRelationship> GetRelationships()
		{
			foreach (PackageRelationship relationship in _package.GetRelationships())
				yield return new PackageRelationshipWrapper(relationship);
		}

		public bool PartExists(Uri partUri)
		{
			return _package.PartExists(PackUriHelper.CreatePartUri(partUri));
		}

		private IPackagePart Wrap(PackagePart part)
		{
			PackagePartWrapper wrapper;
			if (_parts.TryGetValue(part, out wrapper) == false)
			{
				wrapper = new PackagePartWrapper(this, part);
				_parts.Add(part, wrapper);
			}

			return wrapper;
		}

		/// <summary>
		/// Only External maps to External; every other value, including an undefined one, becomes
		/// Internal.
		/// </summary>
		internal static TargetMode ToTargetMode(RelationshipTargetMode targetMode)
		{
			return targetMode == RelationshipTargetMode.External ? TargetMode.External : TargetMode.Internal;
		}

		private class PackagePartWrapper : IPackagePart
		{
			private readonly PackageWrapper _package;
			private readonly PackagePart _part;

			internal PackagePartWrapper(PackageWrapper package, PackagePart part)
			{
				_package = package;
				_part = part;
			}

			/// <summary>
			/// The owning wrapper, not the System.IO.Packaging package, so callers stay on the
			/// interfaces.
			/// </summary>
			public IPackage Package { get { return _package; } }

			public Uri Uri { get { return _part.Uri; } }

			public string ContentType { get { return _part.ContentType; } }

			public IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id)
			{
				return new PackageRelationshipWrapper(_part.CreateRelationship(targetUri, ToTargetMode(targetMode), relationshipType, id));
			}

			public IPackageRelationship GetRelationship(string id)
			{
				if (_part.RelationshipExists(id) == false)
					return null;

				return new PackageRelationshipWrapper(_part.GetRelationship(id));
			}

			public IEnumerable<IPackageRelationship> GetRelationships()
			{
				foreach (PackageRelationship relationship in _part.GetRelationships())
					yield return new PackageRelationshipWrapper(relationship);
			}

			public Stream GetStream(FileMode mode, FileAccess access)
			{
				// The System.IO.Packaging part stream itself; the caller owns and disposes it.
				return _part.GetStream(mode, access);
			}
		}

		private class PackageRelationshipWrapper : IPackageRelationship
		{
			private readonly PackageRelationship _relationship;

			internal PackageRelationshipWrapper(PackageRelationship relationship)
			{
				_relationship = relationship;
			}

			public string Id { get { return _relationship.Id; } }

			public string RelationshipType { get { return _relationship.RelationshipType; } }

			public Uri SourceUri { get { return _relationship.SourceUri; } }

			public Uri TargetUri { get { return _relationship.TargetUri; } }

			public RelationshipTargetMode TargetMode
			{
				// Reverse of ToTargetMode: anything but External reads as Internal.
				get { return _relationship.TargetMode == System.IO.Packaging.TargetMode.External ? RelationshipTargetMode.External : RelationshipTargetMode.Internal; }
			}
		}
	}
}
