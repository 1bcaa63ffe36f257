/*
 * Converts a dataset query expression, held as nodes on a stack, into an engine ExpressionNode
 * tree. Each Visit override pops the operand nodes it needs and visits them through the inherited
 * Visit. It reads each result back from LastNode, which is the one shared output slot, then
 * overwrites LastNode with the node it builds. It returns "ok" on success, or null when the
 * operator is not handled. Because every nested visit overwrites LastNode, each operand is copied
 * to a local before the next one is visited. Field references and, for + and -, operand types are
 * resolved through the optional delegates given to the three-argument constructor.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using System.Collections.Generic;
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.Reveal.E2Adapter
{
    public class E2QueryProducerVisitor : BaseSqlDatasetQueryVisitor
    {
        private const string OK = "ok";
        /// <summary>
        /// Maps a field name to the expression that stands for it; when null, fields become plain
        /// FieldReferenceNode instances.
        /// </summary>
        private readonly Func<string, ExpressionNode> fieldReferenceResolver;
        /// <summary>
        /// Stays null when the one-argument constructor is used, which makes every + and - numeric.
        /// </summary>
        private readonly DashboardDataTypeInferenceHelper typeInferenceHelper;

        public E2QueryProducerVisitor(IDataLayerContext context)
            : base(context)
        {
        }

        public E2QueryProducerVisitor(IDataLayerContext context, Func<string, ExpressionNode> fieldReferenceResolver, Func<string, DashboardDataType> fieldTypeResolver)
            : this(context)
        {
            this.fieldReferenceResolver = fieldReferenceResolver;

            this.typeInferenceHelper = new DashboardDataTypeInferenceHelper(fieldTypeResolver);
        }

        /// <summary>
        /// Holds the expression built by the most recent visit, including nested ones, so callers
        /// read it right after Visit returns.
        /// </summary>
        public ExpressionNode LastNode { get; private set; }

        protected override string VisitBinaryOperation(DatasetQueryBinaryOperationNode node, Stack<Object> stack, DataLayerErrorBlock errorHandler)
        {
            // The first node popped is taken as the right operand and the second as the left.
            // Swapping these pops would reverse non-commutative operators such as -, / and the
            // ordering comparisons.
            Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
            ExpressionNode rightOperand = this.LastNode;

            Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
            ExpressionNode leftOperand = this.LastNode;

            switch (node.Operation)
            {
                case "=":
                case "==":
                    LastNode = new ComparisonNode(ComparisonOperator.Equals, leftOperand, rightOperand);
                    break;
                case ">":
                    LastNode = new ComparisonNode(ComparisonOperator.GreaterThan, leftOperand, rightOperand);
                    break;
                case "<":
                    LastNode = new ComparisonNode(ComparisonOperator.LessThan, leftOperand, rightOperand);
                    break;
                // Both spellings of each two-character comparison are accepted, so => maps like >=
                // and =< like <=.
                case ">=":
                case "=>":
                    LastNode = new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, leftOperand, rightOperand);
                    break;
                case "<=":
                case "=<":
                    LastNode = new ComparisonNode(ComparisonOperator.LessThanOrEqual, leftOperand, rightOperand);
                    break;
                case "!=":
                case "<>":
                    LastNode = new ComparisonNode(ComparisonOperator.NotEquals, leftOperand, rightOperand);
                    break;
                case "-":
                    VisitAdditionOrSubtractionExpression(leftOperand, rightOperand, true);
                    break;
                case "+":
                    VisitAdditionOrSubtractionExpression(leftOperand, rightOperand, false);
                    break;
                case "^":
                    LastNode = new NumericBinaryOperationNode(NumericOperator.Exponentiation, leftOperand, rightOperand);
                    break;
                case "*":
                    LastNode = new NumericBinaryOperationNode(NumericOperator.Multiplication, leftOperand, rightOperand);
                    break;
                case "/":
                    LastNode = new NumericBinaryOperationNode(NumericOperator.Division, leftOperand, rightOperand);
                    break;
                case "&":
                    LastNode = new StringConcatNode(leftOperand, rightOperand);
                    break;
                default:
                    // Unsupported operators return null and leave LastNode as the already visited
                    // left operand rather than a combined node.
                    return null;
            }

            return "ok";
        }

        /// <summary>
        /// Chooses between arithmetic and date arithmetic from the inferred operand types. Number
        /// with number stays numeric. Date with number becomes DATEADD in days, negating the number
        /// for subtraction, so d - 3 becomes DATEADD(d, "day", -3). Number + date is reordered to
        /// put the date first, and date - date becomes DATEDIFF. Any other pairing, including
        /// number - date, throws.
        /// </summary>
        private void VisitAdditionOrSubtractionExpression(ExpressionNode leftOperand, ExpressionNode rightOperand, Boolean isSubtract)
        {
            // Without type information, + and - are always built as numeric operations whatever
            // the operand types.
            if (typeInferenceHelper == null)
            {
                LastNode = new NumericBinaryOperationNode(isSubtract ? NumericOperator.Subtraction : NumericOperator.Addition, leftOperand, rightOperand);
                return;
            }

            var lOType = typeInferenceHelper.GetDashboardDataType(leftOperand);
            var rOType = typeInferenceHelper.GetDashboardDataType(rightOperand);

            if (lOType == DashboardDataType.Number && rOType == DashboardDataType.Number)
            {
                LastNode = new NumericBinaryOperationNode(isSubtract ? NumericOperator.Subtraction : NumericOperator.Addition, leftOperand, rightOperand);
            }
            else if (lOType.IsDateOrDateTime() && rOType == DashboardDataType.Number)
            {
                ExpressionNode numberExpression = isSubtract ? new NumericUnaryOperationNode(rightOperand, NumericUnaryOperator.Minus) : rightOperand;
                LastNode = new FunctionNode(Functions.DATEADD, leftOperand, new ConstantNode("day"), numberExpression);
            }
            else if (isSubtract == false && lOType == DashboardDataType.Number && rOType.IsDateOrDateTime())
            {
                LastNode = new FunctionNode(Functions.DATEADD, rightOperand, new ConstantNode("day"), leftOperand);
            }
            else if (isSubtract == true && lOType.IsDateOrDateTime() && rOType.IsDateOrDateTime())
            {
                // The right operand is passed first and the left second, the reverse of their
                // order in the expression.
                LastNode = new FunctionNode(Functions.DATEDIFF, rightOperand, leftOperand, new ConstantNode("TD"));
            }
            else
            {
                throw new Exception("Cannot add/subtract when left operand is " + lOType.ToString() + " and right is " + rOType.ToString());
            }
        }

        protected override string VisitFieldReference(DatasetQueryFieldReferenceNode node, Stack<Object> stack, DataLayerErrorBlock errorHandler)
        {
            // With a resolver, a field name can map to any expression node, not only a bare
            // reference.
            if (fieldReferenceResolver != null)
            {
                LastNode = fieldReferenceResolver(node.FieldName);
            }
            else
            {
                LastNode = new FieldReferenceNode(node.FieldName);
            }
            return "ok";
        }

        protected override string VisitAggregation(DatasetQueryAggregationNode node, Stack<Object> stack, DataLayerErrorBlock errorHandler)
        {
            // An aggregation node takes exactly one operand, which becomes the only argument of a
            // function named by node.Function.
            Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
            var subExpr = new List<ExpressionNode>();
            subExpr.Add(LastNode);
            LastNode = new FunctionNode(node.Function, subExpr);
            return "ok";
        }

        protected override string VisitConstant(DatasetQueryConstantNode node, Stack<Object> stack, DataLayerErrorBlock errorHandler)
        {
            LastNode = new ConstantNode(node.Value);
            return "ok";
        }

        protected override string VisitUnaryOperation(DatasetQueryUnaryOperationNode node, Stack<Object> stack,
                DataLayerErrorBlock errorHandler)
        {
            Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
            ExpressionNode operand = this.LastNode;

            switch (node.Operation)
            {
                case "-":
                    LastNode = new NumericUnaryOperationNode(operand, NumericUnaryOperator.Minus);
                    break;
                case "+":
                    LastNode = new NumericUnaryOperationNode(operand, NumericUnaryOperator.Plus);
                    break;
                default:
                    return null;
            }

            return "ok";
        }

        protected override string VisitFunction(DatasetQueryFunctionNode node, Stack<Object> stack,
            DataLayerErrorBlock errorHandler)
        {
            List<ExpressionNode> parameters = new List<ExpressionNode>();
            // Parameters come off the stack last-first, so each is inserted at index 0. For f(a,
            // b) the pops give b then a, and the list ends as [a, b].
            for (int i = 0; i < node.ParameterCount; i++)
            {
                Visit((DatasetQueryNode)stack.Pop(), stack, errorHandler);
                parameters.Insert(0, this.LastNode);
            }

            // An aggregate used inside an expression is matched by its prefix, stripped and
            // uppercased. It becomes a single-value subquery that projects one aggregate, instead
            // of a per-row function call.
            if (ExprAggregationFunctionInExpressionNode.IsAggFunctionInExpr(node.FunctionName))
            {
                String strippedFnName = ExprAggregationFunctionInExpressionNode.RemovePrefix(node.FunctionName).ToUpperInvariant();
                Boolean isCountFn = strippedFnName == "COUNT" || strippedFnName == "COUNTIF";
                ExpressionNode argExpressionNode;
                // Conditional forms wrap the value in IF(condition, value, null), so rows failing
                // the condition yield null. COUNTIF uses the constant 1 as its value: SUMIF(c, x)
                // aggregates IF(c, x, null) and COUNTIF(c) aggregates IF(c, 1, null).
                if (strippedFnName.EndsWith("IF"))
                {
                    argExpressionNode = new FunctionNode(Functions.IF, parameters[0], isCountFn ? new ConstantNode(1) : parameters[1], new ConstantNode(null));
                }
                else
                {
                    // Plain COUNT gets no argument, so any parameters it was given are not used.
                    argExpressionNode = isCountFn ? null : parameters[0];
                }

                // The stripped name is lowercased to look up the aggregation kind, which is then
                // mapped to the engine's aggregate function name.
                String aggFnName = Functions.GetAggregateFunction(ExprAggregationFunctionNode.GetAggregation(strippedFnName.ToLowerInvariant()));
                FunctionNode aggFn = (argExpressionNode != null) ? new FunctionNode(aggFnName, argExpressionNode) : new FunctionNode(aggFnName);
                ProjectionNode projAgg = new ProjectionNode(new List<ExpressionNode> { aggFn });
                LastNode = new ScalarSubQueryNode(new TableNode(null, projAgg));
            }
            else
            {
                // Any other function keeps its parameters, and only its name is uppercased.
                LastNode = new FunctionNode(node.FunctionName.ToUpperInvariant(), parameters);
            }
    
            return "ok";
        }
    }
}
