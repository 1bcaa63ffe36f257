/*
 * Turns dataset metadata, filters and dashboard query models into SQL text for a single table, and
 * pairs each text with the result fields its rows will hold. Subclasses supply the
 * dialect-specific query builder through GetNewQueryBuilder, and a fresh builder is made for every
 * query, while dataset queries are converted by a visitor. The table name and metadata are fixed
 * by the constructor and shared by all methods. SqlFieldReferenceProducer and GlobalVariables are
 * read when each visitor is created, so they must be set before GetSelectClause or GenerateQuery
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Subclasses provide the query builder, the CQL-statement query, identifier quoting and,
    /// optionally, a narrower set of supported aggregations.
    /// </summary>
    public abstract class BaseSqlQueryGenerator : IQueryGenerator
    {
        // metadata contains all fields that are in the resultset .
        protected DatasetMetadata metadata;
        /// <summary>
        /// Appended unquoted after FROM in the dataset-query path, and handed to every builder as
        /// is.
        /// </summary>
        protected String tableName;

         public BaseSqlQueryGenerator(String table, DatasetMetadata dsMetadata)  {
            this.tableName = table;
            this.metadata = dsMetadata;
        }

        /// <summary>
        /// Copied onto every visitor this class creates; a null value is passed along unchanged.
        /// </summary>
        public ISqlFieldReferenceProducer SqlFieldReferenceProducer { get; set; }

        /// <summary>
        /// Only GetSelectClause hands these to its visitor; the dataset-query GenerateQuery does
        /// not.
        /// </summary>
        public Dictionary<string, object> GlobalVariables { get; set; }


        /// <summary>
        /// Called once per generated query; summarizationSpec is null everywhere except the
        /// summarization path, and metadata may differ from the field when raw data needs the extra
        /// row id column.
        /// </summary>
        protected abstract SqlBaseQueryBuilder GetNewQueryBuilder(String tableName, List<Field> filters,
            IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, SummarizationSpec summarizationSpec, DatasetMetadata metadata);

        public virtual IQuery GenerateFiltersQuery(List<Field> selectedFields, List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            var builder = GetNewQueryBuilder(tableName, filters, dataLayerContext, requestContext, null, this.metadata);
            builder.SelectedFields = selectedFields;
            String queryString = builder.GetQuery(0); // 0 means no limit

            // The result fields come from the builder's own metadata rather than from
            // selectedFields, so they describe the columns the builder actually emitted.
            var resultUnits = builder.GetResultMetadata().Fields;

            return new SqlQuery(queryString, resultUnits);
        }

        public virtual IQuery GenerateDistinctValuesQuery(String fieldName, DashboardDataType fieldType, List<string> additionalSelectedFields, bool keepOriginalOrdering, int? maxRows, List<Field> filters,
            IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, DataLayerErrorBlock errorHandler)
        {
            var builder = GetNewQueryBuilder(tableName, filters, dataLayerContext, requestContext, null, this.metadata);

            // The query text is built before the field is looked up, and a null maxRows becomes 0.
            String queryString = builder.GetDistinctValuesQuery(fieldName, fieldType, null, additionalSelectedFields, NativeDataLayerUtility.UnwrapInt(maxRows, 0), false, keepOriginalOrdering);
            
            DatasetField df = this.metadata.GetFieldWithName(fieldName);
            // An unknown main field is reported through errorHandler and yields null. Unknown
            // additional fields are skipped silently, so with "City" plus ["State","Nope"] the
            // result fields are [City, State].
            if (df == null)
            {
                String errorMsg = "Field not found: " + fieldName;
                errorHandler(new ReportPlusError(errorMsg)); 
                return null;
            }
            List<DatasetField> resultUnits = new List<DatasetField> { df };
            if (additionalSelectedFields != null)
            {
                foreach (var additionalField in additionalSelectedFields)
                {
                    DatasetField additionalResultField = this.metadata.GetFieldWithName(additionalField);
                    if (additionalResultField != null)
                    {
                        resultUnits.Add(additionalResultField);
                    }
                }
            }
            return new SqlQuery(queryString, resultUnits);
        }

        public virtual IQuery GenerateRawDataQuery(Int32 maxRows, bool includeRowId, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            DatasetMetadata metadata;
            if (includeRowId)
            {
                // The extended metadata is used for both the builder and the result fields, so the
                // row id column lines up with its data.
                metadata = GetMetadataWithRowId();
            }
            else
            {
                metadata = this.metadata;
            }
            var builder = GetNewQueryBuilder(tableName, null, dataLayerContext, requestContext, null, metadata);
            var queryString = builder.GetQuery(maxRows);
            var resultFields = metadata.Fields;

            return new SqlQuery(queryString, resultFields);
        }

        /// <summary>
        /// Builds new metadata under the same table name, with "_rp_rowid" as the first field
        /// followed by the existing fields in their original order; this.metadata itself is not
        /// changed.
        /// </summary>
        private DatasetMetadata GetMetadataWithRowId()
        {
            List<DatasetField> columns = this.metadata.Fields;
            DatasetMetadata newMetadata = new DatasetMetadata(this.metadata.TableName);

            newMetadata.AddField(new DatasetField("_rp_rowid", DashboardDataType.Number));
            foreach (var ds in columns)
            {
                newMetadata.AddField(ds);
            }
            return newMetadata;
        }

        public abstract IQuery GenerateQuery(IDataLayerContext context, CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler);
        protected abstract String GetSafeIdentifier(String name);

        protected virtual BaseSqlDatasetQueryVisitor CreateDatasetQueryVisitor(IDataLayerContext context, DatasetQuery query)
        {
            return new BaseSqlDatasetQueryVisitor(context);
        }

        /// <summary>
        /// Every visitor goes through here so that none lacks the field reference producer,
        /// including ones from overridden CreateDatasetQueryVisitor.
        /// </summary>
        private BaseSqlDatasetQueryVisitor CreateAndSetupDatasetQueryVisitor(IDataLayerContext context, DatasetQuery query)
        {
            BaseSqlDatasetQueryVisitor visitor = CreateDatasetQueryVisitor(context, query);
            visitor.SqlFieldReferenceProducer = SqlFieldReferenceProducer;
            return visitor;
        }

        public virtual String GetSelectClause(IDataLayerContext context, List<Object> expressionNodes, DataLayerErrorBlock errorHandler)
        {
            BaseSqlDatasetQueryVisitor visitor = CreateAndSetupDatasetQueryVisitor(context, null);
            visitor.GlobalVariables = GlobalVariables;
            return GetSqlClause(visitor, expressionNodes, errorHandler);
        }

        public virtual IQuery GenerateQuery(IDataLayerContext context, DatasetQuery query, DataLayerErrorBlock errorHandler)
        {
            BaseSqlDatasetQueryVisitor visitor = CreateAndSetupDatasetQueryVisitor(context, query);

            // With no select nodes the query counts rows. A null clause means the visitor failed,
            // and the whole query is abandoned.
            String selectClause = (query.SelectNodes == null) ? "COUNT(*)" : GetSqlClause(visitor, query.SelectNodes, errorHandler);
            if (selectClause == null)
            {
                return null;
            }

            // A null condition clause is normal when there are no condition nodes, but a failure
            // when nodes were given; the next check tells the two apart.
            String conditionClause = (query.ConditionNodes != null) ? GetSqlClause(visitor, query.ConditionNodes, errorHandler) : null;
            if (conditionClause == null && query.ConditionNodes != null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(selectClause);
            sb.Append(" FROM ");
            sb.Append(this.tableName);
            // An empty condition string also leaves out the WHERE part.
            if (conditionClause != null && conditionClause.Length > 0)
            {
                sb.Append(NativeDataLayerUtility.PlatformIndependentNewLine());
                sb.Append(" WHERE ");
                sb.Append(conditionClause);
            }

            // The result fields are taken from the query model, not derived from the visitor's
            // output.
            return new SqlQuery(NativeDataLayerUtility.GetStringFromBuilder(sb), query.ResultFields);
        }

        private String GetSqlClause(BaseSqlDatasetQueryVisitor visitor, List<Object> nodes, DataLayerErrorBlock errorHandler)
        {
            return visitor.VisitNodeList(nodes, errorHandler);
        }

        /// <summary>
        /// Default accepts every aggregation; overriding to return false makes
        /// GenerateSummarizationQueries return null for specs that use it.
        /// </summary>
        protected virtual Boolean SupportsAggregation(DashboardAggregationType aggregation)
        {
            return true;
        }

        private Boolean AreAggregationsSupported(SummarizationSpec summarization)
        {
             foreach (SummarizationValueField valueField in summarization.Values)
            {
                // Calculated values are not checked, so an unsupported aggregation type on them
                // does not block SQL generation.
                if (!valueField.IsCalculated && !SupportsAggregation(valueField.AggregationType))
                {
                    return false;
                }
            }
            return true;
        }

        public SummarizationQueries GenerateSummarizationQueries(WidgetContext requestContext, TabularDataSpec spec, List<Field> filters, bool forceTotalColumn, IDataLayerContext dataLayerContext)
        {
            SummarizationSpec summarization = spec.SummarizationSpec;

            if (!AreAggregationsSupported(summarization))
            {
                return null;
            }

            // Sorting by a field also makes this method return null instead of building queries.
            if (summarization.IsSortByFieldUsed())
            {
                return null;
            }

            SqlBaseQueryBuilder queryBuilder = GetNewQueryBuilder(tableName, filters, dataLayerContext, requestContext, summarization, this.metadata);
            var queryString = queryBuilder.GetQuery(0);  //"0" means no limit
            SummarizationQueries queries = new SummarizationQueries();            

            // if the widget have a validation error - stop and return.
            if(queryBuilder.LastError != null)
            {
                queries.Error = queryBuilder.LastError;
                return queries;
            }
            
            var resultFields = queryBuilder.GetResultMetadata().Fields;
            queries.SummarizationQuery = new SqlQuery(queryString, resultFields );

            if (summarization.Values.Count > 0)
            {
                // Example: rows 2, columns 0, nothing hidden gives a total row but no total
                // column, so only the grand total cells query is built. With columns 1,
                // HideGrandTotalCol true and forceTotalColumn false, the total row query is built
                // and the grand total cells query is null.
                Boolean includeGrandTotalRow = !summarization.HideGrandTotalRow && summarization.Rows.Count > 0;
                Boolean includeGrandTotalCol = (!summarization.HideGrandTotalCol || forceTotalColumn) && summarization.Columns.Count > 0;
                if (includeGrandTotalRow)
                {
                    // The total row holds the totals by the column fields; the grand total cells
                    // go where it meets the total column, or make the total row without columns.
                    queries.GrandTotalCellsQuery = includeGrandTotalCol || summarization.Columns.Count == 0 ? queryBuilder.GetQueryForGrandTotalCells() : null;
                    if (summarization.Columns.Count > 0)
                    {
                        queries.TotalRowQuery = queryBuilder.GetQueryForTotalRow();
                    }
                }
                if (includeGrandTotalCol)
                {
                    queries.TotalColumnQuery = queryBuilder.GetQueryForTotalColumn();
                }
            }                             
            // Read again because building the total queries can set a new error after the first
            // check.
            queries.Error = queryBuilder.LastError;
            return queries;
        }
    }
}
