using System;

using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PASSWORDRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The encrypted XOR password hash is a 16-bit unsigned integer.
			ushort xorPasswordHash = loadManager.CurrentRecordStream.ReadUInt16();

			// If the PASSWORD record contains zero, then the worksheet is not password-protected
			// and the protection options are not encrypted. If the document or the worksheet is protected,
			// the PASSWORD record can contain zero, hashing the empty password. In this case, while the worksheet
			// or the document are protected, they are not password-protected and the elements are not encrypted.
			if (0 == xorPasswordHash)
				return;

			// A nonzero hash is stored as pending validation info; a zero hash leaves no password
			// set.
			ProtectionValidationInfo info = ProtectionValidationInfo.Create(xorPasswordHash);
			
			Worksheet currentWorksheet = loadManager.ContextStack.Get<Worksheet>();
			// Without a worksheet in context, the hash belongs to workbook protection.
			if (currentWorksheet == null)
				loadManager.Workbook.Protection.PasswordInfo.PendingValidationInfo = info;
			else
				currentWorksheet.Protection.PasswordInfo.PendingValidationInfo = info;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			ushort valueToWrite;

			// If we are saving a worksheet, we need to check and write out the worksheet protection's password info
			Worksheet currentWorksheet = saveManager.ContextStack.Get<Worksheet>();
			if (null == currentWorksheet)
			{
				// For the workbook, a missing password is written as 0 so the record always has a
				// body.
				valueToWrite = saveManager.Workbook.Protection.PasswordInfo.GetXorPasswordValue() ?? 0;
			}
			else
			{
				valueToWrite = currentWorksheet.Protection.PasswordInfo.GetXorPasswordValue() ?? 0;

				// if we don't have a value to write, or we have set it to 0, then we don't need to write anything
				if (0 == valueToWrite)
					return;
			}

			saveManager.CurrentRecordStream.Write(valueToWrite);
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.PASSWORD;
			}
		}
	}
}
