/*
 * A plain typed list of IndexLevel objects that adds nothing to List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using System.Collections.Generic;

	internal class IndexLevelCollection : List<IndexLevel>
	{
	}
}
