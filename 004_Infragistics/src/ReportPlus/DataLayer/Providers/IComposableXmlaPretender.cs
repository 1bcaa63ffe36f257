using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// A provider that also answers the IXmlaDimensionsAndMeasures queries. These members let the
    /// caller ask what it supports and which fields it owns before data is requested.
    /// </summary>
    public interface IComposableXmlaPretender : IXmlaDimensionsAndMeasures
    {
        /// <summary>
        /// Reports whether or not a filter is supported by the provider or not when asking for a specific field.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dsItem"></param>
        /// <param name="field"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter);
        /// <summary>
        /// Column selection is checked for a data source and item only, with no field argument, so
        /// the answer covers every field of that item.
        /// </summary>
        bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem);
        /// <summary>
        /// Unlike the check below, this one is answered for a single field.
        /// </summary>
        bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field);
        /// <summary>
        /// This check takes no field, so the answer applies to the whole data source item.
        /// </summary>
        bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem);


        /// <summary>
        /// Returns to the caller wether or not this exact cluster or provider is the owner of the field with
        /// the current full name, which can be nested.
        /// </summary>
        /// <returns><c>true</c> if this instance owns the field identified by the qualified field name; otherwise, <c>false</c>.</returns>
        /// <param name="fieldName">Field name.</param>
        bool OwnsField(string fieldName);

        String EntityName { get; }

        /// <summary>
        /// Results arrive through the success or error callback. The returned TaskHandle identifies
        /// the load while it runs.
        /// </summary>
        Api.TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, Infragistics.ReportPlus.DataLayer.DataLayerSuccessBlock handler, Infragistics.ReportPlus.DataLayer.DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Returns to the caller the name of the field that is the id identifying the records in the dataset that were fetched.
        /// </summary>
        /// <returns>The identifier name.</returns>
        Field IdField();

        /// <summary>
        /// Returns to the caller wether or not this pseudo Xmla cluster has a foreign key field within its dataset.
        /// </summary>
        /// <returns>The foreign key.</returns>
        /// <param name="joiningProviderName">Provider name.</param>
        Field ForeignKeyFieldForEntity(string joiningProviderName);

        /// <summary>
        /// Gets the field aggregation info.
        /// Note that a ragg could pretend to be a stag (duplicated rows) for certain fields,
        /// and sometimes can simply allow a complex data spec to request the cluster to return data that would be
        /// aggregatable by group by, by adding additional fields like, in NVPs, the timestamp (to then re-aggregate
        /// in the UI) in order to just pull back the entire temporal result, or timstamp plus uuid so that further
        /// group by operations generate distinct counts.
        /// </summary>
        /// <returns>The field aggregation info.</returns>
        /// <param name="fieldName">Field name.</param>
        FieldAggregationInfo GetFieldAggregationInfo(string fieldName);
        
        /// <summary>
        /// This is the only field name supported in a tuple (for timestamping tuple generation) that is guaranteed to not collide with any other
        /// provider's field names.
        /// Tuples will not be generated for clusters with tstag or ragg field aggregation info.
        /// </summary>
        /// <returns>The unique id field.</returns>
        Field RequiresTupleId(List<Field> leftFieldList);
    }
}
