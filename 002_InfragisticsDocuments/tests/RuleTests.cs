/*
 * These tests check rules that the reading and writing code keeps. Enum literals that are not C#
 * identifiers map both ways, and relationship targets are stored relative to their source part and
 * resolve back. A compound file large enough to need DIFAT sectors reads back intact. A plain
 * package is not taken for an encrypted one, and an Agile package with one altered byte is
 * refused. The last test rebuilds the container with Copy, which walks storages recursively.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Core.StructuredStorage;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Xunit;

namespace Infragistics.Documents.Tests
{
	public class RuleTests
	{
		[Fact]
		public void SchemaLiteralsThatAreNotIdentifiersRoundTrip()
		{
			Assert.Equal(ST_BorderStyle._double, XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BorderStyle>("double"));
			Assert.Equal(ST_IconSetType._3Arrows, XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_IconSetType>("3Arrows"));
			// The literal has a space that the member name lacks; the two-way mapping still holds,
			// as GetEnumAttributeString checks below.
			Assert.Equal(ST_FillMethod.linearsigma, XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FillMethod>("linear sigma"));
			Assert.Equal(ST_CellType.s, XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CellType>("s"));
			// An unknown literal or a number gives the default that the caller passes.
			Assert.Equal(ST_CellType.n, XmlNamespaceDefinitionBase.ParseAttributeEnumValue("1", ST_CellType.n));

			Assert.Equal("double", XmlNamespaceDefinitionBase.GetEnumAttributeString(ST_BorderStyle._double));
			Assert.Equal("3Arrows", XmlNamespaceDefinitionBase.GetEnumAttributeString(ST_IconSetType._3Arrows));
			Assert.Equal("linear sigma", XmlNamespaceDefinitionBase.GetEnumAttributeString(ST_FillMethod.linearsigma));
		}

		[Fact]
		public void RelationshipTargetsAreRelativeToTheSourceFolder()
		{
			var drawing = new Uri("/xl/drawings/drawing1.xml", UriKind.Relative);
			var chart = new Uri("/xl/charts/chart1.xml", UriKind.Relative);

			// From the folder /xl/drawings/, the chart is one level up and then in charts, which
			// gives ../charts/chart1.xml.
			Uri relative = PackageUtilities.GetRelativePath(drawing, chart);
			Assert.Equal("../charts/chart1.xml", relative.OriginalString);

			var stream = new MemoryStream();
			using (IPackage package = new PackageFactory().Open(stream, FileMode.Create))
			{
				IPackagePart part = package.CreatePart(drawing, "application/xml");
				package.CreatePart(chart, "application/xml");
				part.CreateRelationship(relative, RelationshipTargetMode.Internal, "chart", "rId1");
			}

			stream.Position = 0;
			using (IPackage package = new PackageFactory().Open(stream, FileMode.Open))
			{
				IPackageRelationship relationship = package.GetPart(drawing).GetRelationship("rId1");
				// The stored relative target resolves back to /xl/charts/chart1.xml.
				Assert.Equal(chart.OriginalString, PackageUtilities.GetTargetPartPath(relationship).OriginalString);
				Assert.Null(package.GetPart(new Uri("/xl/missing.xml", UriKind.Relative)));
				// Part names made with UriKind.RelativeOrAbsolute are file URIs on Unix.
				Assert.True(package.PartExists(UriUtilities.CreateRelativeOrAbsoluteURI(chart.OriginalString)));
				// The package itself has no relationships here, so an unknown id gives null.
				Assert.Null(package.GetRelationship("rId9"));
			}
		}

		[Fact]
		public void LargeCompoundFileListsItsFatSectorsInDifatSectors()
		{
			// More than 109 FAT sectors (about 7 MB of sectors) need DIFAT sectors.
			byte[] data = new byte[8 * 1024 * 1024];
			// A fixed seed makes the data the same on every run. With 512-byte sectors, 8,388,608
			// bytes take 16,384 sectors. At 128 entries per FAT sector, that is 128 FAT sectors,
			// above the 109 that the header holds.
			new Random(1).NextBytes(data);
			var stream = new MemoryStream();
			using (var manager = new StructuredStorageManager(stream, false))
				manager.AddFile("Workbook").Write(data, 0, data.Length);

			stream.Position = 0;
			using (var manager = new StructuredStorageManager(stream, true))
				Assert.Equal(data, JobTests.ReadAll(manager.GetFileStream("Workbook")));
		}

		[Fact]
		public void PlainPackageIsNotTakenForAnEncryptedOne()
		{
			var stream = new MemoryStream();
			JobTests.WritePackage(stream);
			stream.Position = 0;

			// TryDecrypt returns false, and neither failure callback ran, since neither threw. The
			// stream is left at 0, so the caller can still open it as an ordinary package.
			bool decrypted = OleDataSpaces.TryDecrypt(stream, () => null, (s, m) => WorkItem.Empty,
				() => { throw new InvalidPasswordException(); }, () => { throw new EncryptionAlgorithmNotSupportedException(); }).GetResult();

			Assert.False(decrypted);
			Assert.Equal(0, stream.Position);
		}

		[Fact]
		public void AgilePackageWithAlteredBytesFailsTheIntegrityCheck()
		{
			byte[] password = Encoding.Unicode.GetBytes("pw");
			var encrypted = new MemoryStream();
			OleDataSpaces.Encrypt(encrypted, OleDataSpacesEncryptionMode.Agile, password, s => WorkItem.Create(() => JobTests.WritePackage(s))).ExecuteSynchronously();

			// Copy the container with one byte of the encrypted package changed.
			encrypted.Position = 0;
			var altered = new MemoryStream();
			using (var source = new StructuredStorageManager(encrypted, true))
			using (var target = new StructuredStorageManager(altered, false))
				Copy(source, source.RootDirectory, target, "");

			altered.Position = 0;
			bool loaded = false;
			// The right password is given, yet the altered byte makes TryDecrypt return false. It
			// does so without running the load callback or the invalid-password callback, which
			// would throw.
			bool decrypted = OleDataSpaces.TryDecrypt(altered, () => password, (s, m) => WorkItem.Create(() => { loaded = true; }),
				() => { throw new InvalidPasswordException(); }, () => { throw new EncryptionAlgorithmNotSupportedException(); }).GetResult();

			Assert.False(decrypted);
			Assert.False(loaded);
		}

		/// <summary>
		/// Recreates every stream of a storage under target, keeping the backslash-separated paths.
		/// Entries that are not files are taken as storages and walked with their name as the new
		/// prefix.
		/// </summary>
		private static void Copy(StructuredStorageManager source, StructuredStorageManager.Directory directory, StructuredStorageManager target, string prefix)
		{
			foreach (StructuredStorageManager.Entry entry in directory.Children)
			{
				string path = prefix + entry.Name;
				var file = entry as StructuredStorageManager.File;
				if (file == null)
				{
					Copy(source, (StructuredStorageManager.Directory)entry, target, path + "\\");
					continue;
				}

				byte[] data = file.GetData();
				// Flipping all bits of the last byte, for example 0x12 to 0xED, alters exactly one
				// byte of the EncryptedPackage stream.
				if (entry.Name == "EncryptedPackage")
					data[data.Length - 1] ^= 0xFF;

				target.AddFile(path).Write(data, 0, data.Length);
			}
		}
	}
}
