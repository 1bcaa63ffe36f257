/*
 * Holds the series that share one chart-type group and one axis group, together with each series'
 * index in the original series collection. GetSeriesGroups fills it through AddSeries.
 * AddChartElement reads Series in insertion order and asks GetIndex for the order value written
 * for each series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class SeriesGroup
    {
        #region Constructor

        /// <summary>
        /// Maps each added series object to its collection index, so a given series can be added
        /// only once.
        /// </summary>
        private Dictionary<Series, int> _indexes;

        public SeriesGroup(
            SeriesChartTypeGroup chartTypeGroup,
            AxisGroup axisGroup)
        {
            this.ChartTypeGroup = chartTypeGroup;
            this.AxisGroup = axisGroup;
            this.Series = new List<Series>();
            this._indexes = new Dictionary<Series,int>();
        }

        #endregion Constructor

        #region Properties

        #region Public Properties

        #region Key

        /// <summary>
        /// Recomputed on each read from the chart-type group and axis group through the
        /// two-argument BuildKey overload.
        /// </summary>
        public string Key
        {
            get { return ComboChartGroup.BuildKey(this.ChartTypeGroup, this.AxisGroup); }
        }

        #endregion Key

        #region Series

        public List<Series> Series { get; private set; }

        #endregion Series

        #region SeriesChartTypeGroup ChartTypeGroup

        public SeriesChartTypeGroup ChartTypeGroup { get; private set; }
        #endregion SeriesChartTypeGroup ChartTypeGroup

        #region AxisGroup AxisGroup

        public AxisGroup AxisGroup { get; private set; }
        #endregion AxisGroup AxisGroup

        #endregion Public Properties

        #region Internal Properties


        #endregion Internal Properties

        #endregion Properties

        #region Methods

        #region Public Methods


        #region ToString

        public override string ToString()
        {
            return string.Format("{0}; {1} series", this.Key, this.Series.Count);
        }

        #endregion ToString

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Appends the series to Series, then records its index. If the series was already added,
        /// Dictionary.Add throws ArgumentException after the duplicate has already been appended to
        /// Series.
        /// </summary>
        public void AddSeries(Series series, int index, int plotOrder)
        {
            this.Series.Add(series);
            _indexes.Add(series, index);
        }

        /// <summary>
        /// Returns the recorded collection index, or 0 for a series never added. That 0 is the same
        /// value as the index of the collection's first series.
        /// </summary>
        public UInt32 GetIndex(Series series)
        {
            int index = 0;
            if (_indexes.TryGetValue(series, out index))
                return (UInt32)index;

            return 0;
        }

        #endregion Internal Methods

        #region Private Methods


        #endregion Private Methods

        #endregion Methods
    }
}
