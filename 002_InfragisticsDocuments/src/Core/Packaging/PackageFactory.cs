/*
 * Opens a package from a stream through System.IO.Packaging and returns it wrapped as IPackage.
 */
using System.IO;
using System.IO.Packaging;

namespace Infragistics.Documents.Core.Packaging
{
    internal class PackageFactory : IPackageFactory
	{
		public IPackage Open(Stream stream, FileMode packageMode)
		{
			FileAccess fileAccess;

			// FileMode.Open reads an existing package, so read access is enough. Other modes may
			// create or change the package and need ReadWrite.
			if ( packageMode == FileMode.Open )
				fileAccess = FileAccess.Read;
			else
				fileAccess = FileAccess.ReadWrite;

			return new PackageWrapper( System.IO.Packaging.Package.Open( stream, packageMode, fileAccess ) );
		}
	}
}
