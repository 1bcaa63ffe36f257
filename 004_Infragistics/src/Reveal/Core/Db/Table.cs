/*
 * Plain data holder describing a database table or view: its identifiers, display name, schema,
 * and the lists of its columns and relationships, with no behavior of its own.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Db {
    public class Table {
        public string Id {
            get; set;
        }

        public string Name {
            get; set;
        }

        public string DisplayName {
            get; set;
        }

        public CPList Columns {
            get; set;
        }

        public CPList Relationships {
            get; set;
        }

        public bool IsView {
            get; set;
        }

        public string Schema {
            get; set;
        }
    }
}
