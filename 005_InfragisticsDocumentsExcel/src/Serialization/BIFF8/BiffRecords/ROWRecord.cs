using System;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class ROWRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet ws = loadManager.ContextStack.Get<Worksheet>();

			if (ws == null)
				return;

			byte[] data = new byte[0];
			int dataIndex = 0;

			ushort row = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);

			// The row is registered with the load manager before its fields are parsed.
			WorksheetRow wsRow = ws.Rows[row];
			loadManager.OnRowLoaded(wsRow);

			//we don't care about the first and last cell in the row

			dataIndex += 4;

			ushort height = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);

			// Skips 4 bytes between the height and the flags.
			dataIndex += 4;

			uint readFlags = loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex);

			// now extract data from flags
			wsRow.OutlineLevel = (byte)(readFlags & (uint)0x7);
			bool hidden = (readFlags & 0x20) == 0x20;
			bool customHeight = (readFlags & 0x40) == 0x40;
			bool customFormat = (readFlags & 0x80) == 0x80;
			// Bits 16 to 27 hold the format index; for example flags 0x00050100 give index 5.
			int selectedFormat = (ushort)((readFlags & 0xFFF0000) >> 16);

			wsRow.HasThickTop = (readFlags & 0x10000000) == 0x10000000;
			wsRow.HasThickBottom = (readFlags & 0x20000000) == 0x20000000;

			if(customHeight)
				wsRow.Height = height;

			// When the custom height flag is not set but the worksheet has a custom default row height,
			// the stored height is still applied.
			else if( ws.HasCustomDefaultRowHeight)
				wsRow.HeightInternal = (short)height;

			wsRow.Hidden = hidden;

			if (customFormat)
			{
				//if flag equals zero, the rows read the XF based on first cell in row and don't init their own format
				WorksheetCellFormatData formatData = loadManager.Formats[selectedFormat];

				// A format equal to the default is not applied, so the row keeps no explicit
				// format.
				if (formatData.EqualsInternal(loadManager.Workbook.CellFormats.DefaultElement) == false)
					wsRow.CellFormat.SetFormatting(formatData);
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetRow row = saveManager.ContextStack.Get<WorksheetRow>();

			if (row == null)
				return;

			WorksheetRowSerializationCache serializationInfo = saveManager.GetSerializationCache(row);

			// Rows without a serialization cache write nothing.
			if (serializationInfo == null)
				return;

			System.IO.MemoryStream stream = new System.IO.MemoryStream(16);

			//write index row
			stream.Write(BitConverter.GetBytes((ushort)row.Index), 0, 2);

			//write first and last column
			stream.Write(BitConverter.GetBytes(serializationInfo.FirstCell), 0, 2);
			stream.Write(BitConverter.GetBytes(serializationInfo.FirstCellInUndefinedTail), 0, 2);

			// If the height is set to a negative value, it means use the default height.
			int heightToWrite = row.HeightInternal < 0 ? row.Worksheet.DefaultRowHeight : row.HeightInternal;
			stream.Write( System.BitConverter.GetBytes( ( ushort ) heightToWrite ), 0, 2 );

			//write unused 4 bytes
			stream.Write(BitConverter.GetBytes((uint)0), 0, 4);

			// set the flags of the row
			uint flags = 0x100;
			flags |= (uint)row.OutlineLevel;

			if (serializationInfo.HasCollapseIndicator)
				flags |= 0x10;

			if (row.Hidden)
				flags |= 0x20;

			WorksheetCellFormatData defaultFormat = saveManager.Workbook.CellFormats.DefaultElement;
			WorksheetCellFormatData rowFormat = row.HasCellFormat ? row.CellFormatInternal.Element : defaultFormat;

			if (row.HasCustomHeight)
				flags |= 0x40;

			int formatIndex = saveManager.GetCellFormatIndex(rowFormat);
			// An unknown format index falls back to 0.
			if (formatIndex < 0)
				formatIndex = 0;

			if (rowFormat.EqualsInternal(defaultFormat) == false)
				flags |= 0x80;

			//store the format index
			flags |= (uint)(formatIndex << 16);

			if (row.HasThickTop)
				flags |= 0x10000000;

			if (row.HasThickBottom)
				flags |= 0x20000000;

			//write flags
			stream.Write(BitConverter.GetBytes(flags), 0, 4);

			saveManager.CurrentRecordStream.Write(stream);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.ROW; }
		}
	}
}
