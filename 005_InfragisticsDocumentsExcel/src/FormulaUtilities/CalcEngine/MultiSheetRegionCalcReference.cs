/*
 * Models one region address repeated over a run of consecutive worksheets in the same workbook.
 * The constructor fetches that address's region on each sheet and keeps the regions in order. It
 * wraps each region in a RegionArrayProxy to build the value once. Overlap and subset tests
 * flatten the other reference into its region group through CalcUtilities, then compare each
 * region's sheet index and address. The nested collection hands the engine one calc reference per
 * sheet, taken from those same regions.
 */
using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region MultiSheetRegionCalcReference

	
	internal sealed class MultiSheetRegionCalcReference : RefBase
	{
		#region Member Vars

		private readonly Worksheet firstWorksheetReference;
		private readonly Worksheet lastWorksheetReference;
		private readonly MultiSheetRegionReferencesCollection references;
		private readonly WorksheetRegionAddress regionAddress;
		private readonly List<WorksheetRegion> regionGroup;
		private readonly ExcelCalcValue value;

		#endregion //Member Vars
    
		#region Constructor

		public MultiSheetRegionCalcReference(
			Worksheet firstWorksheetReference, 
			Worksheet lastWorksheetReference,
			WorksheetRegionAddress regionAddress)
		{
			this.firstWorksheetReference = firstWorksheetReference;
			this.lastWorksheetReference = lastWorksheetReference;
			this.regionAddress = regionAddress;

			
			
			
			var worksheets = this.firstWorksheetReference.Workbook.Worksheets;
			// The count is the inclusive span of sheet indexes, so sheets 1 to 3 give 3.
			int sheetCount = this.lastWorksheetReference.Index - this.firstWorksheetReference.Index + 1;
			this.regionGroup = new List<WorksheetRegion>(sheetCount);
			var maRoot = new ArrayProxy[sheetCount];
			int index, i;

			// index walks the workbook's sheet indexes while i walks the slots of maRoot, so both
			// advance together.
			for ( index = this.firstWorksheetReference.Index, i = 0; index <= this.lastWorksheetReference.Index; ++index, ++i)
			{
				WorksheetRegion region = worksheets[index].GetCachedRegion(regionAddress);
				this.regionGroup.Add(region);
				// The region list and maRoot line up slot for slot, so slot i in each belongs to
				// the same sheet.
				maRoot[ i ] = new RegionCalcReference.RegionArrayProxy( region );
			}

			this.value = new ExcelCalcValue( maRoot );

			// The collection holds a back reference to this instance and reads regionGroup only
			// when enumerated.
			this.references = new MultiSheetRegionReferencesCollection( this );
		}

		#endregion // Constructor
    
		#region ColumnIndex
		public sealed override short ColumnIndex
		{
			get { return this.regionAddress.FirstColumnIndex; }
		}
		#endregion //ColumnIndex
    
		#region ContainsReference
		/// <summary>
		/// Returns true at the first region that sits on a sheet within first..last and intersects
		/// this address. An empty region group returns false.
		/// </summary>
		public sealed override bool ContainsReference(IExcelCalcReference inReference)
		{
			var regionGroup = CalcUtilities.GetRegionGroup(inReference);

			for (int i = 0; i < regionGroup.Count; i++)
			{
				WorksheetRegion region = regionGroup[i];

				if (region.Worksheet.Index >= this.firstWorksheetReference.Index &&
					this.lastWorksheetReference.Index >= region.Worksheet.Index)
				{
					if (region.Address.IntersectsWith(this.regionAddress))
						return true;
				}
			}

			return false;
		}
		#endregion //ContainsReference

		#region Context
		/// <summary>
		/// Returns non-null for references used internally in the engine.
		/// </summary>
		public override object Context
		{
			// Gives the engine the per-sheet region list as this reference's context.
			get { return this.regionGroup; }
		}
		#endregion //Context

		#region ElementName
		public sealed override string ElementName
		{
			get
			{
				// The file name is null because both sheets belong to this workbook, so only the
				// sheet range and the A1 address appear.
				return Utilities.CreateReferenceString(null, this.firstWorksheetReference.Name, this.lastWorksheetReference.Name) +
					this.regionAddress.ToString( false, false, this.firstWorksheetReference.CurrentFormat, CellReferenceMode.A1, null);
			}
		}
		#endregion //ElementName
    
		#region EqualsReferenceHelper
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			MultiSheetRegionCalcReference reference = resolvedReference as MultiSheetRegionCalcReference;

			if (reference == null)
				return false;

			return  this.firstWorksheetReference == reference.firstWorksheetReference &&
					this.lastWorksheetReference == reference.lastWorksheetReference &&
					this.regionAddress.Equals(reference.regionAddress);
		}
		#endregion //EqualsReferenceHelper
    
		#region GetHashCode
		public override int GetHashCode()
		{
			// Shifts bind tighter than XOR, so this is first ^ (last << 1) ^ (address << 2).
			return this.firstWorksheetReference.GetHashCode() ^ this.lastWorksheetReference.GetHashCode() << 1 ^ this.regionAddress.GetHashCode() << 2;
		}
		#endregion //GetHashCode

		#region GetRegionGroup
		/// <summary>
		/// Returns the stored list itself, the same instance that Context and the references
		/// collection use.
		/// </summary>
		public sealed override IList<WorksheetRegion> GetRegionGroup()
		{
			return this.regionGroup;
		}
		#endregion //GetRegionGroup    

		#region IsEnumerable
		public sealed override bool IsEnumerable
		{
			get { return true; }
		}
		#endregion //IsEnumerable
    
		#region IsSubsetReference
		/// <summary>
		/// Every region of the other reference must sit on a sheet within first..last and lie fully
		/// inside this address. An empty region group passes the loop and returns true.
		/// </summary>
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			var regionGroup = CalcUtilities.GetRegionGroup(inReference);

			for (int i = 0; i < regionGroup.Count; i++)
			{
				WorksheetRegion region = regionGroup[i];

				if (	region.Worksheet.Index < this.firstWorksheetReference.Index ||
						this.lastWorksheetReference.Index < region.Worksheet.Index)
				{
					return false;
				}

				// check the address
				if(!this.regionAddress.Contains(region.Address))
					return false;
			}

			return true;
		}
		#endregion //IsSubsetReference

		#region References
		public sealed override IExcelCalcReferenceCollectionEx References
		{
			get { return this.references; }
		}
		#endregion //References    
    
		#region Row
		public sealed override WorksheetRow Row
		{
			// Takes the row at the region's first row index on the first sheet only.
			get { return this.firstWorksheetReference.Rows[this.regionAddress.FirstRowIndex]; }
		}
		#endregion //Row

		#region ValueInternal
		protected sealed override ExcelCalcValue ValueInternal
		{
			get { return this.value; }
		}
		#endregion //ValueInternal

		#region MultiSheetRegionReferencesCollection

		private class MultiSheetRegionReferencesCollection : IExcelCalcReferenceCollectionEx
		{
			#region Member Vars

			private MultiSheetRegionCalcReference reference;
			#endregion //Member Vars

			#region Constructor

			public MultiSheetRegionReferencesCollection( MultiSheetRegionCalcReference reference )
			{
				this.reference = reference;
			}
			#endregion //Constructor

			#region GetEnumerator
			/// <summary>
			/// Yields lazily in sheet order, one calc reference per region, taken from each
			/// region's own CalcReference.
			/// </summary>
			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				foreach (WorksheetRegion region in this.reference.regionGroup)
				{
					yield return region.CalcReference;
				}
			}
			#endregion //GetEnumerator

			#region IEnumerable.GetEnumerator

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion // IEnumerable.GetEnumerator
		}
		#endregion //MultiSheetRegionReferencesCollection
	}

	#endregion //MultiSheetRegionCalcReference
}
