using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The pages of a PDF document in page order.
	/// </summary>
	public interface IPdfPageCollection : IEnumerable<IPdfPage>
	{
		int Count { get; }

		IPdfPage this[int index] { get; }
	}
}
