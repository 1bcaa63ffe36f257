using System;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

// The functions of the formula language that tell what kind of value an argument holds.
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Information
{
    /// <summary>
    /// The missing value; its type is unknown.
    /// </summary>
    public class ExprFunctionNodeEmpty : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return null;
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return null;
        }
    }

    /// <summary>
    /// True for a missing value, a NaN number and empty text.
    /// </summary>
    public class ExprFunctionNodeIsempty : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return IsMissing(args[0]) || (args[0] is string && ((string)args[0]).Length == 0);
        }
    }

    public class ExprFunctionNodeIsnumber : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return NativeDataLayerUtility.IsNumber(args[0]) && !IsMissing(args[0]);
        }
    }

    public class ExprFunctionNodeIstext : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return args[0] is string;
        }
    }

    /// <summary>
    /// A date is a date and time value at midnight.
    /// </summary>
    public class ExprFunctionNodeIsdate : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return args[0] is DateTime && ((DateTime)args[0]).TimeOfDay == TimeSpan.Zero;
        }
    }

    public class ExprFunctionNodeIsdatetime : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return args[0] is DateTime;
        }
    }

    public class ExprFunctionNodeIstime : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return args[0] is TimeValue;
        }
    }
}
