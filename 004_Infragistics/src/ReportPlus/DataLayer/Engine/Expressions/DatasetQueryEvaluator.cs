namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Api.Dataset;
    using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

    /// <summary>
    /// 
    /// </summary>
    public interface DatasetQueryEvaluator
    {
        /// <summary>
        /// Evaluates the dataset query.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="query">The query.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        void EvaluateDatasetQuery(IDataLayerContext context, DatasetQuery query, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
