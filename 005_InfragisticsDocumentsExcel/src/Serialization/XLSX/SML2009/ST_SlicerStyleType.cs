/*
 * Lists eight slicer item states, one for each combination of selected or unselected, with or
 * without data, and hovered or not.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal enum ST_SlicerStyleType
	{
		unselectedItemWithData,
		selectedItemWithData,
		unselectedItemWithNoData,
		selectedItemWithNoData,
		hoveredUnselectedItemWithData,
		hoveredSelectedItemWithData,
		hoveredUnselectedItemWithNoData,
		hoveredSelectedItemWithNoData
	}

}
