using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class TargetCollection

    /// <summary>
    /// Represents the collection of Target objects.
    /// </summary>
    internal class TargetCollection : List<Target>
    {
    }

    #endregion class TargetCollection
}
