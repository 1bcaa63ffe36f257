namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using Infragistics.ReportPlus.DataLayer.Api;

    /// <summary>
    /// Creates and initializes a SQL query visitor to translate POCO queries into SQL valid for the database provider.
    /// </summary>
    public interface IQueryVisitorFactory
    {
        /// <summary>
        /// Creates the dataset query visitor.
        /// </summary>
        /// <param name="context">Data Layer context.</param>
        /// <returns>Query visitor</returns>
        BaseSqlDatasetQueryVisitor CreateDatasetQueryVisitor(IDataLayerContext context);
    }
}
