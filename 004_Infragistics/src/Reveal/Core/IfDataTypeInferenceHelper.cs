/*
 * Infers the data type of a conditional function node from its true and false branches (parameters
 * 1 and 2), where a branch that is a direct EMPTY function call carries no type. If exactly one
 * branch is empty, the other branch decides. If both are empty, no type can be inferred. Otherwise
 * both branch types must match, or an exception is thrown.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.Reveal.Core
{
    internal class IfDataTypeInferenceHelper : Query.IDashboardDataTypeInferable
    {
        public DashboardDataType? InferType(Query.FunctionNode node,
            Func<Query.ExpressionNode, DashboardDataType> resolveChildExpressionType,
            Func<string, DashboardDataType> fieldTypeResolver)
        {
            // Index 0 is never read here. A parameter list with fewer than three entries makes the
            // indexing below throw ArgumentOutOfRangeException.
            List<Query.ExpressionNode> args = node.Parameters;
            bool emptyIfTrue = IsEmptyFunction(args[1]),
                 emptyIfFalse = IsEmptyFunction(args[2]);
            if (emptyIfTrue && !emptyIfFalse)
            {
                return resolveChildExpressionType(args[2]);
            }
            if (emptyIfFalse && !emptyIfTrue)
            {
                return resolveChildExpressionType(args[1]);
            }
            if (emptyIfTrue && emptyIfFalse)
            {
                // A null result tells the caller that this node gives no type information.
                return null;
            }
            var dataTypeTrue = resolveChildExpressionType(args[1]);
            var dataTypeFalse = resolveChildExpressionType(args[2]);
            if (dataTypeTrue != dataTypeFalse)
            {
                throw new Exception("If statement has different data types for the 'true' expression and 'false' expression.");
            }
            return dataTypeTrue;
        }

        static bool IsEmptyFunction(Query.ExpressionNode expr)
        {
            // Only a direct EMPTY call counts. An expression that merely contains one is resolved
            // normally.
            return expr is Query.FunctionNode && (expr as Query.FunctionNode).FunctionName == Functions.EMPTY;
        }
    }
}
