/*
 * Plain containers for dataset statistics. They hold a schema with row and column counts, plus
 * per-column stats objects for string, date and numeric columns. The date and numeric stats track
 * a running minimum and maximum, fed one value at a time through AddValue.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    public class DatasetStats
    {
        public int RowCount { get; set; }

        public int ColumnCount { get; set;}

        //list of BaseColumnStats
        public List<object> ColumnStats { get; set; }

        public List<TableSchemaColumn> Schema { get; private set; }

        public DatasetStats(List<TableSchemaColumn> columns)
        {
            this.Schema = columns;
        }
    }

    public abstract class BaseColumnStats
    {
        public TableSchemaColumn column;

        public bool isIgnored;

        protected BaseColumnStats()
        {
        }
    }

    public class ColumnStringStats : BaseColumnStats
    {
        public int distinctValuesCount;

        public ColumnStringStats()
        {
        }
    }

    public class ColumnDateStats : BaseColumnStats
    {
        public bool isEmpty;
        public DateTime minDate;
        public DateTime maxDate;

        /// <summary>
        /// Starts out empty so that the first AddValue sets both bounds instead of comparing
        /// against the default DateTime.
        /// </summary>
        public ColumnDateStats()
        {
            this.isEmpty = true;
        }

        public void AddValue(DateTime value)
        {
            if (this.isEmpty)
            {
                this.isEmpty = false;
                this.minDate = value;
                this.maxDate = value;

                return;
            }

            if (NativeDataLayerUtility.CompareDates(value, minDate) < 0)
            {
                minDate = value;
            }

            if (NativeDataLayerUtility.CompareDates(value, maxDate) > 0)
            {
                maxDate = value;
            }
        }
    }

    public class ColumnNumericStats : BaseColumnStats
    {
        bool isEmpty;
        public double minValue;
        public double maxValue;
        
        public int distinctValuesCount;

        public bool isCategoryColumn;

        public ColumnNumericStats()
        {
            this.isEmpty = true;
        }

        /// <summary>
        /// The first value sets both bounds, and each later value widens them: adding 4, -2 and 7
        /// leaves minValue at -2 and maxValue at 7. A NaN that arrives after the first value
        /// changes nothing, since both comparisons with NaN are false. Until any value arrives both
        /// bounds are 0, and because isEmpty is private, outside code cannot tell that case apart.
        /// </summary>
        public void AddValue(double value)
        {
            if (this.isEmpty)
            {
                //This is the first value added to the stats
                this.isEmpty = false;
                this.minValue = value;
                this.maxValue = value;
                return;
            }

            if (value < minValue)
            {
                minValue = value;
            } 
            
            if (value > maxValue)
            {
                maxValue = value;
            }
        }
    }
}
