/*
 * Collects row-by-row loader output in column-major form: `_columns` holds one list per field, and
 * each row is the slot at `_index` in every one of those lists. `Start` and each `Next` append a
 * wrapped null to all column lists and advance `_index`. The `Set*Value` calls then overwrite that
 * slot, and `Finish` drops the trailing slot left by the last `Next`. Callers must therefore call
 * `Start`, then set values and call `Next` for each row, and finally call `Finish`.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;



namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    public class ClientDataTableLoaderRow : IDataRow
    {
        int _fieldCount;

        /// <summary>
        /// Starts at -1 so that the `Next` inside `Start` moves to slot 0, which matches the first
        /// slot appended.
        /// </summary>
        int _index = -1;

        /// <summary>
        /// Each element is written through a cast to `List&lt;Object&gt;`, so the inner `CPList`
        /// objects must be usable as that type.
        /// </summary>
        CPList _columns = new CPList();


        public ClientDataTableLoaderRow(int fieldCount)
        {
            _fieldCount = fieldCount;

            for (int index = 0; index < _fieldCount; index++)
            {
                _columns.Add(new CPList());
            }
        }


        // IDataRow


        public List<TableSchemaColumn> Schema
        {
            get { return null; }
        }

        public CPList Columns
        {
            get { return _columns; }
        }

        public int Index
        {
            get { return _index; }
        }


        public void Next()
        {
            // The index and the appended slot advance together, so `_index` is always the last
            // position of every column list.
            _index++;

            for (int index = 0; index < _fieldCount; index++)
            {
                ((List<Object>)((CPList)_columns[index])).Add(NativeDataLayerUtility.WrapNull(null));
            }
        }


        public int FieldCount
        {
            get { return _fieldCount; }
        }

        public void Clear()
        {
        }

        public Object GetObjectValue(int field)
        {
            return null;
        }

        public void SetDateValue(int field, DateTime value)
        {
            ((List<Object>)((CPList)_columns[field]))[_index] = value;
        }

        /// <summary>
        /// Does nothing, which leaves the wrapped null placed by `Next`, so an unset field and a
        /// null field look the same.
        /// </summary>
        public void SetNullValue(int field)
        {
        }

        public void SetNumericValue(int field, double value)
        {
            ((List<Object>)((CPList)_columns[field]))[_index] = NativeDataLayerUtility.WrapDouble(value);
        }

        public void SetStringValue(int field, String value)
        {
            ((List<Object>)((CPList)_columns[field]))[_index] = value;
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
        }


        public void Start()
        {
            Next();
        }

        public void Finish()
        {
            // Remove the dummy last row that contains no data
            for (int index = 0; index < _columns.Count; index++)
            {
                var colData = (List<Object>)_columns[index];
                // Needs at least one earlier `Start` or `Next`; otherwise `Count - 1` is -1. For
                // example, two rows plus the final `Next` leave three slots, and this trims them
                // to two.
                colData.RemoveAt(colData.Count - 1);
            }
        }


        public double GetNumericValue(int index)
        {
            return double.NaN;
        }
	}
}
