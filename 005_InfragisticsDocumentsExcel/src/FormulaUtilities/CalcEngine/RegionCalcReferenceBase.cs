/*
 * Supplies the shared behaviour of references to one rectangular region of one worksheet;
 * subclasses give the Region and the row and column tests. Containment and subset checks turn the
 * other reference into its group of regions with CalcUtilities.GetRegionGroup, then compare
 * worksheet and address for each. Enumeration walks the region's cells row by row through a
 * collection object created once and kept. The position properties come from the region's top-left
 * cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Base for references to a rectangular region of one worksheet. The reference is enumerable:
	/// it stands for the cells of the region.
	/// </summary>
	internal abstract class RegionCalcReferenceBase : RefBase
	{
		/// <summary>
		/// Created on first access of References and then reused; it reads Region each time it
		/// enumerates, so it follows the current address.
		/// </summary>
		private RegionReferencesCollection _references;

		/// <summary>The region.</summary>
		public abstract WorksheetRegion Region { get; }

		/// <summary>
		/// The four public range tests only forward to these overrides.
		/// </summary>
		internal abstract bool ContainsColumnsOverride(short firstColumn, short lastColumn);
		internal abstract bool ContainsRowsOverride(int firstRow, int lastRow);
		internal abstract bool IntersectsWithColumnsOverride(short firstColumn, short lastColumn);
		internal abstract bool IntersectsWithRowsOverride(int firstRow, int lastRow);

		/// <summary>Whether the region covers the columns <paramref name="firstColumn"/> to <paramref name="lastColumn"/>.</summary>
		public bool ContainsColumns(short firstColumn, short lastColumn)
		{
			return this.ContainsColumnsOverride(firstColumn, lastColumn);
		}

		/// <summary>Whether the region covers the rows <paramref name="firstRow"/> to <paramref name="lastRow"/>.</summary>
		public bool ContainsRows(int firstRow, int lastRow)
		{
			return this.ContainsRowsOverride(firstRow, lastRow);
		}

		/// <summary>Whether the region shares a column with <paramref name="firstColumn"/> to <paramref name="lastColumn"/>.</summary>
		public bool IntersectsWithColumns(short firstColumn, short lastColumn)
		{
			return this.IntersectsWithColumnsOverride(firstColumn, lastColumn);
		}

		/// <summary>Whether the region shares a row with <paramref name="firstRow"/> to <paramref name="lastRow"/>.</summary>
		public bool IntersectsWithRows(int firstRow, int lastRow)
		{
			return this.IntersectsWithRowsOverride(firstRow, lastRow);
		}

		public override short ColumnIndex
		{
			get { return this.Region.Address.FirstColumnIndex; }
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			// Returns true as soon as any region in the other reference's group is on the same
			// worksheet and overlaps this one; an empty group gives false.
			IList<WorksheetRegion> regions = CalcUtilities.GetRegionGroup(inReference);
			WorksheetRegion region = this.Region;

			for (int i = 0; i < regions.Count; i++)
			{
				if (regions[i].Worksheet == region.Worksheet && regions[i].Address.IntersectsWith(region.Address))
					return true;
			}

			return false;
		}

		public override object Context
		{
			get { return this.Region; }
		}

		public override IList<WorksheetRegion> GetRegionGroup()
		{
			// A one-element group holding this reference's region.
			return new WorksheetRegion[] { this.Region };
		}

		public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
		{
			WorksheetRegion region = this.Region;
			return region.Worksheet == targetWorksheet && region.Address.IntersectsWith(targetRegionAddress);
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			// Every region in the group must be on this worksheet and inside this region, and an
			// empty group gives true. With this A1:C3, the group {A1, B2:C3} gives true, while
			// {A1, D1} gives false.
			IList<WorksheetRegion> regions = CalcUtilities.GetRegionGroup(inReference);
			WorksheetRegion region = this.Region;

			for (int i = 0; i < regions.Count; i++)
			{
				if (regions[i].Worksheet != region.Worksheet || !region.Address.Contains(regions[i].Address))
					return false;
			}

			return true;
		}

		public override IExcelCalcReferenceCollectionEx References
		{
			get
			{
				if (this._references == null)
					this._references = new RegionReferencesCollection(this);

				return this._references;
			}
		}

		public override WorksheetRow Row
		{
			get
			{
				WorksheetRegion region = this.Region;
				// The row of the region's top-left cell.
				return region.Worksheet.Rows[region.Address.FirstRowIndex];
			}
		}

		public override Worksheet Worksheet
		{
			get { return this.Region.Worksheet; }
		}

		/// <summary>
		/// The cells of the region, row by row.
		/// </summary>
		private class RegionReferencesCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly RegionCalcReferenceBase _owner;

			public RegionReferencesCollection(RegionCalcReferenceBase owner)
			{
				this._owner = owner;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				WorksheetRegion region = this._owner.Region;
				WorksheetRegionAddress address = region.Address;
				Worksheet worksheet = region.Worksheet;

				// For A1:B2, the cells come out as A1, B1, A2, B2.
				for (int rowIndex = address.FirstRowIndex; rowIndex <= address.LastRowIndex; rowIndex++)
				{
					// Each row is fetched once and then used for all of its columns.
					WorksheetRow row = worksheet.Rows[rowIndex];

					for (short columnIndex = address.FirstColumnIndex; columnIndex <= address.LastColumnIndex; columnIndex++)
						yield return row.GetCellCalcReference(columnIndex);
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}
}
