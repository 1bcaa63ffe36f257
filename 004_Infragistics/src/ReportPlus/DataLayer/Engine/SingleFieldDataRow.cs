using Infragistics.ReportPlus.DataLayer.Engine;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class SingleFieldDataRow : IDataRow
    {
        private List<TableSchemaColumn> schema;

        public SingleFieldDataRow(List<TableSchemaColumn> schema)
        {
            this.schema = schema;
        }

        public object Value
        {
            get;
            set;
        }

        public int FieldCount
        {
            get
            {
                return 1;
            }
        }

        public List<TableSchemaColumn> Schema
        {
            get
            {
                return this.schema;
            }
        }

        public void Clear() { }

        public void SetDateValue(int field, DateTime v)
        {
            this.Value = v;
        }

        public void SetNullValue(int field)
        {
            this.Value = null;
        }

        public void SetNumericValue(int field, double v)
        {
            this.Value = v;
        }

        public void SetStringValue(int field, string v)
        {
            this.Value = v;
        }

        /// <summary>
        /// Builds a string from `length` characters of the buffer starting at `from`.
        /// </summary>
        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
            this.Value = NativeDataLayerUtility.CreateStringFromCharacters(buffer, from, length);
        }

        public object GetObjectValue(int field)
        {
            return this.Value;
        }

        public double GetNumericValue(int index)
        {
            return NativeDataLayerUtility.ToDouble(this.Value);
        }
    }
}
