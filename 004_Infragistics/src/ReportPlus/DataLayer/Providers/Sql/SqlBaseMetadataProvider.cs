/*
 * Turns a SQL-style data source into a browsable tree: a data source root, its databases, and the
 * tables, views, procedures, functions and synonyms inside each database. Subclasses supply the
 * provider id, default port and icon, plus the asynchronous calls that list databases and list
 * elements. GetChildren picks which of those calls to make from the parent item's type and
 * converts the returned SqlDatabaseInfo or SqlElementInfo records into MetadataItem objects.
 * GetDbElements and GenerateSuccessBlock run a list of QueryInfo or PreparedStatementInfo queries
 * one after another, feeding each query's rows through AddDbElements into one shared result list
 * before calling the handler once. PrepareForSdkModel and UnprepareForSdkModel copy names and ids
 * between a MetadataItem and its data source or data source item.
 */
using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Caching;

using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    /// <summary>
    /// Provides database objects
    /// </summary>
    public abstract class SqlBaseMetadataProvider : IMetadataProvider, ISdkModelAware
    {
        /// <summary>
        /// Property key under which GetChildren stores the name of a table, view or synonym on the
        /// created DataSourceItem; procedures and functions are stored under other keys.
        /// </summary>
        public static readonly string PROPERTY_KEY_TABLE = "Table";

        /// <summary>
        /// GetChildren consults this for each element, and only when it returns true does the item
        /// get a ServerAggregationMode flag, whose value comes from
        /// GetDefaultServerAggregationMode. The base returns false, so no flag is set.
        /// </summary>
        protected virtual bool ElementSupportsServerAggregation (SqlElementType elementType)
        {
            // this will be overriden by more specific databases that CAN support server aggregation
            return false;
        }

        /// <summary>
        /// Gives the initial ServerAggregationMode value for an element type; it is only read when
        /// ElementSupportsServerAggregation returns true for the same type.
        /// </summary>
        protected virtual bool GetDefaultServerAggregationMode (SqlElementType elementType)
        {
            // this will be overriden by more specific databases that CAN support server aggregation
            return false;
        }

        /// <summary>
        /// GenerateSuccessBlock calls this once per completed query with that query's raw rows. The
        /// result list is the same object across the whole query chain and is what the final
        /// handler receives, so entries appended here accumulate across queries.
        /// </summary>
        protected abstract void AddDbElements(string database, CPList result, CPList dbRecords, SqlElementType elementType);
        /// <summary>
        /// Used both as the metadata provider Id and as the lookup key for the localized display
        /// name.
        /// </summary>
        protected abstract string GetProviderId();
        /// <summary>
        /// Becomes the default value of the port property descriptor in GetProviderMetadata.
        /// </summary>
        protected abstract int GetDefaultPort();
        /// <summary>
        /// Markup that GetIcon returns for any icon id other than the database, table or view item
        /// types.
        /// </summary>
        protected abstract string GetMainProviderIcon();

        /// <summary>
        /// GetChildren and GetAdditionalMetadataItems cast every list entry to SqlDatabaseInfo, so
        /// implementations must pass lists of that type to handler. authenticationInfo can be null,
        /// because GetChildren passes null.
        /// </summary>
        protected abstract TaskHandle GetDatabases(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, AuthenticationInfo authenticationInfo, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// GetChildren casts every entry to SqlElementInfo and builds each item from its Name,
        /// Schema and ElementType.
        /// </summary>
        protected abstract TaskHandle GetTablesAndViews(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, string database, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        #region IMetadataProvider

        /// <inheritdoc/>
        public virtual ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            // The descriptor marks the provider as a container in the datastores group. It lists a
            // string host property and an int port property, and the port is given GetDefaultPort
            // as its default.
            ProviderMetadata md = new ProviderMetadata();
            string id = GetProviderId();
            md.DisplayName = GetProviderLocalizedName();
            md.GroupId = "GROUP-DATASTORES";
            md.Id = id;
            md.IsContainer = true;
            md.IsResourceBased = false;
            md.ItemType = "METADATA-ITEM-TYPE-PROVIDER";
            md.IconId = "METADATA-ITEM-TYPE-PROVIDER";
            var hostPropertyDesc = ProvidersHelper.CreatePropertyDescriptor(EngineConstants.HostPropertyName, PropertyDescriptorType.String, true);
            var portPropertyDesc = ProvidersHelper.CreatePropertyDescriptor(EngineConstants.PortPropertyName, PropertyDescriptorType.Int, false);
            portPropertyDesc.DefaultValue = GetDefaultPort();
            var dataSourceProperties = new System.Collections.Generic.List<PropertyDescriptor>();
            dataSourceProperties.Add(hostPropertyDesc);
            dataSourceProperties.Add(portPropertyDesc);
            md.DataSourceProperties = dataSourceProperties;
            return md;
        }

        /// <inheritdoc/>
        public virtual MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            // With no database property, the data source itself becomes the root container, and
            // GetChildren later fills it with databases. With a database set, the root is that
            // database's item, so the tree skips the database level.
            var database = (string)request.DataSource.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);

            if (database == null)
            {
                MetadataItem root = new MetadataItem();
                root.DataSource = request.DataSource;
                root.DataSourceItem = null;
                root.DisplayName = request.DataSource.Description;
                root.GroupId = "GROUP-DATASTORES";
                root.HasData = false;
                root.HasResource = false;
                root.IconId = "METADATA-ITEM-TYPE-DATASOURCE";
                // The root reuses the data source id. Its item type string is what GetChildren
                // matches in order to read the database property again.
                root.Id = request.DataSource.Id;
                root.IsContainer = true;
                root.ItemType = "METADATA-ITEM-TYPE-DATASOURCE";

                return root;
            }

            // For example, a data source whose database property is "sales" gets a root with Id
            // and DisplayName "sales" and the database item type.
            return CreateDBItem(database, request.DataSource);
        }

        /// <inheritdoc/>
        public virtual TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // This method gathers additional metadata items based on subsequent parameters choosen by the user through the dashboard builder UI.
            // These "DataSource" and "MetadataItem" parameters specified are maintainted in memory for the duration of the call so at this point
            // these are just recently added objects in memory. In this way, the provider can append additional metadata items to an actual 
            // datasource object in the dashboard builder that still has not been saved despite it being already added (in memory, until cancel or save is clicked)...
            // For instance:
            // When choosing server side database on new connections and it needs to GetDatabase... the additional meta data item would be the database choosen right after a connection is added... 
            TaskHandle th = new TaskHandle();
            // Runs on the task executor. Databases are listed only for a request for the database
            // parameter while server-side data sources are enabled; any other request receives an
            // empty list.
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate () {

                if (request.ParameterName == EngineConstants.DatabasePropertyName && context.Settings.General.ServerSideDataSourcesEnabled) {

                    // Each database becomes a bare MetadataItem with only Id and DisplayName set
                    // to its name, unlike the full items that CreateDBItem builds in GetChildren.
                    // The inner listing task is kept on th.InternalTask.
                    th.InternalTask = this.GetDatabases(context, request.Context, request.DataSource, request.AuthenticationInfo, delegate (CPList databases) {
                        List<MetadataItem> list = new List<MetadataItem>();
                        int len = databases.Count;
                        for (int i = 0; i < len; i++) {
                            SqlDatabaseInfo dbInfo = (SqlDatabaseInfo)databases[i];
                            MetadataItem db = new MetadataItem();
                            db.Id = dbInfo.Name;
                            db.DisplayName = dbInfo.Name;
                            list.Add(db);
                        }
                        handler(list);
                    }, errorHandler);
                    // Returning here ends the async block, so the empty-list handler below is not
                    // also called on this path.
                    return;
                }

                handler(new List<MetadataItem>());
            }), errorHandler);

            return new TaskHandle();
        }

        protected virtual string GetProviderLocalizedName()
        {
            // Localizes the provider id with this instance as context; subclasses may override
            // this to supply a different name.
            string id = GetProviderId();
            return NativeDataLayerLocalizeUtil.LocalizeWithContext(this, id);
        }

        /// <inheritdoc/>
        public virtual MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            // Sql based providers don't need resource support
            errorHandler(new ReportPlusError("Not supported"));
            // The error has already been reported synchronously through errorHandler before null
            // is returned, so callers see both.
            return null;
        }

        /// <inheritdoc/>
        public virtual TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // by default we don't have parameters
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(
                   delegate () {
                       // The constant empty list is still delivered through the executor rather
                       // than synchronously.
                       handler(new List<PropertyDescriptor>());
                   }), errorHandler);
            return new TaskHandle();
        }

        /// <inheritdoc/>
        public virtual TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // No parameter values are offered; an empty list is delivered asynchronously, as in
            // GetParameters.
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(
                       delegate () {

                           handler(new List<ValueDescriptor>());

                       }), errorHandler);
            return new TaskHandle();
        }

        /// <inheritdoc/>
        public virtual GroupMetadata GetGroupInfo(IDataLayerContext context, string groupId)
        {
            // The icon is looked up by passing the group id to GetIcon, which compares against
            // item type ids, so a group id matching none of them gets the main provider icon.
            // Display names are set only for the databases, tables and views groups.
            GroupMetadata group = new GroupMetadata();
            group.Id = groupId;
            group.Icon = GetIcon(context, groupId);

            // groupId must not be null, because Equals is called on it.
            if (groupId.Equals(SqlBaseMetadataModel.DatabasesGroupId))
            {
                group.DisplayName = NativeDataLayerLocalizeUtil.Localize("DatabasesGroupLabel");
            }
            else if (groupId.Equals(SqlBaseMetadataModel.TablesGroupId))
            {
                group.DisplayName = NativeDataLayerLocalizeUtil.Localize("TablesGroupLabel");
            }
            else if (groupId.Equals(SqlBaseMetadataModel.ViewsGroupId))
            {
                group.DisplayName = NativeDataLayerLocalizeUtil.Localize("ViewsGroupLabel");
            }
            return group;
        }

        /// <inheritdoc/>
        public virtual MetadataIcon GetIcon(IDataLayerContext context, string iconId)
        {
            // All icons share the content type and the two colors; only Data varies by id.
            MetadataIcon mi = new MetadataIcon();
            mi.ContentType = "text/xaml";
            mi.BackgroundColor = "#E02327";
            mi.ForegroundColor = "#FFFFFF";

            // The database item type has its own inline XAML; the table and view types share a
            // second one.
            if (iconId.Equals(SqlBaseMetadataModel.DatabaseItemType))
            {
                mi.Data = "<Grid xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Width=\"20\" Height=\"18\"><Path  Data=\"M 13.7313 4.4208 C 13.5983 4.639 13.4113 4.848 13.1776 5.0444 C 11.9966 6.0376 9.6135 6.7164 6.8657 6.7164 C 3.5741 6.7164 0.8055 5.7423 0 4.4208 L 0 6.9851 C 0 8.6172 3.0739 9.9403 6.8657 9.9403 C 10.6576 9.9403 13.7313 8.6172 13.7313 6.9851 L 13.7313 4.4208 ZM 13.1582 5.0399 L 13.1776 5.0444 C 13.2701 4.9612 13.356 4.8784 13.4329 4.8 L 13.1582 5.0399 ZM 14.3284 8.2574 C 14.6184 8.2808 14.9178 8.2925 15.2239 8.2925 C 17.8617 8.2925 20 7.3884 20 6.2731 L 20 4.5209 C 19.4396 5.4238 17.5137 6.0895 15.2239 6.0895 C 14.9231 6.0895 14.6278 6.0774 14.3418 6.0554 C 14.359 6.4708 14.3806 7.1326 14.3284 7.5 L 14.3284 8.2574 ZM 14.3387 11.3115 C 14.6255 11.3341 14.9216 11.3462 15.2239 11.3462 C 17.8617 11.3462 20 10.4421 20 9.3269 L 20 7.5746 C 19.4396 8.4777 17.5137 9.1433 15.2239 9.1433 C 14.9292 9.1433 14.6401 9.1322 14.3597 9.111 C 14.3536 9.4539 14.3284 9.7677 14.3284 9.9 C 14.3284 10.0419 14.3947 10.7869 14.3387 11.3115 ZM 11.9895 9.7965 C 12.4612 9.5352 12.8617 9.241 13.1761 8.9535 L 13.1283 8.9445 C 12.6007 9.3553 12.0273 9.731 11.4329 10.0229 C 10.198 10.4745 8.605 10.7462 6.8657 10.7462 C 3.5741 10.7462 0.8055 9.7721 0 8.4506 L 0 11.0149 C 0 12.6471 3.0739 13.9701 6.8657 13.9701 C 10.6576 13.9701 13.7313 12.6471 13.7313 11.0149 L 13.7313 8.4506 C 13.4186 8.9637 12.8101 9.4248 11.9895 9.7965 ZM 14.2836 14.361 C 14.5875 14.3866 14.9021 14.4 15.2239 14.4 C 17.8617 14.4 20 13.4958 20 12.3806 L 20 10.6283 C 19.4396 11.5314 17.5137 12.197 15.2239 12.197 C 14.9181 12.197 14.6188 12.1847 14.3284 12.162 L 14.3284 12.3 C 14.403 12.825 14.3284 13.575 14.3284 13.8 C 14.3284 13.8627 14.3151 14.0825 14.2836 14.361 ZM 13.4329 12.9 C 13.3793 12.9427 13.3245 12.9838 13.2687 13.0244 C 13.2001 13.0864 13.1268 13.1479 13.0492 13.2075 C 13.1936 13.1095 13.3226 13.007 13.4329 12.9 ZM 13.0492 13.2075 C 11.8292 14.1442 9.5172 14.7761 6.8657 14.7761 C 3.5741 14.7761 0.8055 13.802 0 12.4805 L 0 15.0448 C 0 16.6769 3.0739 18 6.8657 18 C 10.6576 18 13.7313 16.6769 13.7313 15.0448 L 13.7313 12.4805 C 13.616 12.6698 13.4603 12.8512 13.2687 13.0244 C 13.3245 12.9838 13.3793 12.9427 13.4329 12.9 C 13.3226 13.007 13.1936 13.1095 13.0492 13.2075 ZM 11.8552 13.812 C 12.309 13.632 12.7195 13.4313 13.0492 13.2075 C 13.1268 13.1479 13.2001 13.0864 13.2687 13.0244 C 12.834 13.3408 12.3352 13.594 11.8329 13.803 L 11.8552 13.812 ZM 12.988 1.434 L 12.8851 1.458 C 13.3046 1.7242 13.5967 2.0309 13.7313 2.4 C 13.6156 1.9919 13.3508 1.6812 12.988 1.434 ZM 14.3507 5.205 C 14.6339 5.2272 14.9258 5.2388 15.2239 5.2388 C 17.8617 5.2388 20 4.3347 20 3.2194 C 20 2.1041 17.8617 1.2 15.2239 1.2 C 14.6565 1.2 14.1122 1.2419 13.6074 1.3185 C 14.0532 1.7681 14.3284 2.3206 14.3284 3 L 14.3284 4.2 C 14.3722 4.5081 14.3645 4.8936 14.3507 5.205 ZM 12.2478 4.7985 L 12.2747 4.8075 C 12.9723 4.4226 13.5472 3.8788 13.7313 3.3 C 13.681 3.4308 13.6061 3.5664 13.5105 3.702 C 13.6544 3.4636 13.7313 3.2129 13.7313 2.9552 C 13.7313 1.3231 10.6576 0 6.8657 0 C 3.0739 0 0 1.3231 0 2.9552 C 0 4.5874 3.0739 5.9104 6.8657 5.9104 C 9.1621 5.9104 11.1953 5.4253 12.4418 4.6799 C 12.3788 4.7206 12.3138 4.76 12.2478 4.7985 Z\" Fill=\"#F4511E\"/></Grid>";
            }
            else if(iconId.Equals(SqlBaseMetadataModel.TableItemType) || iconId.Equals(SqlBaseMetadataModel.ViewItemType))
            {
                mi.Data = "<Grid xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Width=\"14\" Height=\"18\"><Path  Data=\"M 13.7313 4.4208 C 13.5983 4.639 13.4113 4.848 13.1776 5.0444 C 11.9966 6.0376 9.6135 6.7164 6.8657 6.7164 C 3.5741 6.7164 0.8055 5.7423 0 4.4208 L 0 6.9851 C 0 8.6172 3.0739 9.9403 6.8657 9.9403 C 10.6576 9.9403 13.7313 8.6172 13.7313 6.9851 L 13.7313 4.4208 ZM 13.1582 5.0399 L 13.1776 5.0444 L 13.4329 4.8 L 13.1582 5.0399 ZM 11.9895 9.7965 C 12.4612 9.5352 12.8617 9.241 13.1761 8.9535 L 13.1283 8.9445 C 12.6007 9.3553 12.0273 9.731 11.4329 10.0229 C 10.198 10.4745 8.605 10.7462 6.8657 10.7462 C 3.5741 10.7462 0.8055 9.7721 0 8.4506 L 0 11.0149 C 0 12.6471 3.0739 13.9701 6.8657 13.9701 C 10.6576 13.9701 13.7313 12.6471 13.7313 11.0149 L 13.7313 8.4506 C 13.4186 8.9637 12.8101 9.4248 11.9895 9.7965 ZM 13.0492 13.2075 C 11.8292 14.1442 9.5172 14.7761 6.8657 14.7761 C 3.5741 14.7761 0.8055 13.802 0 12.4805 L 0 15.0448 C 0 16.6769 3.0739 18 6.8657 18 C 10.6576 18 13.7313 16.6769 13.7313 15.0448 L 13.7313 12.4805 C 13.616 12.6698 13.4603 12.8512 13.2687 13.0244 L 13.4329 12.9 C 13.3226 13.007 13.1936 13.1095 13.0492 13.2075 ZM 13.0492 13.2075 C 13.1936 13.1095 13.3226 13.007 13.4329 12.9 L 13.2687 13.0244 L 13.0492 13.2075 ZM 11.8552 13.812 C 12.309 13.632 12.7195 13.4313 13.0492 13.2075 L 13.2687 13.0244 C 12.834 13.3408 12.3352 13.594 11.8329 13.803 L 11.8552 13.812 ZM 12.2478 4.7985 L 12.2747 4.8075 C 12.9723 4.4226 13.5472 3.8788 13.7313 3.3 C 13.681 3.4308 13.6061 3.5664 13.5105 3.702 C 13.6544 3.4636 13.7313 3.2129 13.7313 2.9552 C 13.7313 1.3231 10.6576 0 6.8657 0 C 3.0739 0 0 1.3231 0 2.9552 C 0 4.5874 3.0739 5.9104 6.8657 5.9104 C 9.1621 5.9104 11.1953 5.4253 12.4418 4.6799 L 12.2478 4.7985 Z\" Fill=\"#F4511E\"/></Grid>";
            }
            else
            {
                // Procedure, function and synonym types, and any other id, fall back to markup
                // from the subclass.
                mi.Data = GetMainProviderIcon();
            }
            return mi;
        }

        /// <inheritdoc/>
        public TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // this will return children of databases and objects - i.e. for mysql a mysql database can contain many tables
            // and a table does not actually have any children
            string database = null;

            // Only database items and the data source root have children. Any other type, such as
            // a table, reports an error and returns a new handle without calling handler.
            var itemType = request.ParentItem.ItemType;
            if (SqlBaseMetadataModel.DatabaseItemType == itemType)
            {
                database = request.ParentItem.Id;
            }
            else if ("METADATA-ITEM-TYPE-DATASOURCE" == itemType)
            {
                // For the root, the database comes from the data source property and is null when
                // no database was chosen.
                database = (string)request.DataSource.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
            }
            else
            {
                errorHandler(new ReportPlusError("Invalid item type: " + itemType));
                return new TaskHandle();
            }

            if (database == null)
            {
                // With no database known, databases are listed and each is wrapped as a container
                // by CreateDBItem. Expanding one later returns here with its name as the database.
                return GetDatabases(context, request.Context, request.DataSource, null, delegate (CPList databases) {
                    var list = new System.Collections.Generic.List<MetadataItem>();
                    int len = databases.Count;
                    for (int i = 0; i < len; i++) {
                        MetadataItem dbi = CreateDBItem(((SqlDatabaseInfo)databases[i]).Name, request.DataSource);                       
                        list.Add(dbi);
                    }

                    handler(list);

                }, errorHandler);
            }
            else
            {
                // With a database, its elements are listed and each becomes a leaf MetadataItem
                // carrying a DataSourceItem that data requests can use.
                return GetTablesAndViews(context, request.Context, request.DataSource, database, delegate (CPList items)
                {

                    var list = new System.Collections.Generic.List<MetadataItem>();
                    int len = items.Count;
                    for (int i = 0; i < len; i++)
                    {
                        SqlElementInfo ei = (SqlElementInfo)items[i];

                        DataSourceItem dsItem = new DataSourceItem();
                        // The Id is database.schema.name, or database.name when Schema is null.
                        // For example, database "sales", schema "dbo" and name "orders" give
                        // "sales.dbo.orders".
                        StringBuilder builder = new StringBuilder();
                        builder.Append(database);
                        builder.Append(".");
                        if (ei.Schema != null)
                        {
                            builder.Append(ei.Schema);
                            builder.Append(".");
                        }
                        builder.Append(ei.Name);
                        dsItem.Id = NativeDataLayerUtility.GetStringFromBuilder(builder);

                        dsItem.HasAsset = false;
                        dsItem.HasTabularData = true;
                        dsItem.Title = ei.Name;
                        dsItem.DataSourceId = request.DataSource.Id;

                        // Definitely need this - this is an overriden database
                        var currentDatabase = (string)request.DataSource.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
                        // The database is stored on the item only when it differs from the data
                        // source's own database property. For example, a data source set to
                        // "sales" that is browsed into "hr" gives items carrying "hr", while items
                        // from "sales" rely on the data source.
                        if (currentDatabase == null || currentDatabase != database)
                        {
                            dsItem.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, database);
                        }

                        // Procedures go through the helper and functions use FunctionPropertyName.
                        // Tables, views and synonyms all fall through to the Table key.
                        if( ei.ElementType == SqlElementType.Procedure )
                        {
                            SqlBasedDataSourceHelper.SetProcedure(dsItem, ei.Name);
                        }
                        else if (ei.ElementType == SqlElementType.Function)
                        {
                            dsItem.Properties.SetObjectValue(EngineConstants.FunctionPropertyName, ei.Name);
                        }
                        else
                        {
                            dsItem.Properties.SetObjectValue(PROPERTY_KEY_TABLE, ei.Name);
                        }

                        if (ei.Schema != null)
                        {
                            dsItem.Properties.SetObjectValue(EngineConstants.SchemaPropertyName, ei.Schema);
                        }

                        // The aggregation flag is written only for element types the subclass
                        // reports as supporting it.
                        if (ElementSupportsServerAggregation(ei.ElementType))
                        {
                            dsItem.Properties.SetBoolValue(ProviderKeys.ServerAggregationMode, GetDefaultServerAggregationMode(ei.ElementType));
                        }

                        MetadataItem dbr = new MetadataItem();
                        dbr.DataSource = request.DataSource;
                        dbr.DataSourceItem = dsItem;
                        dbr.DisplayName = ei.Name;

                        if( ei.ElementType == SqlElementType.Procedure )
                        {
                            // For procedures, the full ei.Name is split by helpers into a display
                            // name and an argument signature, while Id and the stored procedure
                            // value keep the full Name.
                            dbr.DisplayName = SqlBasedDataSourceHelper.GetProcedureName(ei.Name);
                            dbr.Description = SqlBasedDataSourceHelper.GetProcedureArgumentSignature(ei.Name);
                        }

                        dbr.HasData = true;
                        dbr.HasResource = false;
                        // The item Id is the bare element name, without the database or schema
                        // prefix used in dsItem.Id.
                        dbr.Id = ei.Name;
                        dbr.IsContainer = false;

                        // Element types other than these five leave GroupId, IconId and ItemType
                        // unset.
                        switch (ei.ElementType)
                        {
                            case SqlElementType.Table:
                                dbr.GroupId = SqlBaseMetadataModel.TablesGroupId;
                                dbr.IconId = SqlBaseMetadataModel.TableItemType;
                                dbr.ItemType = SqlBaseMetadataModel.TableItemType;
                                break;
                            case SqlElementType.View:
                                dbr.GroupId = SqlBaseMetadataModel.ViewsGroupId;
                                dbr.IconId = SqlBaseMetadataModel.ViewItemType;
                                dbr.ItemType = SqlBaseMetadataModel.ViewItemType;
                                break;
                            case SqlElementType.Procedure:
                                dbr.GroupId = SqlBaseMetadataModel.ProceduresGroupId;
                                dbr.IconId = SqlBaseMetadataModel.ProcedureItemType;
                                dbr.ItemType = SqlBaseMetadataModel.ProcedureItemType;
                                break;
                            case SqlElementType.Function:
                                dbr.GroupId = SqlBaseMetadataModel.FunctionsGroupId;
                                dbr.IconId = SqlBaseMetadataModel.FunctionItemType;
                                dbr.ItemType = SqlBaseMetadataModel.FunctionItemType;
                                break;
                            case SqlElementType.Synonym:
                                dbr.GroupId = SqlBaseMetadataModel.SynonymGroupId;
                                dbr.IconId = SqlBaseMetadataModel.SynonymItemType;
                                dbr.ItemType = SqlBaseMetadataModel.SynonymItemType;
                                break;
                        }
                        list.Add(dbr);
                    }

                    // handler is called once, after every element has been converted.
                    handler(list);

                }, errorHandler);
            }
        }

        /// <summary>
        /// Shared by GetRoot and GetChildren, so a database item looks the same whether it is the
        /// root or a child. It has no DataSourceItem and is a container without data of its own.
        /// </summary>
        private static MetadataItem CreateDBItem(string name, BaseDataSource dataSource)
        {
            MetadataItem dbi = new MetadataItem();
            dbi.DataSource = dataSource;
            dbi.DataSourceItem = null;
            dbi.DisplayName = name;
            dbi.GroupId = SqlBaseMetadataModel.DatabasesGroupId;
            dbi.HasData = false;
            dbi.HasResource = false;
            dbi.IconId = SqlBaseMetadataModel.DatabaseItemType;
            dbi.Id = name;
            dbi.IsContainer = true;
            dbi.ItemType = SqlBaseMetadataModel.DatabaseItemType;
            return dbi;
        }

        /// <summary>
        /// Runs queries[position], and its success block starts position + 1, so the queries run
        /// strictly in sequence and all of them fill the same result. position must index an
        /// existing entry of queries.
        /// </summary>
        protected TaskHandle GetDbElements(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, ISqlClient client, string database, CPList queries, int position, CPList result, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle innerTask = new TaskHandle();

            if (queries[position] is QueryInfo)
            {
                var info = (QueryInfo)queries[position];
                // The success block captures innerTask, so the next step's handle is added to it
                // and one cancel can reach the step that follows.
                var taskToRun = client.RunMetadataQuery(context, requestContext, ds, info.Query, false, GenerateSuccessBlock(context, requestContext, ds, client, database, queries, position, result, handler, errorHandler, info, innerTask), errorHandler);
                innerTask.AddInternalTask(taskToRun);
            }
            else if (queries[position] is PreparedStatementInfo)
            {
                // Prepared statements require the client to implement
                // ISqlClientPreparedStatements; otherwise the error is reported and no later query
                // in the list is started.
                if (client is ISqlClientPreparedStatements) {

                    var c = (ISqlClientPreparedStatements)client;
                    PreparedStatementInfo info = (PreparedStatementInfo)queries[position];
                    var taskToRun = c.RunMetadataQueryUsingPreparedStatements(context, requestContext, ds, null, info.Query, info.Parameters, false, this.GenerateSuccessBlock(context, requestContext, ds, client, database, queries, position, result, handler, errorHandler, info, innerTask), errorHandler);
                    innerTask.AddInternalTask(taskToRun);
                }
                else{
                    errorHandler(new ReportPlusError("Database client does not support prepared statements."));
                }
            }

            // The returned handle cancels innerTask, which holds the query running at this step
            // and, once that query succeeds, the handle of the next step.
            return new TaskHandle(
                new DataLayerAsyncBlock(
                    delegate() {
                        innerTask.Cancel();
                    }
                )
            );
        }

        private DataLayerListSuccessBlock GenerateSuccessBlock(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, ISqlClient client, string database, CPList queries, int position, CPList result, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler, Object infoItem, TaskHandle mainTask)
        {
            // Built once per step. It takes the element type from the info item, passes the rows
            // to AddDbElements, then starts the next position or, after the last query, calls
            // handler with result. For example, with three queries, positions 0 and 1 chain onward
            // and position 2 delivers result.
            return delegate (CPList dbRecords) {
                SqlElementType elementType;
                if (infoItem is QueryInfo)
                {
                    QueryInfo info = (QueryInfo)infoItem;
                    elementType = info.ElementType;
                }
                else
                {
                    // Any infoItem that is not a QueryInfo is cast as a PreparedStatementInfo;
                    // GetDbElements passes only these two types.
                    PreparedStatementInfo info = (PreparedStatementInfo)infoItem;
                    elementType = info.ElementType;
                }
                AddDbElements(database, result, dbRecords, elementType);
                if (position < queries.Count - 1)
                {
                    // The next step's handle is attached to this step's task, so cancelling the
                    // first returned handle reaches later steps through the chain.
                    var task = this.GetDbElements(context, requestContext, ds, client, database, queries, position + 1, result, handler, errorHandler);
                    mainTask.AddInternalTask(task);
                }
                else
                {
                    handler(result);
                }
            };
        }

        #endregion

        #region ISdkModelAware
        /// <inheritdoc/>
        public void PrepareForSdkModel(MetadataItem mi)
        {
            // For a database item, the chosen name is copied into the data source's database
            // property. For table, procedure and view items, the display name becomes the
            // DataSourceItem title. Function and synonym items are left unchanged.
            if (mi.ItemType == SqlBaseMetadataModel.DatabaseItemType)
            {
                mi.DataSource.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, mi.Id);
            }
            else if (mi.ItemType == SqlBaseMetadataModel.TableItemType || mi.ItemType == SqlBaseMetadataModel.ProcedureItemType || mi.ItemType == SqlBaseMetadataModel.ViewItemType)
            {
                mi.DataSourceItem.Title = mi.DisplayName;
            }
        }

        /// <inheritdoc/>
        public void UnprepareForSdkModel(MetadataItem mi)
        {
            // Reverses PrepareForSdkModel. A database item takes its display name from the data
            // source description and its id from the database property.
            if (mi.ItemType == SqlBaseMetadataModel.DatabaseItemType)
            {
                BaseDataSource dds = mi.DataSource;
                mi.DisplayName = dds.Description;
                mi.Id = (string)dds.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
            }
            else if (mi.ItemType == SqlBaseMetadataModel.TableItemType || mi.ItemType == SqlBaseMetadataModel.ProcedureItemType || mi.ItemType == SqlBaseMetadataModel.ViewItemType)
            {
                BaseDataSourceItem bds = mi.DataSourceItem;
                mi.DisplayName = bds.Title;

                // A procedure's id is read from ProcedurePropertyName; tables and views read
                // TablePropertyName.
                switch (mi.ItemType)
                {
                    case SqlBaseMetadataModel.ProcedureItemType:
                        mi.Id = (string)bds.Properties.GetObjectValue(EngineConstants.ProcedurePropertyName);
                        break;
                    case SqlBaseMetadataModel.TableItemType:
                    case SqlBaseMetadataModel.ViewItemType:
                    default:
                        mi.Id = (string)bds.Properties.GetObjectValue(EngineConstants.TablePropertyName);
                        break;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Database record passed to GetDatabases handlers; only Name is read, and it is used as both
    /// the item id and the display name.
    /// </summary>
    public class SqlDatabaseInfo
    {
        public string Name { get; set; }

        public SqlDatabaseInfo() { }

        public SqlDatabaseInfo(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Element record passed to GetTablesAndViews handlers. Schema may be null, in which case it is
    /// left out of the item id and properties.
    /// </summary>
    public class SqlElementInfo
    {
        public SqlElementInfo() { }

        public SqlElementInfo(string name, string schema, SqlElementType elementType)
        {
            Name = name;
            Schema = schema;
            ElementType = elementType;
        }

        public string Name { get; set; }

        public string Schema { get; set; }

        public SqlElementType ElementType { get; set; }
    }

    /// <summary>
    /// A plain metadata query paired with the element type under which its rows are passed to
    /// AddDbElements.
    /// </summary>
    public struct QueryInfo
    {

        public QueryInfo(string query, SqlElementType type)
        {
            this.Query = query;
            this.ElementType = type;
        }

        public SqlElementType ElementType { get; private set; }

        public string Query { get; private set; }
    }

    /// <summary>
    /// A parameterized metadata query. Its Parameters go with Query to
    /// RunMetadataQueryUsingPreparedStatements, which is available only on clients implementing
    /// ISqlClientPreparedStatements.
    /// </summary>
    public struct PreparedStatementInfo
    {

        public PreparedStatementInfo(string query, CPList parameters, SqlElementType type)
        {
            this.Query = query;
            this.Parameters = parameters;
            this.ElementType = type;
        }

        public CPList Parameters { get; private set; }

        public SqlElementType ElementType { get; private set; }

        public string Query { get; private set; }
    }
}
