/*
 * Turns the visitor's callbacks into nodes in postfix order: each callback makes one node and
 * appends it to the list on top of the expression stack. All binary operators share one node type
 * that differs only by its operator text. Function names are checked against the function factory
 * before a node is made, and a rejected function adds no node while the visit carries on.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// Builds the node list of a formula while ExprNativeVisitor walks it. Nodes go to the
    /// expression on top of a stack: the formula itself at the bottom, and one expression for each
    /// argument of a dynamic-evaluation function (PushExpression) above it. Such a function takes
    /// its arguments' expressions off the stack as its ParameterExpressions.
    /// </summary>
    public class ExprVisitorDelegate : VisitorDelegateBase, IExprVisitorDelegate
    {
        /// <summary>
        /// The constructor puts the result list at the bottom; PushExpression adds lists above it,
        /// and VisitDynamicEvaluationFunctionCall takes them off again.
        /// </summary>
        private Stack<List<object>> expressions = new Stack<List<object>>();

        public ExprVisitorDelegate()
            : base()
        {
            this.expressions.Push(this.Nodes);
        }

        private ExprNode AddNode(ExprNode node)
        {
            // A null node comes from a rejected function; skipping it keeps nulls out of the list,
            // and the caller still gets null back.
            if (node != null)
            {
                this.expressions.Peek().Add(node);
            }
            return node;
        }

        private ExprNode Operation(string operation)
        {
            return AddNode(new ExprBinaryOperationNode() { Operation = operation });
        }

        public void PushExpression()
        {
            this.expressions.Push(new List<object>());
        }

        public ExprNode VisitColumnReference(string name, int start, int length)
        {
            return AddNode(new ExprColumnReferenceNode(start, length) { ColumnName = name });
        }

        public ExprNode VisitComparisonOperatorTerm(string operation)
        {
            return AddNode(new ExprComparisonNode() { Operation = operation });
        }

        public ExprNode VisitDivFactor()
        {
            return Operation("/");
        }

        public ExprNode VisitTimesFactor()
        {
            return Operation("*");
        }

        public ExprNode VisitExponentFactor()
        {
            return Operation("^");
        }

        public ExprNode VisitPlusTerm()
        {
            return Operation("+");
        }

        public ExprNode VisitMinusTerm()
        {
            return Operation("-");
        }

        public ExprNode VisitStringConcatTerm()
        {
            return Operation("&");
        }

        public ExprNode VisitUnaryMinusTerm()
        {
            return AddNode(new ExprUnaryOperationNode() { Operation = "-" });
        }

        public ExprNode VisitNumericConstant(string text, double value)
        {
            return AddNode(new ExprConstantNode() { StringValue = text, Value = value });
        }

        public ExprNode VisitStringConstant(string text)
        {
            return AddNode(new ExprConstantNode() { StringValue = text, Value = text });
        }

        public ExprNode VisitParameterPlaceholder(string name)
        {
            return AddNode(new ExprParameterPlaceholderNode() { ParameterName = name });
        }

        public ExprNode VisitFunctionCall(string functionName, int parameterCount)
        {
            return AddNode(this.CreateFunction(functionName, parameterCount));
        }

        public ExprNode VisitDynamicEvaluationFunctionCall(string functionName, int parameterCount)
        {
            List<object> parameters = new List<object>();
            for (int i = 0; i < parameterCount; i++)
            {
                // Pops one list per argument. The last argument's list is on top, so inserting
                // each one at the front restores written order: for f(a, b), b's list is popped
                // first, then a's goes before it, giving [a, b]. The lists are popped even when
                // the function is rejected afterwards.
                parameters.Insert(0, this.expressions.Pop());
            }
            ExprFunctionNode node = this.CreateFunction(functionName, parameterCount);
            IExprNodeWithParameterExpressions withParameters = node as IExprNodeWithParameterExpressions;
            if (withParameters != null)
            {
                withParameters.ParameterExpressions = parameters;
            }
            // The node goes into whichever list is on top now, which is the enclosing expression
            // once the arguments' lists have been taken off.
            return AddNode(node);
        }

        /// <summary>
        /// Returns null, and records the error, for an unknown function or a wrong argument count.
        /// </summary>
        private ExprFunctionNode CreateFunction(string functionName, int parameterCount)
        {
            ExprFunctionDescriptor descriptor = ExprFunctionFactory.GetFunctionDescriptor(functionName);
            ExprFunctionNode node = descriptor == null ? null : ExprFunctionFactory.CreateFunctionNode(descriptor.CategoryName, functionName);
            if (node == null)
            {
                SetError("Unknown function: " + functionName);
                return null;
            }
            // The descriptor cannot be null here, because a null descriptor has already left node
            // null above.
            if (!descriptor.IsParameterCountValid(parameterCount))
            {
                SetError("Wrong number of parameters for function " + functionName);
                return null;
            }
            // ParameterCount is the count as written in the call, so PopArguments later takes
            // exactly that many values from the stack.
            node.FunctionName = functionName;
            node.ParameterCount = parameterCount;
            return node;
        }
    }
}
