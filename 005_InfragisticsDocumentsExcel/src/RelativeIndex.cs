namespace Infragistics.Documents.Excel;
using System;
using Infragistics.Documents.Excel.Sorting;
/// <summary>
/// Relative index.
/// </summary>

public class RelativeIndex : ISortable, IEquatable<RelativeIndex>, IComparable<RelativeIndex>
{
  /// <summary>
  /// Initializes a new instance of the <see cref="T:Infragistics.Documents.Excel.RelativeIndex"/> class.
  /// </summary>
  /// <param name="index">The index.</param>
  /// <exception cref="T:System.ArgumentOutOfRangeException">
  /// Thrown when the <paramref name="index"/> is less than zero.
  /// </exception>
  public RelativeIndex(int index)
  {
    // Zero is the first row or column of the region, so only negative values are rejected.
    if (index < 0)
    {
      throw new ArgumentOutOfRangeException();
    }
    this._index = index;
    // The hash is computed once; it stays valid because _index is readonly.
    _hashCode = index.GetHashCode();
  }

  /// <summary>
  /// Determines whether this instance and another specified object are equal.
  /// </summary>
  /// <param name="obj">The object to compare</param>
  /// <returns>
  /// <c>true</c> if this instance is equal to a specified object; otherwise, <c>false</c>.
  /// If <paramref name="obj"/> is <c>null</c>, <c>false</c> is returned.
  /// </returns>
  public override bool Equals(object obj)
  {
    if (obj is RelativeIndex relIndex)
    {
      return relIndex._index == _index;
    }

    // A boxed int with the same value also counts as equal.
    if (obj is int i)
    {
      return _index == i;
    }

    // Any other type, including null, gives false here.
    return base.Equals(obj);
  }

  /// <summary>
  /// Gets a hash code for the relative index.
  /// </summary>
  /// <returns>The hash code.</returns>
  public override int GetHashCode() => _hashCode;

  /// <summary>
  /// Converts this instance to its string equivalent.
  /// </summary>
  /// <returns>The string equivalent of this instance.</returns>
  public override string ToString() => _index.ToString();

  /// <summary>
  /// Gets the index.
  /// </summary>
  /// <value>The index.</value>
  public int Index => _index;

  /// <summary>
  /// For a row sort the index selects a column, so it is checked against Width; otherwise it
  /// selects a row and is checked against Height.
  /// </summary>
  internal void ValidateInRegion(WorksheetRegion region, WorksheetSortType sortType = WorksheetSortType.Rows)
  {
    if (region == null)
    {
      throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_NoRegionHasBeenSpecified"));
    }
    if (sortType == WorksheetSortType.Rows)
    {
      if (this._index >= region.Width)
      {
        // An out-of-range index is tolerated only while the owning worksheet is loading; a region
        // with no worksheet still throws.
        if (region.Worksheet is not { IsLoading: true })
        {
          throw new IndexOutOfRangeException(Utilities.GetString("LE_ArgumentOutOfRange_RelativeColumnIndex"));
        }
      }
    }
    else
    {
      if (this._index >= region.Height)
      {
        if (region.Worksheet is not { IsLoading: true })
        {
          throw new IndexOutOfRangeException(Utilities.GetString("LE_ArgumentOutOfRange_RelativeRowIndex"));
        }
      }
    }
  }

	/// <summary>
	/// Compares this instance with another relative index.
	/// </summary>
	/// <param name="obj">The relative index to compare with.</param>
	/// <returns>A value indicating the relative order of the two indexes.</returns>
	public int CompareTo(RelativeIndex obj)
	{
		// A null argument orders this instance first.
		if (obj is null)
		{
			return -1;
		}
		return this._index.CompareTo(obj._index);
	}

	bool IEquatable<RelativeIndex>.Equals(RelativeIndex other)
	{
		return this._index == other._index;
	}

  private readonly int _index;
  private int _hashCode;
}
