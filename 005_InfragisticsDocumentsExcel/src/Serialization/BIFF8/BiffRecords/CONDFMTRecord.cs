/*
 * Reads a CONDFMT record into a CondFmtWrapper and registers it with the worksheet's CF info,
 * where the CF records that follow add their rules. Save writes the same fields from the
 * CONDFMTSerializer on the context stack.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A group of conditional formats ([MS-XLS] 2.4.56 CondFmt): the number of CF records that
	/// follow, fToughRecalc and the id, the bounding range and the ranges the rules apply to.
	/// </summary>
	internal class CONDFMTRecord : Biff8RecordBase
	{
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.CONDFMT; }
		}

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			CondFmtWrapper condFmt = new CondFmtWrapper();
			condFmt.RuleCount = stream.ReadUInt16();
			ushort flags = stream.ReadUInt16();
			condFmt.ToughRecalc = Utilities.TestBit(flags, 0);
			// The flags word holds fToughRecalc in bit 0 and the id in the bits above it; for
			// example, flags 0x0005 gives ToughRecalc true and Id 2.
			condFmt.Id = flags >> 1;
			condFmt.BoundingRange = stream.ReadRef8U(worksheet);

			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			for (int count = stream.ReadUInt16(); count > 0; count--)
				regions.Add(stream.ReadRef8U(worksheet));
			condFmt.Regions = regions;

			loadManager.GetCFInfo(worksheet).AddCondFmt(condFmt);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			CONDFMTSerializer condFmt = saveManager.ContextStack.Get<CONDFMTSerializer>();
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write((ushort)condFmt.RuleCount);
			// Save packs the same layout, so Id 2 with ToughRecalc set gives (2 << 1) | 1 = 5.
			stream.Write((ushort)((condFmt.Id << 1) | (condFmt.ToughRecalc ? 1 : 0)));
			stream.WriteRef8U(condFmt.BoundingRange);
			stream.Write((ushort)condFmt.Regions.Count);
			foreach (WorksheetRegion region in condFmt.Regions)
				stream.WriteRef8U(region);
		}
	}
}
