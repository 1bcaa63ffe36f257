using System;
using System.Collections.Generic;
using System.IO;

namespace Infragistics.Documents.Core.Packaging
{
	/// <summary>
	/// Creates the zip package that an Office Open XML document is read from or written to.
	/// </summary>
	public interface IPackageFactory
	{
		IPackage Open(Stream stream, FileMode packageMode);
	}

	/// <summary>
	/// An Office Open XML package: its parts and its package-level relationships.
	/// </summary>
	public interface IPackage : IDisposable
	{
		IPackagePart CreatePart(Uri partUri, string contentType);

		IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id);

		/// <summary>
		/// Returns null when no part has the given name.
		/// </summary>
		IPackagePart GetPart(Uri partUri);

		IEnumerable<IPackagePart> GetParts();

		/// <summary>
		/// Returns null when no package-level relationship has the given id.
		/// </summary>
		IPackageRelationship GetRelationship(string id);

		IEnumerable<IPackageRelationship> GetRelationships();

		bool PartExists(Uri partUri);
	}

	/// <summary>
	/// One part of a package and the relationships that start at it.
	/// </summary>
	public interface IPackagePart
	{
		IPackage Package { get; }

		Uri Uri { get; }

		string ContentType { get; }

		IPackageRelationship CreateRelationship(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string id);

		IPackageRelationship GetRelationship(string id);

		IEnumerable<IPackageRelationship> GetRelationships();

		Stream GetStream(FileMode mode, FileAccess access);
	}

	/// <summary>
	/// A part that can also hold external relationships whose target is not a valid URI.
	/// </summary>
	public interface IPackagePartEx : IPackagePart
	{
		IPackageRelationship CreateExternalRelationship(string target, string relationshipType, string id);
	}

	/// <summary>
	/// A relationship from the package or from a part to a target.
	/// </summary>
	public interface IPackageRelationship
	{
		string Id { get; }

		string RelationshipType { get; }

		/// <summary>
		/// The part the relationship starts at; "/" for a package-level relationship.
		/// </summary>
		Uri SourceUri { get; }

		Uri TargetUri { get; }

		RelationshipTargetMode TargetMode { get; }
	}

	/// <summary>
	/// An external relationship whose target could not be read as a URI.
	/// </summary>
	public interface IInvalidPackageRelationshipTarget
	{
		string TargetString { get; }
	}

	/// <summary>
	/// Whether a relationship targets a part of the package or something outside it.
	/// </summary>
	public enum RelationshipTargetMode
	{
		Internal,
		External,
	}
}
