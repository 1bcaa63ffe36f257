/*
 * Builds SQL query strings for one table source from a list of dashboard fields with their filters
 * and sort settings, plus an optional summarization of row and column dimensions and aggregated
 * values. Process runs once and fills shared lists of select terms, WHERE, GROUP BY and ORDER BY
 * clauses and result column metadata. The distinct-value, paged and plain query methods call
 * Process first and then assemble text from those lists. The total-row, total-column, grand-total
 * and metadata methods only read the lists as they stand. Dialect differences are handled through
 * protected flags and virtual hooks. The defaults emit bracket-quoted identifiers, TOP, COLLATE
 * NOCASE and strftime date bucketing, and filters on aggregated values are applied through an
 * outer query over the grouped one.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.ReportPlus;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Process runs only once per instance, so changing SelectedFields, IgnoreFieldHiding or the
    /// dialect flags after the first query call has no effect on the clause lists already built.
    /// </summary>
    public class SqlBaseQueryBuilder
    {
 
        /// <summary>
        /// Both contexts are only passed through, to date range resolution in ProcessDateFilter and
        /// to the date aggregation hook.
        /// </summary>
        protected readonly IDataLayerContext dataLayerContext;
        protected readonly IDataLayerRequestContext requestContext;
        
        /// <summary>
        /// FROM source used by every generated query and subquery. ProcessSummarization temporarily
        /// swaps it for the grouped query while it builds value-filter subqueries, then restores
        /// it.
        /// </summary>
        protected string table;
        /// <summary>
        /// When set, row limits are written as a trailing LIMIT n instead of TOP n after SELECT; it
        /// only matters while limitInQuery is true.
        /// </summary>
        protected bool useAnsiSqlLimit;
        protected bool limitInQuery;          // handle TOP/LIMIT within query or by clipping rectangle after query
        /// <summary>
        /// When set, nested queries are written as the CTEs _rp_main_table and _rp_post_table in a
        /// WITH list instead of parenthesized derived tables.
        /// </summary>
        protected bool useWithForNestedSelects;
        protected NativeSqlBaseDateTimeFormatter dateTimeFormatter;
        /// <summary>
        /// Wraps the top and bottom item subqueries as IN (SELECT * FROM (...) SUBQUERY), so the
        /// limited inner select gets a derived-table alias.
        /// </summary>
        protected bool shouldNestSubquery;
        /// <summary>
        /// Appends the alias SUBQUERY after each parenthesized derived table that BuildQuery and
        /// ProcessSummarization create.
        /// </summary>
        protected bool shouldAppendSubquery;
        protected bool nullIfIsUnavailable;                // if nullif() function is not available it can be simulated with case/when expression
        protected bool assumeCaseInsensitiveStringCompare; // if collation is absent, the sql engine auto casts same-case strings
        protected bool projectionNotSupported;             // queries like SELECT * FROM table GROUP BY field are not allowed in sql server   
        protected bool skipOrderByForSummarization;        // temporary - should be controlled by DataLayer, but this is a temporary work around
                                                           // for versions of Glow that don't send fields across columns and rows to order by
        protected bool assumeNullsFirstSorting;            // sql server ascending sorting puts null values first
        protected bool aggregationAliasIsActualFieldName;  // for functions that return double, in aggregations, we can use a print-safe version of
                                                           // the field name (e.g. Min(Sales) As [Min_of_Sales]) to signal that the data is already prepared
        protected bool usePositionAlias;                   // While Sql Server and SQLite allows alias in group by clause (so you can use GROUP BY fieldName),
                                                           // other dialects, like Postgres, do not need aliases but positions (so you must use GROUP BY 1, 2, etc)

        public bool IgnoreFieldHiding { get; set; }
        /// <summary>
        /// When no fields are selected, true makes BuildQuery write SELECT * instead of listing
        /// every metadata field by name.
        /// </summary>
        public bool SelectAllFields { get; set; }
        /// <summary>
        /// Explicit projection: when non-empty, Process selects exactly these fields and filter
        /// fields are not added to the select list, though their filters and sorting still apply.
        /// </summary>
        public List<Field> SelectedFields { get; set; }

        protected static readonly ILogger logger = LoggerFactory.Instance.GetLogger("SqlBaseQueryBuilder");

        /// <summary>
        /// Set, not thrown, when a summarized field is missing from the metadata or the
        /// summarization ordering hits an unsupported flag combination. Generation goes on with
        /// whatever was processed, so callers must check it after building.
        /// </summary>
        public ReportPlusError LastError { get; private set; }

        private List<Field> filters;
        private SummarizationSpec summarizationSpec;
        private string mainTableName;
        private string mainTableDefinition;
        /// <summary>
        /// AppendClause casts every element to string, so this and the other object lists must hold
        /// only strings.
        /// </summary>
        private List<object> selectedFieldNames;
        private List<object> whereClauses;
        private List<object> orderByClauses;
        private List<object> groupByClauses;
        /// <summary>
        /// Null until a value filter needs an outer query; BuildQuery uses its null-ness to decide
        /// whether to wrap the grouped query and on which select the TOP goes.
        /// </summary>
        private List<object> postWhereClauses;
        /// <summary>
        /// Null unless a value field is sorted; when set, its ORDER BY follows the outermost select
        /// and the regular orderByClauses are not written.
        /// </summary>
        private List<object> postOrderByClauses;
        private DatasetMetadata tableMetadata;
        /// <summary>
        /// Parallel lists that describe the result columns: index i of each list refers to the same
        /// column, and GetResultMetadata zips them back together.
        /// </summary>
        private List<object> resultFieldIds;
        private List<object> resultFieldLabels;
        private List<object> resultFieldTypes;
        /// <summary>
        /// Maps a select alias to the expression behind it. The two aggregation-field helpers fill
        /// it, and the map is read back when ORDER BY must use the expression instead of the alias.
        /// </summary>
        private CPDictionary definedAliases;
        private bool processed;

        /// <summary>
        /// Without metadata no result columns are recorded, so GetResultMetadata returns the null
        /// metadata as given.
        /// </summary>
        public SqlBaseQueryBuilder(string tableName, List<Field> filtersList, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
            : this(tableName, filtersList, dataLayerContext, requestContext, null, null) { }

        public SqlBaseQueryBuilder(string tableName, List<Field> filtersList, IDataLayerContext dataLayerContext,
                IDataLayerRequestContext requestContext, SummarizationSpec summarization, DatasetMetadata metadata)
        {
            this.dataLayerContext = dataLayerContext;
            this.requestContext = requestContext;
            this.table = tableName;
            this.filters = filtersList;
            this.summarizationSpec = summarization;
            this.tableMetadata = metadata;
            SelectAllFields = false;
            IgnoreFieldHiding = false;

            this.selectedFieldNames = new List<object>();
            this.whereClauses = new List<object>();
            this.orderByClauses = new List<object>();
            this.groupByClauses = new List<object>();

            this.resultFieldIds = new List<object>();
            this.resultFieldLabels = new List<object>();
            this.resultFieldTypes = new List<object>();

            // Limits are emitted inside the SQL by default; clearing this routes them through
            // ProcessQuery instead. Every other dialect flag keeps its default of false.
            limitInQuery = true;

            dateTimeFormatter = new NativeSqlBaseDateTimeFormatter();
            definedAliases = new CPDictionary();
        }

        /// <summary>
        /// Order matters. Selected fields go first so ProcessFilters knows whether to auto-select
        /// filter fields. Filters go before summarization because ProcessSummarization keeps the
        /// WHERE clauses, nests them into inner queries and replaces the select and group lists
        /// built earlier.
        /// </summary>
        public void Process()
        {

            if (processed) {
                return;
            }
               
            ProcessSelectedFields();
            ProcessFilters(filters);
            ProcessSummarization();
            processed = true;
        }

        /// <summary>
        /// Every column reference and alias in the generated SQL passes through here, so overriding
        /// it changes quoting everywhere at once.
        /// </summary>
        public virtual string GetSafeIdentifier(string fieldName)
        {
            return EngineUtility.DelimitSqlIdentifier(fieldName, SqlIdentifierDelimiterType.Brackets);
        }

        /// <summary>
        /// Capability hooks: the defaults describe an engine that accepts aliases in GROUP BY and
        /// ORDER BY, ORDER BY expressions and COLLATE, but not NULLS FIRST or NULLS LAST.
        /// ProcessSummarization and AddOrderByClause branch on them.
        /// </summary>
        protected virtual bool SupportsGroupByAlias() { 
            return true; 
        }
    
        protected virtual bool SupportsOrderByExpressions() {
            return true;
        }

        protected virtual bool SupportsOrderByAlias()
        {
            return true; // if it doesn't support order by alias, it supports order by expressions`
        }

        protected virtual bool SupportsCollate() {
            return true; 
        }

        protected virtual bool SupportsNullsFirst() {
            return false;
        }

        /// <summary>
        /// Informational for callers; GetPagedQuery builds its text whether or not this returns
        /// true.
        /// </summary>
        public virtual bool SupportsPaging() {
            return false;
        }

        /// <summary>
        /// Returns the distinct values of one column, narrowed by an optional case-insensitive
        /// substring search and by the builder's own WHERE clauses, grouped by the column and
        /// sorted ascending. Additional fields are carried as MIN(field) per group. Example with
        /// search Ab, maxRows 10, TOP mode and a string field: SELECT TOP 10 [F] FROM t WHERE
        /// LOWER([F]) LIKE '%ab%' GROUP BY [F] ORDER BY LOWER([F]) ASC.
        /// </summary>
        public virtual string GetDistinctValuesQuery(string fieldId, DashboardDataType fieldType, string search, List<String> additionalSelectedFields, int maxRows, bool notNull, bool keepOriginalOrdering)
        {
            Process();
            StringBuilder query = new StringBuilder();

            String identifier = GetSafeIdentifier(fieldId);
            bool additionalFields = additionalSelectedFields != null && additionalSelectedFields.Count > 0;

            // With keepOriginalOrdering the _rp_rowid column is selected as MIN per value and used
            // as the sort key, so each value appears in the order of its first row. Otherwise the
            // value column itself is the sort key.
            string rowIdName = keepOriginalOrdering ? "_rp_rowid" : fieldId;

            if (keepOriginalOrdering) {
                // EnsureStringInList returns a copy, so the caller's list is left untouched, and
                // _rp_rowid is not selected twice when the caller already asked for it.
                additionalSelectedFields = EnsureStringInList(additionalSelectedFields, rowIdName);
                additionalFields = true;
            }

            query.Append("SELECT");
            // There are three limit modes: TOP here, LIMIT at the end, or neither, in which case
            // ProcessQuery gets the finished text and maxRows. A maxRows of zero or less means no
            // limit in all three.
            if (limitInQuery && maxRows > 0 && !useAnsiSqlLimit) {
                query.Append(" TOP ");
                query.Append(NativeDataLayerUtility.IntToString(maxRows));
            }
            query.Append(" ");
            query.Append(identifier);

            if (additionalFields) {
                foreach (String field in additionalSelectedFields) {
                    query.Append(", MIN(");
                    query.Append(GetSafeIdentifier(field));
                    query.Append(") AS ");
                    query.Append(GetSafeIdentifier(field));
                }
            }

            query.Append(" FROM ");
            query.Append(this.table);
            query.Append("\n");

            // Holds the connector for the next condition. It stays empty until a condition is
            // written, so the notNull test and the stored WHERE clauses chain with AND after the
            // search term.
            string where = "";

            if (search != null && search.Length > 0) {
                query.Append("WHERE ");
                query.Append(GetLowerExpression(identifier));
                query.Append(" LIKE '%");
                query.Append(EscapeStringValue(search.ToLowerInvariant()));
                query.Append("%'\n");
                where = "AND\n";
            }
            else if (notNull || whereClauses.Count > 0) {
                // WHERE is opened here only when no search condition opened it; AppendClause then
                // gets an empty prefix and only starts a new line before the stored clauses.
                query.Append("WHERE ");
            }

            if (notNull) {
                if (where.Length > 0) {
                    query.Append(where);
                }
                query.Append(identifier);
                query.Append(" IS NOT NULL ");
                where = "AND";
            }

            AppendClause(where, whereClauses, " AND ", query);

            query.Append(" GROUP BY ");
            query.Append(identifier);

            query.Append(" ORDER BY ");
            // String values sort through LOWER so that case does not separate equal words; with
            // keepOriginalOrdering the row id is the key and is used as is.
            if (!keepOriginalOrdering && fieldType == DashboardDataType.String) {
                query.Append(GetLowerExpression(GetSafeIdentifier(rowIdName)));
            }
            else {
                query.Append(GetSafeIdentifier(rowIdName));
            }

            query.Append(" ASC");

            if (limitInQuery && maxRows > 0 && useAnsiSqlLimit) {
                query.Append("\nLIMIT ");
                query.Append(NativeDataLayerUtility.IntToString(maxRows));
            }

            if (!limitInQuery && maxRows > 0) {
                return ProcessQuery(NativeDataLayerUtility.GetStringFromBuilder(query), maxRows);
            }
            
            return NativeDataLayerUtility.GetStringFromBuilder(query);
        }
        
        /// <summary>
        /// Returns a new list holding the values in order, with value appended if it was absent; a
        /// null values list yields a one-element list.
        /// </summary>
        private List<string> EnsureStringInList(List<string> values, string value) {
            List<string> newList = new List<string>();

            bool found = false;
            
            if (values != null) {
                foreach (string s in values) {
                    if (s == value) {
                        found = true;
                    }
                    newList.Add(s);
                }
            }

            if (!found) {
                newList.Add(value);
            }

            return newList;
        }

        /// <summary>
        /// Hook called with the finished text and the row count whenever limitInQuery is false and
        /// a limit applies. The base returns the text unchanged, so no limit is written into the
        /// SQL.
        /// </summary>
        protected virtual string ProcessQuery(string query, int maxRows)
        {
            return query;
        }

        /// <summary>
        /// Builds the full query without a row limit and makes sure it has an ORDER BY, appending
        /// ORDER BY 1 when none is present so the row order is defined. ORDER BY clauses are
        /// generated only when there is no summarization or it has no column dimensions.
        /// </summary>
        public virtual string GetPagedQuery(int pageSize, int pageOffset)
        {
            Process();
            StringBuilder query = new StringBuilder();
            bool ignoreOrderBy = summarizationSpec == null || summarizationSpec.Columns.Count == 0;
            string newQuery = BuildQuery(0, ignoreOrderBy);
            query.Append(newQuery);
            if (!NativeStringUtility.Contains(newQuery, "ORDER BY")) {
                query.Append(" ORDER BY 1 ");
            }
            return NativeDataLayerUtility.GetStringFromBuilder(query);
        }

        /// <summary>
        /// Same ORDER BY rule as GetPagedQuery: sorting is emitted only when the summarization has
        /// no column dimensions. A maxRecords of zero or less means no limit.
        /// </summary>
        public virtual string GetQuery(int maxRecords)
        {
            Process();
            bool withoutOrderBy = summarizationSpec == null || summarizationSpec.Columns.Count == 0;
            return BuildQuery(maxRecords, withoutOrderBy);
        }
        
        /// <summary>
        /// Total queries reuse the builder's WHERE clauses but build their own select, group and
        /// order lists, so Process must have run and a summarization must be present. This one
        /// groups by the column dimensions and returns null when there are none.
        /// </summary>
        public IQuery GetQueryForTotalRow()
        {
            if (summarizationSpec.Columns.Count == 0) {
                return null;
            }
            return GetQueryForTotalWithFields(summarizationSpec.Columns);
        }
        
        /// <summary>
        /// Groups by the row dimensions; it returns null when the summarization has no column
        /// dimensions.
        /// </summary>
        public IQuery GetQueryForTotalColumn()
        {
            if (summarizationSpec.Columns.Count == 0) {
                return null;
            }
            return GetQueryForTotalWithFields(summarizationSpec.Rows);
        }
        
        /// <summary>
        /// Passing null selects no dimensions, so the values are aggregated over the whole filtered
        /// table in one row. It returns null when there are no values or no dimensions at all.
        /// </summary>
        public IQuery GetQueryForGrandTotalCells()
        {
            if ((summarizationSpec.Columns.Count == 0 && summarizationSpec.Rows.Count == 0) || summarizationSpec.Values.Count == 0) {
                return null;
            }
            return GetQueryForTotalWithFields(null);
        }

        /// <summary>
        /// Describes the columns of the main query. When nothing was recorded, because metadata was
        /// not supplied or no field was selected, the table metadata is returned as given, possibly
        /// null.
        /// </summary>
        public DatasetMetadata GetResultMetadata()
        {
            if (resultFieldIds == null || resultFieldIds.Count == 0) {
                return tableMetadata;
            }

            DatasetMetadata metadata = new DatasetMetadata();
            
            int count = resultFieldIds.Count;
            for (int i = 0; i < count; i++) {
                // The casts rely on the three lists having been filled in step, with ids as
                // strings and types as DashboardDataType values.
                DatasetField field = new DatasetField((string)resultFieldIds[i], (DashboardDataType)resultFieldTypes[i]);
                field.Label = (string)resultFieldLabels[i];
                metadata.AddField(field);
            }
            
            return metadata;
        }

        /// <summary>
        /// Assembles the main query in up to three layers: an optional WITH prefix for a nested
        /// grouped table, the inner select over table, and an outer select when value filters
        /// exist. A false generateOrderBy suppresses orderByClauses but not postOrderByClauses.
        /// </summary>
        private string BuildQuery(int maxRecords, bool generateOrderBy)
        {
            // used only for adding a "with" clause for mysql database (primarily for ADO Providers, which are used for
            // running grid previews on MySQL and Amazon Redshift)

            StringBuilder withClausePart = null;
            // mainTableName and mainTableDefinition are set only by ProcessSummarization in WITH
            // mode when a value filter exists; the prefix is joined to the front of the finished
            // text at the end.
            if (useWithForNestedSelects && mainTableName != null && mainTableDefinition != null) {
                withClausePart = new StringBuilder();
                withClausePart.Append("WITH ");
                withClausePart.Append(mainTableName);
                withClausePart.Append(" AS (");
                withClausePart.Append(mainTableDefinition);
                withClausePart.Append(") ");
            }
                
            StringBuilder query = new StringBuilder();
            // When projectionNotSupported is set, no SELECT part is written and the text starts at
            // FROM.
            if (!projectionNotSupported) {
                query.Append("SELECT ");
                // TOP goes on the inner select only when no outer query follows. With post-where
                // clauses it moves to the outer select, so it counts rows that passed the value
                // filters.
                if (postWhereClauses == null && limitInQuery && !useAnsiSqlLimit && maxRecords > 0) {
                    query.Append(" TOP ");
                    query.Append(NativeDataLayerUtility.IntToString(maxRecords));
                    query.Append(" ");
                }

                // Without explicit select terms the metadata fields are listed one by one, for
                // example [A], [B], [C]; without metadata, or with SelectAllFields, the list falls
                // back to *.
                if (selectedFieldNames.Count == 0) {
                    if (tableMetadata != null && !SelectAllFields) {
                        bool first = true;
                        foreach (DatasetField field in tableMetadata.Fields) {
                            if (first) {
                                first = false;
                            }
                            else {
                                query.Append(", ");
                            }
                            query.Append(GetSafeIdentifier(field.Name));
                        }
                    }
                    else {
                        query.Append("* ");
                    }
                }
                else {
                    AppendClause(null, selectedFieldNames, ", ", query);
                }
            }

            query.Append("\n FROM ");
            query.Append(table);
            query.Append(" ");
            AppendClause("WHERE", whereClauses, " AND ", query);
            AppendClause("GROUP BY", groupByClauses, ", ", query);

            // ORDER BY is left out of the inner query whenever an outer query or a WITH definition
            // wraps it, since ordering inside a subquery is not kept. Post-order clauses are
            // appended after the outer query instead; under post-where clauses the ORDER BY goes
            // on the outer select.
            bool orderByClausesApply = generateOrderBy && postOrderByClauses == null && withClausePart == null;
            if (orderByClausesApply && postWhereClauses == null) {
                AppendClause("ORDER BY", orderByClauses, ", ", query);
            }

            // Wraps the grouped query so that post-where conditions on aggregate aliases become a
            // plain WHERE. In WITH mode it adds the CTE _rp_post_table and continues an existing
            // WITH list with a comma, giving WITH _rp_main_table AS (...) , _rp_post_table AS
            // (inner) SELECT * FROM _rp_post_table WHERE ...
            if (postWhereClauses != null) {
                string preQuery = NativeDataLayerUtility.GetStringFromBuilder(query);
                query = new StringBuilder();

                if (useWithForNestedSelects) {
                    if (withClausePart == null) {
                        query.Append("WITH ");
                    }
                    else {
                        query.Append(", ");
                    }
                    query.Append("_rp_post_table AS (");
                    query.Append(preQuery);
                    query.Append(") ");
                    preQuery = "_rp_post_table";
                }
                else {
                    preQuery = "(" + preQuery + ")";
                    if (shouldAppendSubquery) {
                        preQuery += " SUBQUERY ";
                    }
                }

                query.Append("SELECT ");
                if (limitInQuery && !useAnsiSqlLimit && maxRecords > 0) {
                    query.Append(" TOP ");
                    query.Append(NativeDataLayerUtility.IntToString(maxRecords));
                    query.Append(" ");
                }

                query.Append(" * FROM ");
                query.Append(preQuery);
                query.Append(" ");
                AppendClause("WHERE", postWhereClauses, " AND ", query);
                if (orderByClausesApply) {
                    AppendClause("ORDER BY", orderByClauses, ", ", query);
                }
            }

            if (postOrderByClauses != null) {
                AppendClause("ORDER BY", postOrderByClauses, ", ", query);
            }

            // LIMIT always ends the whole text, so it limits the outermost select.
            if (limitInQuery && useAnsiSqlLimit && maxRecords > 0) {
                query.Append("\nLIMIT ");
                query.Append(NativeDataLayerUtility.IntToString(maxRecords));
            }

            string queryStr = NativeDataLayerUtility.GetStringFromBuilder(query);

            if (withClausePart != null) {
                queryStr = NativeDataLayerUtility.GetStringFromBuilder(withClausePart) + " " + queryStr;
            }

            if (!limitInQuery && maxRecords > 0) {
                return ProcessQuery(queryStr, maxRecords);
            }

            return queryStr;
        }

        /// <summary>
        /// String fields sort without regard to case. ProcessFilters, ProcessSummarization and the
        /// total queries all consult this hook, so an override changes sorting in all of them.
        /// </summary>
        protected virtual bool IgnoreCaseOrderingByField(Field field)
        {
            return field != null && field.FieldType == DashboardDataType.String;
        }

        /// <summary>
        /// Builds one total query. The given dimensions are selected and grouped by alias,
        /// expression or date bucket, every non-calculated value is aggregated, and the builder's
        /// WHERE clauses are applied. The returned SqlQuery carries column types in select order:
        /// the dimension dataset fields, then a Number field per value. Missing dimensions are
        /// logged, recorded in LastError and skipped. With nothing to select it returns null.
        /// </summary>
        private IQuery GetQueryForTotalWithFields(List<SummarizationDimensionField> fields)
        {
            List<object> selectedFields = new List<object>();
            List<object> groupByList = new List<object>();
            List<object> orderByList = new List<object>();

            List<DatasetField> types = new List<DatasetField>();
            if (fields != null && fields.Count > 0) {
                foreach (SummarizationDimensionField field in fields) {

                    DatasetField datasetField = tableMetadata.GetFieldWithName(field.FieldName);
                    if (datasetField == null) {
                        logger.Error("In Query4Total, field not found: {}", field.FieldName);
                        LastError = new ReportPlusError("Field not found: " + field.FieldName);
                        continue;
                    }
                    DashboardDataType fieldType = datasetField.Type;
                    string alias;
                    string expression;
                    // Date-typed dimensions become a date bucket. ProcessDateAggregationField
                    // fills the local lists passed in and registers the alias in definedAliases,
                    // which the next line reads back to get the raw expression.
                    if (field is SummarizationDateField && tableMetadata != null &&
                       (fieldType == DashboardDataType.Date || fieldType == DashboardDataType.DateTime || fieldType == DashboardDataType.Time)) {

                        alias = ProcessDateAggregationField((SummarizationDateField)field, datasetField, selectedFields, groupByList);
                        expression = (string)definedAliases.Get(alias);
                    }
                    else {
                        String identifier = GetSafeIdentifier(field.FieldName);
                        // A computed dataset field is selected as its expression under the field's
                        // identifier. GROUP BY uses that alias where the dialect allows it and
                        // otherwise repeats the expression.
                        if (datasetField.Expression != null) {
                            selectedFields.Add(datasetField.Expression + " AS " + identifier);
                            expression = datasetField.Expression;
                            if (SupportsGroupByAlias()) {
                                groupByList.Add(identifier);
                            }
                            else {
                                groupByList.Add(datasetField.Expression);
                            }
                        }
                        else {
                            selectedFields.Add(identifier);
                            expression = identifier;
                            groupByList.Add(identifier);
                        }
                        alias = identifier;
                    }

                    // Direction and case handling come from the filter field of the same name;
                    // without one the dimension sorts ascending and case-sensitively.
                    string sorting = "ASC";
                    bool ignoreCase = false;
                    if (filters != null) {
                        Field filter = DashboardModelUtils.GetField(filters, field.FieldName);
                        if (filter != null) {
                            sorting = (filter.Sorting == DashboardSortingType.Desc) ? "DESC" : "ASC";
                            ignoreCase = IgnoreCaseOrderingByField(filter);
                        }
                    }

                    if (!skipOrderByForSummarization) {
                        // When ORDER BY cannot use aliases the underlying expression is sorted
                        // instead, for example the full strftime expression of a date bucket.
                        if (SupportsOrderByAlias()) {
                            AddOrderByClause(orderByList, alias, sorting, ignoreCase, true);
                        }
                        else {
                            AddOrderByClause(orderByList, expression, sorting, ignoreCase, true);
                        }
                    }

                    types.Add(datasetField);
                }
            }
            
            foreach (SummarizationValueField valueField in summarizationSpec.Values) {
                if (!valueField.IsCalculated) {
                    DatasetField dsField = tableMetadata.GetFieldWithName(valueField.FieldName);
                    String safeFieldName = GetSafeIdentifier(valueField.FieldName);
                    // Computed dataset fields are aggregated over their expression, others over
                    // the quoted name. An alias is added only when
                    // aggregationAliasIsActualFieldName is set, and it is either the raw field
                    // name or the aggregation label.
                    string clause = GetSelectClauseForAggregation(valueField.AggregationType, dsField != null && dsField.Expression != null ? dsField.Expression : safeFieldName);
                    if (aggregationAliasIsActualFieldName) {
                        string alias = summarizationSpec.KeepOriginalNameForAggregatedFields ? valueField.FieldName : DashboardModelUtils.GetAggregationLabel(valueField.FieldName, valueField.AggregationType);
                        clause += " AS " + GetSafeIdentifier(alias);
                    }
                    selectedFields.Add(clause);
                    DatasetField datasetField = new DatasetField(valueField.FieldName, DashboardDataType.Number);
                    types.Add(datasetField);
                }
            }

            if (selectedFields.Count == 0) {
                return null;
            }

            StringBuilder query = new StringBuilder();
            AppendClause("SELECT", selectedFields, ",", query);
            query.Append("\nFROM ");
            query.Append(this.table);
            AppendClause("WHERE", whereClauses, " AND ", query);
            AppendClause("GROUP BY", groupByList, ", ", query);
            AppendClause("ORDER BY", orderByList, ", ", query);

            string queryStr = NativeDataLayerUtility.GetStringFromBuilder(query);

            return new SqlQuery(queryStr, types);
        }

        /// <summary>
        /// Adds one or two sort terms to list. Unless nulls are assumed to sort first, they are
        /// forced first when ascending and last when descending: through NULLS FIRST or NULLS LAST
        /// where supported, else through a leading CASE term when aliases are allowed in ORDER BY.
        /// Example with alias [N], ASC, ignoreCase, no COLLATE and no NULLS support: the list gets
        /// (CASE WHEN [N] IS NULL THEN 0 ELSE 1 END) ASC and then LOWER([N]) ASC.
        /// </summary>
        protected virtual void AddOrderByClause(List<object> list, string alias, string sorting, bool ignoreCase, bool takeCareOfNulls)
        {
            string nullsClause = "";
            if (!assumeNullsFirstSorting & takeCareOfNulls) {
                if (SupportsNullsFirst()) {
                    nullsClause = sorting.Equals("DESC") ? " NULLS LAST" : " NULLS FIRST";
                }
                else if (SupportsOrderByAlias()) {
                    String nullCheck = "(CASE WHEN " + alias + " IS NULL THEN 0 ELSE 1 END) " + sorting;
                    list.Add(nullCheck);
                }
            }

            if (SupportsCollate() & ignoreCase) {
                list.Add(alias + " COLLATE NOCASE " + sorting + nullsClause);
            }
            else if (ignoreCase) {
                list.Add(GetLowerExpression(alias) + " " + sorting + nullsClause);
            }
            else {
                list.Add(alias + " " + sorting + nullsClause);
            }
        }

        /// <summary>
        /// Writes a newline, the clause keyword and the terms joined by separator. Null or empty
        /// terms write nothing at all, so optional clauses drop out, and a null clause writes only
        /// the newline to continue a list already started, such as the select list after SELECT.
        /// </summary>
        private void AppendClause(string clause, List<object> terms, String separator, StringBuilder query)
        {
            if (terms == null || terms.Count == 0) {
                return;
            }
            if (clause != null) {
                query.Append("\n");
                query.Append(clause);
                query.Append(" ");
            }
            else {
                query.Append("\n");
            }

            int count = terms.Count;
            for (int i = 0; i < count; i++) {
                String term = (string)terms[i];
                if (i > 0) {
                    query.Append(separator);
                }
                query.Append(term);
            }
        }

        /// <summary>
        /// Only row dimensions drive the main query's ORDER BY; column dimensions are grouped but
        /// not sorted there.
        /// </summary>
        private bool IsInSummarizationRows(string fieldName) {
            foreach (SummarizationDimensionField field in summarizationSpec.Rows) {
                if (field.FieldName == fieldName) {
                    return true;
                }
            }
            return false;
        }

        private void ProcessSelectedFields()
        {
            if (SelectedFields == null || SelectedFields.Count == 0) {
                return;
            }
            foreach (Field field in SelectedFields) {
                // Fields chosen this way are selected by quoted name, not through a dataset
                // expression.
                AddSelectedField(field, GetSafeIdentifier(field.FieldName));
            }
        }

        /// <summary>
        /// Filters compare against the dataset expression behind a computed field, since a WHERE
        /// clause cannot refer to a select alias; plain fields keep the quoted name.
        /// </summary>
        private string ResolveExpression(Field field, string safeIdentifier)
        {
            if (tableMetadata != null) {
                DatasetField datasetField = tableMetadata.GetFieldWithName(field.FieldName);
                if (datasetField != null && datasetField.Expression != null) {
                    return datasetField.Expression;
                }
            }
            return safeIdentifier;
        }

        /// <summary>
        /// Walks every field once and does three independent things. It adds the field to the
        /// select list when there is no explicit projection and the field is not hidden, adds an
        /// ORDER BY when the field is sorted and the query is not summarized, and turns its filter
        /// into WHERE clauses. AllValues filters and null filters add nothing.
        /// </summary>
        private void ProcessFilters(List<Field> fieldsList)
        {
            if (fieldsList == null) {
                return;
            }
            bool selectFields = SelectedFields == null || SelectedFields.Count == 0;
            foreach (Field field in fieldsList) {
                string safeIdentifier = GetSafeIdentifier(field.FieldName);
                if (selectFields && (IgnoreFieldHiding || !field.IsHidden)) {
                    AddSelectedField(field, safeIdentifier);
                }
                if (field.Sorting != DashboardSortingType.None) {
                    if (CanAddOrderBy(field.FieldName)) {
                        AddOrderByClause(orderByClauses, safeIdentifier, GetSortingText(field.Sorting), IgnoreCaseOrderingByField(field), true);
                    }
                }
                Filter filter = field.Filter;
                if (filter != null && filter.FilterType != DashboardFilterEnumType.AllValues) {
                    // From here the identifier is the expression, so the ORDER BY above used the
                    // quoted name while the WHERE terms below use the expression.
                    safeIdentifier = ResolveExpression(field, safeIdentifier);
                    if (filter.FilterType == DashboardFilterEnumType.FilterEmptyValues) {
                        string filterSafeIdentifier;
                        // For strings an empty string also counts as empty: nullif([F], '') is not
                        // null drops both NULL and ''.
                        if (field.FieldType == DashboardDataType.String) {
                            filterSafeIdentifier = NullIfEmptyString(safeIdentifier);
                        }
                        else {
                            filterSafeIdentifier = safeIdentifier;
                        }
                        whereClauses.Add(filterSafeIdentifier + " is not null");
                    }
                    else if (filter.FilterType == DashboardFilterEnumType.SelectedValues && filter.SelectedValues != null) {
                        // A single selected value becomes an equality test. A null, empty or NaN
                        // value is matched as missing through the null wrapper, giving nullif([F],
                        // '') is null, for any field type.
                        if (filter.SelectedValues.Count == 1) {
                            FilterValue filterValue = filter.SelectedValues[0];
                            StringBuilder query = new StringBuilder();
                            if (filterValue.Value == null || filterValue.Value.Equals("") || IsNan(filterValue.Value)) {
                                query.Append(NullIfEmptyString(safeIdentifier));
                                query.Append(" is null");
                            }
                            else {
                                query.Append(safeIdentifier);
                                query.Append(" = ");
                                query.Append(SerializeValue(filterValue.Value, field.FieldType, GetDatabaseType(field)));
                            }
                            whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                        }
                        else {
                            // With several values, for string fields, one or more null or empty
                            // entries add a single OR branch for missing values, and only
                            // non-empty values go into the IN list. For example, the values a,
                            // empty and b give (nullif([F], '') is null OR [F] IN ('a', 'b')).
                            bool hasNullFilter = false;
                            StringBuilder query = new StringBuilder();
                            if (field.FieldType == DashboardDataType.String) {
                                foreach (FilterValue filterValue in filter.SelectedValues) {
                                    if (filterValue.Value == null || filterValue.Value.Equals("")) {
                                        query.Append("(");
                                        query.Append(NullIfEmptyString(safeIdentifier));
                                        query.Append(" is null OR ");
                                        hasNullFilter = true;
                                        break;
                                    }
                                }
                            }
                            query.Append(safeIdentifier);
                            query.Append(" IN (");

                            bool first = true;
                            foreach (FilterValue filterValue in filter.SelectedValues) {
                                if (field.FieldType != DashboardDataType.String || (filterValue.Value != null && !filterValue.Value.Equals(""))) {
                                    string filterSerialization = SerializeValue(filterValue.Value, field.FieldType, GetDatabaseType(field));
                                    // SerializeValue returns null for null values and unsupported
                                    // types; those are skipped so no empty slot is left between
                                    // commas.
                                    if (filterSerialization != null) {
                                        if (first) {
                                            first = false;
                                        }
                                        else {
                                            query.Append(", ");
                                        }
                                        query.Append(filterSerialization);
                                    }
                                }
                            }
                            // Without a null branch, if every selected value serializes to null,
                            // this emits "IN ()", which is not valid SQL.
                            if (first && hasNullFilter) {
                                query.Append("NULL");
                            }
                            query.Append(")");
                            if (hasNullFilter) {
                                query.Append(")");
                            }

                            whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                        }
                    }
                    else if (filter.FilterType == DashboardFilterEnumType.FilterByRule) {
                        ProcessFilterRule(field, filter, field.FieldName, safeIdentifier, field.FieldType);
                    }
                }
            }
        }

        /// <summary>
        /// Turns '' into NULL so that one emptiness test covers both. Dialects without nullif get
        /// the equivalent CASE WHEN [F] = '' THEN NULL ELSE [F] END.
        /// </summary>
        private string NullIfEmptyString(string columnIdentifier)
        {
            if (!nullIfIsUnavailable) {
                return "nullif(" + columnIdentifier + ", '')";
            }
            return "CASE WHEN " + columnIdentifier + " = '' THEN NULL ELSE " + columnIdentifier + " END";
        }

        /// <summary>
        /// Lets single-value selection treat NaN numbers like missing values.
        /// </summary>
        private static bool IsNan(object o)
        {
            return o != null && NativeDataLayerUtility.IsNumber(o) && Double.IsNaN(NativeDataLayerUtility.ToDouble(o));
        }

        /// <summary>
        /// Result metadata is recorded only when metadata exists, so selectedFieldNames and the
        /// result lists differ in length without it. The label falls back to the field name when
        /// empty.
        /// </summary>
        private void AddSelectedField(Field field, string columnIdentifier)
        {
            selectedFieldNames.Add(columnIdentifier);
            if (tableMetadata != null) {
                resultFieldIds.Add(field.FieldName);
                resultFieldLabels.Add(GetFieldLabel(field.FieldLabel, field.FieldName));
                DatasetField datasetField = tableMetadata.GetFieldWithName(field.FieldName);
                resultFieldTypes.Add(datasetField == null ? field.FieldType : datasetField.Type);
            }
        }

        /// <summary>
        /// A rule applies only when the filter class matches the field type; a NumberFilter on a
        /// string field, for example, adds nothing. Date rules accept both Date and DateTime
        /// fields.
        /// </summary>
        private void ProcessFilterRule(Field field, Filter filter, string fieldName, string columnIdentifier, DashboardDataType fieldType)
        {


            if (filter is NumberFilter && fieldType == DashboardDataType.Number) {
                ProcessNumericFilter((NumberFilter)filter, fieldName, columnIdentifier);
            } else if (filter is StringFilter && fieldType == DashboardDataType.String) {
                ProcessStringFilter((StringFilter)filter, fieldName, columnIdentifier);
            } else if (filter is DateTimeFilter && (fieldType == DashboardDataType.Date || fieldType == DashboardDataType.DateTime)) {
                ProcessDateFilter(field, (DateTimeFilter)filter, fieldName, columnIdentifier);
            } else if (filter is TimeFilter && fieldType == DashboardDataType.Time) {
                ProcessTimeFilter((TimeFilter)filter, fieldName, columnIdentifier);
            }
        }

        /// <summary>
        /// Each rule adds at most one WHERE clause, and rules that need a value do nothing when the
        /// value is null. Top and bottom counts are truncated to int, so 5.9 means 5. Above and
        /// below values are formatted with FormatDecimal before comparing.
        /// </summary>
        private void ProcessNumericFilter(NumberFilter filter, string fieldName, string columnIdentifier)
        {
            switch (filter.RuleType) {
                case DashboardNumberRuleType.None:
                    break;
                // Example for a count of 5 in TOP mode: [S] IN (SELECT TOP 5 [S] FROM t WHERE [S]
                // IS NOT NULL ORDER BY [S] DESC), which keeps rows whose value is among the five
                // largest non-null values.
                case DashboardNumberRuleType.TopItems:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        StringBuilder query = new StringBuilder();
                        query.Append(columnIdentifier);
                        query.Append("");
                        query.Append(" IN (");
                        if (shouldNestSubquery) {
                            query.Append("SELECT * FROM (");
                        }
                        query.Append(GetTopBottomQuery(columnIdentifier, false, (int)NativeDataLayerUtility.UnwrapDouble(filter.Value)));
                        query.Append(")");
                        if (shouldNestSubquery) {
                            query.Append(" SUBQUERY)");
                        }
                        whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                    }
                    break;
                // Percent rules work on the value range, not on row counts, and only values
                // strictly between 0 and 100 apply. Top 20 compares against the point 80 percent
                // of the way from MIN to MAX: with MIN 10 and MAX 60 the threshold is 10 + 50 *
                // 0.80 = 50.
                case DashboardNumberRuleType.TopPercent:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        double value = NativeDataLayerUtility.UnwrapDouble(filter.Value);
                        if (value > 0 && value < 100) {
                            whereClauses.Add(columnIdentifier + " >= " + GetPercentageQuery(columnIdentifier, (double)(100.0 - value)));
                        }
                    }
                    break;
                case DashboardNumberRuleType.AboveValue:
                case DashboardNumberRuleType.AboveEqualsValue:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        string relop = (filter.RuleType == DashboardNumberRuleType.AboveValue) ? ">" : ">=";
                        string valueStr = NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.UnwrapDouble(filter.Value), 0, 4);
                        whereClauses.Add(columnIdentifier + " " + relop + "  " + SerializeFormattedNumberValue(valueStr));
                    }
                    break;
                case DashboardNumberRuleType.AboveAverage:
                    // The average subquery reads the whole table source with no WHERE, so it is
                    // not limited to rows kept by other filters.
                    whereClauses.Add(columnIdentifier + " > " + GetAverageQuery(columnIdentifier));
                    break;
                case DashboardNumberRuleType.BelowValue:
                case DashboardNumberRuleType.BelowEqualsValue:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        string relop = (filter.RuleType == DashboardNumberRuleType.BelowValue) ? "<" : "<=";
                        string valueStr = NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.UnwrapDouble(filter.Value), 0, 4);
                        whereClauses.Add(columnIdentifier + " " + relop + "  " + SerializeFormattedNumberValue(valueStr));
                    }
                    break;
                case DashboardNumberRuleType.BelowAverage:
                    whereClauses.Add(columnIdentifier + " < " + GetAverageQuery(columnIdentifier));
                    break;
                case DashboardNumberRuleType.BottomItems:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        whereClauses.Add(columnIdentifier + " IN (" + (shouldNestSubquery ? "SELECT * FROM (" : "") + GetTopBottomQuery(columnIdentifier, true,
                                (int)NativeDataLayerUtility.UnwrapDouble(filter.Value)) + ")" + (shouldNestSubquery ? " SUBQUERY)" : ""));
                    }
                    break;
                case DashboardNumberRuleType.BottomPercent:
                    if (!NativeDataLayerUtility.IsNullDouble(filter.Value)) {
                        double value = NativeDataLayerUtility.UnwrapDouble(filter.Value);
                        if (value > 0 && value < 100) {
                            whereClauses.Add(columnIdentifier + " <= " + GetPercentageQuery(columnIdentifier, value));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Hook for dialects that need numeric literals wrapped or cast; the base writes the
        /// formatted text as is.
        /// </summary>
        protected virtual string SerializeFormattedNumberValue(string formattedValue)
        {
            return formattedValue;
        }

        private string GetAverageQuery(string columnIdentifier)
        {
            StringBuilder query = new StringBuilder();
            query.Append("(SELECT AVG(");
            query.Append(columnIdentifier);
            query.Append(") FROM ");
            query.Append(table);
            query.Append(")");
            return NativeDataLayerUtility.GetStringFromBuilder(query);
        }

        /// <summary>
        /// Builds the inner list for top or bottom N: non-null values sorted descending for top and
        /// ascending for bottom, then limited by TOP, LIMIT or the ProcessQuery hook. Null ordering
        /// is off because the WHERE already drops nulls, and case handling is off because the rule
        /// is numeric.
        /// </summary>
        private string GetTopBottomQuery(string columnIdentifier, bool bottom, int count)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            if (limitInQuery && !useAnsiSqlLimit) {
                query.Append("TOP ");
                query.Append(NativeDataLayerUtility.IntToString(count));
                query.Append(" ");
            }
            query.Append(columnIdentifier);
            query.Append(" FROM ");
            query.Append(table);
            query.Append(" WHERE ");
            query.Append(columnIdentifier);
            query.Append(" IS NOT NULL");

            query.Append(" ORDER BY ");
            List<object> list = new List<object>();
            AddOrderByClause(list, columnIdentifier, GetSortingText(bottom ? DashboardSortingType.Asc : DashboardSortingType.Desc), false, false);
            AppendClause(null, list, ", ", query);
            if (limitInQuery && useAnsiSqlLimit) {
                query.Append(" LIMIT ");
                query.Append(NativeDataLayerUtility.IntToString(count));
            }

            if (!limitInQuery) {
                return ProcessQuery(NativeDataLayerUtility.GetStringFromBuilder(query), count);
            }

            return NativeDataLayerUtility.GetStringFromBuilder(query);
        }

        /// <summary>
        /// Returns a scalar subquery for the value that lies percentage percent of the way from MIN
        /// to MAX over the table source. The fraction percentage / 100 is written with
        /// FormatDecimal(..., 2, 2).
        /// </summary>
        private string GetPercentageQuery(string columnIdentifier, double percentage)
        { 

            StringBuilder query = new StringBuilder();

            query.Append("(SELECT MIN(");
            query.Append(columnIdentifier);
            query.Append(")+");
            query.Append("((MAX(");
            query.Append(columnIdentifier);
            query.Append(")-MIN(");
            query.Append(columnIdentifier);
            query.Append("))");
            query.Append("*");
            query.Append(NativeDataLayerUtility.FormatDecimal((percentage / 100), 2, 2));
            query.Append(") FROM ");
            query.Append(table);
            query.Append(")");

            return NativeDataLayerUtility.GetStringFromBuilder(query);
        }

        /// <summary>
        /// Filter values are lowered in C# before escaping, so the column is lowered in SQL to
        /// match, unless the engine already compares same-case strings.
        /// </summary>
        private string LowerSqlIfNeeded(string exp)
        {
            if (assumeCaseInsensitiveStringCompare) {
                return exp;
            }
            return GetLowerExpression(exp);
        }

        /// <summary>
        /// Builds one case-insensitive comparison; a null value or the None rule adds nothing.
        /// Single quotes in the value are doubled, so StartsWith O'Br gives LOWER([F]) LIKE
        /// 'o''br%'.
        /// </summary>
        private void ProcessStringFilter(StringFilter filter, string fieldName, string columnIdentifier)
        {
            if (filter.Value == null) {
                return;
            }
            String escapedString = EscapeStringValue(filter.Value.ToLowerInvariant());
            switch (filter.RuleType) {
                case DashboardStringRuleType.None:
                    return;
                case DashboardStringRuleType.Equals:
                    whereClauses.Add(LowerSqlIfNeeded(columnIdentifier) + " = '" + escapedString + "'");
                    break;
                case DashboardStringRuleType.StartsWith:
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append(LowerSqlIfNeeded(columnIdentifier));
                        query.Append(" LIKE '");
                        query.Append(escapedString);
                        query.Append("%'");
                        whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                    }
                    break;
                case DashboardStringRuleType.EndsWith:
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append(LowerSqlIfNeeded(columnIdentifier));
                        query.Append(" LIKE '%");
                        query.Append(escapedString);
                        query.Append("'");
                        whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                    }
                    break;
                case DashboardStringRuleType.Contains:
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append(LowerSqlIfNeeded(columnIdentifier));
                        query.Append(" LIKE '%");
                        query.Append(escapedString);
                        query.Append("%'");
                        whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                    }
                    break;
                case DashboardStringRuleType.NotContains:
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append(LowerSqlIfNeeded(columnIdentifier));
                        query.Append(" NOT LIKE '%");
                        query.Append(escapedString);
                        query.Append("%'");
                        whereClauses.Add(NativeDataLayerUtility.GetStringFromBuilder(query));
                    }
                    break;
                case DashboardStringRuleType.NotEquals:
                    whereClauses.Add(LowerSqlIfNeeded(columnIdentifier) + " <> '" + escapedString + "'");
                    break;
            }
        }

        private void ProcessDateFilter(Field field, DateTimeFilter filter, string fieldName, string columnIdentifier)
        {
            // FilterUtility resolves the rule against the contexts, and a null range means no
            // restriction. The bounds form a half-open range, from inclusive and to exclusive, and
            // a missing bound leaves that side open.
            DateRange dateRange = FilterUtility.ComputeDateTimeRange(field, filter, dataLayerContext, requestContext);
                
            if (dateRange == null) { 
                return;
            }
            
            DateTime? from = dateRange.From;
            DateTime? to = dateRange.To;

            //compute if custom field & TimeSpan Filter and proceed with special logic
            bool displayInLocalTimeZone = FilterUtility.ComputeDisplayInLocalTimeZone(field);
            // Only a custom range marked as date-time keeps the time of day in its literals; every
            // other rule is serialized as a plain date.
            bool isCustomTimeSpanFilterEnabled = filter.FilterType == DashboardFilterEnumType.FilterByRule && filter.RuleType == DashboardDateRuleType.CustomRange && filter.CustomDateRange != null && filter.CustomDateRange.IsDateTimeFilter;
            
            string fromStr = null;
            string toStr = null;

            if (!NativeNullableUtility.IsNullDateTime(from)) {
                fromStr = columnIdentifier + " >= " + SerializeDateValue(NativeNullableUtility.UnwrapDateTime(from), isCustomTimeSpanFilterEnabled, displayInLocalTimeZone);
            }
            if (!NativeNullableUtility.IsNullDateTime(to)) {
                toStr = columnIdentifier + " < " + SerializeDateValue(NativeNullableUtility.UnwrapDateTime(to), isCustomTimeSpanFilterEnabled, displayInLocalTimeZone);
            }
            if (fromStr != null && toStr != null) {
                whereClauses.Add(fromStr + " AND " + toStr);
            }
            else if (fromStr != null) {
                whereClauses.Add(fromStr);
            }
            else if (toStr != null) {
                whereClauses.Add(toStr);
            }
        }

        /// <summary>
        /// Only custom time ranges apply. The end goes through AdjustTimeRangeEnd before the
        /// exclusive &lt; comparison, and a two-sided range is wrapped in parentheses.
        /// </summary>
        private void ProcessTimeFilter(TimeFilter filter, String fieldName, String columnIdentifier)
        {
            if (filter.RuleType != DashboardTimeRuleType.CustomRange || filter.CustomTimeRange == null) {
                return;
            }
            DateTime? from = filter.CustomTimeRange.From;
            DateTime? to = filter.CustomTimeRange.To;
            
            to = NativeDateFilterUtility.AdjustTimeRangeEnd(to);

            string fromStr = null;
            string toStr = null;

            if (!NativeNullableUtility.IsNullDateTime(from)) {
                fromStr = columnIdentifier + " >= " + SerializeTimeValue(NativeNullableUtility.UnwrapDateTime(from));
            }
            if (!NativeNullableUtility.IsNullDateTime(to)) {
                toStr = columnIdentifier + " < " + SerializeTimeValue(NativeNullableUtility.UnwrapDateTime(to));
            }
            if (fromStr != null && toStr != null) {
                whereClauses.Add("(" + fromStr + " AND " + toStr + ")");
            }
            else if (fromStr != null) {
                whereClauses.Add(fromStr);
            }
            else if (toStr != null) {
                whereClauses.Add(toStr);
            }
        }

        /// <summary>
        /// Rewrites the select, group and result lists for a grouped query. Row dimensions come
        /// first, then column dimensions, each once, then every non-calculated value as an
        /// aggregate, then lower-cased helper columns used for sorting. The WHERE clauses and
        /// orderByClauses from ProcessFilters are kept. Missing dimensions set LastError and are
        /// skipped, while conflicting ordering flags stop the method early.
        /// </summary>
        private void ProcessSummarization()
        {
            if (IsEmptySummarizationSpec(summarizationSpec)) {
                return;
            }

            // internal lists to avoid duplication with existing lists:
            selectedFieldNames = new List<object>();
            groupByClauses = new List<object>();

            // result metadata:
            resultFieldIds = new List<object>();
            resultFieldLabels = new List<object>();
            resultFieldTypes = new List<object>();
            
            List<SummarizationDimensionField> dimensionFields = new List<SummarizationDimensionField>();
            AddAllFields(dimensionFields, summarizationSpec.Rows);
            AddAllFields(dimensionFields, summarizationSpec.Columns);

            CPList alreadyAdded = new CPList();
            List<string> usedOrdinalColumns = new List<string>();
            List<string> usedExpressions = new List<string>();

            foreach (SummarizationDimensionField field in dimensionFields) {
                String safeFieldName = GetSafeIdentifier(field.FieldName);
                // Duplicates are detected by quoted name, so a field used both as a row and as a
                // column is selected and grouped only once.
                if (!alreadyAdded.Contains(safeFieldName)) {
                    alreadyAdded.Add(safeFieldName);

                    DatasetField datasetField = tableMetadata.GetFieldWithName(field.FieldName);
                    if (datasetField == null) {
                        logger.Error("In ProcessSummarization, field not found: {}", field.FieldName);
                        LastError = new ReportPlusError("Field not found: " + field.FieldName);
                        continue;
                    }

                    string fieldName;
                    string alias;
                    DashboardDataType fieldType = datasetField.Type;
                    // Date, DateTime and Time dimensions are bucketed and must be
                    // SummarizationDateField instances for the cast. Both branches return an alias
                    // or an ordinal, and definedAliases maps an alias back to its expression.
                    if ((fieldType == DashboardDataType.Date || fieldType == DashboardDataType.DateTime || fieldType == DashboardDataType.Time) && tableMetadata != null) {
                        SummarizationDateField dateField = (SummarizationDateField)field;
                        string agg = ProcessDateAggregationField(dateField, datasetField, selectedFieldNames, groupByClauses);
                        fieldName = agg;
                        alias = (string)definedAliases.Get(agg);
                    }
                    else {
                        string agg = ProcessNonDateAggregationField(field, datasetField, selectedFieldNames);
                        fieldName = agg;
                        alias = (string)definedAliases.Get(agg);
                    }

                    // Only row dimensions with a matching filter field are sorted, and a filter
                    // with no direction sorts ascending.
                    if (IsInSummarizationRows(field.FieldName) && !skipOrderByForSummarization) {
                        Field filter = DashboardModelUtils.GetField(filters, field.FieldName);
                        if (filter != null) {
                            string fieldNameToOrderBy;
                            // The sort term is the alias or ordinal where ORDER BY accepts
                            // aliases. Otherwise it is the aliased expression from definedAliases
                            // when one was found.
                            if (SupportsOrderByAlias()) {
                                fieldNameToOrderBy = fieldName;
                            }
                            else if (alias != null) {
                                fieldNameToOrderBy = alias;
                            }
                            else {
                                fieldNameToOrderBy = fieldName;
                            }

                            bool orderByExpr = SupportsOrderByExpressions();
                            bool orderByIndex = PrefersOrdinals();

                            if (orderByExpr && orderByIndex) {
                                logger.Error("Unexpected condition in ProcessSummarization: both SupportsOrderByExpressions() and PrefersOrdinals() are true.");
                                LastError = new ReportPlusError("Internal error processing summarization.");
                                return;
                            }

                            // When ORDER BY cannot take expressions, a lowered copy of the value
                            // is added as an extra selected and grouped column. Only in ordinal
                            // mode does ORDER BY point at that column's position.
                            if (!orderByExpr && IgnoreCaseOrderingByField(filter)) {
                                string orderByForRowHeader = datasetField.Expression != null ? GetLowerExpression(datasetField.Expression) :  GetLowerExpression(GetSafeIdentifier(field.FieldName));
                                if (SupportsGroupByAlias()) {
                                    String lowerFieldNameToOrderBy = GetSafeIdentifier(field.FieldName + "_lower");
                                    orderByForRowHeader = orderByForRowHeader + " AS " + lowerFieldNameToOrderBy;
                                    usedExpressions.Add(orderByForRowHeader);
                                    if (orderByIndex) {
                                        usedOrdinalColumns.Add(null);  // temporary placeholder, will be replaced when we know the final index of that element
                                        int valuesCount = summarizationSpec.Values != null ? summarizationSpec.Values.Count : 0;
                                        // The helper column is placed after all dimensions and
                                        // values. With 2 dimensions, 3 values and this as the
                                        // first helper, its position is 2 + 3 + 1 = 6.
                                        fieldNameToOrderBy = NativeDataLayerUtility.IntToString(dimensionFields.Count + valuesCount + usedExpressions.Count);
                                    }
                                    else {
                                        usedOrdinalColumns.Add(lowerFieldNameToOrderBy);
                                    }
                                }
                                else {
                                    if (orderByIndex) {
                                        logger.Error("Unexpected condition in ProcessSummarization: PrefersOrdinals() is true but SupportsGroupByAlias() is false, which is not currently implemented.");
                                        LastError = new ReportPlusError("Internal error processing summarization.");
                                        return;
                                    }
                                    usedExpressions.Add(orderByForRowHeader);
                                    usedOrdinalColumns.Add(orderByForRowHeader);
                                }
                            }

                            string sorting = GetSortingText((filter.Sorting == DashboardSortingType.None) ? DashboardSortingType.Asc : filter.Sorting);
                            // Case handling inside the sort term itself is requested only when
                            // ORDER BY accepts expressions; otherwise the helper column path above
                            // takes its place.
                            AddOrderByClause(orderByClauses, fieldNameToOrderBy, sorting, orderByExpr && IgnoreCaseOrderingByField(filter), true);
                        }
                    }
                }
            }

            if (summarizationSpec.Values != null) {
                int aggregationFieldCount = 0;
                // whereClauses and table are saved because a value filter below redirects both.
                // They are restored after the loop so that the main query still reads the raw
                // table with the original WHERE.
                List<object> backupWhereClauses = whereClauses;
                string backupDataView = table;
                foreach (SummarizationValueField vf in summarizationSpec.Values) {
                    if (!vf.IsCalculated) {
                        DatasetField dsField = tableMetadata.GetFieldWithName(vf.FieldName);
                        String safeFieldName = GetSafeIdentifier(vf.FieldName);
                        string clause = GetSelectClauseForAggregation(vf.AggregationType, dsField != null && dsField.Expression != null ? dsField.Expression : safeFieldName);
                        string printSafeFieldNameAlias = summarizationSpec.KeepOriginalNameForAggregatedFields ? vf.FieldName : DashboardModelUtils.GetAggregationLabel(vf.FieldName, vf.AggregationType);
                        // The alias is the print-safe label or a positional name that counts
                        // non-calculated values from 1; the second such value is named
                        // _rp_aggvalue_2.
                        string fieldAliasName = aggregationAliasIsActualFieldName ? GetSafeIdentifier(printSafeFieldNameAlias) : 
                                "_rp_aggvalue_" + NativeDataLayerUtility.IntToString(aggregationFieldCount + 1); 
                        clause += " AS " + fieldAliasName;
                        selectedFieldNames.Add(clause);  

                        resultFieldIds.Add(printSafeFieldNameAlias);
                        resultFieldLabels.Add(DashboardModelUtils.GetSummarizationValueFieldDisplayCaption(vf));
                        resultFieldTypes.Add(DashboardDataType.Number);

                        // Value filters apply only when there are no column dimensions. On the
                        // first one, the grouped query built so far becomes the table source,
                        // either as a derived table or as the CTE _rp_main_table, and whereClauses
                        // now points at the new postWhereClauses list. Subqueries the rule writes,
                        // such as AVG or TOP N, then read the aggregated rows, and its conditions
                        // land in the outer WHERE.
                        if (vf.Filter != null && FilterUtility.IsFilterFiltering(vf.Filter)  && summarizationSpec.Columns.Count == 0) {
                            if (postWhereClauses == null) {
                                if (useWithForNestedSelects) {
                                    mainTableDefinition = BuildQuery(0, false);
                                    mainTableName = "_rp_main_table";
                                    table = mainTableName;                                    
                                }
                                else {
                                    table = "(" + BuildQuery(0, false) + ")";
                                    if (shouldAppendSubquery) {
                                        table += " SUBQUERY ";
                                    }
                                }
                                postWhereClauses = new List<object>();
                                whereClauses = postWhereClauses;
                            }
                            // We don't have a label for this computed field because it's part of the summarization spec, not the dataset,
                            // so we can't reference it by its human specified id:
                            Field computedField = DashboardModelUtils.GetField(filters, vf.FieldName);
                            // The type is forced to Number, so only a NumberFilter takes effect.
                            // The alias serves as the column because the outer query sees the
                            // aggregate under that name.
                            ProcessFilterRule(computedField, vf.Filter, fieldAliasName, fieldAliasName, DashboardDataType.Number);
                        }
                        // Sorting on a value goes to postOrderByClauses, which BuildQuery appends
                        // after the outermost select and which keeps the regular ORDER BY from
                        // being written.
                        if (vf.Sorting == DashboardSortingType.Asc || vf.Sorting == DashboardSortingType.Desc) {
                            if (postOrderByClauses == null) {
                                postOrderByClauses = new List<object>();
                            }
                            AddOrderByClause(postOrderByClauses, fieldAliasName, GetSortingText(vf.Sorting), false, true);
                        }
                        aggregationFieldCount++;
                    }
                }
                whereClauses = backupWhereClauses;
                this.table = backupDataView;// should keep original data view before nulling
            }

            // The helper lowered-case columns are appended after all dimension and aggregate
            // columns, so that the ordinal arithmetic above holds. Each one is grouped by its
            // alias, by its expression or by its final select position.
            int size = usedExpressions.Count;
            for (int i = 0; i < size; i++) {
                String clause = usedExpressions[i];
                selectedFieldNames.Add(clause);

                string ordinal = usedOrdinalColumns[i];
                // A non-null entry is a group term known in advance, either an alias or an
                // expression. Null is replaced by the column's 1-based select position, which
                // equals the list count right after the add.
                if (ordinal != null) {
                    groupByClauses.Add(ordinal);
                }
                else {
                    String groupByColumn = NativeDataLayerUtility.IntToString(selectedFieldNames.Count);
                    groupByClauses.Add(groupByColumn);
                }
            }
        }

        /// <summary>
        /// Selects one non-date dimension and adds its GROUP BY term: its select position when
        /// ordinals are preferred, else its alias or expression. The position is computed before
        /// the add, so with 2 terms already selected it is 3. It records result metadata, maps the
        /// alias to the expression and returns the term ORDER BY should use.
        /// </summary>
        private string ProcessNonDateAggregationField(SummarizationDimensionField field, DatasetField dsField, List<object> selectedFields)
        {
            string safeFieldName = GetSafeIdentifier(field.FieldName);

            bool usingOrdinal = PrefersOrdinals();
            string ordinalColumn = NativeDataLayerUtility.IntToString(selectedFields.Count + 1);

            string fieldName;
            if (dsField.Expression != null) {
                if (usingOrdinal) {
                    groupByClauses.Add(ordinalColumn);
                }
                else if (SupportsGroupByAlias()) {
                    groupByClauses.Add(safeFieldName);
                }
                else {
                    groupByClauses.Add(dsField.Expression);
                }
                selectedFields.Add(dsField.Expression + " AS " + safeFieldName);
                fieldName = dsField.Expression;
            }
            else {
                if (usingOrdinal) {
                    groupByClauses.Add(ordinalColumn);
                }
                else {
                    groupByClauses.Add(safeFieldName);
                }
                selectedFields.Add(safeFieldName);
                fieldName = safeFieldName;
            }

            resultFieldIds.Add(field.FieldName);
            resultFieldLabels.Add(GetFieldLabel(dsField.Label, field.FieldName));
            resultFieldTypes.Add(dsField.Type);

            definedAliases[safeFieldName] = fieldName;

            return usingOrdinal ? ordinalColumn : safeFieldName;
        }

        /// <summary>
        /// Selects a date bucket under an alias such as [_rp_agg_OrderDate], or under the field
        /// name when aggregationAliasIsActualFieldName is set. It groups by position, alias or the
        /// full expression. Time zone and fiscal start come from the filter field's
        /// DateTimeFieldSettings and default to no local time and no fiscal shift. The
        /// groupByClauses parameter shadows the field, so total queries collect into their own
        /// list. Non-date types return null.
        /// </summary>
        private string ProcessDateAggregationField(SummarizationDateField dateField, DatasetField dsField, List<object> selectedFields, List<object> groupByClauses)
        {
            Field field = DashboardModelUtils.GetField(filters, dateField.FieldName);
            if (dsField.Type != DashboardDataType.Date && dsField.Type != DashboardDataType.DateTime && dsField.Type != DashboardDataType.Time) {
                logger.Error("Field expected to be Date, DateTime or Time: {}", dateField.FieldName);
                return null;
            }

            bool displayInLocalTimeZone;
            int fiscalYearStartMonth;
            if (field != null && field.Settings is DateTimeFieldSettings) {
                DateTimeFieldSettings s = (DateTimeFieldSettings)field.Settings;
                displayInLocalTimeZone = s.DisplayInLocalTimeZone;
                fiscalYearStartMonth = s.DateFiscalYearStartMonth;
            }
            else {
                displayInLocalTimeZone = false;
                fiscalYearStartMonth = 0;
            }

            string dateAggregate = BuildDateAggregationExpression(field, dateField, dsField, fiscalYearStartMonth, dateField.DateAggregationType, displayInLocalTimeZone, dsField.Type, this.dataLayerContext);
            String ordinalColumnIndex = NativeDataLayerUtility.IntToString(selectedFields.Count + 1);
            string expressionAlias = aggregationAliasIsActualFieldName ? dateField.FieldName : "_rp_agg_" + dateField.FieldName;
            String safeExpressionAlias = GetSafeIdentifier(expressionAlias);
            selectedFields.Add(dateAggregate + " AS " + safeExpressionAlias);
            if (SupportsGroupByAlias()) {
                if (usePositionAlias) {
                    groupByClauses.Add(ordinalColumnIndex);
                }
                else {
                    groupByClauses.Add(safeExpressionAlias);
                }
            }
            else {
                groupByClauses.Add(dateAggregate);
            }

            resultFieldIds.Add(dateField.FieldName);
            resultFieldLabels.Add(GetFieldLabel(dsField.Label, dateField.FieldName));
            resultFieldTypes.Add(dsField.Type);

            definedAliases[safeExpressionAlias] = dateAggregate;
            return usePositionAlias ? ordinalColumnIndex : safeExpressionAlias;
        }

        /// <summary>
        /// CountRows ignores the column, CountNonEmpty counts non-null values and CountDistinct
        /// counts distinct ones. Other kinds map through GetSqlAggregationFunction, so Sum over
        /// [Sales] gives SUM([Sales]).
        /// </summary>
        protected virtual string GetSelectClauseForAggregation(DashboardAggregationType aggregationType, string columnIdentifier)
        {
            string clause;
            switch (aggregationType) {
                case DashboardAggregationType.CountRows:
                    clause = "COUNT(*)";
                    break;
                case DashboardAggregationType.CountNonEmpty:
                    clause = "COUNT(" + columnIdentifier + ")";
                    break;
                case DashboardAggregationType.CountDistinct:
                    clause = "COUNT(DISTINCT " + columnIdentifier + ")";
                    break;
                default:
                    clause = GetSqlAggregationFunction(aggregationType) + "(" + columnIdentifier + ")";
                    break;
            }
            return clause;
        }

        /// <summary>
        /// The count variants are handled by the base GetSelectClauseForAggregation before this is
        /// reached.
        /// </summary>
        protected virtual string GetSqlAggregationFunction(DashboardAggregationType aggregationType)
        {
            switch (aggregationType) {
                case DashboardAggregationType.Avg:
                    return "AVG";
                case DashboardAggregationType.CountRows:
                case DashboardAggregationType.CountNonEmpty:
                case DashboardAggregationType.CountDistinct:
                    return "COUNT";
                case DashboardAggregationType.Max:
                    return "MAX";
                case DashboardAggregationType.Min:
                    return "MIN";
                case DashboardAggregationType.StDev:
                    return "STDEV";
                case DashboardAggregationType.Sum:
                    return "SUM";
                case DashboardAggregationType.Variance:
                    return "VARIANCE";
                default:
                    return "?";
            }
        }

        /// <summary>
        /// Uses the dataset expression for computed fields and the quoted name otherwise, then
        /// delegates with the date field's own aggregation type and the dataset type.
        /// </summary>
        protected virtual string BuildDateAggregationExpression(Field field, SummarizationDateField dateField, DatasetField dsField, int fiscalYearStartMonth, DashboardDateAggregationType aggregationType, bool localTimeZone, DashboardDataType type, IDataLayerContext dataLayerContext)
        {
            string columnIdentifier;
            if (dsField.Expression != null) {
                columnIdentifier = dsField.Expression;
            }
            else {
                columnIdentifier = GetSafeIdentifier(dateField.FieldName);
            }
            
            return BuildDateAggregationExpression(columnIdentifier, fiscalYearStartMonth, dateField.DateAggregationType, localTimeZone, dsField.Type);
        }
        
        /// <summary>
        /// Returns the start of the bucket as epoch seconds, using strftime on a column read as
        /// Unix epoch seconds. With localTimeZone, 'localtime' shifts the value before truncation
        /// and 'utc' shifts it back afterwards. Quarter and semester go through month grouping, and
        /// week goes to the Monday of the week. Day, month, year, hour and minute truncate with
        /// start-of modifiers or by subtracting minutes and seconds. Other kinds log an error and
        /// return null.
        /// </summary>
        protected virtual string BuildDateAggregationExpression(String columnIdentifier, int fiscalYearStartMonth, DashboardDateAggregationType aggregationType, bool localTimeZone, DashboardDataType type)
        {
            string localTimeZoneModifier = localTimeZone ? ", 'unixepoch', 'localtime'" : ", 'unixepoch'";
            string utcTimeZoneModifier = localTimeZone ?  ", 'utc'" : "";
            if (aggregationType == DashboardDateAggregationType.Quarter || aggregationType == DashboardDateAggregationType.Semester) {
                var yearPart = new StringBuilder();
                yearPart.Append("strftime('%Y', ");
                yearPart.Append(columnIdentifier);
                yearPart.Append(localTimeZoneModifier);
                if (FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth)) {
                    yearPart.Append(", '-");
                    yearPart.Append(NativeDataLayerUtility.IntToString(fiscalYearStartMonth - 1));
                    yearPart.Append(" months'");
                }
                yearPart.Append(utcTimeZoneModifier);
                yearPart.Append(")");
                var yearExpression = NativeDataLayerUtility.GetStringFromBuilder(yearPart);
                return BuildDateAggregationExpressionForMonthGrouping(
                                    columnIdentifier, fiscalYearStartMonth,
                                    aggregationType == DashboardDateAggregationType.Semester ? "6" : "3",
                                    yearExpression, localTimeZoneModifier, utcTimeZoneModifier);
            }
            else if (aggregationType == DashboardDateAggregationType.Week) {
                // 'weekday 0' advances to the coming Sunday, or stays on a Sunday, and '-6 days'
                // steps back to that week's Monday. A Wednesday maps to the Monday two days
                // earlier, and a Sunday to the Monday six days earlier.
                return "CAST(strftime('%s', " + columnIdentifier + ", 'unixepoch', 'start of day', 'weekday 0', '-6 days') as INT)";
            }

            var fiscalMonths = 0;
            // A fiscal year moves the date forward by 13 minus the start month before taking the
            // start of year and back again afterwards. Start month 4 gives 9: 2020-05-10 moves to
            // 2021-02-10, truncates to 2021-01-01 and returns to 2020-04-01, while 2020-03-10 ends
            // at 2019-04-01.
            if (aggregationType == DashboardDateAggregationType.Year && FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth)) {
                fiscalMonths = 13 - fiscalYearStartMonth;
            }

            String baseUnit, timeModifierStart, timeModifierEnd;
            switch (aggregationType) {
                case DashboardDateAggregationType.Day:
                    baseUnit = "day";
                    break;
                case DashboardDateAggregationType.Month:
                    baseUnit = "month";
                    break;
                case DashboardDateAggregationType.Year:
                    baseUnit = "year";
                    break;
                case DashboardDateAggregationType.Hour:
                    baseUnit = "hour";
                    break;
                case DashboardDateAggregationType.Minute:
                    baseUnit = "minute";
                    break;
                default:
                    logger.Error("Invalid date aggregation: {}", NativeDataLayerUtility.IntToString((int)aggregationType));
                    return null;
            }
            if (fiscalMonths > 0) {
                String fiscalMonthStr = NativeDataLayerUtility.IntToString(fiscalMonths);
                timeModifierStart = "'" + fiscalMonthStr + " months', ";
                timeModifierEnd = ", '-" + fiscalMonthStr + " months' ";
            }
            else {
                timeModifierStart = "";
                timeModifierEnd = "";
            }

            var sb = new StringBuilder();
            sb.Append("cast(strftime('%s', ");
            sb.Append(columnIdentifier);
            sb.Append(localTimeZoneModifier);
            sb.Append(", ");
            // Hour and minute buckets subtract the current seconds, and for hours also the current
            // minutes, both read with strftime. So 10:37:12 becomes 10:00:00 for hour and 10:37:00
            // for minute.
            if (aggregationType == DashboardDateAggregationType.Hour || aggregationType == DashboardDateAggregationType.Minute) {
                if (aggregationType == DashboardDateAggregationType.Hour) {
                    sb.Append("'-' || strftime('%M', "); 
                    sb.Append(columnIdentifier);
                    sb.Append(", 'unixepoch') || ' minutes'");
                    sb.Append(utcTimeZoneModifier);

                    sb.Append(", "); 
                }
                sb.Append("'-' || strftime('%S', "); 
                sb.Append(columnIdentifier);
                sb.Append(", 'unixepoch') || ' seconds'");
                sb.Append(utcTimeZoneModifier);

                sb.Append(") as NUMERIC)");
            }
            else {
                sb.Append(timeModifierStart);
                sb.Append(" 'start of ");
                sb.Append(baseUnit);
                sb.Append("' ");
                sb.Append(timeModifierEnd);
                sb.Append(utcTimeZoneModifier);
                sb.Append(") as NUMERIC)");
            }

            return NativeDataLayerUtility.GetStringFromBuilder(sb);
        }
        
        /// <summary>
        /// Builds the date YYYY-MM-01 for the first month of the quarter or semester and converts
        /// it to epoch seconds. The month is shifted back by the fiscal offset, bucketed as ((m -
        /// 1) / size * size) + 1 and zero-padded with substr('00' || n, -2), then the offset is
        /// added back. With fiscal start 4 and quarters, May shifts to month 2 and falls in bucket
        /// 1, so 2020-01-01 plus 3 months gives the 2020-04-01 start.
        /// </summary>
        protected virtual string BuildDateAggregationExpressionForMonthGrouping(string columnIdentifier,
                    int fiscalYearStartMonth, string groupSize, string yearExpression, string initialModifiers, string finalModifiers)
        {     
            var fiscalMonths = 0;
            if (FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth)) {
                fiscalMonths = fiscalYearStartMonth - 1;
            }
            
            string timeModifierStart, timeModifierEnd;
            if (fiscalMonths > 0) {
                String fiscalMonthStr = NativeDataLayerUtility.IntToString(fiscalMonths);
                timeModifierStart = ", '" + fiscalMonthStr + " months'";
                timeModifierEnd = ", '-" + fiscalMonthStr + " months' ";
            }
            else {
                timeModifierStart = "";
                timeModifierEnd = "";
            }

            var sb = new StringBuilder();
            sb.Append("cast(strftime('%s', ");
            sb.Append(yearExpression);  // YYYY part of groupping
            sb.Append("||'-'||");
            sb.Append("substr('00'||");
            sb.Append("(((cast(strftime('%m',");
            sb.Append(columnIdentifier);
            sb.Append(initialModifiers);
            sb.Append(timeModifierEnd);
            sb.Append(finalModifiers);
            sb.Append(") as numeric)-1)/");
            sb.Append(groupSize); //"6"
            sb.Append("*");
            sb.Append(groupSize);  //"6"
            sb.Append(")+1)");
            sb.Append(",-2)");
            sb.Append("||'-01'");  // final full date in UTC (based on DAY aggregation expression
            sb.Append(timeModifierStart);
            sb.Append(finalModifiers);
            sb.Append(") as NUMERIC)");

            return NativeDataLayerUtility.GetStringFromBuilder(sb);
        }

        /// <summary>
        /// A spec counts as empty only when it has no values, no rows and no columns; any one of
        /// them makes the query grouped.
        /// </summary>
        private static bool IsEmptySummarizationSpec(SummarizationSpec spec)
        {
            return spec == null || 
                    ((spec.Values == null || spec.Values.Count == 0) && 
                            ((spec.Rows == null || spec.Rows.Count == 0) &&
                            (spec.Columns == null || spec.Columns.Count == 0)));
        }

        private static void AddAllFields(List<SummarizationDimensionField> target, List<SummarizationDimensionField> source)
        {
            if (source == null || source.Count == 0) {
                return;
            }
            foreach (SummarizationDimensionField dimensionField in source) {
                target.Add(dimensionField);
            }
        }

        /// <summary>
        /// The database type name from the field's DataType property is handed to SerializeValue,
        /// where string literals can be typed per dialect.
        /// </summary>
        protected virtual string GetDatabaseType(Field field)
        {
            NativeTypedDictionary properties = field.Properties;
            if (properties != null && properties.ContainsKey("DataType")) {
                return (string)properties.GetObjectValue("DataType");
            }
            return null;
        }

        /// <summary>
        /// Turns a filter value into a SQL literal by dashboard type. Null values and unknown types
        /// yield null, which callers skip, and date-like values that are not DateTime fall back to
        /// ToString.
        /// </summary>
        protected virtual string SerializeValue(object value, DashboardDataType type, string databaseType)
        {
            if (value == null) {
                return null;
            }
            switch (type) {
                case DashboardDataType.String:
                    return SerializeStringValue((string)value, databaseType);
                case DashboardDataType.Number:
                    return SerializeNumberValue(value);
                case DashboardDataType.Date:
                    if (value is DateTime) {
                        return SerializeDateValue((DateTime)value, false, false);
                    }
                    return value.ToString();
                case DashboardDataType.DateTime:
                    if (value is DateTime) {
                        return SerializeDateTimeValue((DateTime)value, false);
                    }
                    return value.ToString();
                case DashboardDataType.Time:
                    if (value is DateTime) {
                        return GetTimeLiteral((DateTime)value);
                    }
                    return value.ToString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Doubles go through ConvertNumberToString, while other numeric types use ToString.
        /// </summary>
        protected virtual string SerializeNumberValue(object value)
        {
            if (value is double) {
                return NativeStringUtility.ConvertNumberToString((double)value);
            }
            return value.ToString();
        }

        protected virtual string SerializeStringValue(string value, string databaseType)
        {
            return "'" + EscapeStringValue(value) + "'";
        }

        /// <summary>
        /// Single quotes are doubled, so O'Brien becomes O''Brien; callers add the surrounding
        /// quotes.
        /// </summary>
        protected virtual string EscapeStringValue(string value)
        {
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// dateTime chooses between the date-time and date-only formats of the formatter, and the
        /// result is wrapped in single quotes.
        /// </summary>
        protected virtual string SerializeDateValue(DateTime value, bool dateTime, bool localTimeZone)
        {
            if (dateTime) {
                return "'" + dateTimeFormatter.FormatDateTime(value) + "'";
            }
            return "'" + dateTimeFormatter.FormatDate(value) + "'";
        }

        protected virtual string SerializeDateTimeValue(DateTime value, bool localTimeZone)
        {
            return "'" + dateTimeFormatter.FormatDateTime(value) + "'";
        }

        protected virtual string SerializeTimeValue(DateTime value)
        {
            return "'" + dateTimeFormatter.FormatTime(value) + "'";
        }

        /// <summary>
        /// Row-level sorting applies only to unsummarized queries, since a summarized query gets
        /// its ORDER BY from ProcessSummarization.
        /// </summary>
        protected virtual bool CanAddOrderBy(string fieldName)
        {
            return !DashboardModelUtils.IsSummarized(summarizationSpec);
        }

        /// <summary>
        /// Any value other than Asc, None included, yields DESC, so callers map None to Asc or skip
        /// it before calling.
        /// </summary>
        private static string GetSortingText(DashboardSortingType sorting)
        {
            return sorting == DashboardSortingType.Asc ? "ASC" : "DESC";
        }

        private static string GetFieldLabel(string label, string defaultValue)
        {
            if (label == null || label.Length == 0) {
                return defaultValue;
            }
            return label;
        }

        /// <summary>
        /// Returns the normalized type property of the first filter field with this name that has
        /// one, or null when none does.
        /// </summary>
        protected string GetDatabaseDataType(string fieldName)
        {
            var fields = this.filters;
            if (fields != null) {
                foreach (var f in fields) {
                    if (f.FieldName.Equals(fieldName)) {
                        object value = f.Properties.GetObjectValue(EngineConstants.NormalizedDataTypePropertyName);
                        if (value != null) {
                            return (string)value;
                        }
                    }
                }
            }
            return null;
        }

        protected virtual string GetLowerExpression(string columnIdentifier)
        {
            return "LOWER(" + columnIdentifier + ")";
        }

        protected virtual string GetTimeLiteral(DateTime value)
        {
            return SerializeTimeValue(value);
        }

        /// <summary>
        /// Returning true makes summarized dimensions group and sort by select position, as in
        /// GROUP BY 1, 2. ProcessSummarization stops with LastError when this is combined with
        /// ORDER BY expression support.
        /// </summary>
        protected virtual bool PrefersOrdinals()
        {
            return false;
        }
    }
}
