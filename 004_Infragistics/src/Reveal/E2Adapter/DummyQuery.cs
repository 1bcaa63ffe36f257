/*
 * Carries a tabular data spec, its filters and the total-column flag from
 * GenerateSummarizationQueries to the storage adapter, which later reads DataSpec.Fields, Filters
 * and DataSpec.SummarizationSpec to build the engine query.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter
{
    internal class DummyQuery : IQuery
    {
        public DummyQuery(TabularDataSpec dataSpec, List<Field> filters, bool forceTotalColumn)
        {
            this.DataSpec = dataSpec;
            this.Filters = filters;
            this.ForceTotalColumn = forceTotalColumn;
        }

        public List<DatasetField> ResultFields
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public TabularDataSpec DataSpec { get; private set; }

        public List<Field> Filters { get; private set; }

        /// <summary>
        /// This is true only when the caller asks for it on the main summarization query; every
        /// grand-total query is built with false.
        /// </summary>
        public bool ForceTotalColumn { get; private set; }
    }
}
