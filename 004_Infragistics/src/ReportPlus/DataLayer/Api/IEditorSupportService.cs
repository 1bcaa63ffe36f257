namespace Infragistics.ReportPlus.DataLayer.Api
{
    using Infragistics;
    using Infragistics.ReportPlus;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Api.Dataset;
    using Infragistics.ReportPlus.DataLayer.Engine;
    using Infragistics.ReportPlus.DashboardModel;
    using System.Collections.Generic;

    /// <summary>
    /// Data Layer's contract for Provider Editor support services
    /// </summary>
    public interface IEditorSupportService : IDataLayerService, IXmlaEditorSupport
    {
        /// <summary>
        /// Determines wether or not the specified data source item support the specification of URL binding (not referenced to a data source file).
        /// </summary>
        /// <param name="ds">Data source</param>
        /// <param name="dsItem">Data source item</param>
        /// <returns>TRUE/FALSE</returns>
        bool SupportsUrlBinding(BaseDataSource ds, BaseDataSourceItem dsItem);

        /// <summary>
        /// Gets the default expression to use for URL binding, if the data source item supports it (otherwise null).
        /// </summary>
        /// <param name="ds">Data source</param>
        /// <param name="dsItem">Data source item</param>
        /// <returns></returns>
        string GetDefaultUrlBindingExpression(BaseDataSource ds, BaseDataSourceItem dsItem);

        /// <summary>
        /// Verifies a connection
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Provider-specific verification request</param>
        /// <param name="handler">Handler for successful verification</param>
        /// <param name="errorHandler">Handler for errors while verifying the connection</param>
        /// <returns>TaskHandle</returns>
        TaskHandle VerifyConnection(IDataLayerContext context,
                                    ProviderVerifyConnectionRequest request,
                                    DataLayerSuccessBlock handler,
                                    DataLayerErrorBlock errorHandler);


        /// <summary>
        /// Gets the schema of the data source, such as the columns and their data types
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Provider-specific schema request</param>
        /// <param name="handler">Handler for successful retrieval of data schema</param>
        /// <param name="errorHandler">Handler for errors while retrieving the data schema</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetSchema(IDataLayerContext context,
                                  ProviderSchemaRequest request,
                                  DataLayerFieldsSuccessBlock handler,
                                  DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Gets the parameters of the data source and their descriptions.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Data source parameters request</param>
        /// <param name="handler">Handler for successful retrieval of data source parameters</param>
        /// <param name="errorHandler">Handler for errors while retrieving data source parameters</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetParameters(IDataLayerContext context,
                                 MetadataProviderParametersRequest request,
                                 DataLayerPropertyDescriptorListSuccessBlock handler,
                                 DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the values for the data source parameters
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Data source request</param>
        /// <param name="successHandler">Handler for successful completion of request</param>
        /// <param name="errorHandler">Handler for error events</param>
        TaskHandle GetParameterValues(IDataLayerContext context,
                                  MetadataProviderParameterValuesRequest request,
                                  DataLayerValueDescriptorListSuccessBlock successHandler,
                                  DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the query for the specified data source item and data spec
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="userContext">User context</param>
        /// <param name="ds">Data source</param>
        /// <param name="dsItem">Data source item</param>
        /// <param name="dataSpec">Data spec</param>
        /// <param name="handler">Handler for successful retrieval of the query</param>
        /// <param name="errorHandler">Handler for errors while retrieving the query</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetQuery(IDataLayerContext context,
                            IDataLayerUserContext userContext,
                            BaseDataSource ds,
                            BaseDataSourceItem dsItem,
                            DataSpec dataSpec,
                            DataLayerQuerySuccessBlock handler,
                            DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Returns the values for a quick filter field in a widget.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Quick filter request</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error handler</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetWidgetFieldValues(IDataLayerContext context, WidgetFieldDataRequest request,
                                    DataLayerQuickFilterSuccessBlock handler,
                                    DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Builds a new widget definition from a tabular data spec. The request context and data
        /// source item are passed twice: once as stored, and once with replacements applied, so the
        /// widget can keep the stored item while the data is fetched with the replaced values. The
        /// expiration is an integer passed through to the request; its unit is not fixed by this
        /// contract. The handler receives the new widget and the error handler receives any
        /// failure; the returned TaskHandle refers to the background task. This overload takes the
        /// pieces directly, while the next overload takes them bundled as CreateWidgetRequest
        /// pairs.
        /// </summary>
        TaskHandle CreateWidget(IDataLayerContext context, RequestContext requestContext, BaseDataSourceItem dsItem,
                    RequestContext requestContextWithReplacements, BaseDataSourceItem dsItemWithReplacements, TabularDataSpec dataSpec,
                    int expiration, DataLayerNewWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler);


        /// <summary>
        /// Returns the definition of a widget based on the data provider parameters
        /// </summary>
        /// <param name="context"></param>
        /// <param name="request"></param>
        /// <param name="requestWithReplacements"></param>
        /// <param name="handler"></param>
        /// <param name="errorHandler"></param>
        TaskHandle CreateWidget(IDataLayerContext context, CreateWidgetRequest request, CreateWidgetRequest requestWithReplacements, DataLayerNewWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Returns a string used to populate the editor with a given internal expression string
        /// </summary>
        /// <param name="expression">Input expression</param>
        /// <param name="currentField">The field being edited</param>
        /// <param name="fields">The fields of the cube</param>
        /// <param name="variables">The variables of the cube</param>
        /// <param name="availableFunctions">List of available functions</param>
        /// <param name="resultBlock">Handler for successful result</param>
        /// <param name="errorBlock">Handler for unexpected errors</param>
        void GetEditorExpressionInfo(string expression, Field currentField, CPList fields, CPList variables, List<string> availableFunctions, DataLayerObjectSuccessBlock resultBlock, DataLayerErrorBlock errorBlock);

        /// <summary>
        /// Returns an editor expression (one that has field IDs with full field names) using internal field IDs to create the rendered expression
        /// </summary>
        /// <param name="internalExpression">Internal expression to convert to editor expression</param>
        /// <param name="fields">Fields to use when creating editor expression</param>
        /// <returns>editor expression</returns>
        string GetEditorExpression(string internalExpression, CPList fields);

        /// <summary>
        /// Returns the null or native datatype of a cube expression after evaluating it
        /// </summary>
        /// <param name="expression">Input expression</param>
        /// <param name="currentField">Field being edited</param>
        /// <param name="fieldList">List of fields available</param>
        /// <param name="globalVariablesList">List of global variables</param>
        /// <param name="availableFunctions">List of available functions</param>
        /// <param name="handler">Success handler</param>
        /// <param name="errorHandler">Error handler</param>
        void GetExpressionResultType(string expression, Field currentField, CPList fieldList, CPList globalVariablesList, List<string> availableFunctions, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Returns the null or native datatype of a cube expression after evaluating it
        /// </summary>
        /// <param name="expression">Input expression</param>
        /// <param name="fieldList">List of fields available</param>
        /// <param name="globalVariablesList">List of global variables</param>
        /// <param name="availableFunctions">List of available functions</param>
        /// <param name="handler">Success handler</param>
        /// <param name="errorHandler">Error handler</param>
        void GetExpressionResultType(string expression, CPList fieldList, CPList globalVariablesList, List<string> availableFunctions, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Validate the cube expression
        /// </summary>
        /// <param name="expression">Input expression</param>
        /// <returns>ReportPlusError if expression is not valid otherwise returns null</returns>
        ReportPlusError ValidateExpression(string expression);

        /// <summary>
        /// Returns a list of functions
        /// </summary>
        /// <returns></returns>
        CPList GetExpressionFunctions();

        /// <summary>
        /// Get a list of available fields to create the item from the provided information and parameter values.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Data source request</param>
        /// <param name="handler">Handler for the retrieved metadata items</param>
        /// <param name="errorHandler">Handler for errors while retrieving the metadata items</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request,
                DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the natively supported fields from the data model without a virtual cube.
        /// The list of fields should contain group set fields to allow initial grouping for a collection of fields.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Data source request</param>
        /// <param name="handler">Handler for successful retrieval of fields</param>
        /// <param name="errorHandler">Handler for errors while retrieving the fields</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetDataModelMeasures(IDataLayerContext context,
                                        ProviderSchemaRequest request,
                                        DataLayerFieldsSuccessBlock handler,
                                        DataLayerErrorBlock errorHandler);
    }
}
