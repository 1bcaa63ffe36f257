/*
 * Computes one aggregation call inside an expression, such as sum, average, min, max, variance,
 * standard deviation, count and their conditional if forms, either by scanning rows or by turning
 * it into a dataset query. ParameterExpressions holds node lists: for a conditional call index 0
 * is the condition and index 1 the value expression, otherwise index 0 is the value, and count
 * functions read no value list. Evaluate first reuses a result stored under the variable name in
 * the evaluation context, and stores its own result there after scanning the iterator.
 * GetDatasetQuery instead inlines calculated fields and translates the node lists.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation {
	
	public class ExprAggregationFunctionNode : ExprFunctionNode, IExprNodeWithParameterExpressions {
		
		public List<object> ParameterExpressions { get; set; }
		public bool IsConditional { get; set; }
		/// <summary>
		/// Key under which the result is read from and written to the evaluation context's runtime
		/// values.
		/// </summary>
		readonly string variableName;

		public ExprAggregationFunctionNode(string variableName) {
			this.variableName = variableName;
		}

		/// <summary>
		/// Counts need only the condition when conditional and accept extra parameters, while other
		/// functions need an exact count; for example sumif needs exactly 2, countif at least 1 and
		/// count at least 0.
		/// </summary>
		public bool HasRequiredParameters() {
			bool isCountOrCountIf = IsCountOrCountIf();

			int requiredParameters = !isCountOrCountIf ? 1 : 0;
			if (IsConditional)
				requiredParameters++;

			if (isCountOrCountIf)
				return ParameterCount >= requiredParameters;
			else
				return ParameterCount == requiredParameters;
		}

		/// <summary>
		/// Case-insensitive; count and countif have no value expression to evaluate.
		/// </summary>
		bool IsCountOrCountIf() {
			string functionName = FunctionName.ToLowerInvariant();
			return functionName == "count" || functionName == "countif";
		}

		public string GetVariableName() {
			return variableName;
		}

		/// <summary>
		/// The result type is Number for every function, whatever the row values are.
		/// </summary>
		public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack) {
			stack.Push(DashboardDataType.Number);
		}

		public override void Evaluate(ExprEvaluationContext context, Stack<object> stack) {
            var function = FunctionName.ToLowerInvariant();

			// A value already stored under the variable name wins, so repeated evaluation in one
			// context skips the scan; this check runs before the CountDistinct rejection, so a
			// stored distinct count is still returned.
			var precomputedValue = context.GetRuntimeValue(variableName);
			if (precomputedValue != null) {
				stack.Push(precomputedValue);
				return;
			}

			if(function == "countdistinct")
				throw new Exception("CountDistinct not implemented in expr. evaluator.");

			var iterator = context.GetIterator();

			bool isCountOrCountIf = IsCountOrCountIf();

			// Both evaluators are built over the same iterator that the loop below advances.
			List<object> aggregationExpressionNodes = !isCountOrCountIf ? (List<object>)ParameterExpressions[IsConditional ? 1 : 0] : null;
			ExprEvaluator aggregationExpressionEvaluator = !isCountOrCountIf ? new ExprEvaluator(iterator, aggregationExpressionNodes) : null;

			List<object> conditionExpressionNodes = IsConditional ? (List<object>)ParameterExpressions[0] : null;
			ExprEvaluator conditionExpressionEvaluator = IsConditional ? new ExprEvaluator(iterator, conditionExpressionNodes) : null;

			var aggregation = GetAggregation(function);

			int rowsAggregated = 0;
			double sum = 0;
			double varSum = 0;
			bool first = true;

            // Rows whose condition is false are skipped entirely; first stays true until a row
            // contributes, so empty or fully filtered input yields null.
            while (iterator.MoveNext()) {
                var include =
               	 conditionExpressionEvaluator == null
                 || NativeDataLayerUtility.ToBoolean(conditionExpressionEvaluator.Evaluate());

                if(!include)
                    continue;

                // Row counting never evaluates a value expression, so counts do not depend on
                // whether values are numeric.
                if (aggregation == DashboardAggregationType.CountRows) {
                    if (first)
                    {
                        first = false;
                    }
                    rowsAggregated++;
                    continue;
                }



                var val = NativeDataLayerUtility.ToDouble(aggregationExpressionEvaluator.Evaluate());

                // NaN values are ignored by every other aggregation and do not clear first.
                if (double.IsNaN(val))
                    continue;

                switch (aggregation)
                {
                    // Keeps the running mean in sum and the sum of squared deviations in varSum;
                    // for example values 2 and 4 give a mean of 2 then 3 and a varSum of 0 then 2,
                    // so the variance is 2/(2-1)=2 and the stdev is √2.
                    case DashboardAggregationType.StDev:
                    case DashboardAggregationType.Variance:
                        rowsAggregated++;
                        var oldAvg = sum;
                        sum += (val - sum) / rowsAggregated;
                        varSum += (val - oldAvg) * (val - sum);
                        break;
                    case DashboardAggregationType.Avg:
                        rowsAggregated++;
                        sum += val;
                        break;
                    // The first contributing value seeds the running minimum or maximum.
                    case DashboardAggregationType.Min:
                        if (first) {
                            sum = val;
                        } else {
	                        if (val < sum)
	                            sum = val;
                        }
                        break;
                    case DashboardAggregationType.Max:
                        if (first)
                        {
                            sum = val;
                        }
                        else {
	                        if (val > sum)
	                            sum = val;
                        }
                        break;

                    // Sum, and any type not listed above, simply adds the value.
                    default:
                        sum += val;
                        break;
                }

                if (first)
                {
                    first = false;
                }
            }

			

			object result;

			// No contributing row gives null, which WrapNull converts before pushing while the raw
			// null is what gets stored.
			if(first) {
				result = null;
			} else {
				switch(aggregation) {
					case DashboardAggregationType.StDev:
					case DashboardAggregationType.Variance:
						bool stdev = aggregation == DashboardAggregationType.StDev;
						// Sample variance divides by n-1; with a single value it is NaN, and stdev
						// then stays NaN rather than taking a root.
						var variance = rowsAggregated > 1 ? varSum / (rowsAggregated - 1) : Double.NaN;
						if(stdev && rowsAggregated > 1)
							result = Math.Sqrt(variance);
						else
							result = variance;
						break;

					case DashboardAggregationType.Avg:
						result = rowsAggregated == 0 ? 0 : sum/ rowsAggregated;
						break;

					case DashboardAggregationType.Min:
					case DashboardAggregationType.Max:
						if(first)
							result = Double.NaN;
						else
							result = sum;
						break;

					case DashboardAggregationType.CountRows:
						result = rowsAggregated;
						break;
					default:
						result = sum;
						break;
				}
			}

			stack.Push(NativeDataLayerUtility.WrapNull(result));
			context.SetRuntimeValue(variableName, result);
		}

		/// <summary>
		/// Returns null after reporting through errorHandler when any node cannot be translated.
		/// For counts the value list stays null and only the condition is translated; otherwise an
		/// aggregation node is appended after the translated value nodes. The query always outputs
		/// one Number field named result.
		/// </summary>
		public DatasetQuery GetDatasetQuery(ExprEvaluationContext context, CPDictionary calcFields, DataLayerErrorBlock errorHandler) {
			bool isCountOrCountIf = IsCountOrCountIf();

			List<object> aggregationExpressionNodes = !isCountOrCountIf ? (List<object>)ParameterExpressions[IsConditional ? 1 : 0] : null;
			List<object> conditionExpressionNodes = IsConditional ? (List<object>)ParameterExpressions[0] : null;

			List<object> dataset;
			if(aggregationExpressionNodes != null) {
				dataset = GetDatasetQueryNodes(context, ReplaceCalculatedFieldReferences(aggregationExpressionNodes, calcFields), errorHandler);
				if(dataset == null)
					return null;
				var node = new DatasetQueryAggregationNode(GetAggregationFunctionName(FunctionName.ToLowerInvariant()));
				dataset.Add(node);
			} else {
				dataset = null;
			}

			List<object> condition;
			if (conditionExpressionNodes != null) {
				condition = GetDatasetQueryNodes(context, ReplaceCalculatedFieldReferences(conditionExpressionNodes, calcFields), errorHandler);
				if (condition == null)
					return null;
			} else {
				condition = null;
			}

			var outputFields = new List<DatasetField>();
			var field = new DatasetField("result", DashboardDataType.Number);
			outputFields.Add(field);

            return new DatasetQuery(dataset, condition, outputFields);
		}

		/// <summary>
		/// Expects the lowercase name; unrecognised names fall back to SUM through GetAggregation.
		/// </summary>
		static string GetAggregationFunctionName(string function) {
			switch(GetAggregation(function)) {
				case DashboardAggregationType.Avg: return "AVG";
				case DashboardAggregationType.CountRows: return "COUNT";
				case DashboardAggregationType.CountDistinct: return "COUNTDISTINCT";
				case DashboardAggregationType.Max: return "MAX";
				case DashboardAggregationType.Min: return "MIN";
				case DashboardAggregationType.StDev: return "STDEV";
				case DashboardAggregationType.Sum: return "SUM";
				case DashboardAggregationType.Variance: return "VARIANCE";
				default: return "SUM";
			}
		}

		/// <summary>
		/// Builds a new list in which each column reference naming a calculated field is replaced
		/// by that field's nodes, expanded recursively so calculated fields they mention are
		/// inlined too; other nodes are copied unchanged and the input list is left as it is.
		/// </summary>
		public static List<object> ReplaceCalculatedFieldReferences(List<object> nodes, CPDictionary calcFields) {
			List<object> outputNodes = new List<object>();
			int count = nodes.Count;
			for(int i = 0; i < count; i++) {
				ExprNode node = (ExprNode)nodes[i];
				if(node is ExprColumnReferenceNode) {
					var fieldName = ((ExprColumnReferenceNode)node).ColumnName;
					if(calcFields.ContainsKey(fieldName)) {
						var calcFieldNodes = (List<object>)calcFields[fieldName];
						calcFieldNodes = ReplaceCalculatedFieldReferences(calcFieldNodes, calcFields);
						var calcFieldNodesCount = calcFieldNodes.Count;
						for (int j = 0; j < calcFieldNodesCount; j++) {
							outputNodes.Add(calcFieldNodes[j]);
						}
						continue;
					}
				}
				outputNodes.Add(node);
			}
			return outputNodes;
		}

		/// <summary>
		/// Stops at the first node that is a nested aggregation or that EvaluateDatasetQueryNode
		/// cannot translate, reports it through errorHandler and returns null; otherwise each node
		/// appends its query form to queryNodes.
		/// </summary>
		public static List<object> GetDatasetQueryNodes(ExprEvaluationContext context, List<object> nodes, DataLayerErrorBlock errorHandler) {
			int count = nodes.Count;
			var queryNodes = new List<object>();
			for(int i = 0; i < count; i++) {
				ExprNode node = (ExprNode)nodes[i];
				if(node is ExprAggregationFunctionNode) {
					errorHandler(new ReportPlusError("Nested aggregations not supported"));
					return null;
				}
				if(!node.EvaluateDatasetQueryNode(context, queryNodes)) {
					errorHandler(new ReportPlusError(node.GetNodeDescription() + " not supported in aggregations"));
					return null;
				}
			}
			return queryNodes;
		}

		/// <summary>
		/// Expects a lowercase name, as every caller here passes; unknown names, including ones
		/// differing only by case, map to Sum. For example averageif gives Avg and median gives
		/// Sum.
		/// </summary>
		public static DashboardAggregationType GetAggregation(string function) {
			if(function == "count" || function == "countif")
				return DashboardAggregationType.CountRows;
			else if(function == "countdistinct")
				return DashboardAggregationType.CountDistinct;
			else if(function == "sum" || function == "sumif")
				return DashboardAggregationType.Sum;
			else if(function == "var" || function == "varif")
				return DashboardAggregationType.Variance;
			else if(function == "stdev" || function == "stdevif")
				return DashboardAggregationType.StDev;
			else if(function == "average" || function == "avg" || function == "averageif" || function == "avgif")
				return DashboardAggregationType.Avg;
			else if(function == "min" || function == "minif")
				return DashboardAggregationType.Min;
			else if(function == "max" || function == "maxif")
				return DashboardAggregationType.Max;
			else
				return DashboardAggregationType.Sum;
		}

	}
}
