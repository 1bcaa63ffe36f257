/*
 * Requests an already aggregated dataset from the request's data provider instead of loading raw
 * rows. It builds a ProviderDataRequest from the inherited SelectedFields and Filters plus this
 * class's SummarizationSpec, then wraps the provider's result in a new TransformDataset for the
 * handler. Unlike the base GetDataTransformation, it computes no cache key and reads no dataset
 * cache here.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    public class GetAggregatedDataTransformation : GetDataTransformation
    {
        public SummarizationSpec SummarizationSpec { get; set; }
        public List<Field> SelectedCalculatedFields { get; set; }
        public List<Field> SortedCalculatedFields { get; set; }

        public override string TransformationName { get { return "GetAggregatedDataTransformation"; } }

        public override Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The cast throws InvalidCastException when the request's provider does not implement
            // the aggregation interface.
            var aggregationDataProvider = (ITableAggregationDataProvider)request.DataProvider;
            var dataSourceItem = request.DataSpec.DataSourceItem;

            var providerDataRequest = new ProviderDataRequest(request.RequestContext, request.WidgetId, request.DataSource, dataSourceItem, request.CacheSettings, SelectedFields, Filters)
            {
                MaxRows = request.MaxRows,
                Summarization = SummarizationSpec
            };

            return aggregationDataProvider.GetAggregationDataset(context, providerDataRequest, SortedCalculatedFields, new DataLayerObjectSuccessBlock(delegate (object datasetObject) {
                handler(new TransformDataset((IDataset)datasetObject, null));
            }), errorHandler);
        }
    }
}
