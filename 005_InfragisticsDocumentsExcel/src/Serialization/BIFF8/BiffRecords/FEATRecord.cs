/*
 * Loads a protection shared feature into an allowed edit range of the worksheet, and writes one
 * from the WorksheetProtectedRange on the save context stack. After the header come the ranges,
 * then a flag word whose bit 0 says whether a security descriptor follows, then the password hash,
 * the title and, if flagged, the descriptor. Load reads these in the same order Save writes them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A shared feature of a worksheet ([MS-XLS] 2.4.111); only protection features, the allowed
	/// edit ranges, are read and written: their Ref8U ranges, then a FeatProtection with the
	/// password hash (4 bytes), the title and the security descriptor.
	/// </summary>
	internal class FEATRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			stream.ReadFrtHeader();
			// A feature type other than protection, or no worksheet in context, ends the load with
			// the rest of the record left unread.
			if (worksheet == null || (SharedFeatureType)stream.ReadUInt16() != SharedFeatureType.Protection)
				return;

			stream.ReadBytes(5); // reserved1, reserved2
			int cref = stream.ReadUInt16();
			stream.ReadBytes(6); // cbFeatData, reserved3
			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			for (int i = 0; i < cref; i++)
				regions.Add(stream.ReadRef8U(worksheet));

			bool hasSecurityDescriptor = (stream.ReadUInt32() & 1) != 0;
			// The hash is stored in four bytes, but only the low 16 bits are kept, and a zero hash
			// sets no password information.
			ushort password = (ushort)stream.ReadUInt32();
			WorksheetProtectedRange range = new WorksheetProtectedRange(stream.ReadXLUnicodeString());
			foreach (WorksheetRegion region in regions)
				range.Ranges.Add(region);
			if (password != 0)
				range.PasswordInfo.PendingValidationInfo = ProtectionValidationInfo.Create(password);
			// The descriptor follows the title as a 32-bit length and then that many bytes.
			if (hasSecurityDescriptor)
				range.InitializeSecurityDescriptor(stream.ReadBytes((int)stream.ReadUInt32()));

			worksheet.Protection.AllowedEditRanges.Add(range);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetProtectedRange range = saveManager.ContextStack.Get<WorksheetProtectedRange>();
			if (range == null)
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.WriteFrtHeader();
			stream.Write((ushort)SharedFeatureType.Protection);
			stream.Write(new byte[5]); // reserved1, reserved2
			stream.Write((ushort)range.Ranges.Count);
			stream.Write(new byte[6]); // cbFeatData (0 for protection), reserved3
			foreach (WorksheetRegion region in range.Ranges)
				stream.WriteRef8U(region);

			byte[] securityDescriptor = range.GetSecurityDescriptorAsBinaryForm();
			// This word is 1 only when a descriptor exists, which matches the length-prefixed
			// bytes written after the title.
			stream.Write((uint)(securityDescriptor == null ? 0 : 1));
			stream.Write((uint)(range.PasswordInfo.GetXorPasswordValue() ?? 0));
			stream.WriteXLUnicodeString(range.Title);
			if (securityDescriptor != null)
			{
				stream.Write((uint)securityDescriptor.Length);
				stream.Write(securityDescriptor);
			}
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FEAT; } }
	}
}
