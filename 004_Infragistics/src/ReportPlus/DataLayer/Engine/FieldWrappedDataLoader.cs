/*
 * Adapts a single-column IFieldDataLoader to the row-based IDataLoader interface. Prepare creates
 * one reusable SingleFieldDataRow, which the caller fills for each row. AppendRow passes that
 * row's value to the field loader and counts it, and Finished forwards the more-rows flag. No
 * dataset, stats or secondary loaders are produced. Prepare must run before AppendRow, because
 * `row` is null until then.
 */
using Infragistics.ReportPlus.DataLayer.Engine;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class FieldWrappedDataLoader : IDataLoader
    {
        private IFieldDataLoader fieldLoader;
        private SingleFieldDataRow row;
        private int rowCount;

        public FieldWrappedDataLoader(IFieldDataLoader l)
        {
            this.fieldLoader = l;
        }

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            // Reads the shared row, so the value must be set before each call; each call adds
            // exactly one value.
            this.fieldLoader.AddValue(row.Value);
            this.rowCount++;
            return true;
        }

        public int GetRowCount()
        {
            return this.rowCount;
        }

        public IDataLoader CreateSecondaryLoader()
        {
            return null;
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            this.fieldLoader.Finished(moreRows);
            return true;
        }

        public void Flush()
        {

        }

        public IDataset GetDataset()
        {
            return null;
        }

        public DatasetStats GetDatasetStats()
        {
            return null;
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders) {}

        /// <summary>
        /// Replaces any earlier row; the returned row is the same object that AppendRow later reads
        /// from.
        /// </summary>
        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            this.row =  new SingleFieldDataRow(schema);
            return this.row;
        }

        public IDataRow PreparedRow
        {
            get
            {
                return row;
            }
        }
    }
}
