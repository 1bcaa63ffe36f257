/*
 * Row buffer that is filled column by column. It keeps each value in a dictionary keyed by column
 * name and keeps the main column's value separately in MainValue. Column indexes are positions in
 * the schema given at construction, and mainFieldIndex selects the column that feeds MainValue; -1
 * matches none. The global filter loader reads MainValue and Values after each row has been
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class GlobalFilterDataRow : IDataRow
    {
        private List<TableSchemaColumn> schema;
        private int mainFieldIndex;

        public object MainValue { get; set; }
        public NativeTypedDictionary Values { get; set; }

        public GlobalFilterDataRow(List<TableSchemaColumn> schema, int mainFieldIndex)
        {
            this.mainFieldIndex = mainFieldIndex;
            this.schema = schema;
            Values = new NativeTypedDictionary();
        }

        public List<TableSchemaColumn> Schema 
        {
            get { return schema; }
        }

        public int FieldCount
        {
            get { return schema.Count; }
        }

        /// <summary>
        /// Values are reset between rows, so a column that gets no value this row holds no entry.
        /// </summary>
        public void Clear()
        {
            Values = new NativeTypedDictionary();
        }

        public void SetDateValue(int field, DateTime v)
        {
            if(field == mainFieldIndex)
            {
                MainValue = v;
            }
            Values.SetObjectValue(schema[field].Name, v);
        }

        /// <summary>
        /// Nulls are not written into Values: the column's entry is removed, so a row that reuses
        /// this one without Clear does not keep the previous row's value.
        /// </summary>
        public void SetNullValue(int field)
        {
            if(field == mainFieldIndex)
            {
                MainValue = null;
            }
            Values.RemoveKey(schema[field].Name);
        }

        public void SetNumericValue(int field, double v)
        {
            if(field == mainFieldIndex)
            {
                MainValue = v;
            }
            Values.SetDoubleValue(schema[field].Name, v);
        }

        /// <summary>
        /// A null string sets MainValue to null but writes nothing to Values, so any entry already
        /// stored under that name stays.
        /// </summary>
        public void SetStringValue(int field, string v)
        {
            if(field == mainFieldIndex)
            {
                MainValue = v;
            }
            if (v != null)
            {
                Values.SetObjectValue(schema[field].Name, v);
            }
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
            SetStringValue(field, NativeDataLayerUtility.CreateStringFromCharacters(buffer, from, length));
        }

        /// <summary>
        /// The main column is answered from MainValue, which reflects the last setter call even
        /// when Values holds no entry for it.
        /// </summary>
        public object GetObjectValue(int field)
        {
            if(field == mainFieldIndex)
            {
                return MainValue;
            }
            return Values.GetObjectValue(schema[field].Name);
        }

        public double GetNumericValue(int field)
        {
            return NativeDataLayerUtility.ToDouble(GetObjectValue(field));
        }
    }
}
