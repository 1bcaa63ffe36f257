using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A set of cells of one worksheet, kept as rectangular regions that do not overlap; used for
	/// the cells a data validation rule or a conditional format applies to.
	/// </summary>
	public class WorksheetReferenceCollection : IEnumerable<WorksheetRegion>
	{
		#region Member Variables

		private readonly Worksheet _worksheet;
		private readonly List<WorksheetRegionAddress> _regions = new List<WorksheetRegionAddress>();

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty collection for <paramref name="worksheet"/>.
		/// </summary>
		public WorksheetReferenceCollection(Worksheet worksheet)
		{
			if (worksheet == null)
				throw new ArgumentNullException("worksheet");

			this._worksheet = worksheet;
		}

		/// <summary>
		/// Creates a collection holding the cells of <paramref name="region"/>.
		/// </summary>
		public WorksheetReferenceCollection(WorksheetRegion region)
			: this(region.Worksheet)
		{
			this.Add(region);
		}

		/// <summary>
		/// Creates a collection holding <paramref name="cell"/>.
		/// </summary>
		public WorksheetReferenceCollection(WorksheetCell cell)
			: this(cell.Worksheet)
		{
			this.Add(cell);
		}

		#endregion // Constructors

		#region Methods

		/// <summary>Adds the cells of <paramref name="region"/>.</summary>
		public void Add(WorksheetRegion region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			if (region.Worksheet != this._worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_RegionFromOtherWorksheet"), "region");

			this.Add(region.Address);
		}

		/// <summary>Adds <paramref name="cell"/>.</summary>
		public void Add(WorksheetCell cell)
		{
			if (cell == null)
				throw new ArgumentNullException("cell");

			WorksheetCellAddress address = new WorksheetCellAddress(cell.RowIndex, (short)cell.ColumnIndex);
			this.Add(new WorksheetRegionAddress(address, address));
		}

		/// <summary>
		/// Adds the cells of a list of addresses separated by spaces or the list separator, such as "A1:B2 D4".
		/// </summary>
		public void Add(string references, CellReferenceMode cellReferenceMode)
		{
			if (string.IsNullOrEmpty(references))
				return;

			foreach (string part in references.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (WorksheetRegion region in this._worksheet.GetRegions(part, cellReferenceMode))
					this.Add(region);
			}
		}

		internal void Add(WorksheetRegionAddress address)
		{
			// Only the part not already in the collection is added, so regions never overlap.
			List<WorksheetRegionAddress> pieces = new List<WorksheetRegionAddress> { address };

			foreach (WorksheetRegionAddress existing in this._regions)
			{
				List<WorksheetRegionAddress> remaining = new List<WorksheetRegionAddress>();
				foreach (WorksheetRegionAddress piece in pieces)
					Subtract(piece, existing, remaining);

				pieces = remaining;
			}

			this._regions.AddRange(pieces);
		}

		/// <summary>Removes all cells.</summary>
		public void Clear()
		{
			this._regions.Clear();
		}

		/// <summary>Whether <paramref name="cell"/> is in the collection.</summary>
		public bool Contains(WorksheetCell cell)
		{
			if (cell == null || cell.Worksheet != this._worksheet)
				return false;

			foreach (WorksheetRegionAddress region in this._regions)
			{
				if (region.FirstRowIndex <= cell.RowIndex && cell.RowIndex <= region.LastRowIndex
					&& region.FirstColumnIndex <= cell.ColumnIndex && cell.ColumnIndex <= region.LastColumnIndex)
					return true;
			}

			return false;
		}

		/// <summary>Removes the cells of <paramref name="region"/>.</summary>
		public void Remove(WorksheetRegion region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			this.Remove(region.Address);
		}

		/// <summary>Removes <paramref name="cell"/>.</summary>
		public void Remove(WorksheetCell cell)
		{
			if (cell == null)
				throw new ArgumentNullException("cell");

			WorksheetCellAddress address = new WorksheetCellAddress(cell.RowIndex, (short)cell.ColumnIndex);
			this.Remove(new WorksheetRegionAddress(address, address));
		}

		internal void Remove(WorksheetRegionAddress address)
		{
			List<WorksheetRegionAddress> remaining = new List<WorksheetRegionAddress>();

			foreach (WorksheetRegionAddress region in this._regions)
				Subtract(region, address, remaining);

			this._regions.Clear();
			this._regions.AddRange(remaining);
		}

		/// <summary>
		/// Adds to <paramref name="result"/> the parts of <paramref name="region"/> outside <paramref name="removed"/>:
		/// up to four rectangles above, below, left and right of the overlap.
		/// </summary>
		private static void Subtract(WorksheetRegionAddress region, WorksheetRegionAddress removed, List<WorksheetRegionAddress> result)
		{
			if (!region.IntersectsWith(removed))
			{
				result.Add(region);
				return;
			}

			int overlapFirstRow = Math.Max(region.FirstRowIndex, removed.FirstRowIndex);
			int overlapLastRow = Math.Min(region.LastRowIndex, removed.LastRowIndex);

			if (region.FirstRowIndex < overlapFirstRow)
				result.Add(new WorksheetRegionAddress(region.FirstRowIndex, overlapFirstRow - 1, region.FirstColumnIndex, region.LastColumnIndex));

			if (overlapLastRow < region.LastRowIndex)
				result.Add(new WorksheetRegionAddress(overlapLastRow + 1, region.LastRowIndex, region.FirstColumnIndex, region.LastColumnIndex));

			if (region.FirstColumnIndex < removed.FirstColumnIndex)
				result.Add(new WorksheetRegionAddress(overlapFirstRow, overlapLastRow, region.FirstColumnIndex, (short)(removed.FirstColumnIndex - 1)));

			if (removed.LastColumnIndex < region.LastColumnIndex)
				result.Add(new WorksheetRegionAddress(overlapFirstRow, overlapLastRow, (short)(removed.LastColumnIndex + 1), region.LastColumnIndex));
		}

		/// <summary>
		/// The regions of <paramref name="worksheet"/> listed in <paramref name="references"/>,
		/// separated by spaces or the culture's list separator.
		/// </summary>
		internal static List<WorksheetRegion> GetRegions(Worksheet worksheet, string references, CellReferenceMode cellReferenceMode, System.Globalization.CultureInfo culture)
		{
			WorksheetReferenceCollection collection = new WorksheetReferenceCollection(worksheet);
			collection.Add(references, cellReferenceMode);
			return new List<WorksheetRegion>(collection);
		}

		/// <summary>
		/// Writes region addresses in <paramref name="cellReferenceMode"/>, joined by <paramref name="separator"/>.
		/// </summary>
		internal static string ToStringHelper(CellReferenceMode cellReferenceMode, Worksheet worksheet, IEnumerable<WorksheetRegionAddress> addresses, string separator)
		{
			StringBuilder sb = new StringBuilder();
			WorkbookFormat format = worksheet.Workbook == null ? WorkbookFormat.Excel2007 : worksheet.Workbook.CurrentFormat;

			foreach (WorksheetRegionAddress address in addresses)
			{
				if (sb.Length > 0)
					sb.Append(separator);

				sb.Append(address.ToString(true, true, format, cellReferenceMode));
			}

			return sb.ToString();
		}

		// The regions in the reference mode given, separated by spaces (as in an sqref attribute).
		internal string ToString(CellReferenceMode cellReferenceMode)
		{
			return ToStringHelper(cellReferenceMode, this._worksheet, this._regions, " ");
		}

		/// <summary>The regions, as a list of addresses separated by spaces.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			foreach (WorksheetRegionAddress region in this._regions)
			{
				if (sb.Length > 0)
					sb.Append(' ');

				sb.Append(region.ToString());
			}

			return sb.ToString();
		}

		/// <inheritdoc />
		public IEnumerator<WorksheetRegion> GetEnumerator()
		{
			foreach (WorksheetRegionAddress address in this._regions)
				yield return this._worksheet.GetCachedRegion(address);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods

		#region Properties

		/// <summary>The regions of the collection.</summary>
		internal List<WorksheetRegionAddress> Regions
		{
			get { return this._regions; }
		}

		/// <summary>The top-left cell of all the regions, or null when the collection is empty.</summary>
		public WorksheetCell TopLeftCell
		{
			get
			{
				if (this._regions.Count == 0)
					return null;

				int row = int.MaxValue;
				int column = int.MaxValue;

				foreach (WorksheetRegionAddress region in this._regions)
				{
					row = Math.Min(row, region.FirstRowIndex);
					column = Math.Min(column, region.FirstColumnIndex);
				}

				return this._worksheet.Rows[row].Cells[column];
			}
		}

		/// <summary>The worksheet the cells are on.</summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet; }
		}

		#endregion // Properties
	}
}
