/*
 * Wraps a source dataset with a field selection and a filter list, and answers data requests by
 * generating queries from them. A database-backed source is queried directly through its query
 * generator. An in-memory source is first copied into a new loader, and the query runs on the
 * dataset that loader produces. Metadata is narrowed to the visible selected fields.
 */
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

using Infragistics.ReportPlus.DataLayer.Api;


namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class FilteredDataset : IInMemoryDataset
    {
        private IDataset source;
        /// <summary>
        /// May be null, in which case GetMetadata returns the source metadata unchanged.
        /// </summary>
        private List<Field> selectedFields;
        private List<Field> filters;

        public FilteredDataset(IDataset sourceDataset, List<Field> selectedFieldList, List<Field> filterList)
        {
            source = sourceDataset;
            selectedFields = selectedFieldList;
            filters = filterList;
        }

        public string CacheKey { get; set; }

        /// <summary>
        /// The maxRows cap is passed to the query runner along with a filters query over the
        /// selected fields.
        /// </summary>
        public void GetTabularData(IDataLayerContext context, IDataLayerRequestContext requestContext, int maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            WithDbDataset(context, requestContext, dataset =>
            {
                IQuery query = dataset.GetQueryGenerator().GenerateFiltersQuery(selectedFields, filters, context, requestContext);
                dataset.RunTabularDataQuery(context, requestContext, query, maxRows, handler, errorHandler);
            }, errorHandler);
        }

        public void GetFieldDistinctValues(IDataLayerContext context, IDataLayerRequestContext requestContext, string fieldName, DashboardDataType fieldType, List<string> additionalSelectedFields, bool keepOriginalOrdering, int? maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            WithDbDataset(context, requestContext, dataset =>
            {
                IQuery query = dataset.GetQueryGenerator().GenerateDistinctValuesQuery(fieldName, fieldType, additionalSelectedFields, keepOriginalOrdering, maxRows, filters, context, requestContext, errorHandler);
                // A null query ends the request here, without calling handler; the generator was
                // given errorHandler.
                if (query == null)
                {
                    return;
                }

                // The row cap was already passed to the generator, so the run call receives 0.
                dataset.RunTabularDataQuery(context, requestContext, query, 0, handler, errorHandler);
            }, errorHandler);
        }

        /// <summary>
        /// An in-memory source is first copied into a new loader so the query can run against the
        /// database dataset that loader produces, once the copy has completed.
        /// </summary>
        private void WithDbDataset(IDataLayerContext context, IDataLayerRequestContext requestContext, System.Action<IDbDataset> runQuery, DataLayerErrorBlock errorHandler)
        {
            // For now, we only know how to handle db datasets
            if (source.IsMemoryDataset())
            {
                // The loader comes from the context's dataset rather than from the source.
                IDataLoader loader = context.Dataset.GetNewDataLoader(false, false, requestContext.UserContext);
                ((IInMemoryDataset) source).CopyToLoader(context, requestContext, loader, new DataLayerSuccessBlock(() => runQuery((IDbDataset)loader.GetDataset())), errorHandler);
            }
            else
            {
                runQuery((IDbDataset) source);
            }
        }

        /// <summary>
        /// Returns true whatever the source is, so a FilteredDataset that wraps another one takes
        /// the copy-to-loader branch of WithDbDataset.
        /// </summary>
        public bool IsMemoryDataset()
        {
            return true;
        }

        public DatasetMetadata GetMetadata()
        {
            DatasetMetadata meta = source.GetMetadata();
            if (selectedFields != null)
            {
                return ApplySelectedFields(meta);
            }
            return meta;
        }

        /// <summary>
        /// Fields are returned in selectedFields order; hidden fields and names the source metadata
        /// lacks are dropped. For example, selected A, hidden B and missing C give metadata with A
        /// only.
        /// </summary>
        private DatasetMetadata ApplySelectedFields(DatasetMetadata inner)
        {
            DatasetMetadata res = new DatasetMetadata();
            foreach (var selectedField in selectedFields)
            {
                if (selectedField.IsHidden) 
                    continue;
                DatasetField field = inner.GetFieldWithName(selectedField.FieldName);
                if (field != null)
                {
                    res.AddField(field);
                }
            }
            return res;
        }

        public void SaveInFile(IDataLayerContext context, string path, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));
        }

        public void CopyToLoader(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // An in-memory source is reported to errorHandler, and handler is not called.
            if (source.IsMemoryDataset())
            {
                errorHandler.Invoke(new ReportPlusError("In-memory filtering not implemented"));
                return;
            }
            IDbDataset dataset = (IDbDataset) source;
            var query = dataset.GetQueryGenerator().GenerateFiltersQuery(selectedFields, filters, context, requestContext);
            // A database source runs the filters query straight into the caller's loader.
            dataset.RunLoaderQuery(context, requestContext, query, null, loader, handler, errorHandler);
        }

        public IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Iterator not implemented for Filtered dataset"));
            return null;
        }
    }
}
