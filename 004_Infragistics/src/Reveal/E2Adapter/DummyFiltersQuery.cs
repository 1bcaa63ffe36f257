/*
 * Holds the selected fields and filters for a filter-values request, so that
 * Engine2AggregationDatasetStorageAdapter.RunColumnsQuery can recognise it by type and pass both
 * lists to Engine2ConnectorAdapter.LoadData.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter
{
    internal class DummyFiltersQuery : IQuery
    {
        public List<Field> Filters
        {
            get;
            private set;
        }

        public List<Field> SelectedFields
        {
            get;
            private set;
        }

        /// <summary>
        /// Keeps the list references exactly as given, without copying them.
        /// </summary>
        public DummyFiltersQuery(List<Field> selectedFields, List<Field> filters)
        {
            this.SelectedFields = selectedFields;
            this.Filters = filters;
        }

        public List<DatasetField> ResultFields
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }
    }
}
