/*
 * Checks the 16-bit sub-record id at the current position of the load manager's record stream. On
 * a match the id stays consumed and true is returned; otherwise the stream moves back two bytes
 * and false is returned.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;
using OBJRecordType = Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords.OBJRecordType;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
    internal static class ObjUtilities
    {
        public static bool ReadAndVerifyFt( WorkbookLoadManagerExcel2003 loadManager, 
                                            OBJRecordType expectedFt )
        {
            return ReadAndVerifyFt(loadManager, expectedFt, true);
        }

        public static bool ReadAndVerifyFt(WorkbookLoadManagerExcel2003 loadManager, 
                                           OBJRecordType expectedFt, 
                                           bool isRequired )
        {
            OBJRecordType ft = (OBJRecordType)loadManager.CurrentRecordStream.ReadUInt16();

            if( ft != expectedFt )
            {
                // Rewinding lets a caller try another id at the same position, which is how
                // LoadObj probes its optional sub-records.
                loadManager.CurrentRecordStream.Seek( -2, System.IO.SeekOrigin.Current );

                return false;
            }


            return true;
        }
    }
}
