/*
 * A plain typed list of FlowColumn objects that adds nothing to List<T>.
 */
namespace Infragistics.Documents.Reports.Report.Flow
{
	using System.Collections.Generic;

	internal class FlowColumnCollection : List<FlowColumn>
	{
	}
}
