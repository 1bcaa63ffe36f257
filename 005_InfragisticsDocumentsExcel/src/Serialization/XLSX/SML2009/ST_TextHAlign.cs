/*
 * Five horizontal text alignments; left is the default zero value.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal enum ST_TextHAlign
	{
		left,
		center,
		right,
		justify,
		distributed
	}

}
