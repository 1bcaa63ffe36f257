/*
 * A delegate that builds an SDK data source item from a model item, its data source and a resource
 * item.
 */
using Reveal.Sdk.Data;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data
{
  [Infragistics.DontTranslateAttribute]
  public delegate RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource modelDataSource, IRVResourceItem resourceItem);
}
