/*
 * Orders series by ascending Index; if either side is null, the pair compares as equal.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class ISeriesSortComparer : IComparer<ISeries>
	{
		int IComparer<ISeries>.Compare(ISeries x, ISeries y)
		{
			if (x == null || y == null)
			{
				return 0;
			}
			return x.Index.CompareTo(y.Index);
		}
	}
}
