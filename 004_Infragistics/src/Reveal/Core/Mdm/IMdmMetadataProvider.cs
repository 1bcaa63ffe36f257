/*
 * Fetches the cube for a data source and item asynchronously, delivering it as an untyped object
 * to the callback or reporting an error.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Core.Db;

namespace Infragistics.Reveal.Core.Mdm
{
  public interface IMdmMetadataProvider
  {
    TaskHandle GetCube(IServiceLocator serviceLocator, BaseDataSource ds, BaseDataSourceItem dsItem, ObjectBlock handler, DataLayerErrorBlock errorHandler);
  }
}
