/*
 * Function-call node holding a function name and an ordered parameter list. The fixed-arity
 * constructors build the list for zero to three parameters, and the list constructor stores the
 * given list as the parameters. Child replacement and define rewriting produce new nodes with
 * fresh parameter lists. Type inference asks the Functions registry both whether the function is
 * an aggregate and what return-type mapping it has.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class FunctionNode : ExpressionNode {
        /// <summary>
        /// Builds a DATETRUNC call whose first parameter is a constant holding the aggregation
        /// type, serialized and lower-cased with the invariant culture, and whose second parameter
        /// is the date expression.
        /// </summary>
        public static FunctionNode DateTrunc(DashboardDateAggregationType dateAggregationType, ExpressionNode dateExpr) {
            return new FunctionNode(Functions.DATETRUNC,
                                   new ConstantNode(DashboardEnumSerialization.WriteDateAggregationType(dateAggregationType).ToLowerInvariant()),
                                   dateExpr);
        }

        public String FunctionName {
            get; private set;
        }

        public List<ExpressionNode> Parameters {
            get; private set;
        }

        /// <summary>
        /// Computed from the name on every read, so it follows the Functions registry rather than a
        /// stored flag.
        /// </summary>
        public bool IsAggregateFunction {
            get {
                return Functions.IsAggregateFunction(FunctionName);
            }
        }

        public FunctionNode(String function) : this(function, new List<ExpressionNode>()) {
        }

        public FunctionNode(String function, ExpressionNode parameter) {
            FunctionName = function;
            Parameters = new List<ExpressionNode>();
            Parameters.Add(parameter);
        }

        public FunctionNode(String function, ExpressionNode parameter1, ExpressionNode parameter2) {
            FunctionName = function;
            Parameters = new List<ExpressionNode>();
            Parameters.Add(parameter1);
            Parameters.Add(parameter2);
        }

        public FunctionNode(String function, ExpressionNode parameter1, ExpressionNode parameter2, ExpressionNode parameter3) {
            FunctionName = function;
            Parameters = new List<ExpressionNode>();
            Parameters.Add(parameter1);
            Parameters.Add(parameter2);
            Parameters.Add(parameter3);
        }

        public FunctionNode(String function, List<ExpressionNode> parameters) {
            FunctionName = function;
            Parameters = parameters;
        }

        /// <summary>
        /// Replaces only the first parameter matching oldNode under ==, at the same index. For
        /// example, [x, y] with oldNode y becomes [x, newNode]. The original list is left as it
        /// was.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            for (int i = 0; i < Parameters.Count; ++i) {
                ExpressionNode param = Parameters[i];

                if (param == oldNode) {
                    List<ExpressionNode> newElements = new List<ExpressionNode>();
                    newElements.AddRange(Parameters);
                    newElements.RemoveAt(i);
                    newElements.Insert(i, (ExpressionNode)newNode);
                    return new FunctionNode(FunctionName, newElements);
                }
            }

            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Rewrites each parameter in order and returns this when none changed, so calls that touch
        /// no define are not rebuilt.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            bool replacedDefine = false;
            List<ExpressionNode> newParameters = new List<ExpressionNode>();

            for (int i = 0; i < Parameters.Count; ++i) {
                ExpressionNode param = Parameters[i];
                ExpressionNode newParam = (ExpressionNode)param.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
                newParameters.Add(newParam);

                if (newParam != param) {
                    replacedDefine = true;
                }
            }

            if (!replacedDefine) {
                return this;
            }

            return new FunctionNode(FunctionName, newParameters);
        }

        /// <summary>
        /// Aggregates always infer Number. Otherwise the registry mapping decides: a mapping that
        /// implements IDashboardDataTypeInferable computes the type from this node and the two
        /// resolvers, and any other value is cast to a nullable data type, so a null mapping yields
        /// null.
        /// </summary>
        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            if (IsAggregateFunction) {
                return DashboardDataType.Number;
            }

            Object functionMappingValue = Functions.GetFunctionReturnTypeMapping(FunctionName);

            if (functionMappingValue is IDashboardDataTypeInferable) {
                return ((IDashboardDataTypeInferable)functionMappingValue).InferType(this, resolveChildExpressionType, columnTypeResolver);
            }

            return (DashboardDataType?)functionMappingValue;
        }
    }
}
