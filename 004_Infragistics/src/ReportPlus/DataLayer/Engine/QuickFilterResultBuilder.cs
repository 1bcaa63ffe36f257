using System;
using System.Collections.Generic ;
using System.Linq;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Class to assemble the filter values.
    /// </summary>
    public class QuickFilterResultBuilder
    {
        /// <summary>
        /// Get the filter values from the query result of each provider.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="field">The filter field.</param>
        /// <param name="values">The values to append to the field.</param>
        /// <returns>A list of filter values.</returns>
        public static List<FilterValue> GetFilterValues(IDataLayerContext context, Field field, List<object> values)
        {
            List<FilterValue> filterValues = new List<FilterValue>();

            int count = values.Count;
            bool emptyValueInserted = false;

            for (int i = 0; i < count; i++)
            {
                object value = values[i];

                // Null and "" count as one empty entry, kept at most once and only for String
                // fields; for other types they are dropped.
                if (value == null || (value is string && (value as string) == "")) // Do not include duplicate empty values
                {
                    if (emptyValueInserted || field.FieldType != DashboardDataType.String)
                        continue;
                    emptyValueInserted = true;
                }

                FilterValue filterValue = new FilterValue();
                filterValue.Value = value;
                filterValue.Name = GetFilterValueLabel(context, field, value);

                filterValues.Add(filterValue);
            }

            return filterValues;
        }

        /// <summary>
        /// Get the filter values from the data result of each provider.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="field">The filter field.</param>
        /// <param name="data">The in-memory data table.</param>
        /// <returns>A list of filter values.</returns>
        public static List<FilterValue> GetFilterValuesFromData(IDataLayerContext context, Field field, InMemoryDataTable data)
        {
            bool emptyValueInserted = false;

            List<FilterValue> filterValues = new List<FilterValue>();

            int count = data.RowCount;

            // With no columns there is nothing to read, so an empty list is returned even if
            // RowCount is above zero.
            if (data.ColumnCount == 0)
                return filterValues;

            DataColumn valuesColumn = data.GetDataColumn(0);
           
            for (int i = 0; i < count; i++)
            {
                object value = null;
                // Labels are used before numeric values; a column with neither gives null for
                // every row, which collapses to a single empty entry.
                if (valuesColumn.labels != null)
                {
                    value = valuesColumn.labels[i];
                }
                else if (valuesColumn.values != null)
                {
                    value = valuesColumn.values[i];
                }

                // Unlike GetFilterValues, one empty entry is kept here whatever the field type.
                if (value == null || (value is string && (value as string) == "")) // Do not include duplicate empty values
                {
                    if (emptyValueInserted)
                        continue;
                    emptyValueInserted = true;
                }

                FilterValue filterValue = new FilterValue();
                filterValue.Value = value;
                filterValue.Name = GetFilterValueLabel(context, field, value);

                filterValues.Add(filterValue);
            }

            return filterValues;
        }

        /// <summary>
        /// Localizes a (possibly non-string) value for a filter.
        /// </summary>
        public static string GetFilterValueLabel(IDataLayerContext context, Field field, object value)
        {
            // Only DateTimeFieldSettings carry the local-timezone flag; any other settings, or
            // none, mean false.
            bool displayInLocalTimezone = field.Settings != null && field.Settings is DateTimeFieldSettings ? ((DateTimeFieldSettings)field.Settings).DisplayInLocalTimeZone : false;
            return GetFilterValueLabel(context, field.FieldType, field.Formatting, value, displayInLocalTimezone);
        }

        /// <summary>
        /// Localizes a (possibly non-string) value for a filter.
        /// </summary>
        public static string GetFilterValueLabel(IDataLayerContext context, DashboardDataType fieldType, FormattingSpec formatting, object value, bool displayInLocalTimezone)
        {
            // Null and "" both get the shared nullOrEmpty label, so they look the same in the
            // filter list.
            if (value == null || (value is string && (value as string) == ""))
            {
                return QuickFilterDataRequest.nullOrEmpty;
            }
            else if (value is double)
                return NativeDataLayerUtility.FormatDecimal((double)value, 0, 2);
            else if (value is DateTime)
            {
                DateTime datetimeValue = (DateTime)value;
                // A non-date FormattingSpec becomes null here, and FormatDate receives null
                // formatting.
                DateFormattingSpec dateFormatting = formatting as DateFormattingSpec;
                return context.Formatting.FormatDate(datetimeValue, fieldType, dateFormatting, displayInLocalTimezone);
            }
            return value.ToString();
        }
    }
}
