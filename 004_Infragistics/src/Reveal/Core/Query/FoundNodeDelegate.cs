/*
 * Callback that receives a query node and the list of objects on its path.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core.Db;

namespace Infragistics.Reveal.Core.Query
{
  public delegate bool FoundNode(List<Object> path, QueryNode node);
}
