/*
 * Walks a query node tree and renders it as a SQL string for one dialect, collecting constant
 * values as parameters as it goes. Each Visit override writes its fragment into currentExpression,
 * and a parent copies that text right after visiting each child, because the next visit overwrites
 * it. Table and summarization nodes become SELECT, FROM, WHERE, GROUP BY, ORDER BY, LIMIT and
 * OFFSET clauses, preceded by a chain of WITH datasets when the dialect supports CTEs and the
 * table has defines. Depending on the dialect, constants become named parameters (@p0, @p1, ...),
 * positional markers that GenerateSqlQueryNodeResult turns into "?", or inline literals. The
 * parameter dictionary, the group-by list and the visited field list grow over the whole walk and
 * are never cleared here.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.Reveal.Core.Query;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Reveal.Core.Sql
{
    class SqlGeneratorVisitor : QueryNodesVisitor
    {
        /// <summary>
        /// Returned by FindOrdinal when the node is not in the current projection; real ordinals
        /// start at 1, so -1 cannot clash with one.
        /// </summary>
        private const int ORDINAL_NOT_FOUND = -1;

        /// <summary>
        /// Prefix of the temporary positional markers: ProcessConstantValue appends the parameter
        /// count, and ReplacePlaceholders later swaps each marker for the final placeholder text.
        /// </summary>
        private const string PARAMETER_PLACEHOLDER = ".reveal-bi-PLACEHOLDER";
        /// <summary>
        /// Source written after FROM whenever no WITH chain is produced; with a chain, FROM names
        /// dataset_0 instead.
        /// </summary>
        private readonly string from;
        private readonly List<Field> allFields;
        private readonly bool useCTE;
        /// <summary>
        /// Result slot of the most recent visit; every Visit overwrites it.
        /// </summary>
        private string currentExpression;
        private readonly CPDictionary sqlParameters = new CPDictionary();
        /// <summary>
        /// Non-aggregate projection items collected while a summarization is being rendered; they
        /// become the GROUP BY list.
        /// </summary>
        private readonly List<ExpressionNode> groupByExpressions = new List<ExpressionNode>();
        /// <summary>
        /// Distinct field names in first-seen order; they form the base column list of every WITH
        /// dataset.
        /// </summary>
        private readonly List<string> visitedFieldReferences = new List<string>();
        /// <summary>
        /// Greater than zero while rendering inside a subquery; GROUP BY is only written at depth
        /// 0.
        /// </summary>
        private int subQueryDepth;
        private bool isSummarization = false;
        /// <summary>
        /// Table whose projection FindOrdinal searches; saved and restored around each table visit
        /// so nested tables do not leak into the outer one.
        /// </summary>
        private BaseTableNode currentTableNode = null;
        private readonly DashboardDataTypeInferenceHelper dataTypeInferenceHelper;
        private readonly SqlDialect sqlDialect;

        public SqlGeneratorVisitor(string from, List<Field> allFields, SqlDialect sqlDialect)
        {
            this.from = from;
            this.useCTE = sqlDialect.SupportsCTE;
            this.allFields = allFields;
            // The lambda looks up the field by name in allFields when it is called, so type
            // inference sees the same field list the generator was built with.
            this.dataTypeInferenceHelper = new DashboardDataTypeInferenceHelper(fieldName => DashboardModelUtils.GetField(this.allFields, fieldName).FieldType);
            this.sqlDialect = sqlDialect;
        }

        public string CurrentExpression { get { return this.currentExpression; } }
        public CPDictionary SqlParameters { get { return this.sqlParameters; } }

        /// <summary>
        /// Rewrites each marker to replacement and rebuilds the parameters in the order the markers
        /// appear in the text, keyed "0", "1", ... The number after a marker indexes the values of
        /// parameters as GetValues lists them. For example, "a = M1 OR b = M0" (M being the marker)
        /// becomes "a = ? OR b = ?" with {"0": value1, "1": value0}.
        /// </summary>
        static SqlQueryNodeResult ReplacePlaceholders(string expression, CPDictionary parameters, string replacement)
        {
            // The backslash escapes the marker's leading dot so it matches a literal period; group
            // 1 captures the index digits.
            CPRegex regex = new CPRegex(@"\" + PARAMETER_PLACEHOLDER + @"(\d+)");
            CPDictionary newParameters = new CPDictionary();
            CPList parameterValues = NativeDictionaryUtility.GetValues(parameters);
            return new SqlQueryNodeResult(regex.Replace(expression, delegate (CPRegexMatch regexMatch)
            {
                LoadParameter(regexMatch, parameterValues, newParameters);
                return replacement;
            }), newParameters);
        }

        static void LoadParameter(CPRegexMatch regexMatch, CPList parameterValues, CPDictionary newParameters)
        {
            int parameterIndex = int.Parse(((CPRegexGroup)regexMatch.Groups[1]).Value);
            object parameterValue = parameterValues[parameterIndex];
            // The key is the running count, so a value used twice in the text gets two entries,
            // which position-based binding of "?" needs.
            newParameters.Add(newParameters.Count.ToString(), parameterValue);
        }

        internal SqlQueryNodeResult GenerateSqlQueryNodeResult(QueryNode node)
        {
            // The visit must run first: it fills both currentExpression and the parameter
            // dictionary read below.
            Visit(node);
            if (sqlDialect.ParameterPlaceholderType == SqlParameterPlaceholderType.Positional)
            {
                // Positional drivers bind by order of appearance, so markers are replaced and
                // parameters re-keyed to match the order in the text.
                return ReplacePlaceholders(this.CurrentExpression, this.SqlParameters, "?");
            }
            else
            {
                // Named and literal modes need no rewrite: names already match the dictionary
                // keys, and literal mode adds no parameters.
                return new SqlQueryNodeResult(this.CurrentExpression, this.SqlParameters);
            }
        }

        private string GetExpressionForIdentifier(string identifier)
        {
            return EngineUtility.DelimitSqlIdentifier(identifier, sqlDialect.IdentifierDelimiter);
        }

        protected override void VisitAndOperation(AndOperationNode node)
        {
            // Operands are joined inside one pair of parentheses, e.g. "(a AND b AND c)"; an empty
            // operand list gives "()".
            GenerateExpression("(", node.Operands, " AND ", ")");
        }

        protected override void VisitComparisonNode(ComparisonNode node)
        {
            GenerateBinaryOperationExpression(GetSqlOperator(node.Operator), node);
        }

        /// <summary>
        /// Maps each comparison operator to its SQL token; an unmapped value throws rather than
        /// emitting invalid SQL.
        /// </summary>
        private static string GetSqlOperator(ComparisonOperator op)
        {
            switch (op)
            {
                case ComparisonOperator.Equals:
                    return "=";
                case ComparisonOperator.GreaterThan:
                    return ">";
                case ComparisonOperator.GreaterThanOrEqual:
                    return ">=";
                case ComparisonOperator.LessThan:
                    return "<";
                case ComparisonOperator.LessThanOrEqual:
                    return "<=";
                case ComparisonOperator.NotEquals:
                    return "<>";
                default:
                    throw new System.Exception("Unknown operator " + op.ToString());
            }
        }

        protected override void VisitConstant(ConstantNode node)
        {
            object value = node.Value;
            ProcessConstantValue(value);

        }

        /// <summary>
        /// Sets currentExpression to the SQL for one constant, in one of three modes chosen by the
        /// dialect. A null value is written as the keyword null in every mode and never becomes a
        /// parameter.
        /// </summary>
        private void ProcessConstantValue(object value)
        {
            if (value == null)
            {
                this.currentExpression = "null";
            }
            else if (sqlDialect.ParameterPlaceholderType == SqlParameterPlaceholderType.Named)
            {
                // In named mode an equal value of the same runtime type reuses its parameter, so
                // "x = 5 AND y = 5" renders "@p0" twice with one entry; an int 5 and a long 5
                // still get separate parameters.
                var param = this.sqlParameters.FirstOrDefault(kv =>
                {
                    if (value is int) return kv.Value is int ? (int)kv.Value == (int)value : false;
                    if (value is long) return kv.Value is long ? (long)kv.Value == (long)value : false;
                    if (value is double) return kv.Value is double ? (double)kv.Value == (double)value : false;
                    if (value is float) return kv.Value is float ? (float)kv.Value == (float)value : false;
                    if (value is string) return (kv.Value as string) == (string)value;
                    if (value is DateTime) return kv.Value is DateTime ? (DateTime)kv.Value == (DateTime)value : false;
                    if (value is TimeSpan) return kv.Value is TimeSpan ? (TimeSpan)kv.Value == (TimeSpan)value : false;
                    // Types not listed never match, so every such value gets its own parameter.
                    return false;
                });

                // FirstOrDefault returns the default pair (null key and value) when nothing
                // matched, which this comparison detects.
                if (param.Equals(default(KeyValuePair<string, object>)))
                {
                    // When the dialect supplies a conversion, TimeSpan values are stored in
                    // converted form.
                    if (sqlDialect.GetTimeParameterValueFunc != null && value is TimeSpan)
                    {
                        TimeSpan timespanValue = (TimeSpan)value;
                        value = sqlDialect.GetTimeParameterValueFunc.Invoke(timespanValue);
                    }
                    // Both lines read the count before Add runs, so the name and key agree and
                    // names run @p0, @p1, @p2 ...
                    this.currentExpression = "@p" + this.sqlParameters.Count;
                    this.sqlParameters.Add("@p" + this.sqlParameters.Count, value);
                }
                else
                {
                    this.currentExpression = param.Key;
                }
            }
            else if (sqlDialect.ParameterPlaceholderType == SqlParameterPlaceholderType.Positional)
            {
                // Positional mode does no reuse: each occurrence gets its own marker because "?"
                // values are bound by position.
                if (sqlDialect.GetTimeParameterValueFunc != null && value is TimeSpan)
                {
                    TimeSpan timespanValue = (TimeSpan)value;
                    value = sqlDialect.GetTimeParameterValueFunc.Invoke(timespanValue);
                }
                // For example, the third constant added gets the marker followed by "2".
                string parameterPlaceholder = PARAMETER_PLACEHOLDER + this.sqlParameters.Count;
                this.currentExpression = parameterPlaceholder;
                this.sqlParameters.Add(parameterPlaceholder, value);
            }
            else if (sqlDialect.ParameterPlaceholderType == SqlParameterPlaceholderType.None)
            {
                // use literals for parameter values:
                if (value is string)
                {
                    // Embedded quotes are doubled, so O'Brien is written as 'O''Brien'.
                    this.currentExpression = "'" + ((string)value).Replace("'", "''") + "'";
                }
                else if (value is TimeSpan)
                {
                    TimeSpan timespanValue = (TimeSpan)value;
                    if (sqlDialect.GetTimeLiteralFunc != null)
                    {
                        this.currentExpression = sqlDialect.GetTimeLiteralFunc.Invoke(timespanValue);
                    }
                    else
                    {
                        // Without a dialect function, TimeSpan.ToString gives a form like
                        // 01:30:00, written unquoted.
                        this.currentExpression = value.ToString();
                    }
                }
                else if (value is DateTime)
                {
                    // Dates use the dialect's literal format and are wrapped in single quotes.
                    NativeSqlBaseDateTimeFormatter formatter = new NativeSqlBaseDateTimeFormatter(sqlDialect.DateTimeLiteralFormat, null, null);
                    this.currentExpression = "'" + formatter.FormatDateTime((DateTime)value) + "'";
                }
                else
                {
                    // Numbers and other values are formatted with the invariant culture.
                    this.currentExpression = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        protected override void VisitDefine(DefineNode node)
        {
            // Only the define's expression is rendered here; the alias is added by
            // GenerateBaseTableExpression when it builds the WITH datasets.
            Visit(node.Expression);
        }

        protected override void VisitDefineReference(DefineReferenceNode node)
        {
            // With CTEs the define is a column of an earlier WITH dataset, so only its delimited
            // name is written; otherwise its expression is inlined in place.
            if (useCTE)
            {
                this.currentExpression = this.GetExpressionForIdentifier(node.ReferencedDefine.Name);
            }
            else
            {
                Visit(node.ReferencedDefine)   ;
            }
        }

        protected override void VisitDefinesList(DefinesListNode node)
        {
            // the generation is already handled by the parent
        }

        protected override void VisitFieldReference(FieldReferenceNode node)
        {
            // The name is also recorded once so the WITH datasets can pass this column through.
            this.currentExpression = this.GetExpressionForIdentifier(node.FieldName);
            if (!this.visitedFieldReferences.Contains(node.FieldName))
                this.visitedFieldReferences.Add(node.FieldName);
        }


        /// <summary>
        /// Looks the name up among scalar mappings first, then aggregation mappings, then the
        /// built-in AND and OR; anything else throws. A name present in both maps uses the scalar
        /// mapping. A string mapping is written as NAME(arg, ...), while a generator mapping
        /// receives both the rendered arguments and the raw nodes.
        /// </summary>
        protected override void VisitFunction(FunctionNode node)
        {
            string functionName = node.FunctionName;

            object mappingFunction = sqlDialect.Functions.Get(functionName);
            object mappingAggregationFunction = sqlDialect.AggregationFunctions.Get(functionName);

            if (mappingFunction != null)
            {
                if (mappingFunction is string)
                {
                    GenerateFunctionInvocationExpression((string)mappingFunction, node.Parameters);
                    return;
                }
                else if (mappingFunction is ISqlExpressionGenerator)
                {
                    var parameters = new List<String>();

                    // Each argument's text is copied right after its visit, since the next visit
                    // overwrites currentExpression.
                    foreach (var param in node.Parameters)
                    {
                        Visit(param);
                        parameters.Add(this.currentExpression);
                    }

                    // The generator also gets the type inference function so it can choose SQL by
                    // argument type.
                    currentExpression = ((ISqlExpressionGenerator)mappingFunction).GenerateExpression(node, parameters, node.Parameters, dataTypeInferenceHelper.GetDashboardDataType);
                    return;
                }
                throw new System.Exception("Unsupported function mapping type: " + mappingFunction);
            }
            else if (mappingAggregationFunction != null)
            {
                if (mappingAggregationFunction is string)
                {
                    string mappingAggregationFunctionString = (string)mappingAggregationFunction;
                    // COUNT and COUNT DISTINCT need special syntax; other aggregates are written
                    // as ordinary calls.
                    if (functionName == Functions.AGG_COUNT)
                    {
                        GenerateFunctionCountExpression(mappingAggregationFunctionString, node.Parameters);
                        return;
                    }
                    else if (functionName == Functions.AGG_COUNT_DISTINCT)
                    {
                        GenerateFunctionCountDistinctExpression(mappingAggregationFunctionString, node.Parameters);
                        return;
                    }
                    else
                    {
                        GenerateFunctionInvocationExpression(mappingAggregationFunctionString, node.Parameters);
                        return;
                    }
                }
                throw new System.Exception("Unsupported aggregation function mapping type: " + mappingAggregationFunction);
            }
            else if (functionName == Functions.AND)
            {
                GenerateExpression("(", node.Parameters, " AND ", ")");
                return;
            }
            else if (functionName == Functions.OR)
            {
                GenerateExpression("(", node.Parameters, " OR ", ")");
                return;
            }
            throw new System.Exception("unsupported function " + functionName);
        }

        /// <summary>
        /// With no arguments the mapped name gets "(*)", e.g. COUNT(*); with arguments it is a
        /// normal call.
        /// </summary>
        void GenerateFunctionCountExpression(string name, List<ExpressionNode> parameters)
        {
            if (parameters.Count > 0)
            {
                this.GenerateFunctionInvocationExpression(name, parameters);
            }
            else
            {
                this.currentExpression = name + "(*)";
            }
        }

        void GenerateFunctionCountDistinctExpression(string name, List<ExpressionNode> parameters)
        {
            // All arguments go inside one DISTINCT, e.g. COUNT(DISTINCT a, b).
            this.GenerateExpression(name + "(DISTINCT ", parameters, ", ", ")");
        }

        void GenerateFunctionInvocationExpression(string functionName, List<ExpressionNode> parameters)
        {
            this.GenerateExpression(functionName + "(", parameters, ", ", ")");
        }

        /// <summary>
        /// Visits each sub-expression in order, appending its text with separators between. An
        /// empty list yields just prefix and suffix, e.g. "f()".
        /// </summary>
        void GenerateExpression(string prefix, List<ExpressionNode> subExpressions, string subExprSeparator, string suffix)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(prefix);
            for (int i = 0; i < subExpressions.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(subExprSeparator);
                }
                Visit(subExpressions[i]);
                sb.Append(this.currentExpression);
            }
            sb.Append(suffix);
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// The operand gets its own parentheses and the whole test is wrapped again: "((x) IS NOT
        /// NULL)".
        /// </summary>
        protected override void VisitIsNotNull(IsNotNullNode node)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append("(");
            Visit(node.Operand);
            sb.Append(this.currentExpression);
            sb.Append(")");
            sb.Append(" IS NOT NULL");
            sb.Append(")");
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// Unlike VisitIsNotNull there is no outer pair here: "(x) IS NULL".
        /// </summary>
        protected override void VisitIsNull(IsNullNode node)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            Visit(node.Operand);
            sb.Append(this.currentExpression);
            sb.Append(")");
            sb.Append(" IS NULL");
            this.currentExpression = sb.ToString();
        }

        protected override void VisitNot(NotNode node)
        {
            this.GenerateUnaryOperationExpression("NOT", node);
        }

        protected override void VisitNumericBinaryOperation(NumericBinaryOperationNode node)
        {
            // Exponentiation is written as POW(left, right), so this path never emits the "^"
            // token below.
            if (node.Operator == NumericOperator.Exponentiation)
            {
                this.GenerateFunctionInvocationExpression("POW", new List<ExpressionNode>() { node.LeftOperand, node.RightOperand });
                return;
            }
            this.GenerateBinaryOperationExpression(GetSqlNumericOperator(node.Operator), node);
        }

        /// <summary>
        /// Maps arithmetic operators to SQL tokens; an unmapped value throws.
        /// </summary>
        private static string GetSqlNumericOperator(NumericOperator op)
        {
            switch (op)
            {
                case NumericOperator.Addition:
                    return"+";
                case NumericOperator.Subtraction:
                    return"-";
                case NumericOperator.Exponentiation:
                    return"^";
                case NumericOperator.Division:
                    return"/";
                case NumericOperator.Multiplication:
                    return"*";                
                default:
                    throw new System.Exception("Unknown operator " + op.ToString());
            }
        }

        /// <summary>
        /// Writes the operator followed by the parenthesised operand, e.g. "NOT(x)".
        /// </summary>
        void GenerateUnaryOperationExpression(string op, UnaryOperationNode node)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(op);
            sb.Append("(");
            Visit(node.Operand);
            sb.Append(this.currentExpression);
            sb.Append(")");
            this.currentExpression = sb.ToString();
        }
        /// <summary>
        /// Every binary operation is fully parenthesised, so nesting keeps its meaning: a - (b + c)
        /// becomes "(a - (b + c))".
        /// </summary>
        void GenerateBinaryOperationExpression(string op, BinaryOperationNode node)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            Visit(node.LeftOperand);
            sb.Append(this.currentExpression);
            sb.Append(" ");
            sb.Append(op);
            sb.Append(" ");
            Visit(node.RightOperand);
            sb.Append(this.currentExpression);
            sb.Append(")");
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// The sign is prefixed with no parentheses, e.g. "-x"; a binary operand already carries
        /// its own parentheses.
        /// </summary>
        protected override void VisitNumericUnaryOperation(NumericUnaryOperationNode node)
        {
            StringBuilder sb = new StringBuilder();
            NumericUnaryOperator op = node.Operator;

            if (op == NumericUnaryOperator.Plus)
            {
                sb.Append("+");
            }
            else if (op == NumericUnaryOperator.Minus)
            {
                sb.Append("-");
            }
            else
            {
                throw new System.Exception("Unknown unary operator " + node.Operator.ToString());
            }
            Visit(node.Operand);
            sb.Append(this.currentExpression);
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// Builds the SELECT list. Under summarization, items without an aggregate are also queued
        /// for GROUP BY as the same node objects, which is what lets FindOrdinal match them by
        /// reference.
        /// </summary>
        protected override void VisitProjection(ProjectionNode node)
        {

            StringBuilder sb = new StringBuilder();            
            
            sb.Append("SELECT ");

            for (int i = 0; i < node.FieldList.Count; i++)
            {
                ExpressionNode projection = node.FieldList[i];
                if (this.isSummarization && !projection.HasAggregateFunction())
                {
                    this.groupByExpressions.Add(projection);
                }
                Visit(projection);
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(this.currentExpression);

            }
            this.currentExpression = sb.ToString();
        }

        protected override void VisitScalarSubQuery(ScalarSubQueryNode node)
        {
            GenerateSubQueryExpression(node);
        }

        /// <summary>
        /// An empty list renders as an empty string, so no ORDER BY is written; the leading space
        /// lets the text follow earlier clauses directly.
        /// </summary>
        protected override void VisitSortSpecificationList(SortSpecificationListNode node)
        {
            StringBuilder sb = new StringBuilder();
            List<SortSpecificationNode> sortSpecificationList = node.SortSpecificationList;
            if (sortSpecificationList.Count > 0)
            {
                sb.Append(" ORDER BY ");
            }


            for (int i = 0; i < sortSpecificationList.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                SortSpecificationNode sortSpecification = sortSpecificationList[i];
                this.VisitSortSpecification(sortSpecification);
                sb.Append(this.currentExpression);
            }
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// Renders one sort key as a 1-based ordinal when the dialect prefers ordinals and the key
        /// is in the projection, otherwise as the expression, then adds the direction, e.g. "2
        /// DESC". Case-insensitive sorting of string keys needs dialect support or throws.
        /// </summary>
        protected override void VisitSortSpecification(SortSpecificationNode sortNode)
        {
            StringBuilder sb = new StringBuilder();
            int ordinal = ORDINAL_NOT_FOUND;

            if (sqlDialect.PrefersOrdinals)
            {
                ordinal = this.FindOrdinal(sortNode.SortKey);
            }

            if (ordinal == ORDINAL_NOT_FOUND)
            {
                Visit(sortNode.SortKey);
                sb.Append(this.currentExpression);
            }
            else
            {
                sb.Append(ordinal);
            }

            if (sortNode.Collation == CollationType.NoCase && dataTypeInferenceHelper.GetDashboardDataType(sortNode.SortKey) == DashboardDataType.String)
            {
                if (sqlDialect.Collate)
                {
                    sb.Append(" COLLATE NOCASE");
                }
                else
                {
                    throw new System.Exception("Collation is not supported");
                }
            }

            sb.Append(" ");
            sb.Append(sortNode.IsDescending ? "DESC" : "ASC");
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// Returns the 1-based position of the node in the current table's projection, or -1; it
        /// needs currentTableNode, which is only set during VisitBaseTableExpression.
        /// </summary>
        private int FindOrdinal(ExpressionNode node)
        {
            int ordinal = ORDINAL_NOT_FOUND;
            List<ExpressionNode> projectionList = this.currentTableNode.Projection.FieldList;
            for (int i = 0; i < projectionList.Count; i++)
            {
                // The casts force reference comparison, so a structurally equal but separate node
                // does not match and is rendered as an expression instead.
                if ((object)projectionList[i] == (object)node)
                {
                    ordinal = i + 1;
                    break;
                }
            }
            return ordinal;
        }

        protected override void VisitStringConcat(StringConcatNode node)
        {
            // Concatenation is routed through the CONCATENATE function so the dialect's function
            // map decides the SQL; without a mapping VisitFunction throws.
            Visit(new FunctionNode(Functions.CONCATENATE, node.LeftOperand, node.RightOperand));
        }

        protected override void VisitSummarization(SummarizationNode node)
        {
            // The flag is saved and restored so a nested plain table inside a summarization does
            // not group its columns.
            bool oldIsSummarization = this.isSummarization;
            this.isSummarization = true;
            this.VisitBaseTableExpression(node);
            this.isSummarization = oldIsSummarization;
        }

        protected override void VisitTable(TableNode node)
        {
            // Cleared for plain tables so their projections never feed GROUP BY, even inside a
            // summarization.
            bool oldIsSummarization = this.isSummarization;
            this.isSummarization = false;
            this.VisitBaseTableExpression(node);
            this.isSummarization = oldIsSummarization;
        }

        /// <summary>
        /// Dialects that cannot order by an expression must sort by ordinal. So each sort key
        /// missing from the projection is appended to it. For example, SELECT a ORDER BY b becomes
        /// SELECT a, b ... ORDER BY 2. Contains matches by reference, as FindOrdinal later does,
        /// so the appended items must be the same sort key nodes.
        /// </summary>
        void VisitBaseTableExpression(BaseTableNode node)
        {
            if (!sqlDialect.SupportsOrderByExpressions)
            {
                // rewrite the query, to contain all the order-by expressions also in the projection

                if (!sqlDialect.PrefersOrdinals)
                {
                    // Sort keys appended to the projection can only be referenced by ordinal, so
                    // such dialects must also prefer ordinals.
                    throw new Exception("Unsupported dialect: needs preferOrdinals=true");
                }

                List<ExpressionNode> originalList = node.Projection.FieldList;
                // A copy is widened so the original projection list is not modified.
                List<ExpressionNode> currentList = new List<ExpressionNode>(originalList);
                List<SortSpecificationNode> sortList = node.SortSpecificationList?.SortSpecificationList;
                // When there is no sort list, sortList?.Count is null and the comparison is false,
                // so the loop is skipped.
                for (int i = 0; i < sortList?.Count; i++)
                {
                    ExpressionNode sortKey = sortList[i].SortKey;
                    if (!originalList.Contains(sortKey))
                    {
                        currentList.Add(sortKey);
                    }
                }

                if (currentList.Count > originalList.Count)
                {
                    // The widened projection yields the node used for the rest of generation, so
                    // FindOrdinal searches the list that includes the appended keys.
                    node = node.Projection.QueryByReplacing(new ProjectionNode(currentList), new List<Object>() { node });
                }
            }

            // Saved and restored so that after a nested table returns, ordinals again refer to the
            // outer table's projection.
            BaseTableNode oldCurrentTableNode = this.currentTableNode;
            this.currentTableNode = node;
            this.GenerateBaseTableExpression(node);
            this.currentTableNode = oldCurrentTableNode;
        }

        /// <summary>
        /// Writes the clauses in SQL order, then, when a WITH chain is needed, prefixes the
        /// datasets built from the defines. Defines are rendered after the main statement, so any
        /// fields they reference are also recorded before the column list is built.
        /// </summary>
        void GenerateBaseTableExpression(BaseTableNode node)
        {
            bool hasPrologues = useCTE && node.DefinesList != null && node.DefinesList.List.Count > 0;
            StringBuilder sb = new StringBuilder();
            this.VisitProjection(node.Projection);
            sb.Append(this.currentExpression);
            sb.Append(" FROM ");
            // The chain's last dataset is always named dataset_0, so the main query reads from it.
            sb.Append(hasPrologues ? "dataset_0" : this.from);
            ExpressionNode searchCondition = node.SearchCondition;
            if (searchCondition != null)
            {
                sb.Append(" WHERE ");
                this.Visit(searchCondition);
                sb.Append(this.currentExpression);
            }
            // Only the outermost query writes GROUP BY; items are written as ordinals when
            // possible, otherwise as expressions.
            if (this.groupByExpressions.Count > 0 && this.subQueryDepth == 0)
            {
                sb.Append(" GROUP BY ");
                for (int i = 0; i < this.groupByExpressions.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    int ordinal = ORDINAL_NOT_FOUND;
                    
                    if (sqlDialect.PrefersOrdinals)
                    {
                        ordinal = this.FindOrdinal(this.groupByExpressions[i]);
                    }

                    if (ordinal == ORDINAL_NOT_FOUND)
                    {
                        Visit(this.groupByExpressions[i]);
                        sb.Append(this.currentExpression);
                    }
                    else
                    {
                        sb.Append(ordinal);
                    }
                }
            }
            if (node.SortSpecificationList != null)
            {
                this.VisitSortSpecificationList(node.SortSpecificationList);
                sb.Append(this.currentExpression);
            }

            if (!NativeNullableUtility.IsNullInt(node.Limit))
            {
                // LIMIT is written before the offset clause, whose keyword defaults to OFFSET when
                // the dialect gives none.
                sb.Append(" LIMIT " + node.Limit.ToString());
            }
            if (!NativeNullableUtility.IsNullInt(node.Offset))
            {
                sb.Append($" {sqlDialect.OffsetKeyword ?? "OFFSET"} {node.Offset}");
            }

            if (hasPrologues)
            {
                string mainSelectStatement = sb.ToString();

                // we need to split the defines list into multiple dataset queries, depending on 
                // whether a define references another define (in which case we can only see a
                // maximum of 1 level in the current dataset query; the rest need to be moved
                // into the next WITH query

                // for example, the following define list:
                // c1: a1 + a2, c2: c1 + a1, c3: c2 + 1
                //
                // can only result in the following WITH query:
                // WITH dataset_2 AS (
                //  SELECT *, a1 + a2 AS c1 FROM dataset
                // ), dataset_1 AS (
                //  SELECT *, c1 + a1 AS c2 FROM dataset_2
                // ), dataset_0 AS (
                //  SELECT *, c2 + 1 AS c3 FROM dataset_1
                // )

                List<List<DefineNode>> definesPerWithIndex = new List<List<DefineNode>>();
                // Tracing the example above: c1 starts group 0; c2 references c1, which is already
                // in group 0, so group 1 begins with c2; c3 references c2 in group 1, so group 2
                // begins with c3.
                List<DefineNode> currentDefinesList = new List<DefineNode>();
                definesPerWithIndex.Add(currentDefinesList);
                Dictionary<string, string> defineExpressions = new Dictionary<string, string>();
                int currentDefineIndex = 0;
                foreach (DefineNode define in node.DefinesList.List)
                {
                    // A define starts a new group when it references a define in the current
                    // group, because a column cannot be used in the same SELECT that defines it.
                    DFSVisitor.Visit(define.Expression,
                        delegate (List<object> path, QueryNode desc)
                        {
                            DefineReferenceNode defRef = desc as DefineReferenceNode;
                            if (defRef != null)
                            {
                                if (currentDefinesList.FirstOrDefault(tmpDef => tmpDef.Name == defRef.ReferencedDefine.Name) != null)
                                {
                                    currentDefinesList = new List<DefineNode>();
                                    definesPerWithIndex.Add(currentDefinesList);
                                    currentDefineIndex++;
                                }
                            }
                            return true;
                        });
                    currentDefinesList.Add(define);
                    Visit(define.Expression);
                    defineExpressions[define.Name] = this.currentExpression;
                }

                // now recreate the WITH query

                sb = new StringBuilder();
                // Groups are written in list order with falling indexes, so group 0 becomes the
                // highest-numbered dataset and the last group becomes dataset_0.
                int withDatasetIndex = definesPerWithIndex.Count - 1;

                // Starts with every source field seen; each dataset then adds its define names, so
                // later datasets pass earlier defines through.
                List<string> availableColumns = new List<string>(this.visitedFieldReferences);

                sb.Append("WITH ");
                foreach (List<DefineNode> defines in definesPerWithIndex)
                {

                    sb.Append("dataset_");
                    sb.Append(withDatasetIndex);
                    // Every dataset in the chain is marked AS MATERIALIZED.
                    sb.Append(" AS MATERIALIZED (");
                    sb.Append("SELECT ");
                    string selectAllFields = string.Join(", ", availableColumns.Select(identifier => this.GetExpressionForIdentifier(identifier)));
                    sb.Append(selectAllFields);
                    if (selectAllFields.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    for (int i = 0; i < defines.Count; i++)
                    {
                        DefineNode define = defines[i];

                        if (i > 0)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(defineExpressions[define.Name]);
                        sb.Append(" AS ");
                        sb.Append(this.GetExpressionForIdentifier(define.Name));

                        availableColumns.Add(define.Name);
                    }
                    // The first dataset reads the plain dataset source; each later one reads the
                    // dataset numbered one higher, e.g. dataset_1 reads dataset_2.
                    sb.Append(" FROM dataset");
                    if (withDatasetIndex < definesPerWithIndex.Count - 1)
                    {
                        sb.Append("_").Append(withDatasetIndex + 1);
                    }
                    sb.Append(")");
                    // No comma is written after dataset_0, since it is the last dataset before the
                    // main SELECT.
                    if (withDatasetIndex > 0)
                    {
                        sb.Append(", ");
                    }
                    withDatasetIndex--;
                }
                sb.Append(mainSelectStatement);
                this.currentExpression = sb.ToString();
            }
            else
            {
                this.currentExpression = sb.ToString();
            }
        }

        protected override void VisitTableSubQuery(TableSubQueryNode node)
        {
            GenerateSubQueryExpression(node);
        }

        /// <summary>
        /// Depth is raised around the nested visit so the subquery writes no GROUP BY; the result
        /// is wrapped in parentheses.
        /// </summary>
        void GenerateSubQueryExpression(SubQueryNode node)
        {
            subQueryDepth++;
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            this.Visit(node.QueryTableExpression);
            sb.Append(this.currentExpression);
            sb.Append(")");
            this.currentExpression = sb.ToString();
            subQueryDepth--;
        }

        /// <summary>
        /// Renders "x IN (...)" from either a subquery or a list of constants; constants go through
        /// ProcessConstantValue so they become parameters or literals like any other constant. An
        /// empty list gives "x IN ()".
        /// </summary>
        protected override void VisitValueInList(ValueInListNode node)
        {
            StringBuilder sb = new StringBuilder();
            Visit(node.Operand);
            sb.Append(this.currentExpression);
            sb.Append(" IN (");
            if(node.TableSubQuery != null)
            {
                this.GenerateSubQueryExpression(node.TableSubQuery);
                sb.Append(this.currentExpression);
            }
            else
            {
                for(int i = 0; i < node.Values.Count; i++)
                {
                    object value = node.Values[i];
                    this.ProcessConstantValue(value);
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(this.currentExpression);
                }
            }
            sb.Append(")");
            this.currentExpression = sb.ToString();
        }

        /// <summary>
        /// String counterpart of GenerateFunctionInvocationExpression for text that is already
        /// rendered, e.g. ("ROUND", ["x", "2"]) gives "ROUND(x, 2)".
        /// </summary>
        internal static string GetFunctionInvocationExpression(string functionName, List<String> parameters)
        {
            return GetExpression(functionName + "(", parameters, ", ", ")");
        }

        /// <summary>
        /// Joins already-rendered parts with the separator and adds prefix and suffix, visiting
        /// nothing; an empty list yields prefix plus suffix.
        /// </summary>
        internal static string GetExpression(string prefix, List<String> subExpressions, string subExprSeparator, string suffix)
        {
            StringBuilder sb = new StringBuilder();
           
            sb.Append(prefix);
            for (int i = 0; i < subExpressions.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(subExprSeparator);
                }
                sb.Append(subExpressions[i]);
            }
            sb.Append(suffix);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Pairs the final SQL text with the parameter dictionary whose keys or order match its
    /// placeholders.
    /// </summary>
    internal readonly struct SqlQueryNodeResult
    {
        internal readonly string Expression;
        internal readonly CPDictionary Parameters;

        internal SqlQueryNodeResult(string expression, CPDictionary parameters)
        {
            Expression = expression;
            Parameters = parameters;
        }
    }
}
