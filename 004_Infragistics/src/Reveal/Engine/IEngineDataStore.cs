/*
 * Declares a data store that creates loaders by identifier, finds a stored dataset by identifier,
 * and runs a query over a dataset. The find and query steps return their results through
 * callbacks, not as return values.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core.Query;

namespace Infragistics.Reveal.Engine
{
  public interface IEngineDataStore
  {
    IDataLoader CreateLoader(
      string identifier,
      IDataLayerUserContext userContext);

    void FindEntry(
      string identifier,
      System.DateTime? notOlderThan,
      RequestExecutionInformation executionInfo,
      System.Action<IDbDataset> handler,
      DataLayerErrorBlock errorHandler);

    /// <summary>
    /// Takes an IDbDataset such as the one FindEntry passes to its handler.
    /// </summary>
    TaskHandle RunDataQuery(
      IDbDataset dbDataset,
      BaseTableNode query,
      IDataLoader loader,
      System.Collections.Generic.List<Field> allFields,
      IDataLayerRequestContext requestContext,
      DataLayerSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
