/*
 * Defines the request objects the data layer hands to data providers: schema, data, field-value,
 * resource, resource-info, connection-verification, JSON-node and XMLA requests, plus custom-query
 * holders. Most derive from ProviderBaseRequest. It holds a RequestContext, and the context's data
 * source list is the only part it serializes, under the camelCase key "dataSources".
 * ProviderBaseDataRequest adds the widget id, data source, item and paging arguments on top of
 * that. ProviderVerifyConnectionRequest stands apart from that hierarchy. It converts between a
 * camelCase wire form and capitalized keys by renaming keys inside the caller's dictionary, and it
 * rebuilds authentication info from account fields that a caller-supplied function can encrypt and
 * decrypt.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Base for requests that carry a RequestContext. The context is either passed in directly or,
    /// when deserialized, built only from a "dataSources" entry.
    /// </summary>
    public abstract class ProviderBaseRequest : BaseDataLayerRequest
    {
        public RequestContext RequestContext { get; private set; }

        // ** CONSTRUCTORS **
        public ProviderBaseRequest(RequestContext ctx, RequestCacheSettings cacheConfig) : base(cacheConfig)
        {
            this.RequestContext = ctx;
        }

        /// <summary>
        /// Only the data source list is restored. RequestContext's constructor reads the key
        /// "DataSources", so the value is rewrapped in a new dictionary under that capitalized key.
        /// Without a "dataSources" entry, RequestContext remains null.
        /// </summary>
        public ProviderBaseRequest(Dictionary<string, object> json) : base(json)
        {
            string reqDataSourcesKey = "dataSources";
            if (json.ContainsKey(reqDataSourcesKey))
            {
                // ... we need to assign the json object like it's the correct one for RequestContext constructor (with capital letters)
                object reqDataSourcesValue = json[reqDataSourcesKey];
                Dictionary<string, object> reqContextCapitalLetter = new Dictionary<string, object>();
                reqContextCapitalLetter["DataSources"] = reqDataSourcesValue;
                this.RequestContext = new RequestContext(reqContextCapitalLetter);
            }
        }

        // ** OVERRIDE METHODS **
        public override Dictionary<string, object> ToJson()
        {
            var map = new Dictionary<string, object>();

            // Mirrors the JSON constructor: the whole context is serialized but only its
            // "DataSources" value is kept, under the lowercase key, so a round trip restores just
            // the data sources. A null context or null list yields an empty map.
            if (RequestContext != null && RequestContext.DataSources != null)
            {
                map["dataSources"] = RequestContext.ToJson()["DataSources"];
            }
            return map;
        }

        public override BaseRequestContext GetBaseRequestContext()
        {
            return RequestContext;
        }
    }

    //     ================================================================

    public abstract class ProviderBaseDataRequest : ProviderBaseRequest
    {
        // Arguments that the client fills in
        public BaseDataSource DataSource { get; private set; }
        public BaseDataSourceItem DataSourceItem { get; private set; }
        public string WidgetId { get; private set; }
        /// <summary>
        /// These limits are settable after construction; the constructor leaves them null.
        /// </summary>
        public int? MaxRows { get; set; }
        public int? PagingStartIndex { get; set; }
        public int? PagingPageSize { get; set; }

        public ProviderBaseDataRequest(
            RequestContext ctx,
            string widgetIdentifier,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig) : base(ctx, cacheConfig)
        {
            this.DataSource = ds;
            this.DataSourceItem = dsItem;
            this.WidgetId = widgetIdentifier;
        }

        public override BaseDataSource GetResourceOrMainDataSource()
        {
            // Resolves through DashboardModelUtils using this request's item and the context's
            // data source list. RequestContext must be non-null here because its DataSources
            // property is read directly.
            return DashboardModelUtils.GetResourceOrMainDataSource(DataSourceItem, RequestContext.DataSources);
        }

    }

    public class ProviderResourceRequest : ProviderBaseDataRequest
    {
        /// <summary>
        /// Not set by the constructor; callers assign it after creation.
        /// </summary>
        public WidgetResourceRequest OriginalRequest { get; set; }
        public ProviderResourceRequest(
            RequestContext ctx,
            string widgetId,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig) : base(ctx, widgetId, ds, dsItem, cacheConfig)
        {
        }
    }

    //     ================================================================

    public class ProviderResourceInfoRequest : BaseDataLayerRequest
    {
        // Arguments that the client fills in
        public DataLocation Location { get; private set; }

        public ResourceInfoRequestContext Context { get; private set; }

        public ProviderResourceInfoRequest(
            DataLocation dataLocation,
            RequestCacheSettings cacheConfig) : base(cacheConfig)
        {
            // Each instance gets its own new, empty ResourceInfoRequestContext; nothing is taken
            // from a caller's context.
            this.Context = new ResourceInfoRequestContext();
            this.Location = dataLocation;
        }

        /// <summary>
        /// Overload that always uses skip-cache settings, so the resource info is never served from
        /// the cache.
        /// </summary>
        public ProviderResourceInfoRequest(
            DataLocation dataLocation) : base(RequestCacheSettings.CreateSkipCacheSettings())
        {
            this.Context = new ResourceInfoRequestContext();
            this.Location = dataLocation;
        }

        public override BaseDataSource GetResourceOrMainDataSource()
        {
            // Returns the location's data source, or null when no location was given.
            if (Location != null)
            {
                return Location.DataSource;
            }
            return null;
        }

        public override BaseRequestContext GetBaseRequestContext()
        {
            return Context;
        }

        public override Dictionary<string, object> ToJson()
        {
            // This request has no JSON form; ToJson yields null rather than an empty map, so
            // anything serializing it has to handle null.
            return null;
        }
    }

    //     ================================================================

    public class ProviderDataRequest : ProviderBaseDataRequest
    {
        public List<Field> SelectedFields { get; set; }
        public List<Field> Filters { get; set; }
        /// <summary>
        /// CacheKey and Summarization are not set by the constructor and stay null until assigned.
        /// </summary>
        public string CacheKey { get; set; }
        public SummarizationSpec Summarization { get; set; }

        // Constructors
        public ProviderDataRequest(
            RequestContext ctx, string widgetId,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig,
            List<Field> selectedFieldList,
            List<Field> filterList) : base(ctx, widgetId, ds, dsItem, cacheConfig)
        {

            this.SelectedFields = selectedFieldList;
            this.Filters = filterList;
        }
    }

    //     ================================================================

    public class ProviderSchemaRequest : ProviderBaseRequest, IJSONDeserializable
    {
        // Arguments that the client fills in
        public BaseDataSourceItem DataSourceItem { get; set; }

        public ProviderSchemaRequest(
            RequestContext ctx,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig) : base(ctx, cacheConfig)
        {
            this.DataSourceItem = dsItem;
        }
        /// <summary>
        /// The base JSON constructor restores the data sources first. The item is then read from
        /// "dataSourceItem", whose value must be a Dictionary&lt;string, object&gt; or the cast
        /// throws InvalidCastException.
        /// </summary>
        public ProviderSchemaRequest(Dictionary<string, object> json) : base(json)
        {
            string dsItemKey = "dataSourceItem";
            if (json.ContainsKey(dsItemKey))
            {
                DataSourceItem = BaseDataSourceItem.FromJson((Dictionary<string, object>)json[dsItemKey]);
            }
        }

        public override Dictionary<string, object> ToJson()
        {
            // Starts from the base map so "dataSources" and "dataSourceItem" sit side by side, the
            // same keys the JSON constructor reads.
            Dictionary<string, object> map = base.ToJson();

            if (DataSourceItem != null)
            {
                map["dataSourceItem"] = DataSourceItem.ToJson();
            }

            return map;
        }
        public List<BaseDataSource> DataSources
        {
            get
            {
                // Reads through RequestContext, which must be set; a request deserialized without
                // "dataSources" has none.
                return this.RequestContext.DataSources;
            }
        }

        public static ProviderSchemaRequest Create(
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            BaseRequestContext requestContext,
            bool skipCache)
        {
            // The collection initializer calls Add on the DataSources list that RequestContext's
            // constructor creates, so ds is added to that existing list. CopyFromContext then
            // copies from the caller's context into the new one.
            var newRequestContext = new RequestContext { DataSources = { ds } };
            newRequestContext.CopyFromContext(requestContext);
            RequestCacheSettings cacheSettings;
            // With skipCache false, cached schema is accepted only if it is not older than the
            // cutoff returned by GetDateTimeWithMinutesFromNow(-60).
            if (skipCache)
            {
                cacheSettings = RequestCacheSettings.CreateSkipCacheSettings();
            }
            else
            {
                cacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(-60));
            }
            return new ProviderSchemaRequest(newRequestContext, dsItem, cacheSettings);
        }


        public override BaseDataSource GetResourceOrMainDataSource()
        {
            // Same lookup as ProviderBaseDataRequest, but using this class's own DataSourceItem
            // and the DataSources property.
            return DashboardModelUtils.GetResourceOrMainDataSource(DataSourceItem, DataSources);
        }

    }

    //     ================================================================

    public class ProviderVerifyConnectionRequest :
        IJSONDeserializable,
        IEncryptedRequest,
        IDataLayerDataSourceRequest,
        IJSONSerializable
    {
        /// <summary>
        /// Carries a data source plus authentication for a connection test. Both constructors give
        /// it a new, empty VerifyRequestContext, so Context never comes from JSON.
        /// </summary>
        public BaseDataSource DataSource { get; set; }
        public AuthenticationInfo AuthenticationInfo { get; set; }
        public VerifyRequestContext Context { get; private set; }
        /// <summary>
        /// AccountId and AccountType are read by the JSON constructor and written only by
        /// ToJsonWithEncriptedData; plain ToJson omits them.
        /// </summary>
        public string AccountId { get; set; }

        public int? AccountType { get; set; }

        public ProviderVerifyConnectionRequest(BaseDataSource ds,
            AuthenticationInfo authInfo)
        {
            Context = new VerifyRequestContext();
            this.DataSource = ds;
            this.AuthenticationInfo = authInfo;
        }

        public ProviderVerifyConnectionRequest(Dictionary<string, object> json)
        {
            // Expects the wire form. FromRequestJson changes the "dataSource" key to "DataSource"
            // inside json itself, so the caller's dictionary is modified and the lookup below
            // finds the capitalized key.
            FromRequestJson(json);
            if (json.ContainsKey("DataSource"))
            {
                // The value must be a Dictionary<string, object>, or the cast throws
                // InvalidCastException.
                Dictionary<string, object> dsJson = (Dictionary<string, object>)json["DataSource"];
                DataSource = BaseDataSource.FromJson(NativeDataLayerUtility.GetJsonObject(dsJson));
            }

            this.Context = new VerifyRequestContext();
            this.AccountId = JsonUtility.LoadString(json, "accountId");
            this.AccountType = JsonUtility.LoadOptionalInt(json, "accountType");
            // Authentication is built only when "accountUsername" is present; otherwise
            // AuthenticationInfo stays null. Password and domain are read from their own keys at
            // the same time.
            if (json.ContainsKey("accountUsername"))
            {
                var username = JsonUtility.LoadString(json, "accountUsername");
                var password = JsonUtility.LoadString(json, "accountPassword");
                var domain = JsonUtility.LoadString(json, "accountDomain");

                AuthenticationInfo auth = null;
                // An empty domain is turned into null before it reaches any authentication object.
                if (string.IsNullOrEmpty(domain))
                {
                    domain = null;
                }
                // AccountType picks the authentication kind. 3 builds AuthenticationAws from the
                // same username, password and domain, and 1 builds an AuthenticationToken. Any
                // other value, or a null type, leaves auth null for the credentials fallback
                // below.
                if (!NativeNullableUtility.IsNullInt(this.AccountType))
                {
                    int accTypeInt = NativeNullableUtility.UnwrapInt(AccountType);
                    if (accTypeInt == 3)
                    {
                        auth = new AuthenticationAws(username, password, domain);
                    }
                    else if (accTypeInt == 1)
                    {
                        var token = new AuthenticationToken();
                        //to overcome limitation of server sending accountId as part of the token
                        if (json.ContainsKey("account"))
                        {
                            // The "account" value is serialized to text and reparsed as a
                            // CPJSONObject so that its "token" entry can be resolved. token.Token
                            // gets that entry's string form, and TokenState wraps a Token built
                            // from the same object. Without "account" or its "token" key, the
                            // empty token object is still used.
                            CPJSONObject accountObj = CPJSONObject.CreateFromString(NativeJSONUtility.Serialize((Dictionary<string, object>)json["account"]));
                            if (accountObj.ContainsKey("token"))
                            {
                                CPJSONObject tokenObj = accountObj.ResolveJSONForKey("token");
                                token.Token = tokenObj.ConvertToString();

                                token.TokenState = new TokenState();
                                token.TokenState.Token = new Token(tokenObj);
                            }
                        }
                        auth = token;
                    }
                }

                // Reached with auth null for a null account type or any value other than 1 and 3.
                if (auth == null)
                {
                    auth = new AuthenticationCredentials(username, password, domain);
                }
                // Whichever kind was built, the account id is attached to it as the "accountId"
                // property.
                auth.SetProperty("accountId", this.AccountId);


                this.AuthenticationInfo = auth;
            }

        }

        /// <summary>
        /// DataSource is written under "DataSource" and then renamed to "dataSource", so the output
        /// is in the wire form the JSON constructor accepts.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> map = new Dictionary<string, object>();

            if (DataSource != null)
            {
                map["DataSource"] = DataSource.ToJson();
            }

            ToRequestJson(map);
            return map;
        }

        public static Dictionary<string, object> FromRequestJson(Dictionary<string, object> json)
        {
            // Changes the key in the given dictionary and returns that same dictionary.
            DataLayer.Api.DTOUtil.Capitalize(json, "dataSource");
            return json;
        }

        public static void ToRequestJson(Dictionary<string, object> json)
        {
            DataLayer.Api.DTOUtil.Rename(json, "DataSource", "dataSource");
        }

        public Dictionary<string, object> ToJsonWithEncriptedData(StringForObjectBlock encriptor)
        {
            // Adds the account fields on top of ToJson. User, password and domain go through the
            // supplied encriptor and are written only when AuthenticationInfo passes the
            // AuthenticationCredentials type check; other kinds get no encrypted fields.
            Dictionary<string, object> json = ToJson();
            JsonUtility.SaveObject(json, "accountId", AccountId);
            JsonUtility.SaveOptionalInt(json, "accountType", AccountType);
            if (AuthenticationInfo is AuthenticationCredentials)
            {
                AuthenticationCredentials cred = (AuthenticationCredentials)AuthenticationInfo;
                JsonUtility.SaveObject(json, "accountUsername", encriptor(cred.User));
                JsonUtility.SaveObject(json, "accountPassword", encriptor(cred.Password));
                JsonUtility.SaveObject(json, "accountDomain", encriptor(cred.Domain));
            }
            return json;
        }

        public static ProviderVerifyConnectionRequest FromJsonWithEncriptedData(Dictionary<string, object> json, StringForObjectBlock decryptor)
        {
            // Reverses ToJsonWithEncriptedData by decrypting the three values in place in json
            // before the constructor reads them. When "accountUsername" is present,
            // "accountPassword" and "accountDomain" must be present too, or the dictionary indexer
            // throws KeyNotFoundException.
            if (json != null && json.ContainsKey("accountUsername"))
            {
                JsonUtility.SaveObject(json, "accountUsername", decryptor(json["accountUsername"]));
                JsonUtility.SaveObject(json, "accountPassword", decryptor(json["accountPassword"]));
                JsonUtility.SaveObject(json, "accountDomain", decryptor(json["accountDomain"]));
            }
            return new ProviderVerifyConnectionRequest(json);
        }

        public BaseDataSource GetResourceOrMainDataSource()
        {
            return DataSource;
        }

        public BaseRequestContext GetBaseRequestContext()
        {
            return Context;
        }
    }

    /// <summary>
    /// Identical to its base apart from its type; both constructors forward their arguments
    /// unchanged.
    /// </summary>
    public class ProviderVerifyDataSourceRequest : ProviderVerifyConnectionRequest
    {
        public ProviderVerifyDataSourceRequest(BaseDataSource ds,
            AuthenticationInfo authInfo) : base(ds, authInfo)
        {
        }
        public ProviderVerifyDataSourceRequest(Dictionary<string, object> json)
            : base(json)
        {
        }
    }

    /// <summary>
    /// Carries what a provider needs to list the values of one field: its name and type, the
    /// filters, a search term and a sort flag.
    /// </summary>
    public class ProviderFieldDataRequest : ProviderBaseDataRequest
    {

        public List<Field> Filters { get; private set; }
        public string FieldName { get; private set; }
        public DashboardDataType FieldType { get; private set; }
        public string SearchTerm { get; private set; }
        /// <summary>
        /// The only member here that stays settable after construction; the constructor does not
        /// set it.
        /// </summary>
        public List<string> AdditionalSelectedFields { get; set; }

        public bool Sort { get; private set; }

        // ** CONSTRUCTORS **
        public ProviderFieldDataRequest(
            RequestContext ctx,
            string widgetId,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig,
            List<Field> providerFilters,
            string field,
            DashboardDataType fieldDataType,
            string search,
            bool sortEnabled) : base(ctx, widgetId, ds, dsItem, cacheConfig)
        {
            this.FieldName = field;
            this.FieldType = fieldDataType;
            this.SearchTerm = search;
            this.Filters = providerFilters;
            this.Sort = sortEnabled;
        }

        /// <summary>
        /// The requested field always comes first with its declared type, and every additional
        /// field follows typed as String. For example, FieldName "Region" with
        /// AdditionalSelectedFields ["Code", "Name"] gives Region (FieldType), Code (String), Name
        /// (String). A null additional list yields the single field.
        /// </summary>
        public List<Field> GetSelectedFields()
        {
            List<Field> fields = new List<Field>();

            fields.Add(new Field(FieldName, FieldType));
            if (AdditionalSelectedFields != null)
            {
                for (int i = 0; i < AdditionalSelectedFields.Count; i++)
                {
                    fields.Add(new Field(AdditionalSelectedFields[i], DashboardDataType.String));
                }
            }
            return fields;
        }
    }

    /// <summary>
    /// Requests a window of child nodes under NodePath: at most MaxChildsToLoad children, starting
    /// at StartChildIndex. Both constructors default the start to 0 and the maximum to 500.
    /// </summary>
    public class LoadJSONNodesRequest : IJSONDeserializable
    {
        // Arguments that the client fills in
        public RequestContext Context { get; set; }
        /*
         * Initial data source that was used during model loading.
         */
        public BaseDataSource DataSource { get; set; }

        public BaseDataSourceItem ResourceItem { get; private set; }

        // Arguments to open the data (with data provider)
        /*
         * E.g: DOC1.DOC2.DOC3 (containing the array to process)
         */
        public string NodePath { get; set; }
        public int StartChildIndex { get; set; }
        public int MaxChildsToLoad { get; set; }

        public LoadJSONNodesRequest(
            string nodePath,
            BaseDataSource dataSource,
            BaseDataSourceItem resourceItem)
        {
            this.NodePath = nodePath;
            this.DataSource = dataSource;
            this.ResourceItem = resourceItem;
            this.StartChildIndex = 0;
            // Same defaults the JSON constructor falls back to.
            this.MaxChildsToLoad = 500;
            this.Context = new RequestContext();
        }

        /// <summary>
        /// Reads the camelCase wire keys directly, with no key renaming; the data source and
        /// resource item are optional.
        /// </summary>
        public LoadJSONNodesRequest(Dictionary<string, object> json)
        {
            string dsKey = "dataSource";
            if (json.ContainsKey(dsKey))
            {
                IReadOnlyDictionary<string, object> ds = NativeDataLayerUtility.GetJsonObject(json[dsKey]);
                this.DataSource = BaseDataSource.FromJson(ds);
            }

            string resourceItemKey = "resourceItem";
            if (json.ContainsKey(resourceItemKey))
            {
                this.ResourceItem = BaseDataSourceItem.FromJson(NativeDataLayerUtility.GetJsonObject(json[resourceItemKey]));
            }

            this.NodePath = JsonUtility.LoadString(json, "nodePath");

            var startIndex = JsonUtility.LoadInt(json, "startChildIndex");
            // Values at or below zero are replaced by the defaults. A startChildIndex of -3
            // becomes 0, and a maxChildsToLoad of 0 or -1 becomes 500.
            this.StartChildIndex = startIndex > 0 ? startIndex : 0;
            var maxChildsToLoad = JsonUtility.LoadInt(json, "maxChildsToLoad");
            this.MaxChildsToLoad = maxChildsToLoad > 0 ? maxChildsToLoad : 500;
            // The context is not part of the JSON; each deserialized request starts with a new,
            // empty RequestContext.
            this.Context = new RequestContext();
        }
    }

    /// <summary>
    /// The item handed to the base constructor comes from xmlaDataSpec.DataSourceItem, so
    /// xmlaDataSpec must not be null.
    /// </summary>
    public class XmlaDataRequest : ProviderBaseDataRequest
    {
        public XmlaDataSpec DataSpec { get; set; }
        /// <summary>
        /// Not set by the constructor; it stays null until assigned.
        /// </summary>
        public Infragistics.ReportPlus.DataLayer.Engine.Xmla.XmlaMetadata Metadata { get; set; }

        public XmlaDataRequest(
            RequestContext ctx,
            string widgetIdentifier,
           BaseDataSource ds,
            XmlaDataSpec xmlaDataSpec,
            RequestCacheSettings cacheConfig
            )
            : base(ctx, widgetIdentifier, ds, xmlaDataSpec.DataSourceItem, cacheConfig)
        {
            this.DataSpec = xmlaDataSpec;
        }
    }

    /// <summary>
    /// Adds search, expand and element arguments to an XMLA data request; all are settable, and the
    /// constructor sets none of them.
    /// </summary>
    public class XmlaFieldDataRequest : XmlaDataRequest
    {
        public string SearchTerm { get; set; }
        public string UniqueNameToExpand { get; set; }
        public XmlaDimensionElement XmlaElement { get; set; }

        public bool ReturnSelectedValues { get; set; }

        public XmlaFieldDataRequest(
            RequestContext ctx,
            string widgetIdentifier,
            BaseDataSource ds,
            XmlaDataSpec xmlaDataSpec,
            RequestCacheSettings cacheConfig
            )
            : base(ctx, widgetIdentifier, ds, xmlaDataSpec, cacheConfig)
        {

        }
    }

    public class XmlaGlobalFilterDataRequest : ProviderBaseDataRequest
    {
        public string SearchTerm { get; set; }
        public string UniqueNameToExpand { get; set; }
        public XmlaGlobalFilter GlobalFilter { get; private set; }
        public List<GlobalFilter> GlobalFilters { get; set; }
        public Infragistics.ReportPlus.DataLayer.Engine.Xmla.XmlaMetadata Metadata { get; set; }
        public bool ReturnSelectedValues { get; set; }

        /// <summary>
        /// The global filter's Id is passed to the base as the widget identifier, so
        /// xmlaGlobalFilter must not be null.
        /// </summary>
        public XmlaGlobalFilterDataRequest(
            RequestContext ctx,
            XmlaGlobalFilter xmlaGlobalFilter,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            RequestCacheSettings cacheConfig
            ) : base(ctx, xmlaGlobalFilter.Id, ds, dsItem, cacheConfig)
        {
            this.GlobalFilter = xmlaGlobalFilter;
        }
    }

    public class XmlaSchemaDatasetRequest
    {
        public BaseDataSource DataSource { get; private set; }
        public string SchemaName { get; private set; }
        public CPDictionary Restrictions { get; private set; }
        public BaseRequestContext Context { get; private set; }
        public XmlaSchemaDatasetRequest(IDataLayerRequestContext requestContext, BaseDataSource ds, string schema, CPDictionary restrictionsDictionary)
        {
            // The caller's context is copied into a new BaseRequestContext, so this request holds
            // its own context object rather than the caller's.
            this.Context = new BaseRequestContext();
            this.Context.CopyFromContext(requestContext);
            this.DataSource = ds;
            this.SchemaName = schema;
            this.Restrictions = restrictionsDictionary;
        }
    }

    /// <summary>
    /// Abstract base for the custom query holders; the protected constructor allows only derived
    /// types to be created.
    /// </summary>
    public abstract class CustomQuery
    {
        protected CustomQuery()
        {
        }
    }

    public class SqlCustomQuery : CustomQuery
    {
        public string Query { get; set; }
        public SqlCustomQuery()
        {
        }
    }

    public class EntitiesCustomQuery : CustomQuery
    {
        /// <summary>
        /// Holds an EntitiesQuery object where SqlCustomQuery holds query text; neither class has
        /// members beyond Query.
        /// </summary>
        public EntitiesQuery Query { get; set; }
        public EntitiesCustomQuery()
        {
        }
    }
}
