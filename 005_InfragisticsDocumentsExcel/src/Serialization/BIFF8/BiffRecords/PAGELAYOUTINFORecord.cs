/*
 * Maps a worksheet's page layout view settings to and from the record: magnification, ruler,
 * whitespace and whether page layout is the active view. Both methods do nothing outside a
 * worksheet context, and saving writes the fields in the same order that loading reads them.
 */
using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PAGELAYOUTINFORecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			// The body repeats its own record type, which is checked only by a debug assertion.
			BIFF8RecordType recordId = (BIFF8RecordType)loadManager.CurrentRecordStream.ReadUInt16();
			Debug.Assert(recordId == BIFF8RecordType.PAGELAYOUTINFO, "Incorrect record id!");

			// A 16-bit field and eight bytes follow; they are skipped here and written as zeros on
			// save.
			loadManager.CurrentRecordStream.ReadUInt16();
			loadManager.CurrentRecordStream.ReadBytes(8);
			int magnification = loadManager.CurrentRecordStream.ReadUInt16();
			// A stored magnification of zero is treated as 100 before it is validated.
			if (0 == magnification)
				magnification = 100;

			Utilities.EnsureMagnificationIsValid(ref magnification);
			worksheet.DisplayOptions.MagnificationInPageLayoutView = magnification;

			ushort options = loadManager.CurrentRecordStream.ReadUInt16();
			// Bit 0x1 selects page layout view, 0x2 shows the ruler and 0x4 hides whitespace, so
			// the whitespace flag is inverted. For example, options 0x5 gives page layout view, no
			// ruler and hidden whitespace.
			bool pageLayoutView = (options & 0x1) == 0x1;
			worksheet.DisplayOptions.ShowRulerInPageLayoutView = (options & 0x2) == 0x2;
			worksheet.DisplayOptions.ShowWhitespaceInPageLayoutView = (options & 0x4) != 0x4;

			// A clear bit leaves the current View as it was rather than resetting it.
			if (pageLayoutView)
			{
				worksheet.DisplayOptions.View = WorksheetView.PageLayout;
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			saveManager.CurrentRecordStream.Write((ushort)this.Type);
			saveManager.CurrentRecordStream.Write((ushort)0);
			saveManager.CurrentRecordStream.Write(new byte[8]); // unclear bytes
			saveManager.CurrentRecordStream.Write((ushort)worksheet.DisplayOptions.MagnificationInPageLayoutView);

			ushort options = (ushort)0;

			if (worksheet.DisplayOptions.View == WorksheetView.PageLayout) 
			{
				options |= 0x1;
			}

			if (worksheet.DisplayOptions.ShowRulerInPageLayoutView)
			{
				options |= 0x2;
			}

			// Whitespace is stored as a hide flag, the inverse of the property.
			if (false == worksheet.DisplayOptions.ShowWhitespaceInPageLayoutView)
			{
				options |= 0x4;
			}

			saveManager.CurrentRecordStream.Write(options);
		}

		public override BIFF8RecordType Type => BIFF8RecordType.PAGELAYOUTINFO;
	}
}
