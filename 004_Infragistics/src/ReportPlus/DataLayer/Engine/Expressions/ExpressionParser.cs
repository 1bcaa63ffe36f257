/*
 * Entry point for parsing expression text and querying what it references. Parse first looks in a
 * static cache shared by all callers, guarded by NativeDataLayerUtility.Lock. On a miss it
 * replaces typographic double quotes and parses with ExprNativeParser. The helper queries parse
 * the text and then walk the node list, descending only into aggregation parameter lists, to
 * collect column names or function names or to detect nested aggregation.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExpressionParser
    {
        /// <summary>
        /// Keyed by the text exactly as passed to Parse, before quote replacement; values are
        /// ExprParsedExpression instances stored as object.
        /// </summary>
        private static Dictionary<string, object> parsingCache = new Dictionary<string, object>();

        public static ExprParsedExpression Parse(string expressionText)
        {
            ExprParsedExpression cachedExpression = null;
            // Only the lookup runs inside the lock; parsing happens outside it.
            NativeDataLayerUtility.Lock(ExpressionParser.parsingCache, () =>
            {
                if (ExpressionParser.parsingCache.ContainsKey(expressionText))
                {
                    cachedExpression = (ExprParsedExpression)ExpressionParser.parsingCache[expressionText];
                }
            });

            if (cachedExpression != null)
            {
                return cachedExpression;
            }

            // Curly opening and closing double quotes become straight ones, so “abc” is parsed as
            // "abc".
            expressionText = NativeStringUtility.Replace(expressionText, "“", "\"");
            expressionText = NativeStringUtility.Replace(expressionText, "”", "\"");
            return ExprNativeParser.ParseExpression(expressionText);
        }

        /// <summary>
        /// On a parse error the handler is called and null is returned. Otherwise the result holds
        /// each column name once, in first-seen order, including names inside aggregation
        /// parameters.
        /// </summary>
        public static List<string> GetReferencedColumns(string expressionText, DataLayerErrorBlock errorHandler)
        {

            ExprParsedExpression exprParsedExpression = Parse(expressionText);
            if (exprParsedExpression.Error != null)
            {
                errorHandler(exprParsedExpression.Error);
                return null;
            }

            HashSet<object> alreadyAdded = new HashSet<object>();
            List<string> columns = new List<string>();

            AddReferencedColumns(exprParsedExpression.Nodes, columns, alreadyAdded);

            return columns;
        }

        /// <summary>
        /// Appends to the caller's lists, and a null list skips that search. Duplicates are
        /// filtered only within this call, so a name already in a list may be added again.
        /// </summary>
        public static void AddReferencedColumnsAndFunctions(string expressionText, List<string> resultColumns, List<string> resultFunctions, DataLayerErrorBlock errorHandler)
        {
            ExprParsedExpression exprParsedExpression = Parse(expressionText);
            if (exprParsedExpression.Error != null)
            {
                errorHandler(exprParsedExpression.Error);
                return;
            }
            List<object> nodes = exprParsedExpression.Nodes;

            if (resultColumns != null)
            {
                HashSet<object> alreadyAdded = new HashSet<object>();
                AddReferencedColumns(nodes, resultColumns, alreadyAdded);
            }
            if (resultFunctions != null)
            {
                HashSet<object> alreadyAdded = new HashSet<object>();
                AddReferencedFunctions(nodes, resultFunctions, alreadyAdded);
            }
        }

        /// <summary>
        /// Each aggregation parameter is its own node list, searched recursively with the same set
        /// of names already added.
        /// </summary>
        private static void AddReferencedColumns(List<object> nodes, List<string> references, HashSet<object> alreadyAdded)
        {
            for(int i = 0, count = nodes.Count; i < count; i++) {
                ExprNode node = (ExprNode)nodes[i];
                if (node is ExprColumnReferenceNode)
                {
                    String colName = ((ExprColumnReferenceNode)node).ColumnName;
                    if(!alreadyAdded.Contains(colName))
                    {
                        references.Add(colName);
                        alreadyAdded.Add(colName);
                    }
                 } else if(node is ExprAggregationFunctionNode)
                {
                    // A node matched here is not itself checked as a column reference; only its
                    // parameters are searched.
                    List<object> parameters = ((ExprAggregationFunctionNode)node).ParameterExpressions;
                    for (int j = 0, paramCount = parameters.Count; j < paramCount; j++)
                    {
                        AddReferencedColumns((List<object>)parameters[j], references, alreadyAdded);
                    }
                }
            }
        }

        private static void AddReferencedFunctions(List<object> nodes, List<string> references, HashSet<object> alreadyAdded)
        {
            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                ExprNode node = (ExprNode)nodes[i];
                if (node is ExprFunctionNode)
                {
                    String functionName = ((ExprFunctionNode)node).FunctionName;
                    if (!alreadyAdded.Contains(functionName))
                    {
                        references.Add(functionName);
                        alreadyAdded.Add(functionName);
                    }
                }
                // This is a separate if, not an else-if, so a node passing both type tests has its
                // own name recorded and its parameters searched.
                if (node is ExprAggregationFunctionNode)
                {
                    List<object> parameters = ((ExprAggregationFunctionNode)node).ParameterExpressions;
                    for (int j = 0, paramCount = parameters.Count; j < paramCount; j++)
                    {
                        AddReferencedFunctions((List<object>)parameters[j], references, alreadyAdded);
                    }
                }

            }
        }

        /// <summary>
        /// A parse error returns false instead of calling an error handler.
        /// </summary>
        public static bool HasNestedAggregation(String expressionText, List<string> nonCalculatedValuesFieldNames)
        {
            ExprParsedExpression exprParsedExpression = Parse(expressionText);
            if (exprParsedExpression.Error != null)
            {
                return false;
            }
            return HasNestedAggregation(exprParsedExpression.Nodes, nonCalculatedValuesFieldNames, 0);
        }

        /// <summary>
        /// nestedAggCount is 0 at the top level and 1 inside one aggregation's parameters, and the
        /// method returns true before going deeper. SUM(AVG([x])) is true because AVG appears at
        /// depth 1. SUM([Sales]) is true if Sales is in the list. [Sales] alone stays at depth 0
        /// and is false.
        /// </summary>
        private static bool HasNestedAggregation(List<object> nodes, List<string> nonCalculatedValuesFieldNames, int nestedAggCount)
        {
            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                ExprNode node = (ExprNode)nodes[i];
                if (node is ExprColumnReferenceNode)
                {
                    ExprColumnReferenceNode n = (ExprColumnReferenceNode)node;
                    // List.Contains uses the default string comparison, so column names must match
                    // exactly, including case.
                    if (nonCalculatedValuesFieldNames.Contains(n.ColumnName) && nestedAggCount == 1)
                    {
                        return true;
                    }
                }
                else if (node is ExprAggregationFunctionNode)
                {
                    if (nestedAggCount == 1)
                    {
                        return true;
                    }
                    
                    List<object> parameters = ((ExprAggregationFunctionNode)node).ParameterExpressions;
                    // Each parameter is expected to be a node list; the foreach casts every
                    // element to List<object>.
                    foreach (List<object> p in parameters)
                    {
                        if (HasNestedAggregation(p, nonCalculatedValuesFieldNames, nestedAggCount + 1))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
