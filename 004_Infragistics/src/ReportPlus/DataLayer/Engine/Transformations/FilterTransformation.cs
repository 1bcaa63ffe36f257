/*
 * Narrows a dataset to chosen fields and filters by wrapping it in a `FilteredDataset`. The
 * wrapper is built only when something was set. The handler is called synchronously, and an empty
 * handle is returned because no asynchronous work is started.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    public class FilterTransformation : IDatasetTransformation
    {
        public List<Field> SelectedFields { get; set; }

        public List<Field> Filters { get; set; }

        public string TransformationName { get { return "FilterTransformation"; } }

        public FilterTransformation()
        {
        }

        public Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            // With neither fields nor filters set, the dataset passes through unchanged.
            if ((SelectedFields == null || SelectedFields.Count == 0) && (Filters == null || Filters.Count == 0))
            {
                handler.Invoke(transformDataset);
            }
            else
            {
                // Replaces the dataset on the same `TransformDataset` object that is passed to the
                // handler.
                transformDataset.Dataset = new FilteredDataset(transformDataset.Dataset, SelectedFields, Filters);
                handler.Invoke(transformDataset);
            }
            return new TaskHandle();
        }
    }
}
