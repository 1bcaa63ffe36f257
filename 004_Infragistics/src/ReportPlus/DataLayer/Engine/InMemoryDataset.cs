/*
 * Holds a dataset in memory as a list of columns, each cast to DataColumn wherever it is read,
 * keeping either a double array (values) or an object array (labels), and serves it in several
 * forms. GetTabularData hands out the columns themselves or truncated copies, and
 * GetFieldDistinctValues builds new columns from the first row of each distinct combination of the
 * requested fields. CopyToLoader feeds the rows cell by cell, typed, into an IDataLoader;
 * SaveInFile uses it and then copies the loader's database file. The nested iterator walks the
 * rows one at a time. When hasTotalsRow is set, the last row is a totals row that CopyToLoader and
 * the iterator skip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// A dataset held in memory as columns (<see cref="DataColumn"/>): numbers as double[] (NaN
    /// for no value), everything else as object[]. It can be built from columns or from rows
    /// (object[] per row, as loaded by <see cref="InMemoryDataLoader"/>). Queries run on a
    /// database copy made with CopyToLoader.
    /// </summary>
    public class InMemoryDataset : IInMemoryDataset
    {
        /// <summary>
        /// A column's position in this list is the field index used by loader rows and by the
        /// iterator's getters.
        /// </summary>
        private readonly List<object> dataColumns;
        /// <summary>
        /// Counts the totals row too when hasTotalsRow is true; CopyToLoader and the iterator
        /// subtract one for it.
        /// </summary>
        private readonly int rowCount;
        private readonly bool hasTotalsRow;

        public InMemoryDataset(List<object> dataColumns, int rowCount)
            : this(dataColumns, rowCount, false)
        {
        }

        /// <summary>
        /// The list is stored as given rather than copied, so later changes to it show in this
        /// dataset.
        /// </summary>
        public InMemoryDataset(List<object> dataColumns, int rowCount, bool hasTotalsRow)
        {
            this.dataColumns = dataColumns;
            this.rowCount = rowCount;
            this.hasTotalsRow = hasTotalsRow;
        }

        /// <summary>
        /// Each row must be an object[] indexed in schema column order; a row of another type, or
        /// one shorter than the schema, throws here. hasTotalsRow stays false.
        /// </summary>
        public InMemoryDataset(List<TableSchemaColumn> schema, List<object> rows)
        {
            dataColumns = new List<object>();
            rowCount = rows.Count;
            for (int c = 0; c < schema.Count; c++)
            {
                TableSchemaColumn column = schema[c];
                if (column.Type == DashboardDataType.Number)
                {
                    var values = new double[rowCount];
                    for (int r = 0; r < rowCount; r++)
                    {
                        object v = ((object[])rows[r])[c];
                        // A null cell becomes NaN, the no-value marker of number columns.
                        values[r] = v == null ? double.NaN : NativeDataLayerUtility.ToDouble(v);
                    }
                    dataColumns.Add(new DataColumn(column, values));
                }
                else
                {
                    var labels = new object[rowCount];
                    for (int r = 0; r < rowCount; r++)
                    {
                        // Non-number cells are stored as they are, with no conversion.
                        labels[r] = ((object[])rows[r])[c];
                    }
                    dataColumns.Add(new DataColumn(column, labels));
                }
            }
        }

        public string CacheKey { get; set; }

        public int RowCount => rowCount;

        public bool IsMemoryDataset()
        {
            return true;
        }

        public DatasetMetadata GetMetadata()
        {
            var metadata = new DatasetMetadata();
            foreach (DataColumn column in dataColumns)
            {
                metadata.AddField(new DatasetField(column.name, column.type) { Label = column.label });
            }
            return metadata;
        }

        private List<TableSchemaColumn> GetSchema()
        {
            var schema = new List<TableSchemaColumn>();
            foreach (DataColumn column in dataColumns)
            {
                schema.Add(new TableSchemaColumn(column.name, column.label, column.type));
            }
            return schema;
        }

        /// <summary>
        /// The data as a table of at most maxRows rows (0 or less: all rows); the columns are
        /// shared when nothing is cut.
        /// </summary>
        public InMemoryDataTable GetTabularData(int maxRows)
        {
            // With 80 rows, maxRows 0 or 100 returns the columns themselves, untruncated. maxRows
            // 50 copies each column to 50 rows, and the totals flag is passed as false because the
            // cut drops the last row.
            if (maxRows <= 0 || maxRows >= rowCount)
            {
                return new InMemoryDataTable(dataColumns, rowCount, hasTotalsRow, false);
            }
            var columns = new List<object>();
            foreach (DataColumn column in dataColumns)
            {
                columns.Add(column.TruncatedCopy(maxRows));
            }
            return new InMemoryDataTable(columns, maxRows, false, true);
        }

        public void GetTabularData(IDataLayerContext context, IDataLayerRequestContext requestContext, int maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(GetTabularData(maxRows));
        }

        /// <summary>
        /// Exact, case-sensitive name match; the first matching column wins, and -1 means not
        /// found.
        /// </summary>
        private int GetColumnIndex(string fieldName)
        {
            for (int i = 0; i < dataColumns.Count; i++)
            {
                if (((DataColumn)dataColumns[i]).name == fieldName)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The distinct combinations of the field and the additional fields, in the order they
        /// first appear, or sorted by the field's value unless keepOriginalOrdering is set.
        /// </summary>
        public void GetFieldDistinctValues(IDataLayerContext context, IDataLayerRequestContext requestContext, string fieldName, DashboardDataType fieldType, List<string> additionalSelectedFields,
            bool keepOriginalOrdering, int? maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The main field goes first, so indices[0] is its column, which the sort below relies
            // on.
            var indices = new List<int>();
            var names = new List<string> { fieldName };
            if (additionalSelectedFields != null)
                names.AddRange(additionalSelectedFields);
            foreach (var name in names)
            {
                int index = GetColumnIndex(name);
                if (index < 0)
                {
                    // One error call for the first unknown name; handler is never called in that
                    // case.
                    errorHandler(new ReportPlusError("Field not found: " + name));
                    return;
                }
                indices.Add(index);
            }

            var seen = new HashSet<string>();
            var rows = new List<int>();
            for (int r = 0; r < rowCount; r++)
            {
                // The key joins each value's string form with a separator after each one. A null
                // is written as its own marker instead of a string form, so a null and a value
                // differ in the key.
                var key = new System.Text.StringBuilder();
                foreach (int c in indices)
                {
                    object v = ((DataColumn)dataColumns[c]).GetObjectValue(r);
                    key.Append(v == null ? "\u0000" : NativeDataLayerUtility.FilterValueToString(v)).Append('\u0001');
                }
                // HashSet.Add returns false for a key already seen, so only the first row of each
                // combination is kept, in order of first appearance.
                if (seen.Add(key.ToString()))
                    rows.Add(r);
            }

            // Only the main field's values drive the sort; the additional fields take no part.
            // Number uses the double sort, String the string sort, and any other type is sorted as
            // dates.
            if (!keepOriginalOrdering)
            {
                DataColumn mainColumn = (DataColumn)dataColumns[indices[0]];
                int[] mapping;
                object[] keys = new object[rows.Count];
                for (int i = 0; i < keys.Length; i++)
                    keys[i] = mainColumn.GetObjectValue(rows[i]);
                if (mainColumn.type == DashboardDataType.Number)
                    mapping = NativeDataLayerUtility.GetDoubleArraySortMappingFromObjectArray(keys, true, keys.Length);
                else if (mainColumn.type == DashboardDataType.String)
                    mapping = NativeDataLayerUtility.GetStringArraySortMapping(keys, true, keys.Length);
                else
                    mapping = NativeDataLayerUtility.GetDateArraySortMapping(keys, true, keys.Length);
                var sorted = new List<int>();
                // Each mapping entry is used as a position within rows, so rows is reordered
                // without touching the data.
                foreach (int m in mapping)
                    sorted.Add(rows[m]);
                rows = sorted;
            }

            int count = rows.Count;
            bool truncated = false;
            // A null or non-positive maxRows means no limit; with 12 distinct rows and maxRows 10,
            // count is 10 and truncated is true.
            if (maxRows != null && maxRows.Value > 0 && count > maxRows.Value)
            {
                count = maxRows.Value;
                truncated = true;
            }

            var columns = new List<object>();
            foreach (int c in indices)
            {
                DataColumn source = (DataColumn)dataColumns[c];
                var schemaColumn = new TableSchemaColumn(source.name, source.label, source.type);
                // The output column keeps the source's storage kind and takes values from the kept
                // rows, in their final order, up to count.
                if (source.values != null)
                {
                    var values = new double[count];
                    for (int i = 0; i < count; i++)
                        values[i] = source.values[rows[i]];
                    columns.Add(new DataColumn(schemaColumn, values));
                }
                else
                {
                    var labels = new object[count];
                    for (int i = 0; i < count; i++)
                        labels[i] = source.labels[rows[i]];
                    columns.Add(new DataColumn(schemaColumn, labels));
                }
            }
            handler(new InMemoryDataTable(columns, count, false, truncated));
        }

        /// <summary>
        /// Loads every row (the totals row excluded) into the loader, then finishes it.
        /// </summary>
        public void CopyToLoader(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // A null row ends the copy and handler is not called.
            IDataRow row = loader.Prepare(GetSchema(), context, errorHandler);
            if (row == null)
                return;
            int count = hasTotalsRow ? rowCount - 1 : rowCount;
            for (int r = 0; r < count; r++)
            {
                // The same row object is reused for every row, so it is cleared first to keep no
                // value from the row before.
                row.Clear();
                for (int c = 0; c < dataColumns.Count; c++)
                {
                    DataColumn column = (DataColumn)dataColumns[c];
                    // In number columns a NaN becomes a null cell.
                    if (column.values != null)
                    {
                        double d = column.values[r];
                        if (double.IsNaN(d))
                            row.SetNullValue(c);
                        else
                            row.SetNumericValue(c, d);
                        continue;
                    }
                    // Label cells are typed by their runtime value: DateTime as a date, a number
                    // as numeric, anything else as its ToString text. A column with neither array
                    // gives null cells.
                    object v = column.labels != null ? column.labels[r] : null;
                    if (v == null)
                        row.SetNullValue(c);
                    else if (v is DateTime)
                        row.SetDateValue(c, (DateTime)v);
                    else if (NativeDataLayerUtility.IsNumber(v))
                        row.SetNumericValue(c, NativeDataLayerUtility.ToDouble(v));
                    else
                        row.SetStringValue(c, v.ToString());
                }
                // A false return from AppendRow or Finished ends the copy without calling handler;
                // handler runs only after every row and Finished succeed.
                if (!loader.AppendRow(errorHandler))
                    return;
            }
            if (!loader.Finished(false, errorHandler))
                return;
            handler();
        }

        public IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            // Each call gives a new, independent iterator that starts before the first row.
            return new InMemoryDatasetIterator(this);
        }

        /// <summary>
        /// Writes the data into a new database file at path.
        /// </summary>
        public void SaveInFile(IDataLayerContext context, string path, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The dataset is first loaded into a fresh loader; only once that succeeds is the
            // loader's database file copied to path.
            IDataLoader loader = context.Dataset.GetNewDataLoader(false, true, null);
            CopyToLoader(context, null, loader, () =>
            {
                var dbDataset = loader.GetDataset() as IDbDataset;
                // A loader dataset that is not an IDbDataset, or that has no file path, cannot be
                // copied and is reported as an error.
                if (dbDataset == null || dbDataset.GetFilePath() == null)
                {
                    errorHandler(new ReportPlusError("Unable to save the dataset"));
                    return;
                }
                try
                {
                    var dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    // An existing file at path is overwritten.
                    File.Copy(dbDataset.GetFilePath(), path, true);
                }
                catch (Exception e)
                {
                    // Any exception from creating the directory or copying is passed to
                    // errorHandler, and handler is not called.
                    errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                    return;
                }
                handler();
            }, errorHandler);
        }

        private class InMemoryDatasetIterator : IDatasetIterator
        {
            private readonly InMemoryDataset dataset;
            /// <summary>
            /// -1 is the position before the first row, so MoveNext must run before any value is
            /// read.
            /// </summary>
            private int row = -1;

            public InMemoryDatasetIterator(InMemoryDataset dataset)
            {
                this.dataset = dataset;
            }

            public int MoveNext(DataLayerErrorBlock errorHandler)
            {
                // With rowCount 5 and a totals row, rows 0 to 3 are visited. Once the end is
                // reached, MoveNext returns 0 and row stays on the last row.
                int count = dataset.hasTotalsRow ? dataset.rowCount - 1 : dataset.rowCount;
                if (row + 1 >= count)
                    return 0;
                row++;
                return 1;
            }

            /// <summary>
            /// Number columns are read directly, with NaN for no value; a label column is
            /// converted, and a null label gives NaN.
            /// </summary>
            public double GetNumberValue(int i)
            {
                DataColumn column = (DataColumn)dataset.dataColumns[i];
                if (column.values != null)
                    return column.values[row];
                object v = column.labels[row];
                return v == null ? double.NaN : NativeDataLayerUtility.ToDouble(v);
            }

            public object GetObjectValue(int field)
            {
                return ((DataColumn)dataset.dataColumns[field]).GetObjectValue(row);
            }

            public DateTime? GetDateTimeValue(int field)
            {
                object v = GetObjectValue(field);
                // Only a DateTime value yields a result; any other value gives null.
                return v is DateTime ? (DateTime?)v : null;
            }
        }
    }
}
