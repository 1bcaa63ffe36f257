/*
 * Reads the workbook's OLE size range into Workbook.OleSize; saving adds no data, so the range is
 * not written back.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class OLESIZERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Workbook workbook = loadManager.ContextStack.Get<Workbook>();

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// The buffer and index are passed by reference to each FromBuffer read, so the reads
			// share one position.
			byte[] data = new byte[0];
			int dataIndex = 0;

			// The leading 16-bit field is read to move past it and is then dropped.
			ushort unused = stream.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort firstRow = stream.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort lastRow = stream.ReadUInt16FromBuffer(ref data, ref dataIndex);
			byte firstCol = stream.ReadByteFromBuffer(ref data, ref dataIndex);
			byte lastCol = stream.ReadByteFromBuffer(ref data, ref dataIndex);

			// A range running from row 0 to row 16383 is widened to end at ushort.MaxValue, so
			// 0-16383 becomes 0-65535; any other pair of rows is kept as read.
			if ( firstRow == 0 && lastRow == 16383 )
				lastRow = ushort.MaxValue;

			workbook.OleSize = new WorksheetRegionAddress( firstRow, lastRow, firstCol, lastCol );
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OLESIZE; }
		}
	}
}
