/*
 * Gives chartex code its own external-data type, adding nothing to the chart base type.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ExternalDataEx : Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ExternalData
	{
		public CT_ExternalDataEx()
		{
		}
	}
}
