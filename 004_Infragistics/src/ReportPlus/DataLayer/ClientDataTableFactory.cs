/*
 * Builds ClientDataTable instances after giving every data column that has no cells a cell array
 * pairing each raw value with its display string. CreateDataTableWithCells calls EnsureCells
 * first, which changes the data columns in place. For each column, EnsureCells takes the column's
 * own formatting spec or, failing that, the formatting service's default for the column type. A
 * spec with no locale gets the request's user language. FormatValue then renders each row, and
 * UseLocalTimeZone decides whether dates are shown in local time.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    internal class ClientDataTableFactory
    {
        internal static ClientDataTable CreateDataTableWithCells(IDataLayerContext context, IDataLayerRequestContext requestContext, List<TableColumn> columnList, List<Object> data, int numberOfRows, bool hasTotalsRow)
        {
            // Shorthand overload: the table is marked as not truncated and has no transposed
            // fields.
            return CreateDataTableWithCells(context, requestContext, columnList, data, numberOfRows, hasTotalsRow, false, null);
        }

        internal static ClientDataTable CreateDataTableWithCells(IDataLayerContext context, IDataLayerRequestContext requestContext, List<TableColumn> columnList, List<Object> data, int numberOfRows, bool hasTotalsRow,
            bool truncated, List<Field> transposedFields)
        {
            // Cells must exist before the table is built. Columns that already have cells are
            // skipped, so a second call does not reformat them.
            EnsureCells(data, columnList, numberOfRows, context, requestContext);
            return new ClientDataTable(columnList, data, numberOfRows, hasTotalsRow, truncated, transposedFields);
        }

        private static void EnsureCells(List<Object> dataColumns, List<TableColumn> columnList, int numberOfRows, IDataLayerContext context, IDataLayerRequestContext requestContext)
        {
            IFormattingService formattingService = context.Formatting;
            for (int i = 0; i < dataColumns.Count; i++)
            {
                // Data columns and table columns are paired by index, so columnList needs at least
                // as many entries as dataColumns. Every data entry is cast to DataColumn.
                DataColumn dataColumn = (DataColumn) dataColumns[i];
                if (dataColumn.cells == null)
                {
                    TableColumn column = columnList[i];
                    bool useLocalTimeZone = UseLocalTimeZone(column);
                    FormattingSpec formatting = column.Formatting;
                    if (formatting == null && formattingService != null)
                    {
                        formatting = formattingService.GetDefaultFormattingSpec(column.Type);
                    }

                    if (formatting != null)
                    {
                        if (formatting.Locale == null || formatting.Locale == "")
                        {
                            // The locale is set on a spec rebuilt from JSON rather than on the
                            // column's own spec or the service default.
                            formatting = FormattingSpec.FromJson(formatting.ToJson());
                            // The request context is cast to RequestContext to read the user
                            // language. Any other implementation throws here.
                            formatting.Locale = ((RequestContext) requestContext).UserLanguage;
                        }
                    }
                    
                    // The array is sized from numberOfRows, and values are read for rows 0 to
                    // numberOfRows-1.
                    dataColumn.cells = new TableCell[numberOfRows];
                    for (int rowIndex = 0; rowIndex < numberOfRows; rowIndex++)
                    {
                        object rawValue = dataColumn.GetValue(rowIndex);

                        var formattedValue = FormatValue(formatting, formattingService, rawValue, column.Type, useLocalTimeZone);

                        TableCell cell = new TableCell(rawValue, formattedValue);
                        
                        dataColumn.cells[rowIndex] = cell;
                    }
                }
            }
        }

        private static string FormatValue(FormattingSpec formatting, IFormattingService formattingService, object value, DashboardDataType columnType, bool useLocalTimeZone)
        {
            // Checks run in order: null gives an empty string; no spec or no service gives
            // ToString; a string value passes through unchanged, even in a number or date column.
            if (value == null)
            {
                return "";
            }
            
            if (formatting == null || formattingService == null)
            {
                return value.ToString();
            }

            if (value is String)
            {
                return value.ToString();
            }

            switch (columnType)
            {
                case DashboardDataType.Number:
                    // Unboxing with (double) needs a boxed double. A boxed int in a Number column
                    // throws InvalidCastException, and so does a spec that is not a
                    // NumberFormattingSpec.
                    return formattingService.FormatNumber((double)value, (NumberFormattingSpec)formatting, false);
                
                case DashboardDataType.Date:
                case DashboardDataType.Time:
                case DashboardDataType.DateTime:
                    return formattingService.FormatDate((DateTime) value, columnType, (DateFormattingSpec) formatting, useLocalTimeZone);
                
                default:
                    return value.ToString();
            }
        }

        private static bool UseLocalTimeZone(TableColumn column)
        {
            // Local time is on only for a field-backed column whose source field has
            // DateTimeFieldSettings with DisplayInLocalTimeZone set. Every other case returns
            // false.
            if (column is FieldTableColumn)
            {
                Field f = ((FieldTableColumn)column).SourceField;
                FieldSettings fieldSettings = f != null ? f.Settings : null;
                if (fieldSettings != null && fieldSettings is DateTimeFieldSettings)
                {
                    return ((DateTimeFieldSettings) fieldSettings).DisplayInLocalTimeZone;
                }
            }

            return false;
        }
    }
}
