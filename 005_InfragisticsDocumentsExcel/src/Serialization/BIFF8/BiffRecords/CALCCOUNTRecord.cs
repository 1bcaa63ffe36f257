/*
 * Reads and writes the workbook's maximum number of iterative calculation iterations as the single
 * ushort of a CALCCOUNT record.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The most iterations of an iterative calculation, as a ushort.
	/// </summary>
	internal class CALCCOUNTRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.Workbook.MaxRecursionIterations = loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// The cast to ushort keeps only the low 16 bits, so 70000 would be written as 4464.
			saveManager.CurrentRecordStream.Write((ushort)saveManager.Workbook.MaxRecursionIterations);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.CALCCOUNT; } }
	}
}
