/*
 * Builds up the smallest rectangle of worksheet cells that covers every cell or region passed to
 * Union. It starts empty, with every index at -1, and each Union call widens the first and last
 * row and column bounds just enough. ToRegionAddress turns the bounds into a region address, or
 * the invalid reference while still empty. ToString writes the corners as Excel 2007 cell
 * references.
 */
using System;

namespace Infragistics.Documents.Excel;

/// <summary>
///   A structure used to efficiently combine cell and region addresses to create a larger region address. 
/// </summary>
internal class MutableWorksheetRegionAddress
{
   #region Member Variables

   /// <summary>
   /// After Clear all four bounds are -1; once anything has been added they hold the covering
   /// rectangle.
   /// </summary>
   private short _firstColumnIndex;
   private int _firstRowIndex;
   private short _lastColumnIndex;
   private int _lastRowIndex;

   #endregion  // Member Variables

   #region Constructor

   internal MutableWorksheetRegionAddress()
   {            
      this.Clear();
   }

   #endregion  // Constructor

   #region Properties

   #region FirstColumnIndex

   internal short FirstColumnIndex => _firstColumnIndex;

   #endregion // FirstColumnIndex

   #region FirstRowIndex

   internal int FirstRowIndex => _firstRowIndex;

   #endregion //FirstRowIndex

   #region IsEmpty

   internal bool IsEmpty
   {
      get
      {
         // Clear and the empty branches of both Union overloads set all four fields together, so
         // testing one field is enough.
         return _firstColumnIndex < 0;
      }
   }

   #endregion // IsEmpty

   #region IsSingleCell
   public bool IsSingleCell
   {
      get
      {
         return (_firstColumnIndex == _lastColumnIndex) && (_firstRowIndex == _lastRowIndex);
      }
   }
   #endregion  // IsSingleCell

   #region LastColumnIndex

   internal short LastColumnIndex => _lastColumnIndex;

   #endregion // LastColumnIndex

   #region LastRowIndex

   internal int LastRowIndex => _lastRowIndex;

   #endregion //LastRowIndex

   #endregion  // Properties

   #region Methods

   #region Clear

   internal void Clear()
   {
      // -1 in every bound marks the empty state that the Union overloads look for.
      _firstColumnIndex = (_lastColumnIndex = -1);
      _firstRowIndex = (_lastRowIndex = -1);
   }

   #endregion // Clear

   #region ToRegionAddress

   internal WorksheetRegionAddress ToRegionAddress()
   {
      // An empty accumulator returns InvalidReference rather than a region built from the -1
      // markers.
      if (this.IsEmpty)
         return WorksheetRegionAddress.InvalidReference;

      return new WorksheetRegionAddress(_firstRowIndex, _lastRowIndex, _firstColumnIndex, _lastColumnIndex);
   }

   #endregion // ToRegionAddress

   #region ToString

   public override string ToString()
   {
      return this.ToString(CellReferenceMode.A1, true);
   }

   internal string ToString(CellReferenceMode mode, bool isRelative)
   {
      // isRelative is passed for both the row and the column, so a corner is fully relative or
      // fully absolute.
      string first = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(_firstRowIndex, _firstColumnIndex, WorkbookFormat.Excel2007, isRelative, isRelative, -1, -1, false, mode);

      // When the bounds cover two or more cells, the first and last corners are joined with a
      // colon.
      if (this.IsSingleCell)
         return first;
      else
         return string.Format("{0}{1}{2}", first, ':', Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(_lastRowIndex, _lastColumnIndex, WorkbookFormat.Excel2007, isRelative, isRelative, -1, -1, false, mode));
   }

   #endregion // ToString

   #region Union

   internal void Union(int row, short column)
   {
      if (this.IsEmpty)
      {
         _firstRowIndex = _lastRowIndex = row;
         _firstColumnIndex = _lastColumnIndex = column;
         return;
      }

      // The else-if is enough because, once not empty, first <= last: for rows 5..8, Union(2, c)
      // moves only the first row to 2.
      if (row < _firstRowIndex)
         _firstRowIndex = row;
      else if (row > _lastRowIndex)
         _lastRowIndex = row;

      if (column < _firstColumnIndex)
         _firstColumnIndex = column;
      else if (column > _lastColumnIndex)
         _lastColumnIndex = column;
   }

   internal void Union(WorksheetCellAddress cellAddress)
   {
      // Uses the row and column overload, so a single cell grows the bounds in the same way.
      this.Union(cellAddress.RowIndex, cellAddress.ColumnIndex);
   }

   internal void Union(WorksheetRegionAddress regionAddress)
   {
      if (this.IsEmpty)
      {
         // The first region is copied as it is, with no check of its bounds.
         _firstColumnIndex = regionAddress.FirstColumnIndex;
         _firstRowIndex = regionAddress.FirstRowIndex;
         _lastColumnIndex = regionAddress.LastColumnIndex;
         _lastRowIndex = regionAddress.LastRowIndex;
      }
      else
      {
         // Each side grows independently: rows 3..6 joined with region rows 1..4 give rows 1..6.
         _firstColumnIndex = Math.Min(_firstColumnIndex, regionAddress.FirstColumnIndex);
         _firstRowIndex = Math.Min(_firstRowIndex, regionAddress.FirstRowIndex);
         _lastColumnIndex = Math.Max(_lastColumnIndex, regionAddress.LastColumnIndex);
         _lastRowIndex = Math.Max(_lastRowIndex, regionAddress.LastRowIndex);
      }
   }

   #endregion  // Union

   #endregion  // Methods
}
