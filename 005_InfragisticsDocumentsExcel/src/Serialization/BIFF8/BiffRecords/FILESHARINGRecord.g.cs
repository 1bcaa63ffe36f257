using System;
using MsoCrypto = Infragistics.Documents.Core.MsoCrypto;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region FILESHARINGRecord

    // http://msdn.microsoft.com/en-us/library/dd927040.aspx

    internal class FILESHARINGRecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.FILESHARING; }
        }

        #endregion Type

        #region Load/Save

        const int MaxUserNameLength = 54;

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            ushort wResPass = loadManager.CurrentRecordStream.ReadUInt16();
            ushort stUNUsername_cch = loadManager.CurrentRecordStream.ReadUInt16();
            ushort reservedUSERNAME;
            
            if ( stUNUsername_cch == 0x0000 )
            {
                reservedUSERNAME = loadManager.CurrentRecordStream.ReadUInt16();
            }
            else
            {
                String stUNUserName = loadManager.CurrentRecordStream.ReadXLUnicodeString();
                FILESHARINGRecordLoadHelper( loadManager, stUNUsername_cch, stUNUserName );
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            FILESHARINGRecordSaveHelper( saveManager );
        }

        #endregion Load/Save

        #region FILESHARINGRecordLoadHelper

        private static void FILESHARINGRecordLoadHelper(WorkbookLoadManagerExcel2003 loadManager, ushort wResPass, String stUNUsername)
        {
            if ( loadManager.IsWriteProtected )
            {
                loadManager.Workbook.PendingFileWriteProtectionValidationInfo =
                    MsoCrypto.ProtectionValidationInfo.Create( wResPass );

                loadManager.Workbook.FileWriteProtectedBy = stUNUsername;
            }
        }

        #endregion FILESHARINGRecordLoadHelper

        #region FILESHARINGRecordSaveHelper

        private static void FILESHARINGRecordSaveHelper(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.Write( (ushort)0x0000 );

            if ( saveManager.Workbook.HasFileWriteProtectionPassword)
            {
                ushort resPass = MsoCrypto.ProtectionValidationInfo.GetXorObfuscationVerifier(saveManager.Workbook.GetFileWriteProtectionPasswordUnicode());
                saveManager.CurrentRecordStream.Write( resPass);

                string fileWriteProtectUser = saveManager.Workbook.FileWriteProtectedByResolved;
                if (MaxUserNameLength < fileWriteProtectUser.Length)
                    fileWriteProtectUser = fileWriteProtectUser.Substring(0, MaxUserNameLength);

                saveManager.CurrentRecordStream.WriteXLUnicodeString(fileWriteProtectUser);
            }
            else
            {
                saveManager.CurrentRecordStream.Write( (ushort)0x0000 );
                saveManager.CurrentRecordStream.Write( (ushort)0x0000 );
            }
        }

        #endregion FILESHARINGRecordSaveHelper
    }

    #endregion FILESHARINGRecord
}
