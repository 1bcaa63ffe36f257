/*
 * Converts the workbook's calculation mode to and from the signed 16-bit value of the record.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The calculation mode of the workbook: 0 manual, 1 automatic, -1 automatic except for data tables.
	/// </summary>
	internal class CALCMODERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			short mode = loadManager.CurrentRecordStream.ReadInt16();
			// Any negative value, not only -1, loads as automatic-except-for-data-tables, while 0,
			// 1 and any other positive value are cast straight to the enum.
			loadManager.Workbook.CalculationMode = mode < 0 ? CalculationMode.AutomaticExceptForDataTables : (CalculationMode)mode;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			CalculationMode mode = saveManager.Workbook.CalculationMode;
			// Save reverses the load mapping: the data-table mode becomes -1, and every other mode
			// is written as its enum number.
			saveManager.CurrentRecordStream.Write((short)(mode == CalculationMode.AutomaticExceptForDataTables ? -1 : (int)mode));
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.CALCMODE; } }
	}
}
