/*
 * Widget result: the main table, a settable table of additional fields, the widget id, an optional
 * cell limit, and JSON output.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataTableResult {
        IDataTable AdditionalFieldsTable { get; set; }
        IDataTable Table { get; }
        Dictionary<string, Object> ToJson();
        string WidgetId { get; }
        int? MaxCells { get; }
    }
}
