/*
 * Round-trip tests for the packaging, compound-file, encryption and XML-reading layers.
 * WritePackage builds a minimal spreadsheet package: the workbook is reached from the package root
 * by a relationship, and the sheet is reached from the workbook. ReadSheet walks the same chain
 * back. The encryption test runs the two inside Encrypt and TryDecrypt. WritePackage and ReadAll
 * are shared with RuleTests. The last test feeds markup-compatibility XML to a stub part manager
 * and checks which elements its callbacks saw.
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
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Xunit;

namespace Infragistics.Documents.Tests
{
	public class JobTests
	{
		/// <summary>
		/// ReadSheet finds the workbook by this type among the package relationships, so exactly
		/// one such relationship must exist or Single throws.
		/// </summary>
		internal const string OfficeDocumentType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
		internal const string WorksheetType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";

		// Writes a package with a workbook part, a sheet part and their relationships.
		internal static void WritePackage(Stream stream)
		{
			using (IPackage package = new PackageFactory().Open(stream, FileMode.Create))
			{
				var workbookUri = new Uri("/xl/workbook.xml", UriKind.Relative);
				var sheetUri = new Uri("/xl/worksheets/sheet1.xml", UriKind.Relative);
				IPackagePart workbook = package.CreatePart(workbookUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
				IPackagePart sheet = package.CreatePart(sheetUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
				WriteText(workbook, "<workbook/>");
				WriteText(sheet, "<worksheet/>");

				package.CreateRelationship(PackageUtilities.GetRelativePath(new Uri("/", UriKind.Relative), workbookUri), RelationshipTargetMode.Internal, OfficeDocumentType, "rId1");
				// The target is relative to the workbook's folder, /xl/, so it is stored as
				// worksheets/sheet1.xml. The id rId1 can be reused because ReadSheet looks it up
				// on the workbook, while the package-level relationship is found by type.
				workbook.CreateRelationship(PackageUtilities.GetRelativePath(workbookUri, sheetUri), RelationshipTargetMode.Internal, WorksheetType, "rId1");
			}
		}

		// Follows the relationships from the package root to the sheet and returns its text.
		internal static string ReadSheet(Stream stream)
		{
			using (IPackage package = new PackageFactory().Open(stream, FileMode.Open))
			{
				IPackageRelationship toWorkbook = package.GetRelationships().Single(r => r.RelationshipType == OfficeDocumentType);
				IPackagePart workbook = package.GetPart(PackageUtilities.GetTargetPartPath(toWorkbook));
				IPackageRelationship toSheet = workbook.GetRelationship("rId1");
				IPackagePart sheet = package.GetPart(PackageUtilities.GetTargetPartPath(toSheet));
				using (var reader = new StreamReader(sheet.GetStream(FileMode.Open, FileAccess.Read)))
					return reader.ReadToEnd();
			}
		}

		private static void WriteText(IPackagePart part, string text)
		{
			// Disposing the StreamWriter flushes the text into the part stream; without the using,
			// the part could stay empty.
			using (var writer = new StreamWriter(part.GetStream(FileMode.Create, FileAccess.Write)))
				writer.Write(text);
		}

		[Fact]
		public void PackageIsWrittenAndReadBack()
		{
			var stream = new MemoryStream();
			WritePackage(stream);

			stream.Position = 0;
			Assert.Equal("<worksheet/>", ReadSheet(stream));
		}

		[Fact]
		public void CompoundFileIsWrittenAndReadBack()
		{
			// Casting i * 7 to byte keeps the low eight bits, so i = 40 gives 280, which is stored
			// as 24. At 10,000 bytes this stream is above the compound file format's 4096-byte
			// mini-stream cutoff, while the seven-byte streams fall below it.
			byte[] large = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
			byte[] small = Encoding.ASCII.GetBytes("summary");
			var stream = new MemoryStream();
			// The second argument is false when creating a file and true when reading one back, as
			// its two uses here show.
			using (var manager = new StructuredStorageManager(stream, false))
			{
				manager.AddFile("Workbook").Write(large, 0, large.Length);
				manager.AddFile("\u0005SummaryInformation").Write(small, 0, small.Length);
				manager.AddFile("\u0006DataSpaces\\Version").Write(small, 0, 3);
			}

			stream.Position = 0;
			Assert.True(StructuredStorageManager.IsStructuredStorageStream(stream));
			using (var manager = new StructuredStorageManager(stream, true))
			{
				Assert.Equal(large, ReadAll(manager.GetFileStream("Workbook")));
				Assert.Equal(small, ReadAll(manager.GetFileStream("\u0005SummaryInformation")));
				Assert.Equal(small.Take(3).ToArray(), ReadAll(manager.GetFileStream("\u0006DataSpaces\\Version")));
				Assert.Null(manager.GetFileStream("Book"));
			}
		}

		[Theory]
		[InlineData(OleDataSpacesEncryptionMode.Agile)]
		[InlineData(OleDataSpacesEncryptionMode.Standard)]
		internal void EncryptedPackageOpensOnlyWithItsPassword(OleDataSpacesEncryptionMode mode)
		{
			byte[] password = Encoding.Unicode.GetBytes("Secret1");
			var encrypted = new MemoryStream();
			// Encrypt hands the callback the stream that the plain package is written into.
			// ExecuteSynchronously runs the whole job before anything is read.
			OleDataSpaces.Encrypt(encrypted, mode, password, s => WorkItem.Create(() => WritePackage(s))).ExecuteSynchronously();

			string sheet = null;
			OleDataSpacesEncryptionMode? loadedMode = null;
			// Each call rewinds the container, so decrypt can run twice. The last two callbacks
			// turn a rejected password or an unsupported algorithm into exceptions, which surface
			// through GetResult.
			Func<byte[], WorkItem<bool>> decrypt = key =>
			{
				encrypted.Position = 0;
				return OleDataSpaces.TryDecrypt(encrypted, () => key,
					(s, m) => WorkItem.Create(() => { sheet = ReadSheet(s); loadedMode = m; }),
					() => { throw new InvalidPasswordException(); },
					() => { throw new EncryptionAlgorithmNotSupportedException(); });
			};

			// Office finds the encryption through the \u0006DataSpaces storage.
			encrypted.Position = 0;
			using (var manager = new StructuredStorageManager(encrypted, true))
				Assert.NotNull(manager.GetFileStream("\u0006DataSpaces\\DataSpaceMap"));

			Assert.True(decrypt(password).GetResult());
			Assert.Equal("<worksheet/>", sheet);
			Assert.Equal(mode, loadedMode);

			// The wrong password differs only in case, so its UTF-16 bytes differ and the key is
			// rejected.
			Assert.Throws<InvalidPasswordException>(() => decrypt(Encoding.Unicode.GetBytes("secret1")).GetResult());
		}

		// The Fallback loads when the Choice is rejected, and when a descendant that loads after a
		// nested AlternateContent marks the Choice unsupported.
		[Theory]
		[InlineData("<mc:Choice Requires='u'/>")]
		[InlineData("<mc:Choice Requires='t'><mc:AlternateContent><mc:Choice Requires='t'><a/></mc:Choice></mc:AlternateContent><x/></mc:Choice>")]
		internal void AlternateContentFallbackLoadsWhenTheChoiceIsNotTaken(string choice)
		{
			// The default namespace and prefix t both map to urn:t.
			// ShouldLoadAlternateContentChoice compares the Requires value with t, so 't' is
			// accepted and 'u' is rejected.
			string xml = "<r xmlns='urn:t' xmlns:t='urn:t' xmlns:u='urn:u' xmlns:mc='http://schemas.openxmlformats.org/markup-compatibility/2006'>" +
				"<mc:AlternateContent>" + choice + "<mc:Fallback><f/></mc:Fallback></mc:AlternateContent><b/></r>";
			var loaded = new StringBuilder();
			var part = new TestPartManager(loaded).CloneForSerialization(new TestDocumentManager(), new MemoryStream(Encoding.UTF8.GetBytes(xml)));
			part.Load().GetResult();

			// Ending in fb means the Fallback's f was loaded and reading then went on to b.
			// Anything recorded before the Choice was rejected comes earlier in the text, so only
			// the tail is checked.
			Assert.EndsWith("fb", loaded.ToString());
		}

		private sealed class TestDocumentManager : OfficeDocumentManager
		{
			public TestDocumentManager() : base(null, null, true, ST_ConformanceClass.transitional) { }
			public override OfficeApplication Application { get { return OfficeApplication.Excel; } }
			public override DrawingNamespaceDefinitionBase DrawingPropertiesNamespace { get { return null; } }
			protected override ST_ConformanceClass GetConformance() { return ST_ConformanceClass.transitional; }
			protected override WorkItem SaveCore() { return null; }
		}

		// Records the loaded elements; x marks the Choice it is in unsupported, as a shape that
		// cannot be loaded does.
		private sealed class TestPartManager : XmlPartManagerBase
		{
			public TestPartManager(StringBuilder loaded)
			{
				// Each loop pass captures its own name, so the callback for urn:t/b appends b.
				// Keys join the namespace and the local name with a slash.
				foreach (string name in new[] { "r", "a", "b", "f" })
					RegisterOnElementLoadedCallback("urn:t/" + name, pm => loaded.Append(name));
				RegisterOnElementLoadedCallback("urn:t/x", pm => pm.XmlReadManager.MarkCurrentAlternateContentChoiceUnsupported());
			}
			/// <summary>
			/// Only the literal t is accepted, so the first test case's Requires='u' is rejected.
			/// </summary>
			public override bool ShouldLoadAlternateContentChoice(string requiresAttributeValue) { return requiresAttributeValue == "t"; }
			public override string ContentType { get { return "application/xml"; } }
			public override bool IsNumbered { get { return false; } }
			public override string GetPartName(OfficeApplication application) { return null; }
			public override string GetRelationshipType(ST_ConformanceClass conformance) { return null; }
			protected override WorkItem SaveCore(object context) { return null; }
		}

		internal static byte[] ReadAll(Stream stream)
		{
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}
	}
}
