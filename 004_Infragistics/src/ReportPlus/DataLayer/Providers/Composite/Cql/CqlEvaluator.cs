/*
 * Replays a postfix list of CqlNode objects against one shared stack to rebuild a node tree: each
 * node's Evaluate pops the children pushed before it and pushes itself, so after the last node the
 * stack top is the root.
 */
using System.Collections.Generic;


namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlEvaluationContext
	{
		public IDataLayerContext DataLayerContext
		{
			get;
			private set;
		}

		public CqlEvaluationContext()
			: this(null)
		{
			
		}

		public CqlEvaluationContext(IDataLayerContext dataLayerContext)
		{
			DataLayerContext = dataLayerContext;
		}
	}

	public class CqlEvaluator
	{
		private CqlEvaluationContext evaluationContext;
		private List<object> nodes;

		public CqlEvaluator(CqlEvaluationContext evalContext, List<object> nodes)
		{
			this.evaluationContext = evalContext;
			this.nodes = nodes;
		}

		public object Evaluate()
		{
			Stack<object> stack = new Stack<object>();

			int count = nodes.Count;
			for (int i = 0; i < count; i++)
			{
				((CqlNode)nodes[i]).Evaluate(evaluationContext, stack);
			}

			// Peek throws InvalidOperationException on an empty stack; a top that IsNull reports
			// is returned as null and left on the stack.
			if (!NativeDataLayerUtility.IsNull(stack.Peek()))
			{
				return stack.Pop();
			}
			return null;
		}

		public List<object> GetNodes()
		{
			return nodes;
		}

		public CqlEvaluationContext GetEvaluationContext()
		{
			return evaluationContext;
		}
	}
}
