/*
 * Bundles the simple fields, calculated fields and measures into one holder, whose constructor
 * keeps each list reference as passed, so later changes to those lists show through here.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Holds the simple fields, calculated fields and measures a request depends on.
    /// </summary>
    public class TabularDependencies
    {
        public TabularDependencies(List<Field> simple, List<Field> calculated, List<MeasureColumnSpec> measuresList)
        {
            simpleFields = simple;
            calculatedFields = calculated;
            measures = measuresList;
        }

        /// <summary>
        /// Filled from the constructor's second argument, although it is declared before the first.
        /// </summary>
        public List<Field> calculatedFields;

        public List<Field> simpleFields;

        public List<MeasureColumnSpec> measures;
    }
}
