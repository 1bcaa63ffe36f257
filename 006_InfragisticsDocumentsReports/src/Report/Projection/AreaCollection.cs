namespace Infragistics.Documents.Reports.Report.Projection
{
    using System.Collections.Generic;

    /// <summary>
    /// Collection of <see cref="Area"/> objects.
    /// </summary>
    internal class AreaCollection : List<Area>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaCollection"/> class.
        /// </summary>
        public AreaCollection()
        {
        }
    }
}
