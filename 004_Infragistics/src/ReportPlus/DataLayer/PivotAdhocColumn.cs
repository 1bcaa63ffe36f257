/*
 * Adds no state to PivotDimensionColumn, since every constructor and ToJson just forward to the
 * base. Clone is overridden so that a copy made through TableColumn.Clone stays a
 * PivotAdhocColumn.
 */
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class PivotAdhocColumn : PivotDimensionColumn
    {
        /* CONSTRUCTORS */
        public PivotAdhocColumn() {}

        public PivotAdhocColumn(IReadOnlyDictionary<string, object> json) : base(json)
        {
            
        }

        public PivotAdhocColumn(PivotAdhocColumn other) : base(other)
        {
            
        }
        
        public override Dictionary<string, object> ToJson()
        {
            return base.ToJson();
        }

        internal override TableColumn Clone() => new PivotAdhocColumn(this);
    }
}
