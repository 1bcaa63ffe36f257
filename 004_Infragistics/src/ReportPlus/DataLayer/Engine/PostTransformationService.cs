using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.ML;
using Infragistics.ReportPlus.DataLayer.Engine.Analytics;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// During query execution, there are many types of post data transformations that can be required.
    /// This class ensures the execution of post data transformations
    /// </summary>
    public class PostTransformationService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PostTransformationService"/> class.
        /// </summary>
        public PostTransformationService()
        {
            _timeSeriesProcessor = new TimeSeriesProcessor();
            _outliersProcessor = new OutliersProcessor();
            _mlProcessor = new MLProcessor();
        }

        /// <summary>
        /// The time series processor.
        /// </summary>
        private TimeSeriesProcessor _timeSeriesProcessor;

        /// <summary>
        /// The outliers processor.
        /// </summary>
        private OutliersProcessor _outliersProcessor;

        private MLProcessor _mlProcessor;


        /// <summary>
        /// Transforms the specified table.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="table">The table.</param>
        /// <param name="transformation">The transformation.</param>
        /// <param name="vizSettings">The viz settings.</param>
        /// <param name="widgetContext">The widget context.</param>
        /// <param name="successHandler">The success handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns>TaskHandle.</returns>
        public TaskHandle Transform(IDataLayerContext context, IDataTable table, PostTransformation transformation, VisualizationSettings vizSettings, WidgetContext widgetContext, DataLayerDataTableSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            // The type checks run in order and the first match wins, so a subclass of an earlier
            // transformation type is always routed to that branch.
            if (transformation is TimeSeriesTransformation)
            {
                return _timeSeriesProcessor.TransformTimeSeries(context, widgetContext, table, (TimeSeriesTransformation)transformation, successHandler, errorHandler);
            }
            else if (transformation is OutliersTransformation)
            {
                return _outliersProcessor.TransformOutliers(context, table, (OutliersTransformation)transformation, vizSettings, widgetContext, successHandler, errorHandler);
            }
            else if (transformation is MLPostTransformation)
            {
                return _mlProcessor.ExecuteMLModel(context, table, (MLPostTransformation)transformation, successHandler, errorHandler);
            }
            else if (transformation is LinearRegressionTransformation)
            {
                return _timeSeriesProcessor.TransformLinearRegression(context, widgetContext, table,
                    (LinearRegressionTransformation)transformation, vizSettings, successHandler, errorHandler);
            }
            // An unknown type reports an error but still returns an empty TaskHandle, so callers
            // never receive null.
            errorHandler(new ReportPlusError("Transformation not supported"));
            return new TaskHandle();
        }
    }
}
