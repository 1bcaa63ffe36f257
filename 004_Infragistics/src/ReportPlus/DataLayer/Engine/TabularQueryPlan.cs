/*
 * Plain property holders with no logic of their own: a tabular query plan with two transformation
 * lists and an empty-result flag, and a plan for fetching one field's values, optionally through a
 * provider request.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class TabularQueryPlan
    {
        public List<object> RequestTransformations { get; set; }
        public List<object> Transformations { get; set; }
        public bool EmptyResult { get; set; }
    }

    public class TabularFieldValuesQueryPlan
    {
        public Field Field { get; set; }
        public bool ResolvedByProvider { get; set; }
        public ProviderFieldDataRequest ProviderRequest { get; set; }
        public List<object> Transformations { get; set; }
        public List<string> AdditionalSelectedFields { get; set; }
        public int? MaxRows { get; set; }
        public bool Hierarchical { get; set; }
    }

}
