/*
 * Shared base for SQL-backed data providers. It turns data requests into SQL text through a query
 * builder and hands that text to a database client that subclasses supply via CreateClient. A data
 * source item is read as a plain table, as a custom query wrapped as a subquery, or as a stored
 * procedure or function. A procedure or function item turns off filtering, sorting, column
 * selection and distinct values, and its data load goes to RunStoredProcedure. Subclasses
 * customize behaviour through virtual hooks such as GetQueryBuilder, GetTableName,
 * EnsureConnectionParameters, CreateQueryGenerator and CreateAggregationDatasetStorage. The class
 * also produces the qualified field references and escaped identifiers that the server-side join
 * delegate and the join reference producer build their SQL from.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.ReportPlus.DataLayer.Engine.Blending;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql {
  public abstract class SqlBaseProvider : BaseDataProvider, ICustomQueryProvider,
    ITableAggregationDataProvider, IProvideServerSideProcessingDelegate {

    /// <summary>
    /// One static logger is shared by every provider instance, so each message is tagged with
    /// GetProviderId to tell providers apart.
    /// </summary>
    private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("SqlBaseProvider");

    /// <summary>
    /// When true, a custom-query subquery gets a fixed alias unless the caller supplies its own.
    /// The one-argument constructor leaves it false.
    /// </summary>
    private readonly bool fromSubQueryNeedsAlias;

    /// <summary>
    /// Delimiter style used when quoting identifiers in QualifiedFieldReference.
    /// </summary>
    private readonly SqlIdentifierDelimiterType identifierDelimiter;

    /// <summary>
    /// Created with this provider, so the transformer can call back into it when rewriting widgets.
    /// </summary>
    private readonly ServerSideProcessingTransformer serverSideProcessingTransformer;

    /// <summary>
    /// Called separately by data loads, distinct-value loads, connection checks and aggregation
    /// requests. VerifyConnection passes a null item.
    /// </summary>
    protected abstract ISqlClient CreateClient(BaseDataSource ds, BaseDataSourceItem dsItem);

    protected SqlBaseProvider(SqlIdentifierDelimiterType identifierDelimiter) {
      this.identifierDelimiter = identifierDelimiter;
      serverSideProcessingTransformer = new ServerSideProcessingTransformer(this);
    }

    protected SqlBaseProvider(bool pFromSubQueryNeedsAlias, SqlIdentifierDelimiterType identifierDelimiter) 
      : this(identifierDelimiter) {
      fromSubQueryNeedsAlias = pFromSubQueryNeedsAlias;
    }

    public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request,
        IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
      // Stored procedures skip the query builder entirely and never reach the paging logic below.
      if (IsStoredProcedure(request.DataSourceItem)) {
        return RunStoredProcedure(context, request, loader, handler, errorHandler);
      }

      string tableNameOrSubQuery = GetTableNameOrSubQuery(request.DataSource, request.DataSourceItem, false);
      SqlBaseQueryBuilder queryBuilder = GetQueryBuilder(tableNameOrSubQuery,
        request.SelectedFields, request.Filters, context, request.RequestContext);
      queryBuilder.IgnoreFieldHiding = true; // keeps the field browser consistent
      // Checked before a client is created. On failure the caller gets an empty handle, and any
      // error reporting is left to the override.
      if (!EnsureConnectionParameters(request.DataSource, errorHandler)) {
        return new TaskHandle();
      }
      ISqlClient client = CreateClient(request.DataSource, request.DataSourceItem);
      string sqlQuery = null;
      // Paging needs a page size, builder support and a non-null MaxRows, yet only the page size
      // and start index reach GetPagedQuery. For example, page size 50 with start index 100 gives
      // GetPagedQuery(50, 100). When any condition fails, a null MaxRows is passed to GetQuery as
      // 0.
      if (NativeDataLayerUtility.IsNullInt(request.PagingPageSize) == false && queryBuilder.SupportsPaging()
        && NativeDataLayerUtility.IsNullInt(request.MaxRows) == false) {
        sqlQuery = queryBuilder.GetPagedQuery(
          NativeDataLayerUtility.UnwrapInt(request.PagingPageSize), NativeDataLayerUtility.UnwrapInt(request.PagingStartIndex));
      } else {
        sqlQuery = queryBuilder.GetQuery(NativeDataLayerUtility.UnwrapInt(request.MaxRows, 0));
      }
      LogQuery(sqlQuery);
      // The client's own handle is returned, so cancelling it reaches the running query.
      return client.RunDataQuery(context, request.RequestContext, request.DataSource, request.DataSourceItem, sqlQuery,
        request.SelectedFields, loader, handler, errorHandler);
    }

    protected void LogQuery(string query) {
      logger.Debug("[{}] running query: {}", GetProviderId(), query);
    }

    /**
     * Serializes sql parameters.
     * 
     * @param param the parameter that will be serialized
     * @param value - value of parameter
     * @param errorHandler the callback to invoke should there be any error
     * @return the SQL-serialized representation of the parameter.
     */
    protected virtual string SerializeParameterValue(PropertyDescriptor param, Object value,
        DataLayerErrorBlock errorHandler) {
      // A new formatter is built on each call and used only by the date and time cases.
      NativeSqlBaseDateTimeFormatter dateTimeFormatter = new NativeSqlBaseDateTimeFormatter();
      switch (param.Type) {
        // Bool accepts a bool, a number or null. The number 1 gives "True", while any other number
        // (0, 2, 0.5) gives "False", and null gives "False". Any other value breaks out to the
        // mismatch error.
        case PropertyDescriptorType.Bool: {
          if (value is bool) {
            if ((bool)value == false) {
              return "False";
            } else {
              return "True";
            }
          } else if (NativeDataLayerUtility.IsNumber(value)) {
            if (NativeDataLayerUtility.ToDouble(value) == 1) {
              return "True";
            } else {
              return "False";
            }
          } else if (value == null) {
            return "False";
          }
          break;
        }
        case PropertyDescriptorType.Int: {
          if (NativeDataLayerUtility.IsNumber(value)) {
            // A non-numeric, non-null value breaks out to the mismatch error instead of being
            // quoted.
            return NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.ToDouble(value), 0, 0);
          } else if (value == null) {
            return "NULL";
          }
          break;
        }
        case PropertyDescriptorType.Double: {
          if (NativeDataLayerUtility.IsNumber(value)) {
            // The "R" round-trip format with the invariant culture always writes '.' as the
            // decimal separator and keeps full precision. For example, 0.1 becomes "0.1" under any
            // user culture.
            return NativeDataLayerUtility.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
          } else if (value == null) {
            return "NULL";
          }
          break;
        }
        case PropertyDescriptorType.Date: {
          if (value is DateTime) {
            // Dates become quoted SQL string literals. A date passed as text is not a DateTime, so
            // it counts as a type mismatch.
            return "'" + dateTimeFormatter.FormatDate((DateTime)value) + "'";
          } else if (value == null) {
            return "NULL";
          }
          break;
        }
        case PropertyDescriptorType.DateTime: {
          if (value is DateTime) {
            return "'" + dateTimeFormatter.FormatDateTime((DateTime)value) + "'";
          } else if (value == null) {
            return "NULL";
          }
          break;
        }
        case PropertyDescriptorType.Time: {
          if (value is DateTime) {
            return "'" + dateTimeFormatter.FormatTime((DateTime)value) + "'";
          } else if (value == null) {
            return "NULL";
          }
          break;
        }
        default: {
          // Types without a case are written as a string literal with embedded quotes doubled, so
          // it's becomes 'it''s'.
          if (value != null) {
            return "'" + value.ToString().Replace("'", "''") + "'";
          } else {
            return "NULL";
          }
        }
      }
      // Reached only through a break, meaning a typed case got a non-null value of the wrong kind.
      // Callers must treat the null result as failure, since errorHandler has already been called.
      string valueString = value == null ? "[null]" : value.ToString();
      logger.Error("[{}] Mismatch in parameter type for: {} : " + valueString, GetProviderId(), param.Name);
      errorHandler(new ReportPlusError("Mismatch in parameter type"));
      return null;
    }

    public String GetTableNameOrSubQuery(BaseDataSource dataSource, BaseDataSourceItem dsItem, 
      bool aliasProvided) {
      String result;
      var customQuery = SqlBasedDataSourceHelper.GetCustomQuery(dsItem);
      if (customQuery != null) {
        // The alias is added only when this provider needs one and the caller has not supplied its
        // own. The server-side delegate passes true because it appends its own AS. For example,
        // custom query "SELECT * FROM t" becomes "(SELECT * FROM t)" followed by the fixed alias.
        string aliasSuffix = fromSubQueryNeedsAlias && !aliasProvided ? " AS RevealCustomQuery" : "";
        result = "(" + customQuery + ")" + aliasSuffix;
      } else {
        result = GetTableName(dataSource, dsItem);
      }
      return result;
    }

    /// <summary>
    /// Base behaviour reports the feature as unavailable through errorHandler. Providers that
    /// support procedures override this method.
    /// </summary>
    protected virtual TaskHandle RunStoredProcedure(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader,
        DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
      errorHandler(new ReportPlusError("Not implemented: stored procedures"));
      return new TaskHandle();
    }

    public TaskHandle GetQuery(IDataLayerContext context, BaseDataSource ds,
        BaseDataSourceItem dsItem, DataSpec dataSpec, DataLayerQuerySuccessBlock handler,
        DataLayerErrorBlock errorHandler) {

      // The work runs on the context's executor, and the handle returned at once has no cancel
      // action tied to it.
      context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate() {
        if (IsStoredProcedure(dsItem)) {
          handler(null);
          return;
        }
        // This uses the plain table name, not the subquery wrapper. A stored custom query is
        // returned as is, and the generated SELECT is used only when none is stored or the stored
        // text is empty.
        String tableName = GetTableName(ds, dsItem);
        SqlBaseQueryBuilder queryBuilder = GetQueryBuilder(tableName, null, null, context, null);
        queryBuilder.IgnoreFieldHiding = true; // keeps the field browser consistent
        SqlCustomQuery result = new SqlCustomQuery();
        if (dsItem.Parameters.ContainsKey(EngineConstants.RPCustomQuery)) {
          result.Query = (string)dsItem.Parameters.GetObjectValue(EngineConstants.RPCustomQuery);
        }
        if (String.IsNullOrEmpty(result.Query)) {
          result.Query = queryBuilder.GetQuery(0);
        }
        handler(result);
      }), errorHandler);
      return new TaskHandle();
    }

    public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request,
        IDataLoader dataLoader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {

      // Assigned inside the async block, so cancelling the returned handle reaches the client only
      // if that block has already started the query.
      TaskHandle clientTask = null;
      context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate () {
        String tableNameOrSubQuery = GetTableNameOrSubQuery(request.DataSource, request.DataSourceItem, false);
        SqlBaseQueryBuilder queryBuilder = GetQueryBuilder(tableNameOrSubQuery, null, request.Filters,
          context, request.RequestContext);
        queryBuilder.IgnoreFieldHiding = true; // keeps the field browser consistent
        string distinctQuery = queryBuilder.GetDistinctValuesQuery(
          request.FieldName,
          request.FieldType,
          request.SearchTerm,
          request.AdditionalSelectedFields,
          NativeDataLayerUtility.UnwrapInt(request.MaxRows, 0),
          false /* isSegmentByDefault */,
           request.Sort == false /* orderByCount */
        );
        // Don't create connection if not necessary
        if (!EnsureConnectionParameters(request.DataSource, errorHandler)) {
          return;
        }
        ISqlClient client = CreateClient(request.DataSource, request.DataSourceItem);
        logger.Debug("[{}] running query: {}", GetProviderId(), distinctQuery);
        // The request's selected fields go to the client as the field list that describes the
        // distinct-query result.
        List<Field> additionalFields = request.GetSelectedFields();
        clientTask = client.RunDataQuery(context, request.RequestContext, request.DataSource, request.DataSourceItem, 
          distinctQuery, additionalFields, dataLoader, handler, errorHandler);
      }), errorHandler);

      return new TaskHandle(new DataLayerAsyncBlock(delegate () {
        if (clientTask != null) {
          clientTask.Cancel();
        }
      }));
    }

    /// <summary>
    /// Each of these capability checks returns false only for stored procedure or function items
    /// and true for everything else.
    /// </summary>
    public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter) {
      if (IsStoredProcedure(dsItem)) {
        return false;
      }
      return true;
    }

    public override bool IsSortingSupported(BaseDataSource ds, BaseDataSourceItem dsItem) {
      if (IsStoredProcedure(dsItem)) {
        return false;
      }
      return true;
    }

    public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem) {
      if (IsStoredProcedure(dsItem)) {
        return false;
      }
      return true;
    }

    public override bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field) {
      if (IsStoredProcedure(dsItem)) {
        return false;
      }
      return true;
    }

    public override bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem) {
      return IsDistinctSupported(ds, dsItem, null);
    }

    /// <summary>
    /// Having either property key is enough to mark the item; the value stored under it is not
    /// checked.
    /// </summary>
    public static bool IsStoredProcedure(BaseDataSourceItem dsItem) {
      return dsItem.Properties.ContainsKey(EngineConstants.ProcedurePropertyName)
        || dsItem.Properties.ContainsKey(EngineConstants.FunctionPropertyName);
    }

    /// <summary>
    /// The procedure name wins over the function name, and the result is null when neither property
    /// is set.
    /// </summary>
    public static string GetProcedureOrFunctionName(BaseDataSourceItem dsItem) {
      string functionOrProcedureName = (string)dsItem.Properties
        .GetObjectValue(EngineConstants.ProcedurePropertyName);
      if (functionOrProcedureName == null) {
        functionOrProcedureName = (string)dsItem.Properties
          .GetObjectValue(EngineConstants.FunctionPropertyName);
      }
      return functionOrProcedureName;
    }

    public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request,
        DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
      if (!EnsureConnectionParameters(request.DataSource, errorHandler)) {
        // Unlike LoadData, this path returns null rather than an empty handle when the parameters
        // are rejected.
        return null;
      }
      return CreateClient(request.DataSource, null).VerifyConnection(context, request.Context, request.DataSource, 
        request.AuthenticationInfo, handler, errorHandler);
    }

    /// <summary>
    /// Several callers pass null for selectedFields, filters or the contexts, so overrides must
    /// accept nulls.
    /// </summary>
    protected virtual SqlBaseQueryBuilder GetQueryBuilder(string tableName, List<Field> selectedFields, List<Field> filters,
        IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext) {
      return new SqlBaseQueryBuilder(tableName, filters, dataLayerContext, requestContext) {
        SelectedFields = selectedFields
      };
    }

    /// <summary>
    /// Returns null when the item has no Table property.
    /// </summary>
    protected virtual string GetTableName(BaseDataSource dataSource, BaseDataSourceItem dsItem) {
      return (string)dsItem.Properties.GetObjectValue("Table");
    }

    #region ITableAggregationDataProvider members

    public override bool IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem, SummarizationSpec summarization) {
      return false; // Local provider will execute aggregation if the derived SQL provider doesn't do it.
    }

    /// <summary>
    /// Builds column metadata, including SQL for calculated fields, then wraps subclass-provided
    /// storage in a DbDataset and passes it to handler synchronously. In the base class
    /// CreateAggregationDatasetStorage returns null.
    /// </summary>
    public virtual TaskHandle GetAggregationDataset(IDataLayerContext context, ProviderDataRequest request, 
      List<Field> sortedCalculatedFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler) {
      BaseDataSource dataSource = request.DataSource;
      BaseDataSourceItem dataSourceItem = request.DataSourceItem;
      if (!EnsureConnectionParameters(request.DataSource, errorHandler)) {
        return null;
      }
      ISqlClient client = CreateClient(dataSource, dataSourceItem);
      string tableNameOrSubQuery = GetTableNameOrSubQuery(dataSource, dataSourceItem, false);

      Dictionary<string, Object> variables = new Dictionary<string, object>();
      // The user's time zone is exposed to calculated-field SQL as the _userTimeZone variable. It
      // is left out when no time zone is set.
      if (request.RequestContext.UserTimeZone != null) {
        variables["_userTimeZone"] = request.RequestContext.UserTimeZone;
      }
      DatasetMetadata metadata = DatasetMetadata(context, request.SelectedFields, sortedCalculatedFields, null, 
        errorHandler, tableNameOrSubQuery, variables);
      // Null metadata means SQL for the calculated fields could not be produced. The method then
      // ends with an empty handle and never calls handler.
      if (metadata == null) {
        return new TaskHandle();
      }

      DbDataset dbDataset = new DbDataset(CreateAggregationDatasetStorage(context, request.RequestContext.UserContext,
         tableNameOrSubQuery, client, metadata, dataSource, dataSourceItem));
      handler(dbDataset);
      return new TaskHandle();
    }

    /// <summary>
    /// Starts from the columns of the selected fields and then appends one DatasetField per
    /// calculated field, each carrying its SQL expression. The expression list lines up with
    /// sortedCalculatedFields by index. For example, two calculated fields take expressions[0] and
    /// expressions[1] in the order given.
    /// </summary>
    public DatasetMetadata DatasetMetadata(IDataLayerContext context, List<Field> selectedFields, 
      List<Field> sortedCalculatedFields, ISqlFieldReferenceProducer referenceProducer,
      DataLayerErrorBlock errorHandler, string tableNameOrSubQuery, Dictionary<string, Object> globalVariables) {
      // we create the metadata dataset with the columns selected for the widget ...
      DatasetMetadata metadata = EngineUtility.GetMetadataFromFields(tableNameOrSubQuery, selectedFields);

      int numberOfCalculatedFieldsInDecreasingOrder = sortedCalculatedFields == null ? 0 : sortedCalculatedFields.Count;
      if (numberOfCalculatedFieldsInDecreasingOrder > 0) {
        CalculatedFieldsTransformation transformation =
            new CalculatedFieldsTransformation(sortedCalculatedFields, sortedCalculatedFields);
        // The generator gets the global variables and field reference producer before any SQL is
        // generated. The producer is null for plain aggregation and a
        // JoinExpressionFieldReferenceProducer for joins.
        BaseSqlQueryGenerator visitor = CreateQueryGenerator(tableNameOrSubQuery, metadata);
        visitor.GlobalVariables = globalVariables;
        visitor.SqlFieldReferenceProducer = referenceProducer;
        List<string> calculatedFieldExpressions = transformation.GetSelectClause(context, metadata, 
          visitor, null, errorHandler);
        if (calculatedFieldExpressions == null) {
          return null;
        }
        for (int i = 0; i < numberOfCalculatedFieldsInDecreasingOrder; i++) {
          Field field = sortedCalculatedFields[i];
          DatasetField datasetField = new DatasetField(field.FieldName, field.FieldType);
          datasetField.Expression = calculatedFieldExpressions[i];
          metadata.Fields.Add(datasetField);
        }
      }

      return metadata;
    }

    #endregion

    protected virtual BaseSqlQueryGenerator CreateQueryGenerator(string tableName,
        DatasetMetadata metadata) {
      // default implementation does not create create query generator since most SQL based providers
      // does not need it (they can run QueryGeneratorVisitor logic directly in the SQL client)
      // The SqlDotNetProvider base class re-implements it. The derived classes use it
      // in order to push the calculated field logic into the database. (e.g. Microsoft SQL Server or
      // MySQL with LOCAL option).

      return null;
    }

    protected virtual IDbDatasetStorage CreateAggregationDatasetStorage(IDataLayerContext context, 
      IDataLayerUserContext userContext, string tableName, ISqlClient client, DatasetMetadata metadata, 
      BaseDataSource ds, BaseDataSourceItem dsItem) {
      // by default we return null, the caller will create the default storage. SqlDotNetProvider
      // overrides this. E.g. It will create a FileSystemDatasetStorage that sometimes will populate
      // the columns with Table along with columns.
      return null;
    }

    #region IProvideServerSideProcessingDelegate Members

    /// <summary>
    /// Transforms the widget to query the main data source and all joins in a single query.
    /// </summary>
    /// <param name="newWidget">The widget that needs to be transformed to a server side processing widget.</param>
    /// <param name="widgetContext">The widget context.</param>
    /// <param name="errorHandler">The error handler.</param>
    public virtual bool TransformToServerSideProcessing(IDataLayerContext context, Widget newWidget, 
        WidgetContext widgetContext, DataLayerErrorBlock errorHandler) {
      return serverSideProcessingTransformer.TransformToServerSideProcessing(context, 
        newWidget, widgetContext, errorHandler);
    }

    /// <summary>
    /// A field with a TableAlias comes from a joined table, so its column name is taken from the
    /// blended field name and qualified with that alias. Any other field is qualified with
    /// mainTableAlias. For example, "Price" with no alias and main alias "MainTable" gives
    /// MainTable. followed by the delimited Price.
    /// </summary>
    public string QualifiedFieldReference(Field field, string mainTableAlias) {
      if (field.TableAlias != null) {
        String name = DataBlendingModelUtils.AttributeFromFieldName(field.FieldName);
        return QualifiedFieldReference(field.TableAlias, name);
      } else {
        return QualifiedFieldReference(mainTableAlias, field.FieldName);
      }
    }

    /// <summary>
    /// A null alias gives just the delimited name with no table prefix.
    /// </summary>
    public String QualifiedFieldReference(string alias, String name) {
      return (alias != null ? alias + "." : "")
             + EngineUtility.DelimitSqlIdentifier(name, identifierDelimiter);
    }

    /// <summary>
    /// Builds a throwaway builder on a placeholder table name only to reuse its identifier
    /// escaping.
    /// </summary>
    public String GetSafeIdentifier(string fieldName) {
      return GetQueryBuilder("dummy", null, null, null, null).GetSafeIdentifier(fieldName);
    }
    #endregion

    /// <summary>
    /// Each call creates a new delegate with its own empty query buffer.
    /// </summary>
    public IServerSideProcessingDelegate CreateServerSideProcessingDelegate(IDataLayerContext dataLayerContext) {
      return new SqlBaseProviderServerSideProcessingDelegate(dataLayerContext, this);
    }

    /// <summary>
    /// The base accepts every data source. Overrides validate connection settings and return false
    /// to stop the request.
    /// </summary>
    protected virtual bool EnsureConnectionParameters(BaseDataSource baseDataSource, 
      DataLayerErrorBlock errorHandler) {
      return true;
    }
  }

  /// <summary>
  /// Resolves field names found in calculated-field expressions into column references qualified by
  /// the main or joined table alias. The list of all fields is used to find each field's table
  /// alias.
  /// </summary>
  public class JoinExpressionFieldReferenceProducer : ISqlFieldReferenceProducer {

    private readonly List<Field> allFields;

    private readonly string mainTableAlias;

    private readonly SqlBaseProvider sqlProvider;

    public JoinExpressionFieldReferenceProducer(List<Field> allFields, string mainTableAlias,
        SqlBaseProvider sqlProvider) {
      this.allFields = allFields;
      this.mainTableAlias = mainTableAlias;
      this.sqlProvider = sqlProvider;
    }

    public Object FieldReferenceSql(string fieldName, DataLayerErrorBlock errorBlock) {
      // An unknown field name is reported through errorBlock, and the null return stops SQL
      // generation for that expression.
      Field field = DashboardModelUtils.GetField(allFields, fieldName);
      if (field == null) {
        errorBlock(new ReportPlusError("Cannot generate sql for unknown field: " + fieldName));
        return null;
      }
      string sql = sqlProvider.QualifiedFieldReference(field, mainTableAlias);
      if (sql == null) {
        errorBlock(new ReportPlusError("Doesn't know how to generate a field reference sql for " + fieldName));
      }
      return sql;
    }
  }
}
