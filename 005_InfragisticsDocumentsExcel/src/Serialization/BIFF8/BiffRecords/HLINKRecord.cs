/*
 * Reads and writes a cell range's hyperlink for the worksheet on the context stack. Load reads the
 * range, skips the class id and version, then lets the flag bits decide which strings follow:
 * display name, frame name, target (a string or a URL or file moniker) and location. It joins
 * target and location through the load manager and adds the hyperlink. Save splits a string target
 * at '#' into target and location, or turns a region or cell target into an A1 location. It then
 * writes the same fields in the order Load reads them.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A hyperlink of a cell range ([MS-XLS] 2.4.140): ref8 (Ref8U), hlinkClsid (16), then a
	/// Hyperlink Object ([MS-OSHARED] 2.3.7.1) with its display name, target (URL or file
	/// moniker, or a plain string) and location in the workbook.
	/// </summary>
	internal class HLINKRecord : Biff8RecordBase
	{
		private static readonly Guid StdLinkClsid = new Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B");
		private static readonly Guid UrlMonikerClsid = new Guid("79EAC9E0-BAF9-11CE-8C82-00AA004BA90B");
		private static readonly Guid FileMonikerClsid = new Guid("00000303-0000-0000-C000-000000000046");

		private const uint HasMoniker = 0x0001;
		private const uint IsAbsolute = 0x0002;
		private const uint HasLocationStr = 0x0008;
		/// <summary>
		/// Load tests only the 0x0010 bit of this pair.
		/// </summary>
		private const uint HasDisplayName = 0x0014; // hlstmfSiteGaveDisplayName | hlstmfHasDisplayName
		private const uint HasFrameName = 0x0080;
		private const uint MonikerSavedAsStr = 0x0100;

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			BiffRecordStream stream = loadManager.CurrentRecordStream;
			// A null region is checked only after the whole record is read.
			WorksheetRegion region = loadManager.CurrentRecordStream.ReadRef8U(worksheet);
			stream.ReadBytes(16); // hlinkClsid
			stream.ReadUInt32(); // streamVersion
			uint flags = stream.ReadUInt32();

			string displayName = (flags & 0x0010) != 0 ? ReadHyperlinkString(stream) : null;
			// The frame name is read only to move past it and is then discarded.
			if ((flags & HasFrameName) != 0)
				ReadHyperlinkString(stream);

			string target = null;
			// When both bits are set, the string form wins and no moniker is read.
			if ((flags & MonikerSavedAsStr) != 0)
				target = ReadHyperlinkString(stream);
			else if ((flags & HasMoniker) != 0)
				target = ReadMoniker(stream);

			string location = (flags & HasLocationStr) != 0 ? ReadHyperlinkString(stream) : null;

			object combined = WorkbookLoadManager.CombineHyperlinkTargetAndLocation(worksheet.Workbook, target, location);
			if (combined == null || region == null)
				return;

			WorksheetHyperlink hyperlink = new WorksheetHyperlink(region, combined, displayName);
			// True when a location was given and the combiner handed that same string back as the
			// target.
			hyperlink.IsInvalidTargetLocation = location != null && combined is string && location == (string)combined;
			worksheet.Hyperlinks.Add(hyperlink);
		}

		/// <summary>A HyperlinkString: the character count with its terminating null, then UTF-16 characters.</summary>
		private static string ReadHyperlinkString(BiffRecordStream stream)
		{
			// The count includes the null: "abc" is stored as 4, which is 8 bytes. A count of zero
			// or less gives an empty string.
			int length = (int)stream.ReadUInt32();
			if (length <= 0)
				return string.Empty;

			return Encoding.Unicode.GetString(stream.ReadBytes(length * 2)).TrimEnd('\0');
		}

		private static string ReadMoniker(BiffRecordStream stream)
		{
			Guid clsid = new Guid(stream.ReadBytes(16));

			if (clsid == UrlMonikerClsid)
			{
				// The URL is null-terminated; optional GUID, version and flags may follow it.
				int length = (int)stream.ReadUInt32();
				string data = Encoding.Unicode.GetString(stream.ReadBytes(length));
				// Cutting at the first null drops any trailing optional fields counted in the
				// length.
				int end = data.IndexOf('\0');
				return end < 0 ? data : data.Substring(0, end);
			}

			if (clsid == FileMonikerClsid)
			{
				// cAnti is the number of parent-folder steps, rebuilt below as leading "..\".
				int cAnti = stream.ReadUInt16();
				int ansiLength = (int)stream.ReadUInt32();
				string path = Encoding.ASCII.GetString(stream.ReadBytes(ansiLength)).TrimEnd('\0');
				stream.ReadUInt16(); // endServer
				stream.ReadUInt16(); // versionNumber
				stream.ReadBytes(16 + 4); // reserved1, reserved2
				uint cbUnicodePathSize = stream.ReadUInt32();
				// When a UTF-16 path is present, it replaces the ANSI path.
				if (cbUnicodePathSize > 0)
				{
					int cbUnicodePathBytes = (int)stream.ReadUInt32();
					stream.ReadUInt16(); // usKeyValue
					path = Encoding.Unicode.GetString(stream.ReadBytes(cbUnicodePathBytes));
				}

				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < cAnti; i++)
					sb.Append("..\\");
				return sb.Append(path).ToString();
			}

			// Other monikers are not read.
			return null;
		}

		/// <summary>Writes the hyperlink with a URL moniker for a URL target, a file moniker for a file, and its location.</summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetHyperlink hyperlink = saveManager.ContextStack.Get<WorksheetHyperlink>();
			if (hyperlink == null)
				return;

			string target = hyperlink.Target as string;
			string location = null;
			if (target != null)
			{
				int hash = target.IndexOf('#');
				if (hash >= 0)
				{
					location = target.Substring(hash + 1);
					target = target.Substring(0, hash);
				}

				if (target.Length == 0)
					target = null;
			}
			else if (hyperlink.Target != null)
			{
				location = hyperlink.Target is WorksheetRegion
					? ((WorksheetRegion)hyperlink.Target).ToString(CellReferenceMode.A1, true, true, true)
					: hyperlink.Target is WorksheetCell
						? ((WorksheetCell)hyperlink.Target).ToString(CellReferenceMode.A1, true, true, true)
						: hyperlink.Target.ToString();
			}

			Uri uri = null;
			// "C:\a.xls" parses as a file URI, so it is not a URL. "..\b.xls" fails to parse, so
			// uri stays null and IsAbsolute is not set.
			bool isUrl = target != null && Uri.TryCreate(target, UriKind.Absolute, out uri) && !uri.IsFile;
			uint flags = 0;
			if (target != null)
				flags |= uri != null ? HasMoniker | IsAbsolute : HasMoniker;
			if (hyperlink.DisplayText != null)
				flags |= HasDisplayName;
			if (location != null)
				flags |= HasLocationStr;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.WriteRef8U(hyperlink.SourceRegion);
			stream.Write(StdLinkClsid.ToByteArray());
			stream.Write((uint)2); // streamVersion
			stream.Write(flags);

			if (hyperlink.DisplayText != null)
				WriteHyperlinkString(stream, hyperlink.DisplayText);

			// Every non-URL target becomes a file moniker.
			if (target != null && !isUrl)
			{
				// A file moniker: the count of leading "..\", the path in ANSI, then in UTF-16 when it needs it.
				stream.Write(FileMonikerClsid.ToByteArray());
				ushort cAnti = 0;
				// "../../x.xls" gives cAnti 2 and target "x.xls".
				for (; target.StartsWith("..\\") || target.StartsWith("../"); cAnti++)
					target = target.Substring(3);
				byte[] ansi = Encoding.ASCII.GetBytes(target + "\0");
				// The UTF-8 byte count equals the length only for all-ASCII text. In that case
				// there is no UTF-16 part.
				byte[] unicode = Encoding.UTF8.GetByteCount(target) == target.Length ? new byte[0] : Encoding.Unicode.GetBytes(target);
				stream.Write(cAnti);
				stream.Write((uint)ansi.Length);
				stream.Write(ansi);
				stream.Write((ushort)0xFFFF); // endServer
				stream.Write((ushort)0xDEAD); // versionNumber
				stream.Write(new byte[20]);
				// The size counts the 4-byte length and the 2-byte key value as well, hence +6.
				// Load skips them before the path.
				stream.Write((uint)(unicode.Length == 0 ? 0 : unicode.Length + 6));
				if (unicode.Length > 0)
				{
					stream.Write((uint)unicode.Length);
					stream.Write((ushort)3); // usKeyValue
					stream.Write(unicode);
				}
			}
			else if (target != null)
			{
				stream.Write(UrlMonikerClsid.ToByteArray());
				byte[] url = Encoding.Unicode.GetBytes(target + "\0");
				stream.Write((uint)url.Length);
				stream.Write(url);
			}

			if (location != null)
				WriteHyperlinkString(stream, location);
		}

		private static void WriteHyperlinkString(BiffRecordStream stream, string value)
		{
			// The count includes the terminating null, matching ReadHyperlinkString.
			stream.Write((uint)(value.Length + 1));
			stream.Write(Encoding.Unicode.GetBytes(value + "\0"));
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.HLINK; } }
	}
}
