/*
 * A delegate that converts a model data source into an SDK dashboard data source.
 */
using Reveal.Sdk.Data;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data
{
  [Infragistics.DontTranslateAttribute]
  public delegate RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource);
}
