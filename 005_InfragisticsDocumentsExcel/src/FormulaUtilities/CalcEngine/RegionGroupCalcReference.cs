/*
 * Builds a reference to several regions of one worksheet from a cell, region or group reference,
 * and combines two such groups by intersection, bounding range or union. Each combination goes
 * through Create, which gives null for no regions, a cell or region reference for one region, and
 * a new group only for two or more. Engine queries on a group are answered region by region,
 * mostly by asking each region's own calc reference. The region list is shared through a read-only
 * wrapper by Context, GetRegionGroup and Regions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// A reference to several regions of one worksheet, as made by the union operator (A1:B2,D4).
	/// It also gives the reference operators (intersection, range, union) their results.
	/// </summary>
	internal sealed class RegionGroupCalcReference : RefBase
	{
		#region Member Variables

		/// <summary>
		/// Never empty in groups made here, because FromReference and Create return null for no
		/// regions; ColumnIndex and Row read _regions[0] and rely on this.
		/// </summary>
		private readonly List<WorksheetRegion> _regions;
		/// <summary>
		/// Wraps _regions rather than copying it, so callers see the same regions but cannot add or
		/// remove any.
		/// </summary>
		private readonly ReadOnlyCollection<WorksheetRegion> _readOnlyRegions;
		private readonly Worksheet _worksheet;

		#endregion // Member Variables

		#region Constructor

		private RegionGroupCalcReference(Worksheet worksheet, List<WorksheetRegion> regions)
		{
			this._worksheet = worksheet;
			this._regions = regions;
			this._readOnlyRegions = new ReadOnlyCollection<WorksheetRegion>(regions);
		}

		#endregion // Constructor

		#region Static Methods

		/// <summary>
		/// The regions of a cell, region or region group reference as a group, or null for other references.
		/// </summary>
		public static RegionGroupCalcReference FromReference(IExcelCalcReference reference)
		{
			// Anything that does not resolve to a RefBase gives null.
			RefBase refBase = ExcelCalcEngine.GetResolvedReference(reference) as RefBase;

			if (refBase == null)
				return null;

			// An existing group is returned as it is, without a copy.
			RegionGroupCalcReference group = refBase as RegionGroupCalcReference;
			if (group != null)
				return group;

			IList<WorksheetRegion> regions = refBase.GetRegionGroup();
			if (regions == null)
			{
				// Without a region group, only a cell reference that has a worksheet and a row
				// becomes a one-cell region; any other reference gives null.
				Worksheet cellWorksheet = refBase.Worksheet;
				if (cellWorksheet == null || refBase.Row == null || !(refBase is CellCalcReferenceBase))
					return null;

				int row = refBase.RowIndex;
				short column = refBase.ColumnIndex;
				regions = new WorksheetRegion[] { cellWorksheet.GetCachedRegion(row, column, row, column) };
			}

			if (regions.Count == 0)
				return null;

			// FromReference gives null when the regions lie on more than one worksheet.
			Worksheet worksheet = regions[0].Worksheet;
			foreach (WorksheetRegion region in regions)
			{
				if (region.Worksheet != worksheet)
					return null;
			}

			// The list is copied, so later changes to the source list do not reach this group.
			return new RegionGroupCalcReference(worksheet, new List<WorksheetRegion>(regions));
		}

		/// <summary>
		/// The cells both references cover, or null when they share none.
		/// </summary>
		public static IExcelCalcReference Intersect(RegionGroupCalcReference first, RegionGroupCalcReference second)
		{
			List<WorksheetRegion> result = new List<WorksheetRegion>();

			foreach (WorksheetRegion a in first._regions)
			{
				foreach (WorksheetRegion b in second._regions)
				{
					// Every pair of regions is clipped; for A1:C3 and B2:D4, rows run from
					// max(0,1)=1 to min(2,3)=2 and columns from 1 to 2, giving B2:C3. Overlapping
					// pairs can yield overlapping results.
					int firstRow = Math.Max(a.FirstRow, b.FirstRow);
					int lastRow = Math.Min(a.LastRow, b.LastRow);
					int firstColumn = Math.Max(a.FirstColumn, b.FirstColumn);
					int lastColumn = Math.Min(a.LastColumn, b.LastColumn);

					if (firstRow <= lastRow && firstColumn <= lastColumn)
						result.Add(first._worksheet.GetCachedRegion(firstRow, firstColumn, lastRow, lastColumn));
				}
			}

			return Create(first._worksheet, result);
		}

		/// <summary>
		/// The smallest region that covers both references.
		/// </summary>
		public static IExcelCalcReference Range(RegionGroupCalcReference first, RegionGroupCalcReference second)
		{
			// The start values let the first region set all four bounds. For A1 and C3 the result
			// is A1:C3, which also covers the cells between them.
			int firstRow = int.MaxValue, firstColumn = int.MaxValue, lastRow = -1, lastColumn = -1;

			foreach (RegionGroupCalcReference group in new RegionGroupCalcReference[] { first, second })
			{
				foreach (WorksheetRegion region in group._regions)
				{
					firstRow = Math.Min(firstRow, region.FirstRow);
					firstColumn = Math.Min(firstColumn, region.FirstColumn);
					lastRow = Math.Max(lastRow, region.LastRow);
					lastColumn = Math.Max(lastColumn, region.LastColumn);
				}
			}

			return Create(first._worksheet, new List<WorksheetRegion> { first._worksheet.GetCachedRegion(firstRow, firstColumn, lastRow, lastColumn) });
		}

		/// <summary>
		/// The regions of both references together.
		/// </summary>
		public static IExcelCalcReference Union(RegionGroupCalcReference first, RegionGroupCalcReference second)
		{
			// The first group's regions come first, and regions both groups share are kept twice.
			List<WorksheetRegion> regions = new List<WorksheetRegion>(first._regions);
			regions.AddRange(second._regions);
			return Create(first._worksheet, regions);
		}

		/// <summary>
		/// A reference to the regions: null for none, the region's own reference for one.
		/// </summary>
		private static IExcelCalcReference Create(Worksheet worksheet, List<WorksheetRegion> regions)
		{
			if (regions.Count == 0)
				return null;

			if (regions.Count == 1)
			{
				WorksheetRegion region = regions[0];

				// A one-cell region such as B2:B2 becomes the cell's own reference rather than a
				// region reference.
				if (region.FirstRow == region.LastRow && region.FirstColumn == region.LastColumn)
					return worksheet.Rows[region.FirstRow].GetCellCalcReference((short)region.FirstColumn);

				return region.CalcReference;
			}

			return new RegionGroupCalcReference(worksheet, regions);
		}

		#endregion // Static Methods

		#region Base Class Overrides

		public override short ColumnIndex
		{
			// The first region's top-left cell stands for the whole group here and in Row.
			get { return (short)this._regions[0].FirstColumn; }
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			foreach (WorksheetRegion region in this._regions)
			{
				if (region.CalcReference.ContainsReference(inReference))
					return true;
			}

			return false;
		}

		public override object Context
		{
			get { return this._readOnlyRegions; }
		}

		public override string ElementName
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				foreach (WorksheetRegion region in this._regions)
				{
					if (sb.Length > 0)
						sb.Append(',');

					sb.Append(region.CalcReference.ElementName);
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Regions are compared pairwise in order, so the same regions listed in another order do
		/// not match.
		/// </summary>
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			RegionGroupCalcReference other = resolvedReference as RegionGroupCalcReference;

			if (other == null || other._regions.Count != this._regions.Count)
				return false;

			for (int i = 0; i < this._regions.Count; i++)
			{
				if (this._regions[i] != other._regions[i])
					return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			int hash = 0;

			// Shifting before each XOR lets region order change the hash, in step with the ordered
			// equality check.
			foreach (WorksheetRegion region in this._regions)
				hash = (hash << 3) ^ region.GetHashCode();

			return hash;
		}

		public override IList<WorksheetRegion> GetRegionGroup()
		{
			return this._readOnlyRegions;
		}

		public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
		{
			// A target on another worksheet never intersects, whatever its address.
			if (targetWorksheet != this._worksheet)
				return false;

			foreach (WorksheetRegion region in this._regions)
			{
				if (region.Address.IntersectsWith(targetRegionAddress))
					return true;
			}

			return false;
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			// Each region of inReference must fit inside a single region of this group. Against
			// the group A1,B1, the region A1:B1 is not covered, because neither region holds it
			// whole.
			foreach (WorksheetRegion inRegion in CalcUtilities.GetRegionGroup(inReference))
			{
				bool isCovered = false;

				foreach (WorksheetRegion region in this._regions)
				{
					if (region.Worksheet == inRegion.Worksheet && region.Address.Contains(inRegion.Address))
					{
						isCovered = true;
						break;
					}
				}

				if (!isCovered)
					return false;
			}

			return true;
		}

		public override IExcelCalcReferenceCollectionEx References
		{
			get { return new GroupReferencesCollection(this); }
		}

		public override WorksheetRow Row
		{
			get { return this._worksheet.Rows[this._regions[0].FirstRow]; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				// One array per region, in group order, so the value keeps the regions apart
				// instead of merging them.
				ArrayProxy[] arrays = new ArrayProxy[this._regions.Count];

				for (int i = 0; i < arrays.Length; i++)
					arrays[i] = new RegionCalcReference.RegionArrayProxy(this._regions[i]);

				return new ExcelCalcValue(arrays);
			}
		}

		public override Worksheet Worksheet
		{
			get { return this._worksheet; }
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>The regions.</summary>
		public IList<WorksheetRegion> Regions
		{
			get { return this._readOnlyRegions; }
		}

		#endregion // Properties

		#region GroupReferencesCollection

		/// <summary>The cells of all the regions, region by region.</summary>
		private sealed class GroupReferencesCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly RegionGroupCalcReference _owner;

			public GroupReferencesCollection(RegionGroupCalcReference owner)
			{
				this._owner = owner;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				// Cells are produced lazily, region by region, so a cell in two overlapping
				// regions is produced twice.
				foreach (WorksheetRegion region in this._owner._regions)
				{
					foreach (IExcelCalcReference cell in region.CalcReference.References)
						yield return cell;
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		#endregion // GroupReferencesCollection
	}
}
