/*
 * Turns dashboard field references into query expression nodes. A plain field becomes a
 * FieldReferenceNode. A calculated field has its expression transformed into a DefineNode, which
 * is cached per instance by field name and referenced through a DefineReferenceNode.
 * TransformExpression parses the expression, optionally flattens aggregation calls into prefixed
 * function nodes, and feeds the nodes to E2QueryProducerVisitor. Nested field names are resolved
 * back through ReferenceField, so calculated fields can build on one another.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;

namespace Infragistics.Reveal.E2Adapter
{
    public class FieldReferenceToQueryNodeTransformer
    {
        private readonly IDataLayerContext dataLayerContext;
        /// <summary>
        /// Keyed by field name, this holds one DefineNode for each calculated field transformed so
        /// far.
        /// </summary>
        private readonly CPDictionary queryNodeForCalculatedField;
        private readonly List<Field> allFields;
        private readonly bool forTabularQueryPlanner;

        public FieldReferenceToQueryNodeTransformer(IDataLayerContext dataLayerContext, List<Field> allFields, bool forTabularQueryPlanner)
        {
            this.dataLayerContext = dataLayerContext;
            this.allFields = allFields;
            this.forTabularQueryPlanner = forTabularQueryPlanner;
            this.queryNodeForCalculatedField = new CPDictionary();
        }

        public ExpressionNode ReferenceField(Field field)
        {
            if (field.IsCalculated)
            {
                return ReferenceCalculatedField(field);
            }
            return new FieldReferenceNode(field.FieldName);
        }

        private DefineReferenceNode ReferenceCalculatedField(Field field)
        {
            // The cache is checked first. On a miss the expression is transformed, and its own
            // field references call back into ReferenceField, which may add further entries.
            DefineNode defineNode = (DefineNode)queryNodeForCalculatedField.Get(field.FieldName);
            if (defineNode == null)
            {
                ExpressionNode exprNode = TransformExpression(field.Expression, allFields, forTabularQueryPlanner, dataLayerContext, ReferenceField);
                defineNode = new DefineNode(field.FieldName, exprNode);
                queryNodeForCalculatedField[field.FieldName] = defineNode;
            }

            return new DefineReferenceNode(defineNode);
        }

        public static ExpressionNode TransformExpression(string expression, List<Field> allFields, bool forTabularQueryPlanner, IDataLayerContext dataLayerContext, Func<string, ExpressionNode> fieldReferenceResolver)
        {
            var parsedExpression = ExpressionParser.Parse(expression);
            var evaluator = new ExprEvaluator(new ExprEvaluationContext(null, dataLayerContext), parsedExpression.Nodes);

            var nodes = evaluator.GetNodes();

            // Outside the tabular planner, each aggregation call is flattened: its parameter node
            // lists are inserted before it in order, and the call itself is replaced by a prefixed
            // function node.
            if (!forTabularQueryPlanner)
            {
                //translate
                for (int i = 0; i < nodes.Count; ++i)
                {
                    object currNode = nodes[i];
                    if (currNode is ExprAggregationFunctionNode)
                    {
                        ExprAggregationFunctionNode aggNode = (ExprAggregationFunctionNode)currNode;
                        var nn = ExprAggregationFunctionInExpressionNode.CreateForAggregationFunction
                            (aggNode.FunctionName, aggNode.ParameterCount);

                        var exprs = aggNode.ParameterExpressions;
                        int offset = 0;
                        for (int j = 0; j < exprs.Count; j++)
                        {
                            var exprNodes = (List<object>)exprs[j];
                            for (int f = 0; f < exprNodes.Count; f++)
                            {
                                // For example, a call at index 3 with parameters [a] and [b, c]
                                // inserts a, b and c at indexes 3, 4 and 5. The call moves to
                                // index 6 and is overwritten there, and i becomes 6, so the
                                // inserted nodes are not scanned again.
                                nodes.Insert(i + offset, exprNodes[f]);
                                ++offset;
                            }
                        }

                        nodes[i + offset] = nn;
                        i += offset;
                    }
                }
            }


            // Both this step and the visitor below turn any reported error into an exception
            // instead of returning a partial node.
            var datasetQueryNodes = ExprAggregationFunctionNode.GetDatasetQueryNodes(evaluator.GetEvaluationContext(), nodes, (error) => { throw new Exception("Failed to create a query\n" + error); });

            E2QueryProducerVisitor producer = new E2QueryProducerVisitor(dataLayerContext, fieldReferenceResolver, (fieldName) =>
            {
                // Field types are looked up by name in allFields, and an unknown name throws.
                Field field = DashboardModelUtils.GetField(allFields, fieldName);
                if (field == null)
                {
                    throw new Exception("Field not found: " + fieldName);
                }

                return field.FieldType;
            });

            producer.VisitNodeList(datasetQueryNodes, (error) => { throw new Exception("Failed to create a query\n" + error); });

            return producer.LastNode;

        }

        private Infragistics.Reveal.Core.Query.ExpressionNode ReferenceField(string fieldName)
        {
            // This is the resolver that the visitor calls for field names, so a reference to a
            // calculated field is expanded recursively through the cache.
            return ReferenceField(DashboardModelUtils.GetField(allFields, fieldName));
        }

        /// <summary>
        /// Returns null for any field that has not yet been referenced through this instance.
        /// </summary>
        public DefineNode GetQueryNodeForCalculatedField(string fieldName)
        {
            return (DefineNode)queryNodeForCalculatedField.Get(fieldName);
        }
    }
}
