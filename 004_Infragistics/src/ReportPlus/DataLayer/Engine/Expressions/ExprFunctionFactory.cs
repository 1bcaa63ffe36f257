/*
 * Keeps one static table of function descriptors, built when the class is first used, plus a
 * lowercase name index over it. Each descriptor holds a category, a name, parameter names, a
 * minimum parameter count and whether more arguments may follow. Callers look up a descriptor,
 * test whether a name is an aggregation or evaluates its own arguments, and then ask
 * CreateFunctionNode for the node. Aggregations get an ExprAggregationFunctionNode under a fresh
 * variable name; all other nodes come from NativeExprUtility, using a namespace derived from the
 * category. One shared counter, advanced with Interlocked, numbers those variable names and also
 * serves NextVariableNumber.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// The functions of the formula language: their categories and parameters, and the nodes
    /// that evaluate them. Function names are matched without regard to case.
    /// </summary>
    public class ExprFunctionFactory
    {
        private const string Aggregation = "aggregation";

        /// <summary>
        /// Shared by every aggregation node and NextVariableNumber, so the numbers are distinct
        /// across both. Interlocked keeps increments distinct across threads, and the first number
        /// handed out is 1.
        /// </summary>
        private static int variableCounter;

        private static readonly List<ExprFunctionDescriptor> descriptors = CreateDescriptors();

        /// <summary>
        /// Must stay below descriptors. Static initializers run in textual order, so moving this
        /// line above would make CreateDescriptorsByName loop over a null list and fail type
        /// initialization.
        /// </summary>
        private static readonly Dictionary<string, ExprFunctionDescriptor> descriptorsByName = CreateDescriptorsByName();

        private static List<ExprFunctionDescriptor> CreateDescriptors()
        {
            List<ExprFunctionDescriptor> list = new List<ExprFunctionDescriptor>();
            // The parameter array is copied into a new List, so descriptors do not share the
            // arrays passed in.
            Action<string, string, int, bool, string[]> add = (category, name, minParameters, unlimited, parameters) =>
                list.Add(new ExprFunctionDescriptor(category, name, new List<string>(parameters), minParameters, unlimited));

            // aggregations run over all the rows; the *if forms take a condition first
            add(Aggregation, "sum", 1, false, new[] { "value" });
            add(Aggregation, "sumif", 2, false, new[] { "if_condition", "value" });
            // count has a minimum of zero, so COUNT() with no argument is accepted, while countif
            // needs its condition.
            add(Aggregation, "count", 0, false, new[] { "value" });
            add(Aggregation, "countif", 1, false, new[] { "if_condition" });
            add(Aggregation, "countdistinct", 1, false, new[] { "value" });
            add(Aggregation, "avg", 1, false, new[] { "value" });
            // avg and average are separate entries with the same parameters, as are avgif and
            // averageif, so both spellings are found by name.
            add(Aggregation, "average", 1, false, new[] { "value" });
            add(Aggregation, "avgif", 2, false, new[] { "if_condition", "value" });
            add(Aggregation, "averageif", 2, false, new[] { "if_condition", "value" });
            add(Aggregation, "min", 1, false, new[] { "value" });
            add(Aggregation, "minif", 2, false, new[] { "if_condition", "value" });
            add(Aggregation, "max", 1, false, new[] { "value" });
            add(Aggregation, "maxif", 2, false, new[] { "if_condition", "value" });
            add(Aggregation, "var", 1, false, new[] { "value" });
            add(Aggregation, "varif", 2, false, new[] { "if_condition", "value" });
            add(Aggregation, "stdev", 1, false, new[] { "value" });
            add(Aggregation, "stdevif", 2, false, new[] { "if_condition", "value" });

            // previous requires only the expression; first_value may be left out.
            add("lookupandreference", "previous", 1, false, new[] { "expression", "first_value" });
            add("lookupandreference", "row", 0, false, new string[0]);
            add("lookupandreference", "variable", 1, false, new[] { "name" });

            add("logic", "if", 2, false, new[] { "logical_test", "value_if_true", "value_if_false" });
            // and, or, concatenate and sortinterval are the only entries marked unlimited. For
            // them, the parameter list names just the first two places.
            add("logic", "and", 1, true, new[] { "logical1", "logical2" });
            add("logic", "or", 1, true, new[] { "logical1", "logical2" });
            add("logic", "not", 1, false, new[] { "logical_test" });
            add("logic", "true", 0, false, new string[0]);
            add("logic", "false", 0, false, new string[0]);

            add("information", "empty", 0, false, new string[0]);
            add("information", "isempty", 1, false, new[] { "value" });
            add("information", "isnumber", 1, false, new[] { "value" });
            add("information", "istext", 1, false, new[] { "value" });
            add("information", "isdate", 1, false, new[] { "value" });
            add("information", "isdatetime", 1, false, new[] { "value" });
            add("information", "istime", 1, false, new[] { "value" });

            add("string", "concatenate", 1, true, new[] { "text", "text" });
            add("string", "find", 2, false, new[] { "find_text", "within_text", "start_number" });
            add("string", "len", 1, false, new[] { "text" });
            add("string", "lower", 1, false, new[] { "text" });
            add("string", "mid", 3, false, new[] { "text", "start", "length" });
            add("string", "replace", 4, false, new[] { "old_text", "start", "length", "new_text" });
            add("string", "sortinterval", 2, true, new[] { "value", "value" });
            add("string", "trim", 1, false, new[] { "text" });
            add("string", "upper", 1, false, new[] { "text" });

            add("math", "abs", 1, false, new[] { "number" });
            add("math", "exp", 1, false, new[] { "number" });
            add("math", "log", 1, false, new[] { "number", "log_base" });
            add("math", "log10", 1, false, new[] { "number" });
            add("math", "mod", 2, false, new[] { "number", "divisor" });
            add("math", "rand", 0, false, new string[0]);
            add("math", "randbetween", 2, false, new[] { "bottom", "top" });
            add("math", "sign", 1, false, new[] { "number" });
            add("math", "sqrt", 1, false, new[] { "number" });
            add("math", "trunc", 1, false, new[] { "number" });

            add("date", "applytimezone", 2, false, new[] { "datetime", "name" });
            // The minimum of one matches ExprFunctionNodeDate, which needs only the year. fmonth2,
            // fquarter, fsemester and fyear2 require two because their nodes index args[1] for the
            // fiscal month.
            add("date", "date", 1, false, new[] { "year", "month", "day", "hour", "minute", "second" });
            add("date", "datediff", 3, false, new[] { "date", "date", "format" });
            add("date", "datetimefromunixts", 1, false, new[] { "millis" });
            add("date", "datevalue", 1, false, new[] { "text", "format", "locale" });
            add("date", "day", 1, false, new[] { "date" });
            add("date", "endofmonth", 1, false, new[] { "date" });
            add("date", "fmonth2", 2, false, new[] { "date", "month" });
            add("date", "formatdate", 2, false, new[] { "date", "format", "locale" });
            add("date", "fquarter", 2, false, new[] { "date", "month" });
            add("date", "fsemester", 2, false, new[] { "date", "month" });
            add("date", "fyear", 2, false, new[] { "date", "month" });
            add("date", "fyear2", 2, false, new[] { "date", "month" });
            add("date", "hour", 1, false, new[] { "date" });
            add("date", "millisecond", 1, false, new[] { "date" });
            add("date", "minute", 1, false, new[] { "date" });
            add("date", "month", 1, false, new[] { "date" });
            add("date", "monthname", 1, false, new[] { "date", "locale" });
            add("date", "monthshortname", 1, false, new[] { "date", "locale" });
            add("date", "now", 0, false, new string[0]);
            add("date", "quarter", 1, false, new[] { "date" });
            add("date", "second", 1, false, new[] { "date" });
            add("date", "semester", 1, false, new[] { "date" });
            // The minimum of one matches ExprFunctionNodeTime, which defaults minute and second to
            // 0.
            add("date", "time", 1, false, new[] { "hour", "minute", "second" });
            add("date", "today", 0, false, new string[0]);
            add("date", "weekday", 1, false, new[] { "date" });
            add("date", "weeknum", 1, false, new[] { "date" });
            add("date", "year", 1, false, new[] { "date" });
            return list;
        }

        private static Dictionary<string, ExprFunctionDescriptor> CreateDescriptorsByName()
        {
            Dictionary<string, ExprFunctionDescriptor> byName = new Dictionary<string, ExprFunctionDescriptor>();
            foreach (ExprFunctionDescriptor descriptor in descriptors)
            {
                // Keys are the names exactly as written in the table, all lowercase, so lookups
                // must lowercase too. A repeated name would overwrite the earlier entry rather
                // than throw.
                byName[descriptor.Name] = descriptor;
            }
            return byName;
        }

        public static ExprFunctionDescriptor GetFunctionDescriptor(string functionName)
        {
            ExprFunctionDescriptor descriptor;
            // Lowercasing uses the invariant culture, so "SUM" and "Sum" both find sum. An unknown
            // name gives null, and a null name throws. The shared table entry itself is returned,
            // unlike the Clone results from GetFunctionDescriptors.
            return descriptorsByName.TryGetValue(functionName.ToLowerInvariant(), out descriptor) ? descriptor : null;
        }

        /// <summary>
        /// Aggregations get a node of their own, with a variable name under which the evaluation
        /// context keeps their value; every other function is found by its category and name.
        /// </summary>
        public static ExprFunctionNode CreateFunctionNode(string categoryName, string functionName)
        {
            if (categoryName == Aggregation)
            {
                // Each call takes a new number, so two SUM calls in one formula get different
                // names such as _aggregation1 and _aggregation2.
                string variableName = "_aggregation" + Interlocked.Increment(ref variableCounter);
                // Conditional when the lowercased name ends in "if", so SUMIF and countIf both
                // qualify. In the table, the aggregation names ending in "if" are exactly the *if
                // forms.
                return new ExprAggregationFunctionNode(variableName) { IsConditional = functionName.ToLowerInvariant().EndsWith("if") };
            }
            // Namespaces named Math and String would hide System.Math and System.String in the
            // expression code, so the classes of those two categories live under other names.
            string nameSpace = categoryName == "math" ? "mathandtrig" : categoryName == "string" ? "text" : categoryName;
            // Other categories, such as "date" or "logic", pass through unchanged. Mapping the
            // namespace and name to a node class is up to NativeExprUtility.CreateFunction.
            return NativeExprUtility.CreateFunction(nameSpace, functionName);
        }

        public static bool IsAggregationFunction(string functionName)
        {
            ExprFunctionDescriptor descriptor = GetFunctionDescriptor(functionName);
            // An unknown name yields a null descriptor and so counts as not an aggregation.
            return descriptor != null && descriptor.CategoryName == Aggregation;
        }

        /// <summary>
        /// Functions whose arguments are kept as expressions of their own and evaluated by the
        /// function itself: the aggregations, over the rows, previous, on the row before, and
        /// variable, whose name gives the type of its result.
        /// </summary>
        public static bool IsDynamicEvaluationFunction(string functionName)
        {
            // Lowercased once for the two literal comparisons; IsAggregationFunction lowercases
            // the original name on its own.
            string name = functionName.ToLowerInvariant();
            return IsAggregationFunction(functionName) || name == "previous" || name == "variable";
        }

        public static int NextVariableNumber()
        {
            // Draws from the same counter as the aggregation variable names, so a number taken
            // here is not also used for one of them.
            return Interlocked.Increment(ref variableCounter);
        }

        public CPList GetFunctionDescriptors()
        {
            // An instance method over the static table. It fills a new CPList with each
            // descriptor's Clone() result, so the table list itself is not handed out.
            CPList list = new CPList();
            foreach (ExprFunctionDescriptor descriptor in descriptors)
            {
                list.Add(descriptor.Clone());
            }
            return list;
        }
    }
}
