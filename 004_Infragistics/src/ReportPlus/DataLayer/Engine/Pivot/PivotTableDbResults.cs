/*
 * Carries a pivot query's dataset together with its row, column and grand totals.
 */
using System.Collections.Generic;

using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotTableDbResults
	{
		public IDataset Dataset { get; set; }
		public Dictionary<string, object> TotalRowResult  { get; set; }
		public Dictionary<string, object> TotalColumnResult { get; set; }
		public List<object> GrandTotalCellsResult { get; set; }

		/// <summary>
		/// Copies only the three totals from the provider result, leaving Dataset as is; a null
		/// argument changes nothing.
		/// </summary>
		public void CopyTotals(ProviderTotalResults ptr)
		{
			if (ptr == null)
			{
				return;
			}

			this.TotalColumnResult = ptr.TotalColumnResult;
			this.TotalRowResult = ptr.TotalRowResult;
			this.GrandTotalCellsResult = ptr.GrandTotalCellsResult;
		}
	}
}
