/*
 * Node for one SELECT branch holding its projection, its join source and an optional where clause.
 */
using System.Collections.Generic;


namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlSelectCoreNode : CqlNode
	{
		public CqlProjectionNode Projection
		{
			get;
			set;
		}

		public CqlJoinSourceNode Source
		{
			get;
			set;
		}

		public CqlWhereNode Where
		{
			get;
			set;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			// The source is popped first because the projection was pushed before it; Where is not
			// taken from the stack and keeps whatever it already held.
			Source = (CqlJoinSourceNode)NativeDataLayerUtility.UnwrapNull(stack.Pop());
			Projection = (CqlProjectionNode)NativeDataLayerUtility.UnwrapNull(stack.Pop());
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		public CqlSelectCoreNode Clone()
		{
			CqlSelectCoreNode node = new CqlSelectCoreNode();
			node.Projection = this.Projection.Clone();
			node.Source = (CqlJoinSourceNode)this.Source.Clone();
			// Where is optional, so it is copied only when present.
			if (this.Where != null)
			{
				node.Where = this.Where.Clone();
			}
			return node;
		}
	}
}
