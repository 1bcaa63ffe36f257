/*
 * Holds one record's values while a data source is parsed, and it works in two modes. A row built
 * from a schema converts incoming strings or character spans into typed values per column, using
 * reusable DoubleParser instances for numbers and per-column DateTimeParser objects for dates, and
 * keeps them in dataArray. A row built with no arguments is in inference mode: values are appended
 * as text to a CPList in field order, before any schema exists. Clear empties either store so the
 * row can take the next record.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DataRow : IDataRow
    {
        public int FieldCount => fieldCount;

        /// <summary>
        /// Number strings of this length or longer are not parsed by SetStringValue(int, string)
        /// and become null; a 49-character value is parsed, a 50-character one is not.
        /// </summary>
        private const int DoubleParserBufferSize = 50;


        public object[] DataArray
        {
            get => NativeDataLayerUtility.CopyObjectArray(dataArray);
        }
        public List<TableSchemaColumn> Schema { get; private set; }

        public CPList data;   // Used for inference phase
        public bool inferMode;

        // For normally processing phase
        public object[] dataArray;

        // For processing phase
        public DashboardDataType[] dataType;
        public string[] dateFormat;
        /// <summary>
        /// Stays 0 in inference mode, because the parameterless constructor never sets it.
        /// </summary>
        public int fieldCount;

        public DataRow(List<TableSchemaColumn> schema) : this(schema, false)
        {

        }

        /// <summary>
        /// A scratch buffer shared by every Number parse in SetStringValue(int, string); filling
        /// the same row from two threads at once would overwrite its characters.
        /// </summary>
        private char[] doubleParseBuffer = new char[DoubleParserBufferSize];
        private DoubleParser doubleParser;
        private DoubleParser euroDoubleParser;
        private DateTimeParser[] dateParsers;

        public DataRow(List<TableSchemaColumn> schema, bool disableUnixTimeOptimization)
        {
            Schema = schema;
            fieldCount = schema.Count;
            inferMode = false;
            dataArray = new object[fieldCount];
            dataType = new DashboardDataType[fieldCount];
            dateFormat = new string[fieldCount];
            dateParsers = new DateTimeParser[fieldCount];
            for (int i = 0; i < fieldCount; i++)
            {
                TableSchemaColumn column = schema[i];
                this.dataType[i] = column.Type;
                // Only Date, DateTime and Time columns get a format and a parser. Other columns
                // keep a null format, and SetStringValue relies on that to skip date parsing. A
                // column without its own DateFormat falls back to the type default, so a Time
                // column gets "HH:mm".
                if (column.Type == DashboardDataType.Date || column.Type == DashboardDataType.DateTime ||
                    column.Type == DashboardDataType.Time)
                {
                    this.dateFormat[i] = column.DateFormat ?? GetDefaultDateFormat(column.Type);
                    dateParsers[i] = DateTimeParser.GetParserWithFormat(this.dateFormat[i], disableUnixTimeOptimization);
                }
            }
            doubleParser = new DoubleParser();
            euroDoubleParser = new DoubleParser();
            // SetStringValue switches to this parser whenever the text contains a comma, so a
            // value like "3,5" is read with ',' as the decimal separator.
            euroDoubleParser.SetDecimalSeparator(',');
        }

        /// <summary>
        /// Schema, dataArray, dataType and the parsers stay null in this mode, so only the
        /// inference paths can be used.
        /// </summary>
        public DataRow() // Create a data row for inference, this row cannot be used to store a database row yet.
        {
            inferMode = true;
            data = new CPList(20);
        }

        public CPList GetInferData()
        {
            return data;
        }

        public void SetDateValue(int field, DateTime value)
        {
            // Time values go through TruncateDate before they are stored; inference mode skips
            // that and stores the value's text.
            if (!inferMode && (dataType[field] == DashboardDataType.Time))
            {
                value = NativeDataLayerUtility.TruncateDate(value);
            }
            SetValue(field, value);
        }

        public void SetNullValue(int field)
        {
            SetValue(field, null);
        }

        public void SetNumericValue(int field, double value)
        {
            SetValue(field, value);
        }

        public void SetStringValue(int field, string value)
        {
            // Inference mode stores everything as text or null. Fields must be set in the order 0,
            // 1, 2 and so on, because SetValue appends and checks the index.
            if (inferMode) 
            {
                SetValue(field, value);
                return;
            }

            DashboardDataType type = dataType[field];
            string format = dateFormat[field];

            if (value == null)
            {
                dataArray[field] = null;
            }
            else if (type == DashboardDataType.Number)
            {
                int len = value.Length;
                if (len > 0 && len < DoubleParserBufferSize)
                {
                    value.CopyTo(0, doubleParseBuffer, 0, len);
                    // If the value uses an Euro format, the ',' is the decimal separator
                    if (value.IndexOf(',') < 0)
                    {
                        dataArray[field] = doubleParser.Parse(doubleParseBuffer, 0, len);
                    }
                    else
                    {
                        dataArray[field] = euroDoubleParser.Parse(doubleParseBuffer, 0, len);
                    }
                }
                else
                {
                    // Should not happen
                    dataArray[field] = null;
                }
            }
            else if (format != null)
            {
                DateTimeParser dateParser = dateParsers[field];
                // The constructor creates a parser for every column that has a format, so this
                // fallback runs only when GetParserWithFormat returned null.
                if (dateParser != null)
                {
                    dataArray[field] = dateParser.Parse(value);
                }
                else
                {
                    // Create a new format just for this field 
                    string f = (format != "HH:mm") ? format : "H:mm";
                    if (System.DateTime.TryParseExact(value, f, CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime time))
                    {
                        dataArray[field] = time;
                    }
                    else
                    {
                        dataArray[field] = null;
                    }
                }
            }
            else
            {
                // Columns that are neither Number nor date-like keep the original string.
                dataArray[field] = value;
            }
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
            // Outside inference mode an out-of-range field index is ignored without error.
            if (!inferMode && (field >= this.FieldCount)) return;
            
            if (!inferMode && dataType[field] == DashboardDataType.Number)
            {
                // Check if it is a numeric value
                bool euro = false;
                int to = from + length;
                bool allSpaces = true;
                // The scan stops at the first comma, which selects the euro parser. It also tracks
                // whether any non-space character appears. For example, "  " and an empty span
                // become null, "1,5" goes to the euro parser and "1.5" to the standard one.
                for (int i = from; i < to; i++)
                {
                    if (buffer[i] == ',')
                    {
                        euro = true;
                        allSpaces = false; // It's a non-empty string
                        break;
                    }
                    if (allSpaces && buffer[i] != ' ')
                    {
                        allSpaces = false;
                    }
                }
                if (allSpaces)
                {
                    SetNullValue(field);
                }
                else if (euro)
                {
                    dataArray[field] = euroDoubleParser.Parse(buffer, from, length);
                }
                else
                {
                    dataArray[field] = doubleParser.Parse(buffer, from, length);
                }
            }
            else if (!inferMode && dateParsers[field] != null)
            {
                dataArray[field] = dateParsers[field].Parse(buffer, from, length);
            }
            else
            {
                SetStringValue(field, new string(buffer, from, length));
            }
        }

        public void Clear()
        {
            if (inferMode)
            {
                data.Clear();
            }
            else
            {
                // Only the values are cleared; the types, formats and parsers stay in place for
                // the next record.
                Array.Clear(dataArray, 0, dataArray.Length);
            }
            
        }

        public object GetObjectValue(int field)
        {
            if (!inferMode)
            {
                return dataArray[field];
            }
            else
            {
                return data[field];
            }
        }

        internal static string GetDefaultDateFormat(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.DateTime:
                    return "MM-dd-yyyy HH:mm";
                case DashboardDataType.Time:
                    return "HH:mm";
                default:
                    return "MM-dd-yyyy";
            }
        }

        private void SetValue(int field, object value)
        {
            if (inferMode)
            {
                // Values must arrive in field order: setting field 2 while only one value is
                // stored throws.
                if (data.Count != field)
                    throw new Exception("Invalid field number: " + field);
                data.Add(value == null ? null : value.ToString());
            }
            else
            {
                dataArray[field] = value;
            }
        }

        public double GetNumericValue(int field)
        {
            // A null stored value is reported as double.NaN.
            return (double?)((inferMode) ? (data.Contains(field) ? data[field] : null) : dataArray[field]) ?? double.NaN;
        }
    }
}
