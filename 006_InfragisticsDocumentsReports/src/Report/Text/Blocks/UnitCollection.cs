using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class UnitCollection

    /// <summary>
    /// Represents the collection of Unit objects.
    /// </summary>
    internal class UnitCollection : List<Unit>
    {
    }

    #endregion class UnitCollection
}
