/*
 * Collects the values of one field into a GlobalFilterValuesResult as rows stream in. Prepare must
 * run first: it finds the field's column, records that column's type and the names of all columns,
 * and creates the single row object that the caller fills before each AppendRow. AppendRow turns
 * the filled row into a labelled GlobalFilterValue holding a copy of every column value. It stops
 * adding values after maxRows calls and keeps only one empty value unless the field is calculated.
 * The dataset, stats and secondary-loader members do nothing and return null, false or true.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class GlobalFilterDataLoader : IDataLoader
    {
        GlobalFilterDataRow row;
        GlobalFilterValuesResult result;

        int maxRows;
        bool alreadyHasNullOrEmptyFilterValue;
        Field mainField;
        IDataLayerContext context;

        int lapsCounter = 0;

        public GlobalFilterDataLoader(IDataLayerContext context, Field field, int maxRows)
        {
            this.context = context;
            this.mainField = field;
            this.maxRows = maxRows;
            this.result = new GlobalFilterValuesResult();
        }

        public GlobalFilterValuesResult GetResult()
        {
            return result;
        }

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            lapsCounter++;
            // lapsCounter counts every call, skipped empty rows included, so with maxRows 100 the
            // 101st call marks the result truncated and adds nothing; 0 or a negative maxRows
            // means no limit.
            if(maxRows > 0 && lapsCounter > maxRows)
            {
                result.IsDataTruncated = true;
                return true; //the row is uneffective
            }
            object dataValue = row.MainValue;
            if (dataValue == null || (dataValue is string && (string)dataValue == "")) //We cannot rely on ==null, because it may be NativeString.Null here
            {
                // A calculated measure keeps every empty row; every other field type keeps a
                // single empty value.
                if (alreadyHasNullOrEmptyFilterValue &&
                    !mainField.IsCalculated)
                {
                    return true; // we don't need multiple empty values (but only for simple cube fields). Return true to continue with other rows if any.
                }
                alreadyHasNullOrEmptyFilterValue = true;
            }

            GlobalFilterValue v = new GlobalFilterValue();
            v.Label = QuickFilterResultBuilder.GetFilterValueLabel(
                context, 
                mainField,
                dataValue);
            // The same row object is refilled for each row, so its values are cloned to keep this
            // row's snapshot.
            v.Values = row.Values.Clone();
            if (dataValue == null)
            {
                // A null main value is written back as an empty string because SetNullValue
                // removed that key from the row's values.
                v.Values.SetObjectValue(mainField.FieldName, ""); //this row should map to <Empty> filter
            }

            result.Values.Add(v);
            return true;
        }

        public int GetRowCount()
        {
            return result.Values.Count;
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
            //no op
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
            //no op
        }

        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            // fieldIndex stays -1 when no column has the field's name; ItemType then stays unset
            // and the row never records a main value.
            int fieldIndex = -1;
            int count = schema.Count;
            for (int i = 0; i < count; i++)
            {
                if (schema[i].Name == mainField.FieldName)
                {
                    fieldIndex = i;
                    break;
                }
            }

            if (fieldIndex >= 0)
            {
                result.ItemType = schema[fieldIndex].Type;
            }

            row = new GlobalFilterDataRow(schema, fieldIndex);
            // IncludedFields lists every schema column in schema order, not only the main field.
            List<string> cols = new List<string>();
            foreach (TableSchemaColumn c in schema)
            {
                cols.Add(c.Name);
            }
            result.IncludedFields = cols;
            return row;
        }

        public IDataRow PreparedRow {
            get {
                return row;
            }
        }
    }
}
