/*
 * Node for one equality between two table attributes in a join condition; during stack evaluation
 * it takes its two operands off the stack and replaces them with itself.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlEqConditionNode : CqlNode
	{
		public CqlTableAttributeNode Attribute1
		{
			get;
			set;
		}

		public CqlTableAttributeNode Attribute2
		{
			get;
			set;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			// Attribute2 is popped first because the operands were pushed left to right, leaving
			// the right-hand side on top.
			Attribute2 = (CqlTableAttributeNode)stack.Pop();
			Attribute1 = (CqlTableAttributeNode)stack.Pop();

			stack.Push(this);
		}

		public CqlEqConditionNode Clone()
		{
			CqlEqConditionNode node = new CqlEqConditionNode();
			node.Attribute1 = this.Attribute1.Clone();
			node.Attribute2 = this.Attribute2.Clone();
			return node;
		}
	}
}
