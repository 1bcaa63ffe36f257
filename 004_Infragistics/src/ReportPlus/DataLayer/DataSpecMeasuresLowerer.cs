/*
 * Rewrites a summarized tabular data spec so that value fields naming data-model measures become
 * plain value fields, whose expressions refer to other summarization columns. Each measure's
 * expression is parsed and evaluated into expression nodes, then converted to dataset query nodes
 * and pushed on a stack. The Visit methods turn these back into a bracketed expression string,
 * popping operands as they recurse. While visiting, aggregation calls over expressions add
 * calculated fields, and aggregation calls and measure references add hidden value fields, all to
 * the copied spec. Every failure goes to the error block and makes the entry point return null.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Reveal.Sdk.Data;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer
{
	//class DataSpecMeasuresLowerer
	internal class DataSpecMeasuresLowerer
	{
		/// <summary>
		/// Passed into the expression evaluation context used when a measure's expression is
		/// evaluated.
		/// </summary>
		private readonly IDataLayerContext _context;

		/// <summary>
		/// The input spec, handed back as is when no value field turned out to be a measure.
		/// </summary>
		private readonly TabularDataSpec _tds;

		/// <summary>
		/// Measures are looked up by exact name, both for top-level value fields and for field
		/// references inside measure expressions.
		/// </summary>
		private readonly System.Collections.Generic.List<RVDataModelMeasure> _measures;

		/// <summary>
		/// Receives every change: value fields are replaced in place, and hidden value fields and
		/// calculated fields are appended.
		/// </summary>
		private readonly TabularDataSpec _outputTDS;

		/// <summary>
		/// Suffix for generated field names. It only grows within one lowering run, so two lowered
		/// aggregation parameters become _ig_xpr2_0 and _ig_xpr2_1.
		/// </summary>
		private int counter;

		/// <summary>
		/// Returns the input untouched when there are no measures or the spec isn't summarized,
		/// since only summarization value fields can name a measure. Otherwise it returns the
		/// lowered copy, the input, or null after an error was reported.
		/// </summary>
		internal static TabularDataSpec LowerMeasures(IDataLayerContext context, TabularDataSpec tds, System.Collections.Generic.List<RVDataModelMeasure> measures, DataLayerErrorBlock errorHandler)
		{
			if (measures.Count == 0)
			{
				return tds;
			}
			if (!DashboardModelUtils.IsSummarized(tds.SummarizationSpec))
			{
				return tds;
			}
			return (new Infragistics.ReportPlus.DataLayer.DataSpecMeasuresLowerer(context, tds, measures)).LowerMeasures(errorHandler);
		}

		private DataSpecMeasuresLowerer(IDataLayerContext context, TabularDataSpec tds, System.Collections.Generic.List<RVDataModelMeasure> measures)
		{
			_context = context;
			_tds = tds;
			_measures = measures;
			// All edits below go through _outputTDS, not _tds.
			_outputTDS = new TabularDataSpec(_tds);
		}

		private TabularDataSpec LowerMeasures(DataLayerErrorBlock errorHandler)
		{
			bool measureWasLowered = false;
			SummarizationSpec summarizationSpec = _outputTDS.SummarizationSpec;
			// Count is read on every pass, so value fields appended while lowering are visited
			// too. A measure referenced inside another measure's expression is appended with
			// IsDataModelMeasure set, and it gets lowered later in this same loop.
			for (int i = 0; i < summarizationSpec.Values.Count; i++)
			{
				SummarizationValueField valueField = summarizationSpec.Values[i];
				if (valueField.IsDataModelMeasure)
				{
					// A value field marked as a measure whose name matches no supplied measure
					// stops the whole run.
					RVDataModelMeasure measure = _measures.FirstOrDefault((RVDataModelMeasure m) => m.Name == valueField.FieldName);
					if (measure == null)
					{
						errorHandler.Invoke(new ReportPlusError(ReportPlusErrorCode.Other, "The DataModel measure '" + valueField.FieldName + "' could not be resolved.", null));
						return null;
					}
					if (!LowerMeasure(valueField, measure.Expression, errorHandler))
					{
						return null;
					}
					measureWasLowered = true;
				}
			}
			// If nothing was lowered, the copy is dropped and the original spec is returned.
			if (!measureWasLowered)
			{
				return _tds;
			}
			return _outputTDS;
		}

		private bool LowerMeasure(SummarizationValueField valueField, string aggExpr, DataLayerErrorBlock errorHandler)
		{
			// A parse error is forwarded unchanged and the measure fails.
			ExprParsedExpression parsedNode = ExpressionParser.Parse(aggExpr);
			if (parsedNode.Error != null)
			{
				errorHandler.Invoke(parsedNode.Error);
				return false;
			}
			ExprEvaluationContext context = new ExprEvaluationContext(null, _context);
			ExprEvaluator evaluator = new ExprEvaluator(context, parsedNode.Nodes);
			System.Collections.Generic.List<object> nodes = evaluator.GetNodes();
			// A null result means some node was unsupported; its error has already been reported.
			System.Collections.Generic.List<object> queryNodes = GetDatasetQueryNodes(context, nodes, errorHandler);
			if (queryNodes == null)
			{
				return false;
			}
			System.Collections.Generic.Stack<object> stack = new System.Collections.Generic.Stack<object>();
			int numNodes = queryNodes.Count;
			if (numNodes == 0)
			{
				errorHandler.Invoke(new ReportPlusError("Empty Dataset Query"));
				return false;
			}
			// Nodes are pushed in list order, so the last one, the expression's root, is popped
			// first, and Visit pops its operands from beneath it.
			for (int i = 0; i < numNodes; i++)
			{
				stack.Push(queryNodes[i]);
			}
			DatasetQueryNode node = (DatasetQueryNode)stack.Pop();
			string expr = Visit(node, stack, errorHandler);
			if (expr == null)
			{
				return false;
			}
			// The replacement starts from a copy of the original field and takes the rewritten
			// expression. It is set to Auto aggregation and is no longer marked as a measure, so
			// the loop in LowerMeasures won't lower it again.
			SummarizationValueField loweredValueField = new SummarizationValueField(valueField);
			loweredValueField.Expression = expr;
			loweredValueField.AggregationType = DashboardAggregationType.Auto;
			loweredValueField.IsDataModelMeasure = false;
			System.Collections.Generic.List<SummarizationValueField> valueFields = _outputTDS.SummarizationSpec.Values;
			// Replacing at the same index keeps the value column order; hidden fields appended
			// during visiting stay after it.
			int index = valueFields.IndexOf(valueField);
			valueFields.RemoveAt(index);
			valueFields.Insert(index, loweredValueField);
			return true;
		}

		/// <summary>
		/// Flattens expression nodes into dataset query nodes. For a node with parameter
		/// expressions, each parameter's nodes are added first, last parameter first, and then the
		/// node adds its own entries through EvaluateDatasetQueryNode. A node that can't do so
		/// reports its description as not supported, and null is returned; a null from a nested
		/// call is passed straight up.
		/// </summary>
		private static System.Collections.Generic.List<object> GetDatasetQueryNodes(ExprEvaluationContext context, System.Collections.Generic.List<object> nodes, DataLayerErrorBlock errorHandler)
		{
			int numNodes = nodes.Count;
			System.Collections.Generic.List<object> queryNodes = new System.Collections.Generic.List<object>();
			for (int i = 0; i < numNodes; i++)
			{
				ExprNode node = (ExprNode)nodes[i];
				IExprNodeWithParameterExpressions nodeWithParamExprs = node as IExprNodeWithParameterExpressions;
				if (nodeWithParamExprs != null)
				{
					for (int j = nodeWithParamExprs.ParameterExpressions.Count - 1; j >= 0; j--)
					{
						System.Collections.Generic.List<object> parameterExpression = (System.Collections.Generic.List<object>)nodeWithParamExprs.ParameterExpressions[j];
						System.Collections.Generic.List<object> list = GetDatasetQueryNodes(context, parameterExpression, errorHandler);
						if (list == null)
						{
							return null;
						}
						queryNodes.AddRange(list);
					}
				}
				if (!node.EvaluateDatasetQueryNode(context, queryNodes))
				{
					errorHandler.Invoke(new ReportPlusError(node.GetNodeDescription() + " not supported in aggregations"));
					return null;
				}
			}
			return queryNodes;
		}

		/// <summary>
		/// Dispatches on the node's runtime type. Every visitor returns null after reporting an
		/// error, so callers can stop at once.
		/// </summary>
		private string Visit(DatasetQueryNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			if (node is DatasetQueryBinaryOperationNode)
			{
				return VisitBinaryOperation((DatasetQueryBinaryOperationNode)node, stack, errorHandler);
			}
			if (node is DatasetQueryFieldReferenceNode)
			{
				return VisitFieldReference((DatasetQueryFieldReferenceNode)node, stack, errorHandler);
			}
			if (node is DatasetQueryAggregationNode)
			{
				return VisitAggregation((DatasetQueryAggregationNode)node, stack, errorHandler);
			}
			if (node is DatasetQueryConstantNode)
			{
				return VisitConstant((DatasetQueryConstantNode)node, stack, errorHandler);
			}
			if (node is DatasetQueryUnaryOperationNode)
			{
				return VisitUnaryOperation((DatasetQueryUnaryOperationNode)node, stack, errorHandler);
			}
			if (node is DatasetQueryFunctionNode)
			{
				return VisitFunction((DatasetQueryFunctionNode)node, stack, errorHandler);
			}
			errorHandler.Invoke(new ReportPlusError("Dataset query node not supported"));
			return null;
		}

		/// <summary>
		/// The operand popped first is placed on the right. With X, Y, + on the stack (+ on top),
		/// Visit has popped +, then Y becomes firstExpr and X becomes secondExpr, giving "X + Y".
		/// No parentheses are added around the result.
		/// </summary>
		private string VisitBinaryOperation(DatasetQueryBinaryOperationNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			DatasetQueryNode first = (DatasetQueryNode)stack.Pop();
			string firstExpr = Visit(first, stack, errorHandler);
			if (firstExpr == null)
			{
				return null;
			}
			DatasetQueryNode second = (DatasetQueryNode)stack.Pop();
			string secondExpr = Visit(second, stack, errorHandler);
			if (secondExpr == null)
			{
				return null;
			}
			return secondExpr + " " + node.Operation + " " + firstExpr;
		}

		private string VisitFunction(DatasetQueryFunctionNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			// Uppercasing first lets aggregation names be recognised whatever their case.
			string functionName = node.FunctionName.ToUpperInvariant();
			if (ExprFunctionFactory.IsAggregationFunction(functionName))
			{
				string field;
				// An aggregation consumes one parameter node; a plain field reference is
				// aggregated directly under its own name.
				DatasetQueryNode paramNode = (DatasetQueryNode)stack.Pop();
				DatasetQueryFieldReferenceNode fieldReferenceParamNode = paramNode as DatasetQueryFieldReferenceNode;
				if (fieldReferenceParamNode != null)
				{
					field = fieldReferenceParamNode.FieldName;
				}
				else
				{
					// expressions in aggregation function parameters must be lowered
					string paramExpr = Visit(paramNode, stack, errorHandler);
					if (paramExpr == null)
					{
						return null;
					}
					// For a parameter that isn't a field, e.g. SUM([A] * [B]), a calculated Number
					// field _ig_xpr2_N holding "[A] * [B]" is added to the spec, and the
					// aggregation is applied to that field instead.
					field = "_ig_xpr2_" + counter;
					counter++;
					Field lowerField = new Field(field, DashboardDataType.Number);
					lowerField.IsCalculated = true;
					lowerField.Expression = paramExpr;
					_outputTDS.Fields.Add(lowerField);
				}
				// The aggregation becomes a hidden value field so the summarization computes it,
				// and the returned text refers to its column by label.
				SummarizationValueField valueField = new SummarizationValueField();
				valueField.FieldName = field;
				valueField.AggregationType = ExprAggregationFunctionNode.GetAggregation(functionName.ToLowerInvariant());
				valueField.IsHidden = true;
				_outputTDS.SummarizationSpec.Values.Add(valueField);
				// manually construct the field name to match 'Field(Function)' pattern
				return "[" + DashboardModelUtils.GetAggregationLabel(field, valueField.AggregationType) + "]";
			}
			else
			{
				// other functions become function calls in SQL, i.e. ABS(Value1) / ABS(Value2)  ==>  ABS(Value1) / ABS(Value2)
				return VisitFunctionWithName(node, stack, functionName, errorHandler);
			}
		}

		/// <summary>
		/// Wraps the parameters as NAME(p, q).
		/// </summary>
		private string VisitFunctionWithName(DatasetQueryFunctionNode node, System.Collections.Generic.Stack<object> stack, string sqlFunction, DataLayerErrorBlock errorHandler)
		{
			return VisitFunction(node, stack, sqlFunction + "(", ", ", ")", errorHandler);
		}

		/// <summary>
		/// Parameters are emitted in reverse of the order ProcessParameters popped them, joined by
		/// the separator, with none after the last one.
		/// </summary>
		private string VisitFunction(DatasetQueryFunctionNode node, System.Collections.Generic.Stack<object> stack, string prefix, string separator, string suffix, DataLayerErrorBlock errorHandler)
		{
			System.Collections.Generic.List<string> parameterExpressions = ProcessParameters(node, stack, errorHandler);
			if (parameterExpressions == null)
			{
				return null;
			}
			int numParamExprs = parameterExpressions.Count;
			StringBuilder sb = new StringBuilder();
			sb.Append(prefix);
			for (int i = numParamExprs - 1; i >= 0; i--)
			{
				string parameterExpression = parameterExpressions[i];
				sb.Append(parameterExpression);
				if (i > 0)
				{
					sb.Append(separator);
				}
			}
			sb.Append(suffix);
			return NativeDataLayerUtility.GetStringFromBuilder(sb);
		}

		/// <summary>
		/// Pops and visits exactly ParameterCount nodes, keeping them in pop order. The first
		/// failing parameter makes the result null.
		/// </summary>
		private System.Collections.Generic.List<string> ProcessParameters(DatasetQueryFunctionNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			int numParameters = node.ParameterCount;
			System.Collections.Generic.List<string> parameterExpressions = new System.Collections.Generic.List<string>();
			for (int i = 0; i < numParameters; i++)
			{
				DatasetQueryNode parameterNode = (DatasetQueryNode)stack.Pop();
				string parameterExpr = Visit(parameterNode, stack, errorHandler);
				if (parameterExpr == null)
				{
					return null;
				}
				parameterExpressions.Add(parameterExpr);
			}
			return parameterExpressions;
		}

		private string VisitFieldReference(DatasetQueryFieldReferenceNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			// A reference to a measure name also registers a hidden value field for that measure,
			// marked as a measure so LowerMeasures lowers it later. Either way the field is
			// emitted as [Name].
			RVDataModelMeasure measure = _measures.FirstOrDefault((RVDataModelMeasure m) => m.Name == node.FieldName);
			if (measure != null)
			{
				// in case not already added by an aggregation
				if (_outputTDS.SummarizationSpec.ValueField(node.FieldName) == null)
				{
					SummarizationValueField measureValueField = new SummarizationValueField();
					measureValueField.FieldName = node.FieldName;
					measureValueField.IsCalculated = true;
					measureValueField.IsDataModelMeasure = true;
					measureValueField.IsHidden = true;
					_outputTDS.SummarizationSpec.Values.Add(measureValueField);
				}
			}
			return "[" + node.FieldName + "]";
		}

		/// <summary>
		/// Emits Function(param) from the single popped parameter node.
		/// </summary>
		private string VisitAggregation(DatasetQueryAggregationNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			DatasetQueryNode paramNode = (DatasetQueryNode)stack.Pop();
			return node.Function + "(" + Visit(paramNode, stack, errorHandler) + ")";
		}

		/// <summary>
		/// Wraps the operator and its operand in parentheses, e.g. "-" over [A] gives (-[A]).
		/// </summary>
		private string VisitUnaryOperation(DatasetQueryUnaryOperationNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			DatasetQueryNode first = (DatasetQueryNode)stack.Pop();
			return "(" + node.Operation + Visit(first, stack, errorHandler) + ")";
		}

		/// <summary>
		/// Quotes a string literal and doubles any embedded single quotes, so it's becomes 'it''s'.
		/// </summary>
		private string VisitConstantString(string s)
		{
			return "'" + NativeStringUtility.Replace(s, "'", "''") + "'";
		}

		/// <summary>
		/// Maps constants to literal text: null becomes NULL, strings are quoted, dates are
		/// formatted and quoted, doubles use the node's StringValue, and anything else goes through
		/// ToString.
		/// </summary>
		private string VisitConstant(DatasetQueryConstantNode node, System.Collections.Generic.Stack<object> stack, DataLayerErrorBlock errorHandler)
		{
			object val = node.Value;
			if (val == null)
			{
				return "NULL";
			}
			if (val is string)
			{
				return VisitConstantString((string)val);
			}
			if (val is System.DateTime)
			{
				return "'" + NativeDataLayerUtility.FormatDate((System.DateTime)val) + "'";
			}
			if (val is double)
			{
				return node.StringValue;
			}
			return val.ToString();
		}
	}
}
