/*
 * Models one rectangular address repeated over a run of consecutive sheets in an external
 * workbook, as a calc-engine reference. The constructor builds the value once: for each sheet from
 * the first reference's index to the last's, it gets that sheet's calc reference for the same
 * address and stores its value as an array proxy. ValueInternal only returns that stored result
 * and never recomputes it. Overlap and subset tests first resolve the other reference, then handle
 * four external reference kinds by comparing the workbook, the sheet indexes and the address.
 * Equality and hashing combine the two sheet references and the address.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region MultiSheetExternalRegionCalcReference
	internal sealed class MultiSheetExternalRegionCalcReference : RefBase
	{
		private readonly WorksheetRegionAddress address;
		private readonly Serialization.WorksheetReferenceExternal firstWorksheetReference;
		private readonly Serialization.WorksheetReferenceExternal lastWorksheetReference;
		private readonly ExcelCalcValue value;
		#region Constructor
		public MultiSheetExternalRegionCalcReference( Serialization.WorksheetReferenceExternal firstWorksheetReference, Serialization.WorksheetReferenceExternal lastWorksheetReference, WorksheetRegionAddress address)
		{
			this.firstWorksheetReference = firstWorksheetReference;
			this.lastWorksheetReference = lastWorksheetReference;
			this.address = address;

			Serialization.WorkbookReferenceBase workbookReference = this.firstWorksheetReference.WorkbookReference;
			// The slot count is the inclusive span of sheet indexes, so sheets 2 to 4 give 4 - 2 +
			// 1 = 3 slots. The last reference's FirstWorksheetIndex must not come before the first
			// reference's index, or the length is zero or negative.
			ArrayProxy[] maRoot = new ArrayProxy[this.lastWorksheetReference.FirstWorksheetIndex - this.firstWorksheetReference.FirstWorksheetIndex + 1];
			for ( int i=0; i<maRoot.Length; ++i )
			{
				// Slot i maps to sheet index first + i, so with a first index of 2, slot 0 is
				// sheet 2 and slot 2 is sheet 4.
				Serialization.WorksheetReference currentSheetReference = workbookReference.GetWorksheetReference( i + this.firstWorksheetReference.FirstWorksheetIndex);
				IExcelCalcReference reference = currentSheetReference.GetCalcReference( this.address );
				// Each sheet's value for the shared address becomes one array proxy, so the
				// combined value holds one array per sheet.
				maRoot[i] = reference.Value.ToArrayProxy();
			}
			// The value is fixed here, and ValueInternal returns this same object on every read.
			this.value = new ExcelCalcValue( maRoot );
		}

		#endregion //Constructor		
    
		#region ColumnIndex
		/// <summary>
		/// Reports the column of the region's top-left cell.
		/// </summary>
		public sealed override short ColumnIndex
		{
			get { return this.address.FirstColumnIndex; }
		}
		#endregion //ColumnIndex
    
		#region ContainsReference
		/// <summary>
		/// Returns true when the other reference overlaps this one. For single-sheet kinds, the
		/// other sheet must lie within this first..last range. For multi-sheet kinds, the two sheet
		/// ranges only need to overlap. Cells are then tested with Contains and regions with
		/// IntersectsWith.
		/// </summary>
		public sealed override bool ContainsReference(IExcelCalcReference inReference)
		{
			IExcelCalcReference reference = ExcelCalcEngine.GetResolvedReference( inReference );

			ExternalCellCalcReference cellComp = reference as ExternalCellCalcReference;

			if (cellComp != null)
			{
				// With this reference on sheets 2..4, a cell on sheet 3 passes the sheet test,
				// while a cell on sheet 5 returns false without looking at the address.
				if ( this.FirstWorksheetReference.WorkbookReference == cellComp.WorksheetReference.WorkbookReference 
					&& this.FirstWorksheetReference.FirstWorksheetIndex <= cellComp.WorksheetReference.FirstWorksheetIndex 
					&& cellComp.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex)
					return this.address.Contains( cellComp.Address );
				return false;
			}

			ExternalRegionCalcReference regionComp = reference as ExternalRegionCalcReference;

			if (regionComp != null)
			{
				if ( this.FirstWorksheetReference.WorkbookReference == regionComp.WorksheetReference.WorkbookReference 
					&& this.FirstWorksheetReference.FirstWorksheetIndex <= regionComp.WorksheetReference.FirstWorksheetIndex 
					&& regionComp.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.IntersectsWith( regionComp.Address );
				return false;
			}

			MultiSheetExternalCellCalcReference multiSheetExternalCellRef = reference as MultiSheetExternalCellCalcReference;

			if (multiSheetExternalCellRef != null)
			{
				// This is an interval-overlap test. Another range of 3..6 against this 2..4 passes
				// because 3 <= 4 and 2 <= 6.
				if ( this.firstWorksheetReference.WorkbookReference == multiSheetExternalCellRef.FirstWorksheetReference.WorkbookReference 
					&& multiSheetExternalCellRef.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex 
					&& this.firstWorksheetReference.FirstWorksheetIndex <= multiSheetExternalCellRef.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.Contains( multiSheetExternalCellRef.Address );
				return false;
			}

			MultiSheetExternalRegionCalcReference multiSheetExternalRegionRef = reference as MultiSheetExternalRegionCalcReference;

			if (multiSheetExternalRegionRef != null)
			{
				if ( this.firstWorksheetReference.WorkbookReference == multiSheetExternalRegionRef.FirstWorksheetReference.WorkbookReference 
					&& multiSheetExternalRegionRef.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex 
					&& this.firstWorksheetReference.FirstWorksheetIndex <= multiSheetExternalRegionRef.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.IntersectsWith( multiSheetExternalRegionRef.Address );
				return false;
			}

			// Any resolved reference that is not one of the four external kinds is never treated
			// as overlapping.
			return false;
		}
		#endregion //ContainsReference

		#region ElementName
		public sealed override string ElementName
		{
			get
			{
				// Prefixes the external file name and the first and last sheet names to the
				// address written in A1 style. The address uses the current format of the target
				// workbook returned by Workbook.
				return Utilities.CreateReferenceString(  this.firstWorksheetReference.WorkbookReference.FileName, this.firstWorksheetReference.Name, this.lastWorksheetReference.Name ) +
					this.address.ToString( false, false, this.Workbook.CurrentFormat, CellReferenceMode.A1, null);
			}
		}
		#endregion //ElementName
    
		#region EqualsReferenceHelper
		/// <summary>
		/// Two instances are equal only when both sheet references compare equal with == and the
		/// addresses are equal. The computed value plays no part.
		/// </summary>
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			MultiSheetExternalRegionCalcReference r = resolvedReference as MultiSheetExternalRegionCalcReference;

			if (r == null)
				return false;

			return  this.firstWorksheetReference == r.firstWorksheetReference &&
					this.lastWorksheetReference == r.lastWorksheetReference &&
					this.address == r.address;
		}
		#endregion //EqualsReferenceHelper
    
		#region GetHashCode
		public override int GetHashCode()
		{
			// Shifts bind tighter than XOR, so this evaluates as first ^ (last << 1) ^ (address <<
			// 2). The shifts make swapping the first and last sheets give a different hash.
			return this.firstWorksheetReference.GetHashCode() ^ this.lastWorksheetReference.GetHashCode() << 1 ^ this.address.GetHashCode() << 2;
		}
		#endregion //GetHashCode

		#region IsSubsetReference
		/// <summary>
		/// Unlike ContainsReference, a region argument here must lie wholly inside this address
		/// (Contains rather than IntersectsWith). The sheet tests are the same as in
		/// ContainsReference, including the overlap test for the multi-sheet kinds.
		/// </summary>
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			IExcelCalcReference reference = ExcelCalcEngine.GetResolvedReference( inReference );

			ExternalCellCalcReference cellComp = reference as ExternalCellCalcReference;

			if (cellComp != null)
			{
				if ( this.FirstWorksheetReference.WorkbookReference == cellComp.WorksheetReference.WorkbookReference 
					&& this.FirstWorksheetReference.FirstWorksheetIndex <= cellComp.WorksheetReference.FirstWorksheetIndex 
					&& cellComp.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex)
					return this.address.Contains( cellComp.Address );
				return false;
			}

			ExternalRegionCalcReference regionComp = reference as ExternalRegionCalcReference;

			if (regionComp != null)
			{
				if ( this.FirstWorksheetReference.WorkbookReference == regionComp.WorksheetReference.WorkbookReference 
					&& this.FirstWorksheetReference.FirstWorksheetIndex <= regionComp.WorksheetReference.FirstWorksheetIndex 
					&& regionComp.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.Contains( regionComp.Address );
				return false;
			}

			MultiSheetExternalCellCalcReference multiSheetExternalCellRef = reference as MultiSheetExternalCellCalcReference;

			if (multiSheetExternalCellRef != null)
			{
				if ( this.firstWorksheetReference.WorkbookReference == multiSheetExternalCellRef.FirstWorksheetReference.WorkbookReference 
					&& multiSheetExternalCellRef.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex 
					&& this.firstWorksheetReference.FirstWorksheetIndex <= multiSheetExternalCellRef.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.Contains( multiSheetExternalCellRef.Address );
				return false;
			}

			MultiSheetExternalRegionCalcReference multiSheetExternalRegionRef = reference as MultiSheetExternalRegionCalcReference;

			if (multiSheetExternalRegionRef != null)
			{
				if ( this.firstWorksheetReference.WorkbookReference == multiSheetExternalRegionRef.FirstWorksheetReference.WorkbookReference 
					&& multiSheetExternalRegionRef.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex 
					&& this.firstWorksheetReference.FirstWorksheetIndex <= multiSheetExternalRegionRef.LastWorksheetReference.FirstWorksheetIndex )
					return this.address.Contains( multiSheetExternalRegionRef.Address );
				return false;
			}

			return false;
		}
		#endregion //IsSubsetReference

		#region Row
		public sealed override WorksheetRow Row
		{
			// No single worksheet row object stands for this reference, so Row returns null.
			get { return null; }
		}
		#endregion //Row

		#region RowIndex
		public sealed override int RowIndex
		{
			get { return this.address.FirstRowIndex; }
		}
		#endregion //RowIndex

		#region ValueInternal
		protected sealed override ExcelCalcValue ValueInternal
		{
			get { return this.value; }
		}
		#endregion //ValueInternal

		#region Workbook
		public sealed override Workbook Workbook
		{
			// Comes from the first sheet's workbook reference, and ElementName reads its format.
			get { return this.firstWorksheetReference.WorkbookReference.TargetWorkbook; }
		}
		#endregion //Workbook

		#region WorksheetReference
		/// <summary>
		/// Returns the base worksheet reference (unknown address info).
		/// </summary>
		public override Serialization.WorksheetReference WorksheetReference
		{
			get { return this.firstWorksheetReference; }
		}

		#endregion //WorksheetReference

		#region Address
		public WorksheetRegionAddress Address
		{
			get { return this.address; }
		}
		#endregion //Address

		#region FirstWorksheetReference
		/// <summary>
		/// These properties expose the stored external references as the base WorksheetReference
		/// type. Other instances read them during their own overlap and subset checks.
		/// </summary>
		public Serialization.WorksheetReference FirstWorksheetReference
		{
			get { return this.firstWorksheetReference; }
		}
		#endregion //FirstWorksheetReference    

		#region LastWorksheetReference
		public Serialization.WorksheetReference LastWorksheetReference
		{
			get { return this.lastWorksheetReference; }
		}
		#endregion //LastWorksheetReference    
	}
	#endregion //MultiSheetExternalRegionCalcReference
}
