/*
 * Declares the backend operations, grouped into regions for metadata browsing, credentials, data
 * sources, widget and filter data, and the XMLA editor. Almost every method is asynchronous and
 * takes the request context. GetOAuthAuthorizationUrl and GetProviderMetadata take no request
 * context, and GetDeletionDependencies is synchronous.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System.Collections.Generic;
using System.Threading.Tasks;
using PropertyDescriptor = Infragistics.ReportPlus.DataLayer.Api.PropertyDescriptor;

namespace Infragistics.Reveal
{
  public interface IRevealBackend
  {
    Task<IEnumerable<DataSourceItemInfo>> GetDataSourceItemsAvailableForSelection(IRequestContext requestContext);

    /// <summary>
    /// The credentials are referenced by id rather than passed in directly.
    /// </summary>
    Task VerifyConnection(BaseDataSource dataSource, string credentialsId, IRequestContext requestContext);

    #region Metadata Browser
    Task<DataSourceInfo> GetDataSourceInfo(string dataSourceId, IRequestContext requestContext);

    Task<MetadataItem> GetRoot(string dataSourceId, IRequestContext requestContext);

    /// <summary>
    /// There are two overloads: one takes the data source id, the parent item and a refresh flag,
    /// and the other takes a single request object.
    /// </summary>
    Task<List<MetadataItem>> GetChildren(string dataSourceId, MetadataItem parent, bool forceRefresh, IRequestContext requestContext);
    
    Task<List<MetadataItem>> GetChildren(MetadataProviderChildrenRequest request, IRequestContext requestContext);
    
    /// <summary>
    /// The first overload takes the data source id and item, and the second takes a request object.
    /// </summary>
    Task<List<PropertyDescriptor>> GetMetadataParameters(string dataSourceId, BaseDataSourceItem dataSourceItem, IRequestContext requestContext);
    
    Task<List<PropertyDescriptor>> GetMetadataParameters(MetadataProviderParametersRequest request, IRequestContext requestContext);
    
    Task<List<ValueDescriptor>> GetParameterValues(MetadataProviderParameterValuesRequest request, IRequestContext requestContext);
    
    Task<ProviderMetadata> GetProviderMetadata(string providerKey);

    /// <summary>
    /// Takes a full data source and a credentials id, unlike the id-based methods above, and
    /// returns metadata items for the given parameter name.
    /// </summary>
    Task<List<MetadataItem>> GetAdditionalMetadata(BaseDataSource dataSource, string credentialsId, string parameterName, IRequestContext requestContext);
    #endregion

    #region Credentials
    /// <summary>
    /// Has the same parameters as ICredentialsManager.CreateOAuthCredentials and returns a string.
    /// </summary>
    Task<string> SaveOAuthCredentials(string providerKey, string finalUrl, string redirectUri, IRequestContext requestContext);

    Task<string> GetOAuthAuthorizationUrl(string providerKey, string redirectUri);

    Task<string> SaveCredentials(Credential credentials, IRequestContext requestContext);

    Task<LabelIdentifierPair> GetCredentialsInfo(string credentialsId, IRequestContext requestContext);

    /// <summary>
    /// Returns only label and identifier pairs, never Credential objects.
    /// </summary>
    Task<List<LabelIdentifierPair>> QueryCredentials(CredentialsFilter credentialsFilter, IRequestContext requestContext);
    #endregion

    #region Data Sources
    Task<string> AddDataSource(BaseDataSource baseDataSource, IRequestContext requestContext);

    Task AssociateCredentials(string credentialsId, string dataSourceId, IRequestContext requestContext);

    Task<IEnumerable<DataSourceInfo>> GetDataSourcesAvailableForSelection(IRequestContext requestContext);
    #endregion

    #region Client Data (widgets, global filters and field values)
    /// <summary>
    /// Each client data method takes one request object plus the request context; results come back
    /// as a widget, fields, a data table, values or global filter values.
    /// </summary>
    Task<Widget> CreateWidget(CreateWidgetRequest request, IRequestContext requestContext);

    Task<List<Field>> GetSchema(ProviderSchemaRequest request, IRequestContext requestContext);

    Task<IDataTableResult> GetDataForWidget(WidgetDataRequest request, IRequestContext requestContext);

    Task<ValuesResult> GetWidgetFieldValues(WidgetFieldDataRequest request, IRequestContext requestContext);

    Task<ValuesResult> GetQuickFilterData(QuickFilterDataRequest request, IRequestContext requestContext);
    
    Task<GlobalFilterValuesResult> GetGlobalFilterData(GlobalFilterDataRequest request, IRequestContext requestContext);
    #endregion

    #region Xmla Editor
    /// <summary>
    /// GetCubeInfo and GetDimensions take the base XMLA editor request, while the other XMLA
    /// methods take their own request types.
    /// </summary>
    Task<XmlaCubeInfo> GetCubeInfo(BaseXmlaEditorRequest dRequest, IRequestContext requestContext);
    
    Task<List<XmlaDimension>> GetDimensions(BaseXmlaEditorRequest request, IRequestContext requestContext);
    
    Task<List<XmlaMeasure>> GetMeasures(XmlaEditorMeasuresRequest request, IRequestContext requestContext);
    
    Task<List<XmlaHierarchyLevel>> GetXmlaHierarchyLevels(XmlaEditorHierarchyLevelsRequest request, IRequestContext requestContext);
    
    Task<List<XmlaHierarchy>> GetXmlaHierarchies(XmlaEditorHierarchiesRequest request, IRequestContext requestContext);
    
    Task<List<XmlaSet>> GetXmlaSets(XmlaEditorSetsRequest request, IRequestContext requestContext); 
    
    /// <summary>
    /// Search results come back as a string-keyed dictionary of untyped values rather than as typed
    /// Xmla objects.
    /// </summary>
    Task<Dictionary<string, object>> SearchXmlaDimensionElements(XmlaEditorSearchRequest request, IRequestContext requestContext);
    
    Task<List<XmlaDimensionElement>> GetXmlaDimensionElementPath(XmlaEditorElementPathRequest request, IRequestContext requestContext);
    #endregion

    /// <summary>
    /// The only synchronous member; it takes no request context and returns untyped objects for a
    /// name and element type within a widget.
    /// </summary>
    List<object> GetDeletionDependencies(Widget widget, string name, DashboardElementType type);
  }
}
