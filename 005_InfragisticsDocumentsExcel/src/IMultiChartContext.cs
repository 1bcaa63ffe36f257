using System.Collections.Generic;  

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Multi-Chart context
    /// </summary>
    internal interface IMultiChartContext
    {
        /// <summary>
        /// Returns the charts in this context.
        /// </summary>
        /// <returns>Collection of worksheet chart objects</returns>
        IEnumerable<WorksheetChart> Charts();
    }
}
