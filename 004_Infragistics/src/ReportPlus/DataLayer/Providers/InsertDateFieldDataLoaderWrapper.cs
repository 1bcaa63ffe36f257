/*
 * Wraps another loader so a provider can deliver rows without one date column while this wrapper
 * fills it in. Prepare inserts the date column into the schema at dateFieldIndex, prepares the
 * wrapped loader with that wider schema, and returns a MappingDataRow that shifts the provider's
 * fields past the date slot. AppendRow writes DateDimensionValue into that slot before forwarding
 * the row. The caller sets DateDimensionValue before the rows of each range arrive.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    // this kind of thing seems to be a little fragile - if the number of columns returned is different from the total number of columns in the schema it is likely to break
    public class InsertDateFieldDataLoaderWrapper : DataLoaderAdapterBase
    {
        private readonly IDataLoader wrapped;
        private readonly int dateFieldIndex;
        private readonly TableSchemaColumn dateFieldColumn;

        private MappingDataRow row;
        private int rowCount;

        public InsertDateFieldDataLoaderWrapper(IDataLoader wrapped, int dateFieldIndex, TableSchemaColumn dateFieldColumn)
        {
            this.wrapped = wrapped;
            this.dateFieldIndex = dateFieldIndex;
            this.dateFieldColumn = dateFieldColumn;
        }

        public override IDataRow PreparedRow
        {
            get { return row; }
        }

        public override IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
        {
            if (row == null)
            {
                CPList mapping = new CPList();

                List<TableSchemaColumn> wrappedSchema = new List<TableSchemaColumn>();

                int fieldAlignmentOffset = 0;

                // For schema [A, B] and dateFieldIndex 1, the wrapped schema becomes [A, D, B] and
                // the mapping becomes [0, 2]. After the date slot, an offset of -1 keeps reading
                // the original schema in order.
                for (int i = 0; i < schema.Count + 1 /* add place for the new date column */; i++)
                {
                    if (i == dateFieldIndex)
                    {
                        wrappedSchema.Add(dateFieldColumn);
                        fieldAlignmentOffset = -1;
                    }
                    else
                    {
                        mapping.Add(i);
                        wrappedSchema.Add(schema[i + fieldAlignmentOffset]);
                    }
                }

                IDataRow wrappedRow = wrapped.Prepare(wrappedSchema, context, errorHandler);

                // Every mapping entry is non-negative, so the null field names are never read. The
                // row is built once, and later Prepare calls reuse it.
                row = new MappingDataRow(null, wrappedRow, mapping);
            }

            return row;
        }

        public DateTime DateDimensionValue { get; set; }

        /// <summary>
        /// The date slot is written through InnerRow directly because it has no entry in the
        /// mapping. rowCount keeps growing across every range.
        /// </summary>
        public override bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            rowCount++;

            row.InnerRow.SetDateValue(dateFieldIndex, DateDimensionValue);

            return wrapped.AppendRow(errorHandler);
        }

        public override bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            return true;
        }

        public TableSchemaColumn DateFieldColumn
        {
            get { return dateFieldColumn; }
        }

        public override int GetRowCount()
        {
            return rowCount;
        }

        public IDataLoader WrappedLoader
        {
            get { return wrapped; }
        }
    }
}
