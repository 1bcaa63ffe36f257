/*
 * Infers a function node's dashboard data type with the help of resolvers for child expressions
 * and field names; the result is nullable, so an implementation may give no answer.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query
{
  public interface IDashboardDataTypeInferable
  {
    Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType(FunctionNode node, Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> childTypeResolver, Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> fieldTypeResolver);
  }
}
