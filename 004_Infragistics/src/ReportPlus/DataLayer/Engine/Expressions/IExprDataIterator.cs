namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// 
    /// </summary>
    public interface IExprDataIterator
    {
        /// <summary>
        /// Moves to the next row of data, returns false if no next row exists
        /// </summary>
        /// <returns>True if next row exists</returns>
        bool MoveNext();

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="columnName">Fully qualified column name with table specified</param>
        /// <returns>Column value</returns>
        object GetColumnValue(string columnName);
    }
}
