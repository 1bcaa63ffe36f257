/*
 * Describes one column of a table schema: name, display label, data type, date aggregation and
 * format, whether it holds totals, and extra properties. The three-argument constructor fills only
 * name, label and type. Tuple, Properties and DateFormat stay null.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    public class TableSchemaColumn
    {
        
        public string Name { get; set; }
        public string Label { get; set; }

        public List<string> Tuple { get; set; }

        public DashboardDataType Type { get; set; }

        public DashboardDateAggregationType DateAggregation { get; set; }

        public string DateFormat { get; set; }

        public bool IsTotalColumn { get; set; }

        public NativeTypedDictionary Properties { get; set; }

        public TableSchemaColumn()
        {
        }

        public TableSchemaColumn(string columnName, string columnLabel, DashboardDataType columnType)
        {
            Name = columnName;
            Label = columnLabel;
            Type = columnType;
        }
    }
}
