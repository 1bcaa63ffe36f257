/*
 * Translates a dataset query formula into a SQL expression string; the formula arrives as a flat
 * list of nodes in postfix order. VisitNodeList pushes the nodes onto one shared stack and visits
 * the last node as the root. Each Visit method pops and translates only the operands it needs,
 * recursing through Visit. The stack position is therefore the state all methods share, and pop
 * order decides which operand is which. A failure is reported through the DataLayerErrorBlock
 * callback and signalled by a null return, which the checking callers pass straight up. The base
 * output uses SQLite-style syntax such as strftime, printf, || and INSTR, and many spreadsheet
 * functions are virtual hooks that report "not supported" until a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// A subclass changes the dialect in several ways: overriding the Visit* hooks,
    /// GetConcatenateOperator, GetSqlBinaryOperator, VisitFieldReference, VisitConstantString or
    /// IsEmptyExpression, or passing another find function name to the protected constructor.
    /// </summary>
    public class BaseSqlDatasetQueryVisitor
    {
        /// <summary>
        /// Supplies the clock that VisitToday and VisitNow read.
        /// </summary>
        protected IDataLayerContext _context;
        /// <summary>
        /// SQL function name that VisitFind emits. It is INSTR unless a subclass passes another
        /// name through the protected constructor.
        /// </summary>
        private string FindFunctionName { get; set; }

        /// <summary>
        /// Optional. Visit consults it for each field reference before falling back to the default
        /// bracket quoting.
        /// </summary>
        public ISqlFieldReferenceProducer SqlFieldReferenceProducer { get; set; }

        public Dictionary<string, object> GlobalVariables { get; set; }

        public BaseSqlDatasetQueryVisitor(IDataLayerContext context) : this(context, "INSTR")
        {
        }

        protected BaseSqlDatasetQueryVisitor(IDataLayerContext context, string findFunctionName)
        {
            _context = context;
            FindFunctionName = findFunctionName;
        }

        /// <summary>
        /// Expects nodes in postfix order, so the root is the last element: a - b arrives as [a, b,
        /// -]. Pushing in list order leaves the root on top, and visiting the root pops the rest as
        /// its subtree needs them.
        /// </summary>
        public string VisitNodeList(List<object> nodes, DataLayerErrorBlock errorHandler)
        {
            Stack<object> stack = new Stack<object>();
            var nodesCount = nodes.Count;
            // An empty list is reported as an error and yields null rather than an empty string.
            if (nodesCount == 0)
            {
                errorHandler(new ReportPlusError("Empty Dataset Query"));
                return null;
            }
            for (var i = 0; i < nodesCount; i++)
            {
                stack.Push(nodes[i]);
            }
            // The top node must be a DatasetQueryNode; otherwise the cast throws
            // InvalidCastException.
            return Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
        }

        /// <summary>
        /// Dispatches on the runtime node type. A new node type needs a branch here, or it is
        /// reported as not supported and null is returned.
        /// </summary>
        public virtual string Visit(DatasetQueryNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            if (node is DatasetQueryBinaryOperationNode)
            {
                return VisitBinaryOperation((DatasetQueryBinaryOperationNode)node, stack, errorHandler);
            }
            if (node is DatasetQueryFieldReferenceNode)
            {
                string field = null;
                // A null from the producer stops the visit with null. A non-string result leaves
                // field null, so the default VisitFieldReference quoting is used instead.
                if (SqlFieldReferenceProducer != null)
                {
                    var obj = SqlFieldReferenceProducer.FieldReferenceSql(((DatasetQueryFieldReferenceNode)node).FieldName, errorHandler);
                    if (obj == null)
                    {
                        return null;
                    }
                    if (obj is string)
                    {
                        field = (string)obj;
                    }
                }
                if (field == null)
                {
                    field = VisitFieldReference((DatasetQueryFieldReferenceNode)node, stack, errorHandler);
                }

                return field;
            }
            if (node is DatasetQueryAggregationNode)
            {
                return VisitAggregation((DatasetQueryAggregationNode)node, stack, errorHandler);
            }
            if (node is DatasetQueryConstantNode)
            {
                return VisitConstant((DatasetQueryConstantNode)node, stack, errorHandler);
            }
            if (node is DatasetQueryUnaryOperationNode)
            {
                return VisitUnaryOperation((DatasetQueryUnaryOperationNode)node, stack, errorHandler);
            }
            if (node is DatasetQueryFunctionNode)
            {
                return VisitFunction((DatasetQueryFunctionNode)node, stack, errorHandler);
            }
            errorHandler(new ReportPlusError("Dataset query node not supported"));
            return null;
        }


        /// <summary>
        /// The first pop yields the operand written to the right of the operator, because in
        /// postfix order it sits directly below the operator node. It must be visited before the
        /// second pop so that its whole subtree is consumed first. Trace: [a, b, c, *, -] pops -
        /// and then *, which takes c and b to give ([b]*[c]); the next pop is a, so the result is
        /// ([a]-([b]*[c])).
        /// </summary>
        protected virtual string VisitBinaryOperation(DatasetQueryBinaryOperationNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            DatasetQueryNode lhs = (DatasetQueryNode)stack.Pop();
            string lhss = Visit(lhs, stack, errorHandler);
            if (lhss == null)
            {
                return null;
            }
            DatasetQueryNode rhs = (DatasetQueryNode)stack.Pop();
            string rhss = Visit(rhs, stack, errorHandler);
            if (rhss == null)
            {
                return null;
            }
            // For [a, b, ^], lhss is [b] and rhss is [a], which gives POWER([a], [b]) with the
            // base first.
            if (node.Operation.Equals("^"))
            {
                return "POWER(" + rhss + ", " + lhss + ")";
            }
            // Other operators are written infix after GetSqlBinaryOperator, which maps & to the
            // concatenation operator and passes every other operator through unchanged, e.g.
            // ([a]+[b]).
            return "(" + rhss + GetSqlBinaryOperator(node.Operation) + lhss + ")";
        }


        /// <summary>
        /// Matching uses the upper-cased name, so find and FIND both match. An unmatched name is
        /// reported with its original spelling. Each branch hands the node to a hook that pops its
        /// own parameters from the shared stack.
        /// </summary>
        protected virtual string VisitFunction(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            string functionName = node.FunctionName.ToUpperInvariant();
            if (functionName.Equals("OR"))
            {
                return VisitOr(node, stack, errorHandler);
            }
            if (functionName.Equals("AND"))
            {
                return VisitAnd(node, stack, errorHandler);
            }
            if (functionName.Equals("CONCATENATE"))
            {
                return VisitConcatenate(node, stack, errorHandler);
            }
            if (functionName.Equals("FIND"))
            {
                return VisitFind(node, stack, errorHandler);
            }
            if (functionName.Equals("EMPTY"))
            {
                return VisitEmpty(node, stack, errorHandler);
            }
            if (functionName.Equals("ISEMPTY"))
            {
                return VisitIsEmpty(node, stack, errorHandler);
            }
            if (functionName.Equals("DATE"))
            {
                return VisitDate(node, stack, errorHandler);
            }
            if (functionName.Equals("TIME"))
            {
                return VisitTime(node, stack, errorHandler);
            }
            if (functionName.Equals("WEEKDAY"))
            {
                return VisitWeekDay(node, stack, errorHandler);
            }
            if (functionName.Equals("WEEKNUM"))
            {
                return VisitWeekNum(node, stack, errorHandler);
            }
            if (functionName.Equals("IF"))
            {
                return VisitIf(node, stack, errorHandler);
            }
            if (functionName.Equals("TRUE"))
            {
                return VisitTrue(node, stack, errorHandler);
            }
            if (functionName.Equals("FALSE"))
            {
                return VisitFalse(node, stack, errorHandler);
            }
            if (functionName.Equals("TRUNC"))
            {
                return VisitTrunc(node, stack, errorHandler);
            }
            if (functionName.Equals("RANDBETWEEN"))
            {
                return VisitRandBetween(node, stack, errorHandler);
            }
            if (functionName.Equals("NOW"))
            {
                return VisitNow(node, stack, errorHandler);
            }
            if (functionName.Equals("TODAY"))
            {
                return VisitToday(node, stack, errorHandler);
            }
            if (functionName.Equals("MONTHNAME"))
            {
                return VisitMonthName(node, stack, errorHandler);
            }
            if (functionName.Equals("MONTHSHORTNAME"))
            {
                return VisitMonthShortName(node, stack, errorHandler);
            }
            if (functionName.Equals("LEN"))
            {
                return VisitLen(node, stack, errorHandler);
            }
            if (functionName.Equals("ABS"))
            {
                return VisitAbs(node, stack, errorHandler);
            }
            if (functionName.Equals("LOG10"))
            {
                return VisitLog10(node, stack, errorHandler);
            }
            if (functionName.Equals("LOG"))
            {
                return VisitLog(node, stack, errorHandler);
            }
            if (functionName.Equals("SIGN"))
            {
                return VisitSign(node, stack, errorHandler);
            }
            if (functionName.Equals("SQRT"))
            {
                return VisitSqrt(node, stack, errorHandler);
            }
            if (functionName.Equals("UPPER"))
            {
                return VisitUpper(node, stack, errorHandler);
            }
            if (functionName.Equals("LOWER"))
            {
                return VisitLower(node, stack, errorHandler);
            }
            if (functionName.Equals("MID"))
            {
                return VisitMid(node, stack, errorHandler);
            }
            if (functionName.Equals("TRIM"))
            {
                return VisitTrim(node, stack, errorHandler);
            }
            if (functionName.Equals("NOT"))
            {
                return VisitNot(node, stack, errorHandler);
            }
            if (functionName == "REPLACE")
            {
                return VisitReplace(node, stack, errorHandler);
            }
            if (functionName == "YEAR")
            {
                return VisitYear(node, stack, errorHandler);
            }
            if (functionName == "QUARTER")
            {
                return VisitQuarter(node, stack, errorHandler);
            }
            if (functionName == "MONTH")
            {
                return VisitMonth(node, stack, errorHandler);
            }
            if (functionName == "DAY")
            {
                return VisitDay(node, stack, errorHandler);
            }
            if (functionName == "HOUR")
            {
                return VisitHour(node, stack, errorHandler);
            }
            if (functionName == "MINUTE")
            {
                return VisitMinute(node, stack, errorHandler);
            }
            if (functionName == "MOD")
            {
                return VisitMod(node, stack, errorHandler);
            }
            if (functionName == "SECOND")
            {
                return VisitSecond(node, stack, errorHandler);
            }
            if (functionName == "MILLISECOND")
            {
                return VisitMillisecond(node, stack, errorHandler);
            }
            if (functionName == "EXP")
            {
                return VisitExp(node, stack, errorHandler);
            }
            if (functionName == "RAND")
            {
                return VisitRand(node, stack, errorHandler);
            }
            if (functionName == "APPLYTIMEZONE")
            {
                return VisitApplyTimeZone(node, stack, errorHandler);
            }
            if (functionName == "CURRENTTIMEZONE")
            {
                return VisitCurrentTimeZone(node, stack, errorHandler);
            }
            if (functionName == "ENDOFMONTH")
            {
                return VisitEndOfMonth(node, stack, errorHandler);
            }
            if (functionName == "DATEDIFF")
            {
                return VisitDateDiff(node, stack, errorHandler);
            }
            if (functionName == "DATEVALUE")
            {
                return VisitDateValue(node, stack, errorHandler);
            }
            if (functionName == "FORMATDATE")
            {
                return VisitFormatDate(node, stack, errorHandler);
            }
            if (functionName == "FYEAR")
            {
                return VisitFiscalYear(node, stack, errorHandler);
            }
            return UnsupportedFunctionWithName(node.FunctionName, errorHandler);
        }

        /// <summary>
        /// Writes name(arg1, arg2, ...) in formula order, e.g. LEN(x) becomes LENGTH([x]).
        /// </summary>
        protected string VisitFunctionWithName(DatasetQueryFunctionNode node, Stack<object> stack, string sqlFunction, DataLayerErrorBlock errorHandler)
        {
            return VisitFunction(node, stack, sqlFunction + "(", ", ", ")", errorHandler);
        }

        protected static string UnsupportedFunction(DatasetQueryFunctionNode node, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunctionWithName(node.FunctionName, errorHandler);
        }

        /// <summary>
        /// Reports "&lt;name&gt; not supported" through errorHandler and returns null so that the
        /// callers stop.
        /// </summary>
        protected static string UnsupportedFunctionWithName(string functionName, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError(functionName + " not supported"));
            return null;
        }

        /// <summary>
        /// Parameters come back last-argument-first, so walking the list from the end restores
        /// formula order. MID(x, 2, 3) pops 3, 2 and x into parameters[0..2] and prints SUBSTR([x],
        /// 2, 3). With no parameters, only the prefix and suffix are written.
        /// </summary>
        protected virtual string VisitFunction(DatasetQueryFunctionNode node, Stack<object> stack, string prefix, string separator, string suffix, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null)
            {
                return null;
            }
            var count = parameters.Count;
            StringBuilder builder = new StringBuilder();
            builder.Append(prefix);
            for (int index = count - 1; index >= 0; --index)
            {
                builder.Append(parameters[index]);
                if (index > 0)
                {
                    builder.Append(separator);
                }
            }
            builder.Append(suffix);
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// Pops ParameterCount nodes. parameters[0] is the last argument in the formula. A
        /// parameter that fails to translate stops the visit, and this overload returns null. Its
        /// error has already gone to errorHandler.
        /// </summary>
        protected List<string> ProcessParameters(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameterCount = node.ParameterCount;
            List<string> parameters = new List<string>();
            for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
            {
                // Each Visit call consumes the parameter's whole subtree before the next pop,
                // which keeps every pop lined up with the next argument.
                var param = (DatasetQueryNode)stack.Pop();
                var paramSql = Visit(param, stack, errorHandler);
                if (paramSql == null)
                {
                    return null;
                }
                else
                {
                    parameters.Add(paramSql);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Works like the overload above, except that parameters whose pop index appears in
        /// constantIndexes must be string constants. Pop index 0 is the last formula argument, so
        /// index 0 in constantIndexes refers to it, and the error message numbers parameters the
        /// same way, starting from 1. Entries that are not int never match.
        /// </summary>
        protected List<string> ProcessParameters(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler, CPList constantIndexes)
        {
            var parameterCount = node.ParameterCount;
            List<string> parameters = new List<string>();
            for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
            {
                var constantParameter = false;
                for (int constantIndex = 0; constantIndex < constantIndexes.Count; constantIndex++)
                {
                    var index = constantIndexes[constantIndex];
                    if (index is int && ((int)index) == parameterIndex)
                    {
                        constantParameter = true;
                        break;
                    }
                }
                if (constantParameter)
                {
                    // Peek inspects the node without removing it, so the normal pop and visit
                    // below still handle it. On a mismatch the node stays on the stack and null is
                    // returned.
                    var param = stack.Peek();
                    if (!(param is DatasetQueryConstantNode) || !(((DatasetQueryConstantNode)param).Value is string))
                    {
                        errorHandler(new ReportPlusError("Only constant string values are supported for function " + node.FunctionName + " in parameter number " + (parameterIndex + 1)));
                        return null;
                    }
                }
                var parameterNode = (DatasetQueryNode)stack.Pop();
                var parameterSql = Visit(parameterNode, stack, errorHandler);
                if (parameterSql == null)
                {
                    return null;
                }
                else
                {
                    parameters.Add(parameterSql);
                }
            }
            return parameters;
        }


        /// <summary>
        /// Parameters arrive last-argument-first and are written in that order, so FIND(search,
        /// text) becomes INSTR([text], [search]), with the searched text first as INSTR takes it.
        /// Counts other than three are written as they come.
        /// </summary>
        protected virtual string VisitFind(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null)
            {
                return null;
            }
            var size = parameters.Count;
            bool threeParametersWithStartNumberLast;
            // With three arguments, parameters[0] holds the translated start position. Only text
            // that converts to 1 is accepted, because the emitted call has no start argument. That
            // parameter is then skipped, so FIND(s, t, 1) gives INSTR([t], [s]).
            if (size == 3)
            {
                if (parameters[0] == null || NativeDataLayerUtility.ToInt(parameters[0], 0) != 1)
                {
                    errorHandler(new ReportPlusError("Invalid parameter for FIND, only 1 is supported for the start position"));
                    return null;
                }
                threeParametersWithStartNumberLast = true;
            }
            else
            {
                threeParametersWithStartNumberLast = false;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(FindFunctionName);
            builder.Append("(");
            // first decides when to write a separator, so skipping index 0 leaves no leading
            // comma.
            var first = true;
            for (int index = 0; index < size; ++index)
            {
                if (index == 0 && threeParametersWithStartNumberLast)
                {
                    continue;
                }
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                }
                builder.Append(parameters[index]);
            }
            builder.Append(")");
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// Joins the parts into ISO-style text and passes it to strftime('%s'), which gives seconds
        /// since the Unix epoch as text; the cast turns that into a real number. The loop runs from
        /// the end, so the year comes first.
        /// </summary>
        protected virtual string VisitDate(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null)
            {
                return null;
            }
            var count = parameters.Count;
            var builder = new StringBuilder();
            builder.Append("cast(strftime('%s', ");
            var n = 0;
            for (var i = count - 1; i >= 0; i--)
            {
                // Separators go between parts: '-' before the second and third, 'T' before the
                // fourth and ':' before the fifth and later, so six arguments give Y-M-DTh:m:s.
                // printf('%02d') pads each part to two digits: a month of 5 prints as 05, and a
                // four-digit year is unchanged.
                if (n > 0)
                {
                    builder.Append("||");
                    if (n < 3)
                    {
                        builder.Append("'-'");
                    }
                    else if (n == 3)
                    {
                        builder.Append("'T'");
                    }
                    else
                    {
                        builder.Append("':'");
                    }
                    builder.Append("||");
                }
                builder.Append("printf('%02d', ");
                builder.Append(parameters[i]);
                builder.Append(")");
                n++;
            }
            builder.Append(") as real)");
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// Each hook that only calls UnsupportedFunction reports the function and pops nothing. An
        /// override that supports the function must pop exactly ParameterCount operands, or later
        /// visits read the wrong nodes.
        /// </summary>
        protected virtual string VisitTime(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitWeekNum(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
        protected virtual string VisitTrue(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
        protected virtual string VisitFalse(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
        protected virtual string VisitWeekDay(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
        protected virtual string VisitTrunc(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
        protected virtual string VisitRandBetween(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }


        protected virtual string VisitIsEmpty(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null)
            {
                return null;
            }
            var count = parameters.Count;
            // Exactly one argument is required; any other count is reported together with the
            // count.
            if (count != 1)
            {
                errorHandler(new ReportPlusError("Invalid parameter count for ISEMPTY: " + count));
                return null;
            }
            return this.IsEmptyExpression(parameters[0]);
        }

        /// <summary>
        /// NULLIF turns '' into NULL, so the test is true for both NULL and empty text.
        /// </summary>
        protected virtual string IsEmptyExpression(string parameter)
        {
            return "NULLIF(" + parameter + ", '') IS NULL";
        }

        protected virtual string VisitEmpty(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        /// <summary>
        /// Reads the date from the context clock in UTC when the SQL is built and writes it in as a
        /// literal, so the query holds that fixed value rather than the database's current date.
        /// The result uses the same seconds-as-real form as VisitDate. No parameters are popped.
        /// </summary>
        protected virtual string VisitToday(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var today = _context.DateTime.UtcToday;
            StringBuilder builder = new StringBuilder();
            builder.Append("cast(strftime('%s', '");
            builder.Append(NativeExprUtility.FormatDate(today, "yyyy-MM-dd", null));
            builder.Append("') as real)");
            return builder.ToString();
        }

        /// <summary>
        /// Works like VisitToday but keeps the UTC time of day to the second.
        /// </summary>
        protected virtual string VisitNow(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var now = _context.DateTime.UtcNow;
            StringBuilder builder = new StringBuilder();
            builder.Append("cast(strftime('%s', '");
            builder.Append(NativeExprUtility.FormatDate(now, "yyyy-MM-dd'T'HH:mm:ss", null));
            builder.Append("') as real)");
            return builder.ToString();
        }

        protected virtual string VisitFormatDate(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitDateValue(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMonthName(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMonthShortName(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        /// <summary>
        /// Joins every argument in formula order, so OR(a, b, c) becomes (a OR b OR c); AND below
        /// works the same way.
        /// </summary>
        protected virtual string VisitOr(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunction(node, stack, "(", " OR ", ")", errorHandler);
        }

        protected virtual string VisitAnd(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunction(node, stack, "(", " AND ", ")", errorHandler);
        }

        /// <summary>
        /// Uses GetConcatenateOperator so that CONCATENATE matches the translation of the &amp;
        /// binary operator.
        /// </summary>
        protected virtual string VisitConcatenate(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunction(node, stack, "(", " " + GetConcatenateOperator() + " ", ")", errorHandler);
        }

        protected virtual string VisitLen(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "LENGTH", errorHandler);
        }

        protected virtual string VisitAbs(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "ABS", errorHandler);
        }

        protected virtual string VisitLog10(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "LOG10", errorHandler);
        }

        protected virtual string VisitLog(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "LOG", errorHandler);
        }

        protected virtual string VisitSign(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "SIGN", errorHandler);
        }

        protected virtual string VisitSqrt(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "SQRT", errorHandler);
        }

        protected virtual string VisitUpper(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "UPPER", errorHandler);
        }

        protected virtual string VisitLower(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "LOWER", errorHandler);
        }

        /// <summary>
        /// Arguments pass through in order, so MID's start and length go straight to SUBSTR, which
        /// also counts from 1.
        /// </summary>
        protected virtual string VisitMid(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "SUBSTR", errorHandler);
        }

        protected virtual string VisitTrim(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "TRIM", errorHandler);
        }

        /// <summary>
        /// Produces NOT(x) through the generic function form.
        /// </summary>
        protected virtual string VisitNot(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return VisitFunctionWithName(node, stack, "NOT", errorHandler);
        }

        protected virtual string VisitIf(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null)
            {
                return null;
            }
            // Fewer than three arguments is an error. With three, IF(c, a, b) pops b, a and c into
            // parameters[0..2] and becomes CASE WHEN c THEN a ELSE b END.
            if (parameters.Count < 3)
            {
                errorHandler(new ReportPlusError("Expected 3 parameters for the IF function"));
                return null;
            }
            // The prefix IF has a different param order than the SQL version
            // condition first, param2, param1
            StringBuilder builder = new StringBuilder();
            builder.Append("CASE WHEN ");
            builder.Append(parameters[2]);
            builder.Append(" THEN ");
            builder.Append(parameters[1]);
            builder.Append(" ELSE ");
            builder.Append(parameters[0]);
            builder.Append(" END");
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// The default is the || operator, shared by CONCATENATE and the &amp; binary operator.
        /// Dialects that join text differently override it.
        /// </summary>
        protected virtual string GetConcatenateOperator()
        {
            return "||";
        }

        protected virtual string GetSqlBinaryOperator(string operation)
        {
            if (operation.Equals("&"))
            {
                return GetConcatenateOperator();
            }
            return operation;
        }

        protected virtual string VisitFieldReference(DatasetQueryFieldReferenceNode node, Stack<object> stack,
            DataLayerErrorBlock errorHandler)
        {
            // Wraps the name in brackets and doubles each ], so a name like a]b becomes [a]]b]. A
            // null name gives [].
            return "[" + (node.FieldName ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The aggregated operand is popped from the stack, and the function name is emitted as
        /// stored on the node; COUNTDISTINCT is written as COUNT(DISTINCT x).
        /// </summary>
        protected virtual string VisitAggregation(DatasetQueryAggregationNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            DatasetQueryNode aggregatedNode = (DatasetQueryNode)stack.Pop();
            if (node.Function == "COUNTDISTINCT")
                return "COUNT(DISTINCT " + Visit(aggregatedNode, stack, errorHandler) + ")";
            return node.Function + "(" + Visit(aggregatedNode, stack, errorHandler) + ")";
        }

        protected virtual string VisitUnaryOperation(DatasetQueryUnaryOperationNode node, Stack<object> stack,
            DataLayerErrorBlock errorHandler)
        {
            // Writes the operator in front of its single popped operand, e.g. (-[x]).
            DatasetQueryNode operand = (DatasetQueryNode)stack.Pop();
            return "(" + node.Operation + Visit(operand, stack, errorHandler) + ")";
        }

        protected virtual string VisitConstantString(string s)
        {
            // Doubles single quotes inside the text, so it's becomes 'it''s'.
            return "'" + NativeStringUtility.Replace(s, "'", "''") + "'";
        }

        protected virtual string VisitConstant(DatasetQueryConstantNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            // A null value becomes the SQL keyword NULL. Dates become quoted text from
            // NativeDataLayerUtility.FormatDate, and doubles use the node's StringValue. Anything
            // else, such as an int or bool, uses ToString, so a bool prints True or False.
            object value = node.Value;

            if (value == null)
            {
                return "NULL";
            }
            if (value is string)
            {
                return VisitConstantString((string)value);
            }
            if (value is DateTime)
            {
                return "'" + NativeDataLayerUtility.FormatDate((DateTime)value) + "'";
            }
            if (value is double)
            {
                return node.StringValue;
            }
            return value.ToString();
        }

        protected virtual string VisitReplace(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitFiscalYear(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitYear(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitQuarter(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMonth(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitDay(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitHour(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMinute(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMod(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitSecond(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitMillisecond(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitExp(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitRand(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitCurrentTimeZone(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitApplyTimeZone(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }


        /// <summary>
        /// Translates RANDBETWEEN(bottom, top). The top argument is popped into parameters[0] and
        /// the bottom into parameters[1], so smallestPossibleResult holds top and
        /// highestPossibleResult holds bottom. With bottom 1 and top 6 the result is FLOOR((1) +
        /// RAND() * ((6)-(1)+1)), i.e. 1 through 6 when RAND() returns values in [0, 1). A count
        /// other than two returns null without calling errorHandler.
        /// </summary>
        protected string RandBetweenUsingRand(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            var parameters = this.ProcessParameters(node, stack, errorHandler);
            if (parameters == null || parameters.Count != 2)
            {
                return null;
            }
            var smallestPossibleResult = parameters[0];
            var highestPossibleResult = parameters[1];
            return "FLOOR((" + highestPossibleResult + ") + RAND() * ((" + smallestPossibleResult + ")-(" + highestPossibleResult + ")+1))";
        }


        /// <summary>
        /// As with the other stubs, overriding this hook enables the function without any change to
        /// the dispatch in VisitFunction.
        /// </summary>
        protected virtual string VisitEndOfMonth(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }

        protected virtual string VisitDateDiff(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return UnsupportedFunction(node, errorHandler);
        }
    }
}
