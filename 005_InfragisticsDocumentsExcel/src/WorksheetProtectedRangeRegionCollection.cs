/*
 * Keeps the worksheet regions of one protected range in an ordered list. Only Add validates: it
 * rejects null and, once the owning range belongs to a worksheet, any region from another
 * worksheet.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel
{
    class WorksheetProtectedRangeRegionCollection : ICollection<WorksheetRegion>
    {
        private WorksheetProtectedRange _owner;
        private List<WorksheetRegion> _items;

        internal WorksheetProtectedRangeRegionCollection(WorksheetProtectedRange owner)
        {
            _owner = owner;
            _items = new List<WorksheetRegion>();
        }

        #region Methods

        public void Add(WorksheetRegion item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // While _owner.Worksheet is null, as before the range is inserted into a worksheet's
            // protected ranges, regions from any worksheet pass;
            // WorksheetProtectedRangeCollection.Insert checks the regions against its worksheet at
            // that point.
            if (_owner.Worksheet != null && item.Worksheet != _owner.Worksheet)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_RangeFromOtherWorksheetThanProtectedRange"), "item");

            // Duplicates are not filtered, so one region can appear twice.
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(WorksheetRegion item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(WorksheetRegion[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(WorksheetRegion item)
        {
            // Removes only the first equal entry and returns false if there is none.
            return _items.Remove(item);
        }

        public IEnumerator<WorksheetRegion> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion // Methods
    }
}
