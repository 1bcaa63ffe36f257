/*
 * Plain data holder for one table column, giving its name, display name, description and dashboard
 * data type, with no logic attached.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Db {
    public class TableColumn {
        public string Name {
            get; set;
        }

        public string DisplayName {
            get; set;
        }

        public DashboardDataType DataType {
            get; set;
        }

        public string Description {
            get; set;
        }
    }
}
