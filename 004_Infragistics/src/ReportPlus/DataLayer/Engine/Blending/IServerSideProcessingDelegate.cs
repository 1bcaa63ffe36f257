namespace Infragistics.ReportPlus.DataLayer.Engine.Blending
{
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;
    using System.Collections.Generic;

    /// <summary>
    /// Builds a server side query from the tables, joins, expressions and fields of a blending request.
    /// </summary>
    public interface IServerSideProcessingDelegate
    {
        /// <summary>
        /// Gets the resulting query.
        /// </summary>
        /// <returns>Query</returns>
        string GetQuery();

        /// <summary>
        /// Processes the selected fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        void ProcessSelectedFields(List<Field> fields);

        /// <summary>
        /// Processes the main table.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="dataSourceItem">The data source item.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns>TRUE/FALSE</returns>
        bool ProcessMainTable(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Processes the calculated field expressions.
        /// </summary>
        /// <param name="calculatedFieldsInJoin">The calculated fields used in joins.</param>
        /// <param name="sortedCalcFields">The sorted calculated fields.</param>
        /// <param name="allFields">All fields.</param>
        /// <param name="variables">The variables.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns>TRUE/FALSE</returns>
        bool ProcessExpressions(List<Field> calculatedFieldsInJoin, List<Field> sortedCalcFields, List<Field> allFields, Dictionary<string, object> variables, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Processes a joined table.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="dataSourceItem">The data source item.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns>TRUE/FALSE</returns>
        bool ProcessJoinTable(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, string alias, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Processes a join condition.
        /// </summary>
        /// <param name="leftFieldName">Name of the left field.</param>
        /// <param name="rightFieldName">Name of the right field.</param>
        void ProcessJoinCondition(string leftFieldName, string rightFieldName);

        /// <summary>
        /// Ends the processing of a joined table.
        /// </summary>
        void ProcessEndJoinTable();
    }
}
