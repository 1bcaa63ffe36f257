using Infragistics.Reveal.Core.Query;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core
{
  // This interface is a helper intended to be "reusable" by
  // the provide(s) and can be implemented either by the provider(s) or
  // other pieces of logic supposed to be shared by providers (like the
  // Metadata Browser, for example)
  //
  public interface IQueryLoader
  {
    /// <summary>
    /// Runs a query given as a tree of nodes instead of text; the provider turns it into its own
    /// query form.
    /// </summary>
    TaskHandle RunDataQuery(
      IServiceLocator serviceLocator,
      BaseDataSource ds,
      BaseDataSourceItem dsItem,
      BaseTableNode query,
      IDataLoader loader,
      List<Field> allFields,
      DataLayerSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
