/*
 * Three sparkline axis minimum/maximum modes: individual, group or custom.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal enum ST_SparklineAxisMinMax
	{
		individual,
		group,
		custom
	}

}
