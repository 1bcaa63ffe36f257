/*
 * A List of XpsPage that adds no members or behavior of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	internal class XpsPageCollection : List<XpsPage>
	{
		public XpsPageCollection()
		{
		}
	}
}
