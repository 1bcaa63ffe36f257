namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Providers;
    using Infragistics.ReportPlus.DashboardModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Factory to produce proper query builders.
    /// </summary>
    public interface IQueryBuilderFactory
    {
        /// <summary>
        /// Returns a new query builder for the tabular database type
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="filters">The filters.</param>
        /// <param name="dataLayerContext">The data layer context.</param>
        /// <param name="requestContext">The request context.</param>
        /// <param name="summarizationSpec">The summarization spec.</param>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        SqlBaseQueryBuilder GetNewQueryBuilder(String tableName, List<Field> filters, IDataLayerContext dataLayerContext,
            IDataLayerRequestContext requestContext, SummarizationSpec summarizationSpec, DatasetMetadata metadata);
    }
}
