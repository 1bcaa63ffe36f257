using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// A function call. Its ParameterCount arguments are on the stack, the last one on top. The
    /// concrete functions are found by name (NativeExprUtility.CreateFunction) and implement
    /// EvaluateFunction and GetResultType over the arguments in written order.
    /// </summary>
    public abstract class ExprFunctionNode : ExprNode
    {
        public string FunctionName { get; set; }

        public int ParameterCount { get; set; }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            object[] args = PopArguments(stack);
            stack.Push(NativeDataLayerUtility.WrapNull(this.EvaluateFunction(context, args)));
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object[] argTypes = PopArguments(stack);
            DashboardDataType? type = this.GetResultType(argTypes);
            if (type == null)
            {
                stack.Push(NativeDataLayerUtility.WrapNull(null));
                return;
            }
            stack.Push(type.Value);
        }

        /// <summary>
        /// Arguments are unwrapped, so a missing value is null.
        /// </summary>
        protected virtual object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            throw new Exception("Function " + this.FunctionName + " can't be evaluated");
        }

        /// <summary>
        /// argTypes holds a DashboardDataType for each argument, or null where it is unknown.
        /// </summary>
        protected virtual DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.Number;
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryFunctionNode(this.FunctionName, this.ParameterCount));
            return true;
        }

        public override String GetNodeDescription()
        {
            return this.FunctionName + " function";
        }

        private object[] PopArguments(Stack<object> stack)
        {
            object[] args = new object[this.ParameterCount];
            for (int i = this.ParameterCount - 1; i >= 0; i--)
            {
                args[i] = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            }
            return args;
        }

        /*
         * Argument helpers for the functions
         */

        protected static object Arg(object[] args, int index)
        {
            return index < args.Length ? args[index] : null;
        }

        protected static double ToDouble(object o)
        {
            return NativeDataLayerUtility.ToDouble(o);
        }

        /// <summary>
        /// Null, or a number that is NaN, counts as missing.
        /// </summary>
        protected static bool IsMissing(object o)
        {
            return o == null || (NativeDataLayerUtility.IsNumber(o) && Double.IsNaN(NativeDataLayerUtility.ToDouble(o)));
        }

        protected static object Number(double d)
        {
            return NativeDataLayerUtility.WrapDouble(d);
        }

        protected static string ToText(object o)
        {
            return o == null ? null : EngineUtility.ObjectToString(o);
        }

        /// <summary>
        /// Dates pass through; a time is taken on the reference day; text is parsed with the
        /// English culture. Anything else gives null.
        /// </summary>
        protected static DateTime? ToDate(object o)
        {
            if (o is DateTime)
            {
                return (DateTime)o;
            }
            if (o is TimeValue)
            {
                return NativeDataLayerUtility.DateTimeFromTime((TimeValue)o);
            }
            if (o is string)
            {
                return NativeExprUtility.ParseStringDate((string)o, null, null);
            }
            return null;
        }

        protected static bool IsDateType(object type)
        {
            return type is DashboardDataType && IsDateOrDateTime((DashboardDataType)type);
        }
    }
}
