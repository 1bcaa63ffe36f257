/*
 * Collects rows that a provider writes into an IDataLoader and turns them into per-column lists
 * exposed as a QueryResult. The same area also holds a row that redirects field positions to an
 * inner row, a loader that drops every row, and a base provider that stubs the XMLA metadata and
 * data calls. In the adapters, Prepare must run first: it builds one list per schema column, works
 * out a row limit, and asks the subclass for the row the provider fills. Each AppendRow then
 * copies that row's current values into the lists through the subclass's ObjectValue and
 * DoubleValue.
 */
using System;
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.Csv;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Subclasses decide which row object the provider writes into and how value i is read back
    /// from it; the base class owns the column lists and the row limit.
    /// </summary>
    public abstract class LoaderToQueryResultAdapterBase : IDataLoader
    {
        /// <summary>
        /// Read only for columns whose schema type is Number, since those get a
        /// DoubleArrayBackedList in Prepare.
        /// </summary>
        internal abstract double DoubleValue(int index);

        /// <summary>
        /// Read for every non-Number column, which is stored in an ObjectArrayBackedList.
        /// </summary>
        internal abstract object ObjectValue(int index);

        /// <summary>
        /// Called as the last step of Prepare, after the columns and Schema are set, so the
        /// subclass can size its row from the schema.
        /// </summary>
        internal abstract IDataRow DoPrepare(List<TableSchemaColumn> schema);


        private readonly DatasetStorageParams storageParams;
        private IDataRow row;
        private List<object> columns;
        private int currentIndex;
        /// <summary>
        /// Maximum number of rows kept; 0 means no limit, because AppendRow checks only when it is
        /// positive.
        /// </summary>
        private long rowsLimit;

        public LoaderToQueryResultAdapterBase(DatasetStorageParams dsp)
        {
            storageParams = dsp;
        }

        public object QueryResult
        {
            get
            {
                // Built on each get from the current column lists, so it is only meaningful after
                // Prepare has created them.
                return new QueryResult(columns, false);
            }
        }

        public bool AppendRow(Infragistics.ReportPlus.DataLayer.DataLayerErrorBlock errorHandler)
        {
            // The counter is raised before the limit check, so the refused call is still counted.
            // With rowsLimit 250, the 251st call reports the error, returns false, and leaves
            // GetRowCount at 251.
            currentIndex++;

            if (rowsLimit > 0 && currentIndex > rowsLimit)
            {
                errorHandler(new ReportPlusError(
                               ReportPlusErrorCode.DataSizeLimitReached_PivotCellCount,
                               "Exceeded limit of in memory cells for a pivot table.", null));
                return false;
            }

            // Every column receives exactly one value per accepted row, which keeps all lists the
            // same length; the list type chosen in Prepare decides which accessor is read.
            for (int i = 0; i < columns.Count; i++)
            {
                object column = columns[i];

                if (column is ObjectArrayBackedList)
                {
                    ((ObjectArrayBackedList)column).Add(ObjectValue(i));
                }
                else
                {
                    ((DoubleArrayBackedList)column).Add(DoubleValue(i));
                }
            }

            return true;
        }

        public IDataLoader CreateSecondaryLoader()
        {
            // Callers can test SupportsSecondaryLoaders, which returns false, before reaching
            // this.
            throw new Exception("Not supported");
        }

        public bool Finished(bool moreRows, Infragistics.ReportPlus.DataLayer.DataLayerErrorBlock errorHandler)
        {
            // Values are stored as each row is appended, so there is nothing left to complete
            // here.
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

        public int GetRowCount()
        {
            // Counts AppendRow calls, including one refused by the row limit.
            return currentIndex;
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
            throw new Exception("Not supported");
        }

        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, Infragistics.ReportPlus.DataLayer.DataLayerErrorBlock errorHandler)
        {
            // A new list is created for each column, so calling Prepare again discards the rows
            // collected so far.
            columns = new List<object>();

            for (int i = 0; i < schema.Count; i++)
            {
                var type = schema[i].Type;

                if (type == DashboardDataType.Number)
                {
                    columns.Add(new DoubleArrayBackedList());
                }
                else
                {
                    columns.Add(new ObjectArrayBackedList());
                }
            }

            this.Schema = schema;

            // the max in mem cells setting is number of cells, need to convert to number of rows
            int columnsCount = columns.Count;

            long? maxInMemoryCells = storageParams.MaxInMemoryCells;

            if (columnsCount > 0)
            {
                // The setting counts cells, so it is divided by the column count with integer
                // division. For example, 1,000,000 cells over 4 columns gives 250,000 rows, and 10
                // cells over 3 columns gives 3. A null setting unwraps to 0, meaning unlimited.
                // With an empty schema, rowsLimit keeps its earlier value.
                rowsLimit = NativeNullableUtility.UnwrapLong(maxInMemoryCells, 0L) / columnsCount;
            }

            row = DoPrepare(schema);

            return row;
        }

        public IDataRow PreparedRow
        {
            get
            {
                return row;
            }
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        /**
         *  Lifted from DataLoaderAdapterBase
         */
        public List<TableSchemaColumn> Schema { get; private set; }
    }


    /// <summary>
    /// Serves as its own row. The setters write into two parallel lists, objects and doubles, with
    /// one slot per column, and AppendRow in the base class reads them back by index.
    /// </summary>
    public class LoaderToQueryResultAdapter : LoaderToQueryResultAdapterBase, IDataRow
    {
        public LoaderToQueryResultAdapter(DatasetStorageParams dsp) : base(dsp)
        {

        }

        internal override object ObjectValue(int index)
        {
            // Numeric setters write only the double list, so a Number column's value is read
            // through DoubleValue; every other column is read from the object list.
            return rowObjectValues.Get(index);
        }

        internal override double DoubleValue(int index)
        {
            return rowDoubleValues.Get(index);
        }

        internal override IDataRow DoPrepare(List<TableSchemaColumn> schema)
        {
            // Creates one slot per column so that the setters' Set(i) calls have a position to
            // write to.
            for (int i = 0; i < schema.Count; i++)
            {
                rowObjectValues.Add(NativeDataLayerUtility.WrapNull(null));
                rowDoubleValues.Add(Double.NaN);
            }

            return this;
        }

        private ObjectArrayBackedList rowObjectValues = new ObjectArrayBackedList();
        private DoubleArrayBackedList rowDoubleValues = new DoubleArrayBackedList();

        public int FieldCount
        {
            get { return rowObjectValues.GetSize(); }
        }

        /// <summary>
        /// Resets every slot to a wrapped null and NaN, so a field left unset for the next row
        /// reads as missing rather than keeping the previous row's value.
        /// </summary>
        public void Clear()
        {
            int fieldCount = FieldCount;

            for (int i = 0; i < fieldCount; i++)
            {
                rowObjectValues.Set(i, NativeDataLayerUtility.WrapNull(null));
                rowDoubleValues.Set(i, Double.NaN);
            }
        }

        public object GetObjectValue(int index)
        {
            // Stored values are read by the base class through ObjectValue and DoubleValue, not
            // through this accessor.
            return null;
        }

        public double GetNumericValue(int index)
        {
            return 0.0d;
        }

        /// <summary>
        /// Dates share the object list with strings and nulls.
        /// </summary>
        public void SetDateValue(int field, DateTime value)
        {
            SetObject(field, value);
        }

        private void SetObject(int field, object value)
        {
            rowObjectValues.Set(field, value);
        }

        public void SetNullValue(int field)
        {
            SetObject(field, NativeDataLayerUtility.WrapNull(null));
        }

        public void SetNumericValue(int field, double value)
        {
            rowDoubleValues.Set(field, value);
        }

        public void SetStringValue(int field, string value)
        {
            SetObject(field, value);
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {

        }
    }

    /**
     * Used for CSVs and external datasets, notice that this uses the CSV projection logic
     */
    public class LoaderToQueryResultAdapterForCSV : LoaderToQueryResultAdapterBase
    {
        /// <summary>
        /// Used with the CSV row projection: the provider writes into the row created by CsvParser,
        /// and AppendRow copies that row's values out by index.
        /// </summary>
        public LoaderToQueryResultAdapterForCSV(DatasetStorageParams dsp) : base(dsp) {}

        internal override object ObjectValue(int index)
        {
            return dataRow.GetObjectValue(index);
        }

        internal override double DoubleValue(int index)
        {
            return dataRow.GetNumericValue(index);
        }

        internal override IDataRow DoPrepare(List<TableSchemaColumn> schema)
        {
            // The row is rebuilt from the schema on each Prepare and kept for the ObjectValue and
            // DoubleValue reads.
            dataRow = CsvParser.DataRowForCsvLoaders(schema);

            return dataRow;
        }

        private IDataRow dataRow;
    }

    /// <summary>
    /// Redirects each field position the caller writes to a position in InnerRow through
    /// Index2Index. A non-negative entry is the target index. A negative entry keeps the value in
    /// UnmappedValues under FieldNames[field]. For example, with mapping [0, -1, 1] and names [a,
    /// b, c], field 1 is stored under "b", and field 2 writes inner field 1.
    /// </summary>
    public class MappingDataRow : IDataRow
    {
        public MappingDataRow(List<String> fieldNames, IDataRow loaderRow, CPList mapping)
        {
            this.FieldNames = fieldNames;
            this.InnerRow = loaderRow;
            this.Index2Index = mapping;
            this.UnmappedValues = new CPDictionary();
        }

        private CPList Index2Index { get; set; }
        private List<String> FieldNames { get; set; }
        public IDataRow InnerRow { get; private set; }
        public CPDictionary UnmappedValues { get; set; }

        /// <summary>
        /// Entries in Index2Index are unboxed as int, so the list must hold ints. FieldNames is
        /// read only when an entry is negative.
        /// </summary>
        private int HandleUnmapped(int field, Object value)
        {
            int Index2IndexValue = ((int)Index2Index[field]);
            if (Index2IndexValue >= 0)
            {
                return Index2IndexValue;
            }
            else
            {
                UnmappedValues[FieldNames[field]] = NativeNullableUtility.WrapNull(value);
                return -1;
            }
        }

        public void SetStringValue(int field, String value)
        {
            int f = HandleUnmapped(field, value);
            if (f > -1)
            {
                InnerRow.SetStringValue(f, value);
            }
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {

        }

        public void SetNullValue(int field)
        {
            int f = HandleUnmapped(field, null);
            if (f > -1)
            {
                InnerRow.SetNullValue(f);
            }
        }

        public void SetNumericValue(int field, double value)
        {
            int f = HandleUnmapped(field, value);
            if (f > -1)
            {
                InnerRow.SetNumericValue(f, value);
            }
        }

        public void SetDateValue(int field, DateTime value)
        {
            int f = HandleUnmapped(field, value);
            if (f > -1)
            {
                InnerRow.SetDateValue(f, value);
            }
        }

        /// <summary>
        /// Clears both the unmapped values and the inner row, so the next row starts empty.
        /// </summary>
        public void Clear()
        {
            UnmappedValues.Clear();
            InnerRow.Clear();
        }

        /// <summary>
        /// This is the caller's field count, meaning the number of mapping entries, not the inner
        /// row's count.
        /// </summary>
        public int FieldCount
        {
            get { return Index2Index.Count; }
        }

        public List<TableSchemaColumn> Schema
        {
            get { return null; }
        }

        /// <summary>
        /// Uses the same routing as the setters, so a value written to an unmapped field is read
        /// back from UnmappedValues.
        /// </summary>
        public object GetObjectValue(int field)
        {
            int f = (int)Index2Index[field];
            if (f < 0)
            {
                return UnmappedValues.Get(FieldNames[field]);
            }
            else
            {
                return InnerRow.GetObjectValue(f);
            }
        }

        public double GetNumericValue(int field)
        {
            return 0.00d;
        }
    }

    /// <summary>
    /// A loader that accepts a schema and gives out a NullDataRow but keeps no data. PreparedRow
    /// stays null until Prepare is called.
    /// </summary>
    public class NullDataLoader : IDataLoader
    {
        public NullDataLoader()
        {
        }

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            // Returns false for every row, the same value the adapters above return when they
            // refuse a row.
            return false;
        }

        public IDataLoader CreateSecondaryLoader()
        {
            return null;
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

        public int GetRowCount()
        {
            return 0;
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {

        }

        public IDataRow Prepare(List<TableSchemaColumn> columns, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            row = new NullDataRow(columns);

            return row;
        }

        public IDataRow PreparedRow
        {
            get { return row; }
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        private NullDataRow row;
    }

    /*
     * This exists to allow for XMLA pretender providers to have some required functionality while not getting all the other garbage from MQI impls
     */
    public abstract class MoreBasicXmlaPretenderProvider : BaseDataProvider, Infragistics.ReportPlus.DataLayer.IXmlaDataServicePretender, IXmlaDimensionsAndMeasures
    {
        private readonly IMetadataProvider metadataProvider;

        /// <summary>
        /// The metadata provider is supplied by the subclass, and XmlaDataServiceAdapter returns
        /// this instance, so the XMLA dimension and measure calls land on this class.
        /// </summary>
        public MoreBasicXmlaPretenderProvider(string providerKey, IMetadataProvider metadataProvider) : base(providerKey)
        {
            this.metadataProvider = metadataProvider;
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return this.metadataProvider;
        }

        /// <summary>
        /// The error handler runs before the method returns, and the returned TaskHandle has no
        /// work behind it.
        /// </summary>
        public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Not implemented"));

            return new TaskHandle();
        }

        public IXmlaDimensionsAndMeasures XmlaDataServiceAdapter()
        {
            return this;
        }

        public virtual FieldAggregationInfo GetFieldAggregationInfo(BaseDataSourceItem dsi, string valueFieldName)
        {
            return null;
        }

        /// <summary>
        /// There is nothing to set up here, so the handler runs at once; subclasses can override
        /// this.
        /// </summary>
        public virtual TaskHandle InitializeDataSpec(IDataLayerContext context, RequestContext requestContext, XmlaDataSpec xmlaSpec, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler();
            return new TaskHandle();
        }

        public virtual List<Field> RequiresId(ProviderDataRequest request)
        {
            return null;
        }

        /// <summary>
        /// Always answers with the shared dummy cube info, synchronously.
        /// </summary>
        public TaskHandle GetCubeInfo(IDataLayerContext dataLayerContext, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler)
        {
            handler(XmlaCubeInfo.DummyCubeInfo);
            return new TaskHandle();
        }

        /// <summary>
        /// This and the next two listing methods answer synchronously with empty lists unless a
        /// subclass overrides them.
        /// </summary>
        public virtual TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(new System.Collections.Generic.List<XmlaHierarchyLevel>());
            return new TaskHandle();
        }

        public virtual TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, bool skipCache, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(new System.Collections.Generic.List<XmlaMeasureGroup>());
            return new TaskHandle();
        }

        public virtual TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, bool skipCache, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(new System.Collections.Generic.List<XmlaSet>());
            return new TaskHandle();
        }

        /// <summary>
        /// Subclasses must supply the tabular data spec and the dimension, hierarchy, search and
        /// measure queries.
        /// </summary>
        public abstract TaskHandle ToTabularDataSpec(IDataLayerContext context, WidgetDataRequest request, bool pivotTableSourceDataRequest, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        public abstract TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler);
        public abstract TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler);
        public abstract TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        public abstract TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// This and the next three data calls report "Not implemented" through the error handler
        /// before returning.
        /// </summary>
        public TaskHandle GetData(IDataLayerContext context, XmlaDataServiceDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));

            return new TaskHandle();
        }

        public TaskHandle GetFieldData(IDataLayerContext context, XmlaDataServiceFieldDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));

            return new TaskHandle();
        }

        public TaskHandle GetGlobalFilterData(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));

            return new TaskHandle();
        }

        public TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, bool skipCache, DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));

            return new TaskHandle();
        }

        /// <summary>
        /// Holds no cache, so the handler is invoked immediately.
        /// </summary>
        public void ClearCache(DataLayerSuccessBlock handler)
        {
            handler.Invoke();
        }
    }
}
