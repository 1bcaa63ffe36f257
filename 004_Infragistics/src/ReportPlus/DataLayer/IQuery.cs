/*
 * Generated query that exposes the dataset fields its result will contain.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IQuery {
        List<DatasetField> ResultFields { get; }
    }
}
