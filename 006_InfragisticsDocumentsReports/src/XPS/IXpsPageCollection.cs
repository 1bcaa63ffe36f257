/*
 * Gives a count, index access and enumeration over IXpsPage items, all read-only.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	public interface IXpsPageCollection : IEnumerable<IXpsPage>
	{

		int Count { get; }
		IXpsPage this[int index] { get; }

	}
}
