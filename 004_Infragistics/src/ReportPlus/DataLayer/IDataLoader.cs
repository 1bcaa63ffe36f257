/*
 * Sink that builds a dataset row by row. Prepare receives the schema and returns the IDataRow to
 * fill, which is also exposed as PreparedRow. AppendRow and Finished report through an error
 * block, and GetDataset, GetRowCount and GetDatasetStats read the result.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataLoader {
        IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler);
        bool AppendRow(DataLayerErrorBlock errorHandler);
        bool Finished(bool moreRows, DataLayerErrorBlock errorHandler);
        void Flush();
        IDataset GetDataset();
        int GetRowCount();
        DatasetStats GetDatasetStats();
        bool SupportsSecondaryLoaders();
        IDataLoader CreateSecondaryLoader();
        /// <summary>
        /// Secondary loaders arrive as a List of Object, so each entry has to be cast back before
        /// merging.
        /// </summary>
        void MergeSecondaryLoaders(List<Object> secondaryLoaders);
        // properties
        IDataRow PreparedRow { get; }
    }
}
