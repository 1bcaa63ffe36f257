/*
 * Names the three sparkline kinds: line, column and stacked.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal enum ST_SparklineType
	{
		line,
		column,
		stacked
	}

}
