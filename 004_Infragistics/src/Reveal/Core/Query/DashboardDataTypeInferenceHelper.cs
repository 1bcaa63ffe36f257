/*
 * Infers the dashboard data type of an expression tree by typing its expression nodes bottom-up
 * and caching each result under the node's InstanceId. A post-order depth-first walk types every
 * child before its parent, so a parent's InferType can read its operands' types from the cache,
 * while field names go through the supplied resolver. The cache lives as long as the helper, so
 * later calls reuse the types of nodes already seen.
 */
using Infragistics.Reveal.Core.Query;
using System;

namespace Infragistics.Reveal.Core.Query
{
    class DashboardDataTypeInferenceHelper
    {

        #region Members

        private readonly Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> fieldTypeResolver;
        /// <summary>
        /// Maps an expression's InstanceId to its wrapped inferred type; a stored null still counts
        /// as computed because the key exists.
        /// </summary>
        private readonly CPDictionary typeForNode = new CPDictionary();

        #endregion//Members

        #region Constructor

        public DashboardDataTypeInferenceHelper(Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> fieldTypeResolver)
        {
            this.fieldTypeResolver = fieldTypeResolver;
        }

        public DashboardDataTypeInferenceHelper(System.Collections.Generic.List<Infragistics.ReportPlus.DashboardModel.Field> allFields)
        {
            // The lookup runs only when a node asks for a field's type, so an unknown name throws
            // during inference, not at construction.
            this.fieldTypeResolver = (string name) =>
            {
                var f = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(allFields, name);
                if (f == null) { throw new Exception("Field not found " + name); }
                return f.FieldType;
            };
        }

        #endregion//Constructor

        #region Methods

        public Infragistics.ReportPlus.DashboardModel.DashboardDataType GetDashboardDataType(ExpressionNode exprNode)
        {
            // The final true selects post-order traversal, which is what lets the child lookup
            // below find a type for every operand.
            DFSVisitor.Visit(exprNode, (System.Collections.Generic.List<object> path, QueryNode node) =>
            {
                if (node is ExpressionNode)
                {
                    var expr = (ExpressionNode)node;
                    if (NativeNullableUtility.IsNull(typeForNode.Get(expr.InstanceId)) && (!typeForNode.ContainsKey(expr.InstanceId)))
                    {
                        var t = expr.InferType(
                        (childNode) =>
                        {
                            return (Infragistics.ReportPlus.DashboardModel.DashboardDataType)NativeNullableUtility.UnwrapNull(typeForNode.Get(childNode.InstanceId));
                        },
                        fieldTypeResolver);
                        typeForNode[((ExpressionNode)node).InstanceId] = NativeNullableUtility.WrapEnum(t);
                    }
                }
                return true;
            }, true);

            var rootType = typeForNode.Get(exprNode.InstanceId);
            if (!NativeNullableUtility.IsNull(rootType))
            {
                return (Infragistics.ReportPlus.DashboardModel.DashboardDataType) NativeNullableUtility.UnwrapNull(rootType);
            }

            // Reached when the root's inferred type came back null; String is the fallback.
            return Infragistics.ReportPlus.DashboardModel.DashboardDataType.String;
        }

        #endregion//Methods
    }
}
