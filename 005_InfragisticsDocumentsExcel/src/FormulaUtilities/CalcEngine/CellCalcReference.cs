using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Class representing a reference to a specific cell within a specific worksheet.
	/// </summary>
	/// <remarks>
	/// Represents a reference to a specific cell within a specific worksheet.
	/// <para><b>Note:</b> The row and column are based from zero, meaning the first row and column are zero.
	/// So if a cell is in the second row and second column its actual row and column within Excel will be one.</para>
	/// <para>
	/// A <see cref="CellCalcReference"/> can be found in a variety of places.  For example within an <see cref="System.Collections.Generic.IList{T}"/> of reference objects
	/// if a cell has four other cells referencing it.
	/// </para>
	/// </remarks>
	sealed class CellCalcReference : CellCalcReferenceBase
    {
        /// <summary>
        /// One cached instance per thread, so GetOrCreate and Free need no locking. An instance
        /// freed on one thread is only reused on that thread.
        /// </summary>
        [ThreadStatic]
        private static CellCalcReference _cachedInstance;

        #region Methods

        #region Constructors

        #region CellCalcReference
        /// <summary>
        /// Initializes a new instance of <see cref="CellCalcReference"/>
        /// </summary>
        public CellCalcReference(WorksheetRow row, short columnIndex)
            : base(row, columnIndex)
        {
        }
        #endregion // CellCalcReference
        #endregion // Constructors

        #region GetOrCreate
        /// <summary>
        /// Returns the instance cached by Free when there is one. The caller owns the result until
        /// it calls Free.
        /// </summary>
        internal static CellCalcReference GetOrCreate(WorksheetRow row, short columnIndex)
        {
            // Create a CellCalcReference instance re-using it if possible
            CellCalcReference retValue = _cachedInstance;

            if (retValue != null)
            {
                // The slot is cleared before reuse so a second call on this thread cannot hand out
                // the same instance twice.
                _cachedInstance = null;
                retValue.Initialize(row, columnIndex);
            }
            else
                retValue = new CellCalcReference(row, columnIndex);

            return retValue;
        }
        #endregion // GetOrCreate

        #region ContainsReference

        /// <summary>
		/// Indicates if the recipient reference contains the specified reference.
		/// </summary>
        public override bool ContainsReference(IExcelCalcReference inReference)
		{
			RefBase resolvedReference = ExcelCalcEngine.GetResolvedReference( inReference ) as RefBase;

			// Unresolved references and named references never count as containing this cell.
			if ( resolvedReference == null || resolvedReference is NamedCalcReferenceBase )
				return false;

			CellCalcReference resolvedCell = resolvedReference as CellCalcReference;

			// if the passed in referece is a CellCalcReference return true
			// if the 2 cells are the same
			if ( resolvedCell != null )
				return this == resolvedCell;

			// get the reference's region group
			IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup( resolvedReference );

			// loop over the regions and return true if we get a hit
			for ( int i = 0; i < regionGroup.Count; i++ )
			{
                // Any region in the group that covers this cell is enough.
                if (regionGroup[i].Contains(this._rowReadOnly, this._columnIndexReadOnly))
					return true;
			}

			return false;
		}

		#endregion // ContainsReference

		#region EqualsReferenceHelper
		/// <summary>
		/// Indicates if the current reference is equal to the passed in resolved reference.
		/// </summary>
        protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			CellCalcReference cellReference = resolvedReference as CellCalcReference;

			// null check
			if ( cellReference == null )
				return false;

			// compare each internal member for equality and return
            return (this._rowReadOnly == cellReference._rowReadOnly)
                && (this._columnIndexReadOnly == cellReference._columnIndexReadOnly);
        }
        #endregion // EqualsReferenceHelper

        #region GetHashCode
        /// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
        public sealed override int GetHashCode()
        {
            // The column index is moved into the upper 16 bits before mixing with the row hash;
            // column 5 contributes 5 << 16 = 327680.
            return this._rowReadOnly.GetHashCode() ^ (this._columnIndexReadOnly << 16);
        }
        #endregion // GetHashCode

        #region IsSubsetReference
        /// <summary>
        /// Indicates if the specified reference refers only to this cell.
        /// </summary>
        public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
        {
            RefBase resolvedReference = ExcelCalcEngine.GetResolvedReference(inReference) as RefBase;

            if (resolvedReference == null || resolvedReference is NamedCalcReferenceBase)
                return false;

            CellCalcReference resolvedCell = resolvedReference as CellCalcReference;

            // if the passed in reference is a CellCalcReference return true
            // if the 2 cells are the same
            if (resolvedCell != null)
                return this == resolvedCell;

            // get the reference's region group
            IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup(resolvedReference);

            // loop over the regions and return false if we find a cell that isn't us
            for (int i = 0; i < regionGroup.Count; i++)
            {
                WorksheetRegion region = regionGroup[i];

                // Every region must be this one cell. A larger region or a different cell means
                // the reference covers more than this cell.
                if (!region.IsSingleCell ||
                    region.TopRow != this._rowReadOnly ||
                    region.FirstColumnInternal != this._columnIndexReadOnly)
                    return false;
            }

            // An empty region group gives false, not true.
            return regionGroup.Count > 0;
        }
        #endregion IsSubsetReference

        #region EnsureCalculated
        /// <summary>
		/// Ensures that the target cell being referenced by this <see cref="CellCalcReference"/>
		/// is calculated.
		/// </summary>
        public void EnsureCalculated()
        {
            var workbook = this.Workbook;
            // A reference with no workbook has nothing to calculate, so the call is skipped.
            if (workbook != null)
                workbook.EnsureCalculated(this);
		}
		#endregion // EnsureCalculated

        #region Free

        internal void Free()
        {
            // Clears the row so the cached instance does not keep a worksheet reachable between
            // uses.
            this.Initialize(null, 0);

            // Only the most recently freed instance is kept. It must not be used after this call,
            // since GetOrCreate may hand it out again.
            _cachedInstance = this;
        }

        #endregion // Free

        #region ShouldBeRecalculatedOnNextLoad

        public bool ShouldBeRecalculatedOnNextLoad()
        {
            // Dirty or circular cells need recalculation, as do cells whose formula is flagged
            // HasAlwaysDirty.
            if (this.IsDirty || this.IsInCircularity)
                return true;

            SingleTargetFormula formula = this.Formula;
            if (formula != null && formula.HasAlwaysDirty)
                return true;

            return false;
        }

        #endregion // ShouldBeRecalculatedOnNextLoad
        #endregion // Methods
    }
}
