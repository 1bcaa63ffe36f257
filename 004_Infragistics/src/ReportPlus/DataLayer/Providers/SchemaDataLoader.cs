/*
 * An IDataLoader that captures only the column schema. Prepare stores the columns and returns a
 * row whose setters discard every value. The loader's other members report no rows, no dataset, no
 * statistics and no secondary loaders, so after a load the caller reads Schema.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public class SchemaDataLoader : IDataLoader
    {
        /// <summary>
        /// Set by Prepare and null before it, which PreparedRow also returns.
        /// </summary>
        private NullDataRow row;
        public List<TableSchemaColumn> Schema { get; private set; }


        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            return true;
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

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
        }

        /// <summary>
        /// Each call replaces both the stored schema and the row. The list is kept by reference,
        /// not copied.
        /// </summary>
        public IDataRow Prepare(List<TableSchemaColumn> columns, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            Schema = columns;
            row = new NullDataRow(columns);
            return row;
        }

        public int GetRowCount()
        {
            return 0;
        }

        public IDataRow PreparedRow { get { return row; } }
    }



    /// <summary>
    /// Keeps the schema so FieldCount works, but drops every written value; reads give null or NaN.
    /// </summary>
    class NullDataRow : IDataRow
    {
        public NullDataRow(List<TableSchemaColumn> columns)
        {
            this.Schema = columns;
        }

        public int FieldCount
        {
            get { return Schema.Count; }
        }

        public List<TableSchemaColumn> Schema { get; private set; }

        public void Clear()
        {
        }

        public void SetDateValue(int field, System.DateTime value)
        {
        }

        public void SetNullValue(int field)
        {
        }

        public void SetNumericValue(int field, double value)
        {
        }

        public void SetStringValue(int field, string value)
        {
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
        }

        public object GetObjectValue(int field)
        {
            return null;
        }

        /// <summary>
        /// NaN compares unequal to every number, including itself.
        /// </summary>
        public double GetNumericValue(int index)
        {
            return double.NaN;
        }
    }
}
