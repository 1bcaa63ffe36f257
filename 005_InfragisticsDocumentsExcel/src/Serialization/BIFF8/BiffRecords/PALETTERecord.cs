using System;
using System.Linq;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PALETTERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			WorkbookColorPalette palette = loadManager.Workbook.Palette;
			// Entries are applied to palette slots starting at index 0, so a shorter list only
			// replaces the first slots.
			int count = loadManager.CurrentRecordStream.ReadUInt16();

			// Just read the first 56 entries. Excel ignores the rest as well.
			count = Math.Min( count, 56 );

			for (int i = 0; i < count; i++)
			{
				// Each entry occupies four bytes; the fourth is read and discarded.
				int b = loadManager.CurrentRecordStream.ReadByte();
				int g = loadManager.CurrentRecordStream.ReadByte();
				int r = loadManager.CurrentRecordStream.ReadByte();
				loadManager.CurrentRecordStream.ReadByte();
				// The three bytes read are passed to ColorFromArgb in the order they were read.
				palette[i] = Utilities.ColorFromArgb((byte)b, (byte)g, (byte)r);
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorkbookColorPalette palette = saveManager.Workbook.Palette;

			// Always write 56 records, which is the default palette length.
			// Excel ignores the rest of the records anyway.
			saveManager.CurrentRecordStream.Write( ( ushort ) 56 );
			for ( int i = 0; i < 56; i++ )
			{
				// Each colour is written as R, G, B followed by a zero byte, giving 56 × 4 = 224
				// bytes after the count.
				Color color = palette[i];
				saveManager.CurrentRecordStream.Write(color.R);
				saveManager.CurrentRecordStream.Write(color.G);
				saveManager.CurrentRecordStream.Write(color.B);
				saveManager.CurrentRecordStream.Write((byte)0);
			}
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PALETTE; }
		}
	}
}
