/*
 * Builds SQL text for a data source whose syntax is described by a SqlDialect. The builder reads
 * dialect flags for identifier quoting, NULLS FIRST/LAST, COLLATE, paging, ordering and ordinals.
 * It uses the dialect's native aggregation, LOWER and DATETRUNC mappings when they exist and falls
 * back to the base builder when they don't. Date aggregation is written as a node list in which
 * operands come before the function or operator node that consumes them (a function node carries
 * its argument count). A DefaultSqlDatasetQueryVisitor then turns that list into SQL.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class DefaultSqlQueryBuilder : SqlBaseQueryBuilder
    {
        /// <summary>
        /// Supplies every dialect-specific decision below; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly SqlDialect sqlDialect;

        public DefaultSqlQueryBuilder(string tableName,
            List<Field> filtersList,
            SqlDialect sqlDialect,
            IDataLayerContext dataLayerContext,
            IDataLayerRequestContext requestContext,
            SummarizationSpec summarization,
            DatasetMetadata metadata)
            : base(tableName, filtersList, dataLayerContext, requestContext, summarization, metadata)
        {
            // These inherited flags steer the base builder's rendering. Only the limit style
            // depends on the dialect; the two alias flags are set to true for every dialect.
            this.useAnsiSqlLimit = sqlDialect.AnsiSqlLimit;
            this.aggregationAliasIsActualFieldName = true;
            this.usePositionAlias = true;
            // Date literals are formatted with the dialect's literal format.
            this.dateTimeFormatter = new NativeSqlBaseDateTimeFormatter(sqlDialect.DateTimeLiteralFormat, null, null);
            this.sqlDialect = sqlDialect;
        }

        public override string GetSafeIdentifier(string fieldName)
        {
            // Quotes the name with the dialect's own delimiter, so the same field renders
            // differently per dialect.
            return Infragistics.ReportPlus.DataLayer.Engine.Util.EngineUtility.DelimitSqlIdentifier(fieldName, this.sqlDialect.IdentifierDelimiter);
        }

        protected override bool SupportsNullsFirst()
        {
            return this.sqlDialect.NullsFirstLast;
        }

        protected override bool SupportsCollate()
        {
            return this.sqlDialect.Collate;
        }

        public override bool SupportsPaging()
        {
            // Both conditions are required because GetPagedQuery always appends a LIMIT clause
            // followed by the dialect's offset keyword.
            return this.sqlDialect.SupportsOffset && this.sqlDialect.AnsiSqlLimit;
        }

        public override string GetPagedQuery(int pageSize, int pageOffset)
        {
            // Appends to the base paged query. For example, with pageSize 50, pageOffset 100 and
            // an offset keyword of OFFSET, this adds " LIMIT 50 OFFSET 100".
            return base.GetPagedQuery(pageSize, pageOffset) + " LIMIT " + pageSize + " " + sqlDialect.OffsetKeyword + " " + pageOffset;
        }

        protected override string GetSqlAggregationFunction(DashboardAggregationType aggregationType)
        {
            // The aggregation type is first mapped to a generic function name, and that name is
            // looked up in the dialect. A null lookup means the dialect has no override, so the
            // base mapping is used.
            string funcName = Functions.GetAggregateFunction(aggregationType);
            string nativeName = (string)sqlDialect.AggregationFunctions.Get(funcName);
            if (nativeName == null)
            {
                return base.GetSqlAggregationFunction(aggregationType);
            }
            else
            {
                return nativeName;
            }
        }

        protected override string BuildDateAggregationExpression(Field field, SummarizationDateField dateField, DatasetField dsField,
            int fiscalYearStartMonth, DashboardDateAggregationType aggregationType, bool localTimeZone, DashboardDataType type, IDataLayerContext dataLayerContext)
        {
            // The node-based path runs only when the dialect maps DATETRUNC; otherwise the base
            // implementation builds the whole expression.
            if (sqlDialect.Functions.Get(Functions.DATETRUNC) != null)
            {
                List<Object> nodes = new List<Object>();
                // The fiscal shift applies only to Year and Quarter with a positive start month.
                // Every other granularity, or a start month of 0, goes to the plain DATETRUNC call
                // below.
                if (fiscalYearStartMonth > 0 &&
                    (aggregationType == DashboardDateAggregationType.Year || aggregationType == DashboardDateAggregationType.Quarter))
                {
                    if (aggregationType == DashboardDateAggregationType.Year)
                    {
                            // Builds DATE(YEAR(f) - IF(MONTH(f) >= start, 0, 1), start, 1). With
                            // start 4, 2023-02-10 has month 2 < 4, so the year becomes 2022 and
                            // the result is 2022-04-01. For 2023-05-10 the result is 2023-04-01.
                            AddFieldReferenceNode(field, nodes);
                            nodes.Add(new DatasetQueryFunctionNode(Functions.YEAR, 1));
                            AddFieldReferenceNode(field, nodes);
                            nodes.Add(new DatasetQueryFunctionNode(Functions.MONTH, 1));
                            nodes.Add(new DatasetQueryConstantNode("" + fiscalYearStartMonth, fiscalYearStartMonth));
                            nodes.Add(new DatasetQueryBinaryOperationNode(">="));
                            nodes.Add(new DatasetQueryConstantNode("0", 0));
                            nodes.Add(new DatasetQueryConstantNode("1", 1));
                            nodes.Add(new DatasetQueryFunctionNode(Functions.IF, 3));
                            nodes.Add(new DatasetQueryBinaryOperationNode("-"));
                            nodes.Add(new DatasetQueryConstantNode("" + fiscalYearStartMonth, fiscalYearStartMonth));
                            nodes.Add(new DatasetQueryConstantNode("1", 1));
                            nodes.Add(new DatasetQueryFunctionNode(Functions.DATE, 3));
                            }
                    else if (aggregationType == DashboardDateAggregationType.Quarter)
                    {
                            // Shifts back by start-1 months, truncates to the quarter, then shifts
                            // forward again. With start 4, 2023-05-10 minus 3 months is
                            // 2023-02-10, which truncates to 2023-01-01; adding 3 months gives
                            // 2023-04-01.
                            int offsetMonths = fiscalYearStartMonth - 1;
                            int negativeOffsetMonths = -(offsetMonths);
                            //"quarter"
                            nodes.Add(new DatasetQueryConstantNode("quarter", "quarter"));
                            //dr.[Order date]
                            AddFieldReferenceNode(field, nodes);
                            //"month"
                            nodes.Add(new DatasetQueryConstantNode("month", "month"));
                            //0-(fiscalYearStartMonth - 1)
                            nodes.Add(new DatasetQueryConstantNode(negativeOffsetMonths+"", negativeOffsetMonths));
                            //DATEADD(month, 0-(fiscalYearStartMonth - 1), dr.[Order date])
                            nodes.Add(new DatasetQueryFunctionNode(Functions.DATEADD, 3));
                            //DATETRUNC(quarter, dateadd(month, 0-(fiscalYearStartMonth - 1), dr.[Order date]))),
                            nodes.Add(new DatasetQueryFunctionNode(Functions.DATETRUNC, 2));
                            //DATEADD(month, fiscalYearStartMonth - 1 , DATETRUNC(quarter, dateadd(month, 0 - (fiscalYearStartMonth - 1), dr.[Order date])))
                            //"month"                                      
                             nodes.Add(new DatasetQueryConstantNode("month", "month"));
                            //fiscalYearStartMonth - 1
                            nodes.Add(new DatasetQueryConstantNode(offsetMonths+"", offsetMonths));
                            nodes.Add(new DatasetQueryFunctionNode(Functions.DATEADD, 3));
                         }
                }
                else
                {
                    // default SQL datetrunc call
                    // [FUNC DATETRUNC, quarter, dr.[Order date]]
                    nodes.Add(new DatasetQueryConstantNode(null, DashboardEnumSerialization.WriteDateAggregationType(aggregationType)));
                    // The first operand is the serialized aggregation type, such as the quarter
                    // unit shown above, and the field reference follows it as DATETRUNC's second
                    // argument.
                    AddFieldReferenceNode(field, nodes);
                    nodes.Add(new DatasetQueryFunctionNode(Functions.DATETRUNC, 2));
                }
                var visitor = new DefaultSqlDatasetQueryVisitor(dataLayerContext, sqlDialect);
                // For a calculated field, dsField.Name is mapped to its expression so that
                // references to that name render as the expression itself. Without an expression,
                // the visitor's default reference handling applies.
                if (dsField.Expression != null)
                {
                    var fieldMapping = new CPDictionary { { dsField.Name, dsField.Expression } };
                    visitor.SqlFieldReferenceProducer = new BuildDateAggregationSqlFieldReferenceProducer(fieldMapping);
                }

                // Generation errors are passed to this callback and written to the shared logger.
                return visitor.VisitNodeList(nodes, e => SqlBaseQueryBuilder.logger.Error("Failed to generate date aggregation expression: {}", e));
            }
            else
            {
                return base.BuildDateAggregationExpression(field, dateField, dsField, fiscalYearStartMonth, aggregationType, localTimeZone, type, dataLayerContext);
            }
        }

        /// <summary>
        /// Wraps only the field's name; no other Field properties reach the node list.
        /// </summary>
        private static void AddFieldReferenceNode(Field field, List<object> nodes)
        {
            nodes.Add(new DatasetQueryFieldReferenceNode(field.FieldName));
        }

        protected override string GetLowerExpression(string columnIdentifier)
        {
            // The dialect entry for LOWER may be either a generator object or a plain function
            // name string. When it is missing, the base expression is used.
            Object lowerObj = sqlDialect.Functions.Get(Functions.LOWER);
            if (lowerObj != null)
            {
                if (lowerObj is ISqlExpressionGenerator)
                {
                    FunctionNode funcNode = new FunctionNode(Functions.LOWER);

                    List<String> names = new List<String>();
                    names.Add(columnIdentifier);

                    List<ExpressionNode> args = new List<ExpressionNode>();
                    args.Add(new FieldReferenceNode(columnIdentifier));

                    // Any call to this helper throws, so a generator that needs type inference
                    // fails at this point.
                    Func<ExpressionNode, DashboardDataType> inferDataTypeHelper = n => throw new System.Exception("inference helper unavailable");

                    return ((ISqlExpressionGenerator)lowerObj).GenerateExpression(funcNode, names, args, inferDataTypeHelper);
                }
                else
                {
                    // A string entry F produces F(columnIdentifier), with the identifier inserted
                    // exactly as received.
                    return ((string)lowerObj) + "(" + columnIdentifier + ")";
                }
            }
            else
            {
                return base.GetLowerExpression(columnIdentifier);
            }
        }

        protected override bool SupportsOrderByExpressions()
        {
            return this.sqlDialect.SupportsOrderByExpressions;
        }

        protected override bool PrefersOrdinals()
        {
            return this.sqlDialect.PrefersOrdinals;
        }

    }

    /// <summary>
    /// Resolves field references during date aggregation by looking the name up in a fixed
    /// name-to-expression map. It returns the mapped expression when it is a string and the boolean
    /// false otherwise; the error block is not used.
    /// </summary>
    internal class BuildDateAggregationSqlFieldReferenceProducer : ISqlFieldReferenceProducer
    {
        private readonly CPDictionary mapping;

        public BuildDateAggregationSqlFieldReferenceProducer(CPDictionary mapping)
        {
            this.mapping = mapping;
        }

        public object FieldReferenceSql(string fieldName, DataLayerErrorBlock errorBlock)
        {
            var expression = mapping.Get(fieldName);
            return expression is string ? expression : false;
        }
    }
}
