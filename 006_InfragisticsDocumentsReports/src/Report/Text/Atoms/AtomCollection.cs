using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class AtomCollection

    /// <summary>
    /// Represents the collection of Atom objects.
    /// </summary>
    internal class AtomCollection : List<Atom>
    {
    }

    #endregion class AtomCollection
}
