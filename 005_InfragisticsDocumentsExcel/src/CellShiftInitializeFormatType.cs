namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Chooses where newly inserted cells take their format from.
	/// </summary>
	internal enum CellShiftInitializeFormatType
	{
		UseDefaultFormat = 0,
		FromShiftedCellsAdjacentToInsertRegion = 0x1, // this is done when just inserting cells
		FromStationaryCellsAdjacentToInsertRegion = 0x2, // this is done when reinserting, during a Redo operation
	}
}
