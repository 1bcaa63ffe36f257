/*
 * Evaluates a parsed expression by running its nodes in order against one shared stack and taking
 * the value left on top. The same walk with EvaluateResultType yields a result type instead of a
 * value. After a normal evaluation, the first parameter of every ExprFunctionNodePrevious found in
 * the constructor is evaluated again, with the result stored first as the runtime value _self.
 * Static helpers infer an expression's type from column types alone, check column and function
 * references beforehand, and rewrite column references in the text through
 * ColumnReferenceReplacerVisitorDelegate.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Lookupandreference;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{


	public class ExprEvaluator
	{

		private ExprEvaluationContext evaluationContext;

		/// <summary>
		/// ExprNode objects in evaluation order; each one pushes to or pops from the shared stack.
		/// </summary>
		private List<object> nodes;

		/// <summary>
		/// Collected once in the constructor and reused by every Evaluate call.
		/// </summary>
		private List<object> previousFunctionNodes;

		public ExprEvaluator(ExprEvaluationContext evalContext, List<object> nodes) {
			this.evaluationContext = evalContext;
			this.nodes = nodes;
			this.CalcPreviousNodes();
		}

		public object EvaluateResultType() {
			Stack<Object> stack = new Stack<Object>();
			for (int i = 0, len = nodes.Count; i < len; i++) {
				((ExprNode)nodes[i]).EvaluateResultType(this.evaluationContext, stack);
			}

			// An empty node list leaves the stack empty, and Stack.Peek then throws
			// InvalidOperationException.
			if (NativeDataLayerUtility.IsNull(stack.Peek()) == false) {
				return stack.Pop();
			}

			return null;
		}

		public Object Evaluate() {
			return Evaluate(true);
		}

		public Object Evaluate(bool includePreviousFunctions) {
			Stack<Object> stack = new Stack<Object>();
			for (int i = 0, len = nodes.Count; i < len; i++) {
				((ExprNode)nodes[i]).Evaluate(this.evaluationContext, stack);
			}

			// A null marker on top, as IsNull judges it, is turned into a plain null and left on
			// the stack; any other top value is popped.
			object selfResult = NativeDataLayerUtility.IsNull(stack.Peek()) == false ? stack.Pop() : null;
			if (includePreviousFunctions) {
				EvaluatePreviousNodes(selfResult);
			}
			return selfResult;
		}

		public void ResetEvaluationContextScope() {
			this.evaluationContext.ResetScope();
		}

		public List<object> GetNodes() {
			return this.nodes;
		}

		/// <summary>
		/// Returns null rather than an empty list when no aggregation node exists, so callers must
		/// check for null.
		/// </summary>
		public List<object> GetAggregationNodes() {
			List<object> result = new List<object>();
			for (int i = 0, len = nodes.Count; i < len; i++) {
				ExprNode node = (ExprNode)nodes[i];
				if (node is ExprAggregationFunctionNode) {
					result.Add(node);
				}
			}

			if (result.Count == 0) {
				return null;
			}

			return result;
		}

		public ExprEvaluationContext GetEvaluationContext() {
			return this.evaluationContext;
		}

		private void CalcPreviousNodes() {
			this.previousFunctionNodes = new List<object>();
			this.CalcPreviousNodes(this.nodes);
		}

		/// <summary>
		/// Searches only this list and the parameter lists of ExprFunctionNodePrevious nodes, each
		/// parameter being its own node list. An outer node is added before the ones nested in its
		/// parameters.
		/// </summary>
		private void CalcPreviousNodes(List<object> nodeList) {
			for (int i = 0, len = nodeList.Count; i < len; i++) {
				ExprNode node = (ExprNode)nodeList[i];
				if (node is ExprFunctionNodePrevious) {
					this.previousFunctionNodes.Add(node);
					List<object> parameters = ((ExprFunctionNodePrevious)node).ParameterExpressions;
					for (int j = 0, plen = parameters.Count; j < plen; j++) {
						this.CalcPreviousNodes((List<object>)parameters[j]);
					}
				}
			}
		}

		private void EvaluatePreviousNodes(Object selfResult) {
			// Set before the loop so those nodes can read the value just computed.
			this.evaluationContext.SetRuntimeValue("_self", selfResult);
			for (int i = 0, len = this.previousFunctionNodes.Count; i < len; i++) {
				((ExprFunctionNodePrevious)this.previousFunctionNodes[i]).EvaluateFirstParameter(this.evaluationContext);
			}
		}

		/*
		 *
		 * Static utility methods
		 *
		 */



		public static DashboardDataType GetResultType(String expressionText, Dictionary<String, Object> columnTypes, Dictionary<String, Object> globalVariablesContext) {
			// Any parse or evaluation error falls back to String instead of propagating.
			RPObjectResult res = ExprEvaluator.EvaluateExpressionResultType_Internal(expressionText, columnTypes, globalVariablesContext);
			if (res.Error != null) {
				return DashboardDataType.String;
			}

			return (DashboardDataType)res.Result;
		}

		public static DashboardDataType GetResultType(String expressionText, Dictionary<String, Object> columnTypes) {
			return GetResultType(expressionText, columnTypes, null);
		}

		private static RPObjectResult EvaluateExpressionResultType_Internal(String expressionText, Dictionary<String, Object> columnTypes, Dictionary<String, Object> globalVariablesContext) {
			ExprParsedExpression res = ExpressionParser.Parse(expressionText);

			if (res.Error != null) {
				return new RPObjectResult(res.Error);
			}

			// The provider answers types from the map and no values, so nodes infer types without
			// data.
			ExprEvaluationContext evContext = new ExprEvaluationContext(new ExprTypeEvaluationDataProvider(columnTypes));
			if (globalVariablesContext != null) {
				evContext.SetRuntimeValue(ExprEvaluationContext.GlobalVariablesKey, globalVariablesContext);
			}
			ExprEvaluator ev = new ExprEvaluator(evContext, res.Nodes);
			object t = ev.EvaluateResultType();
			// An empty result on top of the stack is also reported as String.
			if (t == null) {
				return new RPObjectResult(DashboardDataType.String);
			}
			return new RPObjectResult((DashboardDataType)t);
		}

		/// <summary>
		/// Checks references before type inference. Each referenced column must match a field name
		/// exactly. When availableFunctions is non-empty, each referenced function, upper-cased,
		/// must be in it. The first failure is returned as an error. Example: with only the field
		/// Sales, a reference to Cost returns "Referenced column [Cost] not found."
		/// </summary>
		public static RPObjectResult EvaluateExpressionResultType(String expression, CPList fieldList, CPList globalVariablesList, List<string> availableFunctions) {
			Dictionary<String, Object> globalVariablesContext = new Dictionary<String, Object>();
			for (int i = 0; i < globalVariablesList.Count; i++) {
				GlobalVariable gv = (GlobalVariable)globalVariablesList[i];
				// A later variable with the same name overwrites the earlier one; the same holds
				// for field names below.
				globalVariablesContext[gv.Name] = gv.Value;
			}
			Dictionary<String, Object> fieldsContext = new Dictionary<String, Object>();
			for (int i = 0; i < fieldList.Count; i++) {
				Field field = (Field)fieldList[i];
				fieldsContext[field.FieldName] = field.FieldType;
			}
			List<String> references = new List<String>();
			List<String> functionRefs = new List<String>();
			// Errors from this scan are ignored here; a broken expression is reported by the parse
			// in the final call.
			ExpressionParser.AddReferencedColumnsAndFunctions(expression, references, functionRefs, delegate (ReportPlusError error) { });

			if (references.Count > 0) {
				for (int i = 0; i < references.Count; i++) {
					String cName = references[i];
					if (!fieldsContext.ContainsKey(cName)) {
						return new RPObjectResult(new ReportPlusError("Referenced column [" + cName + "] not found."));
					}
				}
			}

			if ((functionRefs.Count > 0) && (availableFunctions != null) && (availableFunctions.Count > 0)) {
				for (int i = 0; i < functionRefs.Count; i++) {
					String fName = functionRefs[i];
					if (EngineUtility.StringListContains(availableFunctions, fName.ToUpperInvariant()) == false) {
						return new RPObjectResult(new ReportPlusError("Function not available: " + fName));
					}
				}
			}

			return ExprEvaluator.EvaluateExpressionResultType_Internal(expression, fieldsContext, globalVariablesContext);
		}

		/*
		 *
		 * String reference replace
		 *
		 */

		public static String ReplaceFieldLabels(String expression, CPList fields, bool toName) {
			CPDictionary replacements = DashboardModelUtils.BuildFieldLabel2NameMapping(fields, toName);
			return ExprEvaluator.ReplaceReferences(expression, replacements);
		}

		public static String ReplaceReferences(String expression, CPDictionary replacements) {
			// An empty map skips parsing and returns the text unchanged.
			if (replacements.Count == 0) {
				return expression;
			}

			ColumnReferenceReplacerVisitorDelegate visitor = new ColumnReferenceReplacerVisitorDelegate(expression, replacements);

			// If the walk fails, the original text is returned rather than a partly rewritten one.
			if (!ExprNativeParser.VisitParsedExpression(expression, visitor))
			{
				return expression;
			}

			return visitor.Finish();
		}

		public static String ReplaceReference(String expression, String oldRef, String newRef) {
			CPDictionary replacements = new CPDictionary();
			replacements[oldRef] = newRef;
			return ExprEvaluator.ReplaceReferences(expression, replacements);
		}
	}
}
