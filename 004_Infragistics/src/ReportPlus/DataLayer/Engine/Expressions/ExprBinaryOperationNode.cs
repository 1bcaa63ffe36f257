/*
 * Evaluates binary arithmetic and the "&" concatenation over a value stack, and separately infers
 * the result type from operand types. The first value popped is the right-hand operand, so the
 * helpers are called as (o2, o1) to restore left-to-right order. Evaluate picks date, time or
 * plain number arithmetic from the runtime operand types, and every branch ends in
 * EvaluateNumberOperation on doubles. Dates become seconds since a reference time, with plain
 * numbers counted as days next to a date and as milliseconds next to a time.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprBinaryOperationNode : ExprNode
    {
        /// <summary>
        /// 86400 seconds in a day, used to turn second counts into days and day counts into
        /// seconds.
        /// </summary>
        private const int DayInSeconds = 24 * 60 * 60;
        /// <summary>
        /// Operator text. The arithmetic helpers recognize "+", "-", "*", "/" and "^"; any other
        /// text yields NaN.
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// Works on DashboardDataType values instead of data values; a null operand type makes the
        /// result type null.
        /// </summary>
        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object o1 = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            object o2 = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            if (o1 == null || o2 == null)
            {
                stack.Push(NativeDataLayerUtility.WrapNull(null));
                return;
            }
            else if (this.Operation == "&")
            {
                stack.Push(DashboardDataType.String);
            }
            else
            {
                DashboardDataType d1 = (DashboardDataType)o1;
                DashboardDataType d2 = (DashboardDataType)o2;

                // Date rules are checked before time rules, so a Date or DateTime operand with a
                // Time operand is typed by the date rule.
                if (IsDateOrDateTime(d1) || IsDateOrDateTime(d2))
                {
                    // Swapped so the helper sees (left, right), matching the operand order used in
                    // Evaluate.
                    stack.Push(EvaluateDateOperationType(d2, d1));
                }
                else if (d1 == DashboardDataType.Time || d2 == DashboardDataType.Time)
                {
                    stack.Push(EvaluateTimeOperationType(d2, d1));
                }
                else
                {
                    stack.Push(DashboardDataType.Number);
                }
            }
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            object o1 = stack.Pop();
            object o2 = stack.Pop();
            if (this.Operation == "&")
            {
                // Null operands are unwrapped before conversion; the left text comes first, so "a"
                // & "b" gives "ab".
                stack.Push(EngineUtility.ObjectToString(NativeDataLayerUtility.UnwrapNull(o2)) + EngineUtility.ObjectToString(NativeDataLayerUtility.UnwrapNull(o1)));
            }
            else if (o1 is DateTime || o2 is DateTime)
            {
                // The DateTime test comes before the TimeValue test, so a TimeValue combined with
                // a DateTime takes the date path.
                stack.Push(EvaluateDateOperation(o2, o1));
            }
            else if (o1 is TimeValue || o2 is TimeValue)
            {
                stack.Push(EvaluateTimeOperation(o2, o1));
            }
            else
            {
                // Reached when neither operand is a DateTime or TimeValue, including strings and
                // wrapped nulls.
                stack.Push(EvaluateNumberOperation(o2, o1));
            }
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryBinaryOperationNode(this.Operation));
            return true;
        }

        public override String GetNodeDescription()
        {
            return this.Operation + " operator";
        }

        private object EvaluateNumberOperation(object o1, object o2)
        {
            if (this.Operation == "+")
            {
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(o1) + NativeDataLayerUtility.ToDouble(o2));
            }
            else if (this.Operation == "-")
            {
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(o1) - NativeDataLayerUtility.ToDouble(o2));
            }
            else if (this.Operation == "*")
            {
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(o1) * NativeDataLayerUtility.ToDouble(o2));
            }
            else if (this.Operation == "/")
            {
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(o1) / NativeDataLayerUtility.ToDouble(o2));
            }
            else if (this.Operation == "^")
            {
                return NativeDataLayerUtility.WrapDouble(Math.Pow(NativeDataLayerUtility.ToDouble(o1), NativeDataLayerUtility.ToDouble(o2)));
            }
            return NativeDataLayerUtility.WrapDouble(Double.NaN);
        }

        /// <summary>
        /// Here o1 is the left operand and o2 the right, so subtraction computes o1 - o2.
        /// </summary>
        private object EvaluateDateOperation(object o1, object o2)
        {
            if (o1 is TimeValue && o2 is DateTime) {
                // TimeValue - DateTime
                double c1 = NativeExprUtility.GetSecondsSinceReferenceTime(NativeDataLayerUtility.DateTimeFromTime((TimeValue)o1));
                double c2 = NativeExprUtility.GetSecondsSinceReferenceTime((DateTime)o2);
                // The time is first turned into a DateTime, then both sides become seconds. The
                // seconds result is divided by 86400 to give days.
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(this.EvaluateNumberOperation(c1, c2)) / DayInSeconds);
            } else if (o1 is DateTime && o2 is DateTime) {
                // o1 - o2
                // DateTime - DateTime
                double d1 = NativeExprUtility.GetSecondsSinceReferenceTime((DateTime)o1);
                double d2 = NativeExprUtility.GetSecondsSinceReferenceTime((DateTime)o2);
                // Two DateTimes 48 hours apart give 172800 seconds, divided by 86400, so 2 days.
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(this.EvaluateNumberOperation(d1, d2)) / DayInSeconds);
            }
            else if (o1 is string || o2 is string)
            {
                string s1;
                string s2;

                if (o1 is DateTime){
                    s1 = EngineUtility.ObjectToString((DateTime)o1);
                    s2 = (string)o2;
                } else {
                    s1 = (string)o1;
                    s2 = EngineUtility.ObjectToString((DateTime)o2);
                }

                return EvaluateNumberOperation(s1, s2);
            }

            // Number - DateTime
            // Date   - Number

            double x1;
            double x2;

            // Only "+" and "-" scale a plain number into seconds as days. With "*", "/" and "^"
            // the number acts directly on the date's seconds count.
            bool isAdditionOrSubtraction = (this.Operation == "+" || this.Operation == "-");

            if (o1 is DateTime){
                x1 = NativeExprUtility.GetSecondsSinceReferenceTime((DateTime)o1);
            } else {
                x1 = NativeDataLayerUtility.ToDouble(o1);
                if (isAdditionOrSubtraction){
                    // A date plus 1.5 adds 1.5 * 86400 = 129600 seconds to the date's offset from
                    // the reference time.
                    x1 = x1 * DayInSeconds;
                }
            }

            if (o2 is DateTime){
                x2 = NativeExprUtility.GetSecondsSinceReferenceTime((DateTime)o2);
            } else {
                x2 = NativeDataLayerUtility.ToDouble(o2);
                if (isAdditionOrSubtraction){
                    x2 = x2 * DayInSeconds;
                }
            }

            double val = NativeDataLayerUtility.ToDouble(EvaluateNumberOperation(x1, x2));

            // A NaN result, for example from an unrecognized operator, becomes a wrapped null
            // instead of being turned into a date.
            if (Double.IsNaN(val))
            {
                return NativeDataLayerUtility.WrapNull(null);
            }
            // Mapped back to a DateTime by adding the seconds to the reference time, so a date
            // combined with a number always yields a DateTime.
            return NativeExprUtility.GetDateFromSecondsSinceReferenceTime(NativeDataLayerUtility.ToDouble(val));
        }

        /// <summary>
        /// Two date types give Number because their difference is a count of days. Every other mix
        /// gives DateTime.
        /// </summary>
        private DashboardDataType EvaluateDateOperationType(DashboardDataType d1, DashboardDataType d2)
        {
            // For date1 - date2
            if (IsDateOrDateTime(d1) && IsDateOrDateTime(d2))
            {
                return DashboardDataType.Number;
            }

            // For date - number and number - date
            return DashboardDataType.DateTime;
        }

        private object EvaluateTimeOperation(object o1, object o2)
        {
            if (o1 is TimeValue && o2 is TimeValue)
            {
                double t1 = NativeExprUtility.GetSecondsSinceReferenceTime(NativeDataLayerUtility.DateTimeFromTime((TimeValue)o1));
                double t2 = NativeExprUtility.GetSecondsSinceReferenceTime(NativeDataLayerUtility.DateTimeFromTime((TimeValue)o2));
                // Two times subtract to milliseconds: 10:00:30 minus 10:00:00 is 30 seconds, times
                // 1000, so 30000.
                return NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(this.EvaluateNumberOperation(t1, t2)) * 1000.0);
            } else{
                // Time + number
                // number + Time
                // Time - number
                // number - Time
                double n1;
                double n2;

                // For "+" and "-" a plain number next to a time counts as milliseconds, so time +
                // 1500 adds 1.5 seconds.
                bool isAdditionOrSubtraction = (this.Operation == "+" || this.Operation == "-");

                if (o1 is TimeValue) {
                    n1 = NativeExprUtility.GetSecondsSinceReferenceTime(NativeDataLayerUtility.DateTimeFromTime((TimeValue)o1));
                } else {
                    n1 = NativeDataLayerUtility.ToDouble(o1);
                    if (isAdditionOrSubtraction) {
                        n1 = n1 / 1000;
                    }
                }

                if (o2 is TimeValue) {
                    n2 = NativeExprUtility.GetSecondsSinceReferenceTime(NativeDataLayerUtility.DateTimeFromTime((TimeValue)o2));
                } else {
                    n2 = NativeDataLayerUtility.ToDouble(o2);
                    if (isAdditionOrSubtraction) {
                        n2 = n2 / 1000;
                    }
                }

                object val = this.EvaluateNumberOperation(n1, n2);

                // A null or NaN result, for example from an unrecognized operator, yields a
                // wrapped null instead of a time.
                if (NativeDataLayerUtility.IsNull(val) || ((val is double) && Double.IsNaN((double)val)))
                {
                    return NativeDataLayerUtility.WrapNull(null);
                }

                // The seconds are placed on the reference date, and only the time of day is kept
                // as a TimeValue.
                return NativeDataLayerUtility.TimeFromDateTime(
                    NativeExprUtility.GetDateFromSecondsSinceReferenceTime(NativeDataLayerUtility.ToDouble(val)));

            }
        }

        /// <summary>
        /// Two Time types give Number because their difference is in milliseconds. A Time mixed
        /// with another type gives Time.
        /// </summary>
        private DashboardDataType EvaluateTimeOperationType(DashboardDataType d1, DashboardDataType d2)
        {
            // For time1 - time2
            if (d1 == DashboardDataType.Time && d2 == DashboardDataType.Time)
            {
                return DashboardDataType.Number;
            }

            // For time - number and number - time
            return DashboardDataType.Time;
        }
    }
}
