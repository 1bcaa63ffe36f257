/*
 * Holds a provider's totals: a totals row and a totals column keyed by string, plus grand-total
 * cell values.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class ProviderTotalResults
    {
        public Dictionary<string, object> TotalRowResult { get; set; }
        public Dictionary<string, object> TotalColumnResult { get; set; }
        public List<object> GrandTotalCellsResult { get; set; }
    }
}
