namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Holds an in-memory result table together with its totals.
    /// </summary>
    public class InMemoryQueryResult
    {
        /// <summary>
        /// The setters are private, so table and totals are fixed at construction; either may be
        /// null if null was passed in.
        /// </summary>
        public InMemoryDataTable Table { get; private set; }

        public ProviderTotalResults Totals { get; private set; }

        public InMemoryQueryResult(InMemoryDataTable dataTable, ProviderTotalResults totalResults)
        {
            Table = dataTable;
            Totals = totalResults;
        }
    }
}
