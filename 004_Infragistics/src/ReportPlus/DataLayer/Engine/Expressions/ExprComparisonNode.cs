/*
 * Evaluates comparison operators over a value stack and always pushes a bool. Like the arithmetic
 * node, it pops the right operand first, so the helpers get (left, right). Both operands must be
 * the same kind (string, DateTime, TimeValue or number) to be compared. Any mix, or a null, gives
 * false even for "!=". Type inference reports Number unless an operand type is null. Each
 * comparison accepts alias spellings: "=" and "==", "!=" and "<>", "<=" and "=<", ">=" and "=>".
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprComparisonNode : ExprNode
    {
        /// <summary>
        /// Operator text; text that none of the compare helpers recognize makes every comparison
        /// false.
        /// </summary>
        public string Operation { get; set; }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object o1 = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            object o2 = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            if (o1 == null || o2 == null)
            {
                stack.Push(NativeDataLayerUtility.WrapNull(null));
                return;
            }
            stack.Push(DashboardDataType.Number);
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            // Unwrapping turns null markers into null, which fails every type test below and lands
            // in the false branch.
            object o1 = NativeDataLayerUtility.UnwrapNull((object)stack.Pop());
            object o2 = NativeDataLayerUtility.UnwrapNull((object)stack.Pop());
            bool v;

            if (o1 is string && o2 is string)
            {
                v = this.CompareStrings((string)o2, (string)o1);
            }
            else if (o1 is DateTime && o2 is DateTime)
            {
                v = this.CompareDates((DateTime)o2, (DateTime)o1);
            }
            else if (o1 is TimeValue && o2 is TimeValue)
            {
                v = this.CompareTimes((TimeValue)o2, (TimeValue)o1);
            }
            else if (NativeDataLayerUtility.IsNumber(o1) && NativeDataLayerUtility.IsNumber(o2))
            {
                // Any numeric type counts, so an integer and a double compare by their double
                // values.
                v = this.CompareNumbers(NativeDataLayerUtility.ToDouble(o2), NativeDataLayerUtility.ToDouble(o1));
            }
            else
            {
                // Mixed kinds are not converted, so 5 = "5" is false and a null compared with
                // anything is false.
                v = false;
            }

            stack.Push(v);
        }

        public override String GetNodeDescription()
        {
            return this.Operation + " operator";
        }

        /// <summary>
        /// Query translation reuses the binary-operation query node, passing the operator text
        /// unchanged.
        /// </summary>
        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryBinaryOperationNode(this.Operation));
            return true;
        }

        /// <summary>
        /// Equality uses the string == operator, which is ordinal. The ordering operators use
        /// string.CompareTo, which follows the current culture.
        /// </summary>
        private bool CompareStrings(string s1, string s2)
        {
            if (this.Operation == "=" || this.Operation == "==")
            {
                return s1 == s2;
            }
            else if (this.Operation == "!=" || this.Operation == "<>")
            {
                return s1 != s2;
            }
            else if (this.Operation == "<")
            {
                return s1.CompareTo(s2.ToString()) < 0;
            }
            else if (this.Operation == "<=" || this.Operation == "=<")
            {
                return s1.CompareTo(s2) <= 0;
            }
            else if (this.Operation == ">")
            {
                return s1.CompareTo(s2) > 0;
            }
            else if (this.Operation == ">=" || this.Operation == "=>")
            {
                return s1.CompareTo(s2) >= 0;
            }

            return false;
        }

        /// <summary>
        /// Relies only on the sign returned by NativeDataLayerUtility.CompareDates.
        /// </summary>
        private bool CompareDates(DateTime d1, DateTime d2)
        {
            if (this.Operation == "=" || this.Operation == "==")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) == 0;
            }
            else if (this.Operation == "!=" || this.Operation == "<>")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) != 0;
            }
            else if (this.Operation == "<")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) < 0;
            }
            else if (this.Operation == "<=" || this.Operation == "=<")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) <= 0;
            }
            else if (this.Operation == ">")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) > 0;
            }
            else if (this.Operation == ">=" || this.Operation == "=>")
            {
                return NativeDataLayerUtility.CompareDates(d1, d2) >= 0;
            }

            return false;
        }

        /// <summary>
        /// Both times are turned into DateTimes so they follow the same operator rules as dates.
        /// </summary>
        private bool CompareTimes(TimeValue t1, TimeValue t2)
        {
            return this.CompareDates(NativeDataLayerUtility.DateTimeFromTime(t1), NativeDataLayerUtility.DateTimeFromTime(t2));
        }

        /// <summary>
        /// Uses IEEE double comparison, so a NaN operand makes every operator false except "!=".
        /// </summary>
        private bool CompareNumbers(double d1, double d2)
        {
            if (this.Operation == "=" || this.Operation == "==")
            {
                return d1 == d2;
            }
            else if (this.Operation == "!=" || this.Operation == "<>")
            {
                return d1 != d2;
            }
            else if (this.Operation == "<")
            {
                return d1 < d2;
            }
            else if (this.Operation == "<=" || this.Operation == "=<")
            {
                return d1 <= d2;
            }
            else if (this.Operation == ">")
            {
                return d1 > d2;
            }
            else if (this.Operation == ">=" || this.Operation == "=>")
            {
                return d1 >= d2;
            }

            return false;
        }
    }
}
