using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// One node of a parsed formula. A formula is a flat list of nodes in postfix order: each node
    /// pops its operands from the stack and pushes its result (or, when typing, its result type).
    /// Start and Length locate the node in the formula text where that is known.
    /// </summary>
    public abstract class ExprNode
    {
        public ExprNode()
        {
        }

        public ExprNode(int start, int length)
        {
            this.Start = start;
            this.Length = length;
        }

        public int Start { get; set; }

        public int Length { get; set; }

        public abstract void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack);

        public abstract void Evaluate(ExprEvaluationContext context, Stack<object> stack);

        public virtual String GetNodeDescription()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// Adds the dataset query form of this node. Returns false when the node has none.
        /// </summary>
        public virtual bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            return false;
        }

        protected static bool IsDateOrDateTime(DashboardDataType type)
        {
            return DashboardModelUtils.IsDateOrDateTime(type);
        }
    }
}
