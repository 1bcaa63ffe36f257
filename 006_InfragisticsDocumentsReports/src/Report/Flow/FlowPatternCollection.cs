/*
 * A plain typed list of FlowPattern objects that adds nothing to List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Flow
{
	using System.Collections.Generic;

	internal class FlowPatternCollection : List<FlowPattern>
	{
	}
}
