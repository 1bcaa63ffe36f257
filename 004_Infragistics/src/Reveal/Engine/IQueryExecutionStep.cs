/*
 * One step in a chain of query execution steps. Run receives the StepsChainRunner along with the
 * query, the data source and item, the loader, the fields and the callbacks.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Utils;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.Reveal.Engine
{
  internal interface IQueryExecutionStep
  {
    void Run(
      StepsChainRunner chain,
      IServiceLocator serviceLocator,
      BaseTableNode query,
      BaseDataSource dataSource,
      BaseDataSourceItem dataSourceItem,
      IDataLoader dataLoader,
      List<Field> allFields,
      DataLayerSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
