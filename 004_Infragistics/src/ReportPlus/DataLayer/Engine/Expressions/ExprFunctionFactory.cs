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

        private static int variableCounter;

        private static readonly List<ExprFunctionDescriptor> descriptors = CreateDescriptors();

        private static readonly Dictionary<string, ExprFunctionDescriptor> descriptorsByName = CreateDescriptorsByName();

        private static List<ExprFunctionDescriptor> CreateDescriptors()
        {
            List<ExprFunctionDescriptor> list = new List<ExprFunctionDescriptor>();
            Action<string, string, int, bool, string[]> add = (category, name, minParameters, unlimited, parameters) =>
                list.Add(new ExprFunctionDescriptor(category, name, new List<string>(parameters), minParameters, unlimited));

            // aggregations run over all the rows; the *if forms take a condition first
            add(Aggregation, "sum", 1, false, new[] { "value" });
            add(Aggregation, "sumif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "count", 0, false, new[] { "value" });
            add(Aggregation, "countif", 1, false, new[] { "condition" });
            add(Aggregation, "countdistinct", 1, false, new[] { "value" });
            add(Aggregation, "avg", 1, false, new[] { "value" });
            add(Aggregation, "average", 1, false, new[] { "value" });
            add(Aggregation, "avgif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "averageif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "min", 1, false, new[] { "value" });
            add(Aggregation, "minif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "max", 1, false, new[] { "value" });
            add(Aggregation, "maxif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "var", 1, false, new[] { "value" });
            add(Aggregation, "varif", 2, false, new[] { "condition", "value" });
            add(Aggregation, "stdev", 1, false, new[] { "value" });
            add(Aggregation, "stdevif", 2, false, new[] { "condition", "value" });

            add("lookupandreference", "previous", 1, false, new[] { "value", "defaultValue" });

            add("logical", "if", 2, false, new[] { "condition", "valueIfTrue", "valueIfFalse" });
            add("logical", "and", 1, true, new[] { "value1", "value2" });
            add("logical", "or", 1, true, new[] { "value1", "value2" });
            add("logical", "not", 1, false, new[] { "value" });
            add("logical", "true", 0, false, new string[0]);
            add("logical", "false", 0, false, new string[0]);

            add("information", "empty", 0, false, new string[0]);
            add("information", "isempty", 1, false, new[] { "value" });
            add("information", "isnumber", 1, false, new[] { "value" });
            add("information", "istext", 1, false, new[] { "value" });
            add("information", "isdate", 1, false, new[] { "value" });
            add("information", "isdatetime", 1, false, new[] { "value" });
            add("information", "istime", 1, false, new[] { "value" });

            add("text", "concatenate", 1, true, new[] { "text1", "text2" });
            add("text", "find", 2, false, new[] { "findText", "withinText", "startNum" });
            add("text", "len", 1, false, new[] { "text" });
            add("text", "lower", 1, false, new[] { "text" });
            add("text", "mid", 3, false, new[] { "text", "startNum", "numChars" });
            add("text", "replace", 4, false, new[] { "oldText", "startNum", "numChars", "newText" });
            add("text", "trim", 1, false, new[] { "text" });
            add("text", "upper", 1, false, new[] { "text" });

            add("mathandtrig", "abs", 1, false, new[] { "number" });
            add("mathandtrig", "exp", 1, false, new[] { "number" });
            add("mathandtrig", "log", 1, false, new[] { "number", "base" });
            add("mathandtrig", "log10", 1, false, new[] { "number" });
            add("mathandtrig", "mod", 2, false, new[] { "number", "divisor" });
            add("mathandtrig", "rand", 0, false, new string[0]);
            add("mathandtrig", "randbetween", 2, false, new[] { "bottom", "top" });
            add("mathandtrig", "sign", 1, false, new[] { "number" });
            add("mathandtrig", "sqrt", 1, false, new[] { "number" });
            add("mathandtrig", "trunc", 1, false, new[] { "number" });

            add("dateandtime", "applytimezone", 2, false, new[] { "date", "timeZone" });
            add("dateandtime", "date", 1, false, new[] { "year", "month", "day", "hour", "minute", "second" });
            add("dateandtime", "datediff", 3, false, new[] { "startDate", "endDate", "unit" });
            add("dateandtime", "datetimefromunixts", 1, false, new[] { "seconds" });
            add("dateandtime", "datevalue", 1, false, new[] { "text", "format", "locale" });
            add("dateandtime", "day", 1, false, new[] { "date" });
            add("dateandtime", "endofmonth", 1, false, new[] { "date" });
            add("dateandtime", "fmonth2", 2, false, new[] { "date", "fiscalMonth" });
            add("dateandtime", "formatdate", 2, false, new[] { "date", "format", "locale" });
            add("dateandtime", "fquarter", 2, false, new[] { "date", "fiscalMonth" });
            add("dateandtime", "fsemester", 2, false, new[] { "date", "fiscalMonth" });
            add("dateandtime", "fyear", 2, false, new[] { "date", "fiscalMonth" });
            add("dateandtime", "fyear2", 2, false, new[] { "date", "fiscalMonth" });
            add("dateandtime", "hour", 1, false, new[] { "date" });
            add("dateandtime", "millisecond", 1, false, new[] { "date" });
            add("dateandtime", "minute", 1, false, new[] { "date" });
            add("dateandtime", "month", 1, false, new[] { "date" });
            add("dateandtime", "monthname", 1, false, new[] { "date", "locale" });
            add("dateandtime", "monthshortname", 1, false, new[] { "date", "locale" });
            add("dateandtime", "now", 0, false, new string[0]);
            add("dateandtime", "quarter", 1, false, new[] { "date" });
            add("dateandtime", "second", 1, false, new[] { "date" });
            add("dateandtime", "semester", 1, false, new[] { "date" });
            add("dateandtime", "time", 1, false, new[] { "hour", "minute", "second" });
            add("dateandtime", "today", 0, false, new string[0]);
            add("dateandtime", "weekday", 1, false, new[] { "date" });
            add("dateandtime", "weeknum", 1, false, new[] { "date" });
            add("dateandtime", "year", 1, false, new[] { "date" });
            return list;
        }

        private static Dictionary<string, ExprFunctionDescriptor> CreateDescriptorsByName()
        {
            Dictionary<string, ExprFunctionDescriptor> byName = new Dictionary<string, ExprFunctionDescriptor>();
            foreach (ExprFunctionDescriptor descriptor in descriptors)
            {
                byName[descriptor.Name] = descriptor;
            }
            return byName;
        }

        public static ExprFunctionDescriptor GetFunctionDescriptor(string functionName)
        {
            ExprFunctionDescriptor descriptor;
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
                string variableName = "_aggregation" + Interlocked.Increment(ref variableCounter);
                return new ExprAggregationFunctionNode(variableName) { IsConditional = functionName.ToLowerInvariant().EndsWith("if") };
            }
            return NativeExprUtility.CreateFunction(categoryName, functionName);
        }

        public static bool IsAggregationFunction(string functionName)
        {
            ExprFunctionDescriptor descriptor = GetFunctionDescriptor(functionName);
            return descriptor != null && descriptor.CategoryName == Aggregation;
        }

        /// <summary>
        /// Functions whose arguments are kept as expressions of their own and evaluated by the
        /// function itself: the aggregations, over the rows, and previous, on the row before.
        /// </summary>
        public static bool IsDynamicEvaluationFunction(string functionName)
        {
            return IsAggregationFunction(functionName) || functionName.ToLowerInvariant() == "previous";
        }

        public static int NextVariableNumber()
        {
            return Interlocked.Increment(ref variableCounter);
        }

        public CPList GetFunctionDescriptors()
        {
            CPList list = new CPList();
            foreach (ExprFunctionDescriptor descriptor in descriptors)
            {
                list.Add(descriptor.Clone());
            }
            return list;
        }
    }
}
