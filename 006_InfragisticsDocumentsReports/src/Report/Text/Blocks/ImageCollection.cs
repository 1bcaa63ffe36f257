using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class ImageCollection

    /// <summary>
    /// Represents the collection of Image objects.
    /// </summary>
    internal class ImageCollection : List<Image>
    {
    }

    #endregion class ImageCollection
}
