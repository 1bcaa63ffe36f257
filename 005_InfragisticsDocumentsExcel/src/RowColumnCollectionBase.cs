using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Abstract base class for <see cref="WorksheetRowCollection"/> and <see cref="WorksheetColumnCollection"/> 
    /// </summary>
    public abstract class RowColumnCollectionBase<T> : WorksheetItemCollection<T>
        where T : class
    {
        #region CONSTRUCTOR
        /// <summary>
        /// maxCount is handed unchanged to the base collection. This type adds no state of its own.
        /// </summary>
        internal RowColumnCollectionBase(Worksheet parentWorksheet, int maxCount)
            : base(parentWorksheet, maxCount)
        {

        }
        #endregion

    }
}
