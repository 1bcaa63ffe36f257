namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// When evaluating expressions, this interface defines methods needed by the expression parser engine to traverse and evaluate an expression
    /// </summary>
    public interface IExprColumnDataProvider
    {
        /// <summary>
        /// Gets the value of a column in the from-table.  This can be a join table or the main table
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <returns>Column value</returns>
        object GetColumnValue(string columnName);

        /// <summary>
        /// Gets the type of the column value.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        DashboardDataType GetColumnType(string columnName);

        /// <summary>
        /// Iterate over let over the entities that the data layer fetched
        /// </summary>
        /// <returns>A generic DataLayer result set iterator</returns>
        IExprDataIterator GetIterator();

        /// <summary>
        /// Gets the current row number (zero based).
        /// </summary>
        /// <returns></returns>
        int GetCurrentRow();
    }
}
