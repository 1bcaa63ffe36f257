using System.Linq;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Data source item contract holding the per-item choice to process its data on the server.
    /// </summary>
    public interface IProcessDataOnServerDataSourceItem
    {
        /// <summary>
        /// Specifies if data from the data source is processed on the server, considered in query-pushdown for data sources which allow selecting it.
        /// </summary>
        bool ProcessDataOnServer { get; set; }
    }
}
