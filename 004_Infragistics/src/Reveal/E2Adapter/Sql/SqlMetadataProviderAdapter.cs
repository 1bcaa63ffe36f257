/*
 * Exposes a SQL connector's metadata to the data layer as a tree: a root node for the data source,
 * then either a list of databases or the tables and views of one database. GetChildren picks the
 * branch with ISqlDataSourceDatabaseChecker: a source that already names a database gets its
 * tables and views from IDatabaseMetadataProvider, otherwise ISqlDatabaseStore lists databases.
 * Results arrive through success and error callbacks and are mapped to MetadataItem objects.
 * GetProviderMetadata advertises capabilities, including pre-calculated functions taken from the
 * SQL dialect, and lets an optional callback adjust the result last. Several interface members
 * only report 'not implemented' or return null.
 */
using Infragistics.Reveal.ServiceLocator;
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Blending;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Db;
using Infragistics.Reveal.Core.Sql;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class SqlMetadataProviderAdapter : IMetadataProvider, ISdkModelAware
    {
        /// <summary>
        /// Used as the Id of the ProviderMetadata built by GetProviderMetadata.
        /// </summary>
        private readonly String connectorId;
        private readonly IDatabaseMetadataProvider dbMetadataProvider;
        /// <summary>
        /// Function names advertised as supported pre-calculated functions; the query-interpreter
        /// constructor leaves it null unless SupportedFunctions is set later.
        /// </summary>
        private List<String> _supportedFunctions;
        /// <summary>
        /// True only when the constructor with the server-side processing delegate provider is
        /// used; it makes server-side aggregation optional and gates same-datasource composite
        /// support.
        /// </summary>
        private readonly bool isQueryInterpreter;
        /// <summary>
        /// Only consulted when isQueryInterpreter is true; set when a non-null delegate provider
        /// was passed.
        /// </summary>
        private readonly bool isServerSideProcessingDelegateProvider;
        private readonly ISqlDataSourceDatabaseChecker sqlDataSourceDatabaseChecker;
        /// <summary>
        /// Null from the four-argument constructors; then a source that is not a database cannot be
        /// expanded and GetChildren reports an error.
        /// </summary>
        private readonly ISqlDatabaseStore sqlDatabaseStore;
        /// <summary>
        /// Optional hook that may change the ProviderMetadata after its defaults are set; null in
        /// the shorter constructors.
        /// </summary>
        private readonly Action<ProviderMetadata> setupProviderMetadata;

        /// <summary>
        /// Dialect-based constructor: supported functions start as the keys of the dialect's
        /// function dictionary.
        /// </summary>
        public SqlMetadataProviderAdapter(IDatabaseMetadataProvider dbMetadataProvider, SqlDialect sqlDialect, String connectorId, ISqlDataSourceDatabaseChecker sqlDataSourceRootChecker, ISqlDatabaseStore sqlDatabaseStore, Action<ProviderMetadata> setupProviderMetadata)
        {
            this.isQueryInterpreter = false;
            this.isServerSideProcessingDelegateProvider = false;
            this.connectorId = connectorId;
            this.dbMetadataProvider = dbMetadataProvider;
            this._supportedFunctions = NativeDataLayerUtility.GetCPDictionaryKeys(sqlDialect.Functions);

            // Always add 'and' and 'or'
            if (_supportedFunctions.IndexOf(Functions.AND) < 0)
            {
                // The IndexOf checks avoid duplicates; e.g. a dialect listing OR but not AND ends
                // with exactly one of each.
                _supportedFunctions.Add(Functions.AND);
            }
            if (_supportedFunctions.IndexOf(Functions.OR) < 0)
            {
                _supportedFunctions.Add(Functions.OR);
            }
            this.sqlDataSourceDatabaseChecker = sqlDataSourceRootChecker;
            this.sqlDatabaseStore = sqlDatabaseStore;
            this.setupProviderMetadata = setupProviderMetadata;
        }

        /// <summary>
        /// Leaves the database store and metadata hook null.
        /// </summary>
        public SqlMetadataProviderAdapter(IDatabaseMetadataProvider dbMetadataProvider, SqlDialect sqlDialect, String connectorId, ISqlDataSourceDatabaseChecker sqlDataSourceRootChecker)
            : this(dbMetadataProvider, sqlDialect, connectorId, sqlDataSourceRootChecker, null, null)
        {
        }

        /// <summary>
        /// Query-interpreter constructor: _supportedFunctions, sqlDatabaseStore and
        /// setupProviderMetadata stay null, so no pre-calculated functions are advertised and
        /// non-database sources cannot list databases.
        /// </summary>
        public SqlMetadataProviderAdapter(IDatabaseMetadataProvider dbMetadataProvider, String connectorId, ISqlDataSourceDatabaseChecker sqlDataSourceRootChecker, IProvideServerSideProcessingDelegate psspdp)
        {
            this.isQueryInterpreter = true;
            // E.g. a non-null psspdp gives SameDatasourceServerSideCompositeSupported true, a null
            // one gives false.
            this.isServerSideProcessingDelegateProvider = psspdp != null;
            this.connectorId = connectorId;
            this.dbMetadataProvider = dbMetadataProvider;
            this.sqlDataSourceDatabaseChecker = sqlDataSourceRootChecker;
        }

        public List<String> SupportedFunctions
        {
            get => _supportedFunctions;
            set => _supportedFunctions = value;
        }

        /// <summary>
        /// Answers synchronously through errorHandler with an empty TaskHandle; handler is never
        /// called.
        /// </summary>
        public TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("not implemented"));
            return new TaskHandle();
        }

        /// <summary>
        /// Branch order matters: a source recognised as a database lists tables and views even when
        /// a database store exists; databases are listed only otherwise.
        /// </summary>
        public virtual TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (sqlDataSourceDatabaseChecker.IsDatabase(request.DataSource))
            {
                return GetTablesAndViews(context, request, handler, errorHandler);
            }
            else if (sqlDatabaseStore != null)
            {
                return GetDatabases(context, request, handler, errorHandler);
            }
            else
            {
                // Reported synchronously, with an empty TaskHandle instead of one from a provider.
                errorHandler.Invoke(new ReportPlusError("Invalid item type: " + request.ParentItem.ItemType));
                return new TaskHandle();
            }
        }

        /// <summary>
        /// Builds a service locator from the request context, asks the store for databases and maps
        /// each one to a container item; the store's TaskHandle is returned to the caller.
        /// </summary>
        protected TaskHandle GetDatabases(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            IServiceLocator serviceLocator = context.ServiceLocatorFactory.Create(context, request.Context);

            return this.sqlDatabaseStore.GetDatabases(serviceLocator, request.DataSource, databases =>
            {
                List<MetadataItem> availableDatabaseItems = new List<MetadataItem>();
                for (int i = 0; i < databases.Count; i++)
                {
                    // Each entry is cast to SqlDatabaseInfo and only its Name is used.
                    MetadataItem metadataItem = CreateDBItem(((SqlDatabaseInfo)databases[i]).Name, request.DataSource);
                    availableDatabaseItems.Add(metadataItem);
                }
                handler(availableDatabaseItems);
            }, errorHandler);
        }

        /// <summary>
        /// The database name is both Id and DisplayName; the item is a container with no data
        /// source item and no data of its own.
        /// </summary>
        private static MetadataItem CreateDBItem(String name, Infragistics.ReportPlus.DashboardModel.BaseDataSource dataSource)
        {
            var result = new MetadataItem();
            result.DataSource = dataSource;
            result.DataSourceItem = null;
            result.DisplayName = name;
            result.GroupId = SqlBaseMetadataModel.DatabasesGroupId;
            result.HasData = false;
            result.HasResource = false; ;
            result.IconId = SqlBaseMetadataModel.DatabaseItemType;
            result.Id = name;
            result.IsContainer = true;
            result.ItemType = SqlBaseMetadataModel.DatabaseItemType;

            return result;
        }

        /// <summary>
        /// Same pattern as GetDatabases, but against the metadata provider: each returned object is
        /// cast to Table and becomes a leaf item that has data.
        /// </summary>
        protected TaskHandle GetTablesAndViews(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var serviceLocator = context.ServiceLocatorFactory.Create(context, request.Context);
            return dbMetadataProvider.GetDatabaseObjects(serviceLocator, request.DataSource, availableTables =>
            {
                List<MetadataItem> availableTableItems = new List<MetadataItem>();
                for (int i = 0; i < availableTables.Count; i++)
                {
                    MetadataItem metadataItem = CreateTableMetadataItem((Table)availableTables[i], request.DataSource);
                    availableTableItems.Add(metadataItem);
                }
                handler(availableTableItems);
            }, errorHandler);
        }

        /// <summary>
        /// Views and tables differ only in group, icon and item type; the display name comes from
        /// the data source item's Title, which is the table's DisplayName.
        /// </summary>
        private static MetadataItem CreateTableMetadataItem(Table table, Infragistics.ReportPlus.DashboardModel.BaseDataSource dataSource)
        {
            var dataSourceItem = CreateDataSourceItem(dataSource.Id, table);
            MetadataItem result = new MetadataItem();
            result.DataSource = dataSource;
            result.DataSourceItem = dataSourceItem;
            result.DisplayName = dataSourceItem.Title;
            result.HasData = true;
            result.HasResource = false;
            result.Id = table.Id;
            result.IsContainer = false;
            if (table.IsView)
            {
                result.GroupId = SqlBaseMetadataModel.ViewsGroupId;
                result.IconId = SqlBaseMetadataModel.ViewItemType;
                result.ItemType = SqlBaseMetadataModel.ViewItemType;
            }
            else
            {
                result.GroupId = SqlBaseMetadataModel.TablesGroupId;
                result.IconId = SqlBaseMetadataModel.TableItemType;
                result.ItemType = SqlBaseMetadataModel.TableItemType;
            }

            return result;
        }

        // create the data source item for a specific table in the datastore, used to represent a table or view as if it were a data source item
        public static Infragistics.ReportPlus.DashboardModel.DataSourceItem CreateDataSourceItem(String dataSourceId, Infragistics.Reveal.Core.Db.Table table)
        {
            // The item takes the table Id and is tied to the given data source Id, so it can stand
            // in for a data source item that points at this table.
            var result = new Infragistics.ReportPlus.DashboardModel.DataSourceItem();
            result.Id = table.Id;
            result.HasAsset = false;
            result.HasTabularData = true;
            result.Title = table.DisplayName;
            result.DataSourceId = dataSourceId;
            SqlBasedDataSourceHelper.SetTable(result, table.Name);
            // The schema is stored only when present; a null schema leaves it unset on the new
            // item.
            if (table.Schema != null)
            {
                SqlBasedDataSourceHelper.SetSchema(result, table.Schema);
            }
            return result;
        }

        /// <summary>
        /// Reports 'not implemented' and returns null synchronously.
        /// </summary>
        public MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("not implemented"));
            return null;
        }

        /// <summary>
        /// No group info is provided; callers get null.
        /// </summary>
        public GroupMetadata GetGroupInfo(IDataLayerContext context, String groupId)
        {
            return null;
        }

        /// <summary>
        /// No icons are provided; callers get null.
        /// </summary>
        public MetadataIcon GetIcon(IDataLayerContext context, String iconId)
        {
            return null;
        }

        /// <summary>
        /// Reports an empty parameter list at once, so sources of this connector take no
        /// parameters.
        /// </summary>
        public TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(new List<PropertyDescriptor>());
            return new TaskHandle();
        }

        public TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("not implemented"));
            return new TaskHandle();
        }

        /// <summary>
        /// Builds new metadata on each call with fixed display name and type strings; connectorId
        /// is the only value taken from the instance for identity.
        /// </summary>
        public ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            ProviderMetadata result = new ProviderMetadata();
            result.DisplayName = "Connector Display Name";
            result.GroupId = "GROUP-DATASTORES";
            result.Id = connectorId;
            result.IsContainer = true;
            result.IsResourceBased = false;
            result.ItemType = "METADATA-ITEM-TYPE-PROVIDER"; // may need to be supported by the client
            result.IconId = "METADATA-ITEM-TYPE-PROVIDER";

            List<PropertyDescriptor> dsProps = new List<PropertyDescriptor>();
            result.DataSourceProperties = dsProps;
            result.IsOAuthBased = true;
            result.IsBlendingSupported = true;
            result.PostCalculatedFieldsSupported = true;
            result.PreCalculatedFieldsSupported = true;
            // Assigns the same list instance, so later in-place changes to it show through this
            // metadata.
            result.SupportedPreCalculatedFunctions = this._supportedFunctions;
            result.SupportedPostCalculatedFunctions = null;
            result.ServerSideAggregationSupported = true;
            // E.g. the dialect constructor gives optional false and composite true; the
            // interpreter constructor gives optional true, with composite true only when a
            // delegate provider was passed.
            result.ServerSideAggregationOptional = isQueryInterpreter;
            result.SameDatasourceServerSideCompositeSupported = !isQueryInterpreter || isServerSideProcessingDelegateProvider;
            result.IsAnonymousAuthenticationSupported = true;
            // The hook runs last, so it can override any default set above.
            if (setupProviderMetadata != null)
            {
                this.setupProviderMetadata(result);
            }

            return result;
        }

        /// <summary>
        /// The root copies the data source's Id and Description; a source that already names a
        /// database is shown as a database node, otherwise as a generic data source container.
        /// </summary>
        public virtual MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            var ds = request.DataSource;
            var result = new MetadataItem();
            result.DataSource = ds;
            result.DataSourceItem = null;
            result.HasData = false;
            result.HasResource = false;
            result.IsContainer = true;
            result.Id = ds.Id;
            result.DisplayName = ds.Description;
            if (sqlDataSourceDatabaseChecker.IsDatabase(ds))
            {
                result.GroupId = SqlBaseMetadataModel.DatabasesGroupId;
                result.IconId = SqlBaseMetadataModel.DatabaseItemType;
                result.ItemType = SqlBaseMetadataModel.DatabaseItemType; // may need to be supported by the client
            }
            else
            {
                result.GroupId = "GROUP-DATASTORES";
                result.IconId = "METADATA-ITEM-TYPE-DATASOURCE";
                result.ItemType = "METADATA-ITEM-TYPE-DATASOURCE";
            }

            return result;
        }

        /// <summary>
        /// Both SDK-model hooks do nothing and leave the item as it is.
        /// </summary>
        public void PrepareForSdkModel(MetadataItem mi)
        {
        }

        public void UnprepareForSdkModel(MetadataItem mi)
        {
        }
    }
}
