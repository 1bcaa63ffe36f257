/*
 * Two tabular slicer cache sort orders; ascending has value zero.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal enum ST_TabularSlicerCacheSortOrder
	{
		ascending,
		descending
	}

}
