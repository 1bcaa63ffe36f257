/*
 * Anything sortable exposes one read-only integer Index.
 */
using System;

namespace Infragistics.Documents.Excel.Sorting
{
	public interface ISortable
	{
		int Index { get; }
	}
}
