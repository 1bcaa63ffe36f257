using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;


namespace Infragistics.Reveal.Providers.SQLite
{
    /// <summary>
    /// An expression generator for the DATE_FORMAT function.
    /// This function is quite useful, but it only exists in MySql,
    /// so it has to be explicitly re-implemented for SQLite.
    /// </summary>
    class FormatDateExpressionGenerator : ISqlExpressionGenerator
    {

        /// <summary>
        /// Generates a SQL expression for the function represented by the specified <see cref="FunctionNode"/>.
        /// </summary>
        /// <param name="node">The function node.</param>
        /// <param name="arguments">List of expressions representing the arguments for the function.</param>
        /// <param name="argumentsNodes">List of the expression nodes for the function arguments.</param>
        /// <param name="inferNodeType">Delegate function for inferring the type of an expression node</param>
        /// <returns>A string representing the SQL expression that calculates the function for the given arguments or null if the function cannot be calculated with the given expressions.</returns>
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
			// Both the column and the format argument are needed; returning null means the
			// function cannot be expressed in SQL here.
			if (arguments.Count < 2)
				return null;

			ExpressionNode columnNode = argumentsNodes[0];
			ExpressionNode formatNode = argumentsNodes[1];
			// The format must be a literal known at generation time because it is rewritten into
			// strftime codes below.
			if (!(formatNode is ConstantNode))
				return null;

			string format = (string)((ConstantNode)formatNode).Value;
			
			// Only yyyy, MM and dd are mapped; other characters pass through unchanged as literal
			// text. Example: "dd/MM/yyyy" becomes "%d/%m/%Y".
			format = format.Replace("yyyy", "%Y").Replace("MM", "%m").Replace("dd", "%d");
			// Doubling single quotes keeps the format a single SQL string literal once wrapped in
			// quotes below.
			format = format.Replace("'", "''");
			
			StringBuilder result = new StringBuilder();
            result.Append("STRFTIME('");
            result.Append(format);
            result.Append("', ");
            result.Append(arguments[0]);
			// The 'unixepoch' modifier makes SQLite read the column value as seconds since 1970.
			result.Append(", 'unixepoch')");
            return result.ToString();
        }
        
    }
}
