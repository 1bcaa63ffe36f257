/*
 * Fills lookup columns of a dataset in batches and streams the result into a data loader.
 * ProcessNextBatch copies up to maxPendingRows iterator rows into per-column page buffers. For
 * each row, getLookupKeysCallback supplies one key per lookup, and keys found in lookupCache are
 * written back at once. Rows with a cache miss are deferred, and their keys are queued in
 * valuesToFetch. fetchLookupValuesCallback is then invoked once per batch with the queue and the
 * cache, and its success block patches the deferred rows from the cache, appends every buffered
 * row to the loader, clears the batch state and calls ProcessNextBatch again. When all rowCount
 * rows are consumed, the loader is finished and handler runs.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class FillDatasetLookupsHelper
    {
        /// <summary>
        /// Same as the full constructor with lookupKeyIsInLastColumn set to false, so deferred
        /// lookups read their key from the lookup column itself.
        /// </summary>
        public FillDatasetLookupsHelper(IDatasetIterator iterator, List<TableSchemaColumn> schema, CPList lookupDimMap,
            int rowCount, IDataLoader loader, IDataRow loaderRow, TaskHandle th, TwoObjectsBlock getLookupKeysCallback, FourObjectsBlock fetchLookupValuesCallback,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) : this(false, iterator, schema, lookupDimMap, rowCount, loader, loaderRow, th, getLookupKeysCallback, fetchLookupValuesCallback, handler, errorHandler)
        {
        }

        public FillDatasetLookupsHelper(bool lookupKeyIsInLastColumn, IDatasetIterator iterator, List<TableSchemaColumn> schema, CPList lookupDimMap,
            int rowCount, IDataLoader loader, IDataRow loaderRow, TaskHandle th, TwoObjectsBlock getLookupKeysCallback, FourObjectsBlock fetchLookupValuesCallback,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.lookupKeyIsInLastColumn = lookupKeyIsInLastColumn;
            this.iterator = iterator;
            this.lookupDimMap = lookupDimMap;
            this.loader = loader;
            this.loaderRow = loaderRow;
            // One cache, one fetch queue, one key slot and one replacement slot per entry of
            // lookupDimMap, all indexed by the lookup's position i in that list.
            lookupCache = new CPDictionary[lookupDimMap.Count];
            for (int i = 0; i < lookupCache.Length; i++)
            {
                lookupCache[i] = new CPDictionary();
            }
            valuesToFetch = new CPList[lookupDimMap.Count];
            for (int i = 0; i < valuesToFetch.Length; i++)
            {
                valuesToFetch[i] = new CPList();
            }
            lookupKeys = new string[lookupDimMap.Count];
            rowReplacements = new object[lookupDimMap.Count];
            rowsWithMissingLookups = new CPList();
            rowsWithMissingLookupsCounter = 0;
            // Assigned before the schema loop below because each page buffer is created and
            // enlarged to this size.
            maxPendingRows = 100;
            dataColumns = new CPList();
            // One page buffer per schema column: a double list for Number columns and an object
            // list for every other type, matching the casts used in TransferCurrentRow, the
            // setters and the write-out loop.
            for (int i = 0; i < schema.Count; i++)
            {
                if (schema[i].Type == DashboardDataType.Number)
                {
                    var arr = new DoubleArrayBackedList(maxPendingRows);
                    // The buffers are enlarged up front because rows are written with Set at
                    // pageRelativeRowIndex rather than appended.
                    arr.Enlarge(maxPendingRows);
                    dataColumns.Add(arr);
                }
                else
                {
                    var arr = new ObjectArrayBackedList(maxPendingRows);
                    arr.Enlarge(maxPendingRows);
                    dataColumns.Add(arr);
                }
            }
            columns = schema;
            this.rowCount = rowCount;
            this.th = th;
            this.getLookupKeysCallback = getLookupKeysCallback;
            this.fetchLookupValuesCallback = fetchLookupValuesCallback;
            this.handler = handler;
            this.errorHandler = errorHandler;
        }

        /// <summary>
        /// Copies the iterator's current row into slot pageRelativeRowIndex of each page buffer.
        /// </summary>
        private void TransferCurrentRow()
        {
            for (int i = 0; i < columns.Count; i++)
            {
                TableSchemaColumn column = columns[i];
                object arr = dataColumns[i];
                switch (column.Type)
                {
                    case DashboardDataType.Number:
                        double doubleValue = iterator.GetNumberValue(i);
                        var doubleArr = (DoubleArrayBackedList) arr;
                        doubleArr.Set(pageRelativeRowIndex, doubleValue);
                        break;
                    case DashboardDataType.Date:
                    case DashboardDataType.DateTime:
                    case DashboardDataType.Time:
                        DateTime? value = iterator.GetDateTimeValue(i);
                        // A null date or a null string is not written, so that slot keeps whatever
                        // the buffer holds; ClearDataColumns runs between batches. Column types
                        // other than Number, the date kinds and String are not copied here.
                        if (NativeNullableUtility.IsNullDateTime(value))
                        {
                            break;
                        }
                        var dateArr = (ObjectArrayBackedList) arr;
                        dateArr.Set(pageRelativeRowIndex, value);
                        break;
                    case DashboardDataType.String:
                        object objectValue = iterator.GetObjectValue(i);
                        if (objectValue != null)
                        {
                            var stringArr = (ObjectArrayBackedList) arr;
                            stringArr.Set(pageRelativeRowIndex, objectValue);
                        }
                        break;
                }
            }
        }

        private string GetString(int row, int col)
        {
            object obj = ((ObjectArrayBackedList) dataColumns[col]).Get(row);
            return (string) obj;
        }

        /// <summary>
        /// Nulls are stored wrapped, which is why the write-out loop unwraps String values before
        /// testing for null.
        /// </summary>
        private void SetValue(int row, int col, object value)
        {
            ((ObjectArrayBackedList) dataColumns[col]).Set(row, NativeNullableUtility.WrapNull(value));
        }

        private void SetDoubleValue(int row, int col, double value)
        {
            ((DoubleArrayBackedList) dataColumns[col]).Set(row, value);
        }

        private void SetValueInCurrentRow(int col, string value)
        {
            SetValue(pageRelativeRowIndex, col, value);
        }

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("FillDatasetLookupsHelper");

        /// <summary>
        /// Each entry is cast to int and used as the column index that receives the looked-up value
        /// for lookup i.
        /// </summary>
        private readonly CPList lookupDimMap;
        private readonly IDatasetIterator iterator;
        private readonly List<TableSchemaColumn> columns;
        private readonly IDataLoader loader;
        private readonly IDataRow loaderRow;
        private readonly TaskHandle th;
        private readonly TwoObjectsBlock getLookupKeysCallback;
        private readonly FourObjectsBlock fetchLookupValuesCallback;
        private readonly DataLayerSuccessBlock handler;
        private readonly DataLayerErrorBlock errorHandler;

        // Per lookup map
        private readonly CPDictionary[] lookupCache;
        /// <summary>
        /// Keys missing from the cache in the current batch, cleared after each fetch. A key
        /// missing in several rows is added once per row.
        /// </summary>
        private readonly CPList[] valuesToFetch;
        /// <summary>
        /// Wrapped cached value for each lookup of the row being scanned, or a wrapped null when
        /// the key is null or was not cached.
        /// </summary>
        private readonly object[] rowReplacements;
        /// <summary>
        /// Filled by getLookupKeysCallback for the current row, one key per lookup, with null
        /// meaning no lookup for that entry.
        /// </summary>
        private readonly string[] lookupKeys;

        // Every accumulated N rows we store here those that need lookup fetching
        private readonly CPList rowsWithMissingLookups;
        /// <summary>
        /// Running total of deferred rows across all batches, used only in the final debug log.
        /// </summary>
        private int rowsWithMissingLookupsCounter;

        // Accumulate batches to minimize query roundtrips especially for OD3 connections.
        // Instead of looking up lookup values for each row separately, we accumulate them to
        // limit the lookup queries to 1 per column.
        // Defining the batch size is a tradeoff between repetitive fetching and memory pressure.
        // In case of many long strings, smaller batch sizes are better to lower the memory pressure.
        // In case of majority of repeating strings, larger batches are better to minimize re-fetch.
        // Other options would be to have an LRU cache, however that will not effectively mitigate the remote roundtrips.
        private readonly int maxPendingRows;
        private readonly CPList dataColumns;
        /// <summary>
        /// Position within the current page. After the scan loop it equals the number of rows in
        /// the batch, which bounds the write-out loop.
        /// </summary>
        private int pageRelativeRowIndex;
        /// <summary>
        /// Rows consumed from the iterator so far. It is never reset, so it decides when all
        /// rowCount rows are done.
        /// </summary>
        private int absoluteRowIndex;

        // Number of rows in the table
        private readonly int rowCount;

        /// <summary>
        /// When true, deferred rows read their key from the last schema column for every lookup
        /// instead of from the lookup's own column.
        /// </summary>
        private bool lookupKeyIsInLastColumn;

        /// <summary>
        /// Each call handles one page and schedules the next through the fetch callback's success
        /// block. For example, rowCount 250 gives pages of 100, 100 and 50, then a fourth call
        /// finishes the loader.
        /// </summary>
        public void ProcessNextBatch()
        {
            if (absoluteRowIndex < rowCount)
            {
                // Scan source data row by row until we reach the accumulation or data exhaustion
                pageRelativeRowIndex = 0;
                while (pageRelativeRowIndex < maxPendingRows && absoluteRowIndex < rowCount)
                {
                    // When MoveNext returns -1, the method stops here: nothing is fetched, the
                    // loader is not finished and handler is not called.
                    if (iterator.MoveNext(errorHandler) == -1)
                        return;

                    TransferCurrentRow();
                    // The callback returns a boxed bool. A false result means the row has no
                    // lookups and keeps its copied values.
                    if (NativeNullableUtility.UnwrapBool((bool?) getLookupKeysCallback.Invoke(iterator, lookupKeys)))
                    {
                        // Stays true only if every non-null key of this row was already cached. A
                        // single miss defers the whole row, including lookups that did hit.
                        bool responseInHandler = true;
                        for (int i = 0; i < lookupDimMap.Count; i++)
                        {
                            string key = lookupKeys[i];
                            if (key != null)
                            {
                                string cached = (string) lookupCache[i].Get(key);
                                rowReplacements[i] = NativeNullableUtility.WrapNull(cached);
                                if (cached == null)
                                {
                                    valuesToFetch[i].Add(key);
                                    responseInHandler = false;
                                }
                            }
                            else
                            {
                                rowReplacements[i] = NativeNullableUtility.WrapNull(null);
                            }
                        }

                        if (responseInHandler)
                        {
                            for (int i = 0; i < lookupDimMap.Count; i++)
                            {
                                object rowReplacement = NativeNullableUtility.UnwrapNull(rowReplacements[i]);
                                if (rowReplacement != null)
                                {
                                    // The replacement overwrites the lookup column itself, which
                                    // is the same column the deferred pass reads its key from
                                    // unless lookupKeyIsInLastColumn is set.
                                    int lookupDimIndex = (int) lookupDimMap[i];
                                    SetValueInCurrentRow(lookupDimIndex, (string) rowReplacement);
                                }
                            }
                        }
                        else
                            rowsWithMissingLookups.Add(pageRelativeRowIndex);
                    }

                    absoluteRowIndex++;
                    pageRelativeRowIndex++;
                }

                // The fetch callback runs for every page, even when nothing is missing, because
                // only its success block writes rows to the loader and moves on. Its result is
                // cast to TaskHandle and registered as an internal task of th.
                th.AddInternalTask(
                    (TaskHandle) fetchLookupValuesCallback.Invoke(valuesToFetch, lookupCache, new DataLayerSuccessBlock(() =>
                        {
                            // Patches only the deferred rows, looking each key up in the cache the
                            // fetch has just filled.
                            for (int k = 0; k < rowsWithMissingLookups.Count; k++)
                            {
                                int r = (int) rowsWithMissingLookups[k];

                                for (int i = 0; i < lookupDimMap.Count; i++)
                                {
                                    int dim = (int) lookupDimMap[i];
                                    string lookupKey;
                                    if (lookupKeyIsInLastColumn)
                                    {
                                        lookupKey = GetString(r, columns.Count - 1);
                                    }
                                    else
                                    {
                                        lookupKey = GetString(r, dim);
                                    }
                                    if (lookupKey == null)
                                        continue;

                                    CPDictionary cache = lookupCache[i];
                                    // Keys the fetch did not resolve are skipped, so the row keeps
                                    // the original key value in that column.
                                    if (cache.ContainsKey(lookupKey))
                                    {
                                        object replacement = cache[lookupKey];
                                        // Number lookup columns take the cached object as a double
                                        // and go to the double buffer; other columns store it as
                                        // an object.
                                        if (columns[dim].Type == DashboardDataType.Number)
                                        {
                                            SetDoubleValue(r, dim, (double) replacement);
                                        }
                                        else
                                        {
                                            SetValue(r, dim, replacement);
                                        }
                                    }
                                }
                            }

                            // Copies each buffered row into loaderRow column by column, then
                            // appends it to the loader.
                            for (int r = 0; r < pageRelativeRowIndex; r++)
                            {
                                for (int c = 0; c < dataColumns.Count; c++)
                                {
                                    object arr = dataColumns[c];
                                    switch (columns[c].Type)
                                    {
                                        case DashboardDataType.Number:
                                            loaderRow.SetNumericValue(c, ((DoubleArrayBackedList) arr).Get(r));
                                            break;
                                        case DashboardDataType.Date:
                                        case DashboardDataType.DateTime:
                                        case DashboardDataType.Time:
                                            DateTime? value = (DateTime?) ((ObjectArrayBackedList) arr).Get(r);
                                            if (!NativeNullableUtility.IsNullDateTime(value))
                                            {
                                                loaderRow.SetDateValue(c, NativeNullableUtility.UnwrapDateTime(value));
                                            }
                                            else
                                            {
                                                loaderRow.SetNullValue(c);
                                            }
                                            break;
                                        case DashboardDataType.String:
                                            object o = NativeNullableUtility.UnwrapNull(((ObjectArrayBackedList) arr).Get(r));
                                            if (o != null)
                                                loaderRow.SetStringValue(c, (string)NativeNullableUtility.UnwrapNull(o));
                                            else
                                            {
                                                loaderRow.SetNullValue(c);
                                            }
                                            break;
                                        default:
                                            // A column of any other type is left unset in
                                            // loaderRow for this row.
                                            continue;
                                    }
                                }

                                // When AppendRow returns false, processing stops: the batch state
                                // is not cleared and no further batch or finish happens.
                                if (!loader.AppendRow(errorHandler))
                                    return;
                            }

                            // Resets the per-batch queues and buffers before recursing. The cache
                            // is kept.
                            rowsWithMissingLookupsCounter += rowsWithMissingLookups.Count;
                            for (int i = 0; i < valuesToFetch.Length; i++)
                                valuesToFetch[i].Clear();
                            rowsWithMissingLookups.Clear();
                            ClearDataColumns();

                            ProcessNextBatch();
                        }), errorHandler));
                // Returning here means the finish path below runs only on a call that starts with
                // every row already consumed.
                return;
            }

            logger.Debug("Finished filling lookups, {} rows in a total of {}", rowsWithMissingLookupsCounter, rowCount);
            // handler runs only if the loader reports a successful finish.
            if (!loader.Finished(false, errorHandler))
                return;
            handler.Invoke();
        }

        /// <summary>
        /// Each buffer is cleared through its own list type, matching how the constructor created
        /// it.
        /// </summary>
        private void ClearDataColumns()
        {
            for (int i = 0; i < dataColumns.Count; i++)
            {
                object obj = dataColumns[i];
                if (obj is DoubleArrayBackedList)
                    ((DoubleArrayBackedList) obj).Clear();
                else
                    ((ObjectArrayBackedList)obj).Clear();
            }
        }
    }
}
