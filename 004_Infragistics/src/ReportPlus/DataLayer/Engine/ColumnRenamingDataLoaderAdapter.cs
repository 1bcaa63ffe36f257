/*
 * Wraps a data loader so that rows are prepared with the wrapped loader's own schema but present
 * the caller's schema. Prepare hands the stored schema to the wrapped loader and wraps the
 * resulting row in an adapter that forwards every get and set by index while reporting the
 * caller's schema. Columns therefore appear renamed, provided both schemas list matching columns
 * in the same order. Appending, flushing, finishing and row counts pass straight through;
 * secondary loaders, datasets and dataset stats throw.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class ColumnRenamingDataLoaderAdapter : IDataLoader
    {

        IDataLoader wrapped;
        List<TableSchemaColumn> schemaForWrapped;
        /// <summary>
        /// Null until Prepare runs, so PreparedRow returns null before that.
        /// </summary>
        ColumnRenamingDataRowAdapter rowAdapter;

        /// <summary>
        /// schemaForWrapped must match, position by position, the schema later given to Prepare,
        /// because values are forwarded by index.
        /// </summary>
        public ColumnRenamingDataLoaderAdapter(IDataLoader wrapped, List<TableSchemaColumn> schemaForWrapped)
        {
            this.wrapped = wrapped;
            this.schemaForWrapped = schemaForWrapped;
        }

        public IDataRow PreparedRow
        {
            get { return rowAdapter; }
        }

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            return wrapped.AppendRow(errorHandler);
        }


        /// <summary>
        /// The secondary-loader and dataset operations throw, so SupportsSecondaryLoaders
        /// reports no support.
        /// </summary>
        public IDataLoader CreateSecondaryLoader()
        {
            throw new System.Exception("Unsupported");
        }


        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            return wrapped.Finished(moreRows, errorHandler);
        }

        public void Flush()
        {
            wrapped.Flush();
        }

        public IDataset GetDataset()
        {
            throw new System.Exception("Unsupported");
        }


        public DatasetStats GetDatasetStats()
        {
            throw new System.Exception("Unsupported");
        }

      

        public int GetRowCount()
        {
            return wrapped.GetRowCount();
        }


        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
            throw new System.Exception("Unsupported");
        }

        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            // The schema argument is not given to the wrapped loader; it only becomes the schema
            // the adapter reports.
            IDataRow preparedRow = wrapped.Prepare(schemaForWrapped, context, errorHandler);
            // Each Prepare call replaces the adapter held for PreparedRow.
            rowAdapter = new ColumnRenamingDataRowAdapter(preparedRow, schema);
            return rowAdapter;
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

    }


    /// <summary>
    /// Reports ownSchema, but FieldCount comes from the wrapped row, so the two differ if the
    /// schemas differ in length.
    /// </summary>
    class ColumnRenamingDataRowAdapter : IDataRow
    {
        private IDataRow wrapped;
        private List<TableSchemaColumn> ownSchema;

        public ColumnRenamingDataRowAdapter(IDataRow wrapped, List<TableSchemaColumn> ownSchema)
        {
            this.wrapped = wrapped;
            this.ownSchema = ownSchema;
        }

        public int FieldCount
        {
            get { return wrapped.FieldCount; }
        }

        public List<TableSchemaColumn> Schema
        {
            get { return ownSchema; }
        }

        public void Clear()
        {
            wrapped.Clear();
        }

        public double GetNumericValue(int index)
        {
            return wrapped.GetNumericValue(index);
        }

        public object GetObjectValue(int field)
        {
            return wrapped.GetObjectValue(field);
        }

        public void SetDateValue(int field, System.DateTime value)
        {
            wrapped.SetDateValue(field, value);
        }

        public void SetNullValue(int field)
        {
            wrapped.SetNullValue(field);
        }

        public void SetNumericValue(int field, double value)
        {
            wrapped.SetNumericValue(field, value);
        }

        public void SetStringValue(int field, string value)
        {
            wrapped.SetStringValue(field, value);
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
            wrapped.SetStringValue(field, buffer, from, length);
        }
    }
}
