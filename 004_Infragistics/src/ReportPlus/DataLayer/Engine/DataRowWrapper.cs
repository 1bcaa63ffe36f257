/*
 * Writes loosely typed values into a data row, converting each one according to its schema column
 * type: string, number, or a date-like type. Fields of any other type are left unwritten. Date
 * strings are handled in one of two modes. If any column has a date format, each column gets its
 * own parser. Otherwise six default parsers are tried in order, and the first that succeeds for a
 * column is remembered and used for that column from then on.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DataRowWrapper
    {
        List<TableSchemaColumn> _schema;
        IDataRow _row;

        /// <summary>
        /// Column types are copied from the schema so setValue can switch on them directly.
        /// </summary>
        DashboardDataType[] _types;
        /// <summary>
        /// Holds either one slot per column or the six default parsers, depending on
        /// _useDefaultDateTimeParsers. In per-column mode, slots for unformatted columns stay null
        /// until first used.
        /// </summary>
        NativeDateTimeParser[] _dateTimeParsers;

        // For inconsistent date fields
        bool _useDefaultDateTimeParsers;
        /// <summary>
        /// For each column, the index of the default parser that first succeeded, or -1 while none
        /// has. Allocated only in default mode.
        /// </summary>
        int[] _selectedParser;

        public DataRowWrapper(IDataRow row, List<TableSchemaColumn> schema)
        {
            _schema = schema;
            _row = row;
            _types = new DashboardDataType[schema.Count];
            _useDefaultDateTimeParsers = true;
            _dateTimeParsers = null;
            int size = schema.Count;
            for (int i = 0; i < size; i++)
            {
                _types[i] = schema[i].Type;
                // A single formatted column switches the whole wrapper out of default mode.
                // Unformatted date columns then get a plain parser lazily instead of the default
                // list.
                if (!NativeDataLayerUtility.IsEmptyValue(schema[i].DateFormat))
                {
                    if (_useDefaultDateTimeParsers)
                    {
                        _dateTimeParsers = new NativeDateTimeParser[schema.Count];
                        _useDefaultDateTimeParsers = false;
                    }
                    _dateTimeParsers[i] = new NativeDateTimeParser(schema[i].DateFormat);
                }
            }
            if (_useDefaultDateTimeParsers)
            {
                _dateTimeParsers = new NativeDateTimeParser[6];
                _dateTimeParsers[0] = new NativeDateTimeParser();
                _dateTimeParsers[1] = new NativeDateTimeParser("yyyy-MM-dd'T'HH:mm:ssK");
                _dateTimeParsers[2] = new NativeDateTimeParser("yyyy-MM-dd");
                _dateTimeParsers[3] = new NativeDateTimeParser("yyyy-MM-dd'T'HH:mm:ss.SSSZ");
                _dateTimeParsers[4] = new NativeDateTimeParser("yyyy-MM-dd'T'HH:mm:ssxxx");
                _dateTimeParsers[5] = new NativeDateTimeParser("yyyy-MM-dd'T'HH:mm:ss.fffK");
                _selectedParser = new int[size];
                for (int i = 0; i < size; i++)
                {
                    _selectedParser[i] = -1;
                }
            }
        }

        /// <summary>
        /// index is a schema position.
        /// </summary>
        public void setValue(int index, Object value)
        {
            switch (_types[index])
            {
                case DashboardDataType.String:
                    // The literal text "null" is also stored as null.
                    if (NativeDataLayerUtility.IsNull(value) || value.ToString().Equals("null"))
                    {
                        _row.SetNullValue(index);
                    }
                    else
                    {
                        // Non-null values are cast to String, so a non-string value here throws
                        // InvalidCastException.
                        _row.SetStringValue(index, (String) value);
                    }
                    break;
                case DashboardDataType.Number:
                    double doubleValue;
                    if (value is String)
                    {
                        // Non-numeric text is stored as NaN rather than raising an error; for
                        // example, "abc" becomes NaN.
                        if (!NativeStringUtility.IsNumeric((String) value))
                        {
                            doubleValue = double.NaN;
                        }
                        else
                        {
                            doubleValue = NativeStringUtility.ParseNumber((String) value);
                        }
                    }
                    else if (value is Boolean)
                    {
                        doubleValue = NativeDataLayerUtility.ToDouble(value);
                    }
                    else
                    {
                        // A null number is stored as NaN, not through SetNullValue.
                        doubleValue = (NativeDataLayerUtility.IsNull(value) ? double.NaN : NativeDataLayerUtility.ToDouble(value));
                    }
                    _row.SetNumericValue(index, doubleValue);
                    break;
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    if (NativeDataLayerUtility.IsEmptyValue(value) || value == null)
                    {
                        _row.SetNullValue(index);
                    }
                    else
                    {
                        DateTime? date = null;
                        if (value is DateTime)
                        {
                            date = (DateTime) value;
                            _row.SetDateValue(index, NativeNullableUtility.UnwrapDateTime(date));
                        } else if (value is String)
                        {
                            if (_useDefaultDateTimeParsers)
                            {
                                // Example: if a column's first value parses only with the
                                // "yyyy-MM-dd" parser, index 2 is saved. Later values then use
                                // only that parser, so a value in another format becomes null.
                                if (_selectedParser[index] < 0)
                                {
                                    for (int i = 0; i < _dateTimeParsers.Length; i++)
                                    {
                                        date = _dateTimeParsers[i].ParseDateTime((String) value);
                                        if (!NativeDataLayerUtility.IsNull(date))
                                        {
                                            // Nothing is saved when no parser succeeds, so the
                                            // search repeats on the column's next value.
                                            _selectedParser[index] = i;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    date = _dateTimeParsers[_selectedParser[index]].ParseDateTime((String) value);
                                }
                            } else
                            {
                                // In per-column mode, a column without a format gets a
                                // parameterless parser on first use.
                                if (_dateTimeParsers[index] == null)
                                {
                                    _dateTimeParsers[index] = new NativeDateTimeParser();
                                }
                                date = _dateTimeParsers[index].ParseDateTime((String) value);
                            }
                            // A string that cannot be parsed is stored as null rather than raising
                            // an error.
                            if (date == null)
                            {
                                _row.SetNullValue(index);
                            } else
                            {
                                _row.SetDateValue(index, NativeNullableUtility.UnwrapDateTime(date));
                            }
                        } else
                        {
                            // Values that are neither DateTime nor String are stored as null.
                            _row.SetNullValue(index);
                        }
                    }
                    break;
            }
        }

        public void setNullValue(int index)
        {
            _row.SetNullValue(index);
        }

       
    }
    
}
