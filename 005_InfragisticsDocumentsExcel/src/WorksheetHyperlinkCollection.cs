#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.Serialization;

#endregion // Using directives

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Collection of hyperlinks.
    /// </summary>
    public sealed class WorksheetHyperlinkCollection : ICollection<WorksheetHyperlink>
    {
        #region Member Vars

        /// <summary>
        /// Hyperlinks kept in insertion order; each one in the list has this collection's worksheet
        /// as its Worksheet.
        /// </summary>
        private readonly List<WorksheetHyperlink> _hyperlinks;

        private readonly Worksheet _worksheet;

        #endregion // Member Vars

        #region Constructor

        static WorksheetHyperlinkCollection()
        {
        }

        internal WorksheetHyperlinkCollection(Worksheet worksheet)
        {
            _hyperlinks = new List<WorksheetHyperlink>();
            _worksheet = worksheet;
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region ICollection<WorksheetHyperlink> Members

        void ICollection<WorksheetHyperlink>.CopyTo(WorksheetHyperlink[] array, int arrayIndex)
        {
            _hyperlinks.CopyTo(array, arrayIndex);
        }

        bool ICollection<WorksheetHyperlink>.IsReadOnly
        {
            get { return false; }
        }

        #endregion // ICollection<WorksheetHyperlink> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion // IEnumerable Members

        #endregion // Base Class Overrides
        #region IList<WorksheetHyperlink> Members

        /// <summary>
        ///  Adds a <see cref="WorksheetHyperlink"/> to the collection.
        /// </summary>
        /// <param name="hyperlink">The <see cref="WorksheetHyperlink"/> to add to the collection.</param>
        /// <exception cref="ArgumentNullException">The 'hyperlink' cannot be null.</exception>
        /// <exception cref="ArgumentException">The 'hyperlink' cannot be already owned by another worksheet or cell.</exception>
        public void Add(WorksheetHyperlink hyperlink)
        {
            // Add is Insert at the end, so it runs the same ownership checks.
            Insert(Count, hyperlink);
        }

        /// <summary>
        /// Clears all <see cref="WorksheetHyperlink"/>s from the <see cref="WorksheetHyperlinkCollection"/>.
        /// </summary>
        public void Clear()
        {
            // Removing from the end keeps the remaining indexes valid.
            for (int i = _hyperlinks.Count - 1; i >= 0; i--)
                RemoveAtHelper(i, true);
        }

        /// <summary>
        /// Determines whether the <see cref="WorksheetHyperlinkCollection"/> contains a <see cref="WorksheetHyperlink"/> that matches the specified instance.
        /// </summary>
        /// <param name="hyperlink">The <see cref="WorksheetHyperlink"/> to find in the collection.</param>
        /// <returns>
        /// Returns true if the <see cref="WorksheetHyperlinkCollection"/> contains the specified <see cref="WorksheetHyperlink"/> instance. Otherwise false;
        /// </returns>
        public bool Contains(WorksheetHyperlink hyperlink)
        {
            return _hyperlinks.Contains(hyperlink);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through all the <see cref="WorksheetHyperlink"/> objects in this collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator&lt;WorksheetHyperlink&gt;"/> instance.</returns>
        public IEnumerator<WorksheetHyperlink> GetEnumerator()
        {
            return _hyperlinks.GetEnumerator();
        }

        /// <summary>
        /// Inserts a <see cref="WorksheetHyperlink"/> to the collection at the specified index.
        /// </summary>
        /// <param name="index">The location in the <see cref="WorksheetHyperlinkCollection"/> that the hyperlink should be inserted.</param>
        /// <param name="hyperlink">The <see cref="WorksheetHyperlink"/> object to insert into this <see cref="WorksheetHyperlinkCollection"/>.</param>
        /// <exception cref="ArgumentOutOfRangeException">The specified 'index' is not within the bounds of this <see cref="WorksheetHyperlinkCollection"/>.</exception>
        /// <exception cref="ArgumentNullException">The 'hyperlink' cannot be null.</exception>
        /// <exception cref="ArgumentException">The 'hyperlink' cannot be already owned by another worksheet or cell.</exception>
        public void Insert(int index, WorksheetHyperlink hyperlink)
        {
            // Always false here, so Insert always writes the cell value.
            bool operationIsUndo = false;

            // Index equal to Count is allowed and appends.
            if (index < 0 || this.Count < index)
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

            if (hyperlink == null)
                throw new System.ArgumentNullException("hyperlink");

            // A hyperlink can belong to one collection at a time; it must be removed before being
            // added elsewhere.
            if (hyperlink.Worksheet != null)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

            // Reading these getters while detached resolves nothing, so string sources pass these
            // checks.
            WorksheetCell cell = hyperlink.SourceCell;

            if (cell != null && cell.Worksheet != this._worksheet)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

            WorksheetRegion region = hyperlink.SourceRegion;

            if (region != null && region.Worksheet != this._worksheet)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

            // Inserted before SetWorksheet, because the SourceRegion getter only uses the snapshot
            // for hyperlinks in the collection.
            _hyperlinks.Insert(index, hyperlink);

            hyperlink.SetWorksheet(this._worksheet, true, !operationIsUndo);
        }

        /// <summary>
        /// Removes the specified <see cref="WorksheetHyperlink"/> from the <see cref="WorksheetHyperlinkCollection"/>.
        /// </summary>
        /// <param name="hyperlink">The <see cref="WorksheetHyperlink"/> to remove.</param>
        /// <returns>
        /// Returns true if the <see cref="WorksheetHyperlink"/> was successfully removed from the <see cref="WorksheetHyperlinkCollection"/>, otherwise false. This return value is also false if 'hyperlink' is not found in the original <see cref="WorksheetHyperlinkCollection"/>.
        /// </returns>
        public bool Remove(WorksheetHyperlink hyperlink)
        {
            int index = _hyperlinks.IndexOf(hyperlink);

            if (index < 0)
                return false;

            RemoveAtHelper(index, true);

            return true;
        }

        /// <summary>
        /// Removes a <see cref="WorksheetHyperlink"/> from the <see cref="WorksheetHyperlinkCollection"/> at the specified index.
        /// </summary>
        /// <param name="index">The index of the <see cref="WorksheetHyperlink"/> to remove</param>
        /// <exception cref="ArgumentOutOfRangeException">The specified 'index' is not within the bounds of this <see cref="WorksheetHyperlinkCollection"/>.</exception>
        public void RemoveAt(int index)
        {
            if (index < 0 || this.Count <= index)
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

            RemoveAtHelper(index, true);
        }

        #endregion // IList<WorksheetHyperlink Members

        #region Internal Methods

        /// <summary>
        /// Applies every hyperlink's stored address once the shift has finished, so the result does
        /// not depend on the order links were added.
        /// </summary>
        internal void OnAfterShiftOperationEnded()
        {
            // We need to set the address of every hyperlink's source cell back to its original cell.  This would be necessary 
            //  in the case that we are performing an undo operation on a "Add row, Delete row, Add column, Delete column" or any other 
            //  worksheet operation.  In this case the hyperlink redo will be invoked first, and if we don't restore the original address here 
            //  the original address will no longer be available, and therefore re-applying the hyperlink would be dependent on the 
            //  sequence in which the hyperlinks were added.
            foreach (WorksheetHyperlink link in this)
            {
                link.RestoreSourceRegionAddress(this._worksheet, link.SourceRegionAddressSnapshot);
            }
        }

        /// <summary>
        /// We are going to let hyperlink addresses update the ranges they reference through the cell shift operations.
        /// That way the dependency is on the shifted cells/regions instead of on the sequence in which the link was 
        /// set.  The dependency on the current sequence does not work in undo/redo scenarios of Insert Row, Insert Column, Delete Row, Delete Column.
        /// </summary>
        /// <param name="shiftOperation"></param>
        /// <param name="operationOverride"></param>
        internal void PerformShift(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            // Hold on to the source address and restore it in OnAfterShiftOperationEnded.
            // The list count is re-evaluated so that we can iterate it while we shift and delete hyperlinks.
            for (int i = 0; i < _hyperlinks.Count; i++)
            {
                WorksheetHyperlink link = _hyperlinks[i];
                
                // Take a snapshot of the current address
                link.SnapshotSourceRegionAddress();

                // If this is being performed in an undo operation then the link redo will take care of restoring the address
                if (operationOverride == null || !operationOverride.IsUndoOperation)
                {
                    // The shift is applied to a copy; the hyperlink takes the result through
                    // SetNewSourceRegionAddress.
                    WorksheetRegionAddress addressInformation = link.SourceRegionAddressSnapshot;
                    ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref addressInformation, false);

                    if (shiftResult.DidShift)
                    {
                        if (shiftResult.IsDeleted)
                        {
                            // The index steps back after removal so the next hyperlink is not
                            // skipped.
                            _hyperlinks.RemoveAt(i);
                            // Detaching also resets the removed link's style because the default
                            // changeStyle is true.
                            link.SetWorksheet(null);
                            i--;
                        }
                        else
                        {
                            link.SetNewSourceRegionAddress(addressInformation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes without bounds checks; callers pass indexes already known to be valid.
        /// </summary>
        internal void RemoveAtHelper(int index, bool removeHyperlinkStyle = true)
        {
            WorksheetHyperlink hyperlink = _hyperlinks[index];
            // Removed before the snapshot, so the SourceRegion getter no longer uses it during
            // detach.
            _hyperlinks.RemoveAt(index);

            // Take a snapshot of the address before removing it
            hyperlink.SnapshotSourceRegionAddress();
            // A false flag leaves the hyperlink style on the cells.
            hyperlink.SetWorksheet(null, removeHyperlinkStyle);
        }

        #endregion // Internal Methods



        #region Public properties

        /// <summary>
        /// Returns the number of links in the collection.
        /// </summary>
        public int Count { get { return _hyperlinks.Count; } }

        /// <summary>
        /// Returns the <see cref="WorksheetHyperlink"/> at the specified index.
        /// </summary>
        public WorksheetHyperlink this[int index]
        {
            get
            {
                if (index < 0 || Count <= index)
                    throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

                return _hyperlinks[index];
            }
        }

        #endregion // Public properties


    }
}
