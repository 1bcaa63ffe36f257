/*
 * Mutable row of fields addressed by integer index. It has setters for string, null, number and
 * date values, reads values back as object or number, and carries its schema.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataRow {
        void SetStringValue(int field, string value);
        /// <summary>
        /// Sets a string from part of a char buffer: length characters starting at index from.
        /// </summary>
        void SetStringValue(int field, char[] buffer, int from, int length);
        void SetNullValue(int field);
        void SetNumericValue(int field, double value);
        void SetDateValue(int field, DateTime value);
        void Clear();
        int FieldCount { get; }
        Object GetObjectValue(int field);
        double GetNumericValue(int index);
        List<TableSchemaColumn> Schema { get;  }
    }
}
