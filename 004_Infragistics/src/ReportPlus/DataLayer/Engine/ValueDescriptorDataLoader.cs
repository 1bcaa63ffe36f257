/*
 * Loads rows into a list of ValueDescriptor pairs instead of building a dataset. Prepare creates
 * the single row object that the caller fills column by column. The row keeps only the columns at
 * the value and name indexes, and each AppendRow copies the current Value and Name into a new
 * ValueDescriptor. Prepare must run before the first AppendRow. Results are read from Values,
 * since GetDataset and GetDatasetStats return null and secondary loaders are not supported.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class ValueDescriptorDataLoader : IDataLoader 
    {
        public List<ValueDescriptor> Values { get; private set; }
        ValueDescriptorDataRow row;
        int valueIndex;
        int nameIndex;

        public ValueDescriptorDataLoader(int valueIndex, int nameIndex)
        {
            this.valueIndex = valueIndex;
            this.nameIndex = nameIndex;

            Values = new List<ValueDescriptor>();
        }

        /// <summary>
        /// Copies the row's current pair; Clear does nothing, so a column not set for this row
        /// keeps the previous row's value.
        /// </summary>
        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            ValueDescriptor v = new ValueDescriptor(row.Value, row.Name);
            Values.Add(v);

            return true;
        }

        public int GetRowCount()
        {
            return Values.Count;
        }

        public IDataLoader CreateSecondaryLoader()
        {
            return null;
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            return true;
        }

        public void Flush()
        {
        }

        public IDataset GetDataset()
        {
            return null;
        }

        public DatasetStats GetDatasetStats()
        {
            return null;
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
        }

        /// <summary>
        /// Replaces the row on each call; the schema is stored but not consulted when values are
        /// set.
        /// </summary>
        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            row = new ValueDescriptorDataRow(schema, this.valueIndex, this.nameIndex);
            return row;
        }

        public IDataRow PreparedRow { get { return row; } }
    }

    public class ValueDescriptorDataRow : IDataRow
    {
        public object Value { get; set; }
        public string Name { get; set; }
        int valueIndex;
        int nameIndex;

        /// <summary>
        /// Always 2, whatever the schema holds.
        /// </summary>
        public int FieldCount { get { return 2; } }

        public List<TableSchemaColumn> Schema { get; private set; }

        public ValueDescriptorDataRow(List<TableSchemaColumn> schema, int valueIndex, int nameIndex)
        {
            Schema = schema;
            this.valueIndex = valueIndex;
            this.nameIndex = nameIndex;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Each setter writes Value when field is valueIndex, otherwise Name when it is nameIndex,
        /// and ignores all other fields. If both indexes are equal, only Value is ever set. Values
        /// written to Name are turned into strings first.
        /// </summary>
        public void SetDateValue(int field, DateTime v)
        {
            if (field == valueIndex)
            {
                Value = v;
            }
            else if(field == nameIndex)
            {
                Name = NativeDataLayerUtility.SerializeXmlDateTime(v);
            }
        }

        public void SetNullValue(int field)
        {
            if (field == valueIndex)
            {
                Value = null;
            }
            else if (field == nameIndex)
            {
                Name = null;
            }
        }

        public void SetNumericValue(int field, double v)
        {
            if (field == valueIndex)
            {
                Value = v;
            }
            else if (field == nameIndex)
            {
                Name = NativeDataLayerUtility.FormatDecimal(v, 0, 2);

            }
        }

        public void SetStringValue(int field, string v)
        {
            if (field == valueIndex)
            {
                Value = v;
            }
            else if (field == nameIndex)
            {
                Name = v;
            }
        }

        public void SetStringValue(int field, char[] buffer, int from, int length)
        {
            SetStringValue(field, NativeDataLayerUtility.CreateStringFromCharacters(buffer, from, length));
        }

        /// <summary>
        /// Any field other than valueIndex returns Name, even a field the row does not keep.
        /// </summary>
        public object GetObjectValue(int field)
        {
            if (field == valueIndex)
            {
                return Value;
            }

            return Name;
        }

        /// <summary>
        /// NaN for every field except valueIndex.
        /// </summary>
        public double GetNumericValue(int field)
        {
            if (field == valueIndex)
            {
                return NativeDataLayerUtility.ToDouble(Value);
            }
            return double.NaN;
        }
    }
}
