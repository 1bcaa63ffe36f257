/*
 * Pairs a data source with one of its items in a plain holder whose two properties are set freely.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class DataLocation
    {
        public BaseDataSource DataSource { get; set; }
        public BaseDataSourceItem DataSourceItem { get; set; }
    }
}
