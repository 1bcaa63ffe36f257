/*
 * Turns a function node into SQL text, using its argument strings, the argument nodes, and a
 * callback that infers a node's data type.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Utils;

namespace Infragistics.Reveal.Core.Sql
{
  public interface ISqlExpressionGenerator
  {
    String GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> inferNodeType);
  }
}
