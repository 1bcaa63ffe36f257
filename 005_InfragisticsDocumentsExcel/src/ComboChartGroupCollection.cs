using System;
using Infragistics.Documents.Excel.Charts;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a collection of <see cref="ComboChartGroup"/> with them <see cref="Infragistics.Documents.Excel.Charts.ChartType"/> and <see cref="Infragistics.Documents.Excel.Charts.AxisGroup"/>.
    /// </summary>
    public class ComboChartGroupCollection : ChartObject, IEnumerable<ComboChartGroup>
    {
        #region Constructor

        internal ComboChartGroupCollection(IChartObject owner)
            : base(owner)
        {
            _table = new Dictionary<string, ComboChartGroup>();
        }

        #endregion

        #region Private/Internal Properties

        private const int AddID = 0;
        private const int RemoveID = 1;
        private const int NextID = 2;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="ComboChartGroup"/> with a given <see cref="Infragistics.Documents.Excel.Charts.ChartType"/> and <see cref="Infragistics.Documents.Excel.Charts.AxisGroup"/>.
        /// </summary>
        public ComboChartGroup this[ChartType chartType, AxisGroup axisGroup]
        {
            get
            {
                ComboChartGroup.VerifyChartType(chartType);

                string key = ComboChartGroup.BuildKey(chartType, axisGroup);

                // Returns null when no group exists for this type and axis group.
                return this[key];
            }
        }

        /// <summary>
        /// Gets the ComboChartGroup with the specified key.
        /// </summary>
        internal ComboChartGroup this[string key]
        {
            get
            {
                ComboChartGroup chartGroupDescription = null;

                // A missing key yields null instead of throwing.
                this._table.TryGetValue(key, out chartGroupDescription);

                return chartGroupDescription;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the number of chart groups in the collection.
        /// </summary>
        public int Count { get { return _table.Count; } }

        /// <summary>
        /// Gets a value that indicates if an object can be modified.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                var wb = Workbook;
                // With no workbook the collection counts as mutable; it is read-only only when a
                // workbook is present and does not support charts.
                return wb != null && !wb.AreChartsSupported;
            }
        }

        /// <summary>
        /// Adds a <see cref="ComboChartGroup"/> to this collection.
        /// </summary>
        /// <param name="chartType">The <see cref="Infragistics.Documents.Excel.Charts.ChartType"/> of the chart group. You can use <b>Pie</b>, <b>Doughnut</b>, <b>Row</b>, <b>Column</b>, <b>BubbleLine</b>, <b>BubbleArea</b> or <b>Scatter</b>.</param>
        /// <param name="axisGroup">A <see cref="Infragistics.Documents.Excel.Charts.AxisGroup"/> that specifies the axis group of the chart group.
        /// You can also specify the <see cref="Infragistics.Documents.Excel.Charts.AxisGroup.Secondary"/>  which will be used in case the 'chartType' is 'Pie' and there already is
        /// a ChartGroupDescription instance with chartType 'Pie' and AxisGroup 'Primary'.</param>
        /// <returns>Returns the <b>ComboChartGroup</b> that was added.</returns>
        public ComboChartGroup Add(ChartType chartType, AxisGroup axisGroup)
        {
            // The chart type is validated before mutability, so an invalid type is reported even
            // on a read-only collection.
            ComboChartGroup.VerifyChartType(chartType);
            this.VerifyIsMutable();

            string key = ComboChartGroup.BuildKey(chartType, axisGroup);

            ComboChartGroup group = null;
            // Add is idempotent: for a type and axis group that already exist, the existing group
            // is returned and no new one is created.
            if (!this._table.TryGetValue(key, out group))
            {
                group = new ComboChartGroup(this, chartType, axisGroup, false);
                InternalInsert(group, key);
            }

            return group;
        }

        private void InternalInsert(ComboChartGroup group, string key, bool notify = true)
        {
            ComboChartGroup existingGroup = null;
            // A key already present is left alone with no notification, so a duplicate insert
            // keeps the first instance.
            if (this._table.TryGetValue(key, out existingGroup))
            {
                return;
            }

            this._table.Add(key, group);

            ((IChartObject)this).OnPropertyChanged();
        }

        /// <summary>
        /// Removes all elements from the object.
        /// </summary>
        public void Clear()
        {
            this.VerifyIsMutable();

            var items = new List<ComboChartGroup>(this._table.Count);
            foreach (var item in this._table.Values)
            {
                items.Add(item);
            }

            // A snapshot of the values is taken first because Remove deletes from the dictionary,
            // and changing it during enumeration of its Values would throw.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var group = items[i];

                // Clear goes through the public Remove, so every group raises its own change
                // notification; an empty collection raises none.
                if (group != null)
                    this.Remove(group);
            }
        }

        /// <summary>
        /// Enumerates through all of the contained ComboChartGroup objects.
        /// </summary>
        public IEnumerator<ComboChartGroup> GetEnumerator()
        {
            return this._table.Values.GetEnumerator();
        }

        /// <summary>
        /// Removes the ComboChartGroup from collection.
        /// </summary>
        /// <param name="comboChartGroup">The <see cref="ComboChartGroup"/> to be removed.</param>
        /// <returns>True if the ComboChartGroup was successfully removed from collection, false otherwise.</returns>
        public bool Remove(ComboChartGroup comboChartGroup)
        {
            // Unlike the other mutators, this overload does not check VerifyIsMutable itself
            // before removing.
            if (comboChartGroup == null)
                throw new ArgumentNullException("comboChartGroup");

            // The key is rebuilt from the group's current type and axis group, so it must map to
            // the same key it was stored under.
            string key = ComboChartGroup.BuildKey(comboChartGroup.ChartType, comboChartGroup.AxisGroup);

            ComboChartGroup group = null;
            // Lookup is by type and axis-group key, so a group that matches another group's key
            // but is a different instance is rejected, as is one already removed.
            if (!this._table.TryGetValue(key, out group) || !ReferenceEquals(comboChartGroup, group))
                throw new Exception(Utilities.GetString("LE_ComboChartGroupCollection_DoesNotExist"));

            this.RemoveInternal(comboChartGroup);

            return true;
        }

        /// <summary>
        /// Removes a <see cref="ComboChartGroup"/> with a specified chartType and axisGroup from the collection.
        /// </summary>
        /// <param name="chartType">The<see cref="Infragistics.Documents.Excel.Charts.ChartType"/> of the chart group to be removed.</param>
        /// <param name="axisGroup">A <see cref="Infragistics.Documents.Excel.Charts.AxisGroup"/> that specifies the axis group of the chart group to be removed.</param>
        /// <returns>True if the ComboChartGroup was successfully removed from collection, false otherwise.</returns>
        public bool Remove(ChartType chartType, AxisGroup axisGroup)
        {
            this.VerifyIsMutable();

            ComboChartGroup.VerifyChartType(chartType);

            ComboChartGroup group = this[chartType, axisGroup];

            // A missing group returns false here, unlike Remove(ComboChartGroup), which throws for
            // an unknown group.
            if (group == null)
                return false;

            this.RemoveInternal(group);

            return true;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// No mutability or membership check is made here; callers are expected to have done both.
        /// </summary>
        internal void RemoveInternal(ComboChartGroup group)
        {
            ChartType chartType = group.ChartType;
            AxisGroup axisGroup = group.AxisGroup;

            string key = ComboChartGroup.BuildKey(chartType, axisGroup);

            // Removing an absent key does nothing, but the change notification below is still
            // raised.
            this._table.Remove(key);

            ((IChartObject)this).OnPropertyChanged();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Keyed by BuildKey(chartType, axisGroup), so at most one group exists per type and
        /// axis-group pair.
        /// </summary>
        Dictionary<string, ComboChartGroup> _table;

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._table.Values.GetEnumerator();
        }

        #endregion
    }
}
