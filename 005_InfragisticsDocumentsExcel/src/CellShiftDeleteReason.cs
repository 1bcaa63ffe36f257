/*
 * Why a cell was dropped during a shift, stored as a byte; zero means it was kept.
 */
namespace Infragistics.Documents.Excel
{
	internal enum CellShiftDeleteReason : byte
	{
		NotDeleted = 0, 
		ShiftDownCoveredAddress = 0x1,
		ShiftUpCoveredAddress = 0x2,
		ShiftedOffWorksheetBottom = 0x3,
		ShiftedOffWorksheetTop = 0x4,
	}
}
