/*
 * Typed list of Metric entries, adding nothing to List.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.TTF
{
	internal class MetricCollection : List<Metric>
	{
		
		public MetricCollection()
		{
			// empty
		}
		
	}
}
