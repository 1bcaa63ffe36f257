/*
 * Implements the logical functions over arguments that were all evaluated and popped before
 * EvaluateFunction runs. AND and OR therefore stop converting early, but every argument has still
 * been worked out. IF chooses between branches that are already computed. Conditions are judged by
 * NativeDataLayerUtility.ToBoolean.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

// The logical functions of the formula language. Conditions and results are booleans, typed as
// Number like the comparison operators.
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Logic
{
    public class ExprFunctionNodeIf : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // With no third argument, Arg gives null, so IF(false, x) is missing.
            return NativeDataLayerUtility.ToBoolean(args[0]) ? args[1] : Arg(args, 2);
        }

        /// <summary>
        /// The type of the first branch, or of the second one where the first is unknown.
        /// </summary>
        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            // Arg also covers a two-argument IF; when both branch types are unknown, the result
            // type is unknown.
            object type = argTypes[1] ?? Arg(argTypes, 2);
            // The cast unboxes the DashboardDataType that the branch pushed.
            return type == null ? (DashboardDataType?)null : (DashboardDataType)type;
        }
    }

    public class ExprFunctionNodeAnd : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // With no arguments the loop does not run, and AND gives true.
            foreach (object arg in args)
            {
                if (!NativeDataLayerUtility.ToBoolean(arg))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class ExprFunctionNodeOr : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // The first true argument decides; with no arguments OR gives false.
            foreach (object arg in args)
            {
                if (NativeDataLayerUtility.ToBoolean(arg))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class ExprFunctionNodeNot : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return !NativeDataLayerUtility.ToBoolean(args[0]);
        }
    }

    public class ExprFunctionNodeTrue : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return true;
        }
    }

    public class ExprFunctionNodeFalse : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return false;
        }
    }
}
