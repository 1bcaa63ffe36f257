/*
 * Keeps data sets in memory, keyed by id, and serves them to the data layer. AddDataset registers
 * or replaces a set. GetSchema and GetDataIterator look up the id from the item's "DatasetId"
 * property and answer at once through handler or errorHandler, returning an empty TaskHandle.
 * Dictionary access happens under a lock on the dictionary itself. The iterator walks the stored
 * row list by index.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.InMemory
{
    /// <summary>
    /// Data sets the program keeps in memory, by id (the "DatasetId" of an in-memory data
    /// source item): a schema and rows of values in schema order.
    /// </summary>
    public class InMemoryDataService : IInMemoryDataService
    {
        private class Dataset
        {
            public List<TableSchemaColumn> Schema;
            public List<CPList> Rows;
        }

        /// <summary>
        /// Also serves as the lock object, since AddDataset and lookups may run on different
        /// threads.
        /// </summary>
        private readonly Dictionary<string, Dataset> datasets = new Dictionary<string, Dataset>();

        public void AddDataset(string datasetId, List<TableSchemaColumn> schema, List<CPList> rows)
        {
            lock (datasets)
            {
                // Adding an existing id replaces the earlier set. The lists are stored by
                // reference, so later changes to them by the caller show through to readers.
                datasets[datasetId] = new Dataset { Schema = schema, Rows = rows };
            }
        }

        private Dataset Find(BaseDataSourceItem dsItem, DataLayerErrorBlock errorHandler)
        {
            // A null item, or an item without the property, gives a null id; the error message
            // then ends with an empty id.
            string id = dsItem == null ? null : (string)dsItem.Properties.GetObjectValue("DatasetId");
            Dataset dataset = null;
            lock (datasets)
            {
                // The null check avoids TryGetValue, which throws on a null key.
                if (id != null)
                    datasets.TryGetValue(id, out dataset);
            }
            // The error is reported outside the lock, so the handler's code never runs while the
            // dictionary is locked.
            if (dataset == null)
                errorHandler(new ReportPlusError("In-memory data set not found: " + id));
            return dataset;
        }

        public TaskHandle GetDataIterator(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            Dataset dataset = Find(dsItem, errorHandler);
            if (dataset != null)
                handler(new InMemoryDataIterator(dataset.Schema, dataset.Rows));
            return new TaskHandle();
        }

        public TaskHandle GetSchema(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            Dataset dataset = Find(dsItem, errorHandler);
            if (dataset != null)
                handler(dataset.Schema);
            return new TaskHandle();
        }
    }

    /// <summary>
    /// Walks the rows of an in-memory data set.
    /// </summary>
    public class InMemoryDataIterator : IInMemoryDataIterator
    {
        private readonly List<CPList> rows;
        /// <summary>
        /// Starts before the first row, so Current is null until MoveNext first succeeds.
        /// </summary>
        private int position = -1;

        public InMemoryDataIterator(List<TableSchemaColumn> schema, List<CPList> rows)
        {
            Schema = schema;
            this.rows = rows;
        }

        public List<TableSchemaColumn> Schema { get; private set; }

        public CPList Current
        {
            get { return position >= 0 && position < rows.Count ? rows[position] : null; }
        }

        public bool MoveNext()
        {
            // With three rows, MoveNext moves to positions 0, 1 and 2, then returns false. The
            // position stays on the last row, so Current keeps returning it.
            if (position + 1 >= rows.Count)
                return false;
            position++;
            return true;
        }
    }
}
