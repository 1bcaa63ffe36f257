/*
 * Leaf node naming a column: type inference pushes the column's type from the context, evaluation
 * pushes the current row value, and query translation emits a field reference with the same name.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprColumnReferenceNode : ExprNode
    {
        public ExprColumnReferenceNode (int start, int length)
            : base (start, length)
        {
        }
        public string ColumnName { get; set; }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(context.GetColumnType(ColumnName));
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            object val;
            if (context.IsSelfColumn(ColumnName))
            {
                // _self is runtime calculated
                val = context.GetRuntimeValue("_self");
            }
            else
            {
                val = context.GetColumnValue(ColumnName);
            }
            // Wrapped so a null column value is still pushed as a marker, which the operator nodes
            // unwrap before testing types.
            stack.Push(NativeDataLayerUtility.WrapNull(val));
        }

        public override String GetNodeDescription()
        {
            // Renders the column in bracket form, for example [Sales].
            return "[" + ColumnName + "]"; 
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryFieldReferenceNode(ColumnName));
            return true;
        }

    }
}
