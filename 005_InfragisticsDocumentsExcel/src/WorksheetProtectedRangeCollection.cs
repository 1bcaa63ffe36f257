using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents the collection of protected ranges within a <see cref="Worksheet"/>.
    /// </summary>
    /// <seealso cref="Worksheet.ProtectedRanges"/>
    /// <seealso cref="Worksheet.Protect(object)"/>
    public class WorksheetProtectedRangeCollection : ICollection<WorksheetProtectedRange>
    {
        private readonly List<WorksheetProtectedRange> _ranges;
        private readonly Worksheet _worksheet;

        internal WorksheetProtectedRangeCollection(Worksheet worksheet)
        {
            _worksheet = worksheet;
            _ranges = new List<WorksheetProtectedRange>();
        }

        #region Methods

        /// <summary>
        /// Gets the number of protected ranges that have been explicitly defined.
        /// </summary>
        public int Count
        {
            get { return _ranges.Count; }
        }

        /// <summary>
        /// Gets the zero-based indexed item from the collection.
        /// </summary>
        /// <param name="index">Index of the item to return.</param>
        public WorksheetProtectedRange this[int index]
        {
            get
            {
                if (index < 0 || this.Count <= index)
                    throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

                return _ranges[index];
            }
        }

        /// <summary>
        /// Adds a protected range to the end of the collection.
        /// </summary>
        /// <param name="item">Protected range to add to the end of the collection.</param>
        public void Add(WorksheetProtectedRange item)
        {
            // Goes through Insert so the same ownership, sheet and title checks apply to appends.
            Insert(this.Count, item);
        }

        /// <summary>
        /// Removes all protected ranges from the collection.
        /// </summary>
        public void Clear()
        {
            this.VerifyCanChange();
            // Removing from the end keeps the remaining indexes valid while each range is
            // detached.
            for (int i = _ranges.Count - 1; i >= 0; i--)
                this.RemoveAtHelper(i);
        }

        /// <summary>
        /// Determines whether the specified protect range is in this collection.
        /// </summary>
        /// <param name="range">Protect range to check.</param>
        public bool Contains(WorksheetProtectedRange range)
        {
            return _ranges.Contains(range);
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the collection.
        /// </summary>
        public IEnumerator<WorksheetProtectedRange> GetEnumerator()
        {
            return _ranges.GetEnumerator();
        }

        /// <summary>
        /// Inserts a protected range at the specified index inside this collection.
        /// </summary>
        /// <param name="index">Zero-based index at which to insert the protected range inside this collection</param>
        /// <param name="range">Protected range to insert into this collection.</param>
        public void Insert(int index, WorksheetProtectedRange range)
        {
            // The index may equal Count, which appends; with 3 ranges, index 3 is accepted and
            // index 4 throws.
            if (index < 0 || this.Count < index)
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
            if (range == null)
                throw new ArgumentNullException("range");
            // A range already owned by any worksheet, this one included, is rejected; it must be
            // removed first.
            if (range.Worksheet != null)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_EditRangeAlreadyOwned"), "range");
            // Regions added while the range had no worksheet were never checked, so every region
            // is checked against this sheet here.
            foreach (var region in range.Ranges)
                if (region.Worksheet != _worksheet)
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_EditRangeHasRangeFromOtherWorksheet"));
            // Titles compare ignoring case under the current culture, so "Budget" and "budget"
            // count as duplicates.
            if (this.Find(range.Title) != null)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DuplicateWorksheetProtectedRangeTitle", range.Title));

            // Only reached after every check passes, so a failed insert leaves both the collection
            // and the range unchanged.
            _ranges.Insert(index, range);
            range.Worksheet = _worksheet;
            // The range counts as protected only when the sheet is protected and the range has a
            // password.
            range.IsProtected = _worksheet.IsProtected && range.HasPassword;
        }

        /// <summary>
        /// Removes a protected range from this collection.
        /// </summary>
        /// <param name="range">Protected range to remove.</param>
        public bool Remove(WorksheetProtectedRange range)
        {
            int index = _ranges.IndexOf(range);
            if (index < 0)
                return false;
            this.RemoveAtHelper(index);
            return true;
        }

        /// <summary>
        /// Removes a protected range from the specified zero-based index inside this collection.
        /// </summary>
        /// <param name="index">Zero-based index at which to remove a protected range.</param>
        public void RemoveAt(int index)
        {
            if (index < 0 || this.Count <= index)
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
            this.RemoveAtHelper(index);
        }


        /// <summary>
        /// Returns the first range whose title matches ignoring case under the current culture, or
        /// null when none does.
        /// </summary>
        internal WorksheetProtectedRange Find(string caseInsensitiveTitle)
        {
            foreach (WorksheetProtectedRange range in this)
                if (string.Equals(caseInsensitiveTitle, range.Title, StringComparison.CurrentCultureIgnoreCase))
                    return range;
            return null;
        }

        /// <summary>
        /// Does no bounds check, so callers pass a valid index. Clearing the owner and protection
        /// lets the range be inserted into a collection again.
        /// </summary>
        internal void RemoveAtHelper(int index)
        {
            WorksheetProtectedRange range = _ranges[index];
            _ranges.RemoveAt(index);
            range.Worksheet = null;
            range.IsProtected = false;
        }

        private void VerifyCanChange()
        {
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        void ICollection<WorksheetProtectedRange>.CopyTo(WorksheetProtectedRange[] array, int arrayIndex)
        {
            _ranges.CopyTo(array, arrayIndex);
        }

        bool ICollection<WorksheetProtectedRange>.IsReadOnly
        {
            get { return false; }
        }

        #endregion // Methods
    }
}
