/*
 * Rewrites a query node, given its parent path and a type inference helper, and returns a
 * BaseTableNode.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using System.Collections.Generic;

namespace Infragistics.Reveal.Engine
{
  internal interface IQueryRewriter
  {
    BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper);
  }
}
